/*
 * Shows the current fiscal year and the list of fiscal years in a pane, and lets the user activate
 * one of them. Every pane instance binds to one static view model. That view model reads the
 * BookingManager singleton when it is built and wraps the manager's current year and year list in
 * WirtschaftsJahrViewModel objects. It then subscribes to the manager's change notifications, so
 * both values are rebuilt from the manager whenever it reports a change. The select command only
 * hands the chosen year back to the manager and never sets SelectedFiscalYear itself, so the
 * displayed selection changes only through the manager's current-year event.
 */
using System.Windows.Controls;
using Priletra.life.Content.Finanzen.KontenKostenstellen.ViewModels;
using Raldero.Components.Commands;
using Raldero.Components.UI;
using Raldero.Infrastructure.CustomEventArgs;

namespace Priletra.life.Panels
{
    public partial class CurrentFiscalYearInfoPane : UserControl
    {
        public CurrentFiscalYearInfoPane()
        {
            // The DataContext is assigned before InitializeComponent, so the bindings declared in
            // XAML find the shared view model as soon as they are created.
            DataContext = ViewModel;
            this.InitializeComponent();
        }

        /// <summary>
        /// Because this is static, it is created once and shared by every pane instance, and the
        /// manager subscriptions in Initialize are registered only once.
        /// </summary>
        public static CurrentFiscalYearInfoPaneViewModel ViewModel { get; } = new CurrentFiscalYearInfoPaneViewModel();
    }

    public class CurrentFiscalYearInfoPaneViewModel : ViewModelBase
    {
        public CurrentFiscalYearInfoPaneViewModel()
        {
            // CanExecute is false for a null argument, so SelectFiscalYearCommandExecuted is never
            // reached with a null item.
            SelectFiscalYearCommand = new RelayCommand<WirtschaftsJahrViewModel>(SelectFiscalYearCommandExecuted, p => p != null);

            Initialize();
        }

        private void Initialize()
        {
            // With no current year in the manager, SelectedFiscalYear stays null and HasFiscalYear
            // is false.
            if (Manager.CurrentFiscalYear != null)
            {
                SelectedFiscalYear = new WirtschaftsJahrViewModel(Manager.CurrentFiscalYear);
            }

            InitFiscalYears();

            // The subscriptions are made after the initial load, so later manager changes
            // overwrite the values read above.
            Manager.SubscribeCurrentFiscalYearChanged(CurrentFiscalYearChanged);
            Manager.SubscribeFiscalYearsChanged(FiscalYearsChanged);
        }

        /// <summary>
        /// Clear does not unsubscribe, so the next manager change event fills both properties
        /// again.
        /// </summary>
        internal void Clear()
        {
            SelectedFiscalYear = null;
            FiscalYears = null;
        }

        private void InitFiscalYears()
        {
            // A null list from the manager leaves the existing FiscalYears array as it is instead
            // of clearing it.
            if (Manager.DbFiscalYears == null)
            {
                return;
            }

            // Years are sorted newest first by start date, so a year starting later appears above
            // one starting earlier. A new wrapper array replaces the old one each time.
            FiscalYears = Manager.DbFiscalYears
                .OrderByDescending(x => x!.Zeitraum.Von)
                .Select(x => new WirtschaftsJahrViewModel(x))
                .ToArray();
        }

        /// <summary>
        /// The instance is looked up again on every access instead of being stored in a field.
        /// </summary>
        private Content.Finanzen.BookingManager Manager => Content.Finanzen.BookingManager.GetInstance();

        public WirtschaftsJahrViewModel[] FiscalYears
        {
            get => GetValue<WirtschaftsJahrViewModel[]>();
            set => SetValue(value);
        }

        public bool HasFiscalYear => SelectedFiscalYear != null;

        public WirtschaftsJahrViewModel SelectedFiscalYear
        {
            get => GetValue<WirtschaftsJahrViewModel>();
            // HasFiscalYear has no backing value of its own, so its change notification is raised
            // from this setter callback.
            set => SetValue(value, () =>
            {
                RaisePropertiesChanged(nameof(HasFiscalYear));
            });
        }

        private void CurrentFiscalYearChanged(object sender, PropertyValueChangedEventArgs args)
        {
            // NewValue is cast directly to the entity type, so a non-null value of any other type
            // throws InvalidCastException.
            SelectedFiscalYear = args.NewValue == null
                ? null
                : new WirtschaftsJahrViewModel((data.EntityClasses.Wirtschaftsjahre)args.NewValue);
        }

        private void FiscalYearsChanged(object sender, PropertyValueChangedEventArgs args)
        {
            InitFiscalYears();
        }

        public RelayCommand<WirtschaftsJahrViewModel> SelectFiscalYearCommand { get; }

        private void SelectFiscalYearCommandExecuted(WirtschaftsJahrViewModel item)
        {
            // The wrapped entity is passed to the manager, not the wrapper.
            Manager.ActivateFiscalYear(item.OriginalItem);
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
