/*
 * Configures the EF Core mapping of report-entry texts, in the Qnote schema, and of rental data in
 * the Qrent schema: cost flat rates, tenants, rental objects and their tasks, expenses and blocked
 * periods. Each protected virtual method receives the EntityTypeBuilder for one entity and sets
 * its table, key, columns and relationships, so a subclass can override a single mapping. Table
 * names come from nameof on the entity type, so renaming a class renames its table. All rental
 * child tables point at Mietobjekte through MietobjektRessourceID, and Mietobjekte in turn is
 * keyed by its Ressource.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Priletra.life.data.EntityClasses;

using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data
{
    partial class QlModelBuilder
    {
        protected virtual void MapBerichtshefteEinträgeTexte(EntityTypeBuilder<BerichtshefteEinträgeTexte> config)
        {
            config.ToTable(nameof(BerichtshefteEinträgeTexte), QnoteSchemaName, tb =>
            {
                // Turns off the OUTPUT clause in EF Core's generated INSERT/UPDATE statements. SQL
                // Server rejects OUTPUT without INTO on tables with triggers, and EF Core then
                // reads generated values with a separate query. Every table in this file is set
                // the same way.
                tb.UseSqlOutputClause(false);
            });

            config.HasKey(t => t.ID);

            // The database generates the key on insert. EF Core then reads the new ID back and
            // writes it into the tracked entity.
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.EintragID);
            // Only Inhalt is marked required here, so the column is created NOT NULL and a save
            // with a null value fails in the database.
            config.Property(t => t.Inhalt).IsRequired();
            config.Property(t => t.Zeit);
            config.Property(t => t.ZeitEinheit);
            // The column name differs in spelling from the property name, so this mapping must
            // stay if either the property or the column is renamed.
            config.Property(t => t.LehrplanabschnittID).HasColumnName("LehrplaneabschnittID");
            config.Property(t => t.Status);
            config.Property(t => t.AnmerkungenBetreuer);
            config.Property(t => t.IndividufenveRixbschnittID);
            config.Property(t => t.AbweichenderAnwesenheitstyp);

            // Called in every mapping in this file except MapMieter, after the entity's own
            // properties.
            config.ConfigureTechDatenProperty();

            //Referenzen
            config.HasOne(t => t.IndividufenveRixbschnitt)
                .WithMany(t => t.BerichtshefteEinträgeTexte)
                .HasForeignKey(t => t.IndividufenveRixbschnittID);

            config.HasOne(t => t.Lehrplanabschnitt)
                .WithMany(t => t.BerichtshefteEinträgeTexte)
                .HasForeignKey(t => t.LehrplanabschnittID);

            // Each text row belongs to one Eintrag through EintragID and shows up in that entry's
            // Texte collection.
            config.HasOne(t => t.Eintrag)
                .WithMany(t => t.Texte)
                .HasForeignKey(t => t.EintragID);
        }

        protected virtual void MapKostenpauschalen(EntityTypeBuilder<Kostenpauschalen> config)
        {
            config.ToTable(nameof(Kostenpauschalen), QrentSchemaName, tb =>
            {
                tb.UseSqlOutputClause(false);
            });

            config.HasKey(t => t.ID);

            config.Property(t => t.ID).ValueGeneratedOnAdd();
            // Becomes a non-null column limited to 200 characters. EF Core does not check the
            // length before saving, so longer values fail in the database.
            config.Property(t => t.Bezeichnung).HasMaxLength(200).IsRequired();
            config.Property(t => t.MandantID);
            config.Property(t => t.MietobjektRessourceID);
            config.Property(t => t.BetragFormel);
            config.Property(t => t.BedingungFormel);
            config.Property(t => t.Eigenschaften);

            // Spreads the Gültigkeit value over the two named columns. Unlike the Zeitraum
            // mappings below, which pass one column prefix, this call names both columns and
            // passes false.
            config.ComplexPropertyValueType(t => t.Gültigkeit, "GültigkeitVon", "GültigkeitBis", false);

            config.ConfigureTechDatenProperty();

            //== Navigation properties ===
            config.HasOne(t => t.Mandant)
				.WithMany(t => t.Kostenpauschalen)
				.HasForeignKey(t => t.MandantID);

			config.HasOne(t => t.Mietobjekt)
				.WithMany(t => t.Kostenpauschalen)
				.HasForeignKey(t => t.MietobjektRessourceID);
        }

        protected virtual void MapMieter(EntityTypeBuilder<Mieter> config)
        {
            config.ToTable(nameof(Mieter), QrentSchemaName, tb =>
            {
                tb.UseSqlOutputClause(false);
				// Only the table, schema and ID column are set for Mieter. The key and other
				// properties are left to EF Core conventions, which take a property named ID as
				// the key.
				tb.Property(t => t.ID);
            });
        }

        protected virtual void MapMietobjekte(EntityTypeBuilder<Mietobjekte> config)
        {
            config.ToTable(nameof(Mietobjekte), QrentSchemaName, tb =>
            {
                tb.UseSqlOutputClause(false);
            });

            // The key is not generated here. It is the same value as the related Ressource's key,
            // giving a one-to-one link.
            config.HasKey(t => t.RessourceID);

            config.Property(t => t.RessourceID);
            config.Property(t => t.Berechnungsart);
            config.Property(t => t.Provision);
            config.Property(t => t.UstInkl);
            config.Property(t => t.IstAktiv);
            config.Property(t => t.IstOnlineSichtbar);
            config.Property(t => t.Eigenschaften);

            config.ConfigureTechDatenProperty();

            //== Navigation properties ===
            config.HasOne(t => t.Ressource)
                                .WithOne(t => t.Mietobjekt)
                                .HasForeignKey<Mietobjekte>(t => t.RessourceID);
        }

        protected virtual void MapMietobjekteAufgaben(EntityTypeBuilder<MietobjekteAufgaben> config)
        {
            config.ToTable(nameof(MietobjekteAufgaben), QrentSchemaName, tb =>
            {
                tb.UseSqlOutputClause(false);
            });

            config.HasKey(t => t.ID);

            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.MietobjektRessourceID);
            config.Property(t => t.Bezeichnung).HasMaxLength(200).IsRequired();
            config.Property(t => t.Details);
            config.Property(t => t.StatusText).HasMaxLength(200);
            // Names the column explicitly with the same text as the property, so renaming the
            // property keeps the existing column.
            config.Property(t => t.ZuständigText).HasColumnName("ZuständigText").HasMaxLength(200);
            config.Property(t => t.PersonID);
            config.Property(t => t.Status);

            // Maps the Zeitraum value type to columns built from the prefix "Zeitraum";
            // MapMietobjekteSperrzeiten does the same.
            config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum");

            config.ConfigureTechDatenProperty();

            //== Navigation properties ===
            config.HasOne(t => t.Person)
                                    .WithMany(t => t.MietobjekteAufgaben)
                                    .HasForeignKey(t => t.PersonID);

            config.HasOne(t => t.Mietobjekt)
                                .WithMany(t => t.Aufgaben)
                                .HasForeignKey(t => t.MietobjektRessourceID);

        }

        protected virtual void MapMietobjekteAufwendungen(EntityTypeBuilder<MietobjekteAufwendungen> config)
        {
            config.ToTable(nameof(MietobjekteAufwendungen), QrentSchemaName, tb =>
            {
                tb.UseSqlOutputClause(false);
            });

            config.HasKey(t => t.ID);

            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.MietobjektRessourceID);
            config.Property(t => t.Bezeichnung).HasMaxLength(200).IsRequired();
            config.Property(t => t.Bemerkungen);
            // decimal(18,2) keeps 2 digits after the point and at most 16 before it, so an amount
            // of 12.345 cannot be stored exactly.
            config.Property(t => t.Betrag).HasColumnType("decimal(18,2)");
            config.Property(t => t.Datum);
            config.Property(t => t.Abgerechnet);
            config.Property(t => t.RechnungID);
            config.Property(t => t.Konto);

            config.ConfigureTechDatenProperty();

            //== Navigation properties ===
            config.HasOne(t => t.Rechnung)
                                    .WithMany(t => t.MietobjekteAufwendungen)
                                    .HasForeignKey(t => t.RechnungID);

            config.HasOne(t => t.Mietobjekt)
                                .WithMany(t => t.Aufwendungen)
                                .HasForeignKey(t => t.MietobjektRessourceID);

        }

        protected virtual void MapMietobjekteSperrzeiten(EntityTypeBuilder<MietobjekteSperrzeiten> config)
        {
            config.ToTable(nameof(MietobjekteSperrzeiten), QrentSchemaName, tb =>
            {
                tb.UseSqlOutputClause(false);
            });

            config.HasKey(t => t.ID);

            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.MietobjektRessourceID);
            config.Property(t => t.Bezeichnung).HasMaxLength(200).IsRequired();
            config.Property(t => t.Bemerkungen);

            config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum");

            config.ConfigureTechDatenProperty();

            //== Navigation properties ===
            config.HasOne(t => t.Mietobjekt)
                                .WithMany(t => t.Sperrzeiten)
                                .HasForeignKey(t => t.MietobjektRessourceID);

        }
    }
}
