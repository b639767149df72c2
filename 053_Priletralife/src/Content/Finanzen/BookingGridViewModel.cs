/*
 * Holds the rows of a booking grid and exposes commands that hand navigation, editing and deletion
 * over to the BookingPageViewModel set as Parent. The view binds to Bookings and SelectedBooking.
 * Operation and navigation commands call into Parent, so Parent must be set before they run. A
 * subscription to the parent's PropertyChanged keeps KontoansichtVisibility in step with the
 * parent's ActiveView.
 */
using Raldero.Components.Commands;
using Priletra.life.data.EntityClasses;
using System.Collections.ObjectModel;
using System.Windows;
using Raldero.Components.Extensions;

namespace Priletra.life.Content.Finanzen
{
    public class BookingGridViewModel
        : Raldero.Components.UI.ViewModelBase
    {
        protected override bool ChangeTrackingEnabled => false;

        /// <summary>
        /// Rows shown in the grid. The collection is created here, but its setter is public, so a
        /// caller may replace it.
        /// </summary>
        public ObservableCollection<BookingViewModel> Bookings { get; set; } = new ObservableCollection<BookingViewModel>();

        /// <summary>
        /// All three commands are built here, so they exist before any binding reads them.
        /// </summary>
        public BookingGridViewModel()
        {
            AccountCommand = new RelayCommand(AccountCommandExecuted, AccountCommandCanExecute);
            OperationCommand = new RelayCommand<string>(OperationCommandExecuted, OperationCommandCanExecute);
            AccountNavigationCommand = new RelayCommand<int>(AccountNavigationCommandExecuted, AccountNavigationCommandCanExecute);
        }

        #region AccountCommand

        public RelayCommand AccountCommand { get; private set; }

        private bool AccountCommandCanExecute(object obj) => true;

        private void AccountCommandExecuted(object obj)
        {
        }

        #endregion

        #region OperationCommand

        public RelayCommand<string> OperationCommand { get; private set; }

        /// <summary>
        /// Navigation is always enabled. Edit and delete ask the parent for permission and stay
        /// disabled while no parent is set. Any other argument, including null, disables the
        /// command.
        /// </summary>
        private bool OperationCommandCanExecute(string Argument)
        {
            switch (Argument)
            {
                case "NavForward":
                case "NavBack":
                    return true;
                case "EditBooking":
                    return Parent?.CanEditBooking ?? false;
                case "DeleteBooking":
                    return Parent?.CanDeleteBooking ?? false;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Each case forwards to the parent. Edit and delete pass the current SelectedBooking,
        /// which may be null when no row is selected.
        /// </summary>
        private void OperationCommandExecuted(string Argument)
        {
            switch (Argument)
            {
                case "NavForward":
                    Parent.AccountNavigationForward();
                    break;
                case "NavBack":
                    Parent.AccountNavigationBackward();
                    break;
                case "EditBooking":
                    Parent.StartEditBooking(SelectedBooking);
                    break;
                case "DeleteBooking":
                    Parent.StartDeleteBooking(SelectedBooking);
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region AccountNavigationCommand

        public RelayCommand<int> AccountNavigationCommand { get; private set; }

        private bool AccountNavigationCommandCanExecute(int Account) => true;

        /// <summary>
        /// Passes the account number from the command parameter on to the parent's navigation.
        /// </summary>
        private void AccountNavigationCommandExecuted(int Account)
        {
            Parent.AccountNavigation(Account);
        }

        #endregion



        #region Parent

        public BookingPageViewModel Parent
        {
            get => GetValue<BookingPageViewModel>();
            set
            {
                // The handler is detached from the old parent before the new value is stored, so a
                // replaced parent no longer raises notifications on this grid.
                RemoveParentHandler();
                SetValue(value, OnParentChanged);
            }
        }
        /// <summary>
        /// Runs after the new parent is stored. It subscribes to the new parent and refreshes
        /// KontoansichtVisibility, which depends on the parent's ActiveView.
        /// </summary>
        private void OnParentChanged()
        {
            AddParentHandler();
            RaisePropertyChanged(() => KontoansichtVisibility);
        }
        private void AddParentHandler() { Parent.PropertyChanged += ParentPropertyChanged; }
        private void RemoveParentHandler() { if (Parent != null) Parent.PropertyChanged -= ParentPropertyChanged; }
        /// <summary>
        /// Only ActiveView changes are relayed, because KontoansichtVisibility is the only property
        /// here derived from the parent.
        /// </summary>
        private void ParentPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(BookingPageViewModel.ActiveView))
                RaisePropertyChanged(() => KontoansichtVisibility);
        }

        #endregion

        /// <summary>
        /// Visible only when the parent's ActiveView is Opos. With no parent, the nullable
        /// comparison yields false.
        /// </summary>
        public Visibility KontoansichtVisibility =>
            (Parent?.ActiveView == BookingViewType.Opos).ToVisibility();

        #region CurrentAccountName

        public string CurrentAccountName { get => GetValue<string>(); set => SetValue(value); }

        #endregion
        #region SelectedItem

        public BookingViewModel SelectedBooking
        {
            get => GetValue<BookingViewModel>();
            set => SetValue(value);
        }

        #endregion

    }
}
