/*
 * Configures Entity Framework Core mappings for school and qualification data: profiling template
 * points, exam results, a participant's school record, its academic and general detail rows, and
 * base school-record entries. Each protected virtual method takes the entity's builder and maps
 * the entity to a table of the same name in the ZallelioSchemaName schema with the SQL OUTPUT
 * clause disabled. It then sets keys, column lengths and types, and foreign-key relationships.
 * Schuldaten is the hub: it is keyed by the participant ID shared with Person, and the academic
 * and general detail rows point to it through SchuldatenTeilnehmerID.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.SqlServer.Extensions.Internal;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data
{
    public partial class QlModelBuilder
    {
        protected virtual void MapProfilingVorlagenPunkte(EntityTypeBuilder<ProfilingVorlagenPunkte> config)
        {
            // With UseSqlOutputClause(false), SQL Server inserts and updates for this table do not
            // read generated values back through an OUTPUT clause. Every table in this file is
            // configured the same way.
            config.ToTable("ProfilingVorlagenPunkte", ZallelioSchemaName, tb => tb.UseSqlOutputClause(false));

            config.HasKey(t => t.ID);
            // The database generates the key on insert, so new entities are saved without an ID
            // and receive it after SaveChanges.
            config.Property(t => t.ID).ValueGeneratedOnAdd();

            config.Property(t => t.VorlageID);

            // Kuerzel becomes a non-null column limited to 10 characters, so an 11-character value
            // is rejected by the database when saved.
            config.Property(t => t.Kuerzel).HasMaxLength(10).IsRequired(true);
            config.Property(t => t.Bezeichnung).IsRequired(true);
            config.Property(t => t.Reihenfolge);
            config.Property(t => t.Eigenschaften);

            config.ConfigureTechDatenProperty();

            // Each point belongs to one template through VorlageID, and a template exposes its
            // points through Punkte.
            config.HasOne(t => t.Vorlage).WithMany(t => t.Punkte).HasForeignKey(t => t.VorlageID);
        }
        protected virtual void MapPruefungsergebnisse(EntityTypeBuilder<Pruefungsergebnisse> config)
        {
            config.ToTable("Pruefungsergebnisse", ZallelioSchemaName, tb =>
            {
                tb.UseSqlOutputClause(false);
                // This table-level Property call configures the ID column for this table only; no
                // HasKey call appears in this method.
                tb.Property(t => t.ID);
            });

            config.Property(t => t.TeilnahmeverlaufID);
            config.Property(t => t.Pruefungsart);
            config.Property(t => t.Status);
            config.Property(t => t.Datum);
            config.Property(t => t.Note);
            config.Property(t => t.Bemerkungen);
            config.Property(t => t.ZeugnisID);
            config.Property(t => t.NoteAlpha).HasMaxLength(50);
            config.Property(t => t.NoteMax);
            config.Property(t => t.SonstigeBezeichnung).HasMaxLength(200);

            config.HasOne(t => t.Teilnahmeverlauf).WithMany(t => t.Pruefungsergebnisse).HasForeignKey(t => t.TeilnahmeverlaufID);
            // A Zeugnis can have many exam results, reached through its collection navigation
            // Pruefungsergebnis.
            config.HasOne(t => t.Zeugnis).WithMany(t => t.Pruefungsergebnis).HasForeignKey(t => t.ZeugnisID);
        }
        protected virtual void MapSchuldaten(EntityTypeBuilder<Schuldaten> config)
        {
            config.ToTable("Schuldaten", ZallelioSchemaName, tb => tb.UseSqlOutputClause(false));

            // There is no ValueGeneratedOnAdd here because the key is not generated: TeilnehmerID
            // is also the foreign key to Person, so its value must come from an existing Person.
            config.HasKey(t => t.TeilnehmerID);

            config.Property(t => t.TeilnehmerID);
            config.Property(t => t.DeutschFremdsprache);
            // IscedLevel and Sprachkundigkeit are limited to two characters each.
            config.Property(t => t.IscedLevel).HasMaxLength(2);
            config.Property(t => t.Schreibkundigkeit);
            config.Property(t => t.AnzahlSchuljahre);
            config.Property(t => t.Niederschwellig);
            config.Property(t => t.Sprachkundigkeit).HasMaxLength(2); 
            config.Property(t => t.Muttersprache).HasMaxLength(100);
            config.Property(t => t.BamfTestVerzicht);
            config.Property(t => t.BamfTestStatus);
            config.Property(t => t.BamfTestdatum);
            config.Property(t => t.BamfTestdatumOkurs);
            config.Property(t => t.BamfTestdatumOkursIstExtern);
            config.Property(t => t.BamfTestdatumSprachkurs);
            config.Property(t => t.BamfTestdatumSprachkursIstExtern);
            config.Property(t => t.BamfTestExtern);
            config.Property(t => t.BamfTestExternID);
            config.Property(t => t.BamfAnmeldedatum);
            config.Property(t => t.BamfAntragKostenbefreiung);
            config.Property(t => t.BamfKursart);
            config.Property(t => t.BamfKursabschnitt);
            config.Property(t => t.SprachkundigkeitExt).HasMaxLength(5); 
            config.Property(t => t.BamfZulassungsstatus);
            // A decimal(18,2) column keeps two decimal places, so SQL Server stores 12.345 as
            // 12.35.
            config.Property(t => t.BamfFahrkostenVorleistung).HasColumnType("decimal(18,2)");
            config.Property(t => t.BamfAnmeldedatumWdh);
            // The property names carry a Bamf prefix, but the columns do not, so the property
            // BamfTrägerErstverfahrenID reads and writes the column TrägerErstverfahrenID.
            config.Property(t => t.BamfTrägerErstverfahrenID).HasColumnName("TrägerErstverfahrenID");
            config.Property(t => t.BamfTrägerWiederholerverfahrenID).HasColumnName("TrägerWiederholerverfahrenID");
            config.Property(t => t.BamfVerfahren);
            config.Property(t => t.Schulpflicht);
            config.Property(t => t.BamfEinstufungstestZentralisiert);
            config.Property(t => t.TnTyp);
            config.Property(t => t.KbTyp);
            config.Property(t => t.AngabeKibe);
            config.Property(t => t.AngabeEinschränkung);
            config.Property(t => t.BamfEntgeltUnterhalbGrenze);

            config.ConfigureTechDatenProperty();

            // Only this relationship sets cascade explicitly. Deleting the referenced Träger
            // deletes the Schuldaten rows that use it for the first procedure. The next two
            // relationships keep EF Core's default delete behaviour, which depends on whether
            // their key properties are nullable.
            config.HasOne(t => t.TrägerErstverfahren).WithMany(t => t.SchuldatenBamfErstverfahren).HasForeignKey(t => t.BamfTrägerErstverfahrenID).OnDelete(DeleteBehavior.Cascade);
            config.HasOne(t => t.TrägerWiederholerverfahren).WithMany(t => t.SchuldatenBamfWiederholerverfahren).HasForeignKey(t => t.BamfTrägerWiederholerverfahrenID);
            config.HasOne(t => t.BamfTestTräger).WithMany(t => t.SchuldatenBamfTräger).HasForeignKey(t => t.BamfTestExternID);

            // HasForeignKey<Schuldaten> makes Schuldaten the dependent side, so each Person has at
            // most one Schuldaten row, sharing the same key value.
            config.HasOne(t => t.Person).WithOne(t => t.Schuldaten).HasForeignKey<Schuldaten>(t => t.TeilnehmerID);
        }
        protected virtual void MapSchuldatenAkademisch(EntityTypeBuilder<SchuldatenAkademisch> config)
        {
            config.ToTable("SchuldatenAkademisch", ZallelioSchemaName, tb =>
            {
                tb.UseSqlOutputClause(false);
                tb.Property(t => t.ID);
            });

            config.Property(t => t.SchuldatenTeilnehmerID);
            config.Property(t => t.AbschlussAkadGrad).HasMaxLength(100);
            config.Property(t => t.Studiengang).HasMaxLength(200);

            // Academic entries point to the Schuldaten record through SchuldatenTeilnehmerID, so
            // one participant's record can hold many of them.
            config.HasOne(t => t.Schuldaten).WithMany(t => t.Akademisch).HasForeignKey(t => t.SchuldatenTeilnehmerID);
        }
        protected virtual void MapSchuldatenAllgemein(EntityTypeBuilder<SchuldatenAllgemein> config)
        {
            config.ToTable("SchuldatenAllgemein", ZallelioSchemaName, tb =>
            {
                tb.UseSqlOutputClause(false);
                tb.Property(t => t.ID);
            });

            config.Property(t => t.SchuldatenTeilnehmerID);
            config.Property(t => t.Abschlussklasse).HasMaxLength(50);
            config.Property(t => t.Lehrer).HasMaxLength(200);
            config.Property(t => t.Klasse).HasMaxLength(50);
            config.Property(t => t.Gruppe).HasMaxLength(200);

            // General school entries link to Schuldaten in the same way as the academic ones,
            // through SchuldatenTeilnehmerID.
            config.HasOne(t => t.Schuldaten).WithMany(t => t.Allgemein).HasForeignKey(t => t.SchuldatenTeilnehmerID);
        }
        protected virtual void MapSchuldatenBase(EntityTypeBuilder<SchuldatenBase> config)
        {
            config.ToTable("SchuldatenBase", ZallelioSchemaName, tb => tb.UseSqlOutputClause(false));

            config.HasKey(t => t.ID);
            config.Property(t => t.ID).ValueGeneratedOnAdd();

            // Bezeichnung is required and limited to 200 characters.
            config.Property(t => t.Bezeichnung).HasMaxLength(200).IsRequired(true);
            config.Property(t => t.Abschlussdatum);
            config.Property(t => t.Bemerkungen);
            config.Property(t => t.InstitutID);
            config.Property(t => t.IstAktuell);
            config.Property(t => t.SchulabschlussID);
            config.Property(t => t.Status);          
            config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum");

            // This is the only mapping in the file that passes true to ConfigureTechDatenProperty.
            config.ConfigureTechDatenProperty(true);

            // Institut and Schulabschluss each expose a SchuldatenBase collection, with InstitutID
            // and SchulabschlussID as the foreign keys.
            config.HasOne(t => t.Institut).WithMany(t => t.SchuldatenBase).HasForeignKey(t => t.InstitutID);
            config.HasOne(t => t.Schulabschluss).WithMany(t => t.SchuldatenBase).HasForeignKey(t => t.SchulabschlussID);
        }
    }
}
