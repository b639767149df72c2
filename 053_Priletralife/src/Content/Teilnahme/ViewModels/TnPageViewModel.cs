/*
 * Drives a hamburger-menu page for the active person's currently selected participation
 * (Teilnahmeverlauf). The constructor builds the navigation entries once. Each LoadData call then
 * relabels or hides entries depending on whether the person is an employee, inserts or removes the
 * EMAW entry via a visibility callback, re-evaluates the selected entry and starts badge
 * evaluation. Saving, the action menu and every printing member are handed on to the view model
 * currently shown in the page, with fallback values when that view model does not support them.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.HamburgerMenu;
using Raldero.Components.HamburgerMenu.Models;
using Raldero.Components.Models;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Messages;
using Raldero.Infrastructure.Security;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using Priletra.life.Core;
using Priletra.life.Content.Allgemein;
using Priletra.life.Content.Personen.Teilnahme.Views;
using Priletra.life.Content.Teilnahme.Views;
using Priletra.life.Content.ViewModels;
using Priletra.life.Content.Views;
using Priletra.life.Managers.Attributes;
using Priletra.life.Managers.Permissions;
using Priletra.life.Managers.Responsibilities;
using Priletra.life.Printing;
using Priletra.life.data.EntityClasses;
using Priletra.life.Resources;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace Priletra.life.Content.Teilnahme.ViewModels
{
    public class TnPageViewModel : PermissionHamburgerMenuViewModelBase, ILoadDataAware, ISaveDataAware, ISupportsActionMenu, ISupportPrinting
    {
        public const String ClassicPageName = "TeilnehmerMassnahmedatenPage";

        public const String ViewPermissionId = "2EF35265-93B1-4F67-9B62-C5D83B14AB74";

        public const String TnWizardPermissionId = "939F8C6C-5A04-4C9D-95B6-161D37AE73CD";
        /// <summary>
        /// Passed into the Arbeitszeiten navigation parameter, so the working-times view checks
        /// this ID rather than the page's own view permission.
        /// </summary>
        public const String ArbeitszeitenViewPermissionId = "B473D65A-37E4-4EA5-BF40-5D6EC9FC96FD";
        public const String AttributesViewPermissionId = "F0E13F5E-66B2-4119-A8E3-65B1FC3CE989";

        // Die Arbeitszeiten gehören immer an die Teilnahme dran, der Name der Berechtigung hat aus historischen Gründen allerdings eine andere Bedeutung
        public const String MaWizardPermissionId = "325FDFAF-597E-418B-8051-6B647E255133";

        /// <summary>
        /// Re-read from TeilnehmerOperations on every access, so it follows whichever registration
        /// is active at that moment; the `as` cast yields null when the active registration is not
        /// a Teilnahmeverlauf.
        /// </summary>
        internal Teilnahmeverlauf Tn
        {
            get => MainModule.TeilnehmerOperations.GetActiveRegistration() as Teilnahmeverlauf;
        }

        /// <summary>
        /// Falls back to 0 when there is no Teilnahmeverlauf, so the deferred `() =&gt; TnId`
        /// lambdas below never throw.
        /// </summary>
        internal Int32 TnId => Tn?.ID ?? 0;

        internal Boolean EmawAktiv => Tn?.EmawAktiv ?? false;

        /// <summary>
        /// Unlike TnId, these two assume GetActive() returns a person, so they are only read after
        /// a person has been activated.
        /// </summary>
        internal Int32 PersonId => MainModule.TeilnehmerOperations.GetActive().ID;
        internal Boolean IsMa => MainModule.TeilnehmerOperations.GetActive().IsMitarbeiter;

        /// <summary>
        /// Person is the default print data type until a caller sets another one.
        /// </summary>
        public PrintDataTypes PrintDataType { get; set; } = PrintDataTypes.Person;


        /// <summary>
        /// The shared default messenger, so any subscriber to HelpNavigationMessage anywhere in the
        /// application receives the help URL sent from ViewChanged.
        /// </summary>
        public readonly IMessenger Messenger = DevExpress.Mvvm.Messenger.Default;

        /// <summary>
        /// Kept as fields because LoadData removes and re-inserts these two entries by reference,
        /// and Contains/Remove rely on them being the same instances that are in the list.
        /// </summary>
        private NavigationItem OverviewItem;
        private NavigationItem EmawItem;


        /// <summary>
        /// Order matters: InitializeMenuItems puts OverviewItem and EmawItem into the list, so they
        /// must exist first or the menu would contain null entries.
        /// </summary>
        public TnPageViewModel()
        {
            InitializeStaticMenuItems();

            HamburgerMenuItems = new ObservableCollection<IHamburgerMenuItem>(InitializeMenuItems());
        }

        private void InitializeStaticMenuItems()
        {
            OverviewItem = new NavigationItem("Übersicht")
            {
                Glyph = "star",
                NavigationTarget = typeof(OverviewView),
                NavigationTargetParameter = this,
                ToolTipText = "Übersicht über alle Teilnahmen dieser Person"
            };

            // Its navigation parameter stays null, and it starts with a warning badge whose final
            // state is set later by EvaluateEmawBadgeStateAsync.
            EmawItem = new NavigationItem("EMAW-Info")
            {
                Glyph = "EmawLogo",
                NavigationTargetName = nameof(EmawInfoView),
                NavigationTargetParameter = null,
                NavigationTarget = typeof(EmawInfoView),
                ToolTipText = "EMAW-Informationen zur aktuell ausgewählten Teilnahme.",
                IsAutoGlyph = false,
                BadgeKind = BadgeKind.Warning
                // Sichtbarkeit wird über EvaluateEmawMenuItemVisibility gesteuert
            };
        }

        /// <summary>
        /// SingleOrDefault returns null when no entry targets T and throws if two do. The TnView
        /// entry is never removed, because only OverviewItem and EmawItem are ever taken out of the
        /// list.
        /// </summary>
        private NavigationItem GetNavigationItem<T>() where T : UserControl => HamburgerMenuItems.OfType<NavigationItem>().SingleOrDefault(x => x.NavigationTarget == typeof(T));

        /// <summary>
        /// Returning null means this page has no bottom-bar entries.
        /// </summary>
        public override IList<IHamburgerMenuBottomBarItem> InitializeBottomBarItems() => null;

        /// <summary>
        /// Erstellt die Navigationseinträge für diese Seite.
        /// Sofern die Person ein Mitarbeiter ist, werden bestimmte Einträge weggelassen.
        /// </summary>
        /// <returns>Liste aller Navigationseinträge dieser Navigationseinheit.</returns>
        public sealed override IList<IHamburgerMenuItem> InitializeMenuItems() => new List<IHamburgerMenuItem>{
            OverviewItem,

            new NavigationItem("Teilnahme")
            {
                Glyph = "relations-list",
                NavigationTarget = typeof(TnView),
                NavigationTargetParameter = this,
                ToolTipText = "Ausgewählte Teilnahme der Person"
            },

            EmawItem,

            new NavigationItem("Merkmale")
            {
                Glyph = "define-properties",
                NavigationTarget = typeof(AttributesView),
                NavigationTargetParameter = new AttributesViewParameter(() => TnId, typeof(Teilnahmeverlauf), false),
                ToolTipText = "Merkmale",
                Description = "Weitere Merkmale zu dieser Teilnahme"
            },

            new NavigationItem("Zuständigkeiten")
            {
                Glyph = "people-employees-company",
                NavigationTarget = typeof(ResponsibilitiesView),
                NavigationTargetParameter = new ResponsibilitiesViewParameter(() => TnId, typeof(Teilnahmeverlauf), this),
                ToolTipText = "Zuständigkeiten dieser Teilnahme",
                IsAutoGlyph = false
            },

            new NavigationItem("Arbeitszeiten")
            {
                Glyph = "time-late-task",
                NavigationTarget = typeof(ArbeitszeitenView),
                NavigationTargetParameter = new ArbeitszeitenViewParams(this, ArbeitszeitenViewPermissionId, () => TnId, ArbeitszeitenOwnerType.Teilnahmeverlauf),
                ToolTipText = "Arbeitszeiten dieser Teilnahme",
            },

            new NavigationItem("Urlaub")
            {
                Glyph = "table-cell-user",
                NavigationTarget = typeof(VacationView),
                NavigationTargetParameter = this,
                ToolTipText = "Urlaubsregelungen dieser Teilnahme",
            },
            
            new NavigationItem("Abrechnung")
            {
                Glyph = "calc",
                NavigationTarget = typeof(SettlementView),
                NavigationTargetParameter = this,
                ToolTipText = "Angaben zur Abrechnung",
            }
        };

        /// <summary>
        /// The help URL follows the newly selected entry; when the selection is not a
        /// NavigationItem, a null URL is sent.
        /// </summary>
        public override void ViewChanged()
        {
            base.ViewChanged();
            // Hilfenavigation anpassen
            Messenger.Send(new HelpNavigationMessage(null, (HamburgerMenuSelectedItem as NavigationItem)?.HelpUrl));
        }

        /// <summary>
        /// PersonTypeAdjustment must run first so that index 2 in the EMAW insert is counted
        /// against the final list. For a participant, EMAW lands after Overview (0) and Teilnahme
        /// (1). For an employee, Overview is gone, so EMAW lands after Teilnahme (0) and Merkmale
        /// (1).
        /// </summary>
        public void LoadData(LoadEventMessage data)
        {
            PersonTypeAdjustment();
            // The Contains checks make the callback idempotent, so repeated loads neither
            // duplicate the EMAW entry nor try to remove an absent one.
            StartPageViewModel.EvaluateEmawMenuItemVisibility(EmawAktiv, result =>
            {
                if (result && !HamburgerMenuItems.Contains(EmawItem))
                {
                    HamburgerMenuItems.Insert(2, EmawItem);
                }
                else if (!result && HamburgerMenuItems.Contains(EmawItem))
                {
                    HamburgerMenuItems.Remove(EmawItem);
                }
            });

            // Runs after both menu adjustments, so the selection is evaluated against the list
            // that will actually be shown.
            EvaluateSelectedMenuItem(null, false);
            StartPageViewModel.EvaluateEmawBadgeStateAsync(HamburgerMenuItems, TnId, EmawAktiv);
        }

        /// <summary>
        /// Stellt Objektbenennungen bei Personen als Mitarbeiter auf Mitarbeitertypisch um.
        /// </summary>
        private void PersonTypeAdjustment()
        {
            var tnItem = GetNavigationItem<TnView>();

            // The labels are rewritten in both branches rather than only for employees, so
            // switching from an employee back to a participant restores the participation wording.
            if (IsMa)
            {
                tnItem.Content = "Arbeitsverhältnis";
                tnItem.Description = "Stammdaten zum Arbeitsverhältnis.";

                // The contains checks keep this safe to call on every load: Overview is removed at
                // most once and re-inserted at the top at most once.
                if (HamburgerMenuItems.Contains(OverviewItem))
                {
                    HamburgerMenuItems.Remove(OverviewItem);
                }
            }
            else
            {
                tnItem.Content = "Teilnahme";
                tnItem.Description = "Ausgewählte Teilnahme der Person";

                if (!HamburgerMenuItems.Contains(OverviewItem))
                {
                    HamburgerMenuItems.Insert(0, OverviewItem);
                }
            }
        }

        /// <summary>
        /// Loading is never declined by this page.
        /// </summary>
        public bool LoadDataRequested(LoadEventMessage data) => true;

        public Boolean IsLoaded { get; set; }

        /// <summary>
        /// Responsibilities for this page are resolved from the participation level downward.
        /// </summary>
        public override PageRightZuständigkeitart Zuständigkeitsart => PageRightZuständigkeitart.AbTeilnahmeverlaufEbene;

        /// <summary>
        /// The classic page name serves as the object prefix for permission lookups.
        /// </summary>
        public override String ObjectPrefix => ClassicPageName;

        public override ViewPermission[] GetViewPermissions()
        {
            return PermissionManager.GetTnViewPermissions();
        }

        public bool SaveDataRequested(SaveEventMessage data) => true;

        /// <summary>
        /// With no data view model shown, there is nothing to save, so true is returned and the
        /// save is not blocked. A null message is replaced by a manual-save message before the
        /// request is forwarded.
        /// </summary>
        public bool SaveData(SaveEventMessage data)
        {
            if (GetCurrentViewModel<NavigationAwareDataViewModelBase>() is not { } currentView)
            {
                return true;
            }

            data ??= new SaveEventMessage(this, SaveReasons.CommandManually);

            return currentView.RequestSaveData(data);
        }

        public void SaveDataEnded(SaveEventMessage data)
        {
        }

        /// <summary>
        /// Null when the current view model has no action menu.
        /// </summary>
        public ActionItemBase[] ActionMenuItems => GetCurrentViewModel<ISupportsActionMenu>()?.ActionMenuItems;

        public ActionItemBase[] ContextMenuItems => null;

        public Action<ISupportsActionMenu> UpdateActionMenuItems { get; set; }

        /// <summary>
        /// Evaluated on each access, so print calls always target whatever view is shown at that
        /// moment; it is null when the current data view model does not implement ISupportPrinting.
        /// </summary>
        private ISupportPrinting CurrentPrintableView => GetCurrentViewModel<NavigationAwareDataViewModelBase>() as ISupportPrinting;

        /// <summary>
        /// The getters fall back to PrintDocument.None, null or false without a printable view; the
        /// setters assume one is shown.
        /// </summary>
        public PrintDocument PrintDocument
        {
            get => CurrentPrintableView?.PrintDocument ?? PrintDocument.None;
            set => CurrentPrintableView.PrintDocument = value;
        }

        public Int32? PrintSubId
        {
            get => CurrentPrintableView?.PrintSubId;
            set => CurrentPrintableView.PrintSubId = value;
        }

        public Boolean OneTimeDefinitionRequest
        {
            get => CurrentPrintableView?.OneTimeDefinitionRequest ?? false;
            set => CurrentPrintableView.OneTimeDefinitionRequest = value;
        }

        public Boolean IsExport
        {
            get => CurrentPrintableView?.IsExport ?? false;
            set => CurrentPrintableView.IsExport = value;
        }

        /// <summary>
        /// These forwarders return null or do nothing when the current view cannot print.
        /// </summary>
        public EntityDataProvider.NavigationProperties GetPrintNavigationParameter() => CurrentPrintableView?.GetPrintNavigationParameter();

        public Dictionary<String, Object> GetPrintVariables() => CurrentPrintableView?.GetPrintVariables();

        public Task<Object> GetPrintDataAsync() => CurrentPrintableView?.GetPrintDataAsync();

        public void BeforeDesignExecute(Object sender, BeforeDesignEventArgs e) => CurrentPrintableView?.BeforeDesignExecute(sender, e);

        public Task BeforePrintExecute(Object sender, BeforePrintEventArgs e) => CurrentPrintableView?.BeforePrintExecute(sender, e);

        public void AfterPrintExecute(Object sender, AfterPrintEventArgs e) => CurrentPrintableView?.AfterPrintExecute(sender, e);

        public void PrintFinished(Object sender, EventArgs e) => CurrentPrintableView?.PrintFinished(sender, e);
    }
}
