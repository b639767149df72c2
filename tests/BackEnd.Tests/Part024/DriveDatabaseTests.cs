/*
 * Tests QLDbInterface against a SQLite connection. QLDbInterface keeps static state:
 * DataContextOptions decides how it builds its contexts, and Datenbanken maps each DbInfoDatabases
 * to its licence modules. The test constructor sets both, and Dispose removes the entry again.
 * Rows are saved through separate QlDataContext instances. The tests then check the cache reload
 * decision, storage size and use, the tenants a user may work in, the free-space warning, login
 * against the lock state and the connection string.
 */
using System.Runtime.CompilerServices;
using Microsoft.Data.Sqlite;
using BackEnd.Tests.Part050;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.drive;

namespace BackEnd.Tests.Part024;

/// <summary>
/// The drive's database side (QLDbInterface) on SQLite through Priletra.life.data's context. Only the paths that
/// touch no WPF type and no registry setting run here: the rest of the drive (window, cache, logger, kernel driver)
/// needs Windows.
/// </summary>
[Collection("connect.core statics")]
public class DriveDatabaseTests : IDisposable
{
    /// <summary>
    /// One connection serves the whole test instance, so the rows saved here and the queries of
    /// QLDbInterface see the same data.
    /// </summary>
    private readonly SqliteConnection connection = QlDataContextTests.OpenDatabase();
    /// <summary>
    /// This SQL Server connection string is read back only in the connection-string test.
    /// </summary>
    private readonly DbInfoDatabases info = new() { Databasename = "Drive", ConnectionString = "Data Source=db.example;Initial Catalog=Drive" };
    private readonly QLDbInterface db;

    public DriveDatabaseTests()
    {
        // The lambda ignores its argument and always returns options over this test's SQLite
        // connection.
        QLDbInterface.DataContextOptions = _ => QlDataContextTests.SqliteOptions(connection);
        // The database is registered with an empty module list, which the storage test replaces.
        QLDbInterface.Datenbanken[info] = new QLDbInterface.DbData { Info = info, Modules = new List<LicenseInfoModules>() };
        // the client's view model needs WPF to be built; the database side reads only its MandantId (0 here)
        db = new QLDbInterface(info, (MandantViewModel)RuntimeHelpers.GetUninitializedObject(typeof(MandantViewModel)));
        // The acronym is static and is set before any entity is saved.
        CommonValueTypeBase.UserAcronym = "ABC";
    }

    public void Dispose()
    {
        // Removing the entry stops the static dictionary from carrying this test's database into
        // the next test.
        QLDbInterface.Datenbanken.Remove(info);
        connection.Dispose();
    }

    private T Save<T>(T entity) where T : class
    {
        // Each save uses a fresh context, so nothing tracked here covers what QLDbInterface reads
        // later.
        using var ctx = new QlDataContext(QlDataContextTests.SqliteOptions(connection));
        ctx.Add(entity);
        ctx.SaveChanges();
        return entity;
    }

    /// <summary>
    /// Creates a new tenant for the document when the caller gives none.
    /// </summary>
    private int AddDocument(params (int Version, int Size, bool Deleted)[] versions) => AddDocument(Save(new Mandanten { Anzeigename = "Nord" }).ID, versions);

