/*
 * Maps a group of entity classes onto database tables for EF Core, as part of the partial model
 * builder class. Each method takes one entity's builder and names its table and schema. It then
 * sets the key, registers the scalar and value-type properties, and links the entity to its
 * parents through one-to-many relationships. The first four methods use the schema in
 * ZallelioSchemaName and the last two use QnoteSchemaName. Because each method is protected
 * virtual, a derived builder can replace any single mapping.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data;

public partial class QlModelBuilder
{
	#region Map-Funktionen für die Klassen
	#region ZALLELIO
	protected virtual void MapZielvereinbarungen(EntityTypeBuilder<Zielvereinbarungen> config)
	{
		// Turning off the SQL Server OUTPUT clause makes EF Core read back generated values such
		// as the ID with a different statement form, one that also works on tables with triggers;
		// every table in this file is set up this way.
		config.ToTable("Zielvereinbarungen", schema: ZallelioSchemaName, tb => { tb.UseSqlOutputClause(false); });

		// PK
		config.HasKey(t => t.ID);

		// Properties
		config.Property(t => t.ID).ValueGeneratedOnAdd();
		// Properties listed without further calls keep EF Core's conventions, so each column's
		// name and type follow the property name and its CLR type.
		config.Property(t => t.TeilnahmeverlaufID);
		config.Property(t => t.LuVTyp);
		config.Property(t => t.LuvAnlass);
		config.Property(t => t.LuvEntscheidungsvorschlag);
		config.Property(t => t.LuvEinwilligungTn);
		config.Property(t => t.LuvSettings);
		config.Property(t => t.LuvVorgängerID);
		config.Property(t => t.Eigenschaften);
		config.ComplexPropertyValueType(t => t.Gültigkeitszeitraum, "Gültigkeitszeitraum");
		config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum");

		// Technische Daten
		config.ConfigureTechDatenProperty();

		// Navigation Properties
		config.HasOne(t => t.Teilnahmeverlauf)
			.WithMany(t => t.Zielvereinbarungen)
			.HasForeignKey(t => t.TeilnahmeverlaufID);
	}
	protected virtual void MapZielvereinbarungenAufgaben(EntityTypeBuilder<ZielvereinbarungenAufgaben> config)
	{
		config.ToTable("ZielvereinbarungenAufgaben", schema: ZallelioSchemaName, tb => { tb.UseSqlOutputClause(false); });

		// PK
		config.HasKey(t => t.ID);

		// Properties
		config.Property(t => t.ID).ValueGeneratedOnAdd();
		config.Property(t => t.ZielvereinbarungID);
		config.Property(t => t.Aufgabe);
		config.Property(t => t.Ausfuehrender);
		config.Property(t => t.Status);
		config.Property(t => t.Ergebnis);
		// AlternativeID is mapped only as a plain column: unlike BasiskompetenzID and
		// ZielvereinbarungID, it gets no navigation or foreign key here.
		config.Property(t => t.BasiskompetenzID);
		config.Property(t => t.AlternativeID);
		config.Property(t => t.Reihenfolge);

		// Technische Daten
		config.ConfigureTechDatenProperty();

		// Navigation Properties
		config.HasOne(t => t.Basiskompetenz)
			.WithMany(t => t.ZielvereinbarungenAufgaben)
			.HasForeignKey(t => t.BasiskompetenzID);

		// A task row thus points both to its Basiskompetenz and to its parent agreement, and the
		// parent reaches its tasks through the Aufgaben collection.
		config.HasOne(t => t.Zielvereinbarung)
			.WithMany(t => t.Aufgaben)
			.HasForeignKey(t => t.ZielvereinbarungID);
	}
	protected virtual void MapZielvereinbarungenFoerderbedarf(EntityTypeBuilder<ZielvereinbarungenFoerderbedarf> config)
	{
		config.ToTable("ZielvereinbarungenFoerderbedarf", schema: ZallelioSchemaName, tb => { tb.UseSqlOutputClause(false); });

		// PK
		config.HasKey(t => t.ID);

		// Properties
		config.Property(t => t.ID).ValueGeneratedOnAdd();
		config.Property(t => t.ZielvereinbarungID);
		config.Property(t => t.BasiskompetenzID);
		config.Property(t => t.Inhaltstyp);
		config.Property(t => t.Inhalt);
		// This mapping makes no ConfigureTechDatenProperty call, so the properties that helper
		// adds in the other methods are not part of this table's model.
		config.Property(t => t.AlternativeID);

		// Navigation Properties
		config.HasOne(t => t.Basiskompetenz)
			.WithMany(t => t.ZielvereinbarungenFoerderbedarf)
			.HasForeignKey(t => t.BasiskompetenzID);

		config.HasOne(t => t.Zielvereinbarung)
			.WithMany(t => t.Foerderbedarfe)
			.HasForeignKey(t => t.ZielvereinbarungID);
	}
	protected virtual void MapZielvereinbarungenInhalte(EntityTypeBuilder<ZielvereinbarungenInhalte> config)
	{
		config.ToTable("ZielvereinbarungenInhalte", schema: ZallelioSchemaName, tb => { tb.UseSqlOutputClause(false); });

		// PK
		config.HasKey(t => t.ID);

		// Properties
		config.Property(t => t.ID).ValueGeneratedOnAdd();
		config.Property(t => t.ZielvereinbarungID);
		config.Property(t => t.Art);
		config.Property(t => t.Wert);

		// Technische Daten
		config.ConfigureTechDatenProperty();

		// Navigation Properties
		config.HasOne(t => t.Zielvereinbarung)
			.WithMany(t => t.Inhalte)
			.HasForeignKey(t => t.ZielvereinbarungID);
	}
	#endregion

	#region QNOTE
	protected virtual void MapBerichtshefte(EntityTypeBuilder<Berichtshefte> config)
	{
		config.ToTable("Berichtshefte", schema: QnoteSchemaName, tb => { tb.UseSqlOutputClause(false); });

		// PK
		config.HasKey(t => t.ID);

		// Properties
		config.Property(t => t.ID).ValueGeneratedOnAdd();
		config.Property(t => t.TeilnahmeverlaufID);
		config.Property(t => t.MitarbeiterID);
		config.Property(t => t.LehrplanID);
		config.Property(t => t.AusbildungID);
		config.Property(t => t.IstAktiv);
		// The column is limited to 500 characters and may not be null; EF Core does not check
		// either rule before saving, so an overlong or null Bezeichnung fails at the database.
		config.Property(t => t.Bezeichnung).HasMaxLength(500).IsRequired();
		config.Property(t => t.Willkommenstext);
		config.Property(t => t.Intervall);
		config.Property(t => t.IstKennwortänderungErlaubt);
		config.Property(t => t.IstEinträgeÄnderungErlaubt);
		config.Property(t => t.IstEMailÄnderungErlaubt);
		config.Property(t => t.IstNachrichtErlaubt);
		config.Property(t => t.IstIndividuellerLehrplan);
		config.Property(t => t.Eigenschaften);
		config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum");

		// Technische Daten
		config.ConfigureTechDatenProperty();

		// Navigation Properties
		config.HasOne(t => t.Mitarbeiter)
			.WithMany(t => t.Berichtshefte)
			.HasForeignKey(t => t.MitarbeiterID);

		// Berichtshefte has four parent relationships, each with its own foreign key property, and
		// every parent exposes a collection named Berichtshefte as the inverse side.
		config.HasOne(t => t.Teilnahmeverlauf)
			.WithMany(t => t.Berichtshefte)
			.HasForeignKey(t => t.TeilnahmeverlaufID);

		config.HasOne(t => t.Ausbildung)
			.WithMany(t => t.Berichtshefte)
			.HasForeignKey(t => t.AusbildungID);

		config.HasOne(t => t.Lehrplan)
			.WithMany(t => t.Berichtshefte)
			.HasForeignKey(t => t.LehrplanID);
	}
	protected virtual void MapBerichtshefteEinträge(EntityTypeBuilder<BerichtshefteEinträge> config)
	{
		config.ToTable("BerichtshefteEinträge", schema: QnoteSchemaName, tb => { tb.UseSqlOutputClause(false); });

		// PK
		config.HasKey(t => t.ID);

		// Properties
		config.Property(t => t.ID).ValueGeneratedOnAdd();
		// Each entry belongs to one Berichtsheft through this key, and the parent reaches its
		// entries through Einträge.
		config.Property(t => t.BerichtsheftID);
		config.Property(t => t.Anwesenheitstyp);
		config.Property(t => t.Eigenschaften);
		config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum");

		// Technische Daten
		config.ConfigureTechDatenProperty();

		// Navigation Properties
		config.HasOne(t => t.Berichtsheft)
			.WithMany(t => t.Einträge)
			.HasForeignKey(t => t.BerichtsheftID);
	}
	#endregion
	#endregion
}
