/*
 * Maps the certificate and "VitaCheck" template entities to tables in the schema named by
 * ZallelioSchemaName, one protected virtual method per entity, each taking EF Core's
 * EntityTypeBuilder. Each method sets the table, any key and property rules, then the foreign
 * keys. Together the relationships form trees: Mandant to templates, templates to categories and
 * statuses, categories to actions, certificates to entries, and subjects to entries of both
 * certificates and certificate templates.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Priletra.life.data
{
  public partial class QlModelBuilder  
  {

        /// <summary>
        /// Configures top-level check templates that belong to one Mandant.
        /// </summary>
        protected virtual void MapVitaCheckVorlagen(EntityTypeBuilder<VitaCheckVorlagen> config)
        {

          // Turning off the SQL OUTPUT clause makes EF Core read generated values back another
          // way, which SQL Server needs on tables that have triggers.
          config.ToTable("VitaCheckVorlagen", ZallelioSchemaName, tb => tb.UseSqlOutputClause(false));
         config.HasKey(t => t.ID);
         // ID is generated by the database on insert, so new rows must not set it.
         config.Property(t => t.ID).ValueGeneratedOnAdd();


        
         config.Property(t => t.MandantID);


        
         config.Property(t => t.Datum);


        
         // IsRequired makes the column NOT NULL, so saving a template with a null Bezeichnung
         // fails.
         config.Property(t => t.Bezeichnung).IsRequired();


        
         config.Property(t => t.HatStatus);



        // Called after the plain properties and before the relationships; the shared extension
        // adds the same setup to every table that uses it.
        config.ConfigureTechDatenProperty(true);


        // Whether this link is optional depends on whether MandantID's type is nullable; a
        // non-nullable key makes it required.
        config.HasOne(t => t.Mandant)
               .WithMany(t => t.VitaCheckVorlagen)
               .HasForeignKey(t => t.MandantID)
               ; 
      



        }


        /// <summary>
        /// Actions hang below a category and may point to one of the template's statuses.
        /// </summary>
        protected virtual void MapVitaCheckVorlagenAktionen(EntityTypeBuilder<VitaCheckVorlagenAktionen> config)
        {

          config.ToTable("VitaCheckVorlagenAktionen", ZallelioSchemaName, tb => tb.UseSqlOutputClause(false));
         config.HasKey(t => t.ID);
         config.Property(t => t.ID).ValueGeneratedOnAdd();


        
         config.Property(t => t.KategorieID);


        
         config.Property(t => t.Aktion).IsRequired();


        
         // A max length of 100 sets the column size, so a 101-character Zeitraum is rejected by
         // the database on save.
         config.Property(t => t.Zeitraum).HasMaxLength(100);


        
         config.Property(t => t.Ort).HasMaxLength(200);


        
         config.Property(t => t.Erinnerung);


        
         config.Property(t => t.StatusID);



        config.ConfigureTechDatenProperty(true);


        // Links each action to its category, which the category sees through Aktionen.
        config.HasOne(t => t.Kategorie)
               .WithMany(t => t.Aktionen)
               .HasForeignKey(t => t.KategorieID)
               ; 
      



          // The status link is separate from the category link, so an action's status is not
          // forced to belong to the same template.
          config.HasOne(t => t.Status)
                 .WithMany(t => t.VitaCheckVorlagenAktionen)
                 .HasForeignKey(t => t.StatusID)
                 ; 
      



        }


        /// <summary>
        /// Categories group actions under one template.
        /// </summary>
        protected virtual void MapVitaCheckVorlagenKategorien(EntityTypeBuilder<VitaCheckVorlagenKategorien> config)
        {

          config.ToTable("VitaCheckVorlagenKategorien", ZallelioSchemaName, tb => tb.UseSqlOutputClause(false));
         config.HasKey(t => t.ID);
         config.Property(t => t.ID).ValueGeneratedOnAdd();


        
         config.Property(t => t.VorlageID);


        
         // Bezeichnung is both limited to 100 characters and NOT NULL.
         config.Property(t => t.Bezeichnung).HasMaxLength(100).IsRequired();


        config.ConfigureTechDatenProperty(true);


        config.HasOne(t => t.Vorlage)
               .WithMany(t => t.Kategorien)
               .HasForeignKey(t => t.VorlageID)
               ; 
      



        }


        /// <summary>
        /// Statuses are defined per template and reused by that template's actions.
        /// </summary>
        protected virtual void MapVitaCheckVorlagenStatus(EntityTypeBuilder<VitaCheckVorlagenStatus> config)
        {

          config.ToTable("VitaCheckVorlagenStatus", ZallelioSchemaName, tb => tb.UseSqlOutputClause(false));
         config.HasKey(t => t.ID);
         config.Property(t => t.ID).ValueGeneratedOnAdd();


        
         config.Property(t => t.Bezeichnung).HasMaxLength(50).IsRequired();


        
         config.Property(t => t.VorlageID);



        config.ConfigureTechDatenProperty(true);


        config.HasOne(t => t.Vorlage)
               .WithMany(t => t.Status)
               .HasForeignKey(t => t.VorlageID)
               ; 
      



        }


        /// <summary>
        /// No key or value generation is set for certificates here, so the key follows EF Core's
        /// conventions.
        /// </summary>
        protected virtual void MapZeugnisse(EntityTypeBuilder<Zeugnisse> config)
        {

          // The table-level Property call only names ID for this table and adds no column rule.
          config.ToTable("Zeugnisse", ZallelioSchemaName, tb => { tb.UseSqlOutputClause(false); tb.Property(t => t.ID); });


        
         config.Property(t => t.TeilnahmeverlaufID);


        
         config.Property(t => t.Zeugnisname).HasMaxLength(100);


        
         config.Property(t => t.Bemerkungen);


        
         config.Property(t => t.Ausstellungsdatum);


        
         config.Property(t => t.InstitutID);


      // A certificate points both to an institute and to a course record of attendance
      // (Teilnahmeverlauf).
      config.HasOne(t => t.Institut)
               .WithMany(t => t.Zeugnisse)
               .HasForeignKey(t => t.InstitutID)
               ; 
      



      config.HasOne(t => t.Teilnahmeverlauf)
               .WithMany(t => t.Zeugnisse)
               .HasForeignKey(t => t.TeilnahmeverlaufID)
               ; 
      



        }


        /// <summary>
        /// Entries store one grade line per subject, with the same key handling as Zeugnisse.
        /// </summary>
        protected virtual void MapZeugnisseEintraege(EntityTypeBuilder<ZeugnisseEintraege> config)
        {

          config.ToTable("ZeugnisseEintraege", ZallelioSchemaName, tb => { tb.UseSqlOutputClause(false); tb.Property(t => t.ID); });


        
         config.Property(t => t.FachID);


        
         config.Property(t => t.Eintrag).HasMaxLength(50);


        
         config.Property(t => t.Wertung);


        
         config.Property(t => t.ZeugnisID);


        
         config.Property(t => t.Bemerkungen);


        // Deleting behaviour between certificate and entries follows from whether ZeugnisID is
        // nullable.
        config.HasOne(t => t.Zeugnis)
               .WithMany(t => t.Eintraege)
               .HasForeignKey(t => t.ZeugnisID)
               ; 
      



        config.HasOne(t => t.Fach)
               .WithMany(t => t.ZeugnisseEintraege)
               .HasForeignKey(t => t.FachID)
               ; 
      



        }


        /// <summary>
        /// Subjects have no foreign keys of their own; entries and template entries point to them.
        /// </summary>
        protected virtual void MapZeugnisseFaecher(EntityTypeBuilder<ZeugnisseFaecher> config)
        {

          config.ToTable("ZeugnisseFaecher", ZallelioSchemaName, tb => tb.UseSqlOutputClause(false));
         config.HasKey(t => t.ID);
         config.Property(t => t.ID).ValueGeneratedOnAdd();


        
         config.Property(t => t.Bezeichnung).IsRequired();


        
         config.Property(t => t.Gruppierung);



        config.ConfigureTechDatenProperty(true);




        }


        /// <summary>
        /// Certificate templates belong to a Mandant, like the check templates above.
        /// </summary>
        protected virtual void MapZeugnisseVorlagen(EntityTypeBuilder<ZeugnisseVorlagen> config)
        {

          config.ToTable("ZeugnisseVorlagen", ZallelioSchemaName, tb => tb.UseSqlOutputClause(false));
         config.HasKey(t => t.ID);
         config.Property(t => t.ID).ValueGeneratedOnAdd();


        
         config.Property(t => t.MandantID);


        
         config.Property(t => t.Bezeichnung).IsRequired();


        
         config.Property(t => t.Eigenschaften);



        config.ConfigureTechDatenProperty(true);


        // On the Mandant side this collection is named Zeugnisvorlagen.
        config.HasOne(t => t.Mandant)
               .WithMany(t => t.Zeugnisvorlagen)
               .HasForeignKey(t => t.MandantID)
               ; 
      



        }


        /// <summary>
        /// Template entries link a certificate template to the subjects it lists.
        /// </summary>
        protected virtual void MapZeugnisseVorlagenEintraege(EntityTypeBuilder<ZeugnisseVorlagenEintraege> config)
        {

          config.ToTable("ZeugnisseVorlagenEintraege", ZallelioSchemaName, tb => tb.UseSqlOutputClause(false));
         config.HasKey(t => t.ID);
         config.Property(t => t.ID).ValueGeneratedOnAdd();


        
         config.Property(t => t.ZeugnisvorlageID);
               
               
        
         config.Property(t => t.FachID);



        // VerwendeteEintraege on the subject gathers every template entry that uses it.
        config.HasOne(t => t.Fach)
               .WithMany(t => t.VerwendeteEintraege)
               .HasForeignKey(t => t.FachID)
               ; 
      



        // Eintraege on the template holds its subject rows.
        config.HasOne(t => t.Zeugnisvorlage)
               .WithMany(t => t.Eintraege)
               .HasForeignKey(t => t.ZeugnisvorlageID)
               ; 
      



        }

  }
 
}
