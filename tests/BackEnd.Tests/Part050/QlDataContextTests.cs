/*
 * Tests QlDataContext with two models: the compiled QlDataContextModel and the model built from
 * code at runtime. SQL Server options are used only to build models or translate queries, without
 * connecting. Saving and loading run against an in-memory SQLite database. OpenDatabase opens the
 * connection and creates the schema through SqliteModelCustomizer. The caller then owns that
 * connection, and each context placed on it sees the same data for as long as it stays open.
 */
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Priletra.life.data;
using Priletra.life.data.CompiledModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace BackEnd.Tests.Part050;

/// <summary>
/// Tests in one xUnit collection do not run in parallel with each other. One test here sets the
/// static CommonValueTypeBase.UserAcronym.
/// </summary>
[Collection("connect.core statics")]
public class QlDataContextTests
{
    /// <summary>
    /// SQLite stands in for SQL Server: it has no nvarchar(max) and no GETDATE(), so the model the
    /// code builds keeps its columns but drops the SQL Server store types and takes
    /// CURRENT_TIMESTAMP for GETDATE() defaults.
    /// </summary>
    private class SqliteModelCustomizer(ModelCustomizerDependencies dependencies) : RelationalModelCustomizer(dependencies)
    {
        /// <summary>
        /// The base customization runs first, so the model is complete before its store types are
        /// adapted.
        /// </summary>
        public override void Customize(ModelBuilder modelBuilder, DbContext context)
        {
            base.Customize(modelBuilder, context);
            // Adapts every entity's scalar properties, plus the properties of its complex
            // properties at any depth.
            foreach (var entityType in modelBuilder.Model.GetEntityTypes())
            {
                Adapt(entityType.GetProperties());
                foreach (var complex in entityType.GetComplexProperties())
                {
                    Adapt(complex);
                }
            }
        }

        /// <summary>
        /// Recurses through complex types nested inside complex types.
        /// </summary>
        private static void Adapt(IMutableComplexProperty complex)
        {
            Adapt(complex.ComplexType.GetProperties());
            foreach (var inner in complex.ComplexType.GetComplexProperties())
            {
                Adapt(inner);
            }
        }

        private static void Adapt(IEnumerable<IMutableProperty> properties)
        {
            foreach (var property in properties)
            {
                // With the column type removed, the SQLite provider picks the column type from the
                // CLR type.
                property.SetColumnType(null);
                // Only GETDATE() defaults are rewritten, in any letter case. Properties without
                // default SQL are skipped because ?. yields null, which is not equal to true.
                if (property.GetDefaultValueSql()?.Equals("GETDATE()", StringComparison.OrdinalIgnoreCase) == true)
                {
                    property.SetDefaultValueSql("CURRENT_TIMESTAMP");
                }
            }
        }
    }

    /// <summary>Marks Mandanten read-only, as the model builder's IsReadOnly does.</summary>
    private sealed class ReadOnlyMandantenCustomizer(ModelCustomizerDependencies dependencies) : SqliteModelCustomizer(dependencies)
    {
        /// <summary>
        /// The SQLite adaptations run first, then the annotation is added. The save tests below
        /// expect the context to refuse an entity that carries it.
        /// </summary>
        public override void Customize(ModelBuilder modelBuilder, DbContext context)
        {
            base.Customize(modelBuilder, context);
            modelBuilder.Entity<Mandanten>().HasAnnotation("custom:readonly", true);
        }
    }

    /// <summary>
    /// No UseModel here, so the model is built at runtime and passes through the replaced
    /// customizer.
    /// </summary>
    internal static DbContextOptions<QlDataContext> SqliteOptions(SqliteConnection connection) =>
        new DbContextOptionsBuilder<QlDataContext>()
            .UseSqlite(connection)
            .ReplaceService<IModelCustomizer, SqliteModelCustomizer>()
            .Options;

    internal static SqliteConnection OpenDatabase()
    {
        // A ":memory:" database lives only as long as this connection is open, so it must stay
        // open across every context that uses it.
        var connection = new SqliteConnection("Data Source=:memory:");
        connection.Open();
        // The connection was opened outside the context, so disposing the context leaves it open
        // and the created schema is kept.
        using var db = new QlDataContext(SqliteOptions(connection));
        db.Database.EnsureCreated();
        return connection;
    }

