using DevExpress.XtraScheduler;
using Raldero.Components.UI;
using Priletra.life.data.EntityClasses;

using System.Linq;

using System.Collections.ObjectModel;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life {
    /// <summary>
    /// Holds the fee entries shown on the page, the fee types to pick from and the billing settings
    /// used for a fee run.
    /// </summary>
    public class BeiträgeViewModel : ViewModelBase {
        private ObservableCollection<MitgliedsbeitragViewModel> _Beiträge = [];
        readonly ObservableCollection<BeitragsartViewModel> _Beitragsstruktur = [];
        private ObservableCollection<MitgliedsbeitragViewModel> _SelectedItems = [];
        private BasePage _ParentPage;
        private TimeInterval _Period;
        private MitgliedsbeitragViewModel? _SelectedEntry;
        internal Beiträge[] CalcBeitragsarten;
        private ZeitraumType _Abrechnungszeitraum;
        private bool _IgnoreBeitragsmerkmal;

        public void SetParentPage(BasePage Page) {
            _ParentPage = Page;
        }

        /// <summary>
        /// Raises change notifications for lazily loaded values so bindings read them again once
        /// they have been loaded.
        /// </summary>
        public void RefreshLazyLoadedFiels() {
            foreach (var mb in this.Beiträge) {
                mb.Changed(nameof(mb.Mitglied));
                mb.Changed(nameof(mb.Zahlweise));
                mb.Changed(nameof(mb.Sollstellung));
            }
        }

        public bool IsChecking { get; set; }

        /// <summary>
        /// Replacing the collection notifies bindings, but changes inside the new collection only
        /// reach the view through its own collection events.
        /// </summary>
        public ObservableCollection<MitgliedsbeitragViewModel> Beiträge {
            get => _Beiträge;
            set {
                _Beiträge = value;
                Changed(nameof(Beiträge));
            }
        }

        public TimeInterval Period {
            get => _Period;
            set {
                _Period = value;
                Changed(nameof(Period));
            }
        }

        public ObservableCollection<BeitragsartViewModel> Beitragsstruktur => _Beitragsstruktur;

        /// <summary>
        /// Archived fee types stay in Beitragsstruktur but are never offered here; this is
        /// re-evaluated on each read, so it gets no change notification of its own.
        /// </summary>
        public System.Collections.Generic.IEnumerable<BeitragsartViewModel> UseableBeitragsstruktur
            => _Beitragsstruktur.Where(x => x.DbEntry.TechDaten.Archiviert == false);

        public MitgliedsbeitragViewModel? SelectedEntry {
            get => _SelectedEntry;
            set {
                _SelectedEntry = value;
                Changed(nameof(SelectedEntry));
            }
        }

        public ObservableCollection<MitgliedsbeitragViewModel> SelectedItems {
            get => _SelectedItems;
            set {
                _SelectedItems = value;
                Changed(nameof(SelectedItems));
            }
        }

        public ZeitraumType Abrechnungszeitraum {
            get => _Abrechnungszeitraum;
            set {
                _Abrechnungszeitraum = value;
                Changed(nameof(Abrechnungszeitraum));
            }
        }

        public bool IgnoreBeitragsmerkmal {
            get => _IgnoreBeitragsmerkmal;
            set {
                _IgnoreBeitragsmerkmal = value;
                this.Changed(nameof(IgnoreBeitragsmerkmal));
            }
        }

        /// <summary>
        /// Change tracking is off, so edits made here are not recorded as changes by the base
        /// class.
        /// </summary>
        protected override bool ChangeTrackingEnabled => false;

        /// <summary>
        /// Takes a snapshot of the selected fee types; selections changed afterwards are not seen
        /// until this runs again.
        /// </summary>
        internal void SaveCalcSettings() {
             CalcBeitragsarten = Beitragsstruktur.Where(x => x.IsSelected).Select(x => x.DbEntry).ToArray();
        }
    }
}
