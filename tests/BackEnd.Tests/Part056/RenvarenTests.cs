/*
 * Maps people, an order and their assignment into the four Renvaren record types through the
 * adapters and checks the IDs they build, the XML each serializes to, and the schema Validate
 * chooses from a file name. Other tests send those records to the portal the fixture runs, through
 * TransferController and a Client, then read the upload list, the import report, the version and
 * the log. The demo program runs as a child process against the same portal. MapRecords sets the
 * static Configuration.DatabaseName first, because every ID the adapters build carries that name.
 */
using System.Diagnostics;
using System.Net;
using System.Security;
using System.Text;
using Priletra;
using Priletra.renvaren;
using Priletra.renvaren.AdapterModels;
using Priletra.renvaren.Adapters;
using Priletra.renvaren.Controllers;
using Priletra.renvaren.Models;
using Data = Priletra.renvaren.Data;

namespace BackEnd.Tests.Part056;

/// <summary>
/// The shared collection keeps these tests serial, since they change the static Configuration and
/// share the fixture's upload storage.
/// </summary>
[Collection("Renvaren")]
public class RenvarenTests(RenvarenServiceFixture portal)
{
    [Fact]
    public void Maps_advisor_order_participant_and_assignment_to_records_that_validate()
    {
        var (berater, projekt, teilnehmer, zuordnung) = MapRecords();

        // IDs take the form kind|database|ID, so person 7 in database Main becomes PID|Main|7; the
        // street comes out trimmed and a missing phone is written as Keine Angabe.
        Assert.Equal(("PID|Main|7", "Hauptstr. 1", "Keine Angabe"), (berater.renvarensubadmin.PARTNER_ID, berater.renvarensubadmin.STRASSE, berater.renvarensubadmin.TELEFON));
        // The order uses its ID 11 for both the event and the processing group, and refers back to
        // the advisor's partner ID.
        Assert.Equal(("AID|Main|11", "PID|Main|7", "SID|Main|11"), (projekt.renvarenprojekt.VERANSTALTUNG_ID, projekt.renvarenprojekt.PARTNER_ID, projekt.renvarenprojekt.BEARBEITERGRUPPE_ID));
        Assert.Equal(("PID|Main|42", "PID|Main|7", "2"), (teilnehmer.renvarenstammdaten.PARTNER_ID, teilnehmer.renvarenstammdaten.SUBADMIN_ID, teilnehmer.renvarenstammdaten.KINDER));
        // The assignment holds one link per participant, tying participant, advisor and order
        // together.
        var link = Assert.Single(zuordnung.renvarensubadmintn);
        Assert.Equal(("PID|Main|42", "PID|Main|7", "AID|Main|11"), (link.PARTNER_ID, link.SUBADMIN_ID, link.VERANSTALTUNG_ID));
        // The advisor object knew nothing of order 11 when it was mapped, so AuftragAdapter adds
        // this processing group to the advisor it is given.
        Assert.Equal(["SID|Main|11"], berater.renvarensubadmin.BEARBEITERGRUPPE_ID);

        foreach (object record in new object[] { berater, projekt, teilnehmer, zuordnung })
        {
            using var stream = new MemoryStream();
            SerializationHelper.Serialize(stream, record);
            // The name is built like an export file name so that Validate picks each record's
            // schema from its prefix.
            SerializationHelper.Validate($"renvaren{Converter.GetDataTypeFileName(record.GetType())}_20250101_120000_0.xml", stream);
        }
    }

    [Fact]
    public async Task Uploads_records_starts_the_import_lists_and_downloads_and_reads_version_and_log()
    {
        var (berater, projekt, teilnehmer, zuordnung) = MapRecords();
        // Four records are handed over, but the listing below shows a fifth file, an sbh CSV, sent
        // with them.
        TransferController.UploadElements([berater, projekt, teilnehmer, zuordnung]);

        var client = Configuration.GetNewClient();
        var uploads = new List<TransferFile>();
        // The uploads may finish after UploadElements returns, so the list is polled every 100 ms
        // for up to 20 seconds until five files show.
        for (var waited = Stopwatch.StartNew(); uploads.Count < 5 && waited.Elapsed < TimeSpan.FromSeconds(20); await Task.Delay(100))
            uploads = (await client.GetUploadListAsync()).ToList();
        // Only the part before the first underscore is compared, so the timestamps in the names
        // don't matter.
        Assert.Equal(["renvarenprojekt", "renvarenstammdaten", "renvarensubadmin", "renvarensubadmintn", "sbh"], uploads.Select(f => f.Name.Split('_')[0]));
        Assert.All(uploads, f => Assert.True(f.Size > 0 && f.Date.Year >= 2025));

        // Starting the import empties the upload list and leaves exactly one report to download.
        await TransferController.StartImport();

        Assert.Empty(await client.GetUploadListAsync());
        var report = Assert.Single(await client.GetDownloadListAsync());
        // GetDownloadAsync fills the report's SourceBuffer, which is then decoded as UTF-8.
        await client.GetDownloadAsync(report);
        var text = Encoding.UTF8.GetString(report.SourceBuffer);
        Assert.Contains("sbh_id.csv,", text);
        Assert.Contains("renvarensubadmintn_", text);
        Assert.Equal("crm-ws stand-in 1.0", await client.GetVersion());
        Assert.Contains("IMPORT sbh_id.csv", await client.GetLog());
    }

