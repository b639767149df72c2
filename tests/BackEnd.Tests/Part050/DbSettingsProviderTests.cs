/*
 * Checks that settings bound to the two database settings providers are saved as rows of the
 * Config table. Global settings get a null MandantID and tenant settings get the tenant's ID. Both
 * providers take their context from static members, which must be set before any setting is read.
 * Switching the static tenant ID then hides the first tenant's value.
 */
using System.Configuration;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;

namespace BackEnd.Tests.Part050;

public class DbSettingsProviderTests
{
    private sealed class GlobalSettings : ApplicationSettingsBase
    {
        [UserScopedSetting, SettingsProvider(typeof(DbSettingsProvider)), DefaultSettingValue("15")]
        public int SyncIntervall { get => (int)this[nameof(SyncIntervall)]; set => this[nameof(SyncIntervall)] = value; }
    }

    private sealed class ClientSettings : ApplicationSettingsBase
    {
        [UserScopedSetting, SettingsProvider(typeof(MandantDbSettingsProvider)), DefaultSettingValue("")]
        public string Briefkopf { get => (string)this[nameof(Briefkopf)]; set => this[nameof(Briefkopf)] = value; }
    }

    [Fact]
    public void SettingsAreStoredInConfigGloballyAndPerTenant()
    {
        using var connection = QlDataContextTests.OpenDatabase();
        int mandantId;
        // The acronym is set so that saving the tenant succeeds; a save without one throws.
        using (var db = new QlDataContext(QlDataContextTests.SqliteOptions(connection)) { UserAcronym = "ABC" })
        {
            var mandant = new Mandanten { Anzeigename = "Bildungswerk Nord" };
            db.Add(mandant);
            db.SaveChanges();
            mandantId = mandant.ID;
        }
        // The global provider takes contexts from this function and the tenant provider uses one
        // fixed context. Both use the same open connection, so all writes land in one database.
        DbSettingsProvider.NewDataContextFunction = () => new QlDataContext(QlDataContextTests.SqliteOptions(connection));
        using var clientDb = new QlDataContext(QlDataContextTests.SqliteOptions(connection));
        MandantDbSettingsProvider.db = clientDb;
        MandantDbSettingsProvider.MandantID = mandantId;

        // No row exists yet, so the DefaultSettingValue of 15 comes back.
        Assert.Equal(15, new GlobalSettings().SyncIntervall);
        new GlobalSettings { SyncIntervall = 30 }.Save();
        new ClientSettings { Briefkopf = "Nord" }.Save();

        Assert.Equal(30, new GlobalSettings().SyncIntervall);
        Assert.Equal("Nord", new ClientSettings().Briefkopf);
        using var check = new QlDataContext(QlDataContextTests.SqliteOptions(connection));
        var rows = check.Config.OrderBy(c => c.Name).ToArray();
        Assert.Collection(rows,
            r => { Assert.Equal("Briefkopf", r.Name); Assert.Equal(mandantId, r.MandantID); Assert.Equal("Nord", r.Value); },
            r => { Assert.Equal("SyncIntervall", r.Name); Assert.Null(r.MandantID); Assert.Equal("30", r.Value); });

        // another tenant sees the default, not the first tenant's value
        MandantDbSettingsProvider.MandantID = mandantId + 1;
        Assert.Equal("", new ClientSettings().Briefkopf);
    }
}
