/*
 * Maps invoice line items, invoice template groups and a standard chart of accounts onto Entity
 * Framework Core tables in the schema named by QcashSchemaName. The chart of accounts comes with
 * its BWA definitions, BWA entries, function ranges and account ranges. Each protected virtual
 * method configures one entity, so a derived builder can override a single mapping. Every method
 * sets the table and key and marks ID as generated by the database. Most methods also add column
 * limits and link a foreign key to a parent navigation whose collection name must match the parent
 * entity.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.data {
public partial class QlModelBuilder {
            protected virtual void MapRechnungspositionen(EntityTypeBuilder<Rechnungspositionen> config)
        {
            // UseSqlOutputClause(false) makes EF Core on SQL Server read generated values back
            // without an OUTPUT clause. SQL Server rejects a plain OUTPUT clause on tables that
            // have triggers, so switching this back on can break saves on such tables.
            config.ToTable("Rechnungspositionen", QcashSchemaName,
                tb => tb.UseSqlOutputClause(false));

            config.HasKey(t => t.ID);

            // The database fills ID on insert. EF sends no value for it and reads it back during
            // SaveChanges.
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.RechnungID);
            config.Property(t => t.PositionsNr);
            config.Property(t => t.Art);
            config.Property(t => t.Bezeichnung).HasMaxLength(200);
            config.Property(t => t.Positionstext);
            config.Property(t => t.Anzahl);
            config.Property(t => t.Einheit).HasMaxLength(20);
            // Einzelpreis is decimal(19,2), which allows 17 digits before the point. Preis below
            // is decimal(18,2), which allows 16. Both keep only two decimal places, so a value
            // such as 1.005 is not stored as given.
            config.Property(t => t.Einzelpreis).HasColumnType("decimal(19,2)");
            config.Property(t => t.Rabatt);
            config.Property(t => t.Preis).HasColumnType("decimal(18,2)");
            config.Property(t => t.MwSt);
            config.Property(t => t.Konto);
            // The property KostenstelleAlt uses the column named Kostenstelle. The property named
            // Kostenstelle is mapped to KostenstelleStr further down. Renaming either side must
            // keep this crossed pairing in step with the table.
            config.Property(t => t.KostenstelleAlt).HasColumnName("Kostenstelle");
            config.Property(t => t.ProduktID);
            config.Property(t => t.SteuerartID);
            config.Property(t => t.Reihenfolge);
            config.Property(t => t.Buchungsschlüssel);
            config.Property(t => t.Kostenstelle).HasColumnName("KostenstelleStr").HasMaxLength(10);
            config.Property(t => t.KontextArt);
            config.Property(t => t.KontextId);
            config.Property(t => t.Eigenschaften);
            // The shared extension is applied with the same arguments as for
            // RechnungsvorlageGruppen. None of the Standardkontenrahmen mappings call it.
            config.ConfigureTechDatenProperty(true, false);
            
            // A position links to one invoice, one product and one tax type. The inverse
            // collections are Produkt.Rechnungspositionen, Rechnung.Positionen and
            // Steuerart.Rechnungspositionen. By EF convention, each link is optional only if its
            // ID property is nullable.
            config.HasOne(t => t.Produkt).WithMany(p => p.Rechnungspositionen)
                .HasForeignKey(t => t.ProduktID);
            config.HasOne(t => t.Rechnung).WithMany(p => p.Positionen)
                .HasForeignKey(t => t.RechnungID);
            config.HasOne(t => t.Steuerart).WithMany(p => p.Rechnungspositionen)
                .HasForeignKey(t => t.SteuerartID);
        }
        protected virtual void MapRechnungsvorlageGruppen(EntityTypeBuilder<RechnungsvorlageGruppen> config)
        {
            config.ToTable("RechnungsvorlageGruppen", QcashSchemaName,
                tb => tb.UseSqlOutputClause(false));

            config.HasKey(t => t.ID);

            config.Property(t => t.ID).ValueGeneratedOnAdd();
            // IsRequired makes Bezeichnung NOT NULL, limited to 200 characters, so saving a group
            // without a name is rejected.
            config.Property(t => t.Bezeichnung).HasMaxLength(200).IsRequired();
            config.Property(t => t.Serientyp);
            config.Property(t => t.Bemerkungen);
            config.Property(t => t.LetzteAusführung);
            config.Property(t => t.MandantID);
            config.Property(t => t.Vorgangsart);
            config.ConfigureTechDatenProperty(true, false);
            // Each template group belongs to a Mandant through MandantID, and the Mandant side
            // lists it in RechnungsvorlageGruppen.
            config.HasOne(t => t.Mandant).WithMany(p => p.RechnungsvorlageGruppen)
                .HasForeignKey(t => t.MandantID);
        }
        protected virtual void MapStandardkontenrahmen(EntityTypeBuilder<Standardkontenrahmen> config)
        {
            config.ToTable("Standardkontenrahmen", QcashSchemaName,
                tb => tb.UseSqlOutputClause(false));

            config.HasKey(t => t.ID);

            config.Property(t => t.ID).ValueGeneratedOnAdd();
            // Bezeichnung is required but has no length limit, so it maps to the provider's
            // unbounded string type, unlike Kuerzel.
            config.Property(t => t.Bezeichnung).IsRequired();
            config.Property(t => t.Kuerzel).HasMaxLength(50).IsRequired();
            // Gültigkeit is configured through the shared ComplexPropertyValueType helper under
            // the name Gültigkeit.
            config.ComplexPropertyValueType(t => t.Gültigkeit, "Gültigkeit", false);
        }
        protected virtual void MapStandardkontenrahmenBWA(EntityTypeBuilder<StandardkontenrahmenBWA> config)
        {
            config.ToTable("StandardkontenrahmenBWA", QcashSchemaName,
                tb => tb.UseSqlOutputClause(false));

            config.HasKey(t => t.ID);

            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.KontenrahmenID);
            config.Property(t => t.Bezeichnung).HasMaxLength(500).IsRequired();
            // Each BWA row belongs to one chart of accounts, whose collection for it is named
            // Bilanzposten.
            config.HasOne(t => t.Kontenrahmen).WithMany(p => p.Bilanzposten)
                .HasForeignKey(t => t.KontenrahmenID);
        }
        protected virtual void MapStandardkontenrahmenBWAEintraege(EntityTypeBuilder<StandardkontenrahmenBWAEintraege> config)
        {
            config.ToTable("StandardkontenrahmenBWAEintraege", QcashSchemaName,
                tb => tb.UseSqlOutputClause(false));

            config.HasKey(t => t.ID);

            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.BWAID);
            // The Von and Bis pairs are plain columns. Nothing in this mapping enforces that Von
            // is not greater than Bis.
            config.Property(t => t.EintragNr);
            config.Property(t => t.Beschriftung);
            config.Property(t => t.KontoVon);
            config.Property(t => t.KontoBis);
            // SH holds at most one character.
            config.Property(t => t.SH).HasMaxLength(1);
            config.Property(t => t.Funktion);
            config.Property(t => t.EintragVon);
            config.Property(t => t.EintragBis);
            config.HasOne(t => t.BWA).WithMany(p => p.Eintraege)
                .HasForeignKey(t => t.BWAID);
        }
        protected virtual void MapStandardkontenrahmenFunktionen(EntityTypeBuilder<StandardkontenrahmenFunktionen> config)
        {
            config.ToTable("StandardkontenrahmenFunktionen", QcashSchemaName,
                tb => tb.UseSqlOutputClause(false));

            config.HasKey(t => t.ID);

            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.KontenrahmenID);
            config.Property(t => t.KontoVon);
            config.Property(t => t.KontoBis);
            config.Property(t => t.ZF);
            config.Property(t => t.HF);
            config.Property(t => t.Funktion);
            config.Property(t => t.Funktionsergaenzung);
            // SKIFunktion is required here, with up to 5 characters, whereas the same-named column
            // in StandardkontenrahmenKonten may be null.
            config.Property(t => t.SKIFunktion).HasMaxLength(5).IsRequired();
            config.Property(t => t.Funktionsbezeichnung).HasMaxLength(50);
            config.HasOne(t => t.Kontenrahmen).WithMany(p => p.Funktionen)
                .HasForeignKey(t => t.KontenrahmenID);
        }
        protected virtual void MapStandardkontenrahmenKonten(EntityTypeBuilder<StandardkontenrahmenKonten> config)
        {
            config.ToTable("StandardkontenrahmenKonten", QcashSchemaName,
                tb => tb.UseSqlOutputClause(false));

            config.HasKey(t => t.ID);

            config.Property(t => t.ID).ValueGeneratedOnAdd();
            // This table's foreign key is KontorahmenID, with the navigation Kontorahmen and the
            // inverse collection Konten. The other tables spell it KontenrahmenID, so queries and
            // renames must use each spelling as it stands.
            config.Property(t => t.KontorahmenID);
            config.Property(t => t.KontoVon);
            config.Property(t => t.KontoBis);
            config.Property(t => t.SKIBeschriftung).HasMaxLength(5);
            config.Property(t => t.Beschriftung).HasMaxLength(300).IsRequired();
            config.Property(t => t.SKIFunktion).HasMaxLength(5);
            config.Property(t => t.Zusatzfunktion).HasMaxLength(200);
            config.Property(t => t.HFTyp);
            config.Property(t => t.Funktion);
            config.Property(t => t.FE);
            config.Property(t => t.Kontenzweck).HasMaxLength(500);
            config.HasOne(t => t.Kontorahmen).WithMany(p => p.Konten)
                .HasForeignKey(t => t.KontorahmenID);
        }
}
}
