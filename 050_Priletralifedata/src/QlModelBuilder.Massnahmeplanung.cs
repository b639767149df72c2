/*
 * Maps five entity types with Entity Framework Core's fluent API: LehrpläneInhalte,
 * Massnahmeplanung, MassnahmeplanungTn, MassnahmeplanungTnSchritte and Praktika. Each method
 * receives the builder for one entity and sets its table in the schema named by
 * ZallelioSchemaName, its key, column lengths and required flags, its complex values, and the
 * foreign keys that link it to other entities' collections. The methods share no state besides
 * that schema name and the helper extensions they call. Because they are protected virtual, a
 * subclass can replace the mapping of a single entity.
 */
using System.Linq.Expressions;
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data;

public partial class QlModelBuilder
{
    /// <summary>
    /// LehrpläneInhalte rows belong to a Lehrplan through LehrplanID and may point to a Kompetenz
    /// through KompetenzID.
    /// </summary>
    protected virtual void MapLehrpläneInhalte(EntityTypeBuilder<LehrpläneInhalte> config)
    {
        config.ToTable("LehrpläneInhalte", ZallelioSchemaName, tb =>
        {
            // Turning off the SQL Server OUTPUT clause makes EF Core read generated values back
            // another way on insert and update, a way that still works when the table has
            // triggers.
            tb.UseSqlOutputClause(false);
        });
        config.HasKey(t => t.ID);

        // The database assigns ID on insert, and EF Core copies the new value into the entity
        // after SaveChanges.
        config.Property(t => t.ID).ValueGeneratedOnAdd();
        config.Property(t => t.LehrplanID);

        config.Property(t => t.Reihenfolge);

        config.Property(t => t.Kategorie).HasMaxLength(100);

        config.Property(t => t.Abschnitt).HasMaxLength(20);

        config.Property(t => t.Thema);

        config.Property(t => t.Methode).HasMaxLength(500);

        config.Property(t => t.KompetenzID);

        config.Property(t => t.BezugARP).HasMaxLength(100);

        config.Property(t => t.BezugRLP).HasMaxLength(100);

        config.Property(t => t.Abschnittsname).HasMaxLength(200);

        config.Property(t => t.Eigenschaften);

        config.ConfigureTechDatenProperty(true);

        config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum");

        // Setting LehrpläneInhalte.KompetenzID links a row to Kompetenz.LehrpläneInhalte, so the
        // FK and both navigations stay in step.
        config
            .HasOne(t => t.Kompetenz)
            .WithMany(t => t.LehrpläneInhalte)
            .HasForeignKey(t => t.KompetenzID);

        config
            .HasOne(t => t.Lehrplan)
            .WithMany(t => t.Inhalte)
            .HasForeignKey(t => t.LehrplanID);
    }

    /// <summary>
    /// Massnahmeplanung rows link to an Auftrag and a Kompetenz and carry both a relative and an
    /// absolute time span.
    /// </summary>
    protected virtual void MapMassnahmeplanung(EntityTypeBuilder<Massnahmeplanung> config)
    {
        config.ToTable("Massnahmeplanung", ZallelioSchemaName, tb =>
        {
            tb.UseSqlOutputClause(false);
        });
        config.HasKey(t => t.ID);

        config.Property(t => t.ID).ValueGeneratedOnAdd();
        config.Property(t => t.AuftragID);

        config.Property(t => t.RelativerZeitraum);

        config.Property(t => t.KompetenzID);

        // Thema becomes a NOT NULL column of at most 100 characters, so saving a row with a null
        // Thema fails.
        config.Property(t => t.Thema).HasMaxLength(100).IsRequired(true);

        config.Property(t => t.Inhalt).HasMaxLength(500);

        config.Property(t => t.Bemerkungen);

        config.Property(t => t.Eigenschaften);

        config.ComplexPropertyValueType(t => t.AbsoluterZeitraum, "AbsoluterZeitraum");

        config.ConfigureTechDatenProperty(true);

        config
            .HasOne(t => t.Auftrag)
            .WithMany(t => t.Massnahmeplanung)
            .HasForeignKey(t => t.AuftragID);

        config
            .HasOne(t => t.Kompetenz)
            .WithMany(t => t.Massnahmeplanung)
            .HasForeignKey(t => t.KompetenzID);
    }

