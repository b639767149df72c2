/*
 * Configures Entity Framework Core mappings for four entity types, each in its own protected
 * virtual method that receives that type's EntityTypeBuilder. Each method follows the same path:
 * table and schema, primary key with a store-generated ID, scalar columns, shared helper calls,
 * then one-to-many relationships declared from the dependent side. The first entity goes to the
 * QbaseSchemaName schema and the other three go to QcashSchemaName. Because the methods are
 * virtual, a subclass can replace the whole mapping of one entity.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

using Priletra.life.data.EntityClasses;

namespace Priletra.life.data
{
  public partial class QlModelBuilder
  {
		/// <summary>
		/// Table[ZustaendigkeitenBase]
		/// </summary>
		/// <param name="config">Configuration class</param>
		protected virtual void MapZustaendigkeitenBase(EntityTypeBuilder<ZustaendigkeitenBase> config)
		{
			//Table Mapping
			config.ToTable("ZustaendigkeitenBase", QbaseSchemaName, tb => {tb.UseSqlOutputClause(false);});
			//Primary Key
			config.HasKey(t => t.ID);
      // EF Core expects the database to generate ID on insert when the entity leaves it at its
      // default value.
      config.Property(t => t.ID).ValueGeneratedOnAdd();
      config.Property(t => t.ZustaendigkeitID);
      // Caps Bezeichnung at 200 characters in the model, which shapes the column type EF Core
      // expects for it.
      config.Property(t => t.Bezeichnung).HasMaxLength(200);
      config.Property(t => t.InstitutionID);
      config.Property(t => t.KontaktID);
      config.Property(t => t.MitarbeiterID);
      config.Property(t => t.Status);
      config.Property(t => t.GruppeID);
      config.Property(t => t.KursNetRolle);
      config.Property(t => t.AuftragKursNetVeranstaltungID);
      config.Property(t => t.Eigenschaften);
      // Zeitraum goes through the ComplexPropertyValueType helper with the name "Zeitraum" and
      // true as third argument, while AufträgeLeistungsfaktoren passes false, so the two entities
      // configure this value differently.
      config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum", true);
      // This is the only entity here that passes (true, true); the other three pass (true, false),
      // so changing a flag here affects only this mapping.
      config.ConfigureTechDatenProperty<ZustaendigkeitenBase>(true, true);

			//Navigation Properties
      config.HasOne(t => t.Gruppe).WithMany(t => t.ZustaendigkeitenBase).HasForeignKey(t => t.GruppeID);
      // AuftragKursNetVeranstaltung exposes these rows under the collection name Ansprechpartner,
      // linked through AuftragKursNetVeranstaltungID.
      config.HasOne(t => t.AuftragKursNetVeranstaltung).WithMany(t => t.Ansprechpartner).HasForeignKey(t => t.AuftragKursNetVeranstaltungID);
      // Whether each of these links is required follows from whether the matching ID property is
      // nullable in the entity class.
      config.HasOne(t => t.Institution).WithMany(t => t.TeilnehmerZustaendigkeiten).HasForeignKey(t => t.InstitutionID);
      config.HasOne(t => t.Kontakt).WithMany(t => t.TeilnehmerZustaendigkeiten).HasForeignKey(t => t.KontaktID);
      config.HasOne(t => t.Mitarbeiter).WithMany(t => t.TeilnehmerZustaendigkeiten).HasForeignKey(t => t.MitarbeiterID);
      config.HasOne(t => t.Zustaendigkeit).WithMany(t => t.TeilnehmerZustaendigkeiten).HasForeignKey(t => t.ZustaendigkeitID);
		}

		/// <summary>
		/// Table[AuftraegeDebitoren]
		/// </summary>
		/// <param name="config">Configuration class</param>
		protected virtual void MapAuftraegeDebitoren(EntityTypeBuilder<AuftraegeDebitoren> config)
		{
			//Table Mapping
			config.ToTable("AuftraegeDebitoren", QcashSchemaName, tb => {tb.UseSqlOutputClause(false);});
			//Primary Key
			config.HasKey(t => t.ID);
      config.Property(t => t.ID).ValueGeneratedOnAdd();
      config.Property(t => t.AuftragID);
      config.Property(t => t.IstPrimaer);
      config.Property(t => t.DebitorID);
      config.Property(t => t.DebitorAnsprechpartnerID);
      config.ConfigureTechDatenProperty<AuftraegeDebitoren>(true, false);

			//Navigation Properties
      config.HasOne(t => t.Auftrag).WithMany(t => t.Debitoren).HasForeignKey(t => t.AuftragID);
      // Debitor and DebitorAnsprechpartner both use the back collection name AuftraegeDebitoren,
      // one on each principal type.
      config.HasOne(t => t.Debitor).WithMany(t => t.AuftraegeDebitoren).HasForeignKey(t => t.DebitorID);
      config.HasOne(t => t.DebitorAnsprechpartner).WithMany(t => t.AuftraegeDebitoren).HasForeignKey(t => t.DebitorAnsprechpartnerID);
		}

		/// <summary>
		/// Table[AuftraegeKosten]
		/// </summary>
		/// <param name="config">Configuration class</param>
		protected virtual void MapAufträgeLeistungen(EntityTypeBuilder<AufträgeKosten> config)
		{
			//Table Mapping
			config.ToTable("AuftraegeKosten", QcashSchemaName, tb => {tb.UseSqlOutputClause(false);});
			//Primary Key
			config.HasKey(t => t.ID);
      config.Property(t => t.ID).ValueGeneratedOnAdd();
      config.Property(t => t.AuftraegeID);
      config.Property(t => t.LfdNr);
      config.Property(t => t.Datum);
      // Buchungstext is capped at 200 characters in the model, the same limit as Bezeichnung
      // above.
      config.Property(t => t.Buchungstext).HasMaxLength(200);
      config.Property(t => t.Betrag);
      config.Property(t => t.Anzahl);
      config.Property(t => t.DebitorID);
      config.Property(t => t.KontoID);
      config.Property(t => t.SteuerartID);
      config.Property(t => t.Bemerkungen);
      config.Property(t => t.AbschnittID);
      config.ConfigureTechDatenProperty<AufträgeKosten>(true, false);

			//Navigation Properties
      config.HasOne(t => t.Auftrag).WithMany(t => t.Kosten).HasForeignKey(t => t.AuftraegeID);
      // Neither an inverse collection nor a foreign key is named here, so EF Core conventions pick
      // the key property for Abschnitt, and AbschnittID is used only if it fits those conventions.
      config.HasOne(t => t.Abschnitt);
      // The back collections are named AufträgeLeistungen even though this entity maps to the
      // AuftraegeKosten table.
      config.HasOne(t => t.Debitor).WithMany(t => t.AufträgeLeistungen).HasForeignKey(t => t.DebitorID);
      config.HasOne(t => t.Konto).WithMany(t => t.AufträgeLeistungen).HasForeignKey(t => t.KontoID);
      config.HasOne(t => t.Steuerart).WithMany(t => t.AufträgeLeistungen).HasForeignKey(t => t.SteuerartID);
		}

		/// <summary>
		/// Table[AuftraegeKostenfaktoren]
		/// </summary>
		/// <param name="config">Configuration class</param>
		protected virtual void MapAufträgeLeistungsfaktoren(EntityTypeBuilder<AufträgeLeistungsfaktoren> config)
		{
			//Table Mapping
			config.ToTable("AuftraegeKostenfaktoren", QcashSchemaName, tb => {tb.UseSqlOutputClause(false);});
			//Primary Key
			config.HasKey(t => t.ID);
      config.Property(t => t.ID).ValueGeneratedOnAdd();
      config.Property(t => t.AuftragID);
      config.Property(t => t.Berechnungsart);
      // The property LeistungsartID is stored in column KostenartID, so SQL and migrations see
      // KostenartID while code uses LeistungsartID.
      config.Property(t => t.LeistungsartID).HasColumnName("KostenartID");
      config.Property(t => t.Intervall);
      config.Property(t => t.FaelligkeitsFormel);
      config.Property(t => t.BuchungstextFormel);
      config.Property(t => t.BetragFormel);
      config.Property(t => t.DebitorID);
      config.Property(t => t.Buchungsart);
      config.Property(t => t.Reihenfolge);
      config.Property(t => t.Buchungsmodus);
      config.Property(t => t.AnzahlFormel);
      // Passes false as third argument, unlike the true used for ZustaendigkeitenBase.
      config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum", false);
      config.ConfigureTechDatenProperty<AufträgeLeistungsfaktoren>(true, false);

			//Navigation Properties
      config.HasOne(t => t.Auftrag).WithMany(t => t.AufträgeLeistungsfaktoren).HasForeignKey(t => t.AuftragID);
      config.HasOne(t => t.Debitor).WithMany(t => t.AufträgeLeistungsfaktoren).HasForeignKey(t => t.DebitorID);
      // This relationship uses LeistungsartID, so its foreign key column in
      // AuftraegeKostenfaktoren is KostenartID.
      config.HasOne(t => t.Leistungsart).WithMany(t => t.AufträgeLeistungsfaktoren).HasForeignKey(t => t.LeistungsartID);
		}
  }
}
