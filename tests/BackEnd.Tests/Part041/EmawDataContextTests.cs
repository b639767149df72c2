/*
 * Runs the emaw data context against an in-memory SQLite database that exists only while the
 * test's connection stays open. Each test writes through one context and reads through a fresh one
 * on the same connection, so results come from the database rather than from the change tracker. A
 * derived context marks QuellProvider with a read-only annotation. With it the tests check that a
 * save holding a changed entity of that type is refused as a whole, while unchanged ones don't
 * block it. A last test checks that RejectChanges undoes edits before a save.
 */
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Priletra.emaw.data;
using Priletra.emaw.data.EntityClasses;
using Priletra.emaw.data.ValueTypeClasses;

namespace BackEnd.Tests.Part041;

public sealed class EmawDataContextTests : IDisposable
{
    // One in-memory SQLite database per test; it lives as long as this open connection.
    private readonly SqliteConnection _connection = new("DataSource=:memory:");

    public EmawDataContextTests()
    {
        // The connection is opened before any context uses it, so all contexts share it and the
        // in-memory database survives between them.
        _connection.Open();
        using var db = NewContext();
        // xUnit creates a new instance for each test, so every test starts from a freshly created,
        // empty schema.
        db.Database.EnsureCreated();
    }

    public void Dispose() => _connection.Dispose();

    /// <summary>
    /// Every context gets the same open connection, which is why data written in one context can be
    /// read in the next.
    /// </summary>
    private QualliemawdataDataContext NewContext() =>
        new(new DbContextOptionsBuilder<QualliemawdataDataContext>().UseSqlite(_connection).Options);

    private static T Provider<T>(string name) where T : ExterneProvider, new() => new()
    {
        Provider = name, APAnrede = "Herr", APName = "Muster", APVorname = "Max", Connector = "ftp", Bezeichnung = name,
    };

    private static Metadaten NewMetadaten(QuellProvider quelle, ZielProvider ziel) => new()
    {
        Datum = new DateTime(2024, 3, 1), Ereignisart = "Teilnehmerdaten", Dateiname = "ereignis.xml", MimeType = "text/xml",
        EreignisID = Guid.NewGuid().ToString(), QuellProvider = quelle, ZielProvider = ziel,
        Kunde = new KundeTyp { Kundennummer = "123A456789", Name = "Muster", Vorname = "Erika" },
        Massnahme = new MassnahmeTyp { Bezeichnung = "Kurs", Massnahmenummer = new MRF("123/4567/24") },
        Traeger = new TraegerTyp { Teilverfahren = "1", Traegernummer = new TRF("123/45/1"), Bezeichnung = new BezeichnungTyp { Name = "Träger" } },
    };

    [Fact]
    public void Saves_and_reads_a_file_with_its_metadata_and_logs()
    {
        // The key is read after SaveChanges because the database assigns it; the reading contexts
        // use it to find the row.
        int metaId;
        var daten = new byte[] { 1, 2, 3, 4 };
        using (var db = NewContext())
        {
            var quelle = Provider<QuellProvider>("seltania");
            var meta = NewMetadaten(quelle, Provider<ZielProvider>("seltania"));
            // The file content and its log entry are saved together with the metadata in the one
            // SaveChanges call below.
            meta.Datei = new Dateien { Daten = daten };
            meta.Dateilog.Add(new Dateilog { Datum = new DateTime(2024, 3, 2), Status = 3, Details = "gesendet" });
            db.Metadaten.Add(meta);
            db.DownloadLog.Add(new DownloadLog { Dateiname = "paket.zip", Datum = new DateTime(2024, 3, 1), QuellProvider = quelle });
            db.SaveChanges();
            metaId = meta.ID;
        }

        using (var db = NewContext())
        {
            // The query EreignissePage uses to open an event's file.
            Assert.Equal(daten, (from d in db.Dateien where d.Metadaten.ID == metaId select d.Daten).SingleOrDefault());
            // Include is needed to load the log entries, because this fresh context has not
            // fetched them.
            var meta = db.Metadaten.Include(m => m.Dateilog).Single(m => m.ID == metaId);
            Assert.Equal("gesendet", Assert.Single(meta.Dateilog).Details);
            Assert.Equal("123A456789", meta.Kunde.Kundennummer);
            // The reference numbers are compared with their == operator.
            Assert.True(meta.Massnahme.Massnahmenummer == new MRF("123/4567/24"));
            Assert.True(meta.Traeger.Traegernummer == new TRF("123/45/1"));
            var download = db.DownloadLog.Include(d => d.QuellProvider).Single();
            Assert.Equal(("paket.zip", "seltania"), (download.Dateiname, download.QuellProvider.Provider));
            // Both provider kinds come back through the ExterneProvider set with their own type.
            Assert.Equal(new[] { "QuellProvider", "ZielProvider" },
                db.ExterneProvider.AsEnumerable().Select(p => p.GetType().Name).OrderBy(n => n));
        }
    }

