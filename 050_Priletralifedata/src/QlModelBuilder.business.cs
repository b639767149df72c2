/*
 * Configures the Entity Framework Core mapping for six entity types: Teilnehmer, TeilnehmerFotos,
 * TeilnehmerInfos, TeilnehmerZustaendigkeiten, Termine and Textbausteine. Each protected virtual
 * method takes the entity's EntityTypeBuilder and first maps the entity to a table of the same
 * name in the schema held in QbaseSchemaName. It then sets keys, column lengths and required
 * flags, and wires the foreign-key relationships between the entities. Being virtual, any mapping
 * can be overridden in a subclass.
 */
using Microsoft.EntityFrameworkCore;
using System.Runtime.CompilerServices;
using System.Text.Json.Serialization;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data;

public partial class QlModelBuilder
{
	protected virtual void MapTeilnehmer(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<Teilnehmer> config)
	{
		// generated Mapper methods
		config.ToTable("Teilnehmer", QbaseSchemaName, tb => {
		// Turning off the OUTPUT clause makes EF Core read back generated values with a separate
		// statement on save, which is what SQL Server needs for tables with triggers; every table
		// in this class does the same.
		tb.UseSqlOutputClause(false);
		// Teilnehmer has no HasKey call, so its key comes from EF Core's convention of treating a
		// property named ID as the primary key.
		tb.Property(t => t.ID);
		});
		{ config.Property(t => t.MandantenID); };
		{ config.Property(t => t.Geschreddert); };
		{ config.Property(t => t.GeschreddertDatum); };
		{ config.Property(t => t.GeschreddertUser).HasMaxLength(4); };

		// mapper to navigation properties
		{
			// One Mandant has many Teilnehmer, joined through MandantenID.
			config.HasOne(t => t.Mandant)
				.WithMany(t => t.Teilnehmer)
				.HasForeignKey(t => t.MandantenID);
		};
	}

	protected virtual void MapTeilnehmerFotos(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<TeilnehmerFotos> config)
	{
		// generated Mapper methods
		config.ToTable("TeilnehmerFotos", QbaseSchemaName, tb => {
		tb.UseSqlOutputClause(false);
		});
		{ config.HasKey(t => t.TeilnehmerID); };
		{ config.Property(t => t.TeilnehmerID); };
		{ config.Property(t => t.PictureData).IsRequired(); };
		{ config.Property(t => t.Eigenschaften); };
		{ config.ConfigureTechDatenProperty(true, false); };

		// mapper to navigation properties
		{
			// The generic HasForeignKey form is needed in a one-to-one relationship because EF
			// Core cannot otherwise tell which side is the dependent. Here TeilnehmerFotos is the
			// dependent.
			config.HasOne(t => t.Person)
				.WithOne(t => t.Foto)
				.HasForeignKey<TeilnehmerFotos>(t => t.TeilnehmerID);
		};
	}

