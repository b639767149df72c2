/*
 * Builds the Entity Framework Core model for seven entity types, each in its own virtual method
 * that takes the EntityTypeBuilder for that entity. The types are membership history, sports, club
 * data, links between club data and sports, sick-note attendance, participant modules and the
 * sections of those modules. Each method maps its entity to a table in one of two schemas, sets
 * the key and the column limits, and adds shared columns through helper extensions. It then links
 * the entity by foreign key to parent entities whose collections point back. Deleting a membership
 * cascades to its history rows.
 */
using Microsoft.EntityFrameworkCore;

namespace Priletra.life.data
{
    public partial class QlModelBuilder
    {
        protected virtual void MapMitgliedschaftenHistorie(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<Priletra.life.data.EntityClasses.MitgliedschaftenHistorie> config)
        {
            // With the SQL OUTPUT clause turned off, EF Core reads generated values back in a
            // separate statement after each insert or update. SQL Server rejects a plain OUTPUT
            // clause on tables with enabled triggers. Every table in this class is mapped with the
            // same setting.
            Microsoft.EntityFrameworkCore.RelationalEntityTypeBuilderExtensions.ToTable<Priletra.life.data.EntityClasses.MitgliedschaftenHistorie>(config, "MitgliedschaftenHistorie", QclubSchemaName, (System.Action<Microsoft.EntityFrameworkCore.Metadata.Builders.TableBuilder<Priletra.life.data.EntityClasses.MitgliedschaftenHistorie>>)(tb => { Microsoft.EntityFrameworkCore.SqlServerTableBuilderExtensions.UseSqlOutputClause<Priletra.life.data.EntityClasses.MitgliedschaftenHistorie>(tb, false); }));

            #region PK

            config.HasKey(t => t.ID);

            #endregion

            #region Properties

            // The database assigns ID on insert, so new rows are added with the default ID and
            // receive the real value after SaveChanges.
            config.Property(t => t.ID).ValueGeneratedOnAdd();

            config.Property(t => t.MitgliedschaftID);

            config.Property(t => t.Datum);

            // Eintrag becomes a NOT NULL column, so a history row saved with a null entry fails in
            // the database.
            config.Property(t => t.Eintrag)
                .IsRequired();

            config.Property(t => t.Details);

             
            //Technischer Datensatz
            config.ConfigureTechDatenProperty(true, false);


            //Relationen 
            config.HasOne(t => t.Mitgliedschaft).WithMany(t => t.Historie).HasForeignKey(t => t.MitgliedschaftID).OnDelete(DeleteBehavior.Cascade);

            #endregion


        }

        /// <summary>
        /// Sportarten is the lookup table that VereinsdatenSportarten points to through SportartID.
        /// </summary>
        protected virtual void MapSportarten(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<Priletra.life.data.EntityClasses.Sportarten> config)
        {
            // Sportarten lives in the QclubSchemaName schema. AnwesenheitAUB, BausteineTn and
            // BausteineTnAbschnitte use ZallelioSchemaName, so queries and migrations span both
            // schemas.
            Microsoft.EntityFrameworkCore.RelationalEntityTypeBuilderExtensions.ToTable<Priletra.life.data.EntityClasses.Sportarten>(config, "Sportarten", QclubSchemaName, (System.Action<Microsoft.EntityFrameworkCore.Metadata.Builders.TableBuilder<Priletra.life.data.EntityClasses.Sportarten>>)(tb => { Microsoft.EntityFrameworkCore.SqlServerTableBuilderExtensions.UseSqlOutputClause<Priletra.life.data.EntityClasses.Sportarten>(tb, false); }));

            #region PK

            config.HasKey(t => t.ID);

            #endregion

            #region Properties

            config.Property(t => t.ID).ValueGeneratedOnAdd();

            // The name is limited to 500 characters and is NOT NULL, so longer or missing names
            // fail on save.
            config.Property(t => t.Bezeichnung)                
                .HasMaxLength(500)
                .IsRequired();

            config.Property(t => t.LsbNr);

            #endregion
        }

        #region Vereinsdaten

