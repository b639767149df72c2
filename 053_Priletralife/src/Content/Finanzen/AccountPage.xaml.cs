using Raldero.Components.Dialogs;
using Raldero.Components.GridControl;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Extensions;
using Priletra.life.Managers;
using Priletra.life.Resources;
using Priletra.life.Types.CustomArgs;
using Priletra.Navigator;
using System;
using System.Windows.Input;
using System.Windows.Threading;

namespace Priletra.life.Content.Finanzen
{
    public partial class AccountPage : BasePage
    {
        public AccountPageViewModel ViewModel { get; set; }

        #region Konstruktor

        /// <summary>
        /// Sets the participant status the page needs from the account type. Any other account type
        /// leaves NeededTnStatus at its inherited value.
        /// </summary>
        public AccountPage(AccountTypes AccountType)
        {
            ViewModel = new AccountPageViewModel() { AccountType = AccountType };
            this.DataContext = ViewModel;

            switch (AccountType)
            {
                case AccountTypes.Personal:
                    NeededTnStatus = NeededTnTeilnahmestatus.OnlyTn;
                    break;
                case AccountTypes.Project:
                    NeededTnStatus = NeededTnTeilnahmestatus.AuftragID;
                    break;
                case AccountTypes.Cash:
                    NeededTnStatus = NeededTnTeilnahmestatus.None;
                    break;

            }
            // The handler is attached before InitializeComponent, so key handling is active as
            // soon as the page exists.
            PreviewKeyUp += AccountPagePreviewKeyUp;

            InitializeComponent();
        }

        #endregion Konstruktor

        /// <summary>
        /// <para>Ruft eine Zugehörigkeit einer Person ab</para>
        /// </summary>
        /// <param name="Pagename">
        ///		<para>Der Name der Seite, für den die Rechte abgefragt werden.</para>
        /// </param>
        /// <param name="RightsGuard">
        ///		<para>Gibt an, ob die Abarbeitung bei der Ersten Page abbricht, die die Rechtevergabe verweigert</para>
        /// </param>
        /// <returns>
        ///		<para>Gibt die Art der Zuständigkeit für die angegeben Page zurück; aus den mehreren Zugehörigkeiten</para>
        /// </returns>
        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            // Always grants Janein; the page name and the guard flag are ignored.
            return PageRightZuständigkeitart.Janein;
        }

