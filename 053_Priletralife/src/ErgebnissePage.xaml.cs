/*
 * Hosts the results page for the active registration and routes its action-menu commands. The
 * exam-result actions (add, edit, copy, delete) are not handled here but forwarded to command
 * objects that arrive in a PrüfungsergebnisMessage. Those commands are enabled only while the
 * hamburger menu shows the exam-results view. Sending the ESF questionnaire checks rights, loads
 * the registration's overall result row, and requires all four ESF answers. It then saves the
 * page, opens the send wizard and, after a successful send, saves again. Loading is handed to the
 * view model, and the background-worker phases only manage the busy indicator and error dialogs.
 * Saving loops through an Abort/Retry/Ignore dialog until it succeeds or the user decides.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Dialogs;
using Priletra.life.Managers;
using Priletra.life.data.EntityClasses;
using Priletra.life.emawUi;
using Priletra.life.Identity;
using Priletra.life.Models;
using Raldero.Infrastructure.Messages;
using Priletra.life.Managers.BiMsg;
using Priletra.life.Managers.PageManagement;
using Priletra.life.Managers.Permissions;
using Priletra.life.Printing;
using Priletra.life.Resources;
using Priletra.life.Ziele;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Priletra.life.Managers.PageHelpers;
using Raldero.Types.Enums;
using Priletra.Navigator;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für ErgebnissePage.xaml
    /// </summary>
    public partial class ErgebnissePage : BasePage
    {
        #region Fields

        /// <summary>
        /// The same instance is the DataContext; all loading, saving and busy-state calls go
        /// through it.
        /// </summary>
        private readonly ErgebnissePageViewModel ViewModel;

        #region Command Messages

        /// <summary>
        /// Stays null until the first PrüfungsergebnisMessage arrives, and each later message
        /// replaces it; the Executed handlers dereference it without a check and rely on their
        /// CanExecute having reported true.
        /// </summary>
        private PrüfungsergebnisMessage PrüfungsergebnisCommands;

        #endregion // Command Messages

        #region Properties and Commands

        /// <summary>
        /// Each command name holds three pipe-separated parts: a key such as Entwicklung_ADD, a
        /// caption and a description.
        /// </summary>
        public static RoutedCommand AddEntwicklungCommand = new RoutedCommand("Entwicklung_ADD|Weitere Entwicklung hinzufügen|Ermöglicht es eine weitere Entwicklung hinzuzufügen", typeof(ErgebnissePage));
        public static RoutedCommand EditEntwicklungCommand = new RoutedCommand("Entwicklung_EDIT|Weitere Entwicklung bearbeiten|Ermöglicht das Bearbeiten einer weiteren Entwicklung", typeof(ErgebnissePage));
        public static RoutedCommand DeleteEntwicklungCommand = new RoutedCommand("Entwicklung_DEL|Weitere Entwicklung entfernen|Ermöglicht das Entfernen einer weiteren Entwicklung", typeof(ErgebnissePage));

        /// <summary>
        /// These entry commands are the ones forwarded to PrüfungsergebnisCommands; SendESFCommand
        /// is handled on this page itself.
        /// </summary>
        public static RoutedCommand AddEntryCommand = new RoutedCommand("Entry_ADD|Prüfung hinzufügen|Ermöglicht es eine Prüfung hinzuzufügen.", typeof(ErgebnissePage));
        public static RoutedCommand EditEntryCommand = new RoutedCommand("Entry_EDIT|Prüfung bearbeiten|Ermöglicht es eine Prüfung zu bearbeiten.", typeof(ErgebnissePage));
        public static RoutedCommand CopyEntryCommand = new RoutedCommand("Entry_COPY|Prüfung kopieren|Ermöglicht es Einträge in andere Teilnehmer zu kopieren.", typeof(ErgebnissePage));
        public static RoutedCommand DeleteEntryCommand = new RoutedCommand("Entry_DEL|Prüfung entfernen|Ermöglicht es eine Prüfung zu entfernen.", typeof(ErgebnissePage));
        public static RoutedCommand SendESFCommand = new RoutedCommand("ESF_SEND|Fragebogen ESF senden|Ermöglicht es den Fragebogen ESF über EMAW zu senden.", typeof(ErgebnissePage));
        
        #endregion

        #endregion // Fields

        #region Constructors

        /// <summary>
        /// The DataContext is set before InitializeComponent so that XAML bindings resolve against
        /// the view model while the markup loads.
        /// </summary>
        public ErgebnissePage()
            : base()
        {
            DataContext = ViewModel = new ErgebnissePageViewModel();

            InitializeComponent();

            this.PreviewKeyUp += ErgebnissePreviewKeyUp;

            // After this registration, any PrüfungsergebnisMessage delivered to this page replaces
            // the stored exam-result commands.
            Messenger.Register<PrüfungsergebnisMessage>(this, PrüfungsergebnisMessageRecieved);
        }

        #endregion // Constructors

        #region Methods In IsCodeBehindEntryPoint = true Section

        /// <summary>
        /// Only stores the message; the menu state picks it up on the next CanExecute query.
        /// </summary>
        private void PrüfungsergebnisMessageRecieved(PrüfungsergebnisMessage Param)
        {
            PrüfungsergebnisCommands = Param;
        }

        #region Page Specific Methods

        public static string getTitle()
        {
            return "Ergebnisse";
        }

        /// <summary>
        /// Returns the same fixed title as the parameterless overload.
        /// </summary>
        public static string getTitle(params object[] Params)
        {
            return "Ergebnisse";
        }

        /// <summary>
        /// Returns Pflicht for any page name and flag; SendESFCommandExecuted passes this value
        /// into the rights check.
        /// </summary>
        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return PageRightZuständigkeitart.Pflicht;
        }

        /// <summary>
        /// Der Zuständigkeitsbereich 
        /// </summary>
        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.Pflicht;
        }

        #endregion // Page Specific Methods

        #region ActionMenu

        /// <summary>
        /// Close-and-save uses the base page's command, and the obsolete-fields toggle binds
        /// straight to the view model's command; the other items use this page's routed commands.
        /// </summary>
        protected override void ActivateActionMenu()
        {
            AddMenuItem(CloseAndSaveActionMenu, "Schließen", BasePageCore.Icons.Save, false, BasePageCore.IconColors.Green, BasePageCore.IconColors.White);
            AddMenuItem(AddEntryCommand, "Prüfung hinzufügen", BasePageCore.Icons.Add, true, BasePageCore.IconColors.Green, BasePageCore.IconColors.White);
            AddMenuItem(EditEntryCommand, "Prüfung bearbeiten", BasePageCore.Icons.Edit, false, BasePageCore.IconColors.Blue, BasePageCore.IconColors.White);

            AddMenuItem(CopyEntryCommand, "Prüfung(en) in andere Tn übernehmen", BasePageCore.Icons.Copy, true, BasePageCore.IconColors.Yellow, BasePageCore.IconColors.White);

            AddMenuItem(DeleteEntryCommand, "Prüfung löschen", BasePageCore.Icons.Del, true, BasePageCore.IconColors.Red, BasePageCore.IconColors.White);

            AddMenuItem(SendESFCommand, "Fragebogen ESF senden", BasePageCore.Icons.Mail, true, BasePageCore.IconColors.Blue, BasePageCore.IconColors.White);
            AddMenuItem(ViewModel.ShowObsoleteFieldsCommand, "Obsolete Felder ein-/ausblenden", BasePageCore.Icons.Hide, true, BasePageCore.IconColors.Yellow, BasePageCore.IconColors.White);
        }

        /// <summary>
        /// True only when the selected menu item is a NavigationItem targeting
        /// PrüfungsergebnisseView and commands have been received; selecting any other menu entry
        /// disables add, edit, copy and delete even when commands are stored.
        /// </summary>
        private bool CheckSelectedHamburgerMenuIsPrüfungsergebnis()
        {
            return ViewModel?.HamburgerMenuSelectedItem != null &&
                   ViewModel.HamburgerMenuSelectedItem is Raldero.Components.HamburgerMenu.NavigationItem &&
                   ((Raldero.Components.HamburgerMenu.NavigationItem)ViewModel.HamburgerMenuSelectedItem).NavigationTarget == typeof(PrüfungsergebnisseView) &&
                   PrüfungsergebnisCommands != null;
        }

        /// <summary>
        /// The &amp;&amp; short-circuit guarantees PrüfungsergebnisCommands is non-null before its
        /// own CanExecute is asked.
        /// </summary>
        public void AddEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CheckSelectedHamburgerMenuIsPrüfungsergebnis() && PrüfungsergebnisCommands.AddCommand.CanExecute(e.Parameter);
        }

        /// <summary>
        /// Passes the routed parameter through unchanged to the forwarded command.
        /// </summary>
        public void AddEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            PrüfungsergebnisCommands.AddCommand.Execute(e.Parameter);
        }        

        public void EditEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CheckSelectedHamburgerMenuIsPrüfungsergebnis() && PrüfungsergebnisCommands.EditCommand.CanExecute(e.Parameter);
        }

        public void EditEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            PrüfungsergebnisCommands.EditCommand.Execute(e.Parameter);
        }

        /// <summary>
        /// Copy follows the same guard-then-forward pattern as add, edit and delete.
        /// </summary>
        private void CopyEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CheckSelectedHamburgerMenuIsPrüfungsergebnis() && PrüfungsergebnisCommands.CopyCommand.CanExecute(e.Parameter);
        }

        private void CopyEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            PrüfungsergebnisCommands.CopyCommand.Execute(e.Parameter);
        }

        public void DelEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CheckSelectedHamburgerMenuIsPrüfungsergebnis() && PrüfungsergebnisCommands.DelCommand.CanExecute(e.Parameter);
        }

        public void DelEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            PrüfungsergebnisCommands.DelCommand.Execute(e.Parameter);
        }

        /// <summary>
        /// Depends only on the active registration's EmawAktiv flag; user rights are checked on
        /// execution, so a user without rights gets a message instead of a disabled item.
        /// </summary>
        public void SendESFCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ActiveRegistration != null && ActiveRegistration.EmawAktiv;
        }

        /// <summary>
        /// The handler runs in three stages: rights check, loading and validating the result row,
        /// then save, wizard and second save. Each failed stage ends with its own message dialog.
        /// </summary>
        async public void SendESFCommandExecuted(object sender, RoutedEventArgs e)
        {
            // The rights check uses this page's name, the right key Emaw_NEW and the Pflicht
            // responsibility type.
            if (((RightsGuard)MainWindow.PageManager.RightManager).AllowCommand(Navigation.NavigationProvider.GetPageName<ErgebnissePage>(), "Emaw_NEW", get_Zuständigkeitart(Navigation.NavigationProvider.GetPageName<ErgebnissePage>(), false)))
            {
                // Loads the registration's overall result row, which has no section ID. The row is
                // not tracked by the context, and SingleOrDefaultAsync throws if more than one row
                // matches.
                var arbeitsplatzDaten = await db.Massnahmeergebnisse
                                                  .AsNoTracking()
                                                  .Where(a => a.TeilnahmeverlaufID == ActiveRegistration.ID && !a.TeilnahmeverlaufAbschnittID.HasValue)
                                                  .SingleOrDefaultAsync();

                // All four ESF answers (work, job-seeking, education, qualification) must be set;
                // a missing row or any single null answer leads to the Fehlende Angaben message.
                if (arbeitsplatzDaten != null && arbeitsplatzDaten.EsfArbeit != null && arbeitsplatzDaten.EsfArbeitssuchend != null && arbeitsplatzDaten.EsfBildung != null && arbeitsplatzDaten.EsfQualifizierung != null)
                {
                    Log.Info("Save # Emaw_File #");

                    // If saving fails or the user picks abort in SaveData, the wizard is not
                    // opened.
                    if (SavePage(false))
                    {
                        // The loaded result row is handed to the wizard as its only extra
                        // argument.
                        var wizard = new EmawWizardWindow(ActiveRegistration, EmawSendTypes.FragebogenESF, new object[] { arbeitsplatzDaten });
                        // ShowDialog returns a nullable bool; only true counts as a completed
                        // send, while false or null skips the success message and the second save.
                        var dialogResponse = wizard.ShowDialog();

                        if (dialogResponse.HasValue && dialogResponse.Value)
                        {
                            Msg.ShowThread("EMAW-Nachricht versenden", Priletra.life.Resources.Strings.NachrichtErfolgreichErstellt, Priletra.life.Resources.Strings.NachrichtErfolgreichErstelltDetails);

                            // Die neue Nachricht muss vor dem erneuten Laden der Ergebnisse gespeichert werden, da ansonsten bestehende
                            // Änderungen in der Ergebnisdarstellung nicht gesichert werden.
                            SavePage(false);
                        }
                    }
                }
                else
                {
                    // Shown both when the result row is missing and when any ESF answer is empty.
                    Msg.Show(Priletra.life.Resources.Strings.EmawSchnittstelle, "Fehlende Angaben",
                        "Jede Ausprägung des ESF-Fragenbogens muss angegeben werden." +
                        "<br/><br/>Treffen Sie für jede Ausprägung eine Auswahl und wiederholen Sie den Vorgang.",
                        icon: Raldero.Components.Dialogs.MsgIcons.Exclamation);
                }
            }
            else
            {
                // Reached when the Emaw_NEW right is not granted; nothing is loaded or saved.
                Msg.Show(Priletra.life.Resources.Strings.EmawSchnittstelle, "Keine Berechtigung",
                    "Sie haben keine ausreichenden Berechtigungen, um EMAW-Nachrichten zu versenden.",
                    icon: Raldero.Components.Dialogs.MsgIcons.Lock);
            }
        }

        #endregion // ActionMenu

        #region Data Manipulation

        /// <summary>
        /// Returning false when no registration is active stops the load; the busy state set above
        /// is cleared on that path.
        /// </summary>
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            ViewModel.SetBusy("Ergebnisse werden vom Server abgerufen...");

            if (TnData.ActiveRegistration == null)
            {
                ViewModel.ClearBusy();
                return false;
            }

            // The view model does the actual loading from the active registration ID plus all
            // active registration IDs; the background-worker stages below carry no data.
            ViewModel.LoadData(new LoadEventMessage(this, Raldero.Infrastructure.Messages.LoadReasons.EntityCollectionAvailable, new object[] { TnData.ActiveRegistration.ID, ActiveRegistrationIDs }));
            return true;
        }

        /// <summary>
        /// Returns null because the data is already requested through the view model in
        /// LoadDataAsyncBegin.
        /// </summary>
        protected override object LoadDataAsync(System.ComponentModel.BackgroundWorker worker, object Argument, ref bool Close)
        {
            return null;
        }

        protected override void LoadDataAsyncPartial(System.ComponentModel.BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
        }

        /// <summary>
        /// On an exception the dialog defaults to Retry. Retry clears the busy state and returns
        /// true, Cancel returns false, and any other answer returns true with the busy state left
        /// set.
        /// </summary>
        protected override bool LoadDataAsyncComplete(System.ComponentModel.BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            if (Exception != null)
            {
                switch (Msg.Show(Priletra.life.Resources.Strings.TopError, Priletra.life.Resources.Strings.TopFehlerLaden, Priletra.life.Resources.Strings.TextFehlerLaden, Raldero.Components.Dialogs.MsgButtons.RetryCancel, Raldero.Components.Dialogs.MsgIcons.Error, Raldero.Components.Dialogs.MsgResult.Retry, Exception))
                {
                    case Raldero.Components.Dialogs.MsgResult.Retry:
                        ViewModel.ClearBusy();
                        break;
                    case Raldero.Components.Dialogs.MsgResult.Cancel:
                        return false;
                }

                return true;
            }

            // The busy indicator is cleared whether the load was canceled or finished normally.
            if (Canceled)
            {
                ViewModel.ClearBusy();
            }
            else
            {
                ViewModel.ClearBusy();
            }

            return true;
        }

        #endregion // Data Manipulation

        #region Events

        /// <summary>
        /// Holding the special keys together with F12 toggles the support options, but only for
        /// client admins or users with the support flag; for anyone else the key press does
        /// nothing.
        /// </summary>
        private void ErgebnissePreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (KeyboardManager.UserHoldsSpecialKeys(e.Key, Key.F12))
            {
                if (IdentityManager.User.IsClientAdmin || IdentityManager.User.IsSeltaniaSupport)
                {
                    ActivateSupportOptions();
                }
            }
        }

        /// <summary>
        /// Each call flips the flag and logs the new state, so pressing the shortcut twice returns
        /// to the starting state.
        /// </summary>
        private void ActivateSupportOptions()
        {
            ViewModel.ShowSupportOptions = !ViewModel.ShowSupportOptions;
            Log.Info("ERGEBNISSE ErgebnissePage - Korrekturfunktion " + (ViewModel.ShowSupportOptions ? "aktiviert" : "deaktiviert"));
        }
        #endregion // Events

        #region Datenpersistenz

        /// <summary>
        /// A failed save shows Abort/Retry/Ignore. Ignore reports success so the page can close,
        /// and Abort returns false. Any other answer, including Retry, loops and tries the save
        /// again.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // Example: SaveCurrentItem throws and the user picks Retry, so the switch breaks and
            // the loop runs the save again; if that second pass succeeds, the method returns true.
            while (true)
            {
                // Busy state is cleared at the start of each pass so that a retried save does not
                // begin under an indicator left over from the previous pass.
                ViewModel.ClearBusy();
                try
                {
                    // Persists the item currently shown; any exception from it or from the reload
                    // below goes to the error dialog.
                    ViewModel.SaveCurrentItem();

                    // Da die zusätzlich geöffneten Seiten einen eigenen DbContext mit im Speicher geladenen Daten haben,
                    // müssen auch diese Seiten neu geladen werden, damit der Arbeitsstand in den Formularen aktuell ist.
                    MustReload(typeof(ZieleKompetenzenPage), null);

                    ViewModel.ClearBusy();

                    return true;
                }
                catch (Exception ex)
                {
                    ViewModel.ClearBusy();
                    // Retry is the dialog's default answer, so dismissing it by default starts
                    // another save attempt.
                    switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, Raldero.Components.Dialogs.MsgButtons.AbortRetryIgnore, Raldero.Components.Dialogs.MsgIcons.Error, Raldero.Components.Dialogs.MsgResult.Retry, ex))
                    {
                        case Raldero.Components.Dialogs.MsgResult.Ignore:
                            // Ignorieren
                            return true;
                        case Raldero.Components.Dialogs.MsgResult.Abort:
                            return false;
                        case Raldero.Components.Dialogs.MsgResult.Retry:
                            break;
                    }
                }
            }
        }

        #endregion // Datenpersistenz
        #endregion // Methods In IsCodeBehindEntryPoint = true Section

        #region Methods In IsCodeBehindEntryPoint = false Section

        /// <summary>
        /// Prints the assessment document with Ergebnis as the navigation root, an empty property
        /// dictionary and a fresh placeholder object as the data argument; Preview and Design are
        /// passed through unchanged.
        /// </summary>
        public override void Print(bool Preview, bool Design)
        {
            var nav = new EntityDataProvider.NavigationProperties("Ergebnis", "", null);
            var extendedProperties = new Dictionary<string, object>();

            Print(PrintDocument.Believereinschätzung, new object(), nav, extendedProperties, Preview, Design, false, false, false, null);
        }

        #endregion // Methods In IsCodeBehindEntryPoint = false Section
    }
}