        /// <summary>
        /// Verein has many Vereinsdaten, so one club can carry several of these rows. Each row has
        /// its own Vereinsjahr columns.
        /// </summary>
        protected virtual void MapVereinsdaten(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<Priletra.life.data.EntityClasses.Vereinsdaten> config)
        {
            Microsoft.EntityFrameworkCore.RelationalEntityTypeBuilderExtensions.ToTable<Priletra.life.data.EntityClasses.Vereinsdaten>(config, "Vereinsdaten", QclubSchemaName, (System.Action<Microsoft.EntityFrameworkCore.Metadata.Builders.TableBuilder<Priletra.life.data.EntityClasses.Vereinsdaten>>)(tb => { Microsoft.EntityFrameworkCore.SqlServerTableBuilderExtensions.UseSqlOutputClause<Priletra.life.data.EntityClasses.Vereinsdaten>(tb, false); }));

            #region PK

            config.HasKey(t => t.ID);

            #endregion

            #region Properties

            config.Property(t => t.ID).ValueGeneratedOnAdd();

            config.Property(t => t.VereinID);

            config.Property(t => t.Vereinsart);

            config.Property(t => t.Gemeinnützig);


            // The column holds at most 10 characters. Longer values are rejected by SQL Server on
            // save.
            config.Property(t => t.LsbVereinsnummer)
                .HasMaxLength(10);


            config.Property(t => t.Eigenschaften);

            #endregion

            // The shared helper maps the Vereinsjahr value into columns named after the
            // "Vereinsjahr" prefix. The same helper is used with "Zeitraum" on the other entities
            // here.
            config.ComplexPropertyValueType(t => t.Vereinsjahr, "Vereinsjahr", false);

            //Vereinsdaten "gehört zu" (abhängig von) Verein
            config.HasOne(t => t.Verein).WithMany(t => t.Vereinsdaten).HasForeignKey(t => t.VereinID);
        }
        #endregion

        #region VereinsdatenSportarten
        /// <summary>
        /// VereinsdatenSportarten links club data to sports. Its key is the surrogate ID rather
        /// than the pair of foreign keys. Nothing in this mapping stops the same sport from being
        /// linked to the same club data more than once, for example with different Zeitraum values.
        /// </summary>
        protected virtual void MapVereinsdatenSportarten(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<Priletra.life.data.EntityClasses.VereinsdatenSportarten> config)
        {
            Microsoft.EntityFrameworkCore.RelationalEntityTypeBuilderExtensions.ToTable<Priletra.life.data.EntityClasses.VereinsdatenSportarten>(config, "VereinsdatenSportarten", QclubSchemaName, (System.Action<Microsoft.EntityFrameworkCore.Metadata.Builders.TableBuilder<Priletra.life.data.EntityClasses.VereinsdatenSportarten>>)(tb => { Microsoft.EntityFrameworkCore.SqlServerTableBuilderExtensions.UseSqlOutputClause<Priletra.life.data.EntityClasses.VereinsdatenSportarten>(tb, false); }));

            #region PK

            config.HasKey(t => t.ID);

            #endregion

            #region Properties

            config.Property(t => t.ID).ValueGeneratedOnAdd();

            config.Property(t => t.SportartID);

            config.Property(t => t.VereinsdatenID);


            config.Property(t => t.Eigenschaften);

            #endregion

            // Adds the shared technical-record columns with the same arguments used for
            // MitgliedschaftenHistorie, BausteineTn and BausteineTnAbschnitte.
            config.ConfigureTechDatenProperty(true, false);


            config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum", false);


            #region Relationen
            //VereinsdatenSportarten "benutzt" Sportarten
            config.HasOne(t => t.Sportart).WithMany(t => t.VereinsdatenSportarten).HasForeignKey(t => t.SportartID);


            //VereinsdatenSportarten gehört zu den Stammdaten des Vereins
            config.HasOne(t => t.Vereinsdaten).WithMany(t => t.VereinsdatenSportarten).HasForeignKey(t => t.VereinsdatenID);
            #endregion

        }
        #endregion

