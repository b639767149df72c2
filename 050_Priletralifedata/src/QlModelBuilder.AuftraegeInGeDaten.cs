/*
 * Maps an Auftrag's InGe data to its own table as a one-to-one extension that shares the Auftrag's
 * key, so each Auftrag has at most one such row.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Priletra.life.data
{
    public partial class QlModelBuilder
    {
        protected virtual void MapAuftraegeInGeDaten(EntityTypeBuilder<AuftraegeInGeDaten> config)
        {
            config.ToTable("AuftraegeInGeDaten", QbaseSchemaName, t => t.UseSqlOutputClause(false));

            // AuftragID is both primary and foreign key, so no separate ID is generated and the
            // row's key always equals its Auftrag's ID.
            config.HasKey(p => p.AuftragID);

            config.Property(p => p.AuftragID);
            config.Property(p => p.Kursart);
            config.Property(p => p.Kursabschnitt);
            config.Property(p => p.BamfZulassungsstatus);
            config.Property(p => p.TeilnahmeFahrtkostenmodell);
            config.Property(p => p.IsDtz);
            config.Property(p => p.KompAS);
            config.Property(p => p.MinVergütung);
            config.Property(p => p.Vergabe);
            config.Property(p => p.VergabeErstattungssatz);
            // The lengths set on Kurskennung, MeldungUser and the Dtz numbers cap those column
            // sizes. The properties with no further calls keep the column type and nullability
            // that EF Core's conventions derive from their CLR types.
            config.Property(p => p.Kurskennung).HasMaxLength(50);
            config.Property(p => p.MeldungDatum);
            config.Property(p => p.MeldungUser).HasMaxLength(4);
            config.Property(p => p.DtzAuftragsnummer).HasMaxLength(50);
            config.Property(p => p.DtzBogennummer).HasMaxLength(50);
            config.Property(p => p.Meldedatum);
            config.Property(p => p.Kursausprägung);
            config.Property(p => p.Prüfungstag);
            config.Property(p => p.Eigenschaften);
            config.Property(p => p.UeGesamt);
            config.Property(p => p.ProduktTeamTeaching);
            config.Property(p => p.ProduktTeamTeachingPraxis);

            // The generic argument marks AuftraegeInGeDaten as the dependent side. In a one-to-one
            // relation, EF Core cannot tell which side holds the foreign key from the navigations
            // alone.
            config.HasOne(p => p.Auftrag).WithOne(p => p.InGeDaten).HasForeignKey<AuftraegeInGeDaten>(p => p.AuftragID);
        }
    }
}
