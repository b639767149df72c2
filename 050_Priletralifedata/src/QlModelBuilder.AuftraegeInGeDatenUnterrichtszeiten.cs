/*
 * Maps the lesson times that belong to an Auftrag's InGe data. Each row holds a weekday, an hour
 * count and a form, plus break and lesson times mapped through the shared value-type helper.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Priletra.life.data
{
    public partial class QlModelBuilder
    {
        protected virtual void MapAuftraegeInGeDatenUnterrichtszeiten(EntityTypeBuilder<AuftraegeInGeDatenUnterrichtszeiten> config)
        {
            config.ToTable("AuftraegeInGeDatenUnterrichtszeiten", QbaseSchemaName, t => t.UseSqlOutputClause(false));

            config.HasKey(p => p.ID);
            config.Property(p => p.ID).ValueGeneratedOnAdd();

            // InGeDatenAuftragID points at the InGe row's key, which is the Auftrag's ID, so
            // several time rows can hang off the InGe data of one Auftrag.
            config.Property(p => p.InGeDatenAuftragID);
            config.Property(p => p.Wochentag);
            config.Property(p => p.Stundenzahl);
            config.Property(p => p.Form);

            config.ComplexPropertyValueType(p => p.Pausenzeit, "Pausenzeit", false);
            config.ComplexPropertyValueType(p => p.Unterrichtszeit, "Unterrichtszeit", false);

            config.HasOne(p => p.InGeDaten).WithMany(p => p.Unterrichtszeiten).HasForeignKey(p => p.InGeDatenAuftragID);
        }
    }
}
