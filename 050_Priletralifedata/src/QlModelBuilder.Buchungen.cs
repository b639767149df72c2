/*
 * Configures the Entity Framework Core mappings for Buchungen, the export tables
 * BuchungExportBuchungen, BuchungExportPersonenkonten, BuchungExportSachkonten and
 * BuchungExportStapel, and Buchungslisten. Each entity has its own protected virtual method, so a
 * derived builder can override a single mapping. Every method follows the same pattern: it places
 * the table in the QcashSchemaName schema, makes ID a database-generated key, declares the columns
 * with their lengths and required flags, and then wires one-to-many relationships through foreign
 * key properties. The three export row tables all point at BuchungExportStapel through StapelID,
 * and each Stapel in turn belongs to a Mandant. Each method changes only the builder it receives
 * and shares no state with the others.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;


using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data
{
    /// <summary>
    /// Gemeinsame Methoden zum Befüllen des EntityModels
    /// </summary>
    public partial class QlModelBuilder
    {
        /// <summary>
        /// Eigenschaften der Buchungen konfigurieren
        /// </summary>
        protected virtual void MapBuchungen(EntityTypeBuilder<Buchungen> config)
        {
            // With the output clause off, EF Core saves to SQL Server without an OUTPUT clause
            // when it reads back generated values such as ID. SQL Server rejects a plain OUTPUT
            // clause on tables with enabled triggers, so removing this setting can make saves fail
            // on such tables.
            config.ToTable("Buchungen", QcashSchemaName, tb => tb.UseSqlOutputClause(false));

            // ID is the primary key, and its value comes from the database on insert. EF Core
            // writes it back into the entity after SaveChanges, so new entities should leave ID at
            // its default value.
            config.HasKey(t => t.ID);
            config.Property(t => t.ID).

            ValueGeneratedOnAdd();
            // A property listed without further calls is only declared, and its column type and
            // nullability follow EF Core conventions for its CLR type.
            config.Property(t => t.BuchungsstapelID);

            // HasMaxLength sets the column length and IsRequired makes the column NOT NULL. An
            // empty string is accepted but null is not; for example, WKZ takes at most 3
            // characters and may not be null.
            config.Property(t => t.WKZ).

            HasMaxLength(3).
            IsRequired();
            config.Property(t => t.Umsatz);
            config.Property(t => t.SH).

            HasMaxLength(1).
            IsRequired();
            config.Property(t => t.Gegenkonto);
            config.Property(t => t.Konto);
            config.Property(t => t.Belegfeld1).

            HasMaxLength(50);
            config.Property(t => t.Belegfeld2).

            HasMaxLength(50);
            config.Property(t => t.Datum);
            config.Property(t => t.Buchungstext).

            HasMaxLength(200);
            config.Property(t => t.Herkunft);
            config.Property(t => t.Kostenstelle).

            HasMaxLength(10);
            config.Property(t => t.WirtschaftsjahrID);
            config.Property(t => t.WKZBasisFaktor);
            config.Property(t => t.Buchungsschlüssel);
            config.Property(t => t.BelegID);
            config.Property(t => t.HerkunftID);
            config.Property(t => t.PersonID);
            config.Property(t => t.FirmaID);
            config.Property(t => t.Kostenträger).

            HasMaxLength(10);

            config.ConfigureTechDatenProperty(true, false);

            // Each HasOne/WithMany pair creates a one-to-many link whose inverse collection lives
            // on the related entity. Whether the link is required follows from whether the foreign
            // key property is nullable.
            config.HasOne(t => t.Beleg).WithMany(t => t.Buchungen).HasForeignKey(t => t.BelegID);
            config.HasOne(t => t.Firma).WithMany(t => t.Buchungen).HasForeignKey(t => t.FirmaID);
            config.HasOne(t => t.Person).WithMany(t => t.Buchungen).HasForeignKey(t => t.PersonID);
            config.HasOne(t => t.Buchungsstapel).WithMany(t => t.Buchungen).HasForeignKey(t => t.BuchungsstapelID);
            config.HasOne(t => t.Wirtschaftsjahr).WithMany(t => t.Buchungen).HasForeignKey(t => t.WirtschaftsjahrID);
        }

        /// <summary>
        /// Eigenschaften der BuchungExportBuchungen konfigurieren
        /// </summary>
        protected virtual void MapBuchungExportBuchungen(EntityTypeBuilder<BuchungExportBuchungen> config)
        {
            config.ToTable("BuchungExportBuchungen", QcashSchemaName, tb => tb.UseSqlOutputClause(false));

            config.HasKey(t => t.ID);
            config.Property(t => t.ID).

            ValueGeneratedOnAdd();
            config.Property(t => t.StapelID);

            config.Property(t => t.SHKennzeichnungen).

            HasMaxLength(1).
            IsRequired();

            // Unlike in MapBuchungen, Umsatz here has a maximum length of 14 and is required. The
            // same applies to Datum with 8 characters and to Gegenkonto and Konto with 9 each, and
            // these lengths bound what export code may write into the columns.
            config.Property(t => t.Umsatz).

            HasMaxLength(14).
            IsRequired();

            config.Property(t => t.BUSchluessel).

            HasMaxLength(2).
            IsRequired();

            config.Property(t => t.Gegenkonto).

            HasMaxLength(9).
            IsRequired();

            config.Property(t => t.Belegfeld1).

            HasMaxLength(12);

            config.Property(t => t.Belegfeld2).

            HasMaxLength(12);

            config.Property(t => t.Datum).

            HasMaxLength(8).
            IsRequired();

            config.Property(t => t.Konto).

            HasMaxLength(9).
            IsRequired();

            config.Property(t => t.Skonto).

            HasMaxLength(12);

            config.Property(t => t.Buchungstext).

            HasMaxLength(30);

            config.Property(t => t.Waehrungskennung).

            HasMaxLength(3).
            IsRequired();

            config.Property(t => t.Kostenstelle).

            HasMaxLength(10);

            config.Property(t => t.Kostenträger).

            HasMaxLength(10);

            // Stapel.Buchungen collects these rows, and the same StapelID pattern attaches
            // Personenkonten and Sachkonten rows to the same Stapel.
            config.HasOne(t => t.Stapel).WithMany(t => t.Buchungen).HasForeignKey(t => t.StapelID);
        }

        /// <summary>
        /// Eigenschaften der BuchungExportPersonenkonten konfigurieren
        /// </summary>
        protected virtual void MapBuchungExportPersonenkonten(EntityTypeBuilder<BuchungExportPersonenkonten> config)
        {
            config.ToTable("BuchungExportPersonenkonten", QcashSchemaName, tb => tb.UseSqlOutputClause(false));

            config.HasKey(t => t.ID);
            config.Property(t => t.ID).

            ValueGeneratedOnAdd();
            config.Property(t => t.StapelID);

            // Kontonummer is limited to 9 characters, the same length used for Konto and
            // Gegenkonto in BuchungExportBuchungen and for Kontonummer in BuchungExportSachkonten.
            config.Property(t => t.Kontonummer).

            HasMaxLength(9).
            IsRequired();

            config.Property(t => t.Name1).

            HasMaxLength(40);

            config.Property(t => t.Name2).

            HasMaxLength(40);

            config.Property(t => t.Kurzbezeichnung).

            HasMaxLength(15);

            config.Property(t => t.Strasse).

            HasMaxLength(36);

            config.Property(t => t.PLZ).

            HasMaxLength(10);

            config.Property(t => t.Ort).

            HasMaxLength(30);

            config.HasOne(t => t.Stapel).WithMany(t => t.Personenkonten).HasForeignKey(t => t.StapelID);
        }

        /// <summary>
        /// Eigenschaften der BuchungExportSachkonten konfigurieren
        /// </summary>
        protected virtual void MapBuchungExportSachkonten(EntityTypeBuilder<BuchungExportSachkonten> config)
        {
            config.ToTable("BuchungExportSachkonten", QcashSchemaName, tb => tb.UseSqlOutputClause(false));

            config.HasKey(t => t.ID);
            config.Property(t => t.ID).

            ValueGeneratedOnAdd();
            config.Property(t => t.StapelID);

            config.Property(t => t.Kontonummer).

            HasMaxLength(9).
            IsRequired();

            // Kontobeschriftung is required here, whereas the name fields of Personenkonten are
            // optional.
            config.Property(t => t.Kontobeschriftung).

            HasMaxLength(40).
            IsRequired();

            config.HasOne(t => t.Stapel).WithMany(t => t.Sachkonten).HasForeignKey(t => t.StapelID);
        }

        /// <summary>
        /// Eigenschaften der BuchungExportStapel konfigurieren
        /// </summary>
        protected virtual void MapBuchungExportStapel(EntityTypeBuilder<BuchungExportStapel> config)
        {
            config.ToTable("BuchungExportStapel", QcashSchemaName, tb => tb.UseSqlOutputClause(false));

            config.HasKey(t => t.ID);
            config.Property(t => t.ID).

            ValueGeneratedOnAdd();
            config.Property(t => t.MandantID);

            config.Property(t => t.Bezeichnung).

            HasMaxLength(100).
            IsRequired();
            config.Property(t => t.Datum);
            config.Property(t => t.Format);
            config.Property(t => t.IstBuchungen);
            config.Property(t => t.IstDebitoren);
            config.Property(t => t.IstKreditoren);
            config.Property(t => t.IstSachkonten);
            // Gesendet, GesendetAm and GesendetAn are plain convention-mapped columns. Nothing in
            // this mapping ties them together, so keeping them consistent is up to the code that
            // writes them.
            config.Property(t => t.Gesendet);
            config.Property(t => t.GesendetAm);
            config.Property(t => t.GesendetAn);

            // Mandant.BuchungExportStapel holds all Stapel of one Mandant, which makes Mandant the
            // root of the export tables.
            config.HasOne(t => t.Mandant).WithMany(t => t.BuchungExportStapel).HasForeignKey(t => t.MandantID);
        }

        /// <summary>
        /// Eigenschaften der Buchungslisten konfigurieren
        /// </summary>
        protected virtual void MapBuchungslisten(EntityTypeBuilder<Buchungslisten> config)
        {
            config.ToTable("Buchungslisten", QcashSchemaName, tb => tb.UseSqlOutputClause(false));

            config.HasKey(t => t.ID);
            config.Property(t => t.ID).

            ValueGeneratedOnAdd();
            config.Property(t => t.AuftragID);

            config.Property(t => t.Bezeichnung).

            HasMaxLength(200).
            IsRequired();

            // Bemerkungen and Eigenschaften have no length limit set here, so conventions decide
            // their column size.
            config.Property(t => t.Bemerkungen);
            config.Property(t => t.Eigenschaften);

            // Controlling is mapped through the ComplexPropertyValueType helper with the name
            // "Controlling" instead of a plain Property call.
            config.ComplexPropertyValueType(t => t.Controlling, "Controlling");

            config.ConfigureTechDatenProperty(true, false);

            // Auftrag.Buchungslisten collects the lists of one Auftrag through AuftragID.
            config.HasOne(t => t.Auftrag).WithMany(t => t.Buchungslisten).HasForeignKey(t => t.AuftragID);
        }
    }
}
