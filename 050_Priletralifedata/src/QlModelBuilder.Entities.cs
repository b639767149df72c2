/*
 * Builds the Entity Framework Core mapping for the AI content log and the Frist-related tables of
 * QlModelBuilder. Each method takes the builder for one entity and maps it to a table in the
 * QbaseSchemaName schema. It then sets an identity key and the column types, and wires the
 * relationships, each with DeleteBehavior.NoAction, so deleting a parent never cascades to
 * dependent rows. The Frist mappings end with the shared ConfigureTechDatenProperty helper, and
 * the Fristenart mapping also seeds three fixed rows.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Raldero.Types.Enums;

using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data;
public partial class QlModelBuilder
{
	protected virtual void MapAiContentLog(EntityTypeBuilder<AiContentLogEntry> config)
	{
		config.ToTable("AiContentLog", QbaseSchemaName, tb =>
		{
			// With the OUTPUT clause off, EF Core reads back generated values by a separate query
			// after inserts and updates. This keeps saves working on SQL Server tables that have
			// triggers; the same switch is repeated for every table below.
			tb.UseSqlOutputClause(false);
		});
		config.HasKey(t => t.ID);
		config.Property(t => t.ID).ValueGeneratedOnAdd();
		config.Property(t => t.RequestId);
		config.Property(t => t.ResponseText).HasColumnType("nvarchar(max)");
		config.Property(t => t.InputText).HasColumnType("nvarchar(max)");
		config.Property(t => t.UserInstructions).HasColumnType("nvarchar(max)");

		// The log points at the session's SessionId rather than its primary key, so EF Core makes
		// SessionId an alternate key on the session entity. WithMany() without a lambda leaves no
		// collection navigation on the session side.
		config.HasOne(t => t.Session)
			.WithMany()
			.HasForeignKey(t => t.SessionId)
			.HasPrincipalKey(t => t.SessionId)
			.OnDelete(DeleteBehavior.NoAction);

		// The filter lets rows with a null SessionId or StepNumber coexist. Without it, SQL Server
		// treats NULLs as equal in a unique index and would allow only one such row. Example: two
		// rows with SessionId 7, StepNumber 3 are rejected, while any number of rows with
		// StepNumber null are accepted.
		config.HasIndex(t => new { t.SessionId, t.StepNumber })
		  .IsUnique()
		  .HasFilter("[SessionId] IS NOT NULL AND [StepNumber] IS NOT NULL");

		// RequestId is both the foreign key here and an alternate key on AiUsageLedgerEntry, so
		// each log entry matches at most one ledger entry with the same RequestId.
		config.HasOne(t => t.UsageLedgerEntry)
			.WithOne()
			.HasForeignKey<AiContentLogEntry>(t => t.RequestId)
			.HasPrincipalKey<AiUsageLedgerEntry>(t => t.RequestId)
			.OnDelete(DeleteBehavior.NoAction);

		// Enforce one-to-one at DB:
		config.HasIndex(t => t.RequestId).IsUnique();
	}

	protected virtual void MapFristenregeln(EntityTypeBuilder<Fristenregel> config)
	{
		config.ToTable("Fristenregeln", QbaseSchemaName, tb =>
		{
			tb.UseSqlOutputClause(false);
		});
		config.HasKey(t => t.ID);
		config.Property(t => t.ID).ValueGeneratedOnAdd();
		config.Property(t => t.MandantID);
		config.Property(t => t.Bezeichnung);
		config.Property(t => t.Beschreibung);
		config.Property(t => t.Eigenschaften);
		config.Property(t => t.Status);
		config.Property(t => t.ValiderTyp);

		// IsRequired(false) allows rules with no MandantID.
		config.HasOne(t => t.Mandant)
			.WithMany(t => t.Fristenregeln)
			.HasForeignKey(t => t.MandantID)
			.IsRequired(false)
			.OnDelete(DeleteBehavior.NoAction);

		config.ConfigureTechDatenProperty(false, false);
	}

	protected virtual void MapFristenregelZuordnungen(EntityTypeBuilder<FristenregelZuordnung> config)
	{
		config.ToTable("FristenregelZuordnungen", QbaseSchemaName, tb =>
		{
			tb.UseSqlOutputClause(false);
		});
		config.HasKey(t => t.ID);
		config.Property(t => t.ID).ValueGeneratedOnAdd();
		config.Property(t => t.FristenregelID);
		config.Property(t => t.Typ);
		config.Property(t => t.EntityID);
		config.Property(t => t.Eigenschaften);

		config.ConfigureTechDatenProperty(false, false);
	}

	protected virtual void MapFristen(EntityTypeBuilder<Frist> config)
	{
		config.ToTable("Fristen", QbaseSchemaName, tb =>
		{
			tb.UseSqlOutputClause(false);
		});
		config.HasKey(t => t.ID);
		config.Property(t => t.ID).ValueGeneratedOnAdd();
		config.Property(t => t.Anlageart);
		config.Property(t => t.ArtID);
		config.Property(t => t.MandantID);
		config.Property(t => t.Bemerkungen);
		config.Property(t => t.Bezeichnung);
		config.Property(t => t.Dokumentart);
		config.Property(t => t.Dokumenteingangsart);
		config.Property(t => t.DokumentID);
		config.Property(t => t.FristBerechnung);
		config.Property(t => t.FristDatum);
		config.Property(t => t.FristendeDatum);
		config.Property(t => t.FristendeZeit);
		config.Property(t => t.Grundlage);
		config.Property(t => t.ReferenceEntityKey);
		config.Property(t => t.ReferenceEntityType);
		config.Property(t => t.SubReferenceEntityKey);
		config.Property(t => t.SubReferenceEntityType);
		config.Property(t => t.Vorfrist1Datum);
		config.Property(t => t.Vorfrist2Datum);
		config.Property(t => t.Status);
		config.Property(t => t.StatusDetails);
		config.Property(t => t.AusführendePersonID);
		config.Property(t => t.ZuweisendePersonID);
		config.Property(t => t.ZuweisungDatum);
		config.Property(t => t.Eigenschaften);

		// Fristenarten configures this same Art/ArtID relationship from the other side, with
		// IsRequired(true). Both definitions must stay consistent, or model building reports a
		// conflict.
		config.HasOne(t => t.Art)
			.WithMany(t => t.Fristen)
			.HasForeignKey(t => t.ArtID)
			.OnDelete(DeleteBehavior.NoAction);

		// Unlike the Fristenregel and Fristenart mappings, this does not call IsRequired. Whether
		// MandantID may be null therefore follows the property's own nullability.
		config.HasOne(t => t.Mandant)
			.WithMany(t => t.Fristen)
			.HasForeignKey(t => t.MandantID)
			.OnDelete(DeleteBehavior.NoAction);

		config.HasOne(t => t.AusführendePerson)
			.WithMany(t => t.FristenAusführung)
			.HasForeignKey(t => t.AusführendePersonID)
			.OnDelete(DeleteBehavior.NoAction);

		config.HasOne(t => t.ZuweisendePerson)
			.WithMany(t => t.FristenZuweisung)
			.HasForeignKey(t => t.ZuweisendePersonID)
			.OnDelete(DeleteBehavior.NoAction);


		config.ConfigureTechDatenProperty(false, false);
	}

	/// <summary>
	/// Each row ties one Frist to one Zuständigkeit and one Zuständigkeitsart. All three links are
	/// many-to-one and use NoAction.
	/// </summary>
	protected virtual void MapFristZustReferenzen(EntityTypeBuilder<FristZustReferenz> config)
	{
		config.ToTable("FristZustReferenzen", QbaseSchemaName, tb =>
		{
			tb.UseSqlOutputClause(false);
		});
		config.HasKey(t => t.ID);
		config.Property(t => t.ID).ValueGeneratedOnAdd();
		config.Property(t => t.FristID);
		config.Property(t => t.ZuständigkeitID);
		config.Property(t => t.ZuständigkeitsartID);

		config.HasOne(t => t.Frist)
			.WithMany(t => t.ZustReferenzen)
			.HasForeignKey(t => t.FristID)
			.OnDelete(DeleteBehavior.NoAction);

		config.HasOne(t => t.Zuständigkeit)
			.WithMany(t => t.FristZustReferenzen)
			.HasForeignKey(t => t.ZuständigkeitID)
			.OnDelete(DeleteBehavior.NoAction);

		config.HasOne(t => t.Zuständigkeitsart)
			.WithMany(t => t.FristZustReferenzen)
			.HasForeignKey(t => t.ZuständigkeitsartID)
			.OnDelete(DeleteBehavior.NoAction);

		config.ConfigureTechDatenProperty(false, false);
	}

	protected virtual void MapFristenarten(EntityTypeBuilder<Fristenart> config)
	{
		config.ToTable("Fristenarten", QbaseSchemaName, tb =>
		{
			tb.UseSqlOutputClause(false);
		});
		config.HasKey(t => t.ID);
		config.Property(t => t.ID).ValueGeneratedOnAdd();
		config.Property(t => t.Bemerkungen);
		config.Property(t => t.Bezeichnung);
		config.Property(t => t.FristdatumSichtbar);
		config.Property(t => t.Verschiebung);
		config.Property(t => t.Vorfrist1Sichtbar);
		config.Property(t => t.Vorfrist2Sichtbar);
		config.Property(t => t.MandantID);
		config.Property(t => t.Eigenschaften);

		// The prefix flattens each value object into columns named AbstandVorfrist1_Value and
		// AbstandVorfrist1_Variable, the same names the seed data below sets directly.
		config.ComplexPropertyValueType(t => t.AbstandVorfrist1, "AbstandVorfrist1_", false);
		config.ComplexPropertyValueType(t => t.AbstandVorfrist2, "AbstandVorfrist2_", false);


		config.HasOne(t => t.Mandant)
			.WithMany(t => t.Fristenarten)
			.HasForeignKey(t => t.MandantID)
			.IsRequired(false)
			.OnDelete(DeleteBehavior.NoAction);

		// Declared as required, so every Frist must reference an existing Fristenart.
		config.HasMany(t => t.Fristen)
			.WithOne(t => t.Art)
			.HasForeignKey(t => t.ArtID)
			.IsRequired(true)
			.OnDelete(DeleteBehavior.NoAction);

		config.ConfigureTechDatenProperty(false, false);

		// Anonymous objects are used so the flattened complex-property columns can be filled by
		// column name. The enum unit is stored as its int value. Fixed IDs 1 to 3 let migrations
		// insert the rows once and update them when values here change. MandantID is left unset,
		// and the optional Mandant relationship permits the resulting null. Example: row 3 stores
		// 14 days for the first Vorfrist and 5 days for the second. Row 1 stores null for both,
		// matching its remark that nothing is calculated automatically.
		config.HasData(
			new
			{
				ID = 1,
				Bezeichnung = "Manuelle Frist",
				AbstandVorfrist1_Value = (double?)null,
				AbstandVorfrist1_Variable = (int)ZeitraumEinheiten.Tage,
				AbstandVorfrist2_Value = (double?)null,
				AbstandVorfrist2_Variable = (int)ZeitraumEinheiten.Tage,
				Bemerkungen = "automatisch generierte Fristenart\r\nDie Fristen und Vorfristen werden nicht automatisch berechnet.",
				FristdatumSichtbar = false,
				Vorfrist1Sichtbar = false,
				Vorfrist2Sichtbar = false,
				Verschiebung = FristVerschiebungsarten.keine
			},
			new
			{
				ID = 2,
				Bezeichnung = "5-Tage-Frist",
				AbstandVorfrist1_Value = 5,
				AbstandVorfrist1_Variable = (int)ZeitraumEinheiten.Tage,
				AbstandVorfrist2_Value = (double?)null,
				AbstandVorfrist2_Variable = (int)ZeitraumEinheiten.Tage,
				Bemerkungen = "automatisch generierte Fristenart\r\nDie Vorfrist beginnt fünf Tage vor dem Fristende.",
				FristdatumSichtbar = true,
				Vorfrist1Sichtbar = true,
				Vorfrist2Sichtbar = false,
				Verschiebung = FristVerschiebungsarten.VorherigerWerktag
			},
			new
			{
				ID = 3,
				Bezeichnung = "14-Tage-Frist mit 5-Tage-Vorfrist",
				AbstandVorfrist1_Value = 14,
				AbstandVorfrist1_Variable = (int)ZeitraumEinheiten.Tage,
				AbstandVorfrist2_Value = 5,
				AbstandVorfrist2_Variable = (int)ZeitraumEinheiten.Tage,
				Bemerkungen = "automatisch generierte Fristenart\r\nDie erste Vorfrist beginnt 14 Tage, die zweite Vorfrist fünf Tage vor dem Fristende.",
				FristdatumSichtbar = true,
				Vorfrist1Sichtbar = true,
				Vorfrist2Sichtbar = true,
				Verschiebung = FristVerschiebungsarten.VorherigerWerktag
			});
	}

}
