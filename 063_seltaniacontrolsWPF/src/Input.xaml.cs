/*
 * Shows a modal text-entry dialog and returns the entered text to the caller. Show creates an
 * Input window and copies the caption, prompt, start value and length limit into the InputProfile
 * resource that the window's XAML binds to. It then runs the window modally, and the OK and Cancel
 * commands close it by setting DialogResult.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using Raldero.Components.Windows;
using Raldero.Components.Miscellaneous;
using DevExpress.Mvvm.Native;
using Raldero.Components.Editors;
using QL.Life.Infrastructure;
using QL.Life.Infrastructure.Library;

namespace seltania.controlsWPF
{
    public partial class Input : ThemedWindow
    {
        #region Globals
        public static RoutedCommand OkCommand = new RoutedCommand();
        public static RoutedCommand CancelCommand = new RoutedCommand();
        /// <summary>
        /// Shared by every dialog that Show opens; when set, each dialog takes its icon and owner
        /// from it.
        /// </summary>
        public static Window OwnerWindow { get; set; } = null;

        #endregion

        #region Commands
        public void OkCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // A MaxLength of 0 means no limit; otherwise a value is required and may not be longer
            // than MaxLength, so with MaxLength 5 the text "abcdef" disables OK while "abcde"
            // enables it.
            e.CanExecute = InputProfile != null && (InputProfile.MaxLength == 0 ||
                                                    (InputProfile.Value != null &&
                                                     !(InputProfile.Value.Length > InputProfile.MaxLength)));
        }

        public void OkCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Turns null into an empty string so a confirmed dialog never hands null back to the
            // caller.
            if (InputProfile.Value == null) InputProfile.Value = string.Empty;
            base.DialogResult = true;
        }

        public void CancelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        public void CancelCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            base.DialogResult = false;
        }

        public enum InputTypes
        {
            Text = 0,
            Password,
            NewPassword
        }

        #endregion
        #region Dialogs
        #region ShowDialog
        [DebuggerStepThrough]
        public static bool Show(string WindowTitle, string DetailText, ref string Value,
            InputTypes InputType = InputTypes.Text, int MaxLength = 0)
        {
            var Dlg = new Input();
            Mouse.OverrideCursor = null;
            InputProfiles Parameters = Dlg.InputProfile;
            Parameters.Value = Value;
            Parameters.Caption = WindowTitle;
            Parameters.Icon = "QuestionIcon";
            Parameters.DetailText = DetailText;
            Parameters.MaxLength = MaxLength;

            Dlg.Title = WindowTitle;
            if (OwnerWindow != null)
            {
                Dlg.Icon = OwnerWindow.Icon;
                // If assigning the owner throws, the dialog is centred on the screen instead.
                try
                {
                    Dlg.Owner = OwnerWindow;

                    OwnerWindow.Opacity = 0.5;
                    Dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                }
                catch (Exception e)
                {
                    Dlg.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                }
            }
            else
                Dlg.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            if (Dlg.Owner != null)
                Dlg.Owner.Opacity = 1;

            var Result = Dlg.ShowDialog(false);

            // A null or false result, such as closing through Cancel, leaves the caller's Value
            // unchanged.
            if (Result != null && (bool)Result)
            {
                Value = Dlg.InputProfile.Value;
                return true;
            }
            return false;
        }

        #endregion ShowDialog
        #endregion Dialogs

        public Input()
        {
            InitializeComponent();

            // Must come after InitializeComponent, which loads the resources that hold the profile
            // instance.
            InputProfile = (InputProfiles)FindResource("InputProfile");
        }

        readonly InputProfiles InputProfile = null;

        void XamTextEditor_Loaded(object sender, RoutedEventArgs e)
        {
            // Puts the caret in the editor as soon as it loads so the user can type at once.
            Keyboard.Focus((TextEdit)sender);
        }
    }
}
