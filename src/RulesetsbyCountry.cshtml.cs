/*
 * Renders a JPEG chart of the ten countries with the most rulesets, counting rows joined to
 * DialRules by CountryID and ranked by count, highest first.
 */
namespace ASP
{
    public class _Page_RulesetsbyCountry_cshtml : System.Web.WebPages.WebPage
    {
        public _Page_RulesetsbyCountry_cshtml()
        {
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }

        public override void Execute()
        {
using WebMatrix.Data.Database db = WebMatrix.Data.Database.Open("UCDialplansDB");
// If the query returns null, the chart binds to an empty array instead.
var data = db.Query("SELECT TOP 10 DialRules.CountryName as Country, count(*) as Rulesets FROM Rulesets INNER JOIN DialRules ON DialRules.CountryID = Rulesets.CountryID GROUP BY DialRules.CountryName ORDER BY Count(*) DESC ") ?? new object[0];
// Country supplies the x-axis labels, one per grouped row.
var myChart = new System.Web.Helpers.Chart(width: 1200, height: 400).AddTitle("New Rulesets by Month").DataBindTable(dataSource: data, xField: "Country");
myChart.Write("jpeg");
        }
    }
}