        #region AnwesenheitAUB
        protected virtual void MapAnwesenheitAUB(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<Priletra.life.data.EntityClasses.AnwesenheitAUB> config)
        {
            // AnwesenheitAUB makes no HasKey call. EF Core therefore picks up the property named
            // ID as the key by convention. The tb.Property call only selects ID for this table and
            // sets nothing on it.
            Microsoft.EntityFrameworkCore.RelationalEntityTypeBuilderExtensions.ToTable<Priletra.life.data.EntityClasses.AnwesenheitAUB>(config, "AnwesenheitAUB", ZallelioSchemaName, (System.Action<Microsoft.EntityFrameworkCore.Metadata.Builders.TableBuilder<Priletra.life.data.EntityClasses.AnwesenheitAUB>>)(tb => { Microsoft.EntityFrameworkCore.SqlServerTableBuilderExtensions.UseSqlOutputClause<Priletra.life.data.EntityClasses.AnwesenheitAUB>(tb, false); tb.Property(t => t.ID);
            }));

            #region Properties

            config.Property(t => t.TeilnahmeverlaufID);

            config.Property(t => t.Datum);

            config.Property(t => t.Erstbescheinigung);

            config.Property(t => t.Aussteller)
                .HasMaxLength(200);

            config.Property(t => t.KindKrank);

            // The child's name is capped at 32 characters, well below the 200 allowed for
            // Aussteller.
            config.Property(t => t.KindName)
                .HasMaxLength(32);

            config.Property(t => t.Bemerkungen);

            config.Property(t => t.Eingereicht);


            #endregion

            config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum", false);

            #region Relationen

            // Each sick note belongs to one Teilnahmeverlauf and shows up in that entity's
            // AuBescheinigungen collection.
            config.HasOne(t => t.Teilnahmeverlauf).WithMany(t => t.AuBescheinigungen).HasForeignKey(t => t.TeilnahmeverlaufID);
              
         #endregion
        }
        #endregion

        #region BausteineTn

        /// <summary>
        /// A participant module hangs off two parents at once. It is listed in
        /// Teilnahmeverlauf.Bausteine and in Lehrplan.BausteineTn, and its sections are mapped by
        /// MapBausteineTnAbschnitte.
        /// </summary>
        protected virtual void MapBausteineTn(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<Priletra.life.data.EntityClasses.BausteineTn> config)
        {
            Microsoft.EntityFrameworkCore.RelationalEntityTypeBuilderExtensions.ToTable<Priletra.life.data.EntityClasses.BausteineTn>(config, "BausteineTn", ZallelioSchemaName, (System.Action<Microsoft.EntityFrameworkCore.Metadata.Builders.TableBuilder<Priletra.life.data.EntityClasses.BausteineTn>>)(tb => { Microsoft.EntityFrameworkCore.SqlServerTableBuilderExtensions.UseSqlOutputClause<Priletra.life.data.EntityClasses.BausteineTn>(tb, false); }));

            #region PK

            config.HasKey(t => t.ID);

            #endregion

            #region Properties

            config.Property(t => t.ID).ValueGeneratedOnAdd();

            config.Property(t => t.LehrplanID);


            config.Property(t => t.TeilnahmeverlaufID);

            config.Property(t => t.BeteiligtBetrieb);

            config.Property(t => t.BeteiligtSchule);

            config.Property(t => t.BeteiligtTraeger);



            config.Property(t => t.TnNr)
                .HasMaxLength(20);

            config.Property(t => t.Wertung);


            config.Property(t => t.Bemerkungen);

            // Bezeichnung is required and limited to 200 characters, unlike Bemerkungen, which has
            // no length limit here.
            config.Property(t => t.Bezeichnung)
                .HasMaxLength(200)
                .IsRequired();

            config.Property(t => t.Reihenfolge);


            config.Property(t => t.Eigenschaften);


            #endregion


            #region technische Datensätze

            config.ConfigureTechDatenProperty(true, false);


            #endregion            

            // The Zeitraum helper is called after the technical columns, matching the order used
            // for BausteineTnAbschnitte.
            config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum", false);

            #region Relationen

            config.HasOne(t => t.Teilnahmeverlauf).WithMany(t => t.Bausteine).HasForeignKey(t => t.TeilnahmeverlaufID);


            //1:n Lehrplan - BausteineTn
            config.HasOne(t => t.Lehrplan).WithMany(t => t.BausteineTn).HasForeignKey(t => t.LehrplanID);

            #endregion

        }
        #endregion

        //BausteineTn
        #region BausteineTnAbschnitte

