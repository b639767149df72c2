/*
 * Navigation menu entries plus a small caption model for their content. NavigationItem records
 * where to go (target type, name, parameter), what to run (command and parameter), context-menu
 * commands and badge state. Setting NavigationTarget copies the type's Name into HelpUrl, and
 * SortDataContext falls back to the navigation parameter when it has no value of its own.
 * ShowBadge notifies ShowBadgeVisibility so both stay in step for bindings. NavigationItemContent
 * offers Caption and SubCaption with change notification for use as an item's content.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Raldero.Components.HamburgerMenu.Models;
using System.Windows;
using Raldero.Components.Interfaces;

namespace Raldero.Components.HamburgerMenu
{
    /// <summary>
    /// Implements this library's menu-item interface and the DevExpress hamburger-menu item
    /// interface, so one instance can be used in both places.
    /// </summary>
    public class NavigationItem : SelectableItemModelBase, IHamburgerMenuItem, ISupportBadge, global::DevExpress.Xpf.WindowsUI.IHamburgerMenuItem
    {
        public NavigationItem(object content)
            : base(content)
        {
        }

        public System.Collections.Generic.IEnumerable<CommandItem> NavigationContextMenuItems
        {
            get { return GetProperty(() => NavigationContextMenuItems); }
            set { SetProperty(() => NavigationContextMenuItems, value); }
        }

        public string NavigationTargetName
        {
            get { return GetProperty(() => NavigationTargetName); }
            set { SetProperty(() => NavigationTargetName, value); }
        }

        public Type NavigationTarget
        {
            get { return GetProperty(() => NavigationTarget); }
            set
            {
                // Stored through SetValue with OnNavigationTargetChanged as the callback, so
                // HelpUrl is updated when the target is assigned.
                SetValue(value, OnNavigationTargetChanged);
            }
        }

        private void OnNavigationTargetChanged()
        {
            // A null target leaves HelpUrl as it was, so clearing the target does not clear the
            // help link.
            if (NavigationTarget != null)
            {
                // For example, a target of typeof(OrdersView) sets HelpUrl to "OrdersView"; Name
                // carries no namespace, and any HelpUrl set earlier is overwritten.
                HelpUrl = NavigationTarget.Name;
            }
        }

        public object NavigationTargetParameter
        {
            get { return GetProperty(() => NavigationTargetParameter); }
            set { SetProperty(() => NavigationTargetParameter, value); }
        }

        public object RightContent
        {
            get { return GetProperty(() => RightContent); }
            set { SetProperty(() => RightContent, value); }
        }

        public ICommand Command
        {
            get { return GetProperty(() => Command); }
            set { SetProperty(() => Command, value); }
        }

        public object CommandParameter
        {
            get { return GetProperty(() => CommandParameter); }
            set { SetProperty(() => CommandParameter, value); }
        }

        public object Payload
        {
            get { return GetProperty(() => Payload); }
            set { SetProperty(() => Payload, value); }
        }

        public string HelpUrl
        {
            get { return GetProperty(() => HelpUrl); }
            set { SetProperty(() => HelpUrl, value); }
        }

        /// <summary>
        /// After storing the new flag, the callback raises PropertyChanged for ShowBadgeVisibility
        /// so bindings to that computed value refresh.
        /// </summary>
        public bool ShowBadge
        {
            get => GetValue<bool>();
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
        /// Always returns an empty string, so no badge tooltip text is provided.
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

        public object SortDataContext
        {
            // When no value has been stored, or null was stored, the getter returns
            // NavigationTargetParameter; for example, with a parameter of 42 and nothing set here,
            // SortDataContext reads as 42.
            get => GetValue<object>() ?? NavigationTargetParameter;
            set => SetValue(value);
        }
    }

    /// <summary>
    /// Defines a simple content model for NavigationItems.
    /// </summary>
    public class NavigationItemContent : DevExpress.Mvvm.BindableBase
    {
        /// <summary>
        /// The constructors chain, so the two-string form sets Caption first and then SubCaption; a
        /// caption that is never passed stays null.
        /// </summary>
        public NavigationItemContent()
        {
        }

        public NavigationItemContent(string Caption) : this()
        {
            this.Caption = Caption;
        }

        public NavigationItemContent(string Caption, string SubCaption) : this(Caption)
        {
            this.SubCaption = SubCaption;
        }

        public string Caption
        {
            get { return GetProperty(() => Caption); }
            set { SetProperty(() => Caption, value); }
        }

        public string SubCaption
        {
            get { return GetProperty(() => SubCaption); }
            set { SetProperty(() => SubCaption, value); }
        }
    }
}
