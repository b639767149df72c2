/*
 * Options page that writes user settings back to the main window's dock layout and to the
 * registry, and lets the user pick local folders. LoadDataAsyncBegin copies each pane's current
 * open/visible state into App.Settings so the page starts from the live layout. SaveData persists
 * App.Settings, syncs the PDF registry flag, then opens or closes each pane to match the flags.
 * ChangePathCommandExecuted uses the command parameter to pick which path setting a dialog edits.
 * Both SaveData paths, save and cancel, end by reloading settings through MainModule.LoadSettings.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using seltania.controlsWPF;
using Priletra.life.Enumerations;
using Priletra.life.Resources;
using Priletra.life.util.Internal;
using Priletra.Resources;
using Priletra.Setup.Helper.Update.Enums;
using Raldero.Components.Dialogs;
using Raldero.Types.Enums;

namespace Priletra.life
{
    public partial class OptionenPage : BasePage
    {
        /// <summary>
        /// Static routed commands shared by every instance of the page; ChangePathCommand expects
        /// the target text box as its parameter.
        /// </summary>
        public static RoutedCommand ChangePathCommand = new RoutedCommand();
        public static RoutedCommand CheckAccessCommand = new RoutedCommand();

        public OptionenPage()
            : base()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Returns Forschung whatever page name or flag is passed.
        /// </summary>
        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return PageRightZuständigkeitart.Forschung;
        }

        /// <summary>
        /// Override of the instance variant; like the static one, it ignores its argument and
        /// always returns Forschung.
        /// </summary>
        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.Forschung;
        }

        /// <summary>
        /// Adds three action menu entries in this order: save and close, cancel, and change
        /// activation. Only the third passes the extra trailing true argument.
        /// </summary>
        protected override void ActivateActionMenu()
        {
            AddMenuItem(new RoutedEventHandler(CloseAndSaveActionMenu), "Speichern & schließen", Icons.Speichern, false, IconColors.Green, IconColors.White);
            AddMenuItem(new RoutedEventHandler(CancelActionMenu), "Abbrechen", Icons.SchliessenX, false, IconColors.Rot, IconColors.White);
            AddMenuItem(new RoutedEventHandler(StartActivation), "Aktivierung ändern", Icons.Aktivierung, true, IconColors.Grau, IconColors.White, true);
        }

        /// <summary>
        /// Changing activation goes through the logout command, with "CHANGE-ACTIVATION" as its
        /// parameter.
        /// </summary>
        private void StartActivation(object sender, RoutedEventArgs e)
        {
            MainCommands.LogoutCommand.Execute("CHANGE-ACTIVATION");
        }

        /// <summary>
        /// The page reports true to its caller no matter how it was left.
        /// </summary>
        public override object GetReturnValue()
        {
            return true;
        }

        /// <summary>
        /// Resets Cancel, then captures the live pane layout into App.Settings before the page
        /// shows it. A pane counts as visible only if it is not closed and its Visibility is
        /// Visible. For example, a docked pane whose Visibility is Collapsed is stored as false.
        /// </summary>
        protected override bool LoadDataAsyncBegin(object Argument)
        {

            Cancel = false;

            // The capture is skipped when the main window is missing or is not a MainWindow, so
            // the settings keep their previous flags.
            if (Application.Current.MainWindow != null && Application.Current.MainWindow is MainWindow)
            {
                MainWindow window = (MainWindow)Application.Current.MainWindow;
                App.Settings.FilterPaneVisible = !window.TnFilterPane.IsClosed && window.TnFilterPane.Visibility == Visibility.Visible;
                App.Settings.CalPaneVisible = !window.CalendarPane.IsClosed && window.CalendarPane.Visibility == Visibility.Visible;
                App.Settings.DocPaneVisible = !window.FilePane.IsClosed && window.FilePane.Visibility == Visibility.Visible;
                App.Settings.TaskPaneVisible = !window.TasksPane.IsClosed && window.TasksPane.Visibility == Visibility.Visible;
                App.Settings.DokuPaneVisible = !window.DokuPane.IsClosed && window.DokuPane.Visibility == Visibility.Visible;
                App.Settings.HelpPaneVisible = !window.HelpPane.IsClosed && window.HelpPane.Visibility == Visibility.Visible;
            }

            return true;
        }
        /// <summary>
        /// Printing is not supported on this page; the override does nothing.
        /// </summary>
        public override void Print(bool Preview, bool Design)
        {
        }

        /// <summary>
        /// Entry point for a save from outside the page: runs SaveData with Cancel false and
        /// Closing true, so settings are persisted and panes are synced.
        /// </summary>
        public bool SaveFromExtern()
        {
            return SaveData(false, true);
        }

        /// <summary>
        /// When Cancel is false, saves App.Settings first, then updates the registry flag, then
        /// applies the pane flags to the main window, then reinitialises spell checking. In both
        /// cases, database-specific settings are ensured and MainModule reloads settings, so a
        /// cancel still refreshes the loaded settings. Any exception shows an Abort/Retry/Ignore
        /// dialog: a Button3 result returns true, any other returns false. After an exception,
        /// EnsureDatabaseSpecificSettings and LoadSettings are skipped.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            try
            {
                if (!Cancel)
                {
                    // Save runs before the pane sync, so the stored settings are already on disk
                    // if a later step throws.
                    App.Settings.Save();
                    UpdateEvrilixPdfSettings();

                    if (Application.Current.MainWindow != null && Application.Current.MainWindow is MainWindow)
                    {
                        MainWindow window = (MainWindow)Application.Current.MainWindow;

                        // Each of the six panes follows the same pattern. If its flag is set and
                        // the pane is closed, it is restored. If its flag is set, Visibility is
                        // forced to Visible. If its flag is clear and the pane is open, it is
                        // closed.
                        if (App.Settings.TaskPaneVisible)
                        {
                            if (window.TasksPane.IsClosed)
                            {
                                // Restore can throw, for example when the pane's former place in
                                // the layout no longer exists. The catch then detaches the pane
                                // and shows it in a new closable floating group instead.
                                try
                                {
                                    window.MainDockManager.DockController.Restore(window.TasksPane);
                                }
                                catch (Exception)
                                {
                                    // The panel is removed before it goes into the new FloatGroup,
                                    // so it is not attached to two layout items at once.
                                    window.MainDockManager.DockController.RemovePanel(window.TasksPane);
                                    var floatGroup = new DevExpress.Xpf.Docking.FloatGroup() { AllowClose = true };
                                    floatGroup.Add(window.TasksPane);
                                    window.MainDockManager.FloatGroups.Add(floatGroup);
                                }
                            }
                            // A restored pane can still be hidden by its Visibility property, so
                            // this is checked separately from IsClosed.
                            if (window.TasksPane.Visibility != Visibility.Visible)
                            {
                                window.TasksPane.Visibility = Visibility.Visible;
                            }
                        }
                        else if (!window.TasksPane.IsClosed)
                        {
                            window.MainDockManager.DockController.Close(window.TasksPane);
                        }

                        if (App.Settings.DocPaneVisible)
                        {
                            if (window.FilePane.IsClosed)
                            {
                                try
                                {
                                    window.MainDockManager.DockController.Restore(window.FilePane);
                                }
                                catch (Exception)
                                {
                                    window.MainDockManager.DockController.RemovePanel(window.FilePane);
                                    var floatGroup = new DevExpress.Xpf.Docking.FloatGroup() { AllowClose = true };
                                    floatGroup.Add(window.FilePane);
                                    window.MainDockManager.FloatGroups.Add(floatGroup);
                                }
                            }
                            if (window.FilePane.Visibility != Visibility.Visible)
                            {
                                window.FilePane.Visibility = Visibility.Visible;
                            }
                        }
                        else if (!window.FilePane.IsClosed)
                        {
                            window.MainDockManager.DockController.Close(window.FilePane);
                        }

                        if (App.Settings.FilterPaneVisible)
                        {
                            if (window.TnFilterPane.IsClosed)
                            {
                                try
                                {
                                    window.MainDockManager.DockController.Restore(window.TnFilterPane);
                                }
                                catch (Exception)
                                {
                                    window.MainDockManager.DockController.RemovePanel(window.TnFilterPane);
                                    var floatGroup = new DevExpress.Xpf.Docking.FloatGroup() { AllowClose = true };
                                    floatGroup.Add(window.TnFilterPane);
                                    window.MainDockManager.FloatGroups.Add(floatGroup);
                                }
                            }
                            if (window.TnFilterPane.Visibility != Visibility.Visible)
                            {
                                window.TnFilterPane.Visibility = Visibility.Visible;
                            }
                        }
                        else if (!window.TnFilterPane.IsClosed)
                        {
                            window.MainDockManager.DockController.Close(window.TnFilterPane);
                        }

                        if (App.Settings.CalPaneVisible)
                        {
                            if (window.CalendarPane.IsClosed)
                            {
                                try
                                {
                                    window.MainDockManager.DockController.Restore(window.CalendarPane);
                                }
                                catch (Exception)
                                {
                                    window.MainDockManager.DockController.RemovePanel(window.CalendarPane);
                                    var floatGroup = new DevExpress.Xpf.Docking.FloatGroup() { AllowClose = true };
                                    floatGroup.Add(window.CalendarPane);
                                    window.MainDockManager.FloatGroups.Add(floatGroup);
                                }
                            }
                            if (window.CalendarPane.Visibility != Visibility.Visible)
                            {
                                window.CalendarPane.Visibility = Visibility.Visible;
                            }
                        }
                        else if (!window.CalendarPane.IsClosed)
                        {
                            window.MainDockManager.DockController.Close(window.CalendarPane);
                        }

                        if (App.Settings.DokuPaneVisible)
                        {
                            if (window.DokuPane.IsClosed)
                            {
                                try
                                {
                                    window.MainDockManager.DockController.Restore(window.DokuPane);
                                }
                                catch (Exception)
                                {
                                    window.MainDockManager.DockController.RemovePanel(window.DokuPane);
                                    var floatGroup = new DevExpress.Xpf.Docking.FloatGroup() { AllowClose = true };
                                    floatGroup.Add(window.DokuPane);
                                    window.MainDockManager.FloatGroups.Add(floatGroup);
                                }
                            }
                            if (window.DokuPane.Visibility != Visibility.Visible)
                            {
                                window.DokuPane.Visibility = Visibility.Visible;
                            }
                        }
                        else if (!window.DokuPane.IsClosed)
                        {
                            window.MainDockManager.DockController.Close(window.DokuPane);
                        }

                        if (App.Settings.HelpPaneVisible)
                        {
                            if (window.HelpPane.IsClosed)
                            {
                                try
                                {
                                    window.MainDockManager.DockController.Restore(window.HelpPane);
                                }
                                catch (Exception)
                                {
                                    window.MainDockManager.DockController.RemovePanel(window.HelpPane);
                                    var floatGroup = new DevExpress.Xpf.Docking.FloatGroup() { AllowClose = true };
                                    floatGroup.Add(window.HelpPane);
                                    window.MainDockManager.FloatGroups.Add(floatGroup);
                                }
                            }
                            if (window.HelpPane.Visibility != Visibility.Visible)
                            {
                                window.HelpPane.Visibility = Visibility.Visible;
                            }
                        }
                        else if (!window.HelpPane.IsClosed)
                        {
                            window.MainDockManager.DockController.Close(window.HelpPane);
                        }

                        // UI automation support on the bar manager follows the EnableUiAutomations
                        // setting on every non-cancelled save.
                        window.BarManager.AllowUIAutomationSupport = App.Settings.EnableUiAutomations;
                    }

                    // Spell checking is reinitialised only on a real save, not on cancel.
                    MainModule.InitializeSpellChecking();
                }
                // These two calls run on both the save and cancel paths.
                App.Settings.EnsureDatabaseSpecificSettings();
                MainModule.LoadSettings();
                return true;
            }
            catch (Exception eccp)
            {
                // An inner exception's message, if present, is appended below the outer message in
                // the dialog text; the exception object itself is passed on to the dialog too.
                if (Msg.Show(Strings.TopError, "Fehler beim Speichern", eccp.Message + (eccp.InnerException != null ? "<br /><br /><u>Inner Exception:</u><br />" + eccp.InnerException.Message : ""), MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Cancel, eccp) == MsgResult.Button3)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Mirrors PrintUseLegacyPDFExporter into a string value under HKEY_CURRENT_USER. The key
        /// is opened writable, or created if absent. The value is written as "T" only when the
        /// setting is on and the value does not exist yet, so an existing value is left as it is.
        /// It is deleted only when the setting is off and the value exists. In all other cases the
        /// registry is not touched.
        /// </summary>
        private void UpdateEvrilixPdfSettings()
        {
            var registryPath = "SOFTWARE\\evrilix\\cmbtll";
            var registryValue = "PDF.LegacyRenderingMode";

            // The second argument opens the key writable, which SetValue and DeleteValue need.
            // CreateSubKey also returns a writable key.
            var regKey = Registry.CurrentUser.OpenSubKey(registryPath, true);
            if (regKey == null)
                regKey = Registry.CurrentUser.CreateSubKey(registryPath);

            var registryCurrentValue = regKey.GetValue(registryValue);

            if (App.Settings.PrintUseLegacyPDFExporter && registryCurrentValue == null)
                regKey.SetValue(registryValue, "T", RegistryValueKind.String);
            else if (!App.Settings.PrintUseLegacyPDFExporter && registryCurrentValue != null)
                regKey.DeleteValue(registryValue);
        }

        /// <summary>
        /// Pairs an AutoUpdateMode value with its description text, taken from
        /// EnumFunctions.GetEnumDescription when the instance is constructed.
        /// </summary>
        public class AutoUpdateModeOption
        {
            public string Description { get; set; }
            public AutoUpdateMode Value { get; set; }

            public AutoUpdateModeOption(AutoUpdateMode Mode)
            {
                Value = Mode;
                // The description is computed once here; changing Value later does not update
                // Description.
                Description = EnumFunctions.GetEnumDescription(Mode, true);
            }
        }

        /// <summary>
        /// This page loads nothing in the background, because its data is App.Settings itself; the
        /// result is always null.
        /// </summary>
        protected override object LoadDataAsync(System.ComponentModel.BackgroundWorker worker, object Argument, ref bool Close)
        {
            return null;

        }

        /// <summary>
        /// Completion always succeeds, since the background step produced no data.
        /// </summary>
        protected override bool LoadDataAsyncComplete(System.ComponentModel.BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            return true;
        }

        /// <summary>
        /// Executing the access check does nothing on this page.
        /// </summary>
        private void CheckAccessCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        /// <summary>
        /// Access checking is always enabled.
        /// </summary>
        private void CheckAccessCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Edits one of five path settings, chosen by which text box is passed as the command
        /// parameter. Any other parameter throws ArgumentException before a dialog opens. The
        /// dialog is prefilled with the current value. The loop repeats until the user cancels, a
        /// value is stored, or a follow-up dialog ends it.
        /// </summary>
        private void ChangePathCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var Title = string.Empty;
            var Message = "Geben Sie den lokalen oder UNC-Pfad für das gewünschte Verzeichnis manuell ein.";
            var Help = string.Empty;

            // The parameter is compared by reference against the named controls, so it must be the
            // control instance itself, not its name or text.
            if (e.Parameter == WorkspaceBox)
            {
                Title = "Arbeitsbereich ändern";
                Help = App.Settings.DocManagerWorkspace;
            }
            else if (e.Parameter == TnDocBox)
            {
                Title = "Pfad für lokale Tn-Dokumente ändern";
                Help = App.Settings.DocPathTn;
            }
            else if (e.Parameter == PrintTempDirBox)
            {
                Title = "Pfad für tempörärse Auslagerungsverzeichnis";
                Help = App.Settings.PrintPrinterSettingsSpecialFolder;
            }
            else if (e.Parameter == TemplDocBox)
            {
                Title = "Pfad für lokale Vorlagen ändern";
                Help = App.Settings.DocPathTemplates;
            }
            else if (e.Parameter == DocBox)
            {
                Title = "Pfad für lokale Dokumente ändern";
                Help = App.Settings.DocPathOther;
            }
            else
                throw new ArgumentException("Dieses Command darf nur in bestimmten Controls verwendet werden, Jo!!!");

            // Each loop pass shows the input dialog again with the last entered text in Help, so a
            // correction starts from what the user typed.
            while (true)
            {
                #region User eine Eingabemöglichkeit geben

                // Input.Show returning false (dialog dismissed) ends the loop, and no setting is
                // changed.
                if (Input.Show(Title, Message, ref Help, Input.InputTypes.Text, 0))
                {
                    // A blank entry skips the existence check and goes straight to storing, so it
                    // is saved as is. Only a non-blank path that does not exist gets the
                    // three-choice dialog.
                    if (!string.IsNullOrWhiteSpace(Help) && !Directory.Exists(Help))
                    {
                        var Result = Msg.Show("Falsche Eingabe", "Verzeichnis existiert nicht", "Das von Ihnen eingegebene Verzeichnis existiert nicht.<br />Bitte wählen Sie das weitere Vorgehen aus.", new MsgCustomButtons() { MsgButtons = MsgButtons.Custom, Button1Content = "erneute Eingabe", Button2Content = "Verzeichnis anlegen", Button3Content = "Abbrechen" }, MsgIcons.Warning, MsgResult.None, null);
                        // Button2 tries to create the directory and then loops. If creation
                        // succeeded, the next pass finds the path existing and stores it. If it
                        // failed, an error is shown and the same text is offered again.
                        if (Result == MsgResult.Button2)
                        {
                            try
                            {
                                Directory.CreateDirectory(Help);
                            }
                            catch (Exception ex)
                            {
                                Msg.Show("Verzeichnis anlegen", "Verzeichnis konnte nicht angelegt werden", "Das von Ihnen eingegebene Verzeichnis konnte nicht angelegt werden.<br />Korrigieren Sie die Eingabe.", MsgButtons.OK, MsgIcons.Error, MsgResult.OK, ex);
                            }
                        }
                        else if (Result != MsgResult.Retry)
                        {
                            break;
                        }
                    }
                    else
                    {
                        // The workspace is treated differently: the existing document cache is
                        // moved from the old folder to the new one. The setting changes only if
                        // OnlineDokumentCache.Move reports success.
                        if (e.Parameter == WorkspaceBox)
                        {
                            if (OnlineDokumentCache.Move(App.Settings.DocManagerWorkspace, Help))
                            {
                                App.Settings.DocManagerWorkspace = Help;
                                break;
                            }
                            else
                            {
                                // After a failed move, Retry goes back to the input dialog; any
                                // other answer leaves the workspace unchanged and exits.
                                if (Msg.Show("Falsche Eingabe", "Verzeichnis konnte nicht gewechselt werden", "Das Arbeitsverzeichnis konnte nicht in das Ihnen eingegebene Verzeichnis verschoben werden .<br />Korrigieren Sie die Eingabe.", MsgButtons.RetryCancel, MsgIcons.Warning, MsgResult.None, null) != MsgResult.Retry)
                                    break;
                            }
                        }
                        else if (e.Parameter == TnDocBox)
                        {
                            // The other four paths are assigned directly, with no move of existing
                            // files. They are saved when SaveData later calls App.Settings.Save.
                            App.Settings.DocPathTn = Help;
                            break;
                        }
                        else if (e.Parameter == PrintTempDirBox)
                        {
                            App.Settings.PrintPrinterSettingsSpecialFolder = Help;
                            break;
                        }
                        else if (e.Parameter == TemplDocBox)
                        {
                            App.Settings.DocPathTemplates = Help;
                            break;
                        }
                        else if (e.Parameter == DocBox)
                        {
                            App.Settings.DocPathOther = Help;
                            break;
                        }
                        else
                            throw new ArgumentException("Dieses Command darf nur in bestimmten Controls verwendet werden, Jo!!!");
                    }
                }
                else
                    break;

                #endregion
            }
        }


        /// <summary>
        /// Path changes are always allowed; the Executed handler itself rejects an unknown
        /// parameter.
        /// </summary>
        private void ChangePathCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

    }
}