        protected virtual void MapBausteineTnAbschnitte(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<Priletra.life.data.EntityClasses.BausteineTnAbschnitte> config)
        {
            // BausteineTnAbschnitte sits in the ZallelioSchemaName schema like its parent
            // BausteineTn, so the parent relation stays within one schema.
            Microsoft.EntityFrameworkCore.RelationalEntityTypeBuilderExtensions.ToTable<Priletra.life.data.EntityClasses.BausteineTnAbschnitte>(config, "BausteineTnAbschnitte", ZallelioSchemaName, (System.Action<Microsoft.EntityFrameworkCore.Metadata.Builders.TableBuilder<Priletra.life.data.EntityClasses.BausteineTnAbschnitte>>)(tb => { Microsoft.EntityFrameworkCore.SqlServerTableBuilderExtensions.UseSqlOutputClause<Priletra.life.data.EntityClasses.BausteineTnAbschnitte>(tb, false); }));

            #region PK

            config.HasKey(t => t.ID);

            #endregion

            #region Properties

            config.Property(t => t.ID).ValueGeneratedOnAdd();

            config.Property(t => t.BausteinTnID);

            // The C# property name and the SQL column name differ here. LINQ queries use
            // LehrplanabschnittID, while raw SQL and migrations see the column AbschnittID.
            config.Property(t => t.LehrplanabschnittID).HasColumnName("AbschnittID");

            // Beginn is stored in the column BeginnIst. Renaming either side needs a matching
            // migration.
            config.Property(t => t.Beginn).HasColumnName("BeginnIst");

            config.Property(t => t.Bewertung);

            config.Property(t => t.Status);

            config.Property(t => t.KompetenzID); //Lernkompetenzen

            config.Property(t => t.Kategorie)
                .HasMaxLength(100);

            config.Property(t => t.Abschnitt)
                .HasMaxLength(20);

            config.Property(t => t.Thema);

            config.Property(t => t.Methode)
                .HasMaxLength(500);

            config.Property(t => t.BezugARP)
                .HasMaxLength(100);

            config.Property(t => t.BezugRLP)
                .HasMaxLength(100);
            config.Property(t => t.Abschnittsname)
                .HasMaxLength(200);

            config.Property(t => t.Eigenschaften);

            config.Property(t => t.Reihenfolge);

            //complexes trivales Pattern
            config.ComplexProperty(t => t.RelativerZeitraum, b =>
            {
                // RelativerZeitraum is stored inline in this table rather than in its own table.
                // Einheit goes to RelativerZeitraumEinheit.
                b.Property(t => t.Einheit)
                    .HasColumnName("RelativerZeitraumEinheit");

                // Wert is stored in DauerIst, so a value of 3 in RelativerZeitraum.Wert lands in
                // the DauerIst column of the section row.
                b.Property(t => t.Wert)
                    .HasColumnName("DauerIst");
                // A required complex property must be non-null when saving. A section without a
                // RelativerZeitraum object cannot be persisted.
                b.IsRequired();
            });

            // Zeitraum is added through the shared helper, separately from the hand-mapped
            // RelativerZeitraum columns above.
            config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum", false);

            #endregion

            #region technische Datensätze
            // These are the same technical-record columns, set with the same arguments as on the
            // parent BausteineTn.
            config.ConfigureTechDatenProperty(true, false);

            #endregion

            #region Relationen

            //1:n BausteineTn - BausteineTnAbschnitte
            config.HasOne(t => t.Baustein).WithMany(t => t.Abschnitte).HasForeignKey(t => t.BausteinTnID);

            // KompetenzID links a section to a competence. The competence lists the section in its
            // BausteineTnAbschnitte collection.
            config.HasOne(t => t.Kompetenz).WithMany(t => t.BausteineTnAbschnitte).HasForeignKey(t => t.KompetenzID);

            // This relation uses LehrplanabschnittID, which is stored in the AbschnittID column
            // mapped above, so the database foreign key sits on AbschnittID.
            config.HasOne(t => t.Lehrplanabschnitt).WithMany(t => t.BausteineTnAbschnitte).HasForeignKey(t => t.LehrplanabschnittID);
            #endregion

        }
        #endregion


    }
}