    [Fact]
    public void Demo_start_uploads_its_four_records()
    {
        // Runs the program's own entry point in a child process, through the dotnet host the test
        // runs under when DOTNET_HOST_PATH is set, pointed at the fixture's portal by
        // RENVAREN_URL.
        var start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet")
        {
            UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, RedirectStandardInput = true
        };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Priletra.renvaren.dll"));
        start.Environment["RENVAREN_URL"] = portal.Url;
        using var demo = Process.Start(start)!;
        // Both output streams are drained while the child runs so a full pipe cannot stall it;
        // only standard output is checked.
        var output = demo.StandardOutput.ReadToEndAsync();
        _ = demo.StandardError.ReadToEndAsync();
        // Allows up to a minute to exit; the output is read only after the child has ended.
        Assert.True(demo.WaitForExit(60_000));

        // Ends at Console.ReadKey, which a redirected input refuses, after the four uploads.
        Assert.Contains("Presse 'anykey'-Taste", output.Result);
        // The demo writes fixed names; they are sorted because the directory listing has no set
        // order.
        Assert.Equal(["renvarenprojekt_20180118_154500_0.xml", "renvarenstammdaten_20180118_154500_0.xml", "renvarensubadmin_20180118_154500_0.xml", "renvarensubadmintn_20180118_154500_0.xml"],
            Directory.GetFiles(Path.Combine(portal.Storage, "crm-user", "upload")).Select(Path.GetFileName).Order());
    }

    /// <summary>
    /// The prefix picks the schema: the participant record passes under its own name and raises
    /// nothing under the CSV name, fails validation under the advisor schema, and an unknown prefix
    /// or a name off the pattern is an unknown type.
    /// </summary>
    [Theory]
    [InlineData("renvarenstammdaten_20250101_1_0.xml", null)]
    [InlineData("sbh_id.csv", null)]
    [InlineData("renvarensubadmin_20250101_1_0.xml", "Fehler beim Validieren")]
    [InlineData("renvarenfoo_20250101_1_0.xml", "Unbekannter RenvaRen Typ")]
    [InlineData("renvarenstammdaten.txt", "Unbekannter RenvaRen Typ")]
    public void Validate_picks_the_schema_by_file_name(string fileName, string? error)
    {
        using var stream = new MemoryStream();
        SerializationHelper.Serialize(stream, MapRecords().Teilnehmer);

        var thrown = Record.Exception(() => SerializationHelper.Validate(fileName, stream));

        if (error == null)
            Assert.Null(thrown);
        else
            Assert.StartsWith(error, thrown.Message);
    }

    [Fact]
    public async Task Upload_answer_tells_each_refused_file_with_its_error()
    {
        // The crm-errors user's upload answers carry a reason for each file.
        var client = new Client(new Connection(portal.Url, "crm-errors", "demo-ws", Secure("<PASSWORD>")));

        var answer = await client.PostUploadAsync([new TransferFile("renvarenstammdaten_1_0.xml", []), new TransferFile("notes.txt", [1]), new TransferFile("sbh_id.csv", Encoding.UTF8.GetBytes("SID|Main|1,Mitte\n"))]);

        // The second item maps each file name to its error, an empty string meaning accepted: the
        // empty XML and the file that is neither XML nor CSV are refused, the CSV passes.
        Assert.Equal(new Dictionary<string, string> { ["renvarenstammdaten_1_0.xml"] = "the file is empty", ["notes.txt"] = "only .xml and .csv files are accepted", ["sbh_id.csv"] = "" }, answer.Item2);
        // The portal also keeps the refusals, readable through GetExceptions as name => reason
        // lines.
        Assert.Contains("notes.txt => only .xml", await client.GetExceptions());
    }

    [Fact]
    public async Task A_wrong_password_is_refused()
    {
        var client = new Client(new Connection(portal.Url, "crm-demo", "demo-ws", Secure("falsch")));
        var e = await Assert.ThrowsAsync<WebException>(() => client.GetVersion());
        // The refusal surfaces as a WebException whose response carries status 401.
        Assert.Equal(HttpStatusCode.Unauthorized, ((HttpWebResponse)e.Response).StatusCode);

        // A refused upload leaves the client free for the next one, which is refused the same way.
        for (var i = 0; i < 2; i++)
            e = await Assert.ThrowsAsync<WebException>(() => client.PostUploadAsync([new TransferFile("sbh_id.csv", [1])]));
        Assert.Equal(HttpStatusCode.Unauthorized, ((HttpWebResponse)e.Response).StatusCode);
    }

