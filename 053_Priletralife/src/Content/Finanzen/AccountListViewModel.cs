/*
 * Backs an account picker for the current fiscal year, offering its finance accounts with a single
 * selection, a multi-selection list and a search text. The account list is fetched through
 * Listings with the year taken from the BookingManager singleton, and AcceptCommand becomes usable
 * as soon as either selection holds an account.
 */
using Raldero.Components.Behaviors;
using Raldero.Components.BaseClasses;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Priletra.life.data.EntityClasses;
using seltania.controlsWPF;
using System.Windows.Input;
using Raldero.Components.Commands;
using Priletra.life.Enumerations;
using System.Linq;
using Raldero.Components.UI;
using Raldero.Infrastructure.Controls.General;


namespace Priletra.life.Content.Finanzen
{
    public class AccountListViewModel : ViewModelBase
    {
        protected override bool ChangeTrackingEnabled => false;

        public ObservableCollection<Konten> SelectedAccounts { get; private set; } = new();

        public AccountListViewModel()
        {
            this.AcceptCommand = new RelayCommand(this.AcceptCommandExecuted, this.AcceptCommandCanExecute);
            this.KeyCommand = new RelayCommand<SpecialKeyParameter>(this.KeyCommandExecuted, this.KeyCommandCanExecute);
        }

        public RelayCommand AcceptCommand { get; private set; }
        private bool AcceptCommandCanExecute(object obj)
        {
            // SelectedAccount already falls back to the first multi-selected entry, so this is
            // true whenever anything at all is selected and false only when both are empty.
            return SelectedAccount != null || this.SelectedAccounts.Any();
        }
        private void AcceptCommandExecuted(object obj)
        {
        }

        public RelayCommand<SpecialKeyParameter> KeyCommand { get; private set; }
        private bool KeyCommandCanExecute(SpecialKeyParameter Argument)
        {
            return true;
        }
        private void KeyCommandExecuted(SpecialKeyParameter Argument)
        {
            switch (Argument.Key)
            {
                case Key.Enter:
                    break;
                case Key.Add:
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Evaluated on every read, so the list follows a change of fiscal year; a current fiscal
        /// year must be set, otherwise reading its ID fails.
        /// </summary>
        public IEnumerable<Konten> Accounts => Listings.GetFinanzKonten(BookingManager.GetInstance().CurrentFiscalYear.ID);
        /// <summary>
        /// When no single account was set explicitly, the first entry of the multi-selection is
        /// returned, so a multi-select still yields a SelectedAccount.
        /// </summary>
        public Konten SelectedAccount { get => GetValue<Konten>() ?? this.SelectedAccounts?.FirstOrDefault(); set => SetValue(value); }

        public string SearchString { get => GetValue<string>(); set => SetValue(value); }
    }
}