    [Fact]
    public void CompiledModelResolvesEveryEntityPropertyAndNavigationOnTheClasses()
    {
        var model = QlDataContextModel.Instance;

        // Building db.Model needs no connection, so the server name is never contacted.
        using var db = new QlDataContext(new DbContextOptionsBuilder<QlDataContext>().UseSqlServer("Server=127.0.0.1").Options);
        var built = db.Model;

        // The compiled model must hold exactly 436 entity types, so adding or removing an entity
        // changes this number.
        Assert.Equal(436, model.GetEntityTypes().Count());
        // Entity types with a shared CLR type are skipped because their ClrType is not a class of
        // their own.
        foreach (var entityType in model.GetEntityTypes().Where(e => !e.HasSharedClrType))
        {
            Assert.StartsWith("Priletra.life.data.", entityType.ClrType.FullName);
            foreach (var navigation in entityType.GetDeclaredNavigations())
            {
                // The message names the entity and navigation that have no CLR property.
                Assert.True(navigation.PropertyInfo != null, $"{entityType.Name}.{navigation.Name}");
            }
            // a property the compiled model keeps as shadow must be one in the model the code
            // builds as well; otherwise its member is missing on the class
            var builtType = built.FindEntityType(entityType.Name);
            foreach (var property in entityType.GetDeclaredProperties().Where(p => p.IsShadowProperty()))
            {
                // "!= false" passes when the built type or its property is missing (null) or is a
                // shadow property. It fails only when the built model maps that name to a real CLR
                // member.
                Assert.True(builtType?.FindProperty(property.Name)?.IsShadowProperty() != false, $"{entityType.Name}.{property.Name}");
            }
        }
        // The built model is checked only against a lower bound, not the exact count.
        Assert.True(built.GetEntityTypes().Count() > 400);
    }

    /// <summary>
    /// UseModel forces the compiled model. ToQueryString only translates, so no server is
    /// contacted.
    /// </summary>
    private static QlDataContext CompiledModelContext() =>
        new(new DbContextOptionsBuilder<QlDataContext>().UseSqlServer("Server=127.0.0.1").UseModel(QlDataContextModel.Instance).Options);

    [Fact]
    public void CompiledModelTranslatesInvoiceAndRentalObjectQueries()
    {
        using var db = CompiledModelContext();

        // The generated SQL must name each table with its schema prefix. A query on
        // MietobjekteAufwendungen also names [QRENT].[Mietobjekte].
        Assert.Contains("[QCASH].[Rechnungen]", db.Set<Rechnungen>().ToQueryString());
        Assert.Contains("[QRENT].[Mietobjekte]", db.Set<Mietobjekte>().ToQueryString());
        Assert.Contains("[QRENT].[Mietobjekte]", db.Set<MietobjekteAufwendungen>().ToQueryString());
    }

    [Fact]
    public void CompiledModelTracksParticipantWithAdditionalInfo()
    {
        using var db = CompiledModelContext();
        var teilnehmer = new Teilnehmer { Name = new NameType { Vorname = "Anna", Nachname = "Berg" }, Zusatzinfos = new TeilnehmerInfos() };

        db.Add(teilnehmer);

        // Adding the participant also marks the reachable Zusatzinfos as Added, and fix-up sets
        // the back reference.
        Assert.Equal(EntityState.Added, db.Entry(teilnehmer.Zusatzinfos).State);
        Assert.Same(teilnehmer, teilnehmer.Zusatzinfos.Teilnehmer);
    }

    [Fact]
    public void SaveStampsTechDatenAndReadsParticipantWithTenantBack()
    {
        using var connection = OpenDatabase();
        int id;
        // The first save stamps ABC as creator on both the participant and the tenant reached
        // through its navigation.
        using (var db = new QlDataContext(SqliteOptions(connection)) { UserAcronym = "ABC" })
        {
            var mandant = new Mandanten { Anzeigename = "Bildungswerk Nord", Firmenname = new FirmennameType { Name1 = "Bildungswerk Nord e.V." } };
            var teilnehmer = new Teilnehmer { Mandant = mandant, Geburtsort = "Kiel", Name = new NameType { Vorname = "Anna", Nachname = "Berg" } };
            db.Add(teilnehmer);
            db.SaveChanges();
            // The key is generated by SQLite during the save.
            id = teilnehmer.ID;

            teilnehmer.Geburtsort = "Lübeck";
            // The acronym is changed before the second save, so the update stamps XYZ as modifier
            // while the creator stays ABC.
            db.UserAcronym = "XYZ";
            db.SaveChanges();
        }

        // A fresh context reads from the database, not from the instances tracked by the first
        // context.
        using (var db = new QlDataContext(SqliteOptions(connection)))
        {
            var teilnehmer = db.Set<Teilnehmer>().Include(t => t.Mandant).Single(t => t.ID == id);
            Assert.Equal("Berg", teilnehmer.Name.Nachname);
            Assert.Equal("Lübeck", teilnehmer.Geburtsort);
            Assert.Equal("Bildungswerk Nord e.V.", teilnehmer.Mandant.Firmenname.Name1);
            // The foreign key was filled from the navigation during the save.
            Assert.Equal(teilnehmer.Mandant.ID, teilnehmer.MandantenID);
            Assert.Equal("ABC", teilnehmer.TechDaten.ErstelltUser);
            Assert.Equal("XYZ", teilnehmer.TechDaten.GeaendertUser);
            Assert.NotNull(teilnehmer.TechDaten.GeaendertDatum);
            Assert.Equal("ABC", teilnehmer.Mandant.TechDaten.ErstelltUser);
        }
    }

