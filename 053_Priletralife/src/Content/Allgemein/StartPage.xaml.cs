/*
 * Start page that hands almost all work to a StartPageViewModel it creates and keeps. BasePage
 * person events are forwarded straight to that view model. The page also subscribes to the default
 * DevExpress messenger. An AnyChanged message refreshes the current view, and an
 * EmawIndicationReload message re-evaluates the Emaw menu item from the active registration. The
 * static ExternalRefresh lets other code trigger that refresh on every subscribed instance. The
 * async load pipeline loads no data and only schedules menu-item evaluation. Support users can
 * toggle support options with a key combination.
 */
using Priletra.common;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

using DevExpress.Mvvm;

using Priletra.life.Identity;
using Priletra.life.Managers;
using Priletra.Navigator;
using Priletra.life.Controls;
using Priletra.life.Resources;
using Priletra.life.Managers.Layout;
using Raldero.Components.UI;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Allgemein
{
    public partial class StartPage : BasePage
    {
        public static string GetTitle() => "Startseite";
        /// <summary>
        /// Returns the same Zuständigkeitart whatever page name or rights flag is passed, so the
        /// instance override below also gets this constant.
        /// </summary>
        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard) => PageRightZuständigkeitart.Das_Gast_Fenster_ist_nur_das_Anzeigen_der_Gast_Daten;
        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) => get_Zuständigkeitart(Name, ChangeRights);

        internal override bool IsDataContextExpected => false;

        private readonly StartPageViewModel ViewModel;

        // Initialisierung der Seite

        public StartPage()
        {
            // The view model is created before InitializeComponent so XAML bindings resolve
            // against it from the start; the field keeps a typed reference for the forwarding
            // calls below.
            DataContext = ViewModel = new StartPageViewModel();

            InitializeComponent();

            // Ich registriere diese Seite beim Messenger
            DevExpress.Mvvm.Messenger.Default.Register<GenericMessage>(this, OnExternalRefresh);
        }

        // Aktionsmenü

        protected override void ActivateActionMenu()
        {
            // The close entry is the only action menu item this page adds; the returned item is
            // not needed.
            _ = AddMenuItem(CloseAndSaveActionMenu, Priletra.life.Resources.Strings.Close, Icons.PopupClose, false, IconColors.Blue, IconColors.White, false);
        }

        // PersonOperations

        internal override void TNOpened(object sender, PersonOperations.OpenedEventArgs e)
        {
            ViewModel.PersonOpened(e);
        }

        protected override void TnActiveRegistrationHasChanged(object sender, PersonOperations.ActiveRegistrationChangedEventArgs e)
        {
            ViewModel.TnActiveRegistrationHasChanged(e);
        }

        internal override void TNPartialOpened(object sender, PersonOperations.PartialOpenedEventArgs e)
        {
            ViewModel.TnPartialOpened(e);
        }

        public override void ExplicitRefreshData()
        {
            ViewModel.RefreshCurrentView();
        }

        private void OnExternalRefresh(GenericMessage GenericMessageObj)
        {
            // Only AnyChanged and EmawIndicationReload are handled; all other message types are
            // ignored. With no active registration, false is passed as the Emaw flag.
            if (GenericMessageObj.Type == GenericMessageTypes.AnyChanged)
                ViewModel.RefreshCurrentView();

            else if (GenericMessageObj.Type == GenericMessageTypes.EmawIndicationReload)
                StartPageViewModel.EvaluateEmawMenuItemVisibility(MainModule.TeilnehmerOperations.GetActiveRegistration()?.EmawAktiv ?? false, ViewModel.SwitchEmawVisibility);
        }

        /// <summary>
        /// Sent with a null sender; every StartPage registered with the default messenger receives
        /// it and refreshes through OnExternalRefresh.
        /// </summary>
        public static void ExternalRefresh() => DevExpress.Mvvm.Messenger.Default.Send(new GenericMessage(null, GenericMessageTypes.AnyChanged));

        protected override bool LoadDataAsyncBegin(object Argument) 
        {
            // Menu-item evaluation is queued on the dispatcher at Background priority, so it runs
            // after pending higher-priority UI work instead of inside the load call.
            App.Dispatcher.BeginInvoke(() => ViewModel.EvaluateSelectedMenuItem(), DispatcherPriority.Background);
            return true;
        }
        /// <summary>
        /// There is nothing to load in the background, so null is the loaded data passed on to
        /// LoadDataAsyncComplete.
        /// </summary>
        protected override object? LoadDataAsync(BackgroundWorker? worker, object? Argument, ref bool Close)
        {
            return null;
        }
        protected override void LoadDataAsyncPartial(BackgroundWorker? worker, object PartialLoadedData, int PercentageLoaded)
        {
        }
        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object? Argument, object? LoadedData, Exception Exception, bool Canceled)
        {
            return true;
        }

        /// <summary>
        /// The page holds no editable data, so saving always reports success.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {

            return true;
        }

        private void StartPagePreviewKeyUp(object sender, KeyEventArgs e)
        {
            // The toggle needs all three conditions: a logged-in user, a user flagged as
            // IsSeltaniaSupport, and the special-key combination with F12 reported by
            // KeyboardManager.
            if (IdentityManager.IsLoggedIn && IdentityManager.User.IsSeltaniaSupport && KeyboardManager.UserHoldsSpecialKeys(e.Key, Key.F12))
                SwapSupportOptionsActive();
        }

        private void SwapSupportOptionsActive()
        {
            ViewModel.ShowSupportOptions = !ViewModel.ShowSupportOptions;
            // Logs the new state after the flip, so the message shows whether support options are
            // now on or off.
            Log.Info($"{nameof(StartPage)}::{nameof(SwapSupportOptionsActive)} - Supportfunktion {(ViewModel.ShowSupportOptions ? "aktiviert" : "deaktiviert")}");
        }
    }
}
