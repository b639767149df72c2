/*
 * Configures how the Entity Framework Core model maps four entity types onto tables in the schema
 * named by ZallelioSchemaName. Each Map method receives the type's builder and sets the table,
 * key, column lengths, decimal types and renamed columns, then its relationships. Every table
 * turns off the SQL Server OUTPUT clause when saving. The three teaching tables chain together:
 * contents and class-book entries point to a lesson, and class-book entries may also point to a
 * content entry. The participant data table shares its key one-to-one with its course record.
 */
#region Usings
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
#endregion

namespace Priletra.life.data
{
    public partial class QlModelBuilder
    {
        #region Teilnehmerverlauf
        /// <summary>
        /// The key TeilnahmeverlaufID is also the foreign key of the one-to-one relationship below,
        /// so each row takes its key from one Teilnahmeverlauf row. A parent can have at most one
        /// such row. Unlike the other three mappings, the key is not set to be generated on add.
        /// </summary>
        protected virtual void MapTeilnehmerMaßnahmedaten(EntityTypeBuilder<TeilnehmerMaßnahmedaten> config)
        {
            // Turning off the OUTPUT clause makes EF Core read back generated values another way
            // when saving. SQL Server does not allow a plain OUTPUT clause on tables that have
            // triggers.
            config.ToTable($"TeilnehmerMaßnahmedaten", ZallelioSchemaName, e => e.UseSqlOutputClause(false));
            config.HasKey(t => t.TeilnahmeverlaufID);
            config.Property(t => t.TeilnahmeverlaufID);

            config.Property(t => t.AghWochenstunden);
            config.Property(t => t.AghZeitverteilung);
            // decimal(18,2) keeps two fractional digits and up to sixteen integer digits, so
            // amounts such as 1234.50 are stored exactly.
            config.Property(t => t.AghBetragMAE).HasColumnType("decimal(18,2)");
            config.Property(t => t.AghFahrkosten).HasColumnType("decimal(18,2)");

            // These three columns carry length limits of 20, 128 and 64, which the database schema
            // enforces.
            config.Property(t => t.AbhStundenGesamt).HasMaxLength(20);
            config.Property(t => t.AbhStundenFörderbereich).HasMaxLength(128);
            config.Property(t => t.AbhStundenLageVerteilung).HasMaxLength(64);

            config.Property(t => t.AbhSozPädBetreuung);
            config.Property(t => t.AbhBerufspraktischeInhalte);

            config.Property(t => t.Arbeitserlaubnis);

            // The property names differ from the column names, so raw SQL must use BvB and
            // BvBDauer rather than the property names.
            config.Property(t => t.BaeBvBabsolviert).HasColumnName($"BvB");
            config.Property(t => t.BaeBvBDauer).HasColumnName($"BvBDauer");
            config.Property(t => t.AghEinsatzstelle);

            config.Property(t => t.AghBerufsbezeichnung).HasMaxLength(256);
            config.Property(t => t.AbhSollstunden);
            config.Property(t => t.AbhBemerkungen);

            config.Property(t => t.AghEsBezeichnung).HasMaxLength(256);
            config.Property(t => t.AghDkz).HasMaxLength(20);
            config.Property(t => t.AghMkp).HasColumnType("decimal(18,2)");

            config.Property(t => t.DtzBogennummer).HasMaxLength(50);
            config.Property(t => t.DtzStatus);
            config.Property(t => t.DtzAnmeldedatum);
            config.Property(t => t.DtzTransaktionsId);
            config.Property(t => t.DtzTestdatum);

            config.Property(t => t.Eigenschaften);


            //-- Value-Types (Komplex)
            config.ComplexPropertyValueType(t => t.AghDkzZeitraum, "AghDkzZeitraum", false);
            // The complex value types go through the shared ComplexPropertyValueType helper, and
            // each gets the name passed as its second argument.
            config.ComplexPropertyValueType(t => t.AghEsAdresse, "AghEsAdresse", false);
            config.ComplexPropertyValueType(t => t.ArbeitserlaubnisGültigkeit, "ArbeitserlaubnisGültigkeit", false);

            //-- Beziehungen
            /* 1:1 zum Teilnehmer:VerlaufTeilnehmer-Entität (Reverse: 0..1) */
            config.HasOne(t => t.Teilnahmeverlauf)
                .WithOne(t => t.Maßnahmedaten)
                .HasForeignKey<TeilnehmerMaßnahmedaten>(t => t.TeilnahmeverlaufID);

        }
        #endregion

