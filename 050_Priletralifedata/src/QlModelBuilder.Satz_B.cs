/*
 * Configures the EF Core table, key, column and relationship mappings for Anwesenheitsschluessel
 * and the entities that refer to it, all in the ZallelioSchemaName schema. Each protected virtual
 * Map method receives an EntityTypeBuilder for one entity, so model creation must call it with
 * that entity's builder, and a derived builder can override any single mapping.
 * Anwesenheitsschluessel sits at the centre. Mandanten, Massnahmen, Vorlagen and AnwesenheitTn
 * rows point at it by foreign key, and it points at AnwesenheitsschluesselSummen through SummenID.
 * Every table here is mapped with the SQL OUTPUT clause switched off.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.data
{
    public partial class QlModelBuilder
    {
        protected virtual void MapAnwesenheitsschluessel(EntityTypeBuilder<Anwesenheitsschluessel> config)
        {
            // Turning off the OUTPUT clause makes the SQL Server provider read back generated
            // values without OUTPUT in its INSERT and UPDATE statements, which the provider needs
            // on tables that carry triggers; the same setting is repeated for every table in this
            // file.
            config.ToTable("Anwesenheitsschluessel", ZallelioSchemaName, tb => tb.UseSqlOutputClause(false));
            config.HasKey(t => t.ID);
            // ValueGeneratedOnAdd leaves ID to the database on insert, so a new entity is saved
            // without an ID and receives it once SaveChanges completes.
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            // Length limits shape the generated column types: Symbol holds at most two characters,
            // such as "AB", and Bezeichnung at most 100.
            config.Property(t => t.Symbol).IsRequired().HasMaxLength(2);
            config.Property(t => t.Bezeichnung).IsRequired().HasMaxLength(100);
            config.Property(t => t.emawName).HasMaxLength(128);
            config.Property(t => t.IstEmawRelevant);
            config.Property(t => t.FarbeHintergrund).IsRequired().HasMaxLength(20);
            config.Property(t => t.FarbeVordergrund).IsRequired().HasMaxLength(20);
            config.Property(t => t.Reihenfolge);
            config.Property(t => t.IstPlanung);
            config.Property(t => t.SummenID);
            config.Property(t => t.emawNamePlanung).HasMaxLength(128);
            config.Property(t => t.IstFkUrlaub);
            config.Property(t => t.IstFkKrank);
            config.Property(t => t.IstFkEntschuldigt);
            config.Property(t => t.IstFkSonstige);
            config.Property(t => t.IstFkUnentschuldigt);
            config.Property(t => t.IstBamfParagraph14);
            config.Property(t => t.Eigenschaften);

            // Each key links to one AnwesenheitsschluesselSummen row through SummenID, and
            // Summen.Anwesenheitsschluessel collects every key that shares that row.
            config.HasOne(t => t.Summen).WithMany(t => t.Anwesenheitsschluessel).HasForeignKey(t => t.SummenID);
        }

        protected virtual void MapAnwesenheitsschluesselMandanten(EntityTypeBuilder<AnwesenheitsschluesselMandanten> config)
        {
            config.ToTable("AnwesenheitsschluesselMandanten", ZallelioSchemaName, tb =>
            {
                tb.UseSqlOutputClause(false);
                // ID is set here as a column setting of this table mapping, not through HasKey and
                // ValueGeneratedOnAdd as in the keyed mappings of this file.
                tb.Property<int>(t => t.ID);
            });
            config.Property(t => t.MandantID);
            config.Property(t => t.Untermenue);
            config.Property(t => t.AnwesenheitsschluesselID);
            config.Property(t => t.IstAUBSchlüssel);
            config.Property(t => t.IstUrlaubSchlüssel);
            config.Property(t => t.IstAUBFolgeSchlüssel);
            config.Property(t => t.IstAUBKindkrankSchlüssel);

            // The two HasOne calls make each row a link between one Mandant and one
            // Anwesenheitsschluessel, and each side gets its own collection of these rows.
            config.HasOne(t => t.Mandant).WithMany(t => t.Anwesenheitsschluessel).HasForeignKey(t => t.MandantID);
            config.HasOne(t => t.Anwesenheitsschluessel).WithMany(t => t.AnwesenheitsschluesselMandanten).HasForeignKey(t => t.AnwesenheitsschluesselID);
        }

        protected virtual void MapAnwesenheitsschluesselMassnahmen(EntityTypeBuilder<AnwesenheitsschluesselMassnahmen> config)
        {
            config.ToTable("AnwesenheitsschluesselMassnahmen", ZallelioSchemaName, tb =>
            {
                tb.UseSqlOutputClause(false);
                tb.Property<int>(t => t.ID);
            });
            config.Property(t => t.AuftragID);
            config.Property(t => t.Untermenue);
            config.Property(t => t.AnwesenheitsschluesselID);
            config.Property(t => t.IstUnterrichtSchlüssel);
            config.Property(t => t.IstTätigkeitSchlüssel);
            config.Property(t => t.IstAUBSchlüssel);
            config.Property(t => t.IstUrlaubSchlüssel);
            config.Property(t => t.IstAUBFolgeSchlüssel);
            config.Property(t => t.IstAUBKindkrankSchlüssel);

            // Each row links one Auftrag to one Anwesenheitsschluessel, in the same way as the
            // Mandanten mapping above, and adds the Unterricht and Tätigkeit flags.
            config.HasOne(t => t.Auftrag).WithMany(t => t.Anwesenheitsschluessel).HasForeignKey(t => t.AuftragID);
            config.HasOne(t => t.Anwesenheitsschluessel).WithMany(t => t.AnwesenheitsschluesselMassnahmen).HasForeignKey(t => t.AnwesenheitsschluesselID);
        }

        protected virtual void MapAnwesenheitsschluesselSummen(EntityTypeBuilder<AnwesenheitsschluesselSummen> config)
        {
            config.ToTable("AnwesenheitsschluesselSummen", ZallelioSchemaName, tb => tb.UseSqlOutputClause(false));
            config.HasKey(t => t.ID);
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            // Summe is required and limited to four characters. Bezeichnung has no limit here, so
            // it keeps the provider's default string column.
            config.Property(t => t.Summe).IsRequired().HasMaxLength(4);
            config.Property(t => t.Bezeichnung);
            config.Property(t => t.Eigenschaften);
        }

        protected virtual void MapAnwesenheitsschluesselVorlagen(EntityTypeBuilder<AnwesenheitsschluesselVorlagen> config)
        {
            config.ToTable("AnwesenheitsschluesselVorlagen", ZallelioSchemaName, tb => tb.UseSqlOutputClause(false));
            config.HasKey(t => t.ID);
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.AuftragstypID);
            config.Property(t => t.AnwesenheitsschluesselID);
            config.Property(t => t.Reihenfolge);
            config.Property(t => t.Untermenue);
            config.Property(t => t.Eigenschaften);

            // Each Vorlage joins one Auftragstyp to one key, so both
            // Auftragstyp.AnwesenheitsschluesselVorlagen and
            // Anwesenheitsschluessel.AnwesenheitsschluesselVorlagen grow by one entry per Vorlage.
            config.HasOne(t => t.Auftragstyp).WithMany(t => t.AnwesenheitsschluesselVorlagen).HasForeignKey(t => t.AuftragstypID);
            config.HasOne(t => t.Anwesenheitsschluessel).WithMany(t => t.AnwesenheitsschluesselVorlagen).HasForeignKey(t => t.AnwesenheitsschluesselID);
        }

        protected virtual void MapAnwesenheitTn(EntityTypeBuilder<AnwesenheitTn> config)
        {
            config.ToTable("AnwesenheitTn", ZallelioSchemaName, tb => tb.UseSqlOutputClause(false));
            // The composite key allows one row per TeilnahmeverlaufID, Datum and Herkunft. For
            // example, Teilnahmeverlauf 7 can have two rows on the same Datum only if their
            // Herkunft values differ, and inserting a second row with all three values equal fails
            // as a duplicate key.
            config.HasKey(t => new { t.TeilnahmeverlaufID, t.Datum, t.Herkunft });
            config.Property(t => t.TeilnahmeverlaufID);
            config.Property(t => t.Datum);
            config.Property(t => t.PlanungsschluesselID);
            config.Property(t => t.AwMinuten);
            config.Property(t => t.LetzteAenderungUser);
            config.Property(t => t.LetzteAenderung);
            config.Property(t => t.FehlMinuten);
            config.Property(t => t.AnwesenheitsschluesselID);
            config.Property(t => t.PlanAwMinuten);
            config.Property(t => t.HerkunftID);
            config.Property(t => t.Herkunft);
            config.Property(t => t.AnwesenheitsschluesselSekundärID);
            config.Property(t => t.PlanungsschluesselSekundärID);
            config.Property(t => t.AwMinutenSekundär);
            config.Property(t => t.FehlMinutenSekundär);
            config.Property(t => t.PlanAwMinutenSekundär);

            config.HasOne(t => t.Teilnahmeverlauf).WithMany(t => t.Anwesenheit).HasForeignKey(t => t.TeilnahmeverlaufID);
            // AnwesenheitTn holds two Anwesenheitsschluessel references, primary and Sekundär,
            // plus two Planungsschluessel references. Giving each one its own foreign key and its
            // own inverse collection lets EF Core keep the four relationships apart instead of
            // merging or rejecting them as ambiguous.
            config.HasOne(t => t.Anwesenheitsschluessel).WithMany(t => t.AnwesenheitTn).HasForeignKey(t => t.AnwesenheitsschluesselID);
            config.HasOne(t => t.AnwesenheitsschluesselSekundär).WithMany(t => t.AnwesenheitTnSek).HasForeignKey(t => t.AnwesenheitsschluesselSekundärID);
            config.HasOne(t => t.Planungsschluessel).WithMany(t => t.AnwesenheitTnPlanung).HasForeignKey(t => t.PlanungsschluesselID);
            config.HasOne(t => t.PlanungsschluesselSekundär).WithMany(t => t.PlanungTnSek).HasForeignKey(t => t.PlanungsschluesselSekundärID);
        }

    }
}
