/*
 * Configures the Entity Framework Core mapping for a person's medical record, its detail tables
 * and the participant profiling tables, with one overridable method per entity that receives that
 * entity's builder. Every table is placed in the schema held in ZallelioSchemaName. MedDat is
 * keyed by the person's ID and tied one-to-one to the person entity. The diagnosis, vaccination,
 * medication and examination tables point back to it through MedDatTeilnehmerID, so each child row
 * carries the person's ID as its foreign key.
 */
using Microsoft.EntityFrameworkCore;

namespace Priletra.life.data
{
	/// <summary>
	/// Provides methods for configuring entity mappings and relationships in the Priletra.life data model.
	/// </summary>
	/// <remarks>This partial class defines entity type configurations for various domain entities, including
	/// support for audit information. Each Map* method corresponds to a specific entity type and
	/// specifies how the entity maps to a database table, sets primary keys, and configures relationships with other
	/// entities.</remarks>
	public partial class QlModelBuilder
	{
		// ==========================================================================
		// MedDat
		// ==========================================================================
		protected virtual void MapMedDat(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<EntityClasses.MedDat> config)
		{
			// UseSqlOutputClause(false) makes the SQL Server provider read generated values back
			// without an OUTPUT clause on INSERT and UPDATE, because SQL Server rejects a plain
			// OUTPUT clause on a table that has triggers. Every table in this file is configured
			// the same way.
			config.ToTable("MedDat", ZallelioSchemaName, tb => tb.UseSqlOutputClause(false));
			// PK = TeilnehmerID (FK to PersonenBase)
			config.HasKey(t => t.PersonId);
			// The key is named PersonId in code but stored in the TeilnehmerID column. It is both
			// the primary key and the foreign key to the person, and HasForeignKey<MedDat> below
			// makes MedDat the dependent side, so a person has at most one MedDat row.
			config.Property(t => t.PersonId).HasColumnName("TeilnehmerID");
			// A Property call with nothing chained keeps the conventional mapping: the column is
			// named after the property, and its type and nullability come from the CLR type.
			config.Property(t => t.Bemerkungen);
			config.Property(t => t.Besonderheiten);
			// Blutgruppe and Blutdruck are capped at 50 characters, and the database rejects
			// longer values on save.
			config.Property(t => t.Blutgruppe).HasMaxLength(50);
			config.Property(t => t.Gewicht);
			config.Property(t => t.Blutdruck).HasMaxLength(50);
			config.Property(t => t.Belastbarkeit);
			config.Property(t => t.Größe);
			config.Property(t => t.Eigenschaften);
			config.ConfigureTechDatenProperty(true, false);

			// 1:1 relationship with PersonenBase
			config.HasOne(t => t.Person)
				.WithOne(t => t.MedizinischeDaten)
				.HasForeignKey<EntityClasses.MedDat>(t => t.PersonId);
		}

		// ==========================================================================
		// MedDatDiagnosen
		// ==========================================================================
		protected virtual void MapMedDatDiagnosen(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<EntityClasses.MedDatDiagnosen> config)
		{
			// There is no HasKey call here, so the primary key is left to EF Core's key
			// conventions. The same holds for every table in this file except MedDat.
			config.ToTable("MedDatDiagnosen", ZallelioSchemaName, tb => { tb.UseSqlOutputClause(false); tb.Property(t => t.ID); });
			// MedDatTeilnehmerID holds the MedDat key, which is the person's ID, so a person's
			// diagnoses can be selected by that ID directly.
			config.Property(t => t.MedDatTeilnehmerID);
			// IsRequired makes the column NOT NULL, so a null or a name longer than 256 characters
			// fails on save.
			config.Property(t => t.Bezeichnung).HasMaxLength(256).IsRequired(true);
			config.Property(t => t.Erkrankungsart);
			config.Property(t => t.Bemerkungen);
			// One MedDat has many diagnoses, reachable from the MedDat side through its Diagnosen
			// collection.
			config.HasOne(t => t.MedDat)
				.WithMany(m => m.Diagnosen)
				.HasForeignKey(t => t.MedDatTeilnehmerID);
		}

