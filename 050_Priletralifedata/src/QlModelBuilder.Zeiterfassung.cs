/*
 * Configures the Entity Framework Core mapping for eight entity types, one method each, which
 * together make up a partial QlModelBuilder. Each method maps its entity to a table of the same
 * name in the schema held by QbaseSchemaName and gives it a single-column ID key filled in by the
 * database. It then sets column limits and declares foreign-key relationships whose collection
 * ends are properties of the related entities. Three of the methods also map a value type inline
 * through ComplexPropertyValueType. Being protected virtual, any method can be overridden by a
 * subclass to change one entity's mapping.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data
{
	public partial class QlModelBuilder
	{
		/// <summary>
		/// Maps TnListenProfile as a per-Mandant record with a required name and required
		/// Profildaten. The Mandant relationship below uses MandantID as the foreign key and the
		/// Mandant.TnListenProfile collection as its inverse.
		/// </summary>
		protected virtual void MapTnListenProfile(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<TnListenProfile> config)
		{
			// UseSqlOutputClause(false) makes the SQL Server provider save rows without an OUTPUT
			// clause, so the generated ID is read back another way; every table in this file is
			// set up the same way.
			config.ToTable("TnListenProfile", QbaseSchemaName, tb=>tb.UseSqlOutputClause(false));

			///////////////////////////////////////////////
			// Primary-Key-Konfiguration
			///////////////////////////////////////////////
			config.HasKey(t => new { t.ID });
			// An ID left at its CLR default gets its value from the database on insert, and EF
			// writes that value back to the entity after SaveChanges; an ID that code sets to a
			// non-default value is sent as it is.
			config.Property(t => t.ID).ValueGeneratedOnAdd();
			///////////////////////////////////////////////
			// Constraints und Defaults für Felder einer Tabelle
			///////////////////////////////////////////////
			config.Property(t => t.MandantID);
			// The column becomes NOT NULL and limited to 200 characters, so a null or longer name
			// fails when the row is saved.
			config.Property(t => t.Bezeichnung).HasMaxLength(200).IsRequired();
			// Properties named with no further calls keep the column name, type and nullability
			// that EF conventions derive from the CLR property.
			config.Property(t => t.Bemerkungen);
			config.Property(t => t.Profildaten).IsRequired();
			// This shared extension is called by every mapping in this file except UserMessageReg.
			config.ConfigureTechDatenProperty();
			
			///////////////////////////////////////////////
			// Relationenkonfiguration
			///////////////////////////////////////////////
			
			//fk_TnListenProfile_MandantID
			config.HasOne(t => t.Mandant).WithMany(b => b.TnListenProfile).HasForeignKey(t => new { t.MandantID });
			
			/////
			// Komplextyp-Konfiguration
			/////
		}

		/// <summary>
		/// Maps Urlaub, which belongs to one Teilnahmeverlauf and carries a Zeitraum value type
		/// stored inline in the Urlaub table.
		/// </summary>
		protected virtual void MapUrlaub(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<Urlaub> config)
		{
			config.ToTable("Urlaub", QbaseSchemaName, tb=>tb.UseSqlOutputClause(false));

			///////////////////////////////////////////////
			// Primary-Key-Konfiguration
			///////////////////////////////////////////////
			config.HasKey(t => new { t.ID });
			config.Property(t => t.ID).ValueGeneratedOnAdd();
			///////////////////////////////////////////////
			// Constraints und Defaults für Felder einer Tabelle
			///////////////////////////////////////////////
			config.Property(t => t.TeilnahmeverlaufID).HasColumnName("PersonID");
			// The TeilnahmeverlaufID property configured just above is stored in the column
			// PersonID. The relationship below is therefore keyed on PersonID in the database, and
			// raw SQL has to use that column name.
			config.Property(t => t.Tage);
			config.Property(t => t.Richtung);
			// Grund follows the same rule as other required 200-character texts: it is NOT NULL
			// and at most 200 characters long.
			config.Property(t => t.Grund).HasMaxLength(200).IsRequired();
			config.Property(t => t.Tage2);
			config.Property(t => t.Eigenschaften);
			config.ConfigureTechDatenProperty();
			
			///////////////////////////////////////////////
			// Relationenkonfiguration
			///////////////////////////////////////////////
			
			//fk_Urlaub_Teilnahmeverlauf
			config.HasOne(t => t.Teilnahmeverlauf).WithMany(b => b.Urlaub).HasForeignKey(t => new { t.TeilnahmeverlaufID });
			
			/////
			// Komplextyp-Konfiguration
			/////

			//Komplextyp Zeitraum, aus einem Typ werden Properties inline in die Zieltabelle gemapped
			config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum");
		}

		/// <summary>
		/// Maps UserMessageReg, which links one User to message-tracking values through the
		/// User.MessageReg collection.
		/// </summary>
		protected virtual void MapUserMessageReg(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<UserMessageReg> config)
		{
			config.ToTable("UserMessageReg", QbaseSchemaName, tb=>tb.UseSqlOutputClause(false));

			///////////////////////////////////////////////
			// Primary-Key-Konfiguration
			///////////////////////////////////////////////
			config.HasKey(t => new { t.ID });
			config.Property(t => t.ID).ValueGeneratedOnAdd();
			///////////////////////////////////////////////
			// Constraints und Defaults für Felder einer Tabelle
			///////////////////////////////////////////////
			config.Property(t => t.UserID);
			// Whether LastMessageTime, AnswerState and KindOfFeed may be null depends only on
			// their CLR types, because no IsRequired call is made.
			config.Property(t => t.LastMessageTime);
			config.Property(t => t.AnswerState);
			// Unlike the other mappings here, this one calls ConfigureTechDatenProperty nowhere,
			// so whatever that extension adds is not configured for this table.
			config.Property(t => t.KindOfFeed);
			
			///////////////////////////////////////////////
			// Relationenkonfiguration
			///////////////////////////////////////////////
			
			//fk_UserMessageReg_User
			config.HasOne(t => t.User).WithMany(b => b.MessageReg).HasForeignKey(t => new { t.UserID });
			
			/////
			// Komplextyp-Konfiguration
			/////
		}

		/// <summary>
		/// Maps Zeiterfassungsarten, which has two optional-or-required links (to Mandant and to
		/// Anwesenheitsschlüssel) and whose required-ness follows from the nullability of the ID
		/// properties.
		/// </summary>
		protected virtual void MapZeiterfassungsarten(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<Zeiterfassungsarten> config)
		{
			config.ToTable("Zeiterfassungsarten", QbaseSchemaName, tb=>tb.UseSqlOutputClause(false));

			///////////////////////////////////////////////
			// Primary-Key-Konfiguration
			///////////////////////////////////////////////
			config.HasKey(t => new { t.ID });
			config.Property(t => t.ID).ValueGeneratedOnAdd();
			///////////////////////////////////////////////
			// Constraints und Defaults für Felder einer Tabelle
			///////////////////////////////////////////////
			config.Property(t => t.Kennzeichen).HasMaxLength(50);
			config.Property(t => t.Berechnungsart);
			config.Property(t => t.Bezeichnung).HasMaxLength(200).IsRequired();
			config.Property(t => t.Beschreibung);
			// Kürzel is NOT NULL with a limit of 10 characters. Kennzeichen above has a limit of
			// 50 characters but may be null.
			config.Property(t => t.Kürzel).HasMaxLength(10).IsRequired();
			config.Property(t => t.MandantID);
			// This property is the foreign key of the Anwesenheitsschlüssel relationship declared
			// below, with the Zeiterfassungsarten collection as the inverse.
			config.Property(t => t.AnwesenheitsschlüsselID);
			config.Property(t => t.Zeitberechnungsart);
			config.Property(t => t.Eigenschaften);
			config.ConfigureTechDatenProperty();
			
			///////////////////////////////////////////////
			// Relationenkonfiguration
			///////////////////////////////////////////////
			
			//fk_Zeiterfassungsarten_MandantID
			config.HasOne(t => t.Mandant).WithMany(b => b.Zeiterfassungsarten).HasForeignKey(t => new { t.MandantID });
			
			//fk_Zeiterfassungsarten_AnwesenheitsschlüsselID
			config.HasOne(t => t.Anwesenheitsschlüssel).WithMany(b => b.Zeiterfassungsarten).HasForeignKey(t => new { t.AnwesenheitsschlüsselID });
			
			/////
			// Komplextyp-Konfiguration
			/////
		}

		/// <summary>
		/// Maps Zeiterfassungskonten, which points both to a Person and to a Teilnahmeverlauf. It
		/// also maps its Periode value type inline.
		/// </summary>
		protected virtual void MapZeiterfassungskonten(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<Zeiterfassungskonten> config)
		{
			config.ToTable("Zeiterfassungskonten", QbaseSchemaName, tb=>tb.UseSqlOutputClause(false));

			///////////////////////////////////////////////
			// Primary-Key-Konfiguration
			///////////////////////////////////////////////
			config.HasKey(t => new { t.ID });
			config.Property(t => t.ID).ValueGeneratedOnAdd();
			///////////////////////////////////////////////
			// Constraints und Defaults für Felder einer Tabelle
			///////////////////////////////////////////////
			config.Property(t => t.PersonID);
			// PersonID and TeilnahmeverlaufID each serve as the foreign key of one relationship
			// below, and both inverse collections are named Zeiterfassungskonten.
			config.Property(t => t.TeilnahmeverlaufID);
			config.Property(t => t.StartwertSoll);
			config.Property(t => t.StartwertHaben);
			config.Property(t => t.StartwertBemerkungen);
			// Wert, WertSoll, WertHaben and WertDatum have no facets, so their precision and
			// nullability come from conventions.
			config.Property(t => t.Wert);
			config.Property(t => t.WertSoll);
			config.Property(t => t.WertHaben);
			config.Property(t => t.WertDatum);
			config.Property(t => t.Eigenschaften);
			config.ConfigureTechDatenProperty();
			
			///////////////////////////////////////////////
			// Relationenkonfiguration
			///////////////////////////////////////////////
			
			//fk_Zeiterfassungskonten_PersonID
			config.HasOne(t => t.Person).WithMany(b => b.Zeiterfassungskonten).HasForeignKey(t => new { t.PersonID });
			
			//fk_Zeiterfassungskonten_TeilnahmeverlaufID
			config.HasOne(t => t.Teilnahmeverlauf).WithMany(b => b.Zeiterfassungskonten).HasForeignKey(t => new { t.TeilnahmeverlaufID });
			
			/////
			// Komplextyp-Konfiguration
			/////

			//Komplextyp Zeitraum, aus einem Typ werden Properties inline in die Zieltabelle gemapped
			config.ComplexPropertyValueType(t => t.Periode, "Periode");
		}

		/// <summary>
		/// Maps ZeiterfassungskontoBuchungen, where each row references one Art and one Konto. Both
		/// of those related types expose the rows through a collection named Buchungen.
		/// </summary>
		protected virtual void MapZeiterfassungskontoBuchungen(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<ZeiterfassungskontoBuchungen> config)
		{
			config.ToTable("ZeiterfassungskontoBuchungen", QbaseSchemaName, tb=>tb.UseSqlOutputClause(false));

			///////////////////////////////////////////////
			// Primary-Key-Konfiguration
			///////////////////////////////////////////////
			config.HasKey(t => new { t.ID });
			config.Property(t => t.ID).ValueGeneratedOnAdd();
			///////////////////////////////////////////////
			// Constraints und Defaults für Felder einer Tabelle
			///////////////////////////////////////////////
			config.Property(t => t.KontoID);
			// KontoID and ArtID are the foreign keys of the two relationships below, and both
			// inverse ends are collections named Buchungen.
			config.Property(t => t.ArtID);
			config.Property(t => t.WertSoll);
			config.Property(t => t.WertHaben);
			config.Property(t => t.Quelle);
			config.Property(t => t.Bemerkungen);
			config.ConfigureTechDatenProperty();
			
			///////////////////////////////////////////////
			// Relationenkonfiguration
			///////////////////////////////////////////////
			
			//fk_ZeiterfassungskontoBuchungen_ArtID
			config.HasOne(t => t.Art).WithMany(b => b.Buchungen).HasForeignKey(t => new { t.ArtID });
			
			//fk_ZeiterfassungskontoBuchungen_KontoID
			config.HasOne(t => t.Konto).WithMany(b => b.Buchungen).HasForeignKey(t => new { t.KontoID });
			
			/////
			// Komplextyp-Konfiguration
			/////

			//Komplextyp Zeitraum, aus einem Typ werden Properties inline in die Zieltabelle gemapped
			config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum");
		}

		/// <summary>
		/// Maps ZuschlagNichtErhaltenGruende as a standalone lookup with no relationships. Its
		/// Grund is required, but unlike the other required texts here it has no length limit.
		/// </summary>
		protected virtual void MapZuschlagNichtErhaltenGruende(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<ZuschlagNichtErhaltenGruende> config)
		{
			config.ToTable("ZuschlagNichtErhaltenGruende", QbaseSchemaName, tb=>tb.UseSqlOutputClause(false));

			///////////////////////////////////////////////
			// Primary-Key-Konfiguration
			///////////////////////////////////////////////
			config.HasKey(t => new { t.ID });
			config.Property(t => t.ID).ValueGeneratedOnAdd();
			///////////////////////////////////////////////
			// Constraints und Defaults für Felder einer Tabelle
			///////////////////////////////////////////////
			config.Property(t => t.Grund).IsRequired();
			config.ConfigureTechDatenProperty();
			
			///////////////////////////////////////////////
			// Relationenkonfiguration
			///////////////////////////////////////////////
		}

		/// <summary>
		/// Maps Zustaendigkeiten with links to Kontaktkategorie and Mandant. Most of its columns
		/// are flags plus InternArt and Gültigkeit, all mapped by convention.
		/// </summary>
		protected virtual void MapZustaendigkeiten(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<Zustaendigkeiten> config)
		{
			config.ToTable("Zustaendigkeiten", QbaseSchemaName, tb=>tb.UseSqlOutputClause(false));

			///////////////////////////////////////////////
			// Primary-Key-Konfiguration
			///////////////////////////////////////////////
			config.HasKey(t => new { t.ID });
			config.Property(t => t.ID).ValueGeneratedOnAdd();
			///////////////////////////////////////////////
			// Constraints und Defaults für Felder einer Tabelle
			///////////////////////////////////////////////
			config.Property(t => t.MandantID);
			// As elsewhere, Bezeichnung is NOT NULL and at most 200 characters, while every other
			// column here stays as convention sets it.
			config.Property(t => t.Bezeichnung).HasMaxLength(200).IsRequired();
			config.Property(t => t.IstIntern);
			config.Property(t => t.InternArt);
			config.Property(t => t.IstBenutzer);
			config.Property(t => t.IstKontakt);
			config.Property(t => t.IstInstitut);
			// KontaktkategorieID is the foreign key of the Kontaktkategorie relationship declared
			// below, with the Zustaendigkeiten collection as its inverse.
			config.Property(t => t.KontaktkategorieID);
			config.Property(t => t.Gültigkeit);
			config.Property(t => t.IstRehaZust);
			config.Property(t => t.IstMaßnahmeZust);
			config.Property(t => t.IstAuftragZust);
			config.Property(t => t.IstGruppenZust);
			config.Property(t => t.IstVertragZust);
			config.Property(t => t.IstKontaktAp);
			// This is called after all columns are listed, the same position it has in every other
			// mapping in this file.
			config.ConfigureTechDatenProperty();
			
			///////////////////////////////////////////////
			// Relationenkonfiguration
			///////////////////////////////////////////////
			
			//fk_Zustaendigkeiten_KontaktkategorieID
			config.HasOne(t => t.Kontaktkategorie).WithMany(b => b.Zustaendigkeiten).HasForeignKey(t => new { t.KontaktkategorieID });
			
			//fk_Zustaendigkeiten_MandantID
			config.HasOne(t => t.Mandant).WithMany(b => b.Zustaendigkeiten).HasForeignKey(t => new { t.MandantID });
			
			/////
			// Komplextyp-Konfiguration
			/////
		}
	}
}
