/*
 * A GlyphUiCommand that also holds an array of action items for a popup menu. Each constructor
 * mirrors one GlyphUiCommand constructor, lets it resolve the icon and colours, and then stores
 * the items.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.WindowsUI;
using Priletra.life.Resources;
using Priletra.life.Infrastructure;
using Ql.Events;
using DevExpress.Mvvm.Native;
using System.Windows;
using DevExpress.Xpf.Core.Native;
using System.Windows.Media;
using Priletra.life.Keys;
using Raldero.Types;
using Priletra.life.Types;
using Priletra;
using Raldero.Components.ActionMenu;

namespace Raldero.Components.Dialogs
{
    public class PopupMenuUiCommand : GlyphUiCommand
    {
        public PopupMenuUiCommand(string IconResourceKey, ActionItemBase[] menuItemsSource) : base(IconResourceKey)
        {
            // The array reference is stored as given, and null is accepted.
            MenuItemsSource = menuItemsSource;
        }
        public PopupMenuUiCommand(Brush BackgroundColor, string IconResourceKey, ActionItemBase[] menuItemsSource) : base(BackgroundColor, IconResourceKey)
        {
            MenuItemsSource = menuItemsSource;
        }
        public PopupMenuUiCommand(string BackgroundResourceKey, string IconResourceKey, ActionItemBase[] menuItemsSource) : base(BackgroundResourceKey, IconResourceKey)
        {
            MenuItemsSource = menuItemsSource;
        }
        public PopupMenuUiCommand(Brush BackgroundColor, Brush ForegroundColor, string IconResourceKey, ActionItemBase[] menuItemsSource) : base(BackgroundColor, ForegroundColor, IconResourceKey)
        {
            MenuItemsSource = menuItemsSource;
        }
        public PopupMenuUiCommand(string BackgroundResourceKey, string ForegroundResourceKey, string IconResourceKey, ActionItemBase[] menuItemsSource) : base(BackgroundResourceKey, ForegroundResourceKey, IconResourceKey)
        {
            MenuItemsSource = menuItemsSource;
        }

        /// <summary>
        /// The array is kept in the base's property store, so assigning a new array raises change
        /// notification; changing elements inside the same array does not.
        /// </summary>
        public ActionItemBase[] MenuItemsSource
        {
            get => GetValue<ActionItemBase[]>();
            set => SetValue(value);
        }
    }
}
