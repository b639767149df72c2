/*
 * Configures the Entity Framework Core mapping for the profiling templates and for the results
 * recorded per participant. There are seven protected virtual methods, one per entity, so a
 * subclass can override any single mapping. Each method maps its entity to a table of the same
 * name in the ZallelioSchemaName schema and switches off the SQL OUTPUT clause. It then declares
 * columns and one-to-many links through HasOne/WithMany/HasForeignKey, which gives each navigation
 * its inverse collection on the other entity. The links form a chain: template, forms and
 * competencies, indicators, then participant forms and values.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.Data.SqlClient;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.data;

public partial class QlModelBuilder
{
    protected virtual void MapProfilingTnErgebnisse2(EntityTypeBuilder<ProfilingTnErgebnisse2> config)
    {
        // Turning off the OUTPUT clause makes EF Core send inserts and updates without it, which
        // SQL Server requires when a table has triggers.
        config.ToTable("ProfilingTnErgebnisse2", ZallelioSchemaName, tb =>
        {
            tb.UseSqlOutputClause(false);
            tb.Property(t => t.ID);
        });
        // No HasKey is called here, so the key comes from EF Core's naming convention rather than
        // from this method.
        config.Property(t => t.Bewertung);
        config.Property(t => t.Foerderbedarf);
        config.Property(t => t.KompetenzID);
        config.Property(t => t.ProfilingTnID);

        // This links each result row to one competency and one participant profiling entry, and
        // fills the Kompetenz.ProfilingTnErgebnisse2 and ProfilingTn.Ergebnisse collections.
        config.HasOne(t => t.Kompetenz).WithMany(t => t.ProfilingTnErgebnisse2).HasForeignKey(t => t.KompetenzID);
        config.HasOne(t => t.ProfilingTn).WithMany(t => t.Ergebnisse).HasForeignKey(t => t.ProfilingTnID);
    }

    protected virtual void MapProfilingTnFormulare(EntityTypeBuilder<ProfilingTnFormulare> config)
    {
        config.ToTable("ProfilingTnFormulare", ZallelioSchemaName, tb =>
        {
            tb.UseSqlOutputClause(false);
            tb.Property(t => t.ID);
        });
        config.Property(t => t.ProfilvorlageFormularID);
        // Bezeichnung is capped at 500 characters and may not be null, so a save that breaks
        // either rule fails.
        config.Property(t => t.Bezeichnung).HasMaxLength(500).IsRequired();
        config.Property(t => t.ProfilTnID);

        config.HasOne(t => t.ProfilTn).WithMany(t => t.FormulareTn).HasForeignKey(t => t.ProfilTnID);
        // A participant form records which template form it was created from, which ties
        // participant data back to the template side.
        config.HasOne(t => t.ProfilvorlageFormular).WithMany(t => t.FormulareTn).HasForeignKey(t => t.ProfilvorlageFormularID);
    }

    protected virtual void MapProfilingTnWerte(EntityTypeBuilder<ProfilingTnWerte> config)
    {
        config.ToTable("ProfilingTnWerte", ZallelioSchemaName, tb =>
        {
            tb.UseSqlOutputClause(false);
            tb.Property(t => t.ID);
        });
        config.Property(t => t.IndikatorID);
        config.Property(t => t.Bemerkungen);
        config.Property(t => t.TnFormularID);
        config.Property(t => t.PunkteID);

        config.HasOne(t => t.TnFormular).WithMany(t => t.ProfilingTnWerte).HasForeignKey(t => t.TnFormularID);
        config.HasOne(t => t.Indikator).WithMany(t => t.ProfilingTnWerte).HasForeignKey(t => t.IndikatorID);
        // A value row points to its participant form, to the indicator it answers and to the
        // chosen points entry, all by ID columns.
        config.HasOne(t => t.Punkte).WithMany(t => t.ProfilingTnWerte).HasForeignKey(t => t.PunkteID);
    }

    protected virtual void MapProfilingVorlagen(EntityTypeBuilder<ProfilingVorlagen> config)
    {
        config.ToTable("ProfilingVorlagen", ZallelioSchemaName, tb => tb.UseSqlOutputClause(false));
        // Unlike the three participant tables, the template tables declare the key explicitly and
        // let the database generate ID on insert, so a new entity is saved with its default ID and
        // receives the real value afterwards.
        config.HasKey(t => t.ID);
        config.Property(t => t.ID).ValueGeneratedOnAdd();
        config.Property(t => t.Bezeichnung).IsRequired();
        config.Property(t => t.Aufrunden);
        config.Property(t => t.MandantID);
        config.Property(t => t.Eigenschaften);
        config.ConfigureTechDatenProperty(true, false);

        // Templates belong to a Mandant, which exposes them through its ProfilingVorlagen
        // collection.
        config.HasOne(t => t.Mandant).WithMany(t => t.ProfilingVorlagen).HasForeignKey(t => t.MandantID);
    }

    protected virtual void MapProfilingVorlagenFormulare(EntityTypeBuilder<ProfilingVorlagenFormulare> config)
    {
        config.ToTable("ProfilingVorlagenFormulare", ZallelioSchemaName, tb => tb.UseSqlOutputClause(false));
        config.HasKey(t => t.ID);
        config.Property(t => t.ID).ValueGeneratedOnAdd();
        config.Property(t => t.ProfilvorlageID);
        config.Property(t => t.Bezeichnung).IsRequired();
        config.Property(t => t.Eigenschaften);
        config.ConfigureTechDatenProperty(true, false);

        config.HasOne(t => t.Profilvorlage).WithMany(t => t.Formulare).HasForeignKey(t => t.ProfilvorlageID);
    }

    protected virtual void MapProfilingVorlagenFormulareIndikatoren(EntityTypeBuilder<ProfilingVorlagenFormulareIndikatoren> config)
    {
        config.ToTable("ProfilingVorlagenFormulareIndikatoren", ZallelioSchemaName, tb => tb.UseSqlOutputClause(false));
        // The composite key makes this a join table: each form and indicator pair can appear only
        // once. For example, adding form 3 with indicator 7 a second time is rejected as a
        // duplicate key.
        config.HasKey(t => new { t.FormularID, t.IndikatorID });
        config.Property(t => t.FormularID);
        config.Property(t => t.IndikatorID);

        config.HasOne(t => t.Formular).WithMany(t => t.Indikatoren).HasForeignKey(t => t.FormularID);
        config.HasOne(t => t.Indikator).WithMany(t => t.ProfilingVorlagenFormulareIndikatoren).HasForeignKey(t => t.IndikatorID);
    }

    protected virtual void MapProfilingVorlagenIndikatoren(EntityTypeBuilder<ProfilingVorlagenIndikatoren> config)
    {
        config.ToTable("ProfilingVorlagenIndikatoren", ZallelioSchemaName, tb => tb.UseSqlOutputClause(false));
        config.HasKey(t => t.ID);
        config.Property(t => t.ID).ValueGeneratedOnAdd();
        config.Property(t => t.ProfilkompetenzID);
        config.Property(t => t.Bezeichnung).IsRequired();
        config.Property(t => t.Beschreibung);
        // Reihenfolge is mapped as a plain column; this mapping does not check uniqueness or
        // range.
        config.Property(t => t.Reihenfolge);
        config.Property(t => t.Eigenschaften);
        config.ConfigureTechDatenProperty(true, false);

        config.HasOne(t => t.Profilkompetenz).WithMany(t => t.Indikatoren).HasForeignKey(t => t.ProfilkompetenzID);
    }

    protected virtual void MapProfilingVorlagenKompetenzen(EntityTypeBuilder<ProfilingVorlagenKompetenzen> config)
    {
        config.ToTable("ProfilingVorlagenKompetenzen", ZallelioSchemaName, tb => tb.UseSqlOutputClause(false));
        config.HasKey(t => t.ID);
        config.Property(t => t.ID).ValueGeneratedOnAdd();
        config.Property(t => t.ProfilvorlageID);
        config.Property(t => t.KompetenzID);
        config.Property(t => t.Bezeichnung).IsRequired();
        config.Property(t => t.Beschreibung);
        config.Property(t => t.Reihenfolge);
        config.Property(t => t.Eigenschaften);
        config.ConfigureTechDatenProperty(true, false);

        // The navigation is named Basiskompetenz, but its foreign key is the KompetenzID column.
        config.HasOne(t => t.Basiskompetenz).WithMany(t => t.ProfilingVorlagenKompetenzen).HasForeignKey(t => t.KompetenzID);
        config.HasOne(t => t.Profilvorlage).WithMany(t => t.Kompetenzen).HasForeignKey(t => t.ProfilvorlageID);
    }

}
