/*
 * Maps membership-related entity classes onto tables in the QclubSchemaName schema, one protected
 * virtual method per entity. Each method receives the EF Core builder for its entity type and
 * works only by leaving metadata on it: the table, the key, column limits, complex values and
 * many-to-one relationships. Derived builders can override a single method to change one entity's
 * mapping without touching the others.
 */
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data
{
	public partial class QlModelBuilder
	{
		protected virtual void MapHaushaltPositionen (EntityTypeBuilder<HaushaltPositionen> config )
		{
			// Turning off the OUTPUT clause makes EF Core on SQL Server read back generated
			// values, such as the ID below, by another statement form. SQL Server requires this on
			// tables that have triggers.
			config.ToTable("HaushaltPositionen", QclubSchemaName, tb => tb.UseSqlOutputClause(false));
			config.HasKey(t => t.ID);
			// The database assigns ID on insert, so new HaushaltPositionen are added with a
			// default ID and receive the stored key after saving.
			config.Property(t => t.ID).ValueGeneratedOnAdd();
			config.Property(t => t.HaushaltID);
			config.Property(t => t.Reihenfolge);
			config.Property(t => t.IstBeginnGruppierung);
			// On SQL Server a string here becomes a NOT NULL column of at most 500 characters, and
			// EF Core validation rejects a null Bezeichnung before saving.
			config.Property(t => t.Bezeichnung).HasMaxLength(500).IsRequired();
			config.Property(t => t.IstImVorschlag);
			config.Property(t => t.IstImBericht);
			// Amounts are stored with two decimal places and up to 16 digits before the point, so
			// 1234.567 is kept as 1234.57 by SQL Server's rounding.
			config.Property(t => t.BetragVorschlag).HasColumnType("decimal(18,2)");
			config.Property(t => t.BetragBericht).HasColumnType("decimal(18,2)");
			// Properties listed without settings keep EF Core's conventions; naming them here only
			// makes the mapped column set explicit.
			config.Property(t => t.Bemerkungen);
			config.Property(t => t.Eigenschaften);
			config.ConfigureTechDatenProperty(true, false);
			// Each position belongs to one Haushalt through HaushaltID, and the Haushalt reaches
			// its positions through the Positionen collection.
			config.HasOne(t => t.Haushalt).WithMany(t => t.Positionen).HasForeignKey(t => t.HaushaltID);
		}

		protected virtual void MapMitglieder (EntityTypeBuilder<Mitglieder> config )
		{
			// Unlike the other methods, this one sets neither a key nor value generation; it only
			// addresses the ID column through the table-specific builder.
			config.ToTable("Mitglieder", QclubSchemaName, tb => { tb.UseSqlOutputClause(false); tb.Property(t => t.ID); });
			config.Property(t => t.MandantID);
			config.Property(t => t.LsbId);
			config.Property(t => t.SpielerpassNr).HasMaxLength(50);
			config.HasOne(t => t.Mandant).WithMany(t => t.Mitglieder).HasForeignKey(t => t.MandantID);
		}

		protected virtual void MapMitgliederFunktionen (EntityTypeBuilder<MitgliederFunktionen> config )
		{
			config.ToTable("MitgliederFunktionen", QclubSchemaName, tb => tb.UseSqlOutputClause(false));
			config.HasKey(t => t.ID);
			config.Property(t => t.ID).ValueGeneratedOnAdd();
			config.Property(t => t.MitgliedID);
			config.Property(t => t.FunktionID);
			config.Property(t => t.Aufgabegrund);
			config.Property(t => t.Einstiegsgrund);
			config.Property(t => t.Bemerkungen);
			config.Property(t => t.Funktionsname).HasMaxLength(500).IsRequired();
			config.Property(t => t.Rang);
			config.Property(t => t.Eigenschaften);
			// Zeitraum is passed to ComplexPropertyValueType together with the name string
			// "Zeitraum", and the same call appears on the other entities that have a Zeitraum.
			config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum");
			config.ConfigureTechDatenProperty(true, false);
			// These two relationships make MitgliederFunktionen a link table between one Funktion
			// and one Mitglied, each holding the reverse collection.
			config.HasOne(t => t.Funktion).WithMany(t => t.Mitglieder).HasForeignKey(t => t.FunktionID);
			config.HasOne(t => t.Mitglied).WithMany(t => t.Funktionen).HasForeignKey(t => t.MitgliedID);
		}

		protected virtual void MapMitgliedsbeiträge (EntityTypeBuilder<Mitgliedsbeiträge> config )
		{
			config.ToTable("Mitgliedsbeiträge", QclubSchemaName, tb => tb.UseSqlOutputClause(false));
			config.HasKey(t => t.ID);
			config.Property(t => t.ID).ValueGeneratedOnAdd();
			config.Property(t => t.BeitragsartID);
			config.Property(t => t.MitgliedschaftID);
			config.Property(t => t.SollstellungPersonID);
			config.Property(t => t.SollstellungFirmaID);
			config.Property(t => t.Betrag).HasColumnType("decimal(18,2)");
			config.Property(t => t.Bemerkungen);
			config.Property(t => t.Status);
			// Beitragszeitraum and Zeitraum are two separate values of the same kind, each passed
			// with its own name string.
			config.ComplexPropertyValueType(t => t.Beitragszeitraum, "Beitragszeitraum");
			config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum");
			config.ConfigureTechDatenProperty(true, false);
			// SollstellungFirma and SollstellungPerson each have their own foreign key column, so
			// a contribution row can reference either principal or both.
			config.HasOne(t => t.SollstellungFirma).WithMany(t => t.Mitgliedsbeiträge).HasForeignKey(t => t.SollstellungFirmaID);
			config.HasOne(t => t.SollstellungPerson).WithMany(t => t.Mitgliedsbeiträge).HasForeignKey(t => t.SollstellungPersonID);
			config.HasOne(t => t.Beitragsart).WithMany(t => t.Mitgliedsbeiträge).HasForeignKey(t => t.BeitragsartID);
			config.HasOne(t => t.Mitgliedschaft).WithMany(t => t.Mitgliedsbeiträge).HasForeignKey(t => t.MitgliedschaftID);
		}

		protected virtual void MapMitgliedschaften (EntityTypeBuilder<Mitgliedschaften> config )
		{
			config.ToTable("Mitgliedschaften", QclubSchemaName, tb => tb.UseSqlOutputClause(false));
			config.HasKey(t => t.ID);
			config.Property(t => t.ID).ValueGeneratedOnAdd();
			config.Property(t => t.MitgliedFirmaID);
			config.Property(t => t.MitgliedPersonID);
			config.Property(t => t.MandantKontaktID);
			config.Property(t => t.Kündigungsgrund);
			config.Property(t => t.Mitgliedschaftsart);
			config.Property(t => t.IstAktiv);
			config.Property(t => t.Bemerkungen);
			config.Property(t => t.Beitragsmerkmal).HasMaxLength(200);
			config.Property(t => t.Kündigungsdatum);
			config.Property(t => t.KostenträgerPersonID);
			config.Property(t => t.KostenträgerFirmaID);
			config.Property(t => t.Bildungsgutschein);
			config.Property(t => t.BildungsgutscheinNr).HasMaxLength(32);
			config.Property(t => t.BildungsgutscheinZusage);
			config.Property(t => t.MitgliedsnummerImport).HasMaxLength(20);
			config.Property(t => t.BeziehungAbrechnungID);
			config.Property(t => t.ZahlungsbedingungID);
			config.Property(t => t.Beitragsintervall);
			config.Property(t => t.Zusatzbeitrag);
			config.Property(t => t.ZusatzbeitragFaktor);
			config.Property(t => t.ZusatzbeitragBemerkung);
			config.Property(t => t.Eigenschaften);
			config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum");
			config.ConfigureTechDatenProperty(true, false);
			// Each relationship here names its own inverse collection on the principal side, so EF
			// Core pairs every foreign key with the matching navigation and does not have to infer
			// the pairing.
			config.HasOne(t => t.BeziehungAbrechnung).WithMany(t => t.MitgliedschaftenAbrechnung).HasForeignKey(t => t.BeziehungAbrechnungID);
			config.HasOne(t => t.KostenträgerFirma).WithMany(t => t.MitgliedschaftenKostenträgerFirma).HasForeignKey(t => t.KostenträgerFirmaID);
			config.HasOne(t => t.MandantKontakt).WithMany(t => t.MitgliedschaftenMandanten).HasForeignKey(t => t.MandantKontaktID);
			config.HasOne(t => t.MitgliedFirma).WithMany(t => t.Mitgliedschaften).HasForeignKey(t => t.MitgliedFirmaID);
			config.HasOne(t => t.KostenträgerPerson).WithMany(t => t.MitgliedschaftenKostenträgerPerson).HasForeignKey(t => t.KostenträgerPersonID);
			config.HasOne(t => t.MitgliedPerson).WithMany(t => t.Mitgliedschaften).HasForeignKey(t => t.MitgliedPersonID);
			config.HasOne(t => t.Zahlungsbedingung).WithMany(t => t.Mitgliedschaften).HasForeignKey(t => t.ZahlungsbedingungID);
		}
	}
}
