/*
 * Answers lookup requests from the UCDialplansDB database as plain text, one record per line with
 * comma-separated fields and a CRLF ending. The Query request value picks one fixed SQL statement,
 * and ID is passed to it as a positional parameter. Single-row lookups write nothing when no row
 * matches. Fields wrapped in Html.Raw are written without HTML encoding, while plain Write calls
 * encode their values.
 */
namespace ASP
{
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.WebPages;

using WebMatrix.Data;

    public class _Page_QueryDB_cshtml : System.Web.WebPages.WebPage
    {
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }

        public override void Execute()
        {
	var webReq = this.Request["Query"];
	// A missing ID becomes the empty string, so each parameterised query still gets a non-null
	// argument.
	var webID = this.Request["ID"] ?? "";
	
	// The using declaration disposes the connection when Execute exits, including through the
	// early return in DonationCount.
	using var db = Database.Open("UCDialplansDB");
	var dbQuery = "";
	
	dynamic rows;

	// Written before the switch, so every response starts with a line break, even when the query
	// is unknown or matches nothing.
	WriteLiteral("\r\n");

	switch (webReq)
	{
		case "AreaCodeSelect":
			dbQuery = "SELECT AreaCode, Region FROM AreaCodes WHERE ID=@0";
			rows = db.QuerySingle(dbQuery, webID);
			if (rows == null)
			{
				break;
			}
			Write(rows.AreaCode);
			Write(",");
			Write(Html.Raw(rows.Region));
			Write("\r\n");
			break;

		case "AreaCodes":
			dbQuery = "SELECT ID, AreaCode, Region FROM AreaCodes WHERE CountryID=@0 ORDER BY AreaCode";
			// Mono's WebMatrix.Data answers null, not an empty list, where no row matches.
			rows = db.Query(dbQuery, webID) ?? new object[0];
			foreach (var row in rows)
			{
				Write(row.ID);
				Write(',');
				Write(row.AreaCode);
				Write(',');
				Write(Html.Raw(row.Region));
				Write("\r\n");
			}
			break;

		case "AreaCodeDrop":
			var condition1 = this.Request["Condition1"];

			// @1 is matched as a prefix. For example, Condition1 "21" becomes "21%" and matches
			// area codes 212 and 213. A missing Condition1 gives null + "%", which is "%" and
			// matches every area code for the country.
			dbQuery = "SELECT ID,AreaCode,Region FROM AreaCodes WHERE CountryID=@0 AND AreaCode LIKE @1";
			rows = db.Query(dbQuery, webID, condition1 + "%") ?? new object[0];
			foreach (var row in rows)
			{
				Write(row.ID);
				Write(',');
				Write(row.AreaCode);
				Write(',');
				Write(Html.Raw(row.Region));
				Write("\r\n");
			}
			break;

		case "NANPAPrefix":
			dbQuery = "SELECT City, StateProv FROM NANPA_Prefix WHERE Prefix=@0";
			rows = db.QuerySingle(dbQuery, webID);
			if (rows == null)
			{
				break;
			}
			Write(Html.Raw(rows.City));
			Write(",");
			Write(rows.StateProv);
			Write("\r\n");
			break;

		case "PremiumNumbers":
			dbQuery = "SELECT PremStart,PremEnd FROM PremiumNumbers WHERE CountryID=@0";
			rows = db.Query(dbQuery, webID) ?? new object[0];
			foreach (var row in rows)
			{
				Write(row.PremStart);
				Write(',');
				Write(row.PremEnd);
				Write("\r\n");
			}
			break;

		case "CountryInfo":
			// @0 appears twice, so PremNumCount counts the premium ranges of the same country the
			// row describes.
			dbQuery = "SELECT CountryCode, PrefixRequired, DropList, (SELECT COUNT(*) FROM PremiumNumbers WHERE CountryID = @0) as PremNumCount, National, AllCalls, ISOLangCode FROM DialRules as D JOIN Languages as L ON D.ISOLangCode = L.ID WHERE CountryID = @0";
			rows = db.QuerySingle(dbQuery, webID);
			if (rows == null)
			{
				break;
			}
			Write(rows.CountryCode);
			Write(",");
			Write(rows.PrefixRequired);
			Write(",");
			Write(rows.DropList);
			Write(",");
			Write(rows.PremNumCount);
			Write(",");
			Write(rows.National);
			Write(",");
			Write(rows.AllCalls);
			Write(",");
			Write(rows.ISOLangCode);
			Write("\r\n");
			break;

		case "CountryList":
			dbQuery = "SELECT CountryID, CountryCode, CountryName FROM DialRules WHERE ShowInCountryList = 1 ORDER BY CountryName";
			rows = db.Query(dbQuery) ?? new object[0];
			foreach (var row in rows)
			{
				Write(row.CountryID);
				Write(",");
				Write(row.CountryCode);
				Write(",");
				Write(row.CountryName);
				Write("\r\n");
			}
			break;

		case "ExtensionList":
			// LyncOnly is written fourth, between SingleNum and BaseNum, so output order differs
			// from the SELECT order.
			dbQuery = "SELECT Name,DID,SingleNum,BaseNum,ExtStart,ExtEnd,ExtDigits,LyncOnly FROM Extensions WHERE RuleSetID=@0";
			rows = db.Query(dbQuery, webID) ?? new object[0];
			foreach (var row in rows)
			{
				Write(row.Name);
				Write(",");
				Write(row.DID);
				Write(",");
				Write(row.SingleNum);
				Write(",");
				Write(row.LyncOnly);
				Write(",");
				Write(row.BaseNum);
				Write(",");
				Write(row.ExtStart);
				Write(",");
				Write(row.ExtEnd);
				Write(",");
				Write(row.ExtDigits);
				Write("\r\n");
			}
			break;

		case "UserClass":
			dbQuery = "SELECT Class FROM Users WHERE UserID=@0";
			rows = db.QuerySingle(dbQuery, webID);
			if (rows == null)
			{
				break;
			}
			// Unlike the other cases, the class value is written without a trailing line break.
			Write(rows.Class);
			break;

		case "DonationCount":
			// Frequency is the number of rulesets the user owns. Because of the inner join, a user
			// with no rulesets returns no row.
			dbQuery = "SELECT Rulesets.UserID AS UserID, Users.Class AS UserClass, Users.DonationCount AS DonationCount, Count(*) AS Frequency, Users.Donation as DonationAmount FROM Rulesets INNER JOIN Users ON Rulesets.UserID = Users.UserID WHERE Users.UserID = @0 GROUP BY Rulesets.UserID, Users.Donation, Users.DonationCount, Users.Class";
			rows = db.QuerySingle(dbQuery, webID);
			if (rows == null)
			{
				// Returning here ends Execute just as break would, since nothing follows the
				// switch.
				return;
			}
			Write(rows.UserClass);
			Write(",");
			Write(rows.DonationCount);
			Write(",");
			Write(rows.Frequency);
			Write(",");
			Write(rows.DonationAmount);
			Write("\r\n");
			break;

		// An unknown or missing Query value leaves the response as the single leading line break.
		default:
			break;
	}
        }
    }
}
