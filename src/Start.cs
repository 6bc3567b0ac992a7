/*
 * Registers, before the application starts, a path factory that answers only for paths whose page
 * class is compiled into this assembly, and creates that page with its path set.
 */
using System;
using System.Web;
using System.Web.WebPages;

[assembly: PreApplicationStartMethod(typeof(ASP.Start), "Run")]

namespace ASP
{
    // Serves the precompiled pages: "~/Name.cshtml" is the class ASP._Page_Name_cshtml.
    public class Start : IVirtualPathFactory
    {
        public static void Run()
        {
            VirtualPathFactoryManager.RegisterVirtualPathFactory(new Start());
        }

        static Type Page(string virtualPath)
        {
            // For "~/QueryDB.cshtml", dropping "~/" and swapping dots gives
            // ASP._Page_QueryDB_cshtml, and GetType gives null if no such class exists.
            return typeof(Start).Assembly.GetType("ASP._Page_" + VirtualPathUtility.ToAppRelative(virtualPath).Substring(2).Replace('.', '_'));
        }

        public bool Exists(string virtualPath)
        {
            return Page(virtualPath) != null;
        }

        public object CreateInstance(string virtualPath)
        {
            var page = (WebPageExecutingBase)Activator.CreateInstance(Page(virtualPath));
            page.VirtualPath = virtualPath;
            return page;
        }
    }
}
