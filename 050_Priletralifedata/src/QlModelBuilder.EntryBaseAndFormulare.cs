/*
 * Configures the Entity Framework Core mapping for six entity types: Beurteilungen, EintraegeBase,
 * EntryBase, Feinziele, Formulare and Formularvorlagen. Each protected virtual method receives
 * that entity's EntityTypeBuilder and maps it to a table in ZallelioSchemaName with the SQL OUTPUT
 * clause turned off. It then registers scalar columns with length and required limits, applies
 * shared helpers for complex values and technical data, and links foreign keys to many-to-one
 * navigations. The methods do not call one another, and a subclass can override any single one to
 * change one entity's mapping.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Priletra.life.data.EntityClasses;
using static Priletra.life.data.QlModelBuilderExtensions;

namespace Priletra.life.data
{
    public partial class QlModelBuilder
    {
        /// <summary>
        /// Turning off the OUTPUT clause lets the SQL Server provider save into tables that have
        /// triggers; database-generated values are then read back by a separate step. ID is a
        /// single-column key filled by the database on insert, so a new entity's ID is known only
        /// after SaveChanges. The anonymous-type form with one member gives the same key as
        /// HasKey(t =&gt; t.ID).
        /// </summary>
        protected virtual void MapBeurteilungen(EntityTypeBuilder<Beurteilungen> config)
        {
            // #####################################################################################
            config.ToTable("Beurteilungen", ZallelioSchemaName, tb => tb.UseSqlOutputClause(false));
            // #####################################################################################

            config
                .HasKey(t => new
                {
                    t.ID,
                });


            // #####################################################################################
            // Primitive Properties       
            config
                .Property(t => t.ID)
                .ValueGeneratedOnAdd();

            // A bare Property call only registers the column. Nullability comes from the CLR type,
            // so the relationships below are optional exactly when their key properties are
            // nullable.
            config
                .Property(t => t.ZielvereinbarungID);

            config
                .Property(t => t.DokumentID);

            config
                .Property(t => t.EreignisEreignisID);

            config
                .Property(t => t.AntwortEreignisEreignisID);

            config
                .Property(t => t.Zustimmung);

            config
                .Property(t => t.DatumVorgängerLuV);

            config
                .Property(t => t.Ausgehändigt);

            config
                .Property(t => t.AusgehändigtAm);

            config
                .Property(t => t.Anlass);

            // The limit makes a bounded column such as nvarchar(200) instead of nvarchar(max). A
            // longer value fails at save time rather than being cut off.
            config
               .Property(t => t.SonstigerAnlass)
                .HasMaxLength(200);

            // Same rule as above with a 500-character bound.
            config
               .Property(t => t.Entscheidungsvorschlag)
                .HasMaxLength(500);

            config
                .Property(t => t.Status);

            config
                .Property(t => t.Versandart);

            config
                .Property(t => t.Eigenschaften);

            // The shared complex-value helper is called with the property name as its string
            // argument. The same pattern is used for Zeitraum, Referenzzeitraum and
            // Gültigkeitszeitraum further down.
            config.ComplexPropertyValueType(t => t.Gültigkeit, "Gültigkeit");

            // Beurteilungen, Formulare and Formularvorlagen pass (true, false) here, while
            // EintraegeBase and EntryBase pass (true, true). Feinziele does not call this helper
            // at all.
            config.ConfigureTechDatenProperty(true, false);

            // #####################################################################################
            // Relationships
            // #####################################################################################

            config.HasOne(t => t.AntwortEreignis).WithMany(t => t.BeurteilungenAntwort)
                .HasForeignKey(t => t.AntwortEreignisEreignisID);


            // AntwortEreignis and Ereignis each name their own inverse collection, so EF Core
            // builds two separate relationships, one per foreign key column, instead of merging
            // them.
            config.HasOne(t => t.Ereignis).WithMany(t => t.Beurteilung)
                .HasForeignKey(t => t.EreignisEreignisID);


            config.HasOne(t => t.Dokument).WithMany(t => t.Beurteilung)
                .HasForeignKey(t => t.DokumentID);


            // No OnDelete is set, so EF Core's default applies. Deletion cascades when the foreign
            // key is non-nullable; for a nullable key, only tracked dependents get their key set
            // to null.
            config.HasOne(t => t.Zielvereinbarung).WithMany(t => t.Beurteilungen)
                .HasForeignKey(t => t.ZielvereinbarungID);
        }

        /// <summary>
        /// Follows the same table, key and OUTPUT-clause pattern as Beurteilungen. It adds a
        /// required Eintrag column and two relationships, one through TeilnahmeverlaufID and one
        /// through ParentEntryID.
        /// </summary>
        protected virtual void MapEintraegeBase(EntityTypeBuilder<EintraegeBase> config)
        {
            // #####################################################################################
            config.ToTable("EintraegeBase", ZallelioSchemaName, tb => tb.UseSqlOutputClause(false));
            // #####################################################################################
            config
                .HasKey(t => new
                {
                    t.ID,
                });


            // #####################################################################################
            // Primitive Properties       
            config
                .Property(t => t.Datum);

            config
                .Property(t => t.ID)
                .ValueGeneratedOnAdd();

            config
                .Property(t => t.Thema)
                .HasMaxLength(500);

            // IsRequired makes the column NOT NULL, so saving an entity whose Eintrag is null is
            // rejected by the database.
            config
                .Property(t => t.Eintrag)
                .IsRequired();

            config
                .Property(t => t.TeilnahmeverlaufID);

            config
                .Property(t => t.Sichtbarkeit);

            config
                .Property(t => t.Aufwand);

            config
                .Property(t => t.LeistungID);

            // Foreign key for the ParentEntry relationship at the end of this method.
            config.Property(t => t.ParentEntryID);

            config.Property(t => t.AufwandEinheit);

            config
               .Property(t => t.Eigenschaften);

            // Unlike the other complex-value calls in this class, Handlungsbedarf passes a third
            // argument, true. EntryBase does the same.
            config.ComplexPropertyValueType(t => t.Handlungsbedarf, "Handlungsbedarf", true);

            // Second argument is true here and in EntryBase, but false for Beurteilungen,
            // Formulare and Formularvorlagen.
            config.ConfigureTechDatenProperty(true, true);

            // #####################################################################################
            // Relationships
            // #####################################################################################
            config.HasOne(t => t.Teilnahmeverlauf).WithMany(t => t.Eintraege)
                .HasForeignKey(t => t.TeilnahmeverlaufID);

            // An entry pointing at a parent through ParentEntryID appears in that parent's
            // Dokumentationseinträge collection.
            config.HasOne(t => t.ParentEntry).WithMany(t => t.Dokumentationseinträge)
                .HasForeignKey(t => t.ParentEntryID);
        }

        /// <summary>
        /// Mirrors EintraegeBase for Sichtbarkeit, Eigenschaften, Handlungsbedarf and the
        /// technical-data helper, but declares no relationships.
        /// </summary>
        protected virtual void MapEntryBase(EntityTypeBuilder<EntryBase> config)
        {
            // #####################################################################################
            config.ToTable("EntryBase", ZallelioSchemaName, tb => tb.UseSqlOutputClause(false));
            // #####################################################################################
            // #####################################################################################
            config
                .HasKey(t => new
                {
                    t.ID,
                });


            // #####################################################################################
            // Primitive Properties       
            config
                .Property(t => t.ID)
                .ValueGeneratedOnAdd();

            config
               .Property(t => t.Eigenschaften);

            config
                .Property(t => t.Sichtbarkeit);

            config
                .Property(t => t.Name)
                .HasMaxLength(500);

            // No range, precision or check constraint is configured, so any value of the
            // property's type is stored as given.
            config
                .Property(t => t.ErledigungProzent);

            config.ComplexPropertyValueType(t => t.Handlungsbedarf, "Handlungsbedarf", true);

            config.ConfigureTechDatenProperty(true, true);
        }

        /// <summary>
        /// Unlike the other methods, this one declares no key, does not mark ID as generated on
        /// add, and does not call the technical-data helper. The table lambda uses block form so
        /// table-specific settings sit beside the OUTPUT-clause switch.
        /// </summary>
        protected virtual void MapFeinziele(EntityTypeBuilder<Feinziele> config)
        {
            // #####################################################################################
            config.ToTable("Feinziele", ZallelioSchemaName, tb =>
            {
                tb.UseSqlOutputClause(false);
                tb.Property(t => t.ID);

            });
            // #####################################################################################


            // #####################################################################################
            // Primitive Properties       
            config
                .Property(t => t.KompetenzID);

            config
                .Property(t => t.TeilnahmeverlaufID);


            // NOT NULL column; a Feinziele without a Ziel cannot be saved.
            config
                .Property(t => t.Ziel)
                .IsRequired();

            config
                .Property(t => t.Kontrolle);

            config
                .Property(t => t.Ergebnis);

            config
                .Property(t => t.Status);

            config
                .Property(t => t.StatusGrund);

            config
                .Property(t => t.Bemerkungen);

            // Only complex value mapped for Feinziele; unlike the other entities here, no
            // technical-data columns are added.
            config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum");


            // #####################################################################################
            // Relationships
            // #####################################################################################
            config.HasOne(t => t.Teilnahmeverlauf).WithMany(t => t.Feinziele)
                .HasForeignKey(t => t.TeilnahmeverlaufID);

            // Kompetenz and Teilnahmeverlauf each expose their own Feinziele collection, so one
            // Feinziele row can belong to both at once.
            config.HasOne(t => t.Kompetenz).WithMany(t => t.Feinziele)
                .HasForeignKey(t => t.KompetenzID);
        }

        /// <summary>
        /// Formulare is the dependent side of five relationships. It references Ereignis, Auftrag,
        /// Person, Teilnahmeverlauf and Formularvorlage through matching ID columns.
        /// </summary>
        protected virtual void MapFormulare(EntityTypeBuilder<Formulare> config)
        {
            // #####################################################################################

            config.ToTable("Formulare", ZallelioSchemaName, tb => tb.UseSqlOutputClause(false));


            // #####################################################################################
            config
                .HasKey(t => new
                {
                    t.ID,
                });



            // #####################################################################################
            // Primitive Properties       
            config
                .Property(t => t.ID)
                .ValueGeneratedOnAdd();

            // PersonID, TeilnahmeverlaufID, FormularvorlageID, AuftragID and EreignisID are the
            // foreign keys wired below. DokumentID gets no relationship in this method, so it
            // stays a plain column.
            config
                .Property(t => t.PersonID);

            config
                .Property(t => t.TeilnahmeverlaufID);

            config
                .Property(t => t.FormularvorlageID);

            config
                .Property(t => t.DokumentID);

            config
                .Property(t => t.Bemerkungen);

            config
                .Property(t => t.Status);

            config
                .Property(t => t.AuftragID);

            // Bezeichnung here is capped at 255 characters, while Formularvorlagen caps its
            // Bezeichnung at 200.
            config
               .Property(t => t.Bezeichnung)
                .HasMaxLength(255);

            config
               .Property(t => t.Eigenschaften);

            config
               .Property(t => t.EreignisID);

            // Same complex-value helper and string argument pattern as Gültigkeit in
            // Beurteilungen.
            config.ComplexPropertyValueType(t => t.Referenzzeitraum, "Referenzzeitraum");

            config.ConfigureTechDatenProperty(true, false);

            // #####################################################################################
            // Relationships
            // #####################################################################################
            config.HasOne(t => t.Ereignis).WithMany(t => t.Formulare)
               .HasForeignKey(t => t.EreignisID);

            // Each target type exposes a Formulare collection, so a form is reachable from any of
            // its five parents.
            config.HasOne(t => t.Auftrag).WithMany(t => t.Formulare)
                .HasForeignKey(t => t.AuftragID);
            config.HasOne(t => t.Person).WithMany(t => t.Formulare)
                .HasForeignKey(t => t.PersonID);
            config.HasOne(t => t.Teilnahmeverlauf).WithMany(t => t.Formulare)
                .HasForeignKey(t => t.TeilnahmeverlaufID);
            config.HasOne(t => t.Formularvorlage).WithMany(t => t.Formulare)
                .HasForeignKey(t => t.FormularvorlageID);
        }

        /// <summary>
        /// Formularvorlagen has one relationship, to Mandant. It is declared after the
        /// technical-data helper rather than under a separate relationships section.
        /// </summary>
        protected virtual void MapFormularvorlagen(EntityTypeBuilder<Formularvorlagen> config)
        {
            // #####################################################################################
            config.ToTable("Formularvorlagen", ZallelioSchemaName, tb => tb.UseSqlOutputClause(false));
            // #####################################################################################
            config
                .HasKey(t => new
                {
                    t.ID,
                });


            // #####################################################################################
            // Primitive Properties       
            config
                .Property(t => t.ID)
                .ValueGeneratedOnAdd();

            config
                .Property(t => t.MandantID);

            // Both bounded and NOT NULL: a template needs a Bezeichnung of at most 200 characters
            // to be saved.
            config
               .Property(t => t.Bezeichnung)
                .HasMaxLength(200)
                .IsRequired();

            config
                .Property(t => t.Beschreibung);

            // Kept as text up to 50 characters, so versions are stored and compared as strings.
            config
               .Property(t => t.Versionsnummer)
                .HasMaxLength(50);

            config
                .Property(t => t.IstIntern);

            // As in Formulare, DokumentID has no relationship configured in this method.
            config
                .Property(t => t.DokumentID);

            config
                .Property(t => t.Modus);

            config
                .Property(t => t.Hilfelink);

            config
               .Property(t => t.Eigenschaften);

            config.ComplexPropertyValueType(t => t.Gültigkeitszeitraum, "Gültigkeitszeitraum");

            config.ConfigureTechDatenProperty(true, false);

            // Links each template to one Mandant, whose Formularvorlagen collection lists that
            // Mandant's templates.
            config.HasOne(t => t.Mandant).WithMany(t => t.Formularvorlagen)
                .HasForeignKey(t => t.MandantID);
        }

    }

}
