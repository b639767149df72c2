/*
 * Menu item view models for the attendance reconciliation editor. AwMenuItemViewModel represents
 * one attendance key, with its caption, colours, symbol and a command whose parameter type is the
 * item. AwSubMenuItemViewModel groups further items under a fixed caption. HeaderMenuItemViewModel
 * holds a back-reference to the editor. StaticMenuItemViewModel pairs an icon key and a caption
 * with a parameterless command. All of them derive from MenuItemViewModelBase, which supplies
 * Caption and turns change tracking off.
 */
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using DevExpress.Mvvm.Native;
using DevExpress.Xpf.WindowsUI.Navigation;

using seltania.controls.Charting.Addins.Geometry;

using Raldero.Components.Commands;
using Raldero.Components.Controls;
using Raldero.Components.Global.UI;
using Raldero.Components.IO;
using Raldero.Components.Secretary;
using Raldero.Components.UI;
using Raldero.Components.UI.Messsages;
using Raldero.Components.Utilities;
using Raldero.Infrastructure;
using Priletra.life.Applications;
using Priletra.life.Content.Anmeldung.Context;
using Priletra.life.Content.Aufsichtsrats;
using Priletra.life.Content.Aw;
using Priletra.life.Extensions;
using Priletra.life.Services;
using Priletra.life.Services.Attendance;
using Priletra.life.Services.Privileges;
using Priletra.life.Types;
using Priletra.life.Types.Enums;

namespace Priletra.life.Content.Aw
{
    public class AwMenuItemViewModel : MenuItemViewModelBase
    {
        /// <summary>
        /// Keeps the source entity next to the ID, caption, colours and symbol that the constructor
        /// copies out of it. Because it is internal, only this assembly can reach it.
        /// </summary>
        internal data.EntityClasses.Anwesenheitsschluessel OriginalItem;
        public AwMenuItemViewModel(data.EntityClasses.Anwesenheitsschluessel Key, RelayCommand<AwMenuItemViewModel> Command)
        {
            OriginalItem = Key;
            ID = Key.ID;
            Caption = Key.Bezeichnung;
            // The colours are taken over as the entity's strings and are not parsed or checked
            // here.
            Foreground = Key.FarbeVordergrund;
            Background = Key.FarbeHintergrund;
            Symbol = Key.Symbol;

            // The command is only stored here and is not executed.
            this.Command = Command;
        }

        public int ID { get; set; }
        public string Foreground { get; set; }
        public string Background { get; set; }
        public string Symbol { get; set; }
        public RelayCommand<AwMenuItemViewModel> Command { get; set; }
    }

    public class AwSubMenuItemViewModel : MenuItemViewModelBase
    {
        public AwSubMenuItemViewModel(IEnumerable<MenuItemViewModelBase> Items)
        {
            Caption = "Weitere Ausprägungen";
            // The child items are kept as the given sequence and not copied, so they may contain
            // any mix of the menu item types.
            this.Items = Items;
        }

        public IEnumerable<MenuItemViewModelBase> Items { get; set; }
    }

    public class HeaderMenuItemViewModel : MenuItemViewModelBase
    {
        public HeaderMenuItemViewModel(AnwesenheitAbgleichEditViewModel Parent)
        {
            // The reference to the editor lets a header template reach the editor's state.
            this.Parent = Parent;
        }

        public AnwesenheitAbgleichEditViewModel Parent { get; set; }
    }

    public abstract class MenuItemViewModelBase : ViewModelBase
    {
        public string Caption { get; set; }

        /// <summary>
        /// Change tracking is off for every menu item type, because they only carry display data
        /// and commands.
        /// </summary>
        protected override bool ChangeTrackingEnabled => false;
    }

    public class StaticMenuItemViewModel : MenuItemViewModelBase
    {
        public StaticMenuItemViewModel(string IconKey, string Caption, RelayCommand Command)
        {
            this.IconKey = IconKey;
            this.Caption = Caption;
            this.Command = Command;
        }

        public string IconKey { get; set; }
        public RelayCommand Command { get; set; }
    }
}
