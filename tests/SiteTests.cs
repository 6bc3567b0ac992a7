/*
 * Tests the running site end to end. A shared fixture rebuilds the SQLite database from the schema
 * and test data, starts the server through start.sh on port 18080, and waits until a page answers.
 * Each test then sends HTTP requests and checks the returned text or bytes. xUnit builds one Site
 * for all of SiteTests through IClassFixture, so every test uses the same server and data.
 * Disposing the fixture kills the server together with its child processes.
 */
using System.Diagnostics;
using System.Security.Cryptography;
using Xunit;

public class Site : IDisposable
{
    static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
    readonly Process server;
    public readonly HttpClient Client = new() { BaseAddress = new Uri("http://127.0.0.1:18080/") };

    public Site()
    {
        // Deleting first makes sqlite3 create a fresh file, so rows from an earlier run cannot add
        // to the seeded data that the expected answers count.
        File.Delete(Path.Combine(Root, "src/App_Data/site.db"));
        Process.Start(new ProcessStartInfo("sqlite3", ["src/App_Data/site.db", ".read src/App_Data/schema.sql", ".read tests/data.sql"]) { WorkingDirectory = Root })!.WaitForExit();
        server = Process.Start(new ProcessStartInfo("sh", "start.sh") { WorkingDirectory = Root, Environment = { ["PORT"] = "18080" } })!;
        // This polls once a second. The filter swallows failures while tries is 0 to 59, so the
        // 61st failed request escapes and fails the fixture.
        for (var tries = 0; ; tries++)
        {
            try
            {
                Client.GetStringAsync("QueryDB.cshtml").Wait();
                return;
            }
            catch when (tries < 60)
            {
                Thread.Sleep(1000);
            }
        }
    }

    public void Dispose() => server.Kill(true);
}

public class SiteTests(Site site) : IClassFixture<Site>
{
    readonly HttpClient client = site.Client;

    /// <summary>
    /// Each expected body comes after a leading CRLF, so an unknown query or a missing row gives
    /// only that CRLF; ampersands arrive HTML-encoded.
    /// </summary>
    [Theory]
    [InlineData("Query=Unknown", "")]
    [InlineData("Query=AreaCodeSelect&ID=3", "114,Sheffield &amp; Rotherham\r\n")]
    [InlineData("Query=AreaCodes&ID=GB", "2,113,Leeds\r\n3,114,Sheffield &amp; Rotherham\r\n1,20,London\r\n")]
    [InlineData("Query=AreaCodeDrop&ID=GB&Condition1=11", "2,113,Leeds\r\n3,114,Sheffield &amp; Rotherham\r\n")]
    [InlineData("Query=NANPAPrefix&ID=512555", "Austin,TX\r\n")]
    [InlineData("Query=NANPAPrefix&ID=999999", "")]
    [InlineData("Query=PremiumNumbers&ID=GB", "09,0999\r\n118,1189\r\n")]
    [InlineData("Query=PremiumNumbers&ID=US", "")]
    [InlineData("Query=CountryInfo&ID=GB", "44,0,0,2,9,00,en\r\n")]
    [InlineData("Query=CountryList", "GB,44,United Kingdom\r\nUS,1,United States\r\n")]
    [InlineData("Query=ExtensionList&ID=7", "Sales,5125550100,0,0,51255501,100,199,3\r\nLobby &amp; Hall,5125550200,1,1,,200,200,3\r\n")]
    [InlineData("Query=UserClass&ID=u1", "2")]
    [InlineData("Query=DonationCount&ID=u1", "2,3,2,25.5\r\n")]
    [InlineData("Query=DonationCount&ID=u3", "")]
    public async Task QueryDB_answers_each_look_up(string query, string text) =>
        Assert.Equal("\r\n" + text, await client.GetStringAsync("QueryDB.cshtml?" + query));

    [Fact]
    public async Task History_lists_the_users_rulesets()
    {
        var page = await client.GetStringAsync("GetHistory.cshtml?UserID3=u1");
        Assert.Contains("<title>Ruleset History for Ann Lee (ann@example.org)</title>", page);
        Assert.Contains("<tr id=\"7\" data-src=\"7,US,0,SBC,Austin,TX,512,555,0,1,Rule7,1,1,0,1,1,0,0,0,9,,,,,ann@example.org\"", page);
        Assert.Matches("<td>1</td>(.|\n)*<td>Austin, TX</td>\\s*<td>512-555</td>\\s*<td>Rule7</td>\\s*<td>Yes</td>\\s*<td><input", page);
        Assert.Matches("<td>2</td>(.|\n)*<td>London</td>\\s*<td>20</td>\\s*<td></td>\\s*<td></td>\\s*<td></td>", page);
        Assert.DoesNotContain("Leeds", page);
    }

    [Fact]
    public async Task Chart_answers_a_jpeg()
    {
        var answer = await client.GetAsync("RulesetsbyCountry.cshtml");
        Assert.Equal("image/jpeg", answer.Content.Headers.ContentType!.MediaType);
        // Only the first three bytes, the JPEG start-of-image marker, are compared, so the drawn
        // picture itself goes unchecked.
        Assert.Equal([0xFF, 0xD8, 0xFF], (await answer.Content.ReadAsByteArrayAsync())[..3]);
    }

    [Fact]
    public async Task History_script_matches_its_integrity_hash()
    {
        var script = await client.GetByteArrayAsync("js/gethistory.min.js");
        // The page must carry a sha384 integrity attribute equal to the base64 SHA-384 of the
        // script exactly as served.
        Assert.Contains($"integrity=\"sha384-{Convert.ToBase64String(SHA384.HashData(script))}\"", await client.GetStringAsync("GetHistory.cshtml?UserID3=u1"));
    }
}