    /// <summary>
    /// Builds a document with its path, category and type under the tenant. Each version tuple adds
    /// a metadata row with one data byte, and Size sets both the plain and the compressed size.
    /// </summary>
    private int AddDocument(int mandantId, params (int Version, int Size, bool Deleted)[] versions)
    {
        var kategorie = new Dokumentkategorien { Bezeichnung = "Akten", MandantenId = mandantId };
        var doc = new Dokumente
        {
            Bezeichnung = "Brief.docx",
            Pfad = new DokumentPfade { Bezeichnung = "Akten", L = 1, R = 2, Dokumentkategorien = kategorie },
            Dokumententyp = new Dokumententypen { Bezeichnung = "Typ", Dateierweiterungen = "*", MandantenId = mandantId },
            TechDaten = new TechDatenType { GeaendertDatum = new DateTime(2026, 3, 1, 9, 0, 0) },
        };
        foreach (var v in versions)
        {
            var meta = new DokumenteMeta
            {
                Version = v.Version, Groesse = v.Size, GroesseCompressed = v.Size, Dokument = doc,
                ArbeitsbereichDomain = "WORK", ArbeitsbereichHost = "PC1", ArbeitsbereichUsername = "anna", ArbeitsbereichPath = @"X:\Akten", ArbeitsbereichFilename = "Brief.docx",
                TechDaten = new TechDatenType { Geloescht = v.Deleted },
            };
            // The data row and the metadata row point at each other, so one save stores both.
            meta.Daten = new DokumenteDaten { Daten = new byte[] { 1 }, Metadaten = meta };
            doc.Metadaten.Add(meta);
        }
        return Save(doc).ID;
    }

    [Fact]
    public void CachedFileIsReloadedWhenTheServerHoldsANewerVersion()
    {
        int id = AddDocument((1, 10, false), (2, 20, false));
        var entry = new QLDbEntry(null, "Brief.docx");
        // The cache holds version 1 with ten bytes, while the server holds version 2.
        var cache = new DatenCache.CacheData(null) { ID = id, Data = new byte[10], Version = 1 };

        // MustReload also copies the newest version into the entry: Length from Groesse,
        // LastWriteTime from the version's creation time and LastAccessTime from the document's
        // change time.
        Assert.True(db.MustReload(cache, entry));

        using var ctx = new QlDataContext(QlDataContextTests.SqliteOptions(connection));
        var newest = ctx.DokumenteMeta.Single(x => x.DokumentID == id && x.Version == 2);
        Assert.Equal(20, entry.Length);
        Assert.Equal(newest.TechDaten.ErstelltDatum, entry.LastWriteTime);
        Assert.Equal(ctx.Dokumente.Single(x => x.ID == id).TechDaten.GeaendertDatum, entry.LastAccessTime);
    }

    [Theory]
    [InlineData(2, false, false)]  // the cache holds the newest version
    [InlineData(1, true, false)]   // version 2 is deleted, so 1 is the newest
    [InlineData(1, true, true)]    // nothing cached (no data, no file): nothing can be stale
    public void CachedFileIsKeptWhenItHoldsTheNewestUndeletedVersion(int cachedVersion, bool secondDeleted, bool emptyCache)
    {
        int id = AddDocument((1, 10, false), (2, 20, secondDeleted));
        var entry = new QLDbEntry(null, "Brief.docx") { Length = 5 };
        var cache = new DatenCache.CacheData(null) { ID = id, Data = emptyCache ? null : new byte[10], Version = cachedVersion };

        Assert.False(db.MustReload(cache, entry));
        // When no reload is needed, the entry keeps its own Length of 5.
        Assert.Equal(5, entry.Length);
    }

    [Fact]
    public void CachedFileOfADocumentWithoutAccessTimeIsReloadedAndKeepsItsOwn()
    {
        int id = AddDocument((1, 10, false), (2, 20, false));
        // the context stamps a change time on saving, so the document's is cleared directly
        using (var cmd = connection.CreateCommand())
        {
            cmd.CommandText = "UPDATE Dokumente SET TechDatenGeaendertDatum = NULL WHERE ID = $id";
            cmd.Parameters.AddWithValue("$id", id);
            // Exactly one changed row proves that the id matched.
            Assert.Equal(1, cmd.ExecuteNonQuery());
        }
        var entry = new QLDbEntry(null, "Brief.docx");
        // The entry's access time from before the call; with no change time on the server, it must
        // stay as it is while Length still becomes 20.
        var own = entry.LastAccessTime;
        var cache = new DatenCache.CacheData(null) { ID = id, Data = new byte[10], Version = 1 };

        Assert.True(db.MustReload(cache, entry));
        Assert.Equal(20, entry.Length);
        Assert.Equal(own, entry.LastAccessTime);
    }

