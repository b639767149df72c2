/*
 * Maps four order-related entity classes to SQL Server tables in the QbaseSchemaName schema, using
 * EF Core's fluent API. The methods are one part of QlModelBuilder and only describe the model; EF
 * Core applies this when it builds the model. Each method sets the table, key, column lengths and
 * types, and the relationships to Auftrag and to other entities. Three of them also call the
 * shared ConfigureTechDatenProperty helper with the same arguments.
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
        /// Maps the per-order settings. There is at most one settings row per Auftrag, and it is
        /// keyed by that order's ID.
        /// </summary>
        protected virtual void MapAuftraegeKonfig(EntityTypeBuilder<AuftraegeKonfig> config)
        {

            // With the OUTPUT clause turned off, the SQL Server provider reads back
            // store-generated values another way. Inserts into a table that has triggers fail if
            // OUTPUT is used, so each table in this class uses the same setting.
            config.ToTable("AuftraegeKonfig", QbaseSchemaName, tb => tb.UseSqlOutputClause(false));

            // AuftragID is not marked ValueGeneratedOnAdd, so the caller must set it to an
            // existing order's ID before inserting.
            config.HasKey(t => t.AuftragID);

            config.Property(t => t.AuftragID);
            config.Property(t => t.ArtAWListe);
            config.Property(t => t.FreezeAWList);
            config.Property(t => t.FreezeAWListDay);
            config.Property(t => t.UseOwnDocPath);
            // Strings given a HasMaxLength become nvarchar(n) columns. Strings without one, such
            // as ArtAWListe if it is a string, default to nvarchar(max).
            config.Property(t => t.DocPathTN).HasMaxLength(400);
            config.Property(t => t.DocPathTemplates).HasMaxLength(400);
            config.Property(t => t.DocPathOther).HasMaxLength(400);
            config.Property(t => t.UseOwnKompetenzen);
            config.Property(t => t.Nachbearbeitungsmodus);
            config.Property(t => t.UseKompetenzübergreifendeTasks);
            config.Property(t => t.IsLbrActive);
            config.Property(t => t.IsKursNetActive);
            config.Property(t => t.IsInGeActive);
            config.Property(t => t.IsEmawActive);
            config.Property(t => t.KursNetProfileId);

            // The database column name differs from the property name, so it is set explicitly.
            // Without it, EF Core would query a column named after the property and fail.
            config.Property(t => t.BeendigungsgründeType).HasColumnName("BeendigiungsgründeType");
            config.Property(t => t.VerbleibsgründeType);
            config.Property(t => t.FreezeLeistungen);
            config.Property(t => t.FreezeLeistungenDay);

            // The generic HasForeignKey marks AuftraegeKonfig as the dependent side. In a
            // one-to-one relationship EF Core cannot infer which side that is. AuftragID serves as
            // both primary key and foreign key, so one order can have only one Konfig row.
            config.HasOne(t => t.Auftrag).WithOne(t => t.Konfig).HasForeignKey<AuftraegeKonfig>(t => t.AuftragID);



        }

        protected virtual void MapAuftraegeKursNet(EntityTypeBuilder<AuftraegeKursNet> config)
        {

            config.ToTable("AuftraegeKursNet", QbaseSchemaName, tb => tb.UseSqlOutputClause(false));

            config.HasKey(t => t.ID);

            // The database assigns ID on insert, and EF Core copies it back into the entity after
            // SaveChanges.
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.AuftragID);
            config.Property(t => t.Version);
            config.Property(t => t.Abschlussart);
            config.Property(t => t.Abschlussbezeichnung).HasMaxLength(255);
            config.Property(t => t.AbschlussTyp);
            config.Property(t => t.KursNetID).HasMaxLength(50);
            config.Property(t => t.Kurstitel).HasMaxLength(255);
            config.Property(t => t.Inhalte);
            config.Property(t => t.Schulart);
            config.Property(t => t.Bildungsart);
            config.Property(t => t.Förderung);
            config.Property(t => t.Zielgruppe);
            config.Property(t => t.Zugang);
            config.Property(t => t.Anrechnung);
            config.Property(t => t.Berechtigung).HasMaxLength(4000);
            config.Property(t => t.Zusatzqualifikationen).HasMaxLength(4000);
            config.Property(t => t.LinkInfomaterial).HasMaxLength(255);
            config.Property(t => t.Systematik);
            config.Property(t => t.Suchworte);
            config.Property(t => t.Behinderungen);
            config.Property(t => t.Zertifizierungen);
            config.Property(t => t.Serienelemente);
            config.Property(t => t.Status);
            config.Property(t => t.StatusDatum);
            config.Property(t => t.RehaTrägerart);
            config.Property(t => t.Kommentar).HasMaxLength(400);
            config.Property(t => t.Eigenschaften);
            config.Property(t => t.Kurstyp);

            config.ConfigureTechDatenProperty(true, false);

            // One Auftrag can have many course-offer rows, reached through KursNetAngebot.
            config.HasOne(t => t.Auftrag).WithMany(t => t.KursNetAngebot).HasForeignKey(t => t.AuftragID);


        }

        protected virtual void MapAuftraegeKursNetVeranstaltungen(EntityTypeBuilder<AuftraegeKursNetVeranstaltungen> config)
        {

            config.ToTable("AuftraegeKursNetVeranstaltungen", QbaseSchemaName, tb => tb.UseSqlOutputClause(false));

            config.HasKey(t => t.ID);

            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.AuftragKursNetID);
            config.Property(t => t.KursNetID).HasMaxLength(50);
            config.Property(t => t.Umfang);
            config.Property(t => t.Bemerkungen);
            config.Property(t => t.Zeitrahmen);
            config.Property(t => t.IndividuellerEinstieg);
            config.Property(t => t.Anmeldeschluss);
            config.Property(t => t.Freigabedatum);
            config.Property(t => t.Ablaufdatum);
            config.Property(t => t.Unterrichtsform);
            config.Property(t => t.Unterrichtszeiten);
            config.Property(t => t.UnterrichtBemerkungen);
            // decimal(18,2) keeps two fractional digits, so an amount like 1499.90 fits exactly.
            config.Property(t => t.KostenBetrag).HasColumnType("decimal(18,2)");
            // Three characters fit a three-letter currency code such as EUR.
            config.Property(t => t.KostenWährung).HasMaxLength(3);
            config.Property(t => t.KostenBemerkungen);
            config.Property(t => t.QualiKurzarbeit);
            config.Property(t => t.VeranstaltungsortID);
            config.Property(t => t.Maßnahmenummer).HasMaxLength(50);
            config.Property(t => t.ZulassungFörderung);
            config.Property(t => t.TnMin);
            config.Property(t => t.TnMax);
            config.Property(t => t.PrüfendeStelle);
            config.Property(t => t.Kommentar);
            config.Property(t => t.LinkInfomaterial).HasMaxLength(255);
            config.Property(t => t.BestellnummerIntern).HasMaxLength(255);
            config.Property(t => t.Veranstaltungsablauf);
            config.Property(t => t.Eigenschaften);
            config.Property(t => t.HatPraxisanteil);
            config.Property(t => t.IstInhouse);
            config.Property(t => t.IstBerufsbegleitend);
            config.Property(t => t.UnterrichtsformText).HasMaxLength(50);
            config.Property(t => t.Unterrichtszeit);
            config.Property(t => t.FürAzubisGeeignet);

            // Calls the class's complex-property helper for Zeitraum with the name "Zeitraum" and
            // false as its arguments.
            config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum", false);

            config.ConfigureTechDatenProperty(true, false);

            // Each event row points to a venue and to the course offer it belongs to. This gives
            // the chain Auftrag, then AuftraegeKursNet, then Veranstaltungen.
            config.HasOne(t => t.Veranstaltungsort).WithMany(t => t.AuftragKursNetVeranstaltung).HasForeignKey(t => t.VeranstaltungsortID);
            config.HasOne(t => t.AuftragKursNet).WithMany(t => t.Veranstaltungen).HasForeignKey(t => t.AuftragKursNetID);


        }

        protected virtual void MapAuftraegeLehrmittel(EntityTypeBuilder<AuftraegeLehrmittel> config)
        {

            config.ToTable("AuftraegeLehrmittel", QbaseSchemaName, tb => tb.UseSqlOutputClause(false));

            config.HasKey(t => t.ID);

            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.AuftragID);
            config.Property(t => t.LehrmittelID);
            config.Property(t => t.Bezeichnung).HasMaxLength(255);
            config.Property(t => t.Hersteller).HasMaxLength(255);
            // decimal(18,0) has no fractional digits, so Anzahl and Einzelpreis are stored as
            // whole numbers only.
            config.Property(t => t.Anzahl).HasColumnType("decimal(18,0)");
            config.Property(t => t.Einzelpreis).HasColumnType("decimal(18,0)");
            config.Property(t => t.Bemerkungen);
            config.Property(t => t.Art);
            config.Property(t => t.Notiz);
            config.Property(t => t.Eigenschaften);

            config.ConfigureTechDatenProperty(true, false);

            // This table joins orders and teaching materials and carries extra columns. Its key is
            // its own ID rather than the AuftragID/LehrmittelID pair, so the same material can
            // appear more than once for one order.
            config.HasOne(t => t.Auftrag).WithMany(t => t.Lehrmittel).HasForeignKey(t => t.AuftragID);
            config.HasOne(t => t.Lehrmittel).WithMany(t => t.AuftraegeLehrmittel).HasForeignKey(t => t.LehrmittelID);


        }

    }

}
