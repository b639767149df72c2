/*
 * Holds the stored logins shown by LoginSelectView and routes the user's choice back to the owning
 * LoginDialogWindow. The parent constructor fills Items and preselects the first entry. With
 * AutoLogin and exactly one entry, it applies that entry immediately. ActionCommand forwards
 * CONFIRM to ApplyLogin and STARTLOGIN to ShowBrowserLogin.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using Raldero.connect.QlIdClient.Desktop.Managers;
using Raldero.Components.Commands;
using Priletra.Service.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Raldero.connect.QlIdClient.Desktop.ViewModels
{
    public class LoginSelectViewModel : ViewModelBase
    {
        // What is displayed
        public ObservableCollection<LoginEntryViewModel> Items { get; } = new ObservableCollection<LoginEntryViewModel>();

        public LoginSelectViewModel()
        {
            ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
        }

        public LoginSelectViewModel(IEnumerable<TokenInfo> Logins, LoginDialogWindow Parent, bool AutoLogin) : this()
        {
            this.Parent = Parent;
            AssignLogins(Logins);
            // Example: with AutoLogin and two entries the list stays up with the first entry
            // selected; with one entry it is applied without user input.
            if (AutoLogin && Items.Count == 1)
                Parent.ApplyLogin(SelectedItem);
        }

        internal void AssignLogins(IEnumerable<TokenInfo> Logins)
        {
            Items.Clear();
            foreach (var item in Logins)
                Items.Add(new LoginEntryViewModel(item));
            // Null when Logins is empty, which leaves CONFIRM unavailable.
            SelectedItem = Items.FirstOrDefault();
        }

        public LoginDialogWindow Parent { get => GetValue<LoginDialogWindow>(); set => SetValue(value); }

        public LoginEntryViewModel SelectedItem { get => GetValue<LoginEntryViewModel>(); set => SetValue(value); }

        public RelayCommand<string> ActionCommand { get; }

        private bool ActionCommandCanExecute(string Parameter)
        {
            // Any parameter other than these two strings disables the command.
            if (Parameter == "CONFIRM")
                return SelectedItem != null;
            else if (Parameter == "STARTLOGIN")
                return true;
            else
                return false;
        }

        private void ActionCommandExecuted(string Parameter)
        {
            if (Parameter == "CONFIRM")
                Parent.ApplyLogin(SelectedItem);
            else if (Parameter == "STARTLOGIN")
                Parent.ShowBrowserLogin();
        }
    }
}
