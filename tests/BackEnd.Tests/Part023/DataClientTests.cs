/*
 * Runs QlDataClient against an OData service in its own process, which listens on a free local
 * port and keeps its data in a SQLite file. The tests seed rows directly through QlDataContext,
 * then query and change them through the client. Afterwards they check the database and the
 * request headers the service writes as JSON lines. ODataServer is a class fixture shared by every
 * test in the class, and the test constructor points RALDERO_URL_DATA at it. The collection keeps
 * these tests apart from other tests that use connect.core's static state.
 */
using System.Diagnostics;
using System.Text.Json.Nodes;
using BackEnd.Tests.Part050;
using Microsoft.Data.Sqlite;
using Microsoft.OData.Client;
using Priletra.life.data;
using Raldero.connect.core.Clients;
using Raldero.connect.core.Clients.Extensions;
using Data = Priletra.life.data.EntityClasses;
using Values = Priletra.life.data.ValueTypeClasses;

namespace BackEnd.Tests.Part023;

/// <summary>
/// stubs/ODataService, the OData service over QlDataContext on a SQLite file, which writes down the
/// headers of each request.
/// </summary>
public sealed class ODataServer : IDisposable
{
    /// <summary>
    /// One temporary folder per server holds both the database and the headers file.
    /// </summary>
    private readonly string folder = Directory.CreateTempSubdirectory("odata-").FullName;
    private readonly Process process;

    public ODataServer()
    {
        // The chosen port gives the URL that is passed to the process and later used by the
        // client.
        var port = StandInProcess.FreePort();
        Url = $"http://127.0.0.1:{port}";
        // --User=SRV is the user the service records as the one who made a change, as the
        // TechDaten.GeaendertUser check shows.
        process = StandInProcess.StartDotnet(port, "ODataService.dll", "--urls", Url, $"--Database={Database}", $"--Headers={Headers}", "--User=SRV");
    }

    public string Url { get; }

    public string Database => Path.Combine(folder, "odata.db");

    public string Headers => Path.Combine(folder, "headers.jsonl");

    public QlDataContext OpenDatabase()
        => new(QlDataContextTests.SqliteOptions(new SqliteConnection($"Data Source={Database};Pooling=False"))) { UserAcronym = "TST" };

    public void Dispose()
    {
        // Kill(true) ends the whole process tree, and waiting for the exit releases the database
        // file before the folder is deleted.
        process.Kill(true);
        process.WaitForExit();
        process.Dispose();
        Directory.Delete(folder, true);
    }
}

/// <summary>
/// QlDataClient against stubs/ODataService, which RALDERO_URL_DATA points the client at.
/// </summary>
[Collection("connect.core statics")]
public sealed class DataClientTests : IClassFixture<ODataServer>, IDisposable
{
    private readonly ODataServer odata;

    public DataClientTests(ODataServer odata)
    {
        this.odata = odata;
        // xUnit builds this class for each test, so the variable is set per test and cleared again
        // in Dispose.
        Environment.SetEnvironmentVariable("RALDERO_URL_DATA", odata.Url);
    }

    public void Dispose() => Environment.SetEnvironmentVariable("RALDERO_URL_DATA", null);

