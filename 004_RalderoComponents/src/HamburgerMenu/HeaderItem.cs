/*
 * Content-based header entry that can show a badge: ShowBadge drives a derived Visibility, while
 * the badge content and kind are plain stored values that a view binds to.
 */
using Raldero.Components.HamburgerMenu.Models;
using Raldero.Components.Interfaces;
using System.Windows;

namespace Raldero.Components.HamburgerMenu
{
    public class HeaderItem : ContentItemModelWithBase, IHamburgerMenuItem, ISupportBadge
    {
        public bool ShowBadge
        {
            get => GetValue<bool>();
            // After storing the new flag, the callback raises PropertyChanged for
            // ShowBadgeVisibility, because that property is computed and would otherwise not tell
            // bindings to refresh.
            set => SetValue(value, () => RaisePropertyChanged(nameof(ShowBadgeVisibility)));
        }

        public Visibility ShowBadgeVisibility
        {
            get
            {
                if (!ShowBadge)
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Always returns an empty string, so this header never shows a badge tooltip.
        /// </summary>
        public string BadgeToolTip => string.Empty;

        public object BadgeContent
        {
            get => GetValue<object>();
            set => SetValue(value);
        }

        public DevExpress.Xpf.Core.BadgeKind BadgeKind
        {
            get => GetValue<DevExpress.Xpf.Core.BadgeKind>();
            set => SetValue(value);
        }

        public HeaderItem(object content)
            : base(content)
        {
        }
    }
}