    [Fact]
    public void DriveSizeIsTheClientsLicensedStorageAndItsUseTheStoredVersions()
    {
        var nord = Save(new Mandanten { Anzeigename = "Nord" });
        var sued = Save(new Mandanten { Anzeigename = "Süd" });
        AddDocument(nord.ID, (1, 10, false), (2, 20, false), (3, 30, true));
        AddDocument(sued.ID, (1, 1000, false));
        // Trace for Nord: the "club" module belongs to Süd and the "fact" module is no share of
        // Nord's own, so only "base" counts, giving 5 × 100 MiB in bytes.
        QLDbInterface.Datenbanken[info].Modules = new List<LicenseInfoModules>
        {
            new("base", 0, 100, 5),                          // per active participation, at least 100
            new("fact", 1, 10, 50),                          // base fee: not the client's own share
            new("club", 0, 100, 1000) { MandantID = sued.ID },
        };
        var mandant = (MandantViewModel)RuntimeHelpers.GetUninitializedObject(typeof(MandantViewModel));
        mandant.MandantId = nord.ID;
        // A second interface is bound to Nord's tenant id, so size and use are counted for that
        // tenant.
        var nordDb = new QLDbInterface(info, mandant);

        // Nord's versions of 10 and 20 give 30; the deleted version of 30 and Süd's 1000 are not
        // counted.
        Assert.Equal(30, nordDb.UsedSpace);
        Assert.Equal(5L * 100 * 1024 * 1024, nordDb.OnlineLibrarySize(true));
    }

    /// <summary>
    /// Saves a user with two failed attempts and its own employee in a new "Verwaltung" tenant;
    /// each test varies the lock reason and the active period.
    /// </summary>
    private User SaveUser(int lockReason = LockReasonType.Unlocked, ZeitraumType active = null, bool globalAdmin = false) => Save(new User
    {
        Username = "anna", Kürzel = "AB", LockReason = lockReason, FaildPasswordAttempCount = 2, IsGlobalAdmin = globalAdmin,
        ActiveTimespan = active ?? new ZeitraumType(),
        Person = new Mitarbeiter { Mandant = new Mandanten { Anzeigename = "Verwaltung" }, Name = new NameType { Vorname = "Anna", Nachname = "Berg" } },
    });

    [Fact]
    public void AUserWorksInTheClientsOfItsAccessRowsAndAGlobalAdminInAll()
    {
        var nord = Save(new Mandanten { Anzeigename = "Nord" });
        var sued = Save(new Mandanten { Anzeigename = "Süd" });
        Save(new Mandanten { Anzeigename = "Alt", TechDaten = new TechDatenType { Geloescht = true } });
        var user = SaveUser();
        var admin = SaveUser(globalAdmin: true);
        var valid = new ZeitraumType { Von = new DateTime(2026, 1, 1), Bis = new DateTime(2026, 12, 31) };
        Save(new MandantAccess { UserID = user.ID, MandantID = sued.ID, Gültigkeit = valid });
        Save(new MandantAccess { UserID = user.ID, MandantID = nord.ID, Gültigkeit = new ZeitraumType(), TechDaten = new TechDatenType { Geloescht = true } });

        // Only the undeleted access row counts, so Süd comes back with its period. Neither the
        // deleted row for Nord nor the user's own employee tenant appears.
        var own = Assert.Single(QLDbInterface.GetMandanten(info, user.ID));
        Assert.Equal((sued.ID, valid.Von, valid.Bis), (own.MandantID, own.Von, own.Bis));

        // A global admin gets every undeleted tenant, including both users' employee tenants but
        // not "Alt", and each has the open-ended end value asserted below.
        var all = QLDbInterface.GetMandanten(info, admin.ID).ToArray();
        var clients = new[] { ((Mitarbeiter)user.Person).MandantID, ((Mitarbeiter)admin.Person).MandantID, nord.ID, sued.ID }.Order().ToArray();
        Assert.Equal(clients, all.Select(x => x.MandantID).Order().ToArray());
        Assert.All(all, x => Assert.Equal(new DateTime(9999, 12, 31, 23, 59, 59), x.Bis));
    }

