/*
 * Renders an HTML page listing every ruleset stored for one user, read from a request value.
 * Execute looks up the user and that user's rulesets, answers 404 with no body when the user row
 * is missing, then writes a table with one row per ruleset. Each row carries its ruleset fields in
 * a comma-joined data-src attribute, and the page ends by loading a script.
 */
namespace ASP
{
	using System;
	using System.IO;
	using System.Web;
	using System.Web.Helpers;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.WebPages;
	using System.Web.WebPages.Html;
	using WebMatrix.Data;

public class _Page_GetHistory_cshtml : System.Web.WebPages.WebPage
{
public _Page_GetHistory_cshtml()
{
}
protected System.Web.HttpApplication ApplicationInstance {
    get {
        return this.Context.ApplicationInstance;
    }
}
public override void Execute()
{
 // Request["UserID3"] is searched across query string, form, cookies and server variables, and
 // reaches both queries as the @0 parameter. The ?? fallback gives the loop an empty sequence to
 // walk. The using declaration keeps the connection open until Execute returns, after the loop
 // below. row is the 1-based display counter.
 string ID = Request["UserID3"]; using Database db = Database.Open("UCDialplansDB"); string queryHistory = "SELECT * FROM Rulesets WHERE UserID=@0"; var rulesets = db.Query(queryHistory, ID) ?? new object[0]; var user = db.QuerySingle("SELECT * FROM Users WHERE UserID=@0", ID); int row = 1; 
 // This check runs before any markup is written, so a missing user gets a bare 404 rather than a
 // half-built page.
 if (user == null) { Response.StatusCode = 404; return; }

WriteLiteral("\r\n\r\n<!DOCTYPE html>\r\n<html");

WriteLiteral(" lang=\"en\"");

WriteLiteral(">\r\n<head>\r\n\t<meta");

WriteLiteral(" charset=\"utf-8\"");

WriteLiteral(" />\r\n\t<title>Ruleset History for ");

// Write HTML-encodes the value, while WriteLiteral emits its text as raw markup.
Write(user.FirstName);

WriteLiteral(" ");

Write(user.LastName);

WriteLiteral(" (");

Write(user.EmailAddress);

WriteLiteral(")</title>\r\n\t<link");

WriteLiteral(" rel=\"stylesheet\"");

WriteLiteral(" type=\"text/css\"");

// Href turns the ~ app-relative path into a URL rooted at the application.
WriteAttribute("href", Tuple.Create(" href=\"", 513), Tuple.Create("\"", 540)
, Tuple.Create(Tuple.Create("", 520), Tuple.Create<System.Object, System.Int32>(Href("~/style/rulelist.css")
, 520), false)
);

WriteLiteral(" />\r\n</head>\r\n<body>\r\n    <header>\r\n        <h1>Ruleset History for ");

Write(user.FirstName);

WriteLiteral(" ");

Write(user.LastName);

WriteLiteral(" (");

Write(user.EmailAddress);

WriteLiteral(")<!--<div class=\"instructions\">Click a row to load into UCDialplans.com</div>--></h" +
"1>\r\n    </header>\r\n    <div");

WriteLiteral(" id=\"rulelist\"");

WriteLiteral(">\r\n        <table");

WriteLiteral(" id=\"ExtensionTable\"");

WriteLiteral(" style=\"font-size: 1.1em; width: 100%\"");

WriteLiteral(">\r\n            <thead>\r\n                <tr>\r\n                    <th>#</th>\r\n     " +
"               <th>Date</th>\r\n                    <th>GWType</th>\r\n       " +
"             <th>Country</th>\r\n                    <th>City</th>\r\n        " +
"            <th>Prefix</th>\r\n                    <th>Custom Rule</th>\r\n    " +
"                <th>Simple Rules</th>\r\n                    <th>Extensions</t" +
"h>\r\n                </tr>\r\n            </thead>\r\n            <tbody>\r\n");

// No rulesets leaves only the header row in the table.
foreach (var row1 in rulesets) { 

WriteLiteral("                    <tr");

WriteAttribute("id", Tuple.Create(" id=\"", 1395), Tuple.Create("\"", 1409)
, Tuple.Create(Tuple.Create("", 1400), Tuple.Create<System.Object, System.Int32>(row1.ID
, 1400), false)
);

// data-src lists the fields in a fixed order, ID first and Email last, so anything that splits it
// relies on this order.
WriteLiteral(" data-src=\"");

Write(row1.ID);

WriteLiteral(",");

Write(row1.CountryID);

WriteLiteral(",");

Write(row1.RegionID);

WriteLiteral(",");

Write(row1.GWType);

WriteLiteral(",");

Write(row1.City);

WriteLiteral(",");

Write(row1.StateProv);

WriteLiteral(",");

Write(row1.NPA);

WriteLiteral(",");

Write(row1.NXX);

WriteLiteral(",");

Write(row1.CaribDialing);

WriteLiteral(",");

Write(row1.SimpleRules);

WriteLiteral(",");

Write(row1.CustomRule);

WriteLiteral(",");

Write(row1.EnglishRules);

WriteLiteral(",");

Write(row1.Extensions);

WriteLiteral(",");

Write(row1.SevenDigitRules);

WriteLiteral(",");

Write(row1.SIPTrunk);

WriteLiteral(",");

Write(row1.BlockPrem);

WriteLiteral(",");

Write(row1.CallPark);

WriteLiteral(",");

Write(row1.CallParkStart);

WriteLiteral(",");

Write(row1.CallParkEnd);

WriteLiteral(",");

Write(row1.ExtAccessNum);

WriteLiteral(",");

Write(row1.CarrierCode);

WriteLiteral(",");

Write(row1.IntlCarrierCode);

WriteLiteral(",");

Write(row1.BlockCallIDCode);

WriteLiteral(",");

Write(row1.BlockCallIDRepl);

WriteLiteral(",");

Write(row1.Email);

WriteLiteral("\"");

WriteLiteral(" style=\"cursor:pointer\"");

WriteLiteral(">\r\n                        <td>");

// This is the running counter, not the database ID, so the third row shows 3 whatever its ID is.
Write(row);

WriteLiteral("</td>\r\n                        <td>");

Write(row1.Date);

WriteLiteral("</td>\r\n                        <td>");

Write(row1.GWType);

WriteLiteral("</td>\r\n                        <td>");

Write(row1.CountryID);

WriteLiteral("</td>\r\n                        <td>");

// The state or province is added only for CA or US rows, giving for example "Toronto, ON".
Write(row1.City); if (row1.CountryID == "CA" || row1.CountryID == "US") { 

WriteLiteral(", ");

Write(row1.StateProv); 

}

WriteLiteral("</td>\r\n                        <td>");

// NXX is appended after a hyphen only when it is positive, so NPA 416 with NXX 555 shows
// "416-555", and with NXX 0 shows "416".
Write(row1.NPA); if (row1.NXX > 0) { 

WriteLiteral("-");

Write(row1.NXX);

 }

WriteLiteral("</td>\r\n                        <td>");

Write(row1.CustomRule);

WriteLiteral("</td>\r\n                        <td>");

 // Any value other than 1 leaves the cell empty.
 if (row1.SimpleRules == 1) { 

WriteLiteral("Yes");

 }

WriteLiteral("</td>\r\n                        <td>");

 // The View button appears only when Extensions is 1, and it has no handler in this markup.
 if (row1.Extensions == 1) { 

WriteLiteral("<input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"btn md extension-button\"");

WriteLiteral(" style=\"width: 100%;\"");

WriteLiteral(" value=\"View\"");

WriteLiteral(" title=\"Click to view extension ranges for this ruleset\"");

WriteLiteral(">"); 

}

WriteLiteral("</td>\r\n                    </tr>\r\n");
 // The counter advances once per written row.
 row++; } 

WriteLiteral("            </tbody>\r\n        </table>\r\n    </div>\r\n    <script");

// The script is placed after the table, so the table markup exists when it runs.
WriteAttribute("src", Tuple.Create(" src=\"", 2783), Tuple.Create("\"", 2811)
, Tuple.Create(Tuple.Create("", 2789), Tuple.Create<System.Object, System.Int32>(Href("~/js/gethistory.min.js")
, 2789), false)
);

// The browser refuses to run the script if its contents do not match this hash.
WriteLiteral(" integrity=\"sha384-bE/EHNc21YbZ4Qxf7nL9cuNtMfafsT8gneDqPznZLEi7cwiJh9qOX0A23nK1pN4A\"");

WriteLiteral(" crossorigin=\"anonymous\"");

WriteLiteral("></script>\r\n</body>\r\n</html>\r\n");

}
}
}
