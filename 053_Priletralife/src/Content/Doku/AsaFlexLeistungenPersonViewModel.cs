/*
 * Hosts the AsA flex Leistungen page for the person with the active registration, as a hamburger
 * menu of Leistung views. The menu depends on IsAsaFlex2024: a single support budget view for 2024
 * orders, or separate SbB and SuF views for older orders, plus "Weitere Leistungen" in both cases.
 * Each view gets this object as its navigation parameter. LoadData first corrects the order's
 * product settings, then loads the order and its UE factor, then checks that both products are
 * configured. Only after that does it build the period filters and navigate. Changes to Period
 * trigger a refresh of the current view.
 */
#nullable disable

using DevExpress.Mvvm;
using Raldero.Components.Dialogs;
using Raldero.Components.Editors;
using Raldero.Components.Extensions;
using Raldero.Components.HamburgerMenu;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Messages;
using Raldero.Infrastructure.Mvvm;
using Raldero.Types.Enums;
using Priletra.connect.Dispatching;
using Priletra.life.Content.Auftrag.Asa;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.Managers;
using Priletra.life.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Priletra.life.Managers.Kontingente;
using Priletra.life.Content.Doku.Leistungserfassung;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life.Content.Doku
{
    public partial class AsaFlexLeistungenPersonViewModel : HamburgerMenuViewModelBase, ILeistungenViewModel
    {
        /// <summary>
        /// Chooses which menu items InitializeMenuItems builds. It is set in the constructor and
        /// may be changed by EnsureOrderType.
        /// </summary>
        internal bool IsAsaFlex2024;

        #region Defaults

        /// <summary>
        /// Shared styling that is applied to every menu glyph built by InitializeMenuItems.
        /// </summary>
        readonly Thickness DefaultBorderThickness = new Thickness(1);
        readonly CornerRadius DefaultCornerRadius = new CornerRadius(4);
        readonly System.Windows.Media.Brush GlyphBackgroundBrush = App.GetBrush("QlBlueDark");
        readonly System.Windows.Media.Brush GlyphAlertBrush = App.GetBrush("QlRedDark");
        readonly System.Windows.Media.Brush GlyphForegroundBrush = App.GetBrush("White");

        #endregion Defaults

        #region Construction

        /// <summary>
        /// IsAsaFlex2024 must be assigned before the menu is built, because InitializeMenuItems
        /// reads it. The time unit starts from the value saved in App.Settings.
        /// </summary>
        public AsaFlexLeistungenPersonViewModel(LeistungenPageViewModel parent, bool isAsaFlex2024)
        {
            IsAsaFlex2024 = isAsaFlex2024;
            Unit = App.Settings.AsaContingentUnit;
            Parent = parent;
            HamburgerMenuItems = new System.Collections.ObjectModel.ObservableCollection<IHamburgerMenuItem>(InitializeMenuItems());
        }
        internal readonly LeistungenPageViewModel Parent;

        #endregion Construction

        #region Properties

        public DevExpress.XtraScheduler.TimeInterval Period
        {
            get => GetValue<DevExpress.XtraScheduler.TimeInterval>();
            set
            {
                // The first assignment, while Period is still null, only stores the value. Any
                // later assignment to a non-null period refreshes the current view with a null
                // load message.
                bool notInitialized = this.Period == null;
                SetValue(value);
                if (notInitialized == false)
                    OnPeriodChanged();
            }
        }
        void OnPeriodChanged()
        {
            RefreshCurrentView(null);
        }

        public Raldero.Components.Editors.TimeSpanComboEditItemViewModel TimeSpanEditValue { get => GetValue<Raldero.Components.Editors.TimeSpanComboEditItemViewModel>(); set => SetValue(value); }
        /// <summary>
        /// Each change of the unit is written back to App.Settings.AsaContingentUnit, so the next
        /// instance starts with the same unit.
        /// </summary>
        public Priletra.life.Content.Auftrag.Asa.AsaTimeUnit Unit { get => GetValue<Priletra.life.Content.Auftrag.Asa.AsaTimeUnit>(); set => SetValue(value, UnitChanged); }
        void UnitChanged()
        {
            App.Settings.AsaContingentUnit = Unit;
        }

        public List<CustomPeriodItem> CustomPeriods { get => GetValue<List<CustomPeriodItem>>(); private set => SetValue(value); }
        public Priletra.life.Content.Auftrag.Stammdaten.AuftragViewModel Order { get => GetValue<Priletra.life.Content.Auftrag.Stammdaten.AuftragViewModel>(); set => SetValue(value); }
        public Priletra.life.data.EntityClasses.Teilnahmeverlauf Tnv { get => GetValue<Priletra.life.data.EntityClasses.Teilnahmeverlauf>(); set => SetValue(value, OnTnvChanged); }
        public bool IsEmaw { get => GetValue<bool>(); set => SetValue(value); }

        /// <summary>
        /// Holds a single entry, built by LoadOrderAsync, that maps the order id to the value
        /// returned by MerkmaleManager.GetUeFaktorAuftrag.
        /// </summary>
        public Dictionary<int, int> OrderUeMinutes { get => GetValue<Dictionary<int, int>>(); set => SetValue(value); }

        #endregion Properties

        #region Navigation

        private DevExpress.Mvvm.INavigationService NavigationService => GetService<DevExpress.Mvvm.INavigationService>();
        /// <summary>
        /// Saves the current view's data only when a navigation service exists and its current view
        /// implements ISaveDataAware. Otherwise the call does nothing.
        /// </summary>
        internal void SaveCurrentView()
        {
            if (NavigationService != null && NavigationService.Current != null && NavigationService.Current is ISaveDataAware saveDataAware)
                saveDataAware.SaveData(null);
        }

        /// <summary>
        /// Restores the last selected view by its navigation target, or falls back to the first
        /// item, also when the target is not in the current menu.
        /// </summary>
        internal void EvaluateSelectedMenuItem()
        {
            // The menu always contains at least the "Weitere Leistungen" item, so First() has an
            // item to return. SingleOrDefault allows at most one item per navigation target.
            if (LastSelectedMenuitem is not null)
                HamburgerMenuSelectedItem = HamburgerMenuItems.OfType<NavigationItem>().SingleOrDefault(x => x.NavigationTarget == ((NavigationItem)LastSelectedMenuitem).NavigationTarget) ?? HamburgerMenuItems.First();
            else
                HamburgerMenuSelectedItem = HamburgerMenuItems.First();
        }

        #endregion Navigation

        public sealed override System.Collections.Generic.IList<IHamburgerMenuItem> InitializeMenuItems()
        {
            List<IHamburgerMenuItem> hamburgerMenuItems = new List<IHamburgerMenuItem>();
            // In 2024 mode the menu gets one budget view. Otherwise it gets the SbB and SuF views,
            // in that order.
            if (this.IsAsaFlex2024)
            {
                // AsA 2024 butget for leistungen

                hamburgerMenuItems.Add(new NavigationItem("Unterstützungsbudget")
                {
                    NavigationTarget = typeof(UbLeistungenView),
                    NavigationTargetName = "UbLeistungenView",
                    NavigationTargetParameter = this,
                    Glyph = "Ub",
                    IsAutoGlyph = true,
                    AutoGlyphType = Raldero.Components.Miscellaneous.AutoIconGeometryType.DevExpress,
                    GlyphBackground = this.GlyphBackgroundBrush,
                    GlyphForeground = this.GlyphForegroundBrush,
                    GlyphBorderThickness = this.DefaultBorderThickness,
                    GlyphCornerRadius = this.DefaultCornerRadius,
                    ToolTipText = "Leistungen für die Unterstützungsbudget"
                });
            }
            else
            {
                // AsA flex 2015 budgets for leistungen

                hamburgerMenuItems.Add(new NavigationItem("Stabilisierung betrieblicher Berufsausbildung")
                {
                    NavigationTarget = typeof(SbbLeistungenView),
                    NavigationTargetName = "SbbLeistungenView",
                    NavigationTargetParameter = this,
                    Glyph = "SbB",
                    IsAutoGlyph = true,
                    AutoGlyphType = Raldero.Components.Miscellaneous.AutoIconGeometryType.DevExpress,
                    GlyphBackground = this.GlyphBackgroundBrush,
                    GlyphForeground = this.GlyphForegroundBrush,
                    GlyphBorderThickness = this.DefaultBorderThickness,
                    GlyphCornerRadius = this.DefaultCornerRadius,
                    ToolTipText = "Leistungen für die Stabilisierung der betrieblichen Berufsausbildung (SbB)"
                });

                // This is the second product view of the older order type. Its items are listed as
                // "Weitere Leistungen" when they have no product or the wrong one.
                hamburgerMenuItems.Add(new NavigationItem("Stütz- und Förderunterricht")
                {
                    NavigationTarget = typeof(SufLeistungenView),
                    NavigationTargetName = "SufLeistungenView",
                    NavigationTargetParameter = this,
                    Glyph = "SuF",
                    IsAutoGlyph = true,
                    AutoGlyphType = Raldero.Components.Miscellaneous.AutoIconGeometryType.DevExpress,
                    GlyphBackground = this.GlyphBackgroundBrush,
                    GlyphForeground = this.GlyphForegroundBrush,
                    GlyphBorderThickness = this.DefaultBorderThickness,
                    GlyphCornerRadius = this.DefaultCornerRadius,
                    ToolTipText = "Leistungen für den Stütz- und Förderunterricht (SuF)"
                });
            }
            // weitere Leistungen

            hamburgerMenuItems.Add(new NavigationItem("Weitere Leistungen")
            {
                NavigationTarget = typeof(OtherLeistungenView),
                NavigationTargetName = "OtherLeistungenView",
                NavigationTargetParameter = this,
                Glyph = "???",
                IsAutoGlyph = true,
                AutoGlyphType = Raldero.Components.Miscellaneous.AutoIconGeometryType.DevExpress,
                GlyphBackground = this.GlyphAlertBrush,
                GlyphForeground = this.GlyphForegroundBrush,
                GlyphBorderThickness = this.DefaultBorderThickness,
                GlyphCornerRadius = this.DefaultCornerRadius,
                ToolTipText = "Weitere Leistungen, die keinem Produkt oder dem falschen Produkt zugeordnet sind"
            });

            // The list always ends with the "Weitere Leistungen" item and so is never empty: it
            // holds two items in 2024 mode and three otherwise.
            return hamburgerMenuItems;
        }

        public override System.Collections.Generic.IList<IHamburgerMenuBottomBarItem> InitializeBottomBarItems()
        {
            // No items for returning datagrids
            return null;
        }

        #region ILeistungenViewModel

        public string RightsTitle => "Leistungsdokumentation";
        public string RightsDescription => "Dieser Programmbereich gestattet das Dokumentieren und Auswerten von erbrachten Leistungen.";
        public BasePage.NeededTnTeilnahmestatus NeededTnStatus => BasePage.NeededTnTeilnahmestatus.ActiveRegistrationsID;
        public string HelpUrl => "AsaFlexLeistungen";
        /// <summary>
        /// async void, so the caller cannot await it. All failures are caught here and shown as a
        /// message, and the busy state is cleared in the finally block in every case.
        /// </summary>
        public async void LoadData(LoadEventMessage data)
        {
            this.SetBusy("Voraussetzungen werden geprüft...");
            try
            {
                // The load message parameters must be the action that closes the page.
                // CheckKontingentProducts calls it when the user cancels.
                var closePageAction = (System.Action)data.Parameters;
                this.Tnv = MainModule.TeilnehmerOperations.GetActiveRegistration();

                // Runs before the order is loaded: it rejects a registration without an order and
                // corrects the product settings, so the order read next already has the corrected
                // values.
                await EnsureLoadPrerequisitesAsync();
                // The data context lives until LoadData returns and is used only for reading the
                // order.
                using var db = ConnectionManager.NewDataContext();

                // AuftragID.Value cannot fail here, because EnsureLoadPrerequisitesAsync has
                // already thrown when the id is missing.
                var (order, ueMinutes) = await LoadOrderAsync(db, this.Tnv.AuftragID.Value);
                this.Order = order;
                this.OrderUeMinutes = ueMinutes;

                // When a product is missing, the period filters and navigation are skipped
                // entirely.
                if (CheckKontingentProducts(closePageAction))
                {
                    ConfigurePeriodFiltersAsync(order);

                    // On the first load no menu item is selected, so the last or first item is
                    // restored. On later loads the view that is already shown is refreshed with
                    // the incoming message.
                    if (this.HamburgerMenuSelectedItem is null)
                        EvaluateSelectedMenuItem();
                    else
                        this.RefreshCurrentView(data);
                }
            }
            catch (Exception ex)
            {
                Msg.Show("Leistungen", "Fehler beim Laden", ex.Message);
            }
            finally
            {
                this.ClearBusy();
            }
        }

        /// <summary>
        /// Check before doing any load of data, so the info message can be displayed
        /// </summary>
        public bool CheckLoadPrerequisites()
        {
            if (!MainModule.TeilnehmerOperations.IsAuftragstyp(Auftragstyp.AsAflex) && 
                !MainModule.TeilnehmerOperations.IsAuftragstyp(Auftragstyp.AsAflex24))
            {
                Msg.Show("Leistungen", "Leistungsansicht wird geschlossen", "Der aktuelle Auftragstyp wird für diese Ansicht der Leistungen nicht unterstützt. Die spezifische Ansicht für AsA flex kann für andere Auftragstypen nicht verwendet werden.<br/><br/>Der Programmbereich wird nun geschlossen.");
                return false;
            }
            return true;
        }
        public void EnsureOrderType()
        {
            // Only AsAflex and AsAflex24 change the flag; any other order type leaves it as it is.
            // The menu collection is replaced only when the flag actually changed, so the selected
            // item is kept otherwise.
            bool oldMenu = IsAsaFlex2024;
            var orderType = AufträgeManager.GetAuftragstyp(MainModule.TeilnehmerOperations.GetActiveRegistration().Auftrag.Typ);
            if (orderType == Auftragstyp.AsAflex)
                IsAsaFlex2024 = false;
            else if (orderType == Auftragstyp.AsAflex24)
                IsAsaFlex2024 = true;

            if(oldMenu != IsAsaFlex2024)
                // recreate order specific menu tems
                HamburgerMenuItems = new System.Collections.ObjectModel.ObservableCollection<IHamburgerMenuItem>(InitializeMenuItems());
        }

        /// <summary>
        /// Returns true only when both the SbB and SuF product ids are set on the order. Otherwise
        /// it builds a message from the missing part, for example SbB set and SuF missing gives
        /// "Das Produkt für Stütz- und Förderunterricht wurde" plus the shared suffix. It then lets
        /// the user open the order master data, or closes the page.
        /// </summary>
        bool CheckKontingentProducts(System.Action closePageAction)
        {
            string message = null;

            if (!this.Order.Properties.AsaProductSbb.HasValue)
            {
                if (!this.Order.Properties.AsaProductSuf.HasValue)
                    message = "Die Produkte für Stütz- und Förderunterricht und Stabilisierung betrieblicher Berufsausbildung wurden";
                else
                    message = "Das Produkt für Stabilisierung betrieblicher Berufsausbildung wurden";
            }
            else if (!this.Order.Properties.AsaProductSuf.HasValue)
            {
                message = "Das Produkt für Stütz- und Förderunterricht wurde";
            }
            if (message != null)
            {
                message += " in dieser Maßnahme nicht konfiguriert.<br/><br/>Ohne diese Angaben können keine Leistungen erfasst werden.<br/><br/>Vervollständigen Sie die Angaben im Bereich AUFTRAG&rarr;Auftragsstammdaten&rarr;AsA-Abrechnung.";
                // The Ok button is labelled as opening the order master data. The second button,
                // or any other result, closes the page.
                if (Msg.Show(
                    "Leistungen",
                    "Voraussetzungen nicht erfüllt", 
                    message,
                    new MsgCustomButtons()
                    {
                        MsgButtons = MsgButtons.OkCancel,
                        Button1Content = "Auftragsstammdaten öffnen",
                        Button2Content = "Abbrechen",
                    },
                    MsgIcons.None, 
                    MsgResult.None) == MsgResult.Ok)
                {
                    MainCommands.AuftragCommand.Execute("EDIT");
                }
                else
                {
                    closePageAction();
                }
                // Returns false after either choice, so LoadData does not continue.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Throws when the registration has no order, which makes LoadData show the error text.
        /// Otherwise it has KontingentManager correct the AsA product settings of that order.
        /// </summary>
        async System.Threading.Tasks.Task EnsureLoadPrerequisitesAsync()
        {
            if (!this.Tnv.AuftragID.HasValue)
                throw new NotSupportedException("Persons without order are not allowed!");
            await KontingentManager.Instance.CorrectAsaProductSettingsAsync(this.Tnv.AuftragID.Value);
        }
        internal async System.Threading.Tasks.Task<(Priletra.life.Content.Auftrag.Stammdaten.AuftragViewModel Order, Dictionary<int, int> OrderUeMinutes)> LoadOrderAsync(QlDataContext db, int orderId)
        {
            // The order is read without change tracking. SingleAsync throws when no order, or more
            // than one order, has this id.
            var order = await db.Auftraege.AsNoTracking().SingleAsync(x => x.ID == orderId);
            var model = new Priletra.life.Content.Auftrag.Stammdaten.AuftragViewModel(order, null);
            // The UE factor is computed on a thread pool thread, so the calling context can keep
            // running while it is fetched.
            var orderUeMinutes = await System.Threading.Tasks.Task.Run(() => MerkmaleManager.GetUeFaktorAuftrag(orderId));
            var ueMinutes = new Dictionary<int, int>() { { orderId, orderUeMinutes } };
            return (model, ueMinutes);
        }

        /// <summary>
        /// Runs synchronously despite its name. It turns each measure year of the order period into
        /// a CustomPeriodItem that keeps the display text, start date and end date.
        /// </summary>
        internal void ConfigurePeriodFiltersAsync(Priletra.life.Content.Auftrag.Stammdaten.AuftragViewModel project)
        {
            var periodViewModels = AufträgeManager.GetMaßnahmejahre(project.Zeitraum);
            this.CustomPeriods = periodViewModels.Select(x => new CustomPeriodItem() { Name = x.DisplayText, StartDate = x.StartDate, EndDate = x.EndDate }).ToList();
        }

        /// <summary>
        /// Builds new SuF and SbB view models next to the navigated ones and loads each in turn. It
        /// then flattens the Leistungen of their kontingent groups into one anonymous object with
        /// the arrays SbbLeistungen and SufLeistungen.
        /// </summary>
        internal async System.Threading.Tasks.Task<object> GetPrintDataAsync()
        {
            SufLeistungenViewModel sufViewModel = new SufLeistungenViewModel(this.Parent);
            // The navigation parameter has to be set before LoadDataAsync, because it gives the
            // view model this page and with it the order type.
            sufViewModel.NavigationParameter = this; // to init order type
            await sufViewModel.LoadDataAsync(null);
            // Only items of type AsaFlexTnKontingentGroupViewModel are used; any other item in
            // Items is skipped.
            var sufElements = sufViewModel.Items.OfType<AsaFlexTnKontingentGroupViewModel>().SelectMany(x => x.Leistungen).ToArray();
            SbbLeistungenViewModel sbbViewModel = new SbbLeistungenViewModel(this.Parent);
            sbbViewModel.NavigationParameter = this; // to init order type
            await sbbViewModel.LoadDataAsync(null);
            var sbbElements = sbbViewModel.Items.OfType<AsaFlexTnKontingentGroupViewModel>().SelectMany(x => x.Leistungen).ToArray();
            return new { SbbLeistungen = sbbElements, SufLeistungen = sufElements };
        }
        #endregion
    }
}