		// ==========================================================================
		// MedDatImpfungen
		// ==========================================================================
		protected virtual void MapMedDatImpfungen(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<EntityClasses.MedDatImpfungen> config)
		{
			config.ToTable("MedDatImpfungen", ZallelioSchemaName, tb => { tb.UseSqlOutputClause(false); tb.Property(t => t.ID); });
			config.Property(t => t.MedDatTeilnehmerID);
			// The vaccination name is required and, unlike the diagnosis name, is limited to 100
			// characters.
			config.Property(t => t.Bezeichnung).HasMaxLength(100).IsRequired(true);
			config.Property(t => t.SchutzBis);
			config.Property(t => t.VerabreichtAm);
			config.Property(t => t.Bemerkungen);
			// MitarbeiterID links each vaccination to an employee as well as to the medical
			// record, so this table has two relationships.
			config.Property(t => t.MitarbeiterID);
			// FK to Mitarbeiter
			config.HasOne(t => t.Mitarbeiter)
				.WithMany(m => m.MedDatImpfungen)
				.HasForeignKey(t => t.MitarbeiterID);
			// FK to MedDat
			config.HasOne(t => t.MedDat)
				.WithMany(m => m.Impfungen)
				.HasForeignKey(t => t.MedDatTeilnehmerID);
		}

		// ==========================================================================
		// MedDatMedikation
		// ==========================================================================
		protected virtual void MapMedDatMedikation(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<EntityClasses.MedDatMedikation> config)
		{
			config.ToTable("MedDatMedikation", ZallelioSchemaName, tb => { tb.UseSqlOutputClause(false); tb.Property(t => t.ID); });
			config.Property(t => t.MedDatTeilnehmerID);
			config.Property(t => t.AbsetzungAm);
			// AbsetzungArztAdressID and VerordnungArztAdressID are mapped as plain columns, and
			// this method configures no relationship for either of them.
			config.Property(t => t.AbsetzungArztAdressID);
			config.Property(t => t.Bedarfsmedikation);
			config.Property(t => t.Bemerkungen);
			config.Property(t => t.Darreichungsform);
			config.Property(t => t.Depotpraeparat);
			// DosisA, DosisF, DosisM and DosisN are four separate columns, each mapped by
			// convention.
			config.Property(t => t.DosisA);
			config.Property(t => t.DosisF);
			config.Property(t => t.DosisM);
			config.Property(t => t.DosisN);
			config.Property(t => t.Medikament);
			config.Property(t => t.PZN);
			config.Property(t => t.VerordnetAm);
			config.Property(t => t.VerordnungArztAdressID);
			// FK to MedDat
			config.HasOne(t => t.MedDat)
				.WithMany(m => m.Medikation)
				.HasForeignKey(t => t.MedDatTeilnehmerID);
		}

		// ==========================================================================
		// MedDatPBetreuung
		// ==========================================================================
		protected virtual void MapMedDatPBetreuung(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<EntityClasses.MedDatPBetreuung> config)
		{
			// MedDatPBetreuung and MedDatTBetreuung get the same column setup. Neither method
			// configures a relationship or a MedDatTeilnehmerID column.
			config.ToTable("MedDatPBetreuung", ZallelioSchemaName, tb => { tb.UseSqlOutputClause(false); tb.Property(t => t.ID); });
			config.Property(t => t.Auswertung);
			// Zeitraum is capped at 50 characters, while Auswertung keeps the conventional length.
			config.Property(t => t.Zeitraum).HasMaxLength(50);
		}

		// ==========================================================================
		// MedDatTBetreuung
		// ==========================================================================
		protected virtual void MapMedDatTBetreuung(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<EntityClasses.MedDatTBetreuung> config)
		{
			config.ToTable("MedDatTBetreuung", ZallelioSchemaName, tb => { tb.UseSqlOutputClause(false); tb.Property(t => t.ID); });
			config.Property(t => t.Auswertung);
			config.Property(t => t.Zeitraum).HasMaxLength(50);
		}