        #region Unterrichte
        /// <summary>
        /// Mapping der Objektklasse {Unterrichte} auf das Entity-Framework-Schema.
        /// </summary>
        /// <param name="config">
        /// Die aktuelle Schemainstanz wird übergeben.
        /// </param>
        protected virtual void MapUnterrichte(EntityTypeBuilder<Unterrichte> config)
        {
            // Same table setup as the other mappings: schema ZallelioSchemaName and no OUTPUT
            // clause on save.
            config.ToTable($"Unterrichte", ZallelioSchemaName, e => e.UseSqlOutputClause(false));
            config.HasKey(t => t.ID);
            // The database assigns ID on insert, and EF Core reads it back into the entity after
            // SaveChanges.
            config.Property(t => t.ID).ValueGeneratedOnAdd();

            config.Property(t => t.LehrplanID);
            // Bezeichnung is the only column here marked required, so saving a lesson with a null
            // Bezeichnung fails. Its length is limited to 200.
            config.Property(t => t.Bezeichnung).HasMaxLength(200).IsRequired();
            config.Property(t => t.Bemerkungen);
            config.Property(t => t.LehrkraftID);
            config.Property(t => t.Lernziel);
            config.Property(t => t.KategorieID);
            config.Property(t => t.AuftragID);
            config.Property(t => t.Eigenschaften);
            config.Property(t => t.ProduktID);

            //-- TechDaten
            config.ConfigureTechDatenProperty(true, false);

            //-- Value-Types (Komplex)
            config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum", false);

            //-- Beziehungen
            config.HasOne(t => t.Auftrag)
                .WithMany(t => t.Unterrichte)
                .HasForeignKey(t => t.AuftragID);

            // A lesson is the dependent side of five one-to-many relationships (order, teacher,
            // product, curriculum, category), each linked through its own ID column.
            config.HasOne(t => t.Lehrkraft)
                .WithMany(t => t.Unterrichte)
                .HasForeignKey(t => t.LehrkraftID);

            config.HasOne(t => t.Produkt)
                .WithMany(t => t.Unterrichte)
                .HasForeignKey(t => t.ProduktID);

            config.HasOne(t => t.Lehrplan)
                .WithMany(t => t.Unterrichte)
                .HasForeignKey(t => t.LehrplanID);

            config.HasOne(t => t.Kategorie)
                .WithMany(t => t.Unterrichte)
                .HasForeignKey(t => t.KategorieID);

        }
        #endregion

        #region Unterrichteinhalte
        /// <summary>
        /// Maps the individual content entries of a lesson, each linked to its lesson by
        /// UnterrichtID.
        /// </summary>
        protected virtual void MapUnterrichteInhalte(EntityTypeBuilder<UnterrichteInhalte> config)
        {
            config.ToTable($"UnterrichteInhalte", ZallelioSchemaName, e => e.UseSqlOutputClause(false));
            config.HasKey(t => t.ID);
            config.Property(t => t.ID).ValueGeneratedOnAdd();

            config.Property(t => t.UnterrichtID);
            config.Property(t => t.Reihenfolge);
            // Text columns here have limits of 20 to 500 characters. Thema has no limit and keeps
            // the provider's default column type.
            config.Property(t => t.Kategorie).HasMaxLength(100);
            config.Property(t => t.Abschnitt).HasMaxLength(20);
            config.Property(t => t.Thema);
            config.Property(t => t.Methode).HasMaxLength(500);
            config.Property(t => t.KompetenzID);
            config.Property(t => t.BezugARP).HasMaxLength(100);
            config.Property(t => t.BezugRLP).HasMaxLength(100);
            config.Property(t => t.LehrplanabschnittID);
            config.Property(t => t.Status);
            config.Property(t => t.Abschnittsname).HasMaxLength(200);

            //-- TechDaten
            config.ConfigureTechDatenProperty(true, false);

            //-- Value-Types (Komplex)
            config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum", false);

            //-- Beziehungen
            config.HasOne(t => t.Kompetenz)
                .WithMany(t => t.UnterrichteInhalte)
                .HasForeignKey(t => t.KompetenzID);

            // Relationships whose required or optional status is not set here get it from whether
            // the foreign-key property is nullable.
            config.HasOne(t => t.Lehrplanabschnitt)
                .WithMany(t => t.UnterrichteInhalte)
                .HasForeignKey(t => t.LehrplanabschnittID);

            // The Inhalte collection on the lesson is the inverse of this navigation, so adding to
            // either side fills in UnterrichtID.
            config.HasOne(t => t.Unterricht)
                .WithMany(t => t.Inhalte)
                .HasForeignKey(t => t.UnterrichtID);
        }
        #endregion

        #region Unterrichteklassenbuch
        /// <summary>
        /// Maps class-book entries that record what a teacher held in a lesson.
        /// </summary>
        protected virtual void MapUnterrichteKlassenbuch(EntityTypeBuilder<UnterrichteKlassenbuch> config)
        {
            config.ToTable($"UnterrichteKlassenbuch", ZallelioSchemaName, e => e.UseSqlOutputClause(false));
            // ID is generated by the database on insert, as in the other teaching tables.
            config.HasKey(t => t.ID);
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            // No lengths or required flags are set for these columns, so EF Core conventions
            // decide their types.
            config.Property(t => t.UnterrichtID);
            config.Property(t => t.LehrkraftID);
            config.Property(t => t.Status);
            config.Property(t => t.InhalteBezugID);
            config.Property(t => t.Thema);
            config.Property(t => t.Eintrag);
            config.Property(t => t.Bemerkungen);
            config.Property(t => t.UE);
            config.Property(t => t.Eigenschaften);


            //-- TechDaten
            config.ConfigureTechDatenProperty(true, false);

            //-- Value-Types (Komplex)
            config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum", false);

            //-- Beziehungen
            config.HasOne(t => t.Lehrkraft)
                .WithMany(t => t.UnterrichteKlassenbuch)
                .HasForeignKey(t => t.LehrkraftID);

            // Unterricht.Klassenbuch is the inverse collection, which links the class-book entries
            // to their lesson through UnterrichtID.
            config.HasOne(t => t.Unterricht)
            .WithMany(t => t.Klassenbuch)
            .HasForeignKey(t => t.UnterrichtID);

            // InhalteBezugID links the entry to a third parent. The navigation type on that parent
            // also exposes an UnterrichteKlassenbuch collection.
            config.HasOne(t => t.InhalteBezug)
            .WithMany(t => t.UnterrichteKlassenbuch)
            .HasForeignKey(t => t.InhalteBezugID);
        }
        #endregion
    }
}
