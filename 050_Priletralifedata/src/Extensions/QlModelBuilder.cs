/*
 * Extends the base Ereignisse mapping: MaßnahmeIdAndTnIdCalculated becomes a stored computed
 * column that joins both IDs as text, separated by a colon.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.data.Extensions;

public class QlModelBuilder : data.QlModelBuilder
{
    protected override void MapEreignisse(EntityTypeBuilder<Ereignisse> config)
    {
        base.MapEreignisse(config);
        config.Property(t => t.MaßnahmeIdAndTnIdCalculated)
            .HasComputedColumnSql("CONVERT(NVARCHAR(36), MaßnahmeCoSachID) + N':' + CONVERT(NVARCHAR(36), KundeCoSachID1)", true);
    }
}
