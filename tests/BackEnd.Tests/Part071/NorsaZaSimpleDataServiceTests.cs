/*
 * Tests how NorsaZaSimpleDataService stores and reads eM@w XML files, along two paths. One path is
 * a QlDataContext on a SQLite connection. The other is a QlDataClient talking to the shared
 * ODataServer fixture, whose URL is passed in through the RALDERO_URL_DATA environment variable.
 * The service is created without running its constructor, and only its log is set, as a
 * DispatchProxy that records nothing. Storing a file is expected to stop with a LicenseException
 * before any document is written. Through the data client, the library category, its root path and
 * the unknown document type are created before that stop. Reading returns the stored document's
 * name, version, size and bytes.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using BelveNor.Services;
using BelveNor.Services.NorsaZaSimpleDataService;
using BelveNor.Services.NorsaZaSimpleDataService.Service;
using Microsoft.Data.Sqlite;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using BackEnd.Tests.Part050;
using BackEnd.Tests.Part023;
using QlClients = Raldero.connect.core.Clients;

namespace BackEnd.Tests.Part071;

/// <summary>
/// Tests in one xUnit collection never run in parallel with each other, so these tests never
/// overlap with others that touch the same statics.
/// </summary>
[Collection("connect.core statics")]
public class NorsaZaSimpleDataServiceTests : IClassFixture<ODataServer>, IDisposable
{
    private readonly ODataServer odata;

    /// <summary>The data-client path (EmawSim's) reads and writes through stubs/ODataService.</summary>
    public NorsaZaSimpleDataServiceTests(ODataServer odata)
    {
        this.odata = odata;
        // The data client finds the server through this process-wide variable, and Dispose clears
        // it after each test.
        Environment.SetEnvironmentVariable("RALDERO_URL_DATA", odata.Url);
    }

    public void Dispose() => Environment.SetEnvironmentVariable("RALDERO_URL_DATA", null);

    /// <summary>
    /// Each call builds a fresh client with a fixed token and fixed identifiers.
    /// </summary>
    private static QlClients.QlDataClient Client() => new(() => "token-7", "api-1", "tests");

    /// <summary>A log that records nothing; its tracers hand results back.</summary>
    public class SilentLog : DispatchProxy
    {
        /// <summary>
        /// Methods returning ITracer get another SilentLog proxy, SetResult hands back its first
        /// argument, methods returning Task complete at once, and all other calls return null.
        /// </summary>
        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            if (targetMethod.ReturnType == typeof(ITracer)) return Create<ITracer, SilentLog>();
            if (targetMethod.Name == nameof(ITracer.SetResult)) return args[0];
            if (targetMethod.ReturnType == typeof(Task)) return Task.CompletedTask;
            return null;
        }
    }

    /// <summary>
    /// The module registers the service as a singleton taking IMainWindowManager, whose members carry WPF types
    /// that don't load here; the service keeps only the manager's log, so that field is set directly.
    /// </summary>
    private static NorsaZaSimpleDataService CreateService()
    {
        // GetUninitializedObject skips the constructor entirely, so every field keeps its default
        // value apart from the one set next.
        var service = (NorsaZaSimpleDataService)RuntimeHelpers.GetUninitializedObject(typeof(NorsaZaSimpleDataService));
        typeof(NorsaZaSimpleDataService).GetField("Log", BindingFlags.NonPublic | BindingFlags.Instance)!.SetValue(service, DispatchProxy.Create<ILogService, SilentLog>());
        return service;
    }

    private static int CreateMandant(SqliteConnection connection)
    {
        // Returns the ID that SaveChanges generates, which the tests use as the owner of the
        // stored file.
        using var db = new QlDataContext(QlDataContextTests.SqliteOptions(connection)) { UserAcronym = "SIM" };
        var mandant = new Mandanten { Anzeigename = "Träger Nord", Firmenname = new FirmennameType { Name1 = "Träger Nord gGmbH" } };
        db.Add(mandant);
        db.SaveChanges();
        return mandant.ID;
    }

    /// <summary>
    /// Forty ereignis elements of the given art under one emaw root, as UTF-8 bytes in a stream
    /// positioned at 0, ready to be read.
    /// </summary>
    private static MemoryStream Xml(string ereignis) =>
        new(Encoding.UTF8.GetBytes("<?xml version=\"1.0\"?><emaw>" + string.Concat(Enumerable.Repeat($"<ereignis art=\"{ereignis}\">Teilnehmer Anna Berg</ereignis>", 40)) + "</emaw>"));

    [Fact]
    public async Task StoringAnEmawFileStopsAtTheZipLicenceAndStoresNoDocument()
    {
        using var connection = QlDataContextTests.OpenDatabase();
        var mandantId = CreateMandant(connection);
        var service = CreateService();

        using var db = new QlDataContext(QlDataContextTests.SqliteOptions(connection)) { UserAcronym = "SIM" };
        await Assert.ThrowsAsync<System.ComponentModel.LicenseException>(() =>
            service.SaveNewEmawFileAsync(CancellationToken.None, db, mandantId, "emaw_4711.xml", "SIM", Xml("Anmeldung")));
        // The failed store must leave no metadata row behind.
        Assert.Empty(db.DokumenteMeta);
    }

    [Fact]
    public async Task AStoredEmawFileIsReadThroughTheDataClient()
    {
        var content = Xml("Anmeldung").ToArray();
        // The document is built together with its path, a category of kind 9, its type and one
        // metadata version holding the raw bytes, and all of it is saved in one SaveChanges.
        var document = new Dokumente { Bezeichnung = "emaw_4711.xml", TechDaten = new TechDatenType() };
        using (var db = odata.OpenDatabase())
        {
            var mandant = new Mandanten { Anzeigename = "Träger Nord" };
            document.Pfad = new DokumentPfade
            {
                Bezeichnung = "[intern] emaw_(EMAW-Nachrichten)", L = 1, R = 2, TechDaten = new TechDatenType(),
                Dokumentkategorien = new Dokumentkategorien { Bezeichnung = "[intern] emaw_(EMAW-Nachrichten)", KategorieArt = 9, Mandant = mandant, TechDaten = new TechDatenType() }
            };
            document.Dokumententyp = new Dokumententypen { Bezeichnung = "[intern] Typ(Unbekannt)", Dateierweiterungen = "*", Mandant = mandant, TechDaten = new TechDatenType() };
            document.Metadaten.Add(new DokumenteMeta
            {
                Version = 1, ArbeitsbereichDomain = "None", ArbeitsbereichFilename = "None", ArbeitsbereichHost = "None", ArbeitsbereichPath = "None", ArbeitsbereichUsername = "None",
                Groesse = content.Length, GroesseCompressed = content.Length, TechDaten = new TechDatenType(), Daten = new DokumenteDaten { Daten = content }
            });
            db.Add(document);
            db.SaveChanges();
        }

        // document.ID is read after the using block, since SaveChanges has filled it in.
        var file = await CreateService().GetReadonlyFileAsync(CancellationToken.None, Client(), document.ID);

        // The file name, version 1 and size come from the document and its metadata row.
        Assert.Equal(("emaw_4711.xml", 1, content.Length), (file.Filename, file.Version, file.Size));
        Assert.Equal(content, ((MemoryStream)file.Data).ToArray());
    }

    [Fact]
    public async Task StoringAnEmawFileThroughTheDataClientCreatesTheLibraryAndStopsAtTheZipLicence()
    {
        int mandantId;
        using (var db = odata.OpenDatabase())
        {
            var mandant = new Mandanten { Anzeigename = "Träger Süd" };
            db.Add(mandant);
            db.SaveChanges();
            mandantId = mandant.ID;
        }

        await Assert.ThrowsAsync<System.ComponentModel.LicenseException>(() =>
            CreateService().SaveNewEmawFileAsync(CancellationToken.None, Client(), mandantId, "emaw_4712.xml", "SIM", Xml("Anmeldung")));

        using var check = odata.OpenDatabase();
        // Single requires exactly one category of kind 9 for this mandant, and one path under it
        // spanning L=1, R=2.
        var library = check.Dokumentkategorien.Single(k => k.MandantenId == mandantId && k.KategorieArt == 9);
        Assert.Equal((1, 2), check.DokumentPfade.Where(p => p.DokumentkategorienId == library.ID).Select(p => ValueTuple.Create(p.L, p.R)).Single());
        Assert.Contains(check.Dokumententypen, t => t.Bezeichnung == "[intern] Typ(Unbekannt)" && t.Dateierweiterungen == "*");
        // The document itself is never written, because the licence check ends the store first.
        Assert.DoesNotContain(check.Dokumente, d => d.Bezeichnung == "emaw_4712.xml");
    }
}