    [Fact]
    public async Task Reads_tenants_and_participants_changes_one_and_sends_the_headers()
    {
        var nord = new Data.Mandanten { Anzeigename = "Bildungswerk Nord", IstBg = true };
        var anna = new Data.Teilnehmer { Mandant = nord, Geburtsort = "Kiel", Name = new Values.NameType { Vorname = "Anna", Nachname = "Berg" } };
        using (var db = odata.OpenDatabase())
        {
            db.AddRange(anna, new Data.Teilnehmer { Mandant = nord, Geburtsort = "Hamburg" },
                new Data.Teilnehmer { Mandant = new Data.Mandanten { Anzeigename = "Süd" }, Geburtsort = "Kiel" });
            db.SaveChanges();
        }
        // The token factory, API key and source name come back as the Bearer token,
        // X-Priletra.life.ApiAuth and X-Source headers.
        var client = new QlDataClient(() => "token-7", "api-1", "tests");
        var started = 0; var ended = 0;
        client.WebRequestStartedEvent += (s, e) => started++;
        client.WebRequestEndedEvent += (s, e) => ended++;

        // Expand2 places the Geburtsort filter inside $expand, so only Kiel participants come back
        // inside each tenant. The IstBg filter leaves out the tenant "Süd".
        var found = await ((DataServiceQuery<Mandanten>)client.Mandanten.Expand2(m => m.Teilnehmer.Where(t => t.Geburtsort == "Kiel")).Where(m => m.IstBg)).ToArrayAsync();
        // ByKey with Expand loads the participant and its tenant together, and UpdateObject then
        // marks the loaded entity for saving.
        var teilnehmer = await client.Teilnehmer.ByKey(anna.ID).Expand(t => t.Mandant).GetValueAsync();
        teilnehmer.Geburtsort = "Lübeck";
        client.UpdateObject(teilnehmer);
        // The change is sent as an OData $batch request, whose path is checked below.
        var response = await client.SaveChangesAsync();

        var mandant = Assert.Single(found);
        Assert.Equal(("Bildungswerk Nord", anna.ID), (mandant.Anzeigename, Assert.Single(mandant.Teilnehmer).ID));
        Assert.Equal(("Berg", nord.ID), (teilnehmer.Name.Nachname, teilnehmer.Mandant.ID));
        Assert.True(response.IsSuccess);
        using (var db = odata.OpenDatabase())
        {
            var saved = db.Teilnehmer.Single(t => t.ID == anna.ID);
            Assert.Equal(("Lübeck", "SRV"), (saved.Geburtsort, saved.TechDaten.GeaendertUser));
        }
        var received = File.ReadAllLines(odata.Headers).Select(l => JsonNode.Parse(l)!).ToArray();
        // The exact path shows the filter and the nested expand that the LINQ query was translated
        // into.
        Assert.Contains(received, x => (string)x["path"] == "/odata/Mandanten?$filter=IstBg&$expand=Teilnehmer($filter=Geburtsort%20eq%20'Kiel')");
        Assert.Contains(received, x => (string)x["path"] == "/odata/$batch");
        Assert.All(received, x => Assert.Equal(("Bearer token-7", "tests", "api-1"), ((string)x["Authorization"], (string)x["X-Source"], (string)x["X-Priletra.life.ApiAuth"])));
        Assert.True(started > 0);
        // Every start event is matched by an end event.
        Assert.Equal(started, ended);
    }

    [Fact]
    public async Task WhereIn_asks_for_the_given_ids_in_one_filter()
    {
        // as the text modules page fetches the modules chosen for deletion
        var mandanten = new[] { new Data.Mandanten { Anzeigename = "A" }, new Data.Mandanten { Anzeigename = "B" }, new Data.Mandanten { Anzeigename = "C" } };
        using (var db = odata.OpenDatabase())
        {
            db.AddRange(mandanten);
            db.SaveChanges();
        }
        var (a, c) = (mandanten[0].ID, mandanten[2].ID);
        var client = new QlDataClient(() => "token-7", "api-1", "tests");

        // WhereIn builds one $filter of "ID eq a or ID eq c" instead of sending one request per
        // id.
        var found = await client.Mandanten.WhereIn(m => m.ID, [a, c]).ToArrayAsync();

        Assert.Equal(["A", "C"], found.Select(m => m.Anzeigename).Order());
        Assert.Contains(File.ReadAllLines(odata.Headers), l => (string)JsonNode.Parse(l)!["path"] == $"/odata/Mandanten?$filter=ID%20eq%20{a}%20or%20ID%20eq%20{c}");
    }

    [Fact]
    public async Task WhereIn_with_no_ids_finds_nothing()
    {
        var client = new QlDataClient(() => "token-7", "api-1", "tests");

        // An empty id list gives an empty result, not every tenant.
        var found = await client.Mandanten.WhereIn(m => m.ID, []).ToArrayAsync();

        Assert.Empty(found);
    }

    [Fact]
    public async Task A_failed_change_in_the_batch_is_reported_and_the_others_are_saved()
    {
        var mandant = new Data.Mandanten { Anzeigename = "Nord" };
        var gone = new Data.Teilnehmer { Mandant = mandant, Geburtsort = "Kiel" };
        var kept = new Data.Teilnehmer { Mandant = mandant, Geburtsort = "Kiel" };
        using (var db = odata.OpenDatabase())
        {
            db.AddRange(gone, kept);
            db.SaveChanges();
        }
        var client = new QlDataClient(() => "token-7", "api-1", "tests");
        // Both participants are loaded into the client before one of them is removed behind its
        // back.
        var first = await client.Teilnehmer.ByKey(gone.ID).GetValueAsync();
        var second = await client.Teilnehmer.ByKey(kept.ID).GetValueAsync();
        using (var db = odata.OpenDatabase())
        {
            db.Remove(db.Teilnehmer.Single(t => t.ID == gone.ID));
            db.SaveChanges();
        }
        first.Geburtsort = second.Geburtsort = "Lübeck";
        client.UpdateObject(first);
        client.UpdateObject(second);

        // Both updates go in one batch; the update for the removed row fails and the other still
        // commits.
        var response = await client.SaveChangesAsync();

        Assert.False(response.IsSuccess);
        // Exactly one exception is reported, and it belongs to the missing row.
        Assert.Single(response.Exceptions);
        using var check = odata.OpenDatabase();
        Assert.Equal("Lübeck", check.Teilnehmer.Single(t => t.ID == kept.ID).Geburtsort);
    }
}
