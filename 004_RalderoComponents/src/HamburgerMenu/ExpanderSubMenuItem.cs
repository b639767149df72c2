/*
 * Menu entry that expands to show its child items: the list starts empty at construction and a
 * view fills it, and an optional hint-line brush controls whether a hint line is shown.
 */
using Raldero.Infrastructure.Extensions;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using DevExpress.Xpf.Core.Native;
using Raldero.Components.HamburgerMenu.Models;

namespace Raldero.Components.HamburgerMenu
{
    public class ExpanderSubMenuItem : ContentItemModelWithBase, IHamburgerMenuItem
    {
        public ExpanderSubMenuItem(object content)
            : base(content)
        {
            this.Items = new List<IHamburgerMenuItem>();
        }

        public ExpanderSubMenuItem(object content, Brush hintLineBrush)
            : this(content)
        {
            // The cast throws InvalidCastException when a non-null brush that is not a
            // SolidColorBrush is passed; a null brush passes through and leaves HintLineBrush
            // null.
            this.HintLineBrush = (SolidColorBrush)hintLineBrush;
        }

        public List<IHamburgerMenuItem> Items { get; set; }

        public SolidColorBrush HintLineBrush { get; set; }

        /// <summary>
        /// Recomputed on each read from whether HintLineBrush is set, using the ToVisibility
        /// extension; changing HintLineBrush raises no change notification for this property.
        /// </summary>
        public Visibility HasHintLineBrushVisibility => (this.HintLineBrush != null).ToVisibility();
    }
}
