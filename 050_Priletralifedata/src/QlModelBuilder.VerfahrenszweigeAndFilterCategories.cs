/*
 * Configures the Entity Framework Core mapping for several lookup and filter entities. Each
 * protected virtual method receives the EntityTypeBuilder of one entity and sets its table and
 * schema, key, column lengths, required columns, defaults and foreign-key relationships. The
 * methods do not call one another and share only the schema name members EmawSchemaName and
 * FilterSchemaName. Every ToTable call here turns off the SQL OUTPUT clause. Three methods also
 * call ConfigureTechDatenProperty, with differing flag pairs.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data
{
    public partial class QlModelBuilder
    {
        /// <summary>
        /// Konfiguriert die Eigenschaften und das Mapping der Datenbanktabelle <see cref="Verbleibsgruende"/>.<br />
        /// 
        /// </summary>
        protected virtual void MapVerbleibsgruende(EntityTypeBuilder<Verbleibsgruende> config)
        {
            // Configure Entity
            config.ToTable("Verbleibsgruende", EmawSchemaName, tb => { tb.UseSqlOutputClause(false); });

            // Primary Key
            config.HasKey(t => t.ID);

            // Properties
            config.Property(t => t.ID)
                .ValueGeneratedOnAdd();

            // TypEmaw
            config.Property(t => t.TypEmaw)
                .HasMaxLength(200);

            // Bezeichnung
            config.Property(t => t.Bezeichnung)
                .IsRequired();

            // Kuerzel
            config.Property(t => t.Kuerzel)
                .HasMaxLength(20)
                .IsRequired();

            // Beschreibung
            config.Property(t => t.Beschreibung);

            // MandantID
            config.Property(t => t.MandantID);

            // AuftragID
            config.Property(t => t.AuftragID);

            // AbschnittID
            config.Property(t => t.AbschnittID);

            // IstUnbestimmt
            config.Property(t => t.IstUnbestimmt);

            // AuftragstypID
            config.Property(t => t.AuftragstypID);

            // Reihenfolge
            config.Property(t => t.Reihenfolge)
                .HasDefaultValue(0);

            // Eigenschaften
            config.Property(t => t.Eigenschaften);

            // TechDaten
            config.ConfigureTechDatenProperty(true, false);


            // ValueTypes:

            // Relationships:

            // Auftrag
            config.HasOne(t => t.Auftrag)
                .WithMany(t => t.Verbleibsgründe)
                .HasForeignKey(t => t.AuftragID);

            // Abschnitt
            config.HasOne(t => t.Abschnitt)
                .WithMany(t => t.Verbleibsgründe)
                .HasForeignKey(t => t.AbschnittID);

            // Auftragstyp
            config.HasOne(t => t.Auftragstyp)
                .WithMany(t => t.Verbleibsgründe)
                .HasForeignKey(t => t.AuftragstypID);

            // Mandant
            config.HasOne(t => t.Mandant)
                .WithMany(t => t.Verbleibsgründe)
                .HasForeignKey(t => t.MandantID);
        }

        /// <summary>
        /// Konfiguriert die Eigenschaften und das Mapping der Datenbanktabelle <see cref="Verfahrenszweige"/>.<br />
        /// 
        /// </summary>
        protected virtual void MapVerfahrenszweige(EntityTypeBuilder<Verfahrenszweige> config)
        {
            // Configure Entity
            config.ToTable("Verfahrenszweige", EmawSchemaName, tb => { tb.UseSqlOutputClause(false); });

            // Primary Key
            config.HasKey(t => t.Nummer);

            // Properties

            // Nummer
            config.Property(t => t.Nummer)
                .HasMaxLength(2);

            // Bezeichnung
            config.Property(t => t.Bezeichnung)
                .HasMaxLength(200)
                .IsRequired();

            // Kuerzel
            config.Property(t => t.Kuerzel)
                .HasMaxLength(20)
                .IsRequired();

            // KürzelOffiziell
            config.Property(t => t.KürzelOffiziell)
                .HasColumnName("Kürzel").HasMaxLength(30);

            // coSachVersion
            config.Property(t => t.coSachVersion)
                .HasMaxLength(10);

            // Rechtskreis
            config.Property(t => t.Rechtskreis)
                .HasMaxLength(20);

            // Eigenschaften
            config.Property(t => t.Eigenschaften);

            // ValueTypes:

            // Gültigkeit
            config.ComplexPropertyValueType(t => t.Gültigkeit, "Gültigkeit", false);

            // Relationships:
        }

        /// <summary>
        /// Konfiguriert die Eigenschaften und das Mapping der Datenbanktabelle <see cref="Bausteinfilter"/>.<br />
        /// 
        /// </summary>
        protected virtual void MapBausteinfilter(EntityTypeBuilder<Bausteinfilter> config)
        {
            // Configure Entity
            config.ToTable("Bausteinfilter", FilterSchemaName, tb =>
            {
                // With the OUTPUT clause turned off, the SQL Server provider no longer reads
                // generated values back through OUTPUT inside the INSERT or UPDATE statement and
                // uses another statement form instead. That keeps saves working on tables where a
                // plain OUTPUT clause is rejected, such as tables with triggers. The same setting
                // appears in every table mapping of this class, so new mappings here stay
                // consistent if they keep it.
                tb.UseSqlOutputClause(false);
                // Calling Property on the table builder addresses the ID column only as it appears
                // in this particular table. Per-table column overrides, such as a different column
                // name, would be chained here. As written, no setting is chained, so the column
                // keeps whatever name and type the rest of the model gives it.
                tb.Property(t => t.ID);
            });
        }

        /// <summary>
        /// Konfiguriert die Eigenschaften und das Mapping der Datenbanktabelle <see cref="FilterCategoriesBase"/>.<br />
        /// 
        /// </summary>
        protected virtual void MapFilterCategoriesBase(EntityTypeBuilder<FilterCategoriesBase> config)
        {
            // Configure Entity
            config.ToTable("FilterCategoriesBase", FilterSchemaName, tb => { tb.UseSqlOutputClause(false); });

            // Primary Key
            config.HasKey(t => t.ID);

            // Properties

            // ID

            config.Property(t => t.ID)
                .ValueGeneratedOnAdd();

            // KategorieArt
            config.Property(t => t.KategorieArt);

            // IstStandard
            config.Property(t => t.IstStandard);

            // Bezeichnung
            config.Property(t => t.Bezeichnung)
                .HasMaxLength(100)
                .IsRequired();

            // Farbe
            config.Property(t => t.Farbe)
                .HasMaxLength(20);

            // Reihenfolge
            config.Property(t => t.Reihenfolge);

            // MandantID
            config.Property(t => t.MandantID);

            // Schriftfarbe
            config.Property(t => t.Schriftfarbe)
                .HasMaxLength(20);

            // IstDynamischerFilter
            config.Property(t => t.IstDynamischerFilter);

            // Filterbedingungen
            config.Property(t => t.Filterbedingungen);

            // Eigenschaften
            config.Property(t => t.Eigenschaften);

            // TechDaten
            config.ConfigureTechDatenProperty(true, true);


            // ValueTypes:

            // Relationships:

            // Mandant
            config.HasOne(t => t.Mandant)
                .WithMany(t => t.FilterCategories)
                .HasForeignKey(t => t.MandantID);
        }

        /// <summary>
        /// Konfiguriert die Eigenschaften und das Mapping der Datenbanktabelle <see cref="Filterfelder"/>.<br />
        /// 
        /// </summary>
        protected virtual void MapFilterfelder(EntityTypeBuilder<Filterfelder> config)
        {
            // Configure Entity
            config.ToTable("Filterfelder", FilterSchemaName, tb => { tb.UseSqlOutputClause(false); });

            // Primary Key
            config.HasKey(t => t.ID);

            // Properties

            config.Property(t => t.ID)
                .ValueGeneratedOnAdd();

            // Bezeichnung
            config.Property(t => t.Bezeichnung)
                .HasMaxLength(200)
                .IsRequired();

            // Typ
            config.Property(t => t.Typ);

            // FreieEingabe
            config.Property(t => t.FreieEingabe);

            // Datentyp
            config.Property(t => t.Datentyp);

            // InFilterSichtbar
            config.Property(t => t.InFilterSichtbar);

            // InListenSichtbar
            config.Property(t => t.InListenSichtbar);

            // MandantID
            config.Property(t => t.MandantID);

            // IstPersonenfilter
            config.Property(t => t.IstPersonenfilter);

            // IstKontaktefilter
            config.Property(t => t.IstKontaktefilter);

            // DatentypIsLink
            config.Property(t => t.DatentypIsLink);

            // IstGruppenfilter
            config.Property(t => t.IstGruppenfilter);

            // IstAuftragsfilter
            config.Property(t => t.IstAuftragsfilter);

            // IstUnterrichtsfilter
            config.Property(t => t.IstUnterrichtsfilter);

            // IstMitgliedschaftsfilter
            config.Property(t => t.IstMitgliedschaftsfilter);

            // Gruppierung
            config.Property(t => t.Gruppierung)
                .HasMaxLength(200);

            // Feldname
            config.Property(t => t.Feldname)
                .HasMaxLength(50);

            // IstRessourcenartFilter
            config.Property(t => t.IstRessourcenartFilter);

            // InterneBemerkungen
            config.Property(t => t.InterneBemerkungen);

            // Nutzungshinweis
            config.Property(t => t.Nutzungshinweis);

            // IstVorgängefilter
            config.Property(t => t.IstVorgängefilter);

            // IstVorgängeArbeitsschrittefilter
            config.Property(t => t.IstVorgängeArbeitsschrittefilter);

            // IstMitarbeiterfilter
            config.Property(t => t.IstMitarbeiterfilter);

            // IstTeilnehmerfilter
            config.Property(t => t.IstTeilnehmerfilter);

            // IstFallfilter
            config.Property(t => t.IstFallfilter);

            // IstMitgliederfilter
            config.Property(t => t.IstMitgliederfilter);

            // IstAnsprechpartnerfilter
            config.Property(t => t.IstAnsprechpartnerfilter);

            // Standardwert
            config.Property(t => t.Standardwert);

            // IstVerträgefilter
            config.Property(t => t.IstVerträgefilter);

            // IstPersonenAdressfilter
            config.Property(t => t.IstPersonenAdressfilter);

            // IstFirmenAdressfilter
            config.Property(t => t.IstFirmenAdressfilter);

            // Gruppensortierung
            config.Property(t => t.Gruppensortierung);

            // Feldsortierung
            config.Property(t => t.Feldsortierung);

            // Kurzname
            config.Property(t => t.Kurzname)
                .HasMaxLength(50);

            // Eigenschaften
            config.Property(t => t.Eigenschaften);

            // TechDaten
            config.ConfigureTechDatenProperty(true, false);


            // ValueTypes:

            // Relationships:

            // Mandant
            config.HasOne(t => t.Mandant)
                .WithMany(t => t.Filterfelder)
                .HasForeignKey(t => t.MandantID);
        }

        /// <summary>
        /// Konfiguriert die Eigenschaften und das Mapping der Datenbanktabelle <see cref="FilterfelderAdressen"/>.<br />
        /// 
        /// </summary>
        protected virtual void MapFilterfelderAdressen(EntityTypeBuilder<FilterfelderAdressen> config)
        {
            // Configure Entity
            config.ToTable("FilterfelderAdressen", FilterSchemaName, tb => { tb.UseSqlOutputClause(false); });

            // Primary Key
            config.HasKey(t => t.ID);

            // Properties

            // ID

            config.Property(t => t.ID)
                .ValueGeneratedOnAdd();

            // AdresseID
            config.Property(t => t.AdresseID);

            // FilterfeldID
            config.Property(t => t.FilterfeldID);

            // Eintrag
            config.Property(t => t.Eintrag)
                .IsRequired();


            // ValueTypes:

            // Relationships:

            // Filterfeld
            config.HasOne(t => t.Filterfeld)
                .WithMany(t => t.FilterfelderAdressen)
                .HasForeignKey(t => t.FilterfeldID);

            // Adresse
            config.HasOne(t => t.Adresse)
                .WithMany(t => t.FilterfelderAdressen)
                .HasForeignKey(t => t.AdresseID);
        }

        /// <summary>
        /// Konfiguriert die Eigenschaften und das Mapping der Datenbanktabelle <see cref="FilterfelderAufträge"/>.<br />
        /// 
        /// </summary>
        protected virtual void MapFilterfelderAufträge(EntityTypeBuilder<FilterfelderAufträge> config)
        {
            // Configure Entity
            config.ToTable("FilterfelderAufträge", FilterSchemaName, tb => { tb.UseSqlOutputClause(false); });

            // Primary Key
            config.HasKey(t => new
            {
                t.AuftragID,
                t.FilterfeldID
            });

            // Properties

            // AuftragID
            config.Property(t => t.AuftragID);

            // FilterfeldID
            config.Property(t => t.FilterfeldID);

            // Eintrag
            config.Property(t => t.Eintrag);


            // ValueTypes:

            // Relationships:
            config.HasOne(t => t.Filterfeld)
                .WithMany(t => t.FilterfelderAufträge)
                .HasForeignKey(t => t.FilterfeldID);

            // The key of this table is the pair (AuftragID, FilterfeldID), and both parts are also
            // foreign keys. Each row therefore links one order to one filter field and carries its
            // Eintrag value. For example, a second row with AuftragID 5 and FilterfeldID 3
            // violates the key if such a row already exists. Key columns cannot be null, so EF
            // Core treats both relationships as required. By its default for required
            // relationships, deleting an Auftrag or a Filterfeld cascades to these rows. On the
            // Auftrag side, the collection is the navigation named Filterfelder.
            config.HasOne(t => t.Auftrag)
                .WithMany(t => t.Filterfelder)
                .HasForeignKey(t => t.AuftragID);
        }
    }
}
