/*
 * Shows and edits the master data of one person: either the person currently selected in the
 * participant filter, or one passed in by ID. All loading happens in LoadDataAsyncBegin, which
 * fetches the person into Tn and gives SdPersonPageViewModel a LoadEventMessage; saving also goes
 * through that view model. IsActualTeilnehmer is fixed by the chosen constructor. It decides which
 * action menu items exist, which commands can run, and which rights title and responsibility kind
 * the page reports. Document, merge, delete and EMAW actions run through routed commands with
 * Executed/CanExecute handlers in this class.
 */
using DevExpress.Xpf.Grid;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Priletra.life.bamf.inge;
using Priletra.life.bamf.inge.Step5;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers;
using Priletra.life.Resources;
using QlPersonen = Priletra.life.data.EntityClasses.PersonenBase;
using QlMitarbeiter = Priletra.life.data.EntityClasses.Mitarbeiter;
using Raldero.Infrastructure.Attributes;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using Priletra.emaw.Core;
using Priletra.emaw.Core.emaw218;
using Priletra.life.data;
using Priletra.life.emawUi;
using Priletra.life.Extensions.ValueTypes;
using Priletra.Navigator;
using System;
using System.ComponentModel;
using System.Linq;
using System.Security;
using System.Windows;
using System.Windows.Input;

namespace Priletra.life.Content.Stammdaten
{
    /// <summary>
    /// Interaktionslogik für SdPersonPage.xaml
    /// </summary>

    [PermissionAttribute("TeilnehmerStammdaten")]
    public partial class SdPersonPage : BasePage
    {
        /// <summary>
        /// Built with a reference to this page and used as DataContext; loading and saving both go
        /// through it.
        /// </summary>
        private readonly SdPersonPageViewModel viewModel;
        //von außen gesetzt mit Messages
        private int PersonId;
        private readonly bool IsPersonIdOverwritten; //Wird der Tn von Außen gesetzt oder ist es der aktuelle 
        /// <summary>
        /// Filled from a context that is disposed right after loading, so no later context tracks
        /// it. It is null when no person has PersonId, which disables delete and merge.
        /// </summary>
        private QlPersonen Tn;

        /// <summary>
        /// True after the parameterless constructor, where the page follows the filter's current
        /// participant. False when a person ID is passed.
        /// </summary>
        public bool IsActualTeilnehmer;

        /// <summary>
        /// The parameterless constructor runs first, so the values set here override its
        /// IsActualTeilnehmer and NeededTnStatus. PersonId then stays fixed instead of being taken
        /// from TnData on load.
        /// </summary>
        public SdPersonPage(int personId) : this()
        {
            this.PersonId = personId;
            IsPersonIdOverwritten = true;

            IsActualTeilnehmer = false;
            this.NeededTnStatus = NeededTnTeilnahmestatus.None;
        }
        /// <summary>
        /// DataContext is set before InitializeComponent so XAML bindings see the view model from
        /// the start.
        /// </summary>
        public SdPersonPage()
        {
            viewModel = new SdPersonPageViewModel(this);
            this.DataContext = viewModel;
            IsActualTeilnehmer = true;
            this.NeededTnStatus = NeededTnTeilnahmestatus.OnlyTnID_WithRegistrationEvents;

            InitializeComponent();
        }
        /// <summary>
        /// Without a supplied ID, PersonId is read from TnData, so TnData must be set then. The
        /// person is found with SingleOrDefault (null if absent). The view model then gets an
        /// Opened message with read-only state, the selected participant's ID (null without
        /// TnData), PersonId and the mode. Always returns true.
        /// </summary>
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            //Teilnehmer laden;
            if (!IsPersonIdOverwritten)
                PersonId = TnData.ID;