    /// <summary>
    /// Unlike the two methods above, this one calls neither HasKey nor ValueGeneratedOnAdd, so the
    /// key comes from EF Core's convention for a property named ID.
    /// </summary>
    protected virtual void MapMassnahmeplanungTn(EntityTypeBuilder<MassnahmeplanungTn> config)
    {
        config.ToTable("MassnahmeplanungTn", ZallelioSchemaName, tb =>
        {
            tb.UseSqlOutputClause(false);

            // A property set inside the table builder only addresses that column in this table and
            // adds no settings here.
            tb.Property(t => t.ID);
        });

        config.Property(t => t.KompetenzID);

        config.Property(t => t.Thema).HasMaxLength(100).IsRequired(true);

        // Inhalt has no length limit here, while Massnahmeplanung caps it at 500.
        config.Property(t => t.Inhalt);

        config.Property(t => t.Bemerkungen);

        config.Property(t => t.Status);

        config.Property(t => t.TeilnahmeverlaufID);

        config.Property(t => t.LuvSichtbar);

        config.Property(t => t.Methoden);

        config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum");

        // Teilnahmeverlauf.Massnahmeplanung is the collection that holds these MassnahmeplanungTn
        // rows.
        config
            .HasOne(t => t.Teilnahmeverlauf)
            .WithMany(t => t.Massnahmeplanung)
            .HasForeignKey(t => t.TeilnahmeverlaufID);

        config
            .HasOne(t => t.Kompetenz)
            .WithMany(t => t.MassnahmeplanungTn)
            .HasForeignKey(t => t.KompetenzID);
    }

    protected virtual void MapMassnahmeplanungTnSchritte(EntityTypeBuilder<MassnahmeplanungTnSchritte> config)
    {
        config.ToTable("MassnahmeplanungTnSchritte", ZallelioSchemaName, tb =>
        {
            tb.UseSqlOutputClause(false);

            tb.Property(t => t.ID);
        });

        // LinkArt and LinkID are plain columns, and no relationship is configured for them in this
        // method.
        config.Property(t => t.LinkArt);

        config.Property(t => t.LinkID);

        config.Property(t => t.Status);

        config.Property(t => t.Thema).HasMaxLength(100).IsRequired(true);

        config.Property(t => t.Inhalt);

        config.Property(t => t.MassnahmeplanungID);

        config.Property(t => t.Methoden);

        config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum");

        // Each step points to its parent through MassnahmeplanungID and appears in that parent's
        // Planungsschritte collection.
        config
            .HasOne(t => t.Massnahmeplanung)
            .WithMany(t => t.Planungsschritte)
            .HasForeignKey(t => t.MassnahmeplanungID);
    }

    /// <summary>
    /// Praktika rows can link to a Betrieb, one of its Ansprechpartner and a Teilnahmeverlauf, each
    /// through its own FK.
    /// </summary>
    protected virtual void MapPraktika(EntityTypeBuilder<Praktika> config)
    {
        config.ToTable("Praktika", ZallelioSchemaName, tb =>
        {
            tb.UseSqlOutputClause(false);

            tb.Property(t => t.ID);
        });

        config.Property(t => t.Art);

        config.Property(t => t.Bezeichnung).HasMaxLength(250).IsRequired(true);

        config.Property(t => t.Berufsfeld);

        config.Property(t => t.Ziel).HasMaxLength(250);

        config.Property(t => t.Arbeitszeit).HasMaxLength(250);

        config.Property(t => t.Inhalte);

        config.Property(t => t.Beurteilung);

        config.Property(t => t.Bemerkungen);

        config.Property(t => t.Anbieter).HasMaxLength(250);

        config.Property(t => t.BetriebID);

        config.Property(t => t.BetriebAnsprechpartnerID);

        config.Property(t => t.TeilnahmeverlaufID);

        config.Property(t => t.Status);

        config.Property(t => t.Betrag);

        config.Property(t => t.BetragEinheit);

        config.Property(t => t.BetragFaktor);

        config.Property(t => t.BetragMaE);

        // KooperationBetriebEreignis and Zeitraum are complex values, each passed to the helper
        // with its own name.
        config.ComplexPropertyValueType(t => t.KooperationBetriebEreignis, "KooperationBetriebEreignis");

        config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum");

        config
            .HasOne(t => t.Betrieb)
            .WithMany(t => t.Praktika)
            .HasForeignKey(t => t.BetriebID);

        // Betrieb and BetriebAnsprechpartner both expose a collection called Praktika, but the two
        // are separate relationships with separate FK columns.
        config
            .HasOne(t => t.BetriebAnsprechpartner)
            .WithMany(t => t.Praktika)
            .HasForeignKey(t => t.BetriebAnsprechpartnerID);

        config
            .HasOne(t => t.Teilnahmeverlauf)
            .WithMany(t => t.Praktika)
            .HasForeignKey(t => t.TeilnahmeverlaufID);
    }
}
