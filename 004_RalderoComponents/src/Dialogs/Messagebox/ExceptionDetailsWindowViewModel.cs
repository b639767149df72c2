/*
 * Backs a window that shows an exception under a caption. It lets the user open the selected
 * property of that exception in a separate inspection window. ActionCommand takes a string action
 * key, and only "SHOWPROPERTYVALUE" is handled; any other key does nothing.
 */
using System;

using DevExpress.Xpf.Grid;

using System.Windows;
using Raldero.Components.Commands;
using Raldero.Components.PropertyGridControl;

namespace Raldero.Components.Dialogs.Messagebox
{
    public class ExceptionDetailsWindowViewModel : Raldero.Components.UI.ViewModelBase
    {
        
        protected override bool ChangeTrackingEnabled => false;

        public ExceptionDetailsWindowViewModel(string caption, System.Exception exception)
        {
            this.Caption = caption;
            this.Exception = exception;

            ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
        }

        public string Caption { get => GetValue<string>(); set => SetValue(value); }

        public Exception Exception { get => GetValue<Exception>(); set => SetValue(value); }

        public PropertyModel SelectedItem { get => GetValue<PropertyModel>(); set => SetValue(value); }

        public RelayCommand<string> ActionCommand { get; }
        
        /// <summary>
        /// Always executable; the null check on SelectedItem happens at execution instead.
        /// </summary>
        private bool ActionCommandCanExecute(string parameter)
        {
            return true;
        }

        private void ActionCommandExecuted(string parameter)
        {
            switch(parameter)
            {
                case "SHOWPROPERTYVALUE":
                    // With no property selected the action is silently skipped.
                    if (SelectedItem == null)
                        break;
                    var window = new PropertyInspectionWindow(SelectedItem);

                    window.ShowDialog(false);
                    break;
            }
        }
    }
}