    /// <summary>A context whose model marks QuellProvider as read-only.</summary>
    private sealed class ReadOnlyQuellContext(DbContextOptions<QualliemawdataDataContext> options) : QualliemawdataDataContext(options)
    {
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Calling the base first keeps the full model, and only the annotation is added on top
            // of it.
            base.OnModelCreating(modelBuilder);
            modelBuilder.Entity<QuellProvider>().HasAnnotation("custom:readonly", true);
        }
    }

    private ReadOnlyQuellContext NewReadOnlyContext() =>
        new(new DbContextOptionsBuilder<QualliemawdataDataContext>().UseSqlite(_connection).Options);

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public async Task Saving_a_changed_read_only_entity_is_refused_with_nothing_written(bool async)
    {
        using (var db = NewReadOnlyContext())
        {
            db.ZielProvider.Add(Provider<ZielProvider>("ziel"));
            db.QuellProvider.Add(Provider<QuellProvider>("quelle"));
            // The parameter runs the same check through both SaveChanges and SaveChangesAsync.
            var ex = async
                ? await Assert.ThrowsAsync<InvalidOperationException>(() => db.SaveChangesAsync())
                : Assert.Throws<InvalidOperationException>(() => db.SaveChanges());
            // The message names the refused QuellProvider type but not the ZielProvider that was
            // added alongside it.
            Assert.Contains(typeof(QuellProvider).FullName, ex.Message);
            Assert.DoesNotContain(typeof(ZielProvider).FullName, ex.Message);
        }
        // A fresh context finds no provider at all, so the ZielProvider was not written either.
        using (var db = NewContext())
            Assert.Empty(db.ExterneProvider);
    }

    [Fact]
    public void Unchanged_read_only_entities_do_not_block_saving()
    {
        using (var db = NewContext())
        {
            db.QuellProvider.Add(Provider<QuellProvider>("quelle"));
            db.SaveChanges();
        }
        using (var db = NewReadOnlyContext())
        {
            // Loading through the read-only context tracks the QuellProvider as unchanged, and
            // that must not stop the save that follows.
            Assert.Single(db.QuellProvider.ToList());
            db.ZielProvider.Add(Provider<ZielProvider>("ziel"));
            db.SaveChanges();
        }
        // Both the QuellProvider saved earlier and the new ZielProvider are counted.
        using (var db = NewContext())
            Assert.Equal(2, db.ExterneProvider.Count());
    }

    [Fact]
    public void RejectChanges_restores_the_loaded_values_so_the_save_leaves_the_row_as_it_was()
    {
        int metaId;
        using (var db = NewContext())
        {
            var meta = NewMetadaten(Provider<QuellProvider>("q"), Provider<ZielProvider>("z"));
            db.Metadaten.Add(meta);
            db.SaveChanges();
            metaId = meta.ID;
        }
        using (var db = NewContext())
        {
            var meta = db.Metadaten.Single(m => m.ID == metaId);
            meta.Dateiname = "geaendert.xml";
            meta.Status = 9;
            db.RejectChanges(meta);
            // Passing null is accepted without throwing.
            db.RejectChanges(null);
            Assert.Equal("ereignis.xml", meta.Dateiname);
            // Nothing is left changed, so the save writes nothing and Status stays at the 0 read
            // back below instead of 9.
            db.SaveChanges();
        }
        using (var db = NewContext())
        {
            var meta = db.Metadaten.Single(m => m.ID == metaId);
            Assert.Equal(("ereignis.xml", 0), (meta.Dateiname, meta.Status));
        }
    }
}
