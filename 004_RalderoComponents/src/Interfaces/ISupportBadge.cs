/*
 * An element exposes a single badge: a show switch, a read-only Visibility and tooltip, nullable
 * content, and a DevExpress badge kind.
 */
using System.Windows;

namespace Raldero.Components.Interfaces
{
    public interface ISupportBadge
    {
        bool ShowBadge { get; set; }
        Visibility ShowBadgeVisibility { get; }
        string BadgeToolTip { get; }
        object? BadgeContent { get; set; }

        DevExpress.Xpf.Core.BadgeKind BadgeKind { get; set; }
    }
}