            using (QlDataContext DataContext = ConnectionManager.NewDataContext())
            {
                Tn = DataContext.PersonenBase.SingleOrDefault(x => x.ID == PersonId);

                viewModel.LoadData(new LoadEventMessage(this, LoadReasons.Opened, new PageViewModelParams(IsReadOnly, ReadonlyTvStatus, TnData?.ID, PersonId, IsActualTeilnehmer)));

                return true;
            }
        }
        /// <summary>
        /// Returns null without work; loading already happened synchronously in LoadDataAsyncBegin.
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            return null;
        }
        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {

        }
        /// <summary>
        /// Without an exception the result is true. Otherwise an Abort/Retry/Ignore dialog appears
        /// with Retry preselected. Retry clears the view model's busy state and returns true,
        /// Ignore returns false, and Abort falls through to true.
        /// </summary>
        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            if (Exception != null)
            {
                switch (Msg.Show(Priletra.life.Resources.Strings.TopError, Priletra.life.Resources.Strings.TopFehlerLaden, Priletra.life.Resources.Strings.TextFehlerLaden, MsgButtons.AbortRetryIgnore, MsgIcons.Exclamation, MsgResult.Retry, Exception))
                {
                    case MsgResult.Retry:
                        viewModel.ClearBusy();
                        break;
                    case MsgResult.Ignore:
                        return false;
                }
            }
            return true;
        }
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            return viewModel.Save();
        }


        /// <summary>
        /// Builds the title from the first argument. No argument gives "Stammdaten", and a person
        /// appends its name. A string is appended too, e.g. "Müller" gives "Stammdaten: Müller".
        /// Any other type gives an empty string.
        /// </summary>
        public static string GetTitel(params object[] parameter)
        {
            if (parameter.Length == 0)
                return "Stammdaten";
           
            if (parameter[0] is QlPersonen) return $"Stammdaten: {((QlPersonen)parameter[0]).Name}";
            if (parameter[0] is string) return $"Stammdaten: {((string)parameter[0])}";

            return "";
        }

        #region ActionMenu 

        #region Commands
        public static RoutedCommand SetKaLocCommand = new RoutedCommand("Standort_SET|Standortzugehörigkeit als Korrespondenzstandort setzen|Ermöglicht es einer Standortzugehörigkeit den Status Korrespondenzstandort zu geben", typeof(SdPersonPage));
        public static RoutedCommand DelLocCommand = new RoutedCommand("Standort_DEL|Standortzugehörigkeit entfernen|Entfernt eine Standortzugehörigkeit der Person", typeof(SdPersonPage));
        public static RoutedCommand AddLocCommand = new RoutedCommand("Standort_ADD|Standortzugehörigkeit hinzufügen|Fügt der Person eine neue Standortzugehörigkeit hinzu", typeof(SdPersonPage));
        public static RoutedCommand EditLocCommand = new RoutedCommand("Standort_EDIT|Standortzugehörigkeit bearbeiten|Bearbeitet die Bemerkungen einer Standortzugehörigkeit der Parson", typeof(SdPersonPage));
        public static RoutedCommand DeleteTnCommand = new RoutedCommand("Person_DEL|Person löschen|Ermöglicht das Löschen von Personen", typeof(SdPersonPage));
        public static RoutedCommand OpenDocumentsCommand = new RoutedCommand();
        public static RoutedCommand EditFieldsCommand = new RoutedCommand();
        public static RoutedCommand JoinTnCommand = new RoutedCommand("Teilnehmer_JOIN|Teilnehmer zusammenführen|ermöglicht es mehrere Teilnehmer zu einem Teilnehmer zusammenzuführen", typeof(SdPersonPage));
        public static RoutedCommand EmawMsgCommand = new RoutedCommand();

        /// <summary>
        /// The warning depends on the runtime type of Tn, with no text for other types, and is
        /// extended by TeilnahmeManager.CheckDeleteInfo for the registrations. Two confirmations
        /// are needed, then the page is saved; if saving fails, nothing is deleted.
        /// </summary>
        private void DeleteTnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            string Hinweise;
            switch (Tn)
            {
                case Teilnehmer: Hinweise = "Hierbei werden alle Dokumentationsdaten zu allen Teilnahmen gelöscht, die diesen Tn betreffen."; break;
                case Mitarbeiter: Hinweise = "Hierbei werden alle Informationen zum Mitarbeiter und seinen Arbeitsverhältnissen, inkl. etwaiger Dokumentation gelöscht."; break;
                case Fälle: Hinweise = "Hierbei werden alle Dokumentationsdaten zu allen Teilnahmen gelöscht, die diesen Fall betreffen."; break;
                case Mitglieder: Hinweise = "Hierbei werden alle Stammdaten des Mitglieds und alle Angaben zu etwaigen Mitgliedschaften gelöscht."; break;
                default: Hinweise = string.Empty; break;
            }
            Hinweise += TeilnahmeManager.CheckDeleteInfo(TnData.Registrierungen, true);

            if (Msg.Show("Bestandsmanager", "Personendaten löschen", $"Möchten sie die Person \"{Tn.Name.ToString(Priletra.life.data.ValueTypeClasses.NameType.NameFormat.VornameNachname)}\" wirklich löschen?<br/><br>" + Hinweise, MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) != MsgResult.Yes)
                return;
            if (Msg.Show("Bestandsmanager", "Person wird gelöscht", "Wenn Sie diese Aktion nicht abbrechen, werden die Daten nun unwiederbringlich gelöscht.", MsgButtons.OKCancel, MsgIcons.Exclamation, MsgResult.OK) != MsgResult.OK)
                return;

            //1. Bestätigung 
            if (!SavePage())
                return;

            using (QlDataContext DataContext = ConnectionManager.NewDataContext())
            {
                // The Tn from loading belongs to a disposed context, so the person is fetched
                // again for SaveChanges to see the change. The lookup uses TnData.ID because the
                // command is enabled only in current-participant mode.
                Tn = DataContext.PersonenBase.SingleOrDefault(x => x.ID == TnData.ID); //der TN gehört zum hier aktuellen DataContext

                // The deletion is recorded through the person's TechDaten and written by
                // SaveChanges; no entity is removed from the context here.
                Tn.TechDaten.DeletedNow();

                try
                {
                    DataContext.SaveChanges();
                }
                catch (Microsoft.EntityFrameworkCore.Storage.RetryLimitExceededException DbEx)
                {
                    // A retry-limit failure is replaced by its inner exception when there is one,
                    // so callers see the underlying database error.
                    if (DbEx.InnerException != null) throw DbEx.InnerException;

                    throw;
                }
                catch
                {
                    throw;
                }

                // Reached only after a successful save: the person is closed in
                // TeilnehmerOperations, the filter is refreshed and this page closes.
                MainModule.TeilnehmerOperations.Close(Tn.ID);
                TeilnehmerFilter.Refresh();
                Frame.ClosePage(false);
            }
        }

        /// <summary>
        /// Needs current-participant mode, a loaded person not yet marked deleted, a logged-in
        /// user, and a person ID other than that user's UserId. JoinTn uses the same conditions.
        /// </summary>
        private void DeleteTnCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = IsActualTeilnehmer
                && Tn != null
                && !Tn.TechDaten.Geloescht
                && MainModule.ActUser != null
                && Tn.ID != MainModule.ActUser.UserId;
        }

        /// <summary>
        /// e.Parameter must be a bool: the menu passes true for "Dokumente" and false for "Lokale
        /// Dokumente". For a person passed by ID, the library opens for that person with the flag
        /// inverted. In current-participant mode, true opens PersonenWichtig and false opens the
        /// library with the single argument true.
        /// </summary>
        private void OpenDocumentsCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (!IsActualTeilnehmer)
                MainModule.NavigateTo(typeof(BibliothekPage), new object[] { Tn, !(bool)e.Parameter, false }, BibliothekPage.getTitle(Tn, (bool)e.Parameter, false), false);
            else
                if ((bool)e.Parameter)
                    MainModule.NavigateTo(typeof(BibliothekPage), new object[] { InterneBibliotheksarten.PersonenWichtig, false }, BibliothekPage.getTitle(InterneBibliotheksarten.PersonenWichtig, false), false);
                else
                    MainModule.NavigateTo(typeof(BibliothekPage), new object[] { true }, BibliothekPage.getTitle(true), false);

        }
        private void OpenDocumentsCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void EditFieldsCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(MerkmaleConfigPage), new object[] { typeof(SdPersonPage) }, "Einstellungen für die Merkmale");
        }
        /// <summary>
        /// Enablement depends only on the inherited ActiveRegistration being set.
        /// </summary>
        private void EditFieldsCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ActiveRegistration != null;
        }

        /// <summary>
        /// ShowDialog gives null or false when the wizard is not completed; only true reloads the
        /// page.
        /// </summary>
        private void JoinTnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (!(new JoinTeilnehmerWizardWindow(Tn.ID).ShowDialog() ?? false))
                return;

            RefreshData();
        }

        private void JoinTnCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = IsActualTeilnehmer && Tn != null && !Tn.TechDaten.Geloescht && MainModule.ActUser != null && Tn.ID != MainModule.ActUser.UserId;
        }

        /// <summary>
        /// Only "MITTEILUNG", which the menu item passes, is supported; other values throw
        /// NotSupportedException. A general message with a prefilled reason and placeholder text
        /// goes to the EMAW wizard with the active registration. The success notice appears only if
        /// the wizard returns true.
        /// </summary>
        private void EmawMsgCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter.ToString() == "MITTEILUNG")
            {
                //EMAW Änderungsnachricht aufrufen
                var emawmsg = new MitteilungTyp
                {
                    art = EreignisArtTyp.allgemeineMitteilung,
                    anlass = "Änderung von Teilnehmerdaten",
                    bemerkung = "Bei diesem Tn haben sich relevante Teilnehmerdaten geändert. Bitte korrigieren Sie dies in Ihrem System und übermitteln Sie uns die Änderungen, um einen einheitlichen Datenbestand zu gewährleisten. Folgende Tn-Daten haben sich geändert: <BITTE HIER DIE ÄNDERUNGEN EINGEBEN>"
                };
                if (new EmawWizardWindow(ActiveRegistration, emawmsg).ShowDialog() ?? false)
                    Msg.ShowThread(Priletra.life.Resources.Strings.EmawSchnittstelle, Priletra.life.Resources.Strings.NachrichtErfolgreichErstellt, Priletra.life.Resources.Strings.NachrichtErfolgreichErstelltDetails, MsgButtons.OK, MsgIcons.Success);
            }
            else
                throw new NotSupportedException($"Parameter {e.Parameter} nicht unterstützt.");
        }
        /// <summary>
        /// Requires current-participant mode and an active registration with EMAW enabled.
        /// </summary>
        private void EmawMsgCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = IsActualTeilnehmer && TnData != null && TnData.ActiveRegistration != null && TnData.ActiveRegistration.EmawAktiv;
        }

        #endregion Commands

        /// <summary>
        /// Closing, both document entries and the EMAW message are always added. Feature settings,
        /// merge and delete are added only in current-participant mode, and each command still
        /// enables itself through CanExecute.
        /// </summary>
        protected override void ActivateActionMenu()
        {
            AddMenuItem(new RoutedEventHandler(CloseAndSaveActionMenu), "Schließen", BasePageCore.Icons.Save, false, BasePageCore.IconColors.Green);
            AddMenuItem(OpenDocumentsCommand, true, "Dokumente", BasePageCore.Icons.Files, true, BasePageCore.IconColors.Blue);
            AddMenuItem(OpenDocumentsCommand, false, "Lokale Dokumente", BasePageCore.Icons.Folder, false, BasePageCore.IconColors.Blue);
            if (IsActualTeilnehmer)
                AddMenuItem(EditFieldsCommand, "Einstellungen für die Merkmale", BasePageCore.Icons.Table, false);
            if (IsActualTeilnehmer)
                AddMenuItem(JoinTnCommand, "Personen zusammenführen", BasePageCore.Icons.Merge, true, BasePageCore.IconColors.Orange);

            if (IsActualTeilnehmer)
                AddMenuItem(DeleteTnCommand, "Person löschen", BasePageCore.Icons.Delete, false, BasePageCore.IconColors.Red);
            AddMenuItem(EmawMsgCommand, (object)"MITTEILUNG", "Änderungsmitteilung an die BA", BasePageCore.Icons.InformationBalloon, true, BasePageCore.IconColors.Orange);
        }
        #endregion 

        #region Zuständigkeitsart
        /// <summary>
        /// Decided by the page name suffix alone: a name ending with "[Teilnehmer(Global)]" is
        /// Global, anything else is participant-led.
        /// </summary>
        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            if (Pagename.EndsWith("[Teilnehmer(Global)]"))
                return PageRightZuständigkeitart.Global;
            else
                return PageRightZuständigkeitart.TeilnehmerGeführtePage;//Zuordnung LevelPersönlich
        }
        /// <summary>
        /// Same split by instance mode: a person passed by ID is Global, the current participant is
        /// participant-led.
        /// </summary>
        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            if (!IsActualTeilnehmer)
                return PageRightZuständigkeitart.Global;
            else
                return PageRightZuständigkeitart.TeilnehmerGeführtePage;
        }
        public override string RightsTitle
        {
            // The title, like the description, depends only on IsActualTeilnehmer.
            get
            {
                if (!IsActualTeilnehmer)
                    return "Teilnehmer Stammdaten (Global)";
                else
                    return "Teilnehmer Stammdaten (Aktuell)";
            }
            set
            {

            }
        }
        public override string RightsDescription
        {
            get
            {
                if (IsActualTeilnehmer)
                    return "Dieser Programmbereich enthält die allgemeinen Informationen zu einer Person (In diesem Programmbereich handelt es sich dabei um die Person die aktuell im Teilnehmerfilter ausgewählt ist)";
                else
                    return "Dieser Programmbereich enthält die allgemeinen Informationen zu einer Person (In diesem Programmbereich handelt es sich dabei NICHT unbedingt um die Person die aktuell im Teilnehmerfilter ausgewählt ist)";
            }
            set
            {

            }
        }
        #endregion Zuständigkeitsart  
    }
}
