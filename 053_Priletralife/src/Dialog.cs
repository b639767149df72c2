/*
 * Static entry points for modal dialogs built on Raldero.Components.Dialogs.Dialog. Every
 * ShowSelectDialog overload resolves its defaults and ends in one private method. That method
 * sizes the next dialog window through the shared Raldero settings, shows a
 * PageDialogWrapperControl and repeats until the page yields a return value or the user cancels.
 * Results reach the caller either as a return value or through success and cancel callbacks. The
 * file and save-file dialogs take the same path with a BibliothekPage, leaving the chosen save
 * name in SaveFilename, and ShowPdfPreview shows a PDF from a temporary file that is deleted when
 * its window closes.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.SpellChecker;
using Microsoft.Web.WebView2.Core;
using Priletra.Resources;
using Priletra.life.Controls.Browser;
using Priletra.life.Controls.Editor;
using Priletra.life.Controls.Kalender;
using Priletra.life.Controls.Suche;
using Priletra.life.data;
using Raldero.Components.Windows;
using Raldero.Components.Dialogs;
using Raldero.Components.Commands;
using Priletra.life.MenuModuls;
using Priletra.life.MenuModuls.PageAuftrag;
using Priletra.life.MenuModuls.PageTeilnehmer;
using Priletra.life.Queries;
using Priletra.Powertools;
using Priletra.Setup.Helper;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Cursors = System.Windows.Input.Cursors;
using Priletra.life.Controls;
using Priletra.life.Controls.HinzufuegenControl;
using Priletra.life.Controls.Kalender.Planer;
using Priletra.life.Dockspace;
using Priletra.life.Controls.Editor.SourceSelectionPopup;
using Priletra.life.Controls.Kalender.Tabellen;
using Priletra.life.Powertools;
using Priletra.life.MeetingTools.WhiteboardEditor.InsertPanel;
using Priletra.life.BasicControls;
using Priletra.life.Controls.DocumentControl.Ribbon.PrintingTools;

namespace Priletra.life
{
    public class Dialog
    {
        /// <summary>
        /// Shared instance used whenever a caller passes null settings; being static and mutable,
        /// any change to it affects every later dialog that falls back on it.
        /// </summary>
        public static DialogSettings DefaultSettings = new DialogSettings();
        /// <summary>
        /// The size and padding of the next Raldero.Components.Dialogs.Dialog window (cleared after it).
        /// </summary>
        public static DialogSettings Settings => Raldero.Components.Dialogs.Dialog.Settings;

        public static DialogResult ShowEditDialog(string WindowTitle, object Content, object DataContext = null, UICommand[] additionalUiCommands = null, bool overrideReturnValueCheck = false)
            => Raldero.Components.Dialogs.Dialog.ShowEditDialog(WindowTitle, Content, DataContext, additionalUiCommands, overrideReturnValueCheck);

        public static void ConfirmDialog() => Raldero.Components.Dialogs.Dialog.ConfirmDialog();
        
        /// <summary>
        /// Set by ShowFileDialog and ShowSaveFileDialog and read when the core method meets a
        /// BibliothekPage; while true, file selections on that page update SaveFilename.
        /// </summary>
        private static bool SaveFileDialog = false;
        /// <summary>
        /// Starts as the proposed name given to ShowSaveFileDialog and is overwritten with the name
        /// of each file selected in that dialog, so callers read it after the dialog returns.
        /// </summary>
        internal static string SaveFilename;

        public static void ShowSelectDialog<TResult>(BasePage PageInstance, string Title, Action<TResult> SuccessAction, Action CancelAction, bool overrideReturnValueCheck = false)
        {
            PageDialogWrapperControl content = new PageDialogWrapperControl(PageInstance, false)
            {
                Margin = new Thickness(0, 0, 4, 0),
            };

            // Runs in select mode: null (cancel) goes to CancelAction, any other value is cast to
            // TResult, which throws InvalidCastException if the page returned another type.
            var result = ShowSelectDialog(content, Title, false, false, FixedHeight: null, FixedWidth: null, overrideReturnValueCheck: overrideReturnValueCheck);
            if (result == null)
            {
                CancelAction?.Invoke();
            } 
            else
            {
                SuccessAction?.Invoke((TResult)result);
            }
        }

        [DebuggerStepThrough]
        public static bool ShowSelectDialog(Type PageType, string Title, bool overrideReturnValueCheck = false, params object[] Params)
        {
            // With WaitForDialog true the core method returns a boxed bool that is true on cancel,
            // so this returns true only when the dialog was confirmed with OK.
            return ShowSelectDialog(PageType, Params, Title, false, true, overrideReturnValueCheck: overrideReturnValueCheck) is bool cancelled && !cancelled;
        }

        [DebuggerStepThrough]
        public static TResult ShowSelectDialog<TResult>(Type PageType, string Title, params object[] Params)
        {
            // A cancel returns null, which casts to null for reference and nullable types but
            // throws NullReferenceException when TResult is a non-nullable value type.
            return (TResult)ShowSelectDialog(PageType, Params, Title, false, false);
        }

        [DebuggerStepThrough]
        public static TResult ShowSelectDialog<TResult>(Type PageType, string Title, DialogSettings Settings, params object[] Params)
        {
            if (Settings == null)
            {
                Settings = DefaultSettings;
            }
            // When these settings set WaitForDialog, the result is the boxed cancel flag rather
            // than a page value, so TResult must then be bool.
            return (TResult)ShowSelectDialog(PageType, Params, Title, Settings.LoadActionMenu, Settings.WaitForDialog, Settings.FixedWidth, Settings.FixedHeight);
        }

        [DebuggerStepThrough]
        public static TResult ShowSelectDialog<TResult>(Type PageType, string Title, Action<DialogSettings> SettingAction, params object[] Params)
        {
            DialogSettings Settings = new DialogSettings();
            // The callback configures a fresh DialogSettings, leaving DefaultSettings untouched; a
            // null SettingAction throws here.
            SettingAction(Settings);
            return ShowSelectDialog<TResult>(PageType, Title, Settings, Params);
        }

        /// <summary>
        /// Selectionierungdialog, welche des Result des SelectRecordControls wiedergibt
        /// </summary>
        public static void ShowSelectDialog<TResult>(Type PageType, string Title, Action<TResult> SuccessAction) 
        {
            ShowSelectDialog<TResult>(PageType, Title, SuccessAction, (Action)null, (DialogSettings)null, default, (object[])null);
        }

        /// <summary>
        /// Selectionierungdialog, welche des Result des SelectRecordControls wiedergibt
        /// </summary>
        public static void ShowSelectDialog<TResult>(Type PageType, string Title, Action<TResult> SuccessAction, Action CancelAction, params object[] Params)
        {
            ShowSelectDialog<TResult>(PageType, Title, SuccessAction, CancelAction, (DialogSettings)null, default, Params);
        }

        /// <summary>
        /// Selectionierungdialog, welche des Result des SelectRecordControls wiedergibt
        /// </summary>
        [DebuggerStepThrough]
        public static void ShowSelectDialog<TResult>(Type PageType, string Title, Action<TResult> SuccessAction, params object[] Params)
        {
            ShowSelectDialog<TResult>(PageType, Title, SuccessAction, (Action)null, (DialogSettings)null, default, Params);
        }

        /// <summary>
        /// Selectionierungdialog, welche des Result des SelectRecordControls wiedergibt
        /// Einstellung des LoadActionMenu und WaitForDialog
        /// </summary>
        public static void ShowSelectDialog<TResult>(Type PageType, string Title, Action<TResult> SuccessAction, DialogSettings Settings, TResult PreselectedValue, params object[] Params)
        {
            ShowSelectDialog<TResult>(PageType, Title, SuccessAction, (Action)null, Settings, PreselectedValue, Params);
        }

        /// <summary>
        /// Selectionierungdialog, welche des Result des SelectRecordControls wiedergibt
        /// Einstellung des LoadActionMenu und WaitForDialog
        /// </summary>
        public static void ShowSelectDialog<TResult>(Type PageType, string Title, Action<TResult> SuccessAction,
            Action CancelAction, DialogSettings Settings, TResult PreselectedValue, params object[] Params)
        {
            if (Settings == null)
            {
                Settings = DefaultSettings;
            }
            ShowSelectDialog<TResult>(PageType, Params, Title, SuccessAction, CancelAction, Settings.LoadActionMenu, null, Settings.FixedWidth, Settings.FixedHeight);
        }

        static void ShowSelectDialog<TResult>(Type PageType, object[] Parameter, string Title, Action<TResult> SuccessAction, Action CancelAction = null, bool LoadActionMenu = false, string? TitelZusatz = null, double? FixedWidth = null, double? FixedHeight = null)
        {
            // The suffix is appended after a space and the result trimmed, so Title "Kunde" with
            // TitelZusatz "Neu" gives "Kunde Neu", and a null suffix leaves "Kunde".
            object opt = ShowSelectDialog(PageType, Parameter, (Title + " " + TitelZusatz).Trim(), LoadActionMenu, WaitForDialog: false, FixedWidth: FixedWidth, FixedHeight: FixedHeight, overrideReturnValueCheck: false);
            if (opt == null)
            {
                CancelAction?.Invoke();
            }
            else
            {
                SuccessAction((TResult)opt);
            }
        }

        [DebuggerStepThrough]
        private static object? ShowSelectDialog(Type PageType , object[] Parameter , string Title , bool LoadActionMenu , bool WaitForDialog , double? FixedWidth = null , double? FixedHeight = null , bool DisableCache = false, bool overrideReturnValueCheck = false)
        {
            return ShowSelectDialog(new PageDialogWrapperControl(PageType, Parameter , Title ,LoadActionMenu, DisableCache)
            {
                Margin = new Thickness(0, 0, 4, 0),
            }, Title, LoadActionMenu, WaitForDialog, FixedWidth, FixedHeight,overrideReturnValueCheck);

        }

        private static object ShowSelectDialog(PageDialogWrapperControl PageWrapper, string Title, bool LoadActionMenu, bool WaitForDialog, double? FixedWidth = null, double? FixedHeight = null, bool overrideReturnValueCheck = false)
        {
            // These values go into the shared Raldero settings used by the next ShowEditDialog
            // call; without a fixed size the window takes 4/5 of the main window's height and 3/4
            // of its width, e.g. 800 by 1200 for a 1000 by 1600 main window, or 800 by 1000 when
            // there is no main window.
            Raldero.Components.Dialogs.Dialog.Settings.Height = FixedHeight ?? GetRelativeMainWindowHeight();
            Raldero.Components.Dialogs.Dialog.Settings.Width = FixedWidth ?? GetRelativeMainWindowWidth();
            Raldero.Components.Dialogs.Dialog.Settings.Padding = new Thickness(0);
            Raldero.Components.Dialogs.Dialog.Settings.ResizeMode = ResizeMode.CanResize;
            Raldero.Components.Dialogs.Dialog.Settings.LoadActionMenu = LoadActionMenu;

            if(PageWrapper.Content is BibliothekPage)
            {
                var bibliothekenPage = (BibliothekPage)PageWrapper.Content;
                // Only in save mode is the selection handler attached, so selecting a file
                // proposes its name as the save name.
                if (SaveFileDialog)
                {
                    bibliothekenPage.FileList.SelectedItemChanged += SaveFileChanged;
                }
                bibliothekenPage.SuppressRemoveBibliotheken = true;
                bibliothekenPage.AddAuftragBibliothek(null, null);
            }

            Log.Info($"ShowChooseDialog - Open {Title}");
            // The dialog reopens because OK while the page has no return value must not close it;
            // only a non-null value or a cancel ends select mode.
            while (true)
            {
                UICommand[] Commands = new UICommand[]
             {
                    PageWrapper.ActionMenuCommand
             };

                bool? result = Raldero.Components.Dialogs.Dialog.ShowEditDialog(Title, PageWrapper, null, Commands, overrideReturnValueCheck) == DialogResult.Ok;

                if (WaitForDialog)
                {
                    Log.Info("ShowDialog - " + (result!.Value ? "ok" : "cancel"));
                    var Page = (PageWrapper.Content as BasePage);
                    if (Page != null)
                    {
                        // The page is told whether it was cancelled, then the boxed inverse of OK
                        // is returned, so true means cancelled.
                        Page.ClosePage(!result.Value);
                    }
                    return !result.Value;
                }
                else if (result ?? false)
                {
                    object returnValue = PageWrapper.ReturnValue;
                    if (returnValue != null)
                    {
                        Log.Info("ShowChooseDialog - Ok");
                        return returnValue;
                    }
                }
                else
                {
                    break;
                }
            }
            Log.Info("ShowChooseDialog - Cancel");
            return null;
        }

        public static object ShowFileDialog()
        {
            SaveFileDialog = false;
            // SaveFileDialog is cleared first so this dialog's page gets no selection handler; the
            // parameters are true, the active TeilnehmerOperations entry's data or null when
            // HasActive is false, and the active registration.
            return ShowSelectDialog(typeof(BibliothekPage), [true, MainModule.TeilnehmerOperations.HasActive ? MainModule.TeilnehmerOperations.GetActive().Data : null, MainModule.TeilnehmerOperations.GetActiveRegistration()], "Datei auswählen", true, false);
        }

        public static object ShowSaveFileDialog(string PredefinedSaveFilename = null)
        {
            SaveFileDialog = true;
            SaveFilename = PredefinedSaveFilename;
            return ShowSelectDialog(typeof(BibliothekPage),
                                    [true, MainModule.TeilnehmerOperations.HasActive ? MainModule.TeilnehmerOperations.GetActive().Data : null, MainModule.TeilnehmerOperations.GetActiveRegistration() == null ? null : MainModule.TeilnehmerOperations.GetActiveRegistration() , true], 
                                    "Speicherort auswählen", true, false);
        }

        private static void SaveFileChanged(object sender, SelectedItemChangedEventArgs e)
        {
            // Only file entries change the name; selecting any other kind of item keeps the
            // previous SaveFilename.
            if(e.NewItem is DirectoryEntryFile) SaveFilename = ((DirectoryEntryFile)e.NewItem).Bezeichnung;
        }

        private static double GetRelativeMainWindowWidth()
        {
            var mainWindow = MainModule.GetMainWindow();
            if (mainWindow != null)
            {
                return mainWindow.ActualWidth * 3 / 4;
            } else
            {
                return 1000;
            }
        }

        private static double GetRelativeMainWindowHeight()
        {
            var mainWindow = MainModule.GetMainWindow();
            if (mainWindow != null)
            {
                return mainWindow.ActualHeight * 4 / 5;
            }
            else
            {
                return 800;
            }
        }


        public static void ShowPdfPreview(MemoryStream stream, string fileName)
        {
            // All previews share one folder under the user's temp path; File.Create overwrites an
            // existing file of the same name.
            var tempDir = Path.Combine(Path.GetTempPath(), "Priletra.life.temp");
            Directory.CreateDirectory(tempDir);
            var tempPath = Path.Combine(tempDir, fileName);

            using (var fileStream = File.Create(tempPath))
            {
                // CopyTo starts at the stream's current position, so a MemoryStream that was just
                // written must be rewound first or the temp file ends up empty.
                stream.CopyTo(fileStream);

                // The browser loads the temp file through its file URI, with the PDF toolbar's
                // save, save-as and full-screen buttons hidden.
                var browserControl = new BrowserControl
                {
                    Url = new Uri(tempPath).AbsoluteUri,
                    UseQlIdAuthentication = false,
                    HiddenPdfToolbarItems = CoreWebView2PdfToolbarItems.Save | CoreWebView2PdfToolbarItems.SaveAs | CoreWebView2PdfToolbarItems.FullScreen
                };

                var command = new CommandHeaderItemModel(new RelayCommand(_ =>
                {
                    try
                    {
                        // UseShellExecute opens the file with the program the system associates
                        // with its extension; any failure is shown as a warning instead of
                        // escaping the command.
                        Process.Start(new ProcessStartInfo { FileName = tempPath, UseShellExecute = true });
                    }
                    catch (Exception ex)
                    {
                        Msg.Show("Dokumentvorschau", "Extern öffnen fehlgeschlagen", $"Die Vorschau konnte nicht extern geöffnet werden. Prüfen Sie, ob ein PDF-Viewer installiert ist und versuchen Sie es erneut.\n\nFehlerdetails:\n{ex.Message}", MsgButtons.OK, MsgIcons.Warning, MsgResult.OK, ex);
                    }
                }), null, "Extern öffnen", "share-small");

                var window = new ThemedWindow("Dokumentvorschau", browserControl, new BaseHeaderItemModel[] { command })
                {
                    DataContext = tempPath,
                    Owner = MainModule.GetMainWindow(),
                    Height = 800,
                    Width = 1000,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                };

                window.Closed += PreviewDialogClosed;
                // Show is non-modal and returns at once, so the using block closes the file handle
                // right afterwards, while the file stays on disk until the window closes.
                window.Show();
            }
        }

        private static void PreviewDialogClosed(object sender, EventArgs e)
        {
            if (!(sender is Window window))
            {
                return;
            }

            if (!(window.DataContext is string path) || !File.Exists(path))
            {
                return;
            }

            try
            {
                // The path comes from the window's DataContext; a failed delete, for example while
                // another process still holds the file open, is ignored and the file stays in the
                // temp folder.
                File.Delete(path);
            }
            catch
            {
                // Ignorieren
            }
        }
    }
}
