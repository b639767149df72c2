/*
 * Drives a page for one language-test order. Initialize picks up the active order from
 * AuftragContainer, builds a side menu with the single "Test-Teilnehmer" entry, adds a bottom-bar
 * button and selects the first menu entry. Later Initialize calls keep the menus and only reload
 * the current child view model. Bottom-bar and action-menu clicks all go through one
 * string-parameterized ActionCommand. The action menu lists the current child view model's actions
 * first, then this page's own entry.
 */
using System.Collections.ObjectModel;

using Priletra.life.Content.Auftrag.Stammdaten;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers.Permissions;
using Priletra.life.Navigation;
using Priletra.Navigator;

using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.HamburgerMenu;
using Raldero.Components.PageHeader;
using Raldero.Infrastructure.Messages;
using Raldero.Infrastructure.Security;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life.Content.Auftrag.InGe
{
    class BamfSprachtestMeldenPageViewModel : PermissionHamburgerMenuViewModelBase, ISupportsActionMenu
    {
        public const string ClassicPageName = "AuftraegeBearbeitenBamfSprachtestMeldenPage";

        public const string ViewPermissionId = "8057721F-978D-4DB2-802C-6622C6F3F636";
        public const string SendPermissionId = "50AF2EE0-D27E-4510-95E9-697282184A44";


        /// <summary>
        /// Set on every Initialize call and null before the first one, which keeps the
        /// "Transaktionen" command disabled.
        /// </summary>
        Auftraege Auftrag;


        public BamfSprachtestMeldenPageViewModel()
        {
            ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
        }

        public RelayCommand<string> ActionCommand { get; }

        /// <summary>
        /// "Auftragsdaten" is always enabled. "Transaktionen" needs an order, because the
        /// transactions page gets that order as its argument. Any other parameter is disabled.
        /// </summary>
        private bool ActionCommandCanExecute(string param)
        {
            return param switch
            {
                "Auftragsdaten" => true,
                "Transaktionen" => Auftrag is not null,
                _ => false,
            };
        }

        /// <summary>
        /// Unknown parameters throw, so a new menu parameter must be added here and in
        /// ActionCommandCanExecute.
        /// </summary>
        private void ActionCommandExecuted(string param)
        {
            switch (param)
            {
                case "Auftragsdaten":
                    NavigationProvider.NavigateToPage(typeof(AuftraegeBearbeitenPage), AuftraegeBearbeitenPage.GetTitle, PageManager.NewTabOption.AsksUser, [false]);
                    break;
                case "Transaktionen":
                    NavigationProvider.NavigateToPage(typeof(BamfTransaktionenPage), BamfTransaktionenPage.getTitle([Auftrag]), PageManager.NewTabOption.AsksUser, [Auftrag]);
                    break;
                default:
                    throw new NotImplementedException();
            }
        }

        public void Initialize(object args)
        {
            // Re-read on every call, so re-initializing picks up a newly activated order.
            Auftrag = AuftragContainer.AktivAuftrag;

            // The menus already exist from an earlier call, so only the shown child view model is
            // reloaded, with no load message.
            if (HamburgerMenuItems is not null)
            {
                GetCurrentViewModel<NavigationAwareDataViewModelBase>().LoadData(null);
                return;
            }

            if (HamburgerMenuItems is null)
            {
                ObservableCollection<IHamburgerMenuItem> temp = [];
                foreach (var item in InitializeMenuItems())
                {
                    temp.Add(item);
                    HamburgerMenuItems = temp;
                }
            }

            // ??= keeps bottom-bar items that are already built.
            HamburgerMenuBottomBarItems ??= new ReadOnlyCollection<IHamburgerMenuBottomBarItem>(InitializeBottomBarItems());

            // First() needs at least one menu item; InitializeMenuItems supplies exactly one.
            HamburgerMenuSelectedItem = HamburgerMenuItems.First();
        }



        public override IList<IHamburgerMenuItem> InitializeMenuItems()
        {
            List<IHamburgerMenuItem> items = [];

            items.Add(new NavigationItem("Test-Teilnehmer")
            {
                NavigationTarget = typeof(TestTnView),
                Glyph = "user-group-man-women-greyed-mail",
                ToolTipText = "Hier finden Sie alle aktiven oder wartenden Teilnehmer dieses Sprachtests."
            });

            return items;
        }


        public override IList<IHamburgerMenuBottomBarItem> InitializeBottomBarItems()
        {
            return
            [
                new BottomBarCommandItem()
                {
                    // Reuses ActionCommand with "Transaktionen", so this button stays disabled
                    // until an order is set.
                    Command = ActionCommand,
                    CommandParameter = "Transaktionen",
                    Glyph = "BAMF",
                    ToolTipText = "Hier finden Sie ihre durchgeführten Transaktionen mit dem BAMF."
                }
            ];
        }



        public override PageRightZuständigkeitart Zuständigkeitsart => PageRightZuständigkeitart.Andere;
        public override string ObjectPrefix => ClassicPageName;

        public override ViewPermission[] GetViewPermissions()
        {
            return [];
        }



        public ActionItemBase[] ActionMenuItems => GetActionMenu();

        /// <summary>
        /// Rebuilt on every read of ActionMenuItems. If the child view model offers two actions,
        /// the result has three, with "Auftragsstammdaten..." last.
        /// </summary>
        private ActionItemBase[] GetActionMenu()
        {
            ActionItemBase[] items = [
                new ActionItem("Auftragsstammdaten...", "link-arrow-right-2-small", ActionCommand, "Auftragsdaten"),
                ];

            if (GetCurrentViewModel<ISupportsActionMenu>() is { } model)
            {
                items = [.. model.ActionMenuItems.Concat(items)];
            }

            return items;
        }

        public ActionItemBase[] ContextMenuItems { get; }

        public Action<ISupportsActionMenu> UpdateActionMenuItems { get; set; }
    }
}