    [Fact]
    public void SaveWithoutUserAcronymWritesNothing()
    {
        using var connection = OpenDatabase();
        using var db = new QlDataContext(SqliteOptions(connection));
        // Neither the context nor the static default holds an acronym. The save must then throw
        // ArgumentNullException and write no row.
        CommonValueTypeBase.UserAcronym = null;
        db.Add(new Mandanten { Anzeigename = "Ohne Kürzel" });

        Assert.Throws<ArgumentNullException>(() => db.SaveChanges());
        using var check = new QlDataContext(SqliteOptions(connection));
        // A separate context confirms that nothing reached the database.
        Assert.Empty(check.Set<Mandanten>());
    }

    [Fact]
    public async Task SaveChangesAsyncRefusesAReadOnlyEntity()
    {
        using var connection = OpenDatabase();
        // Same as the synchronous test below, but through SaveChangesAsync. The refused save
        // leaves no Mandanten row.
        var options = new DbContextOptionsBuilder<QlDataContext>().UseSqlite(connection).ReplaceService<IModelCustomizer, ReadOnlyMandantenCustomizer>().Options;
        using var db = new QlDataContext(options) { UserAcronym = "ABC" };
        db.Add(new Mandanten { Anzeigename = "Nur lesen", Firmenname = new FirmennameType { Name1 = "Nur lesen e.V." } });

        await Assert.ThrowsAsync<InvalidOperationException>(() => db.SaveChangesAsync());
        using var check = new QlDataContext(SqliteOptions(connection));
        Assert.Empty(check.Set<Mandanten>());
    }

    [Fact]
    public void SaveChangesRefusesAReadOnlyEntity()
    {
        using var connection = OpenDatabase();
        var options = new DbContextOptionsBuilder<QlDataContext>().UseSqlite(connection).ReplaceService<IModelCustomizer, ReadOnlyMandantenCustomizer>().Options;
        using var db = new QlDataContext(options) { UserAcronym = "ABC" };
        db.Add(new Mandanten { Anzeigename = "Nur lesen", Firmenname = new FirmennameType { Name1 = "Nur lesen e.V." } });

        // The read-only annotation makes SaveChanges throw before anything is written.
        Assert.Throws<InvalidOperationException>(() => db.SaveChanges());
        using var check = new QlDataContext(SqliteOptions(connection));
        Assert.Empty(check.Set<Mandanten>());
    }

    [Fact]
    public void CompiledModelReadsGoalAgreementContentWithoutValue()
    {
        using var connection = OpenDatabase();
        using (var command = connection.CreateCommand())
        {
            // a content row that holds no value (Wert is NULL)
            command.CommandText = "PRAGMA foreign_keys = OFF; INSERT INTO ZielvereinbarungenInhalte (ZielvereinbarungID, Art, TechDatenErstelltDatum, TechDatenErstelltUser, TechDatenGeloescht, TechDatenArchiviert) VALUES (1, 14, '2024-03-01 00:00:00', 'ABC', 0, 0)";
            command.ExecuteNonQuery();
        }
        // The compiled model is read against the schema that the runtime model created on SQLite.
        var options = new DbContextOptionsBuilder<QlDataContext>().UseSqlite(connection).UseModel(QlDataContextModel.Instance).Options;
        using var db = new QlDataContext(options);

        var inhalt = db.Set<ZielvereinbarungenInhalte>().Single();

        Assert.Equal(14, inhalt.Art);
        // The NULL column must come back as a null Wert rather than making materialization fail,
        // while Art keeps its value of 14.
        Assert.Null(inhalt.Wert);
    }
}