	protected virtual void MapTeilnehmerInfos(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<TeilnehmerInfos> config)
	{
		// generated Mapper methods
		config.ToTable("TeilnehmerInfos", QbaseSchemaName, tb => {
		tb.UseSqlOutputClause(false);
		});
		{ config.HasKey(t => t.TeilnehmerID); };
		{ config.Property(t => t.TeilnehmerID); };
		{ config.Property(t => t.Rechtskreis).HasMaxLength(20); };
		{ config.Property(t => t.RehaFall); };
		{ config.Property(t => t.Migrationshintergrund); };
		{ config.Property(t => t.ElternGetrennt); };
		{ config.Property(t => t.Bedarfsgemeinschaft); };
		{ config.Property(t => t.ALGII); };
		{ config.Property(t => t.ALGI); };
		{ config.Property(t => t.ALGIbis); };
		{ config.Property(t => t.Bemerkungen); };
		{ config.Property(t => t.Unterbringungsform); };
		{ config.Property(t => t.UnterbringungEinrichtungID); };
		{ config.Property(t => t.UnterbringungGruppenleiter).HasMaxLength(100); };
		{ config.Property(t => t.UnterbringungHaus).HasMaxLength(100); };
		{ config.Property(t => t.UnterbringungEinheit).HasMaxLength(100); };
		{ config.Property(t => t.UnterbringungZimmer).HasMaxLength(100); };
		{ config.Property(t => t.AmtsgerichtID); };
		{ config.Property(t => t.AmtsgerichtAz).HasMaxLength(20); };
		{ config.Property(t => t.AmtsgerichtBeschlussdatum); };
		{ config.Property(t => t.SorgerechtID); };
		{ config.Property(t => t.ZivilrechtlicherBetreuerID); };
		{ config.Property(t => t.BezugspersonID); };
		{ config.Property(t => t.KostenträgerWerkstattID); };
		{ config.Property(t => t.KostenträgerWerkstattAz).HasMaxLength(20); };
		{ config.Property(t => t.KostenträgerWerkstattSachbearbeiter).HasMaxLength(100); };
		{ config.Property(t => t.KostenträgerWohnheimID); };
		{ config.Property(t => t.KostenträgerWohnheimAz).HasMaxLength(20); };
		{ config.Property(t => t.KostenträgerWohnheimSachbearbeiter).HasMaxLength(100); };
		{ config.Property(t => t.Sozialhilfe); };
		{ config.Property(t => t.Härtefall); };
		{ config.Property(t => t.Arbeitserlaubnis); };
		{ config.Property(t => t.Aussiedler); };
		{ config.Property(t => t.Spätaussiedler); };
		{ config.Property(t => t.UnbegleiteterFlüchtling); };
		{ config.Property(t => t.UmfangBetreuung); };
		{ config.Property(t => t.LernortWohnen); };
		{ config.ComplexPropertyValueType(t => t.KostenträgerWerkstattZeitraum, "KostenträgerWerkstattZeitraum", false); };
		{ config.ComplexPropertyValueType(t => t.KostenträgerWohnheimZeitraum, "KostenträgerWohnheimZeitraum", false); };
		{ config.ComplexPropertyValueType(t => t.UnterbringungZeitraum, "UnterbringungZeitraum", false); };
		{ config.ConfigureTechDatenProperty(true, false); };

		// mapper to navigation properties
		{
			// Each relationship names its own inverse collection. This keeps EF Core from pairing
			// navigations ambiguously when one principal type is the target of several of these
			// foreign keys.
			config.HasOne(t => t.Amtsgericht)
				.WithMany(t => t.TeilnehmerInfosAmtsgericht)
				.HasForeignKey(t => t.AmtsgerichtID);
		};
		{
			config.HasOne(t => t.Bezugsperson)
				.WithMany(t => t.TeilnehmerInfosBezugsperson)
				.HasForeignKey(t => t.BezugspersonID);
		};
		{
			config.HasOne(t => t.KostenträgerWerkstatt)
				.WithMany(t => t.TeilnehmerInfosKostenträgerWerkstatt)
				.HasForeignKey(t => t.KostenträgerWerkstattID);
		};
		{
			config.HasOne(t => t.KostenträgerWohnheim)
				.WithMany(t => t.TeilnehmerInfosKostenträgerWohnheim)
				.HasForeignKey(t => t.KostenträgerWohnheimID);
		};
		{
			config.HasOne(t => t.Sorgerecht)
				.WithMany(t => t.TeilnehmerInfosSorgerecht)
				.HasForeignKey(t => t.SorgerechtID);
		};
		{
			config.HasOne(t => t.Unterbringungseinrichtung)
				.WithMany(t => t.TeilnehmerInfosUnterbringung)
				.HasForeignKey(t => t.UnterbringungEinrichtungID);
		};
		{
			config.HasOne(t => t.ZivilrechtlicherBetreuer)
				.WithMany(t => t.TeilnehmerInfosZivilrechtlicherBetreuer)
				.HasForeignKey(t => t.ZivilrechtlicherBetreuerID);
		};
		{
			// The one-to-one link back to Teilnehmer uses TeilnehmerID as the dependent's foreign
			// key, matching the key set above.
			config.HasOne(t => t.Teilnehmer)
				.WithOne(t => t.Zusatzinfos)
				.HasForeignKey<TeilnehmerInfos>(t => t.TeilnehmerID);
		};
	}

	protected virtual void MapTeilnehmerZustaendigkeiten(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<TeilnehmerZustaendigkeiten> config)
	{
		// generated Mapper methods
		config.ToTable("TeilnehmerZustaendigkeiten", QbaseSchemaName, tb => {
		tb.UseSqlOutputClause(false);
		// ID is the conventional key here too, and the table builder call adds no column setting
		// of its own.
		tb.Property(t => t.ID);
		});
		{ config.Property(t => t.TeilnahmeverlaufID); };

		// mapper to navigation properties
		{
			// One Teilnahmeverlauf has many TeilnehmerZustaendigkeiten rows through
			// TeilnahmeverlaufID.
			config.HasOne(t => t.Teilnahmeverlauf)
				.WithMany(t => t.Zustaendigkeiten)
				.HasForeignKey(t => t.TeilnahmeverlaufID);
		};
	}

	protected virtual void MapTermine(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<Termine> config)
	{
		// generated Mapper methods
		config.ToTable("Termine", QbaseSchemaName, tb => {
		tb.UseSqlOutputClause(false);
		});
		{ config.HasKey(t => t.ID); };
		{ config.Property(t => t.ID).ValueGeneratedOnAdd(); };
		{ config.Property(t => t.TnName).HasMaxLength(100); };
		{ config.Property(t => t.Kuerzel).HasMaxLength(4); };
		{ config.Property(t => t.Betreff).HasMaxLength(255); };
		{ config.Property(t => t.Inhalt); };
		{ config.Property(t => t.Erinnerung); };
		{ config.Property(t => t.Farbe); };
		{ config.Property(t => t.Ganztagsereignis); };
		{ config.Property(t => t.Intervall); };
		{ config.Property(t => t.Einheiten); };
		{ config.Property(t => t.WiederholungsID); };
		{ config.Property(t => t.Wiederholung).HasMaxLength(500); };
		{ config.Property(t => t.OriginalStartzeit); };
		{ config.Property(t => t.Datenschluessel); };
		{ config.Property(t => t.Eigenschaften).HasMaxLength(5000); };
		{ config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum", false); };
	}

	protected virtual void MapTextbausteine(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<Textbausteine> config)
	{
		// generated Mapper methods
		config.ToTable("Textbausteine", QbaseSchemaName, tb => {
		tb.UseSqlOutputClause(false);
		});
		{ config.HasKey(t => t.ID); };
		{ config.Property(t => t.ID).ValueGeneratedOnAdd(); };
		{ config.Property(t => t.Titel).IsRequired(); };
		{ config.Property(t => t.Text).IsRequired(); };
		{ config.Property(t => t.TextFormartiert); };
		{ config.Property(t => t.Token).HasMaxLength(50); };
		{ config.ConfigureTechDatenProperty(true, false); };
	}
}