    [Fact]
    public void An_advisor_without_email_is_refused()
    {
        Configuration.DatabaseName = "Main";
        // An e-mail of a single space counts as missing and makes the adapter throw.
        var e = Assert.Throws<Exception>(() => BeraterAdapter.Adapt(new Person { ID = 8, Vorname = "Ida", Nachname = "Ohnemail" }, new Adresse { EMail = " " }, "Mitte"));
        Assert.Equal("Fehlende E-Mail Adresse beim Mitarbeiter!", e.Message);
    }

    [Theory]
    [InlineData(1, "Ledig", true, true)]
    [InlineData(2, "getrennt lebend", false, true)]
    [InlineData(null, "verlobt", false, false)]
    public void Participant_gender_and_marital_state_are_written_only_when_known(int? geschlecht, string familienstand, bool geschlechtWritten, bool familienstandWritten)
    {
        var projekt = MapRecords().Projekt.renvarenprojekt;
        // The participant is mapped with the shared project and advisor but without an e-mail, and
        // EMAIL comes out as an empty string, not null.
        var tn = TeilnehmerAdapter.Adapt(projekt, new Person { ID = 50, Vorname = "Kim", Nachname = "Muster", Geschlecht = geschlecht }, new Adresse(), "DEU", null, null, familienstand, MapRecords().Berater).renvarenstammdaten;

        // The Specified flags decide whether XmlSerializer writes the element: gender is written
        // for 1 but not for 2 or null, marital state for Ledig and getrennt lebend but not for
        // verlobt.
        Assert.Equal((geschlechtWritten, familienstandWritten), (tn.GESCHLECHTSpecified, tn.FAMILIENSTANDSpecified));
        Assert.Equal("", tn.EMAIL);
    }

    [Fact]
    public void A_listing_line_dated_in_summer_time_is_read()
    {
        // A listing line is name, size and date; the date with its CEST zone name is read as the
        // clock time it shows, not shifted.
        var file = new TransferFile("report.csv,12,Sun Jul 08 07:34:43 CEST 2018");
        Assert.Equal(new DateTime(2018, 7, 8, 7, 34, 43), file.Date);
    }

    /// <summary>
    /// The records are mapped in this order because each adapter takes what the earlier ones
    /// produced, and the advisor is changed by the order mapping.
    /// </summary>
    private static (Data.Subadmin.PISA Berater, Data.Projekt.PISA Projekt, Data.Stammdaten.PISA Teilnehmer, Data.SubadminTn.PISA Zuordnung) MapRecords()
    {
        Configuration.DatabaseName = "Main";
        var berater = BeraterAdapter.Adapt(new Person { ID = 7, Vorname = "Bea", Nachname = "Berater", Geschlecht = 1 },
            new Adresse { Strasse = " Hauptstr. 1 ", Plz = "12345", Ort = "Musterort", EMail = "bea@example.org" }, "Standort Mitte");
        var projekt = AuftragAdapter.Adapt(new Auftrag { ID = 11, Leistungstitel = "Bewerbungstraining", ZeitraumVon = new DateTime(2025, 1, 6), ZeitraumBis = new DateTime(2025, 6, 30) },
            berater, new Adresse { ID = 3, Anzeigename = "Standort Mitte" }, "123/1/15/00");
        // The child count 2 is the value that comes out as KINDER "2".
        var teilnehmer = TeilnehmerAdapter.Adapt(projekt.renvarenprojekt, new Person { ID = 42, Vorname = "Max", Nachname = "Mustermann", Geschlecht = 0, Geburtsdatum = new DateTime(2000, 12, 31) },
            new Adresse { Strasse = "Muster Str. 10", Plz = "11223", Ort = "Musterstadt", EMail = "max@example.org" }, "DEU", "111D123123", 2, "Verheiratet", berater);
        return (berater, projekt, teilnehmer, JoinAuftragBeraterTnAdapter.Adapt(projekt, [teilnehmer], [berater]));
    }

    /// <summary>
    /// Copies the text into a SecureString character by character, the form Connection takes for
    /// its credential.
    /// </summary>
    private static SecureString Secure(string text)
    {
        var secure = new SecureString();
        foreach (var c in text)
            secure.AppendChar(c);
        return secure;
    }

    /// <summary>
    /// Plain property bags for the adapter interfaces, so the adapters can be fed without a
    /// database.
    /// </summary>
    private sealed class Person : IPerson
    {
        public int ID { get; set; }
        public string Titel { get; set; }
        public string Anrede { get; set; }
        public string Vorname { get; set; }
        public string Nachname { get; set; }
        public int? Geschlecht { get; set; }
        public string Geburtsort { get; set; }
        public DateTime? Geburtsdatum { get; set; }
    }

    private sealed class Adresse : IAdresse
    {
        public int ID { get; set; }
        public string Anzeigename { get; set; }
        public string Strasse { get; set; }
        public string Plz { get; set; }
        public string Ort { get; set; }
        public string Telefon { get; set; }
        public string EMail { get; set; }
        public string Telefax { get; set; }
    }

    private sealed class Auftrag : IAuftrag
    {
        public int ID { get; set; }
        public string Anzeigename { get; set; }
        public string Leistungstitel { get; set; }
        public DateTime? ZeitraumVon { get; set; }
        public DateTime? ZeitraumBis { get; set; }
    }
}
