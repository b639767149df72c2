using System.Collections.ObjectModel;
using System.Windows;
using DevExpress.Xpf.Core;

namespace Raldero.Infrastructure.Interfaces
{
    /// <summary>
    /// Interface für BadgedEdit
    /// teilt mit ob ein Badge angezeigt wird oder nicht
    /// </summary>
    public interface ISupportBadge
    {
        /// <summary>
        /// ShowBadgeVisibility is the read-only view of ShowBadge for XAML binding.
        /// </summary>
        bool ShowBadge { get; set; }
        Visibility ShowBadgeVisibility { get; }
        string BadgeToolTip { get; }
        object BadgeContent { get; set; }
        BadgeKind BadgeKind { get; set; }
    }

    /// <summary>
    /// Holds several badges for one item; the collection is settable, so bindings must handle
    /// replacement.
    /// </summary>
    public interface ISupportBadges
    {
        Visibility ShowBadgesVisibility { get; }

        ObservableCollection<ISupportBadge> Badges { get; set; }
    }
}
