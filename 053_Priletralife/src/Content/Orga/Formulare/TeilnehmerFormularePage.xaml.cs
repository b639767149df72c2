/*
 * Code-behind for a page of form-based participant documents: routed commands bound to action-menu
 * entries forward to the view model, which holds the selection, the busy state and the document
 * operations. Creating a document runs through a selection dialog over FormularVorlagenPage, an
 * optional variable dialog and CreateFormular, guarded by IsCreating and undone by CreationReset.
 * Loading starts in LoadDataAsyncBegin with the page's TnData. SaveData commits db and offers
 * ignore, cancel or retry on failure.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Raldero.Components.Dialogs;
using Raldero.Components.GridControl;
using Raldero.Infrastructure.Exceptions;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.IO;
using Raldero.Infrastructure.Logging;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using Priletra.life.Formulare;
using Priletra.life.Identity;
using Priletra.life.Resources;
using Priletra.Navigator;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Priletra.life.Content.Orga.Formulare
{
    /// <summary>
    /// Interaction logic for TeilnehmerFormularePage.xaml
    /// </summary>
    public partial class TeilnehmerFormularePage : BasePage
    {
        /// <summary>
        /// Created without a name or owner type, unlike the other commands; its menu entry is added
        /// only for support users.
        /// </summary>
        public static RoutedCommand GotoVorlagenCommand = new RoutedCommand();

        /// <summary>
        /// Each command name below packs three pipe-separated texts: a key, a title and a
        /// description.
        /// </summary>
        public static RoutedCommand AddFormularCommand = new RoutedCommand("Formular_ADD|Formularbasiertes Dokument erstellen|Erstellt ein neues Dokument aus einem Formular",
            typeof(TeilnehmerFormularePage));
        public static RoutedCommand EditFormularCommand = new RoutedCommand("Formular_Edit|Formularbasiertes Dokument bearbeiten|Gestattet das Bearbeiten eines Dokument-Eintrags.",
            typeof(TeilnehmerFormularePage));
        public static RoutedCommand DelFormularCommand = new RoutedCommand("Formular_DEL|Dokument löschen|löscht das gewählte Dokument",
            typeof(TeilnehmerFormularePage));
        public static RoutedCommand OpenFormularCommand = new RoutedCommand("Formular_OPEN|Dokument öffnen|Öffnet das Dokument mit dem in Windows eingestellten Programm für PDF-Dateien",
            typeof(TeilnehmerFormularePage));
        public static RoutedCommand PrintFormularCommand = new RoutedCommand("Formular_PRINT|Dokument drucken|Öffnet das Dokument mit dem in Windows eingestellten Programm zum drucken von PDF-Dateien",
            typeof(TeilnehmerFormularePage));

        /// <summary>
        /// Created at field initialization, so it already exists when the constructor assigns
        /// DataContext before InitializeComponent and the XAML bindings resolve against it.
        /// </summary>
        private readonly TeilnehmerFormularePageViewModel ViewModel = new();

        private FormularVorlagenPage? FormularPage;
        /// <summary>
        /// Blocks a second creation while one is running; only CreationReset clears it.
        /// </summary>
        private bool IsCreating = false;

        public TeilnehmerFormularePage()
        {
            DataContext = ViewModel;

            InitializeComponent();
        }

        /// <summary>
        /// Both overloads ignore their arguments and always return TN_Fälle.
        /// </summary>
        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard) => PageRightZuständigkeitart.TN_Fälle;
        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.TN_Fälle;
        }

        // ---------- Aufruf -------------------------
        public static string getTitle(params object[] Params) => "Formulare";

        protected override void ActivateActionMenu()
        {
            AddMenuItem(CloseAndSaveActionMenu, "Schließen");
            AddMenuItem(AddFormularCommand, "Neues formularbasiertes Dokument", Icons.new_document);
            AddMenuItem(OpenFormularCommand, "Gewähltes Dokument anzeigen", Icons.open);
            AddMenuItem(PrintFormularCommand, "Gewähltes Dokument drucken", Icons.print);
            AddMenuItem(EditFormularCommand, "Bemerkungen bearbeiten...", Icons.edit);
            AddMenuItem(DelFormularCommand, "Gewähltes Dokument löschen...", Icons.delete);
            // The template-editing entry appears only when the current user's support flag is set;
            // GotoVorlagenCommandCanExecute itself always allows execution.
            if(IdentityManager.User.IsSeltaniaSupport)
            {
                AddMenuItem(GotoVorlagenCommand, "Formulare bearbeiten", Icons.configure, Foreground: IconColors.Orange);
            }
        }

        private void GotoVorlagenCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Passes TnVorlagenModi as the only navigation argument, the same argument the
            // selection page in AddFormularCommandExecuted receives.
            MainModule.NavigateTo(typeof(FormularVorlagenPage), new object[] { FormularVorlagenPage.TnVorlagenModi }, "Formularvorlagen");
        }

        private void GotoVorlagenCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void EditFormularCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ViewModel.StartEditByDialog(ViewModel.SelectedItem);
        }

        private void EditFormularCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Edit, delete, open and print all require a selected document, and each acts on
            // ViewModel.SelectedItem at the moment it runs.
            e.CanExecute = ViewModel.SelectedItem is not null;
        }

        private void AddFormularCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // A second request while IsCreating is set only shows a hint and leaves the running
            // creation untouched.
            if(IsCreating)
            {
                Msg.Show("Dokument erstellen", "Aktion nicht möglich", "Es wird gerade ein Dokument erstellt. Warten Sie bis dieser Vorgang abgeschlossen ist.", MsgButtons.Ok, MsgIcons.Hint);
                return;
            }

            // Busy state, IsCreating and edit mode are set before the dialog opens. Both dialog
            // callbacks end in CreationReset; the select callback does so through its finally
            // block, so an early return or an exception inside it also resets.
            ViewModel.SetBusy("Vorbereitung");
            IsCreating = true;
            PageIsInEditMode = true;

            FormularPage = (FormularVorlagenPage)EditWindowsForPages.GetPage(typeof(FormularVorlagenPage), new object[] { FormularVorlagenPage.TnVorlagenModi }, "Formular auswählen", false);

            Dialog.ShowSelectDialog<FormularVorlageViewModel>(FormularPage, "Formular auswählen",
                Vorlage =>
                {
                    try
                    {
                        var variables = FormularPage.GetVariables(Vorlage);
                        // Only templates that declare variables ask the user for values. If that
                        // dialog returns false, the callback returns without creating a document,
                        // and finally still resets.
                        if(variables.Any())
                        {
                            if(!ViewModel.FillVariablesByDialog(variables))
                                return;
                        }

                        // The busy text and wait cursor switch just before creation, which
                        // receives ViewModel.GetFormular as a method group together with the
                        // filled variables.
                        ViewModel.SetBusy("Dokument wird erstellt");
                        Mouse.OverrideCursor = Cursors.Wait;

                        FormularPage.CreateFormular(ViewModel.GetFormular, variables);
                    }
                    catch(Raldero.Infrastructure.Exceptions.PrintException)
                    {
                        // PrintException is rethrown unchanged, and finally resets the page state
                        // before the exception propagates.
                        throw;
                    }
                    finally
                    {
                        CreationReset();
                    }
                }, () =>
                {
                    // Cancel callback: no document is created; only the page state is reset.
                    CreationReset();
                }
            );
        }

        /// <summary>
        /// Undoes everything set at the start of AddFormularCommandExecuted and clears the wait
        /// cursor set in the callback, so a new creation can start.
        /// </summary>
        private void CreationReset()
        {
            PageIsInEditMode = false;
            IsCreating = false;
            Mouse.OverrideCursor = null;
            ViewModel.ClearBusy();
        }

        private void AddFormularCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void DelFormularCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ViewModel.DeleteByDialog(ViewModel.SelectedItem);
        }

        private void DelFormularCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel.SelectedItem is not null;
        }

        private void OpenFormularCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ViewModel.OpenDocument(ViewModel.SelectedItem);
        }

        private void OpenFormularCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel.SelectedItem is not null;
        }

        private void PrintFormularCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ViewModel.PrintDocument(ViewModel.SelectedItem);
        }

        private void PrintFormularCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel.SelectedItem is not null;
        }

        /// <summary>
        /// No background work happens here; loading is started in LoadDataAsyncBegin through the
        /// view model.
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            return true;
        }

        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
        }

        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception? Exception, bool Canceled)
        {
            return true;
        }

        protected override bool LoadDataAsyncBegin(object Argument)
        {
            // Hands the page's TnData to the view model in a load message with reason Load.
            ViewModel.LoadData(new LoadEventMessage(this, LoadReasons.Load, TnData));
            return true;
        }
        
        /// <summary>
        /// Loops until the save succeeds or the user picks ignore or cancel. If Cancel is true,
        /// nothing is saved and true is returned at once. On an exception the dialog preset is
        /// cancel: ignore returns true as if the save had worked, cancel returns false, and any
        /// other answer calls SaveChanges again.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            while(true)
            {
                try
                {
                    if(Cancel is false)
                        db.SaveChanges();
                    return true;
                }
                catch(Exception ex)
                {
                    var res = Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.ignore_cancel_retry, MsgIcons.Error, MsgResult.cancel, ex);
                    switch(res)
                    {
                        case MsgResult.ignore:
                            return true;
                        case MsgResult.cancel:
                            return false;
                        default:
                            continue;
                    }
                }
            }
        }

        internal override void TNBeginOpening(object sender, PersonOperations.BeginOpeningEventArgs e)
        {
            // The busy text is set before the base opening starts; TNOpenCanceled clears it if the
            // opening is aborted.
            ViewModel.SetBusy("Tn wird geöffnet...");
            base.TNBeginOpening(sender, e);
        }

        internal override void TNOpenCanceled(object sender, PersonOperations.OpenCanceledEventArgs e)
        {
            ViewModel.ClearBusy();
        }

        /// <summary>
        /// Does nothing; documents are printed one at a time through PrintFormularCommand.
        /// </summary>
        public override void Print(bool Preview, bool Design)
        {
        }
    }
}
