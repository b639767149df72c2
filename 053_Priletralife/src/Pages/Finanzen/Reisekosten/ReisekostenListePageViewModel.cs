/*
 * Holds the rows of the travel-cost list as ReisekostenListePageItemViewModel instances, together
 * with a single selected entry and an untyped multi-selection. Both selections raise Changed when
 * replaced.
 */
using Raldero.Components.Enums;
using Raldero.Components.UI;
using Priletra.life.Prozesse.Aufwände.Reisekostenabrechnung.AddEditItemRecords;
using Priletra.life.Prozesse.Aufwände.Reisekostenabrechnung.AddEditZusatzkosten;
using Priletra.life.Reporting;
using System.Collections.ObjectModel;
using System.Windows;

namespace Priletra.life.Pages.Finanzen.Reisekosten
{
    public class ReisekostenListePageViewModel : ViewModelBase
    {
        private ReisekostenListePageItemViewModel _SelectedEntry;
        public ReisekostenListePageItemViewModel SelectedEntry
        {
            get { return _SelectedEntry; }
            set
            {
                _SelectedEntry = value;
                Changed(nameof(SelectedEntry));
            }
        }

        /// <summary>
        /// Replacing this collection raises no Changed, unlike the two selection properties. Adding
        /// and removing rows is reported by ObservableCollection itself.
        /// </summary>
        public ObservableCollection<ReisekostenListePageItemViewModel> Kostenliste { get; set; } = new ObservableCollection<ReisekostenListePageItemViewModel>();

        /// <summary>
        /// Typed as object, so callers must cast the items back to
        /// ReisekostenListePageItemViewModel.
        /// </summary>
        private ObservableCollection<object> _SelectedItems = new ObservableCollection<object>();
        public ObservableCollection<object> SelectedItems
        {
            get { return _SelectedItems; }
            set
            {
                _SelectedItems = value;
                Changed(nameof(SelectedItems));
            }
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
