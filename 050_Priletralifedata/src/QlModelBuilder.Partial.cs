/*
 * Configures the Entity Framework Core model for a report entity and a group of occupational-data
 * entities, with one protected virtual method per entity type. Each method gets that entity's
 * EntityTypeBuilder and sets its table in ZallelioSchemaName and its key. It then adds column
 * limits, value-type complex properties and the shared technical-data setup, and last the
 * relationships to other entities. Berufsdaten is keyed by TeilnehmerID, and the four child tables
 * (Ausbildungen, Praktika, Qualifikationen, Werdegang) point to it through
 * BerufsdatenTeilnehmerID. Because the methods are virtual, a derived builder can replace the
 * mapping of a single entity.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Priletra.life.data.EntityClasses;


using Priletra.life.data.ValueTypeClasses;

using System.ComponentModel.DataAnnotations.Schema;

namespace Priletra.life.data
{
    public partial class QlModelBuilder
    {
        protected virtual void MapBerichte(EntityTypeBuilder<Berichte> config)

        {

            // Turning off the SQL OUTPUT clause makes EF Core read back generated values without
            // it. SQL Server refuses an OUTPUT clause on some tables, for example ones with
            // triggers. Every table in this file is mapped the same way.
            config.ToTable("Berichte", ZallelioSchemaName, tb => tb.UseSqlOutputClause(false));

            config.HasKey(t => new { t.ID });

            // The database assigns the ID on insert, so a new Berichte should keep the default ID
            // until SaveChanges fills it in.
            config.Property(t => t.ID)

                .ValueGeneratedOnAdd();

            config.Property(t => t.Status);

            // The column is NOT NULL with a length limit of 200. Properties listed with no options
            // keep EF Core's conventions for type and nullability.
            config.Property(t => t.Bezeichnung).IsRequired().HasMaxLength(200);

            config.Property(t => t.Bemerkungen);

            config.Property(t => t.Datum);

            config.Property(t => t.TeilnahmeverlaufID);

            config.Property(t => t.Art);

            config.Property(t => t.RmArt);

            config.Property(t => t.RmBegruendung);

            config.Property(t => t.DokumentID);

            config.Property(t => t.EreignisID);

            config.Property(t => t.RmEreignisID);

            config.Property(t => t.Tags);

            config.Property(t => t.Sendesperre);

            config.Property(t => t.Eigenschaften);

            // The second argument repeats the property's own name. The other mapping methods here
            // follow the same pattern.
            config.ComplexPropertyValueType(t => t.Gültigkeitszeitraum, "Gültigkeitszeitraum");

            // Each mapping method in this file calls this with true after its own properties, so
            // every table gets the same technical-data setup.
            config.ConfigureTechDatenProperty(true);

            // Relationships

            config.HasOne(t => t.Dokument).WithMany(t => t.Berichte).HasForeignKey(t => t.DokumentID);
            // Naming the inverse collection in WithMany makes EF Core join both navigations into
            // one relationship instead of building a second, unpaired one.
            config.HasOne(t => t.Teilnahmeverlauf).WithMany(t => t.Berichte).HasForeignKey(t => t.TeilnahmeverlaufID);


        }

        protected virtual void MapBerufsdaten(EntityTypeBuilder<Berufsdaten> config)

        {

            config.ToTable("Berufsdaten", ZallelioSchemaName, tb => tb.UseSqlOutputClause(false));

            // TeilnehmerID is both the key and the foreign key to Person, so this is a one-to-one
            // shared-key mapping. It has no ValueGeneratedOnAdd: the value must come from the
            // related Person.
            config.HasKey(t => new { t.TeilnehmerID });

            config.Property(t => t.TeilnehmerID);

            config.ComplexPropertyValueType(t => t.AktTätigkeit, "AktTätigkeit");

            config.ConfigureTechDatenProperty(true);

            // Relationships

            config.HasOne(t => t.Person).WithOne(t => t.Berufsdaten).HasForeignKey<Berufsdaten>(t => t.TeilnehmerID);


        }

        protected virtual void MapBerufsdatenAusbildungen(EntityTypeBuilder<BerufsdatenAusbildungen> config)

        {

            config.ToTable("BerufsdatenAusbildungen", ZallelioSchemaName, tb => tb.UseSqlOutputClause(false));

            config.HasKey(t => new { t.ID });

            config.Property(t => t.ID)

                .ValueGeneratedOnAdd();

            config.Property(t => t.IstAktuell);

            config.Property(t => t.Status);

            config.ComplexPropertyValueType(t => t.KooperationBetriebEreignis, "KooperationBetriebEreignis");

            config.Property(t => t.Ausbildungsberuf).IsRequired().HasMaxLength(256);

            config.Property(t => t.DKZ).HasMaxLength(20);

            config.Property(t => t.AusbildungsbetriebID);

            config.Property(t => t.AnsprechpartnerBetriebID);

            config.Property(t => t.EintragungInstitut).HasMaxLength(100);

            config.Property(t => t.EintragungNr).HasMaxLength(50);

            config.Property(t => t.Abschluss).HasMaxLength(200);

            config.Property(t => t.Bemerkungen);

            config.Property(t => t.BerufsdatenTeilnehmerID);

            config.Property(t => t.AkademischerAbschlussID);

            config.ComplexPropertyValueType(t => t.WechselAusbildungsformEreignis, "WechselAusbildungsformEreignis");

            config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum");

            config.Property(t => t.Ausbildungsform);

            config.Property(t => t.TeilnahmeverlaufID);

            config.ConfigureTechDatenProperty(true);

            // Relationships

            config.HasOne(t => t.Ausbildungsbetrieb).WithMany(t => t.BerufsdatenAusbildungen).HasForeignKey(t => t.AusbildungsbetriebID);
            // The principal type keeps a separate collection for each dependent, here
            // BerufsdatenAusbildungen. Werdegang uses its own BerufsdatenWerdegang collection on
            // the same principal.
            config.HasOne(t => t.AnsprechpartnerBetrieb).WithMany(t => t.BerufsdatenAusbildungen).HasForeignKey(t => t.AnsprechpartnerBetriebID);
            // Deleting an AkademischerAbschluss also deletes the Ausbildungen rows linked to it.
            // The other relationships keep EF Core's default, which depends on whether the foreign
            // key is nullable.
            config.HasOne(t => t.AkademischerAbschluss).WithMany(t => t.BerufsdatenAusbildungen).HasForeignKey(t => t.AkademischerAbschlussID).OnDelete(DeleteBehavior.Cascade);
            config.HasOne(t => t.Teilnahmeverlauf).WithMany(t => t.BerufsdatenAusbildungen).HasForeignKey(t => t.TeilnahmeverlaufID);
            // BerufsdatenTeilnehmerID refers to Berufsdaten's single key, TeilnehmerID. So every
            // Ausbildung belongs, through Berufsdaten, to one participant's occupational data.
            config.HasOne(t => t.Berufsdaten).WithMany(t => t.Ausbildungen).HasForeignKey(t => t.BerufsdatenTeilnehmerID);

        }

        protected virtual void MapBerufsdatenPraktika(EntityTypeBuilder<BerufsdatenPraktika> config)

        {

            // Praktika and Qualifikationen are mapped the same way: a generated ID, a required
            // name of at most 200 characters, a Zeitraum and a link to Berufsdaten.
            config.ToTable("BerufsdatenPraktika", ZallelioSchemaName, tb => tb.UseSqlOutputClause(false));

            config.HasKey(t => new { t.ID });

            config.Property(t => t.ID)

                .ValueGeneratedOnAdd();

            config.Property(t => t.Bezeichnung).IsRequired().HasMaxLength(200);

            config.Property(t => t.BerufsdatenTeilnehmerID);

            config.Property(t => t.Bemerkungen);

            config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum");

            config.ConfigureTechDatenProperty(true);

            // Relationships

            config.HasOne(t => t.Berufsdaten).WithMany(t => t.Praktika).HasForeignKey(t => t.BerufsdatenTeilnehmerID);


        }

        protected virtual void MapBerufsdatenQualifikationen(EntityTypeBuilder<BerufsdatenQualifikationen> config)

        {

            config.ToTable("BerufsdatenQualifikationen", ZallelioSchemaName, tb => tb.UseSqlOutputClause(false));

            config.HasKey(t => new { t.ID });

            config.Property(t => t.ID)

                .ValueGeneratedOnAdd();

            config.Property(t => t.Bezeichnung).IsRequired().HasMaxLength(200);

            config.Property(t => t.BerufsdatenTeilnehmerID);

            config.Property(t => t.Bemerkungen);

            config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum");

            config.ConfigureTechDatenProperty(true);

            // Relationships

            config.HasOne(t => t.Berufsdaten).WithMany(t => t.Qualifikationen).HasForeignKey(t => t.BerufsdatenTeilnehmerID);


        }

        protected virtual void MapBerufsdatenWerdegang(EntityTypeBuilder<BerufsdatenWerdegang> config)

        {

            config.ToTable("BerufsdatenWerdegang", ZallelioSchemaName, tb => tb.UseSqlOutputClause(false));

            config.HasKey(t => new { t.ID });

            config.Property(t => t.ID)

                .ValueGeneratedOnAdd();

            config.Property(t => t.BetriebID);

            config.Property(t => t.Tätigkeit).IsRequired().HasMaxLength(200);

            config.Property(t => t.AnsprechpartnerBetriebID);

            config.Property(t => t.BerufsdatenTeilnehmerID);

            config.Property(t => t.Bemerkungen);

            config.Property(t => t.Tätigkeitsart);

            config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum");

            config.ConfigureTechDatenProperty(true);

            // Relationships

            config.HasOne(t => t.Betrieb).WithMany(t => t.BerufsdatenWerdegang).HasForeignKey(t => t.BetriebID);
            config.HasOne(t => t.AnsprechpartnerBetrieb).WithMany(t => t.BerufsdatenWerdegang).HasForeignKey(t => t.AnsprechpartnerBetriebID);
            // Werdegang links to Betrieb, AnsprechpartnerBetrieb and Berufsdaten. The last one
            // adds Werdegang entries to the Berufsdaten.Werdegang collection.
            config.HasOne(t => t.Berufsdaten).WithMany(t => t.Werdegang).HasForeignKey(t => t.BerufsdatenTeilnehmerID);

        }

    }
}
