using Priletra.life.data.EntityClasses;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Priletra.life.data {

   public partial class QlModelBuilder {

      /// <summary>
      /// The tax type belongs to a client through MandantID; required Bezeichnung and Kuerzel mean
      /// both must be set before saving.
      /// </summary>
      protected virtual void MapSteuerarten( EntityTypeBuilder<Steuerarten> config ) {
         //Um die Default-Einstellungen, die Microsoft.EntityFrameworkCore.SqlServer mitbringt, zu überschreiben muss
         //insbesondere „SET NOCOUNT ON“ mit „UseSqlOutputClause”, um im Setup die Tabelle
         //automatisch in einer Migration erstellen zu können.
         config.ToTable( "Steuerarten", QcashSchemaName, tb => tb.UseSqlOutputClause( false ) );
         config.HasKey( t => t.ID );
         config.Property( t => t.ID ).ValueGeneratedOnAdd();
         config.Property( t => t.MandantID );
         config.Property( t => t.Bezeichnung ).HasMaxLength( 200 ).IsRequired();
         config.Property( t => t.Kuerzel ).HasMaxLength( 50 ).IsRequired();
         config.Property( t => t.Satz );
         config.Property( t => t.Funktion );
         config.Property( t => t.Eigenschaften );
         config.ComplexPropertyValueType( t => t.Gueltigkeit, "Gueltigkeit", false ); // ZeitraumType
         config.ConfigureTechDatenProperty();
         config.HasOne( t => t.Mandant ).WithMany( t => t.Steuerarten ).HasForeignKey( t => t.MandantID );
      }

      /// <summary>
      /// These settings hang off a fiscal year; KontoVon and KontoBis bound the accounts included,
      /// and unlike most tables here no tech-data columns are configured.
      /// </summary>
      protected virtual void MapSummenSaldenKonfig( EntityTypeBuilder<SummenSaldenKonfig> config ) {
         //Um die Default-Einstellungen, die Microsoft.EntityFrameworkCore.SqlServer mitbringt, zu überschreiben muss
         //insbesondere „SET NOCOUNT ON“ mit „UseSqlOutputClause”, um im Setup die Tabelle
         //automatisch in einer Migration erstellen zu können.
         config.ToTable( "SummenSaldenKonfig", QcashSchemaName, tb => tb.UseSqlOutputClause( false ) );
         config.HasKey( t => t.ID );
         config.Property( t => t.ID ).ValueGeneratedOnAdd();
         config.Property( t => t.WirtschaftsjahrID );
         config.Property( t => t.Bezeichnung ).HasMaxLength( 200 ).IsRequired();
         config.Property( t => t.Beschreibung );
         config.Property( t => t.KontoVon );
         config.Property( t => t.KontoBis );
         config.Property( t => t.EA );
         config.HasOne( t => t.Wirtschaftsjahr ).WithMany( t => t.SummenSaldenKonfigs ).HasForeignKey( t => t.WirtschaftsjahrID );
      }

      /// <summary>
      /// The fiscal year is mapped in the cash schema and is referenced by both SummenSaldenKonfig
      /// and Haushalt, so its key must stay stable across schemas.
      /// </summary>
      protected virtual void MapWirtschaftsjahre( EntityTypeBuilder<Wirtschaftsjahre> config ) {
         //Um die Default-Einstellungen, die Microsoft.EntityFrameworkCore.SqlServer mitbringt, zu überschreiben muss
         //insbesondere „SET NOCOUNT ON“ mit „UseSqlOutputClause”, um im Setup die Tabelle
         //automatisch in einer Migration erstellen zu können.
         config.ToTable( "Wirtschaftsjahre", QcashSchemaName, tb => tb.UseSqlOutputClause( false ) );
         config.HasKey( t => t.ID );
         config.Property( t => t.ID ).ValueGeneratedOnAdd();
         config.Property( t => t.MandantID );
         config.Property( t => t.Bezeichnung ).HasMaxLength( 100 ).IsRequired();
         config.Property( t => t.KontenrahmenID );
         config.Property( t => t.SammelkontoDebitoren );
         config.Property( t => t.SammelkontoKreditoren );
         config.Property( t => t.LängeSachkonten );
         // WKZ is limited to three characters and required, so every fiscal year must carry a
         // three-letter currency code.
         config.Property( t => t.WKZ ).HasMaxLength( 3 ).IsRequired();
         // Debit and credit account ranges are stored as complex value properties whose columns
         // are prefixed with the given name; renaming the prefix renames the columns.
         config.ComplexPropertyValueType( t => t.KontobereichDebitoren, "KontobereichDebitoren" ); // IntegerRange
         config.ComplexPropertyValueType( t => t.KontobereichKreditoren, "KontobereichKreditoren" ); // IntegerRange
         // The false argument passed here and for Gueltigkeit differs from the account ranges,
         // which use the default, so the period mapping behaves differently from those ranges.
         config.ComplexPropertyValueType( t => t.Zeitraum, "Zeitraum", false ); // ZeitraumType
         config.ConfigureTechDatenProperty();
         config.HasOne( t => t.Mandant ).WithMany( t => t.Wirtschaftsjahre ).HasForeignKey( t => t.MandantID );
         config.HasOne( t => t.Kontenrahmen ).WithMany( t => t.Wirtschaftsjahre ).HasForeignKey( t => t.KontenrahmenID );
      }


      /// <summary>
      /// Table in the club schema; fixed 200-character limit on Bezeichnung and decimal(18,2) on
      /// Betrag define the column shape a migration creates, so changing them requires a new
      /// migration.
      /// </summary>
      protected virtual void MapBeiträge( EntityTypeBuilder<Beiträge> config ) {
         //Um die Default-Einstellungen, die Microsoft.EntityFrameworkCore.SqlServer mitbringt, zu überschreiben muss
         //insbesondere „SET NOCOUNT ON“ mit „UseSqlOutputClause”, um im Setup die Tabelle
         //automatisch in einer Migration erstellen zu können.
         config.ToTable( "Beiträge", QclubSchemaName, tb => tb.UseSqlOutputClause( false ) );
         config.HasKey( t => t.ID );
         config.Property( t => t.ID ).ValueGeneratedOnAdd();
         config.Property( t => t.VereinsdatenID );
         config.Property( t => t.Bezeichnung ).HasMaxLength( 200 ).IsRequired();
         config.Property( t => t.Zweck ); //Varchar
         config.Property( t => t.BedingungAlterVon ); //Int
         config.Property( t => t.BedingungAlterBis ); //Int
         config.Property( t => t.BedingungMitgliedschaftsart ); //Int
         config.Property( t => t.BedingungMerkmal ).HasMaxLength( 200 ); //nVarChar
         config.Property( t => t.BedingungGruppeID );
         config.Property( t => t.Betrag ).HasColumnType( "decimal(18,2)" ); //Money
         config.Property( t => t.Intervall ); //Int
         config.Property( t => t.AnteilIntervall ); //Int
         config.Property( t => t.MandantID );
         config.Property( t => t.Konto ); //Int
         config.Property( t => t.Buchungsschlüssel ); //Int
         config.Property( t => t.BedingungZusatzbeitrag );
         config.Property( t => t.Eigenschaften ); // Varchar Max
         config.ComplexPropertyValueType( t => t.Gültigkeitszeitraum, "Gültigkeitszeitraum", false ); // ZeitraumType
         config.ConfigureTechDatenProperty();
         // BedingungGruppeID doubles as the foreign key to Gruppe, so a fee whose group condition
         // is set must point at an existing group row.
         config.HasOne( t => t.Gruppe ).WithMany( t => t.Beiträge ).HasForeignKey( t => t.BedingungGruppeID );
         config.HasOne( t => t.Mandant ).WithMany( t => t.Beiträge).HasForeignKey( t => t.MandantID );
         config.HasOne( t => t.Vereinsdaten ).WithMany( t => t.Beiträge ).HasForeignKey( t => t.VereinsdatenID );
      }


      /// <summary>
      /// Sports associations and club roles share the same layout and carry no foreign keys or
      /// tech-data columns.
      /// </summary>
      protected virtual void MapFachverbände( EntityTypeBuilder<Fachverbände> config ) {
         //Um die Default-Einstellungen, die Microsoft.EntityFrameworkCore.SqlServer mitbringt, zu überschreiben muss
         //insbesondere „SET NOCOUNT ON“ mit „UseSqlOutputClause”, um im Setup die Tabelle
         //automatisch in einer Migration erstellen zu können.
         config.ToTable( "Fachverbände", QclubSchemaName, tb => tb.UseSqlOutputClause( false ) );
         config.HasKey( t => t.ID );
         config.Property( t => t.ID ).ValueGeneratedOnAdd();
         config.Property( t => t.LsbNr );
         config.Property( t => t.Bezeichnung ).HasMaxLength( 500 ).IsRequired();
         config.Property( t => t.Eigenschaften );
      }

      protected virtual void MapFunktionen( EntityTypeBuilder<Funktionen> config ) {
         //Um die Default-Einstellungen, die Microsoft.EntityFrameworkCore.SqlServer mitbringt, zu überschreiben muss
         //insbesondere „SET NOCOUNT ON“ mit „UseSqlOutputClause”, um im Setup die Tabelle
         //automatisch in einer Migration erstellen zu können.
         config.ToTable( "Funktionen", QclubSchemaName, tb => tb.UseSqlOutputClause( false ) );
         config.HasKey( t => t.ID );
         config.Property( t => t.ID ).ValueGeneratedOnAdd();
         config.Property( t => t.LsbNr );
         config.Property( t => t.Bezeichnung ).HasMaxLength( 500 ).IsRequired();
         config.Property( t => t.Eigenschaften );
      }

      /// <summary>
      /// Each budget row holds a proposal and a report side by side; the Vorschlag and Bericht
      /// columns pair up and must be changed together.
      /// </summary>
      protected virtual void MapHaushalt( EntityTypeBuilder<Haushalt> config ) {
         //Um die Default-Einstellungen, die Microsoft.EntityFrameworkCore.SqlServer mitbringt, zu überschreiben muss
         //insbesondere „SET NOCOUNT ON“ mit „UseSqlOutputClause”, um im Setup die Tabelle
         //automatisch in einer Migration erstellen zu können.
         config.ToTable( "Haushalt", QclubSchemaName, tb => tb.UseSqlOutputClause( false ) );
         config.HasKey( t => t.ID );
         config.Property( t => t.ID ).ValueGeneratedOnAdd();
         config.Property( t => t.VereinsdatenID );
         config.Property( t => t.WirtschaftsjahrID );
         config.Property( t => t.DatumVorschlag ); 
         config.Property( t => t.DatumBericht );
         config.Property( t => t.GenehmigtVorschlag );
         config.Property( t => t.GenehmigtBericht );
         // Both income and expense amounts use decimal(18,2), so values keep two decimal places
         // and up to sixteen digits before the point.
         config.Property( t => t.EinnahmenVorschlag ).HasColumnType( "decimal(18,2)" ); //Money
         config.Property( t => t.EinnahmenBericht ).HasColumnType( "decimal(18,2)" ); //Money
         config.Property( t => t.AusgabenVorschlag ).HasColumnType( "decimal(18,2)" ); //Money
         config.Property( t => t.AusgabenBericht ).HasColumnType( "decimal(18,2)" ); //Money
         config.Property( t => t.VorstandVorschlagID );
         config.Property( t => t.VorstandBerichtID );
         config.Property( t => t.Revisionsbericht ); //VARCHAR(max)
         config.Property( t => t.Modus ); //Int
         config.Property( t => t.Eigenschaften ); //VARCHAR(max)
         config.ConfigureTechDatenProperty();
         config.HasOne( t => t.Wirtschaftsjahr ).WithMany( t => t.Haushalt ).HasForeignKey( t => t.WirtschaftsjahrID );
         // Two separate links to the board table need distinct inverse collections,
         // HaushalteBericht and HaushalteVorschlag; without them EF Core could not tell the two
         // relationships apart.
         config.HasOne( t => t.VorstandBericht ).WithMany( t => t.HaushalteBericht ).HasForeignKey( t => t.VorstandBerichtID );
         config.HasOne( t => t.VorstandVorschlag ).WithMany( t => t.HaushalteVorschlag ).HasForeignKey( t => t.VorstandVorschlagID );
         config.HasOne( t => t.Vereinsdaten ).WithMany( t => t.Haushalt ).HasForeignKey( t => t.VereinsdatenID );
      }
	} // class QlModelBuilder
} // Ende namespace
