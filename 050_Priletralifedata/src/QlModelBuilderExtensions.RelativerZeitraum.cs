/*
 * Maps a relative-period value's Wert and Einheit to nullable columns named by a shared prefix
 * plus the member name, for either an owned navigation or a complex property.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data;

internal static partial class QlModelBuilderExtensions
{
    private sealed partial class RelativerZeitraumColumns<TEntity> where TEntity : class
    {
        internal void Configure(OwnedNavigationBuilder<TEntity, RelativerZeitraumType> b)
        {
            // With prefix "Frist" the columns become FristWert and FristEinheit.
            b.Property(x => x.Wert).HasColumnName(columnNamePrefix + nameof(RelativerZeitraumType.Wert)).IsRequired(false);
            b.Property(x => x.Einheit).HasColumnName(columnNamePrefix + nameof(RelativerZeitraumType.Einheit)).IsRequired(false);
        }

        internal void Configure(ComplexPropertyBuilder<RelativerZeitraumType> b)
        {
            b.Property(x => x.Wert).HasColumnName(columnNamePrefix + nameof(RelativerZeitraumType.Wert)).IsRequired(false);
            b.Property(x => x.Einheit).HasColumnName(columnNamePrefix + nameof(RelativerZeitraumType.Einheit)).IsRequired(false);
            // The complex property itself is required, though both of its columns stay nullable.
            b.IsRequired();
        }
    }
}
