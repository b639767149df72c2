/*
 * A glyph command that carries a popup list of action items, plus a factory for the standard
 * extra-actions button. Every constructor passes its arguments unchanged to PopupMenuUiCommand,
 * which resolves the colours and the icon and stores the items.
 */
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.WindowsUI;
using Priletra.life.Infrastructure;
using Priletra.life.Resources;
using Raldero.Components.ActionMenu;
using Raldero.Components.Commands;
using Raldero.Components.Windows;
using Ql.Events;
using Raldero.Types;
using System.Windows;
using System.Windows.Media;

namespace Raldero.Components.Dialogs
{
    public class ActionMenuUiCommand : PopupMenuUiCommand
    {
        public ActionMenuUiCommand(string IconResourceKey, ActionItemBase[] menuItemsSource) : base(IconResourceKey, menuItemsSource) { }
        public ActionMenuUiCommand(Brush BackgroundColor, string IconResourceKey, ActionItemBase[] menuItemsSource) : base(BackgroundColor, IconResourceKey, menuItemsSource) { }
        public ActionMenuUiCommand(string BackgroundResourceKey, string IconResourceKey, ActionItemBase[] menuItemsSource) : base(BackgroundResourceKey, IconResourceKey, menuItemsSource) { }
        public ActionMenuUiCommand(Brush BackgroundColor,Brush ForegroundColor, string IconResourceKey, ActionItemBase[] menuItemsSource) : base(BackgroundColor, ForegroundColor, IconResourceKey, menuItemsSource) { }
        public ActionMenuUiCommand(string BackgroundResourceKey, string ForegroundResourceKey, string IconResourceKey, ActionItemBase[] menuItemsSource) : base(BackgroundResourceKey, ForegroundResourceKey, IconResourceKey, menuItemsSource) { }

        /// <summary>
        /// The cast selects the string-key overload, and a null icon key makes GlyphUiCommand skip
        /// the icon lookup. The underscore in the caption marks A as the access key, and
        /// AllowCloseWindow false keeps the dialog open when the button is used.
        /// </summary>
        public static ActionMenuUiCommand Create(params ActionItemBase[] menuItemsSource) => new((string)null, menuItemsSource)
        {
            Caption = "Zusätzliche _Aktionen",
            AllowCloseWindow = false
        };
    }
}
