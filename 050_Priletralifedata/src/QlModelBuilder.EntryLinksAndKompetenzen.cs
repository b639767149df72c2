/*
 * Sets up the Entity Framework Core model for one group of entity types and one keyless view, with
 * a protected virtual method per type that takes its EntityTypeBuilder. Each method names the
 * table or view in the schema held by ZallelioSchemaName, then sets the key, column lengths and
 * required flags. Most methods also call the shared ConfigureTechDatenProperty helper and link the
 * type to its parent by foreign key and a navigation collection on the parent. Every table mapping
 * turns off the SQL OUTPUT clause, so EF Core reads back generated values on save without it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.Extensions.DependencyInjection;
using System.Transactions;


using System.Runtime.CompilerServices;






using Raldero.Enums;

namespace Priletra.life.data
{
	public partial class QlModelBuilder
	{
		protected virtual void MapEintraegeVerlaufsErfolgskontrolle(EntityTypeBuilder<EntityClasses.EintraegeVerlaufsErfolgskontrolle> config)
		{
		#pragma warning disable 168

				config.ToTable("EintraegeVerlaufsErfolgskontrolle", ZallelioSchemaName, tb=> { tb.UseSqlOutputClause(false); tb.Property(t => t.ID); });

			// Wertung is the only property set in this method, and no key is declared, so the ID
			// key and any other columns follow EF Core conventions; the table builder callback
			// names ID without adding table-specific settings.
			config.Property(t => t.Wertung);
		#pragma warning restore 168
		}
				
		protected virtual void MapEinträgeGesprächsnotizenPartner(EntityTypeBuilder<EntityClasses.EinträgeGesprächsnotizenPartner> config)
		{
		#pragma warning disable 168

			config.ToTable("EinträgeGesprächsnotizenPartner", ZallelioSchemaName, tb=> {tb.UseSqlOutputClause(false); });

			// Setup the primary key for the EinträgeGesprächsnotizenPartner
			config.HasKey(t => t.Id);

			// ValueGeneratedOnAdd leaves the key to the database on insert, so a new entity holds
			// the default value until SaveChanges fills in the real ID.
			config.Property(t => t.Id).ValueGeneratedOnAdd();

			config.Property(t => t.GesprächsnotizenID);

			config.Property(t => t.Quelle);

			config.Property(t => t.QuelleId);

			// A max length of 200 with IsRequired gives a non-null column that holds at most 200
			// characters.
			config.Property(t => t.Rolle).HasMaxLength(200).IsRequired();
			config.Property(t => t.Eigenschaften);

			// Lehrpläne further down is the only mapping here that passes true as the second
			// argument to this helper.
			config.ConfigureTechDatenProperty(true,  false);

			// Relationship, defined at EinträgeGesprächsnotizenPartner.
			config.HasOne(t => t.Gesprächsnotizen)
				.WithMany(t => t.Gesprächspartner)
				.HasForeignKey(t=> t.GesprächsnotizenID);

		#pragma warning restore 168
		}
				
		protected virtual void MapEinträgeThemen(EntityTypeBuilder<EntityClasses.EinträgeThemen> config)
		{
		#pragma warning disable 168

			config.ToTable("EinträgeThemen", ZallelioSchemaName, tb=> {tb.UseSqlOutputClause(false); });

			// Setup the primary key for the EinträgeThemen
			config.HasKey(t => t.ID);

			config.Property(t => t.ID).ValueGeneratedOnAdd();

			config.Property(t => t.MandantID);

			config.Property(t => t.Thema).HasMaxLength(500).IsRequired();
			config.Property(t => t.Beschreibung);
			// Each Ist flag is mapped to its own column with no default value set here.
			config.Property(t => t.IstAusbildungsdoku);
			config.Property(t => t.IstGesprächsnotizen);
			config.Property(t => t.IstNotizen);
			config.Property(t => t.IstSozPädBetreuung);
			config.Property(t => t.IstVerlausErfolgskontrolle);
			config.Property(t => t.IstTBetreuung);
			config.Property(t => t.IstPBetreuung);

			config.ConfigureTechDatenProperty(true,  false);

			// Relationship, defined at Mandanten.
			config.HasOne(t => t.Mandant)
				.WithMany(t => t.EinträgeThemen)
				.HasForeignKey(t=> t.MandantID);

		#pragma warning restore 168
		}
				
		protected virtual void MapEntryBaseCategoryLinks(EntityTypeBuilder<EntityClasses.EntryBaseCategoryLinks> config)
		{
		#pragma warning disable 168

			config.ToTable("EntryBaseCategoryLinks", ZallelioSchemaName, tb=> {tb.UseSqlOutputClause(false); });

			// Setup the primary key for the EntryBaseCategoryLinks
			config.HasKey(t => t.ID);

			config.Property(t => t.CategoryID);

			config.Property(t => t.EntryBaseID);

			// A link row carries two separate parent keys, EintraegeBaseID and EntryBaseID, and
			// each is wired below to a Categories collection on its own parent type, while
			// CategoryID points to the category's Links.
			config.Property(t => t.EintraegeBaseID);

			// This mapping, unlike the others around it, does not call ConfigureTechDatenProperty.
			config.Property(t => t.ID).ValueGeneratedOnAdd();

			// Setup relationship between EintraegeBase and EntryBaseCategoryLinks
			config.HasOne(t => t.EintraegeBase)
				.WithMany(t => t.Categories)
				.HasForeignKey(t=> t.EintraegeBaseID);

			// Setup relationship between EntryBase and EntryBaseCategoryLinks
			config.HasOne(t => t.EntryBase)
				.WithMany(t => t.Categories)
				.HasForeignKey(t=> t.EntryBaseID);

			// Setup relationship between EntryCategories and EntryBaseCategoryLinks
			config.HasOne(t => t.Category)
				.WithMany(t => t.Links)
				.HasForeignKey(t=> t.CategoryID);

		#pragma warning restore 168
		}
				
		protected virtual void MapEntryCategories(EntityTypeBuilder<EntityClasses.EntryCategories> config)
		{
		#pragma warning disable 168

			config.ToTable("EntryCategories", ZallelioSchemaName, tb=> {tb.UseSqlOutputClause(false); });

			// Setup the primary key for the EntryCategories
			config.HasKey(t => t.ID);

			config.Property(t => t.ID).ValueGeneratedOnAdd();

			config.Property(t => t.MandantID);

			// Bezeichnung must be present and fit in 100 characters, while Farbe is optional and
			// capped at 50.
			config.Property(t => t.Bezeichnung).HasMaxLength(100).IsRequired();
			config.Property(t => t.Farbe).HasMaxLength(50);
			config.Property(t => t.Beschreibung);
			// Each Programm flag gets its own column, and this method sets no rule that ties the
			// flags together.
			config.Property(t => t.ProgrammQualifizierung);
			config.Property(t => t.ProgrammOrganisation);
			config.Property(t => t.ProgrammFinanzen);
			config.Property(t => t.ProgrammWorx);
			config.Property(t => t.ProgrammNote);
			config.Property(t => t.ProgrammAce);
			config.Property(t => t.ProgrammDokumente);
			config.Property(t => t.Nutzung);
			config.Property(t => t.Eigenschaften);

			config.ConfigureTechDatenProperty(true,  false);

			// Relationship, defined at Mandanten.
			config.HasOne(t => t.Mandant)
				.WithMany(t => t.EntryCategories)
				.HasForeignKey(t=> t.MandantID);

		#pragma warning restore 168
		}
				
		protected virtual void MapEntryLinks(EntityTypeBuilder<EntityClasses.EntryLinks> config)
		{
		#pragma warning disable 168

			config.ToTable("EntryLinks", ZallelioSchemaName, tb=> {tb.UseSqlOutputClause(false); });

			// Setup the primary key for the EntryLinks
			config.HasKey(t => t.Id);

			// No HasOne is configured for this type, so the parent and child id and type pairs
			// stay plain columns, and EF Core creates no foreign key or navigation for them.
			config.Property(t => t.Status);
			config.Property(t => t.Bemerkungen);
			config.Property(t => t.ParentEntryType);
			config.Property(t => t.ChildEntryId);
			config.Property(t => t.ChildEntryType);

			config.Property(t => t.Id).ValueGeneratedOnAdd();

			config.Property(t => t.ParentEntryId);

            config.ConfigureTechDatenProperty(true,  false);
		#pragma warning restore 168
		}
				
		protected virtual void MapEntryLinkDataView(EntityTypeBuilder<TypedViewClasses.EntryLinkData> config)
		{
		#pragma warning disable 168

			// A keyless type can be queried, but EF Core does not track changes to it and cannot
			// insert or update it through SaveChanges.
			config.HasNoKey();

			// With ToView, EF Core migrations do not create EntryLinksDataView, so the view has to
			// exist in the database already.
			config.ToView("EntryLinksDataView", ZallelioSchemaName);

		#pragma warning restore 168
		}
				
		protected virtual void MapFeinzieleAufgaben(EntityTypeBuilder<EntityClasses.FeinzieleAufgaben> config)
		{
		#pragma warning disable 168

			config.ToTable("FeinzieleAufgaben", ZallelioSchemaName, tb=> {tb.UseSqlOutputClause(false); });

			// Setup the primary key for the FeinzieleAufgaben
			config.HasKey(t => t.ID);

			config.Property(t => t.ID).ValueGeneratedOnAdd();

			config.Property(t => t.FeinzielID);

			// Aufgabe is required but has no max length, unlike the named text columns in the
			// other mappings.
			config.Property(t => t.Aufgabe).IsRequired();
			config.Property(t => t.Ausfuehrender);
			config.Property(t => t.Status);
			config.Property(t => t.Ergebnis);
			// The Reihenfolge value is stored as given, and nothing here makes it unique within a
			// Feinziel.
			config.Property(t => t.Reihenfolge);

			config.ConfigureTechDatenProperty(true,  false);

			// Relationship, defined at Feinziele.
			config.HasOne(t => t.Feinziel)
				.WithMany(t => t.Aufgaben)
				.HasForeignKey(t=> t.FeinzielID);

		#pragma warning restore 168
		}
				
		protected virtual void MapKompetenzen(EntityTypeBuilder<EntityClasses.Kompetenzen> config)
		{
		#pragma warning disable 168

			config.ToTable("Kompetenzen", ZallelioSchemaName, tb=> {tb.UseSqlOutputClause(false); });

			// Setup the primary key for the Kompetenzen
			config.HasKey(t => t.ID);

			config.Property(t => t.ID).ValueGeneratedOnAdd();

			config.Property(t => t.MandantID);

			// Bezeichnung is required and limited to 200 characters, the same limit as Rolle on
			// the partner table.
			config.Property(t => t.Bezeichnung).HasMaxLength(200).IsRequired();
			config.Property(t => t.Beschreibung);
			config.Property(t => t.Art);
			config.Property(t => t.Reihenfolge);
			config.Property(t => t.EnumID);
			config.Property(t => t.Eigenschaften);

			config.ConfigureTechDatenProperty(true,  false);

			// Relationship, defined at Mandanten.
			config.HasOne(t => t.Mandant)
				.WithMany(t => t.Kompetenzen)
				.HasForeignKey(t=> t.MandantID);

		#pragma warning restore 168
		}
				
		protected virtual void MapLehrpläne(EntityTypeBuilder<EntityClasses.Lehrpläne> config)
		{
		#pragma warning disable 168

			config.ToTable("Lehrpläne", ZallelioSchemaName, tb=> {tb.UseSqlOutputClause(false); });

			// Setup the primary key for the Lehrpläne
			config.HasKey(t => t.ID);

			config.Property(t => t.ID).ValueGeneratedOnAdd();

			config.Property(t => t.MandantID);

			// Kategorie is optional, yet it allows 250 characters, more than the 200 allowed for
			// the required Bezeichnung.
			config.Property(t => t.Kategorie).HasMaxLength(250);
			config.Property(t => t.Bezeichnung).HasMaxLength(200).IsRequired();
			config.Property(t => t.Lernziel);
			config.Property(t => t.Bemerkungen);
			config.Property(t => t.Eigenschaften);

			// The Zeitraum value is mapped by a shared helper that takes the property, the name
			// Zeitraum and a flag set to true.
			config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum", true);

			// This is the only mapping here that passes true as the second argument to the
			// tech-data helper.
			config.ConfigureTechDatenProperty(true,  true);

			// Relationship, defined at Mandanten.
			config.HasOne(t => t.Mandant)
				.WithMany(t => t.Lehrpläne)
				.HasForeignKey(t=> t.MandantID);

		#pragma warning restore 168
		}
	}
}
