/*
 * Page for a participant's school and career entries. It creates its view model and uses it as the
 * DataContext. It builds the action menu and saves through the view model. Loading happens only in
 * LoadDataAsyncBegin, which passes ActiveRegistration to Initialize; the background-worker steps
 * load nothing. SaveData keeps trying until it succeeds or the user picks Cancel or Ignore in the
 * error dialog.
 */
using Priletra.life.Content.Personen.SchuleBeruf;
using Priletra.life.Infrastructure.MvvmRoot;
using Priletra.life.Resources;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Attributes;
using Raldero.Infrastructure.Messages;
using System;
using Priletra.Navigator;
using System.ComponentModel;

namespace Priletra.life.Content.Personen
{
    /// <summary>
    /// Interaktionslogik für SchuleBerufPage.xaml
    /// </summary>
    [Permission("TeilnehmerAusbildungPage")]
    public partial class SchuleBerufPage : BasePage
    {
        /// <summary>
        /// Created in the constructor before the menu or any load step uses it.
        /// </summary>
        public SchuleBerufPageViewModel ViewModel { get; set; }

        public SchuleBerufPage()
        {
            this.InitializeComponent();

            this.ViewModel = new SchuleBerufPageViewModel();
            this.DataContext = ViewModel;
        }

        /// <summary>
        /// Returns record-level responsibility whatever page name or flag is passed.
        /// </summary>
        public static new Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
            => Raldero.Types.Enums.PageRightZuständigkeitart.Datensatz;

        /// <summary>
        /// Returns record-level responsibility for either value of ChangeRights.
        /// </summary>
        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
            => Raldero.Types.Enums.PageRightZuständigkeitart.Datensatz;

        public static new string GetTitle(params object[] Params) => "Schule und Beruf";

        protected override void ActivateActionMenu()
        {
            this.AddMenuItem(CloseAndSaveActionMenu, "Speichern & schließen", null, true);
            this.AddMenuItem(CancelActionMenu, "Abbrechen", null, false);
            // Both new-entry items share ActionCommand and differ only in their second argument.
            this.AddMenuItem(ViewModel.ActionCommand, "Schule_ADD", "Neuer Eintrag (akademisch)", BasePageCore.Icons.Plus);
            this.AddMenuItem(ViewModel.ActionCommand, "Beruf_ADD", "Neuer Eintrag (beruflich)", BasePageCore.Icons.Plus);
            // The three send items share SendCommand and pass different EmawSendTypes values.
            this.AddMenuItem(ViewModel.SendCommand, emawUi.EmawSendTypes.KooperationBetrieb, "Kooperationsbetrieb melden", BasePageCore.Icons.Upload);
            this.AddMenuItem(ViewModel.SendCommand, emawUi.EmawSendTypes.WechselAusbildungsform, "Wechsel der Ausbildungsform melden", BasePageCore.Icons.Upload);
            this.AddMenuItem(ViewModel.SendCommand, emawUi.EmawSendTypes.WechselAusbildungsformV2, "Antrag auf Wechsel der Ausbildungsform", BasePageCore.Icons.Upload);
        }

        protected override bool LoadDataAsyncBegin(object Argument)
        {
            // Initialize runs here, before the background steps, which return no data.
            this.ViewModel.Initialize(this.ActiveRegistration);

            return true;
        }

        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            return null;
        }

        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {

        }

        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            return true;
        }

        /// <summary>
        /// Saves the page. This method is called from the Close and the Save method
        /// </summary>
        /// <param name="Cancel">Wether the changes should be canceled</param>
        /// <param name="Closing">Wether the page is about to close</param>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // The loop ends only through a return. Choosing Retry starts another save attempt.
            while (true)
            {
                // The busy state is cleared before each attempt and again after success or
                // failure.
                this.ViewModel.ClearBusy();
                try
                {
                    // With Cancel set, nothing is saved, yet the method still returns true.
                    if (!Cancel) { this.ViewModel.Save(new SaveEventMessage(this, Raldero.Infrastructure.Messages.SaveReasons.Manual)); }

                    this.ViewModel.ClearBusy();
                    return true;
                }
                catch (Exception ex)
                {
                    this.ViewModel.ClearBusy();

                    // Cancel is the dialog's default answer, and the exception is passed in so it
                    // can be shown.
                    MsgResult result = Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte,
                        Priletra.life.Resources.Strings.SaveErrorMessageTitle,
                        Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry,
                        MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Cancel, ex);

                    // A result other than the three cases leaves the switch and leads to another
                    // save attempt.
                    switch (result)
                    {
                        case MsgResult.Retry: continue;
                        case MsgResult.Cancel: return false;
                        case MsgResult.Ignore: return true;
                    }
                }
            }
        }
    }
}
