using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Priletra.life.data.EntityClasses;



using Priletra.life.data.ValueTypeClasses;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace Priletra.life.data
{
    /// <summary>Base model builder class containing all procedures to customize individual classes.</summary>
    /// <remarks>Deriving from this class allows to rebuild the whole model. Only use this if you really need to rebuild the model. If you need to change only a few procedures, derive from
    /// QlModelBuilder instead and override the individual procedures for the required class changes.</remarks>
    public partial class QlModelBuilder
	{

		#region PersonenInfos

		/// <summary>Customizes the mapping for entity 'PersonenInfos'</summary>
		/// <param name="config">EntityTypeBuilder(Of PersonenInfos) instance used to configure the model</param>
		/// <returns>nothing</returns>
		protected virtual void MapPersonenInfos(EntityTypeBuilder<PersonenInfos> config)
		{

			// Turning off the OUTPUT clause makes the SQL Server provider read generated values
			// back with a separate statement instead of OUTPUT. SQL Server rejects a plain OUTPUT
			// clause on tables with triggers, so keep this setting while such triggers may exist.
			config.ToTable("PersonenInfos", QbaseSchemaName, t => t.UseSqlOutputClause(false));

			// PrimayKey or CompariditeKey
			config.HasKey(t => t.PersonID);

			// Properties
			config.Property(t => t.PersonID);
			// This length and the other identifier lengths (SV, pension and ID card numbers) are
			// set to 20. Longer input fails on save instead of being truncated.
			config.Property(t => t.KkMitgliedsNr).HasMaxLength(20);
			config.Property(t => t.KkGueltigBis);
			config.Property(t => t.KkStatus);
			config.Property(t => t.KkAnspruchLeistungPflegekasse);
			config.Property(t => t.KkPflegestufe);
			config.Property(t => t.KkZuzahlungsbefreiung);
			config.Property(t => t.KkZuzahlungsbefreiungMedikamente);
			config.Property(t => t.KkZuzahlungsbefreiungTransport);
			config.Property(t => t.Konfession).HasMaxLength(50);
			config.Property(t => t.Fuehrerscheinklassen).HasMaxLength(50);
			config.Property(t => t.Kfzvorhanden);
			config.Property(t => t.SVNr).HasMaxLength(20);
			config.Property(t => t.SVAnmeldungErforderlich);
			config.Property(t => t.SVAnmeldungErfolgt);
			config.Property(t => t.SVAnmeldungErfolgtAm);
			config.Property(t => t.RentenanstaltID);
			config.Property(t => t.RentenanstaltRentenbezug);
			config.Property(t => t.RentenanstaltRentenbezugAb);
			config.Property(t => t.Rentenversicherungsnummer).HasMaxLength(20);
			config.Property(t => t.RentenanstaltRentenart).HasMaxLength(50);
			config.Property(t => t.KrankenkasseID);
			config.Property(t => t.VersorgungsamtID);
			config.Property(t => t.VersorgungsamtMerkzeichen1KL);
			config.Property(t => t.VersorgungsamtMerkzeichenAG);
			config.Property(t => t.VersorgungsamtMerkzeichenB);
			config.Property(t => t.VersorgungsamtMerkzeichenBL);
			config.Property(t => t.VersorgungsamtMerkzeichenG);
			config.Property(t => t.VersorgungsamtMerkzeichenGL);
			config.Property(t => t.VersorgungsamtMerkzeichenH);
			config.Property(t => t.VersorgungsamtMerkzeichenRF);
			config.Property(t => t.SchwerbehindertenAusweisVorhanden);
			config.Property(t => t.SchwerbehindertenAusweisBeantragt);
			config.Property(t => t.SchwerbehindertenAusweisGueltigBis);
			config.Property(t => t.SchwerbehindertenAusweisUnbefristet);
			config.Property(t => t.SchwerbehindertenAusweisNr).HasMaxLength(20);
            // The property and column names differ on purpose. The column keeps the name
            // SchwerbehindertenAusweisBehinderung, so renaming the property leaves the schema
            // unchanged, but renaming the column here needs a migration.
            config.Property(t => t.SchwerbehinderungGdB).HasColumnName("SchwerbehindertenAusweisBehinderung");
			config.Property(t => t.HilfsmittelAndere);
			config.Property(t => t.HilfsmittelAndereDetails).HasMaxLength(50);
			config.Property(t => t.HilfsmittelGehhilfe);
			config.Property(t => t.HilfsmittelHoehrhilfe);
			config.Property(t => t.HilfsmittelProthese);
			config.Property(t => t.HilfsmittelProtheseDetails).HasMaxLength(50);
			config.Property(t => t.HilfsmittelSehhilfe);
			config.Property(t => t.AnzahlKinder);
			config.Property(t => t.Familienstand).HasMaxLength(30);
			config.Property(t => t.Konfektionsgröße).HasMaxLength(10);
			config.Property(t => t.Schuhgröße).HasMaxLength(10);
			config.Property(t => t.KinderBetreuung);
			// Limited to two characters. The database rejects longer values on save, so validate
			// input before it reaches SaveChanges.
			config.Property(t => t.RvBereichsnummer).HasMaxLength(2);
			config.Property(t => t.RvATAD).HasMaxLength(50);
			config.Property(t => t.RvMSATNR).HasMaxLength(50);
			// Single-character column. Any value longer than one character fails when saved.
			config.Property(t => t.RvDF).HasMaxLength(1);
            config.Property(t => t.SchwerbehinderungVorhanden);
			config.Property(t => t.SchwerbehinderungGleichstellung);
			config.Property(t => t.SchwerbehinderungGdS);

			// Complex-Properties
			config.ComplexPropertyValueType(t => t.KkAnspruchLeistungPflegekasseZeitraum, "KkAnspruchLeistungPflegekasseZeitraum");
			// The second argument is the column prefix for the value type's members. Changing it
			// renames the stored columns, so existing data needs a migration.
			config.ComplexPropertyValueType(t => t.KkZuzahlungsbefreiungZeitraum, "KkZuzahlungsbefreiungZeitraum");
			config.ComplexPropertyValueType(t => t.RentenanstaltZeitraum, "RentenanstaltZeitraum");
			config.ComplexPropertyValueType(t => t.SchwerbehinderungGültigkeit, "SchwerbehinderungGültigkeit");

			// Customized technical fields
			config.ConfigureTechDatenProperty(true, false);

			// Relations
			config.HasOne(t => t.Krankenkasse).WithMany(u => u.PersonenWeitereInfos).HasForeignKey(t => t.KrankenkasseID);
			config.HasOne(t => t.Rentenanstalt).WithMany(u => u.PersonenInfos).HasForeignKey(t => t.RentenanstaltID);
			config.HasOne(t => t.Versorgungsamt).WithMany(u => u.PersonenInfosVAmt).HasForeignKey(t => t.VersorgungsamtID);
			// PersonID is both the primary key and the foreign key to the person, so each person
			// has at most one PersonenInfos row, and no row can exist without its person.
			config.HasOne(t => t.Person).WithOne(u => u.Infos).HasForeignKey<PersonenInfos>(t => t.PersonID);

        }

        #endregion // PersonenInfos

        #region PersonenInfosKinder

        /// <summary>Customizes the mapping for entity 'PersonenInfosKinder'</summary>
        /// <param name="config">EntityTypeBuilder(Of PersonenInfosKinder) instance used to configure the model</param>
        /// <returns>nothing</returns>
        protected virtual void MapPersonenInfosKinder(EntityTypeBuilder<PersonenInfosKinder> config)
		{

			config.ToTable("PersonenInfosKinder", QbaseSchemaName, t => t.UseSqlOutputClause(false));

			// PrimayKey or CompariditeKey
			config.HasKey(t => t.ID);
			// The database assigns the key on insert. Leave ID at its default when adding; a set
			// value would be sent as an explicit key.
			config.Property(t => t.ID).ValueGeneratedOnAdd();

			// Properties
			config.Property(t => t.PersonenInfosPersonID);
			// Geburtsdatum and Status have no extra configuration, so whether they are required
			// follows from the property types alone.
			config.Property(t => t.Geburtsdatum);
			config.Property(t => t.Status);

			// Complex-Properties
			config.ComplexPropertyValueType(t => t.Name, "Name");

			// Customized technical fields
			config.ConfigureTechDatenProperty(true, false);

			// Relations
			config.HasOne(t => t.PersonenInfos).WithMany(u => u.Kinder).HasForeignKey(t => t.PersonenInfosPersonID);

        }

        #endregion // PersonenInfosKinder

        #region Positionen

        /// <summary>Customizes the mapping for entity 'Positionen'</summary>
        /// <param name="config">EntityTypeBuilder(Of Positionen) instance used to configure the model</param>
        /// <returns>nothing</returns>
        protected virtual void MapPositionen(EntityTypeBuilder<Positionen> config)
		{

			config.ToTable("Positionen", QbaseSchemaName, t => t.UseSqlOutputClause(false));

			// PrimayKey or CompariditeKey
			config.HasKey(t => t.ID);
			config.Property(t => t.ID).ValueGeneratedOnAdd();

			// Properties
			config.Property(t => t.Bezeichnung).IsRequired();
			// No maximum length is set, so on SQL Server this maps to an nvarchar(max) column,
			// unlike Bezeichnung's required but otherwise default mapping.
			config.Property(t => t.Beschreibung);
			// MandantID is the foreign key for the Mandant relation below, so each position
			// belongs to the client organisation given here.
			config.Property(t => t.MandantID);

			// Customized technical fields
			config.ConfigureTechDatenProperty(true, false);

			// Relations
			config.HasOne(t => t.Mandant).WithMany(u => u.Positionen).HasForeignKey(t => t.MandantID);
		}

		#endregion // Positionen

		#region Produktbilder

		/// <summary>Customizes the mapping for entity 'Produktbilder'</summary>
		/// <param name="config">EntityTypeBuilder(Of Produktbilder) instance used to configure the model</param>
		/// <returns>nothing</returns>
		protected virtual void MapProduktbilder(EntityTypeBuilder<Produktbilder> config)
		{

			config.ToTable("Produktbilder", QbaseSchemaName, t => t.UseSqlOutputClause(false));

			// PrimayKey or CompariditeKey
			config.HasKey(t => t.ID);
			config.Property(t => t.ID).ValueGeneratedOnAdd();

			// Properties
			config.Property(t => t.ProduktID);
			// Required, so a picture row cannot be saved with PictureData null. No length limit
			// is set, so the column can hold the full picture data.
			config.Property(t => t.PictureData).IsRequired();
			// Text has no length limit and is not marked required here.
			config.Property(t => t.Text);

			// Customized technical fields
			config.ConfigureTechDatenProperty(true, false);

			// Relations
			config.HasOne(t => t.Produkt).WithMany(u => u.Produktbilder).HasForeignKey(t => t.ProduktID);
		}
		#endregion // Produktbilder

	}

}
