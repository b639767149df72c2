/*
 * Configures how EF Core stores AuftraegeDurchführungsorte rows, each linking one Auftrag to one
 * Standort, with a validity period and technical data mapped through shared helpers.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Priletra.life.data
{
    public partial class QlModelBuilder
    {
        protected virtual void MapAuftraegeDurchführungsorte(EntityTypeBuilder<AuftraegeDurchführungsorte> config)
        {
            // Turning off the OUTPUT clause makes the SQL Server provider read back the generated
            // ID by another route, which SQL Server needs when a table has triggers.
            config.ToTable("AuftraegeDurchführungsorte", QbaseSchemaName, t => t.UseSqlOutputClause(false));

            config.HasKey(p => p.ID);
            config.Property(p => p.ID).ValueGeneratedOnAdd();

            config.Property(p => p.AuftragID);
            config.Property(p => p.StandortID);
            config.Property(p => p.Bemerkungen).HasMaxLength(1000);
            config.Property(p => p.BamfZulassungsstatus);

            config.ComplexPropertyValueType(p => p.Gültigkeitszeitraum, "Gültigkeitszeitraum", false);
            config.ConfigureTechDatenProperty(true, false);

            // Both relations are many-to-one, so one Auftrag or one Standort can have several
            // Durchführungsorte.
            config.HasOne(p => p.Auftrag).WithMany(p => p.Durchführungsorte).HasForeignKey(p => p.AuftragID);
            config.HasOne(p => p.Standort).WithMany(p => p.AuftraegeDurchführungsorte).HasForeignKey(p => p.StandortID);
        }
    }
}
