/*
 * Maps three entity types to tables for Entity Framework Core. Two result tables are keyed by a
 * database-generated ID, and one goal table is keyed by its Teilnahmeverlauf reference. Each
 * protected virtual method gets an EntityTypeBuilder and binds the entity to a table in the schema
 * named by ZallelioSchemaName. It then registers columns and length limits, calls
 * ConfigureTechDatenProperty with false, and declares the relationships to the lookup, Kontakt and
 * Teilnahmeverlauf entities. Apart from that schema name, the methods share no state.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;


using Priletra.life.data.EntityClasses;

namespace Priletra.life.data
{
    public partial class QlModelBuilder
    {

        /// <summary>
        /// Because the method is virtual, a subclass override replaces the whole mapping for
        /// Massnahmeergebnisse, including its key and relationships.
        /// </summary>
        protected virtual void MapMassnahmeergebnisse(EntityTypeBuilder<Massnahmeergebnisse> config)
        {
            // Turning off the OUTPUT clause makes EF Core read back the generated ID another way
            // after an insert or update. SQL Server rejects a plain OUTPUT clause on tables that
            // have triggers.
            config.ToTable("Massnahmeergebnisse", ZallelioSchemaName, tb => tb.UseSqlOutputClause(false));

            config.HasKey(t => t.ID);
            // These bare Property calls add nothing beyond EF's conventions. The column name, type
            // and nullability come from the property declarations themselves.
            config.Property(t => t.TeilnahmeverlaufID);
            config.Property(t => t.MassnahmzielErreicht);
            config.Property(t => t.Vermittlungsart);
            config.Property(t => t.VermittlungBegruendung);
            config.Property(t => t.VermittlungDatum);
            config.Property(t => t.VermittlungBetriebID);
            config.Property(t => t.AussagenVermittlungsfaehigkeit);
            config.Property(t => t.AussagenVerbleib);
            // On SQL Server a string limited this way becomes nvarchar(255) instead of
            // nvarchar(max). A longer value then fails when the database saves it.
            config.Property(t => t.Taetigkeit).HasMaxLength(255);
            config.Property(t => t.VermittlungWirksamAb);
            config.Property(t => t.VerbleibsgrundID);
            config.Property(t => t.BeendigungsgrundID);
            config.Property(t => t.PostVermittlungsstatus);
            config.Property(t => t.PostVermittlungBemerkung);
            config.Property(t => t.ZielNichtErreichtGrund);
            config.Property(t => t.Kurzbeurteilung);

            config.Property(t => t.EsfArbeitssuchend);
            config.Property(t => t.EsfBildung);
            config.Property(t => t.EsfQualifizierung);
            config.Property(t => t.EsfArbeit);
            config.Property(t => t.RvEW).HasMaxLength(2);
            config.Property(t => t.VermittlungAusbildungsform);
            config.Property(t => t.VermittlungArbeitszeitform);
            config.Property(t => t.VermittlungAuftragstyp).HasMaxLength(255);

            // The key is generated by the database on insert, so EF sends no ID value. Where this
            // call sits among the property calls does not matter, because the builder only
            // accumulates configuration.
            config.Property(t => t.ID).ValueGeneratedOnAdd();

            config.Property(t => t.TeilnahmeverlaufAbschnittID);
            config.Property(t => t.WeiteresVorgehen);
            config.Property(t => t.VerbleibsgrundText).HasMaxLength(255);
            config.Property(t => t.BeendigungsgrundText).HasMaxLength(255);
            config.Property(t => t.Bool1);
            config.Property(t => t.Bool2);
            config.Property(t => t.Bool3);
            config.Property(t => t.String1);
            config.Property(t => t.String2);
            config.Property(t => t.String3);
            config.Property(t => t.Ergebnis);
            config.Property(t => t.Eigenschaften);
            config.ConfigureTechDatenProperty(false);
            
            // Each HasOne/WithMany pair sets up a one-to-many relationship and names the
            // collection on the principal side. Both navigations therefore map to the same foreign
            // key instead of two separate ones.
            config.HasOne(t => t.Beendigungsgrund).WithMany(t => t.Massnahmeergebnisse).HasForeignKey(t => t.BeendigungsgrundID);
            config.HasOne(t => t.Verbleibsgrund).WithMany(t => t.Massnahmeergebnisse).HasForeignKey(t => t.VerbleibsgrundID);
            // The foreign key must be given explicitly here. EF's naming conventions would not
            // link VermittlungBetriebID to the Kontakt navigation and would add a shadow KontaktID
            // column instead.
            config.HasOne(t => t.Kontakt).WithMany(t => t.Massnahmeergebnisse).HasForeignKey(t => t.VermittlungBetriebID);
            config.HasOne(t => t.Teilnahmeverlauf).WithMany(t => t.Massnahmeergebnisse).HasForeignKey(t => t.TeilnahmeverlaufID);

            config.HasOne(t => t.TeilnahmeverlaufAbschnitt).WithMany(t => t.Massnahmeergebnisse).HasForeignKey(t => t.TeilnahmeverlaufAbschnittID);
        }

        protected virtual void MapMaßnahmeergebnisseWeitereEntwicklung(EntityTypeBuilder<MaßnahmeergebnisseWeitereEntwicklung> config)
        {
            // This table uses the same OUTPUT-clause setting as Massnahmeergebnisse, so its
            // generated ID is also read back without OUTPUT.
            config.ToTable("MaßnahmeergebnisseWeitereEntwicklung", ZallelioSchemaName, tb => tb.UseSqlOutputClause(false));

            config.HasKey(t => t.ID);

            config.Property(t => t.ID).ValueGeneratedOnAdd();

            config.Property(t => t.PostVermittlungsstatus);
            config.Property(t => t.PostVermittlungBemerkung);
            config.Property(t => t.GültigAb);

            // The property keeps its name in code while reading and writing the
            // MassnahmeergebnisTeilnahmeverlaufID column. The Teilnahmeverlauf relationship below
            // therefore joins on that column.
            config.Property(t => t.TeilnahmeverlaufID)
                      .HasColumnName("MassnahmeergebnisTeilnahmeverlaufID");

            config.Property(t => t.MassnahmzielErreicht);
            config.Property(t => t.Vermittlungsart);
            config.Property(t => t.VermittlungBegruendung);
            config.Property(t => t.VermittlungDatum);
            config.Property(t => t.KontaktID);
            config.Property(t => t.VermittlungWirksamAb);
            config.Property(t => t.AussagenVermittlungsfaehigkeit);
            config.Property(t => t.AussagenVerbleib);
            config.Property(t => t.Taetigkeit);
            config.Property(t => t.VerbleibsgrundID);
            config.Property(t => t.BeendigungsgrundID);

            config.Property(t => t.VermittlungAusbildungsform);
            config.Property(t => t.VermittlungArbeitszeitform);
            config.Property(t => t.VermittlungAuftragstyp)
                      .HasMaxLength(255);
            config.Property(t => t.BeendigungsgrundText)
                      .HasMaxLength(255);
            config.Property(t => t.VerbleibsgrundText)
                      .HasMaxLength(255);
            config.Property(t => t.Bool1);
            config.Property(t => t.Bool2);
            config.Property(t => t.Bool3);
            config.Property(t => t.String1);
            config.Property(t => t.String2);
            config.Property(t => t.String3);
            config.Property(t => t.Eigenschaften);
            config.ConfigureTechDatenProperty(false);
            
            config.HasOne(t => t.Beendigungsgrund)
                      .WithMany(t => t.MaßnahmeergebnisseWeitereEntwicklung)
                      .HasForeignKey(t => t.BeendigungsgrundID);
            config.HasOne(t => t.Verbleibsgrund)
                      .WithMany(t => t.MaßnahmeergebnisseWeitereEntwicklung)
                      .HasForeignKey(t => t.VerbleibsgrundID);
            // Here the Kontakt foreign key is named KontaktID, unlike the VermittlungBetriebID
            // used for the same navigation in Massnahmeergebnisse.
            config.HasOne(t => t.Kontakt)
                      .WithMany(t => t.MaßnahmeergebnisseWeitereEntwicklung)
                      .HasForeignKey(t => t.KontaktID);
            config.HasOne(t => t.Teilnahmeverlauf)
                      .WithMany(t => t.MaßnahmeergebnisseWeitereEntwicklung)
                      .HasForeignKey(t => t.TeilnahmeverlaufID);
        }

        protected virtual void MapMassnahmeziele(EntityTypeBuilder<Massnahmeziele> config)
        {
            config.ToTable("Massnahmeziele", ZallelioSchemaName, tb => tb.UseSqlOutputClause(false));

            // The primary key is the Teilnahmeverlauf reference itself, so each Teilnahmeverlauf
            // can have at most one Massnahmeziele row. The key is not generated by the database.
            config.HasKey(t => t.TeilnahmeverlaufID);

            config.Property(t => t.TeilnahmeverlaufID);
            config.Property(t => t.Ziel)
                      .HasMaxLength(255);
            config.Property(t => t.HSAvorgesehen);
            config.Property(t => t.Foerderbedarf);
            config.Property(t => t.KomplexerFoerderbedarf);
            config.Property(t => t.Eigenschaften);
            config.ConfigureTechDatenProperty(false);
            
            // In a one-to-one relationship EF cannot infer which side is the dependent. The
            // generic HasForeignKey makes Massnahmeziele the dependent, so its TeilnahmeverlaufID
            // is both primary key and foreign key.
            config.HasOne(t => t.Teilnahmeverlauf).WithOne(t => t.Massnahmeziele).HasForeignKey<Massnahmeziele>(t => t.TeilnahmeverlaufID);
        }
    }

}