        /// <summary>
        /// <para>Ruft die normale Zugehörigkeit ab</para>
        /// </summary>
        /// <param name="ChangeRights">
        ///		<para>Gibt an, ob die Page bei "nein" auf ReadOnly gesetzt werden soll, oder ob das Recht zur Änderung der Page gegeben werden soll.</para>
        /// </param>
        /// <returns>
        ///		<para>Gibt die Art der Zuständigkeit für die angegeben Page zurück; aus den mehreren Zugehörigkeiten</para>
        /// </returns>
        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) => PageRightZuständigkeitart.Janein;

        /// <summary>
        /// Die Function aktiviert den Aktion Menüpunkt.
        /// </summary>
        protected override void ActivateActionMenu()
        {
            AddMenuItem(CloseAndSaveActionMenu, Strings.Close, Icons.Speichern_gross, false, IconColors.DarkBlue, IconColors.Green, false);
        }

        /// <summary>
        /// <para>Der zusammenfassende Anfang des Ladevorganges. Hier sollte alles vor dem Laden eingeschaltet werden bzw. alle INs auf 0 gestellt.</para>
        /// </summary>
        /// <param name="Argument">
        ///		<para>Mit diesem Argument wird der Asynchrone ladevorgang aufgerufen. Es wird an LoadDataAsync übergeben.</para>
        /// </param>
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            // Sets the busy state before the load starts. Each path in LoadDataAsyncComplete
            // except Cancel clears it again.
            ViewModel.SetBusy("Daten werden vom Server abgerufen...");
            ViewModel.StartEvaluateSelectedMenuItem();

            return true;
        }
        /// <summary>
        /// <para>Hier sollte alle Daten, die asynchron geholt werden sollen geholt und ohne Zugriff auf das GUI.</para>
        /// </summary>
        /// <param name="worker">
        ///		<para>Das BackgroundWorker-Objekt, das die abgeleitete Methode ausführt. Es wird für den asynchronen Teil benötigt um StandardMethoden und FunktionsMethoden auszuführen die von hier anzusteuern.</para>
        /// </param>
        /// <param name="Argument">
        ///		<para>Mit diesem Argument wird der Asynchrone ladevorgang aufgerufen. Es wird von LoadDataAsyncBegin die Daten gelesen. Ja nach bedarf.</para>
        /// </param>
        protected override object LoadDataAsync(System.ComponentModel.BackgroundWorker worker, object Argument, ref bool Close)
        {
            // No data is fetched; the complete step receives null.
            return null;
        }

        /// <summary>
        /// <para>Die Abgearbeiteten Daten aus dem abgeleiteten LoadDataAsync-Teil bereiten sich vor um im GUI angezeigt zu werden.</para>
        /// </summary>
        /// <param name="worker">
        ///		<para>Das BackgroundWorker-Objekt, das die abgeleitete Methode ausführt. Um Standardmethoden und Funktionsmethoden auzuführen.</para>
        /// </param>
        ///	<param name="PartialLoadedData">
        ///		<para>Die Daten aus dem LoadDataAsync des abgeleiteten Teils.</para>
        ///	</param>
        ///	<param name="PercentageLoaded">
        ///		<para>Der Wert, der die Fortschritsanzeige am Ladebalken angibt. Sollte hier im Aktuellen Kontext immer 70 sein.</para>
        ///	</param>
        protected override void LoadDataAsyncPartial(System.ComponentModel.BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
        }

        /// <summary>
        /// <para>Die Meldung dass die Daten abgeschlossen sind und in der Page angezeigt werden. Gesperrte Bereiche werden wieder entfernt. Alles was man noch ohne sie Datenbank machen kann macht man hier.</para>
        /// </summary>
        /// <param name="sender">
        ///		<para>Der Aufrufer des Ereignisses.</para>
        /// </param>
        /// <param name="Argument">
        ///		<para>Mit diesem Argument wird die Asynchrone Methode aufgerufen. Ja nach bedarf.</para>
        /// </param>
        /// <param name="LoadedData">
        ///		<para>Das LadeObjekt aus LoadDataAsyncComplete. Ja nach bedarf.</para>
        /// </param>
        /// <param name="Exception">
        ///		<para>Eine gesammelte Ausnahme von einem der Vorhergehenden Methoden. So wird versucht bei einer Exception die unter Umständen wiederholt respektiv an den Anwender weitergeleitet werden kann-</para>
        /// </param>
        /// <param name="Canceled">
        ///		<para>Falls gewünscht einsteigen. Bei den TransactionMethoden wird die BaseMethode Receive an dieser Stelle aufgerufen. (AddUndoStep)</para>
        /// </param>
        /// <returns>
        ///		<para>Wahr, wenn die Seite erfolgreich geladen wurden. Falsch, falls nicht.</para>
        /// </returns>
        protected override bool LoadDataAsyncComplete(System.ComponentModel.BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            if (Exception != null)
            {
                // Retry and Ignore only clear the busy state and still return true, and only
                // Cancel reports failure.
                switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, Raldero.Components.Dialogs.MsgButtons.IgnoreCancelRetry, Raldero.Components.Dialogs.MsgIcons.Error, Raldero.Components.Dialogs.MsgResult.Retry, Exception))
                {
                    case Raldero.Components.Dialogs.MsgResult.Retry:
                    case Raldero.Components.Dialogs.MsgResult.Ignore:
                        ViewModel.ClearBusy();
                        break;

                    case Raldero.Components.Dialogs.MsgResult.Cancel:
                        return false;
                }
            }
            else
            {
                 ViewModel.ClearBusy();
            }
            return true;
        }
        private void AccountPagePreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Ctrl-style special key plus F12 toggles support options, but only for client admins
            // or support users.
            if (KeyboardManager.UserHoldsSpecialKeys(e.Key, Key.F12))
            {
                if (MainModule.ActUser.IsClientAdmin || MainModule.ActUser.IsSeltaniaSupport)
                {
                    ActivateSupportOptions();
                }
            }
        }

        private void ActivateSupportOptions()
        {
            ViewModel.ShowSupportOptions = !ViewModel.ShowSupportOptions;
        }


        /// <summary>
        /// 	<para>Die Daten werden gesichert und wenn erfolgreich, mit Wahr oder mit Falsch bei nicht erfolgreicher Sicherung abgebrochen.</para>
        /// </summary>
        /// <param name="Cancel">
        ///		<para>Gibt an ob abgebrochen werden soll</para>
        /// </param>
        /// <returns>
        /// 	<para>Bei erfolgreicher Sicherung der Daten Wahr bei nicht erfolgreicher Sicherung der Daten Falsch</para>
        /// </returns>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // The try block returns on its first pass, so the loop runs at most once. In the
            // catch, Retry returns false and does not loop again, and any other answer than Ignore
            // or Retry goes round the loop once more.
            while (true)
            {
                ViewModel.ClearBusy();
                try
                {
                    ViewModel.ClearBusy();
                    return true;
                }
                catch (Exception ex)
                {
                    ViewModel.ClearBusy();
                    switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, Raldero.Components.Dialogs.MsgButtons.IgnoreRetryCancel, Raldero.Components.Dialogs.MsgIcons.Error, Raldero.Components.Dialogs.MsgResult.Retry, ex))
                    {
                        case Raldero.Components.Dialogs.MsgResult.Ignore:
                            return true;

                        case Raldero.Components.Dialogs.MsgResult.Retry:
                            return false;
                    }
                }
            }
        }

        /// <summary>
        /// Printing does nothing on this page.
        /// </summary>
        public override void Print(bool Preview, bool Design)
        {
        }
    }
}
