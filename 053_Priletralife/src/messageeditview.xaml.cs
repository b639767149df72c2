/*
 * Key-ups in the rich-text Editor start a delayed UpdateTextProperties run. Editor property
 * changes and data-context changes cancel that run, and UpdateInhalt performs it at once. Each new
 * DataContext moves focus to the first field that still needs input, and two handlers tie
 * combo-box popups to the bound value and the Tab key. Dispose detaches the handlers hooked on
 * Editor.
 */
using ProcessExecutionMode = Raldero.Infrastructure.Threading.ProcessExecutionMode;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.WindowsUI;
using Microsoft.EntityFrameworkCore.Storage;
using Raldero.Components.RichEdit;
using Raldero.Components.Threading;
using Priletra.life.data;
using Priletra.life.Signatures;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für MessageEditView.xaml
    /// </summary>
    public partial class MessageEditView : Grid, IDisposable
    {
        private readonly DelayedSubProcess UpdateTextProperties;

        public MessageEditView()
        {
            UpdateTextProperties = new DelayedSubProcess(ProcessExecutionMode.Restart, () =>
            {
                Editor.UpdateTextProperties();
            }, 1000, 30000, false, DispatcherPriority.Normal);

            InitializeComponent();

            Editor.KeyUp += Editor_KeyUp;
            // The Editor events hooked here are removed again in Dispose.
            Editor.PropertyChanged += CheckBindingUpdate;

            Editor.DataContextChanged += eDataContextChanged;
            DataContextChanged += MessageEditView_DataContextChanged;
        }

        private void Editor_KeyUp(object sender, KeyEventArgs e)
        {
            UpdateTextProperties.Start();
        }

        /// <summary>
        /// Any Editor property change cancels the pending run, so a key-up followed by a change
        /// doesn't also fire the delayed update.
        /// </summary>
        private void CheckBindingUpdate(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            UpdateTextProperties.Cancel();
        }

        private void eDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateTextProperties.Cancel();
        }

        /// <summary>
        /// führt die commands in der Textbox durch
        /// damit man im nachhinein sehen kann, welche Formatierungen verwendet werden
        /// </summary>
        public void UpdateInhalt()
        {
            // Cancelling first stops a pending delayed run from repeating the update just done
            // synchronously.
            UpdateTextProperties.Cancel();
            Editor.UpdateTextProperties();
        }

        public void FocusEditor()
        {
            // Background priority lets pending binding and layout work finish first, so EditValue
            // reflects the current DataContext when the fields are checked.
            Dispatcher.BeginInvoke(DispatcherPriority.Background, () =>
            {
                // Focus goes to the recipients if none are set, else to a blank subject, else to
                // the start of the message body.
                if (Empfänger.EditValue is not IEnumerable<object> l || !l.Any()) //EditValue weil von über Schlüssel gebunden wird
                {
                    Empfänger.Focus();
                }
                else if (SubjectTextEdit.EditValue is not string str || string.IsNullOrWhiteSpace(SubjectTextEdit.EditValue?.ToString()))
                {
                    SubjectTextEdit.Focus();
                }
                else
                {
                    Editor.TextEditor.Document.CaretPosition = Editor.TextEditor.Document.Range.Start;
                    Editor.TextEditor.KeyCodeConverter?.Focus();
                }
            });
        }

        private void MessageEditView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            FocusEditor();
        }

        #region IDisposable Support
        private bool disposedValue = false; // Zur Erkennung redundanter Aufrufe.

        /// <summary>
        /// Only the first call has any effect, and handlers are detached only if that call passes
        /// disposing true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    Editor.KeyUp -= Editor_KeyUp;
                    Editor.PropertyChanged -= CheckBindingUpdate;

                    Editor.DataContextChanged -= eDataContextChanged;
                }
            }
            disposedValue = true;
        }

        // Dieser Code wird hinzugefügt, um das dispose-Muster richtig zu implementieren.
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion

        #region Event-Handler

#pragma warning disable

        /// <summary>
        /// A value picked in the popup is written to the bound source as the popup closes, not
        /// only when the field loses focus.
        /// </summary>
        private void XamComboEditor_PopupClosing(object sender, DevExpress.Xpf.Editors.ClosingPopupEventArgs e)
        {
            ((DevExpress.Xpf.Editors.BaseEdit)sender).GetBindingExpression(DevExpress.Xpf.Editors.BaseEdit.EditValueProperty)?.UpdateSource();
        }

        /// <summary>
        /// With the popup open, Tab only closes it; marking the key handled stops it from also
        /// moving focus.
        /// </summary>
        private void ClosePopupOnTab(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Tab)
            {
                if (((Raldero.Components.Editors.ComboBoxEdit)sender).IsPopupOpen)
                {
                    e.Handled = true;
                    ((Raldero.Components.Editors.ComboBoxEdit)sender).IsPopupOpen = false;
                }
            }
        }

        #endregion
    }
}