    [Theory]
    [InlineData(null, null, false, 0.85)]      // nothing set for the client: no warning, at 85 %
    [InlineData("True", "90", true, 0.9)]      // a factor above 1 is a percentage
    [InlineData("False", "0.7", false, 0.7)]
    public void FreeSpaceWarningFollowsTheClientsSettings(string showWarn, string factor, bool expectedWarn, double expectedFactor)
    {
        var nord = Save(new Mandanten { Anzeigename = "Nord" });
        if (showWarn != null)
            Save(new Config { MandantID = nord.ID, Name = "LIBShowWarn", Value = showWarn });
        if (factor != null)
            Save(new Config { MandantID = nord.ID, Name = "LIBWarnFactor", Value = factor });
        var mandant = (MandantViewModel)RuntimeHelpers.GetUninitializedObject(typeof(MandantViewModel));
        mandant.MandantId = nord.ID;
        var nordDb = new QLDbInterface(info, mandant);

        Assert.Equal(expectedWarn, nordDb.HasFreeSpaceWarning);
        // The factor is compared to six decimal places.
        Assert.Equal(expectedFactor, nordDb.FreeSpaceWarning, 6);
    }

    [Theory]
    [InlineData(LockReasonType.Unlocked, null, null, true)]
    [InlineData(LockReasonType.MultipleFailed, null, null, true)]
    [InlineData(LockReasonType.ManuallyLocked, null, null, false)]
    [InlineData(LockReasonType.Unlocked, null, -1, false)]              // active period over
    [InlineData(LockReasonType.TemporaryLockedQLife, -1, 1, true)]      // temporary lock whose period has begun
    [InlineData(LockReasonType.TemporaryLockedQLife, 1, null, false)]   // temporary lock not yet begun
    public void LoginFollowsTheUsersLockState(int lockReason, int? fromDays, int? toDays, bool allowed)
    {
        // The active period starts ten days back unless fromDays is given, and a null toDays
        // leaves it open-ended.
        var user = SaveUser(lockReason, new ZeitraumType { Von = DateTime.Now.AddDays(fromDays ?? -10), Bis = toDays.HasValue ? DateTime.Now.AddDays(toDays.Value) : null });

        QLDbInterface.DbUser dbUser = null;
        // LogIn fills dbUser through the ref parameter even when it refuses, as the Kürzel check
        // shows.
        Assert.Equal(allowed, db.LogIn(user.ID, ref dbUser));

        using var ctx = new QlDataContext(QlDataContextTests.SqliteOptions(connection));
        var stored = ctx.User.Single(x => x.ID == user.ID);
        Assert.Equal("AB", dbUser.Kürzel);
        // A granted login resets the failed attempts to 0 and stamps the login date; a refused one
        // keeps the two attempts and sets no date.
        Assert.Equal(allowed ? 0 : 2, stored.FaildPasswordAttempCount);
        Assert.Equal(allowed, stored.LastLoginDate.HasValue);
        if (allowed)
            Assert.Equal(LockReasonType.Unlocked == lockReason || LockReasonType.TemporaryLockedQLife == lockReason ? LockReasonType.Unlocked : lockReason, stored.LockReason);
    }

    [Fact]
    public void LoginOfAnUnknownUserIsRefused()
    {
        QLDbInterface.DbUser dbUser = null;
        // No saved user has this id, so the login is refused and dbUser stays null.
        Assert.False(db.LogIn(4711, ref dbUser));
        Assert.Null(dbUser);
    }

    [Fact]
    public void ConnectionsAreOpenedWithoutPoolingAndWithMars()
    {
        // The input asks for pooling, yet the result must have pooling off, MARS on and the
        // drive's application name set.
        var builder = new Microsoft.Data.SqlClient.SqlConnectionStringBuilder(QLDbInterface.GetConnectionstring(info.ConnectionString + ";Pooling=true"));

        Assert.Equal("db.example", builder.DataSource);
        Assert.False(builder.Pooling);
        Assert.True(builder.MultipleActiveResultSets);
        Assert.Equal("Priletra.drive", builder.ApplicationName);
    }
}
