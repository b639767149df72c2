/*
 * Configures the central Auftraege table: column limits, required texts, two value-type groups and
 * technical data. It also sets the foreign keys that tie an Auftrag to its Mandant, Angebot,
 * Produkt, Typ, Standort, Agh products and Agh invoice templates. The Durchführungsorte and
 * InGeDaten mappings point back at this table through the Auftrag navigation used here.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Priletra.life.data
{
    public partial class QlModelBuilder
    {
        protected virtual void MapAuftraege(EntityTypeBuilder<Auftraege> config)
        {
            // As in the other mappings, the OUTPUT clause is switched off, so inserts fetch the
            // generated ID without it.
            config.ToTable("Auftraege", QbaseSchemaName, t => t.UseSqlOutputClause(false));

            config.HasKey(p => p.ID);
            config.Property(p => p.ID).ValueGeneratedOnAdd();

            config.Property(p => p.MandantenID);
            config.Property(p => p.ProdukteID);
            config.Property(p => p.AngeboteID);
            config.Property(p => p.VerwendetStufen);
            // IsRequired makes Leistungstitel and Anzeigename non-nullable columns, so the
            // database rejects an Auftrag with either one null. Anzeigename is also capped at 255
            // characters.
            config.Property(p => p.Leistungstitel).IsRequired();
            config.Property(p => p.Anzeigename).HasMaxLength(255).IsRequired();
            config.Property(p => p.GesetzlicheGrundlage);
            config.Property(p => p.Leistungsbeschreibung);
            config.Property(p => p.AnzahlTnMax);
            config.Property(p => p.AnzahlTnMin);
            config.Property(p => p.Auftragsdatum);
            config.Property(p => p.Kostenstelle);
            config.Property(p => p.TypID);
            config.Property(p => p.StandortID);
            config.Property(p => p.AuftragsNrIntern).HasMaxLength(50);
            config.Property(p => p.AuftragsNrDebitor).HasMaxLength(50);
            config.Property(p => p.Zeitmodell);
            config.Property(p => p.Schulferien);
            config.Property(p => p.AghKontoMaE);
            config.Property(p => p.AghKontoMkp);
            config.Property(p => p.AghKontoFk);
            config.Property(p => p.AghReVorlageID);
            config.Property(p => p.AghReVorlageTnID);
            config.Property(p => p.AghKontoVz);
            config.Property(p => p.Eigenschaften);
            config.Property(p => p.AghProduktMaeID);
            config.Property(p => p.AghProduktMkpID);
            config.Property(p => p.AghProduktFkID);
            config.Property(p => p.AghProduktVzID);

            // Controlling omits the third helper argument that Zeitraum and the other mappings
            // pass as false, so it takes the helper's default.
            config.ComplexPropertyValueType(p => p.Controlling, "Controlling");
            config.ComplexPropertyValueType(p => p.Zeitraum, "Zeitraum", false);
            config.ConfigureTechDatenProperty(true, false);

            // Each relation is many-to-one and uses the named ID property as its foreign key.
            // Whether the relation is optional follows from that property's nullability.
            config.HasOne(p => p.Angebot).WithMany(p => p.Auftraege).HasForeignKey(p => p.AngeboteID);
            config.HasOne(p => p.Typ).WithMany(p => p.Auftraege).HasForeignKey(p => p.TypID);
            config.HasOne(p => p.Standort).WithMany(p => p.Auftraege).HasForeignKey(p => p.StandortID);
            config.HasOne(p => p.Mandant).WithMany(p => p.Auftraege).HasForeignKey(p => p.MandantenID);
            // The four Agh product relations and the two invoice-template relations each name a
            // distinct inverse collection. This lets EF Core keep them apart when several foreign
            // keys lead to the same principal type.
            config.HasOne(p => p.AghProduktFk).WithMany(p => p.AuftraegeFk).HasForeignKey(p => p.AghProduktFkID);
            config.HasOne(p => p.AghProduktMae).WithMany(p => p.AuftraegeMae).HasForeignKey(p => p.AghProduktMaeID);
            config.HasOne(p => p.AghProduktMkp).WithMany(p => p.AuftraegeMkp).HasForeignKey(p => p.AghProduktMkpID);
            config.HasOne(p => p.AghProduktVz).WithMany(p => p.AuftraegeVz).HasForeignKey(p => p.AghProduktVzID);
            config.HasOne(p => p.Produkt).WithMany(p => p.Auftraege).HasForeignKey(p => p.ProdukteID);
            config.HasOne(p => p.AghReVorlage).WithMany(p => p.AufträgeAghRe).HasForeignKey(p => p.AghReVorlageID);
            config.HasOne(p => p.AghReVorlageTn).WithMany(p => p.AufträgeAghReTn).HasForeignKey(p => p.AghReVorlageTnID);
        }
    }
}
