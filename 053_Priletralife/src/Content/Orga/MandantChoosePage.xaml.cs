using Microsoft.EntityFrameworkCore;
using Priletra.life.Datamodel;
using Priletra.life.Datamodel.Services;
using Priletra.life.Resources;
using Raldero.Types.Enums;
using System;
using System.ComponentModel;
using System.Windows.Input;
using DevExpress.Mvvm.DataAnnotations;
using Raldero.Components.Dialogs;
using System.Windows;
using Ql.Navigation;
using Raldero.connect.core.Clients;
using Raldero.Infrastructure.Collections;

namespace Priletra.life.Content.Orga {
    public partial class MandantChoosePage : BasePage {
        /// <summary>
        /// Holds the tenant selection that the page returns to its caller.
        /// </summary>
        MandantChoosePageViewModel ViewModel;

        public MandantChoosePage() {
            InitializeComponent();
            this.ViewModel = new MandantChoosePageViewModel();
            this.DataContext = this.ViewModel;
        }
   
        /// <summary>
        /// Bound in the XAML. It can execute only while a tenant is selected.
        /// </summary>
        public static RoutedCommand ChooseCommand = new RoutedCommand();

        private void ChooseCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = this.ViewModel?.SelectedItem != null;
        }

        private void ChooseCommandExecuted(object sender, ExecutedRoutedEventArgs e) {
            // Hands the selected item back to the page that opened this one.
            this.ModalReturnValue = this.GetReturnValue();
        }

        #region Überschriebene Standardmethoden überschreibungen BasePage

        /// <summary>
        /// Both overloads return TechnikGlobal whatever the arguments are.
        /// </summary>
        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard) {
            return PageRightZuständigkeitart.TechnikGlobal;
        }

        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) {
            return PageRightZuständigkeitart.TechnikGlobal;
        }

        protected override void ActivateActionMenu() {
            AddMenuItem(this.CloseAndSaveActionMenu, Priletra.life.Resources.Strings.Close, Priletra.Navigator.BasePageCore.Icons.Close);
        }

        /// <summary>
        /// BaseMethod Daten-Initialisierungen an einem separaten Thread an starten
        /// </summary>
        /// <param name="Argument">Startargument</param>
        /// <returns>Das LoadData erfolgreich gestartet wurde</returns>
        protected override bool LoadDataAsyncBegin(object Argument) {
            // Loading runs synchronously through the view model. LoadDataAsync therefore returns
            // null, and nothing is passed on to the completion step.
            ViewModel.LoadData(null);
            return true;
        }

        /// <summary>
        /// BaseMethod 
        /// </summary>
        /// <param name="worker">Der Background worker für die Abfrage</param>
        /// <param name="Argument">Argumente</param> 
        /// <param name="Close">Seite schließen</param> 
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close) {
            return null;
        }

        /// <summary>
        /// BaseMethod 
        /// </summary>
        /// <param name="worker">Der Background worker für die Abfrage</param>
        /// <param name="PartialLoadedData">Teilabfrage Argumente</param>
        /// <param name="PercentageLoaded">Prozentwert</param>
        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded) {
        }

        /// <summary>
        /// BaseMethod LoadData Active (close cancel) or Inactive (no close)
        /// </summary>
        /// <param name="worker">The background worker</param>
        /// <param name="Argument">Startup argument</param>
        /// <param name="LoadedData">Abfrage data</param> 
        /// <param name="Exception">Evtl. Exception Fehlermitteilung</param> 
        /// <param name="Canceled">Seite schließen aufgrund temporärem Fehler</param> 
        /// <returns>LoadData success</returns>
        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled) {
            // Retry is the only choice that returns false. Abort, Ignore and any other dialog
            // result return true.
            if (Exception != null) {
                var Result = Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.AbortRetryIgnore, MsgIcons.Exclamation, MsgResult.Cancel, Exception);
                switch (Result) {
                    case MsgResult.Retry:
                        return false;
                    case MsgResult.Ignore:
                        return true;
                    case MsgResult.Abort:
                        return true;
                }
                return true;
            }
            return true;
        }

        /// <summary>
        /// BaseMethod Save Data
        /// </summary>
        /// <param name="Cancel">Seite schließen aufgrund Speicherfehler</param>
        /// <returns>Fehler beim Speichern</returns>
        protected override bool SaveData(bool Cancel, bool Closing = false) {
            // The loop repeats only when the user picks Retry. Ignore returns true and Cancel
            // returns false.
            while (true) {
                try {
                    return true;
                }
                catch (Exception ex) {
                    var Result = Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Exclamation, MsgResult.Cancel, ex);
                    switch (Result) {
                        case MsgResult.Ignore:
                            return true;
                        case MsgResult.Cancel:
                            return false;
                        case MsgResult.Retry:
                            continue;
                    }
                }
            }
        }

        /// <summary>
        /// Base-Methode für Page return value callback
        /// </summary>
        public override object GetReturnValue() {
            // This is null when nothing is selected, but ChooseCommand cannot execute in that
            // state.
            return this.ViewModel.SelectedItem;
        }

        /// <summary>
        /// Print the current or search/all Entries
        /// </summary>
        public override void Print(bool Preview, bool Design) {
        }
        #endregion
    }
}