		// ==========================================================================
		// MedDatUntersuchungen
		// ==========================================================================
		protected virtual void MapMedDatUntersuchungen(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<EntityClasses.MedDatUntersuchungen> config)
		{
			config.ToTable("MedDatUntersuchungen", ZallelioSchemaName, tb => { tb.UseSqlOutputClause(false); tb.Property(t => t.ID); });
			config.Property(t => t.Datum);
			config.Property(t => t.Art);
			// ArztID points to a contact row through the Arzt navigation rather than to an
			// employee, unlike MitarbeiterID in the vaccination table.
			config.Property(t => t.ArztID);
			config.Property(t => t.Befund);
			config.Property(t => t.Tauglichkeit);
			config.Property(t => t.Empfehlung);
			config.Property(t => t.MedDatTeilnehmerID);
			// FK to Kontakte (Arzt)
			config.HasOne(t => t.Arzt)
				.WithMany(k => k.MedDatUntersuchungen)
				.HasForeignKey(t => t.ArztID);
			// FK to MedDat
			config.HasOne(t => t.MedDat)
				.WithMany(m => m.Untersuchungen)
				.HasForeignKey(t => t.MedDatTeilnehmerID);
		}

		// ==========================================================================
		// MedDatZuständigkeiten
		// ==========================================================================
		protected virtual void MapMedDatZuständigkeiten(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<EntityClasses.MedDatZuständigkeiten> config)
		{
			config.ToTable("MedDatZuständigkeiten", ZallelioSchemaName, tb => { tb.UseSqlOutputClause(false); tb.Property(t => t.ID); });
			// PersonID is stored in a TeilnehmerID column just like the MedDat key, but here it is
			// an ordinary many-side foreign key, so a person can have several Zuständigkeiten
			// rows.
			config.Property(t => t.PersonID).HasColumnName("TeilnehmerID");
			// Fachbereich is limited to 200 characters.
			config.Property(t => t.Fachbereich).HasMaxLength(200);
			// FK to PersonenBase
			config.HasOne(t => t.Person)
				.WithMany(p => p.MedDatZuständigkeiten)
				.HasForeignKey(t => t.PersonID);
		}

		// ==========================================================================
		// ProfilingTn
		// ==========================================================================
		protected virtual void MapProfilingTn(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<EntityClasses.ProfilingTn> config)
		{
			config.ToTable("ProfilingTn", ZallelioSchemaName, tb => { tb.UseSqlOutputClause(false); tb.Property(t => t.ID); });
			// Each profiling entry belongs to one Teilnahmeverlauf and one Profilvorlage, and both
			// many-to-one relationships are configured below.
			config.Property(t => t.TeilnahmeverlaufID);
			config.Property(t => t.ProfilvorlageID);
			// Bezeichnung is required but has no length limit, so for a string property the SQL
			// Server provider maps it to nvarchar(max).
			config.Property(t => t.Bezeichnung).IsRequired(true);
			// FK to Teilnahmeverlauf
			config.HasOne(t => t.Teilnahmeverlauf)
				.WithMany(t => t.Profiling)
				.HasForeignKey(t => t.TeilnahmeverlaufID);
			// FK to ProfilingVorlagen
			config.HasOne(t => t.Profilvorlage)
				.WithMany(p => p.ProfilingTn)
				.HasForeignKey(t => t.ProfilvorlageID);
		}

		// ==========================================================================
		// ProfilingTnErgebnisse1
		// ==========================================================================
		protected virtual void MapProfilingTnErgebnisse1(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<EntityClasses.ProfilingTnErgebnisse1> config)
		{
			config.ToTable("ProfilingTnErgebnisse1", ZallelioSchemaName, tb => { tb.UseSqlOutputClause(false); tb.Property(t => t.ID); });
			// Each result row ties one Kompetenz, through KompetenzID, to one participant form,
			// through TnFormularID, and holds Bewertung and Foerderbedarf for that pair.
			config.Property(t => t.KompetenzID);
			config.Property(t => t.Bewertung);
			config.Property(t => t.Foerderbedarf);
			config.Property(t => t.TnFormularID);
			// FK to Kompetenzen
			config.HasOne(t => t.Kompetenz)
				.WithMany(k => k.ProfilingTnErgebnisse1)
				.HasForeignKey(t => t.KompetenzID);
			// FK to ProfilingTnFormulare
			config.HasOne(t => t.TnFormular)
				.WithMany(f => f.Ergebnisse)
				.HasForeignKey(t => t.TnFormularID);
		}
	}
}
