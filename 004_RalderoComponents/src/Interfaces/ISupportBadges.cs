/*
 * A host holds a nullable, settable badge collection and a read-only Visibility for the whole set.
 */
using System.Collections.ObjectModel;
using System.Windows;

namespace Raldero.Components.Interfaces
{
    public interface ISupportBadges
    {
        Visibility ShowBadgesVisibility { get; }
        ObservableCollection<ISupportBadge>? Badges { get; set; }
    }
}
