/*
 * Shows modal dialogs through static state. Callers may set the owner with SetOwner and adjust the
 * shared Settings. ShowEditDialog or ShowDialog then builds a DialogWindow from the commands,
 * title, content and data context, dims the owner while it is open, and maps the returned command
 * to a DialogResult. Width, height and padding in Settings are reset after each ShowDialog, while
 * the owner persists until SetOwner is called again. CurrentDlgWindow keeps the last shown window
 * so ConfirmDialog and ConfirmCurrentDialog can close it from outside. ConfirmDialog leaves
 * OverrideCloseResult for ShowDialog to read once the modal call returns.
 */
using Raldero.Infrastructure.Extensions;
using System;
using System.Collections.Generic;
using System.Windows;

namespace seltania.controlsWPF
{
    public static class Dialog
    {
        /// <summary>
        /// Set by ConfirmDialog and read and reset by ShowDialog, so it covers one dialog; null
        /// means a dialog that returns no command Id reports Close.
        /// </summary>
        private static DialogResult? OverrideCloseResult;

        /// <summary>
        /// Owner for every later dialog; while null, dialogs center on the screen instead of on an
        /// owner.
        /// </summary>
        private static Window DialogOwner;

        /// <summary>
        /// Both default commands do nothing when executed; their buttons matter only through their
        /// Id, which ShowDialog turns into the result.
        /// </summary>
        private static readonly Raldero.Infrastructure.Core.RelayCommand<object> DefaultOkCommand =
            new Raldero.Infrastructure.Core.RelayCommand<object>(Parameter => { });

        private static readonly Raldero.Infrastructure.Core.RelayCommand<object> DefaultCancelCommand =
            new Raldero.Infrastructure.Core.RelayCommand<object>(Parameter => { });

        /// <summary>
        /// Public and shared by all callers; Width, Height and Padding fall back to 600, 400 and
        /// 10,5,10,5 after each ShowDialog, but ResizeMode and the other properties keep whatever
        /// was last set.
        /// </summary>
        public static DialogSettings Settings = new DialogSettings();

        /// <summary>
        /// Holds the most recently created dialog and is not cleared after it closes.
        /// </summary>
        private static DialogWindow CurrentDlgWindow { get; set; }

        /// <summary>
        ///     Zeigt einen Bestätigungs-Dialog an
        /// </summary>
        public static DialogResult ShowEditDialog(string WindowTitle,
                                                  object Content,
                                                  object DataContext = null)
        {
            // Ok is the default button and Cancel the cancel button, so the dialog returns Ok or
            // Cancel from their Ids, or the close fallback when shut any other way.
            return ShowDialog(
                new UICommand[]
                {
                    new UICommand(DialogResult.Ok, @"Bestätigen", DefaultOkCommand, true, false),
                    new UICommand(DialogResult.Cancel, @"Abbrechen", DefaultCancelCommand, false, true)
                },
                WindowTitle,
                Content,
                DataContext);
        }

        /// <summary>
        ///     Zeigt einen Standard-Dialog an
        /// </summary>
        public static DialogResult ShowDialog(IEnumerable<UICommand> DialogCommands,
                                              string                 WindowTitle,
                                              object                 Content,
                                              object                 DataContext = null)
        {
            var Answer = Show(DialogCommands, WindowTitle, Content, DataContext);

            // Runs after the modal call returns, so values set on Settings before the call apply
            // to this one dialog only.
            Settings.Clear();

            // OverrideCloseResult is cleared here whether or not it ends up used.
            var Result = OverrideCloseResult ?? DialogResult.Close;
            OverrideCloseResult = null;

            // A command Id wins over OverrideCloseResult, and every Id must be a boxed
            // DialogResult because the unboxing cast throws otherwise. Example: the window returns
            // no Id and ConfirmDialog stored Ok, so the result is Ok; with nothing stored it is
            // Close.
            return Answer?.Id == null ? Result : (DialogResult) Answer.Id;
        }

        /// <summary>
        /// Closes the dialog through the WPF DialogResult setter; before the first dialog
        /// CurrentDlgWindow is null, and the setter works only while the window is open modally.
        /// </summary>
        public static void ConfirmCurrentDialog() { CurrentDlgWindow.DialogResult = true; }

        private static DevExpress.Mvvm.UICommand Show(IEnumerable<UICommand> DialogCommands,
                                                      string                 WindowTitle,
                                                      object                 Content,
                                                      object                 DataContext = null)
        {
            CurrentDlgWindow = CreateStandaloneDialog(DialogCommands, WindowTitle, Content, DataContext);

            if( CurrentDlgWindow != null )
            {
                try
                {
                    // The owner is dimmed before the modal call and un-dimmed in finally, so it is
                    // restored even when the dialog throws.
                    DarkEffectHelper.SetOwnerDarkEffect(CurrentDlgWindow.Owner, true);

                    // Blocks until the dialog closes and returns the chosen command, which
                    // ShowDialog maps to a result.
                    return CurrentDlgWindow.ShowDialogWindow();
                }
                catch( Exception Ex )
                {
                    throw Ex;
                }
                finally
                {
                    DarkEffectHelper.SetOwnerDarkEffect(CurrentDlgWindow.Owner, false);
                }
            }

            return null;
        }

        private static DialogWindow CreateStandaloneDialog(IEnumerable<UICommand> DialogCommands,
                                                           string                 WindowTitle,
                                                           object                 Content,
                                                           object                 DataContext = null)
        {
            // Start location follows DialogOwner: CenterOwner when one is set, CenterScreen
            // otherwise. Size, padding and resize mode are read from Settings at creation time.
            var DialogWindow = new DialogWindow(WindowTitle, DialogCommands)
                               {
                                   DataContext = DataContext,
                                   Content = Content,
                                   Width = Settings.Width,
                                   Height = Settings.Height,
                                   Padding = Settings.Padding,
                                   ResizeMode = Settings.ResizeMode,
                                   WindowStartupLocation = DialogOwner != null ?
                                                               WindowStartupLocation.CenterOwner :
                                                               WindowStartupLocation.CenterScreen,
                                   Owner = DialogOwner
                               };

            return DialogWindow;
        }

        public static void ConfirmDialog()
        {
            // Does nothing before the first dialog; afterwards CurrentDlgWindow still points to
            // the last window even once it has closed.
            if( CurrentDlgWindow != null )
            {
                // Stored before Close so ShowDialog, resuming after the modal call, reports Ok
                // when no command Id comes back.
                OverrideCloseResult = DialogResult.Ok;
                CurrentDlgWindow.Close();
            }
        }

        public static void SetOwner(Window Owner) { DialogOwner = Owner; }
    }

    public class DialogSettings
    {
        public double Width { get; set; } = 600;

        public double Height { get; set; } = 400;

        public Thickness Padding { get; set; } = new Thickness(10, 5, 10, 5);

        public ResizeMode ResizeMode { get; set; }

        public bool LoadActionMenu { get; set; }

        public double? FixedWidth { get; set; }

        public double? FixedHeight { get; set; }

        public string Description { get; set; }

        public void Clear()
        {
            this.Width = 600;
            this.Height = 400;
            this.Padding = new Thickness(10, 5, 10, 5);
        }
    }
}
