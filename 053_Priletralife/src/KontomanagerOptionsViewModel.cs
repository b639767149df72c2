/*
 * Holds the account manager's filter and dialog settings: the bank connection list, the selected
 * connection, the selectable period filters and the texts for folder and save dialogs. Changing
 * the selected connection makes the parent view model's page reload its data. Replacing an
 * existing period filter with a different one also triggers that reload.
 * SetSelectedZeitraumfilterWithoutRefresh only stores and announces a new filter.
 */
using Priletra.life.data;
using System.Collections.ObjectModel;

namespace Priletra.life
{
    public class KontomanagerOptionsViewModel : Raldero.Components.UI.ViewModelBase
    {
        #region fields

        /// <summary>
        /// Back reference used only to reach the page whose RefreshData the setters call.
        /// </summary>
        private readonly KontomanagerViewModel ParentViewModel;

        private string _DialogTitle = "Datei speichern";

        private Priletra.life.data.EntityClasses.Bankverbindungen _SelectedBankverbindung;
        private ZeitraumfilterWert _SelectedZeitraumFilter;

        private string _FolderDlgDescription;

        #endregion

        /// <summary>
        /// Read by each order view model's Initialize to build its own-account list.
        /// </summary>
        public ObservableCollection<Priletra.life.data.EntityClasses.Bankverbindungen> Bankverbindungen { get; } = new();
        public ObservableCollection<ZeitraumfilterWert> ZeitraumfilterWerte { get; set; } = new();

        #region constructors

        public KontomanagerOptionsViewModel(KontomanagerViewModel ViewModel)
        {
            ParentViewModel = ViewModel;
        }

        #endregion

        #region properties

        public Priletra.life.data.EntityClasses.Bankverbindungen SelectedBankverbindung
        {
            get
            {
                return _SelectedBankverbindung;
            }
            set
            {
                // SelectedBankverbindungID is computed from this field, so its change is announced
                // explicitly; the reload runs on every assignment, even when the value is
                // unchanged.
                _SelectedBankverbindung = value;
                Changed();
                Changed("SelectedBankverbindungID");
                ParentViewModel.ParentPage.RefreshData(null);
            }
        }
        public int? SelectedBankverbindungID
        {
            get
            {
                return _SelectedBankverbindung?.ID;
            }
        }

        public ZeitraumfilterWert SelectedZeitraumFilter
        {
            get
            {
                return _SelectedZeitraumFilter;
            }
            set
            {
                // The first assignment, from null, only stores and announces the filter, and later
                // ones reload the page. For example, null to A gives no reload, A to B reloads,
                // and B to B returns without notifying.
                var Refresh = _SelectedZeitraumFilter != null;
                if (Refresh && _SelectedZeitraumFilter == value)
                {
                    return;
                }
                _SelectedZeitraumFilter = value;
                Changed();
                if (Refresh)
                {
                    ParentViewModel.ParentPage.RefreshData(null);
                }
            }
        }

        /// <summary>
        /// Plain auto-property; changing it raises no notification and no reload.
        /// </summary>
        public bool ShowInvisibleOrders { get; set; }

        public string FolderDlgDescription
        {
            get { return _FolderDlgDescription; }
            set
            {
                _FolderDlgDescription = value;
                Changed("FolderDlgDescription");
            }
        }

        public string DialogTitle
        {
            get { return _DialogTitle; }
            set
            {
                _DialogTitle = value;
                Changed("DialogTitle");
            }
        }
        #endregion

        #region methods

        /// <summary>
        /// Sets the filter without reloading, bypassing the setter's checks; the change is still
        /// announced under the property's name.
        /// </summary>
        public void SetSelectedZeitraumfilterWithoutRefresh(ZeitraumfilterWert NewFilter)
        {
            _SelectedZeitraumFilter = NewFilter;
            Changed("SelectedZeitraumFilter");
        }
        #endregion

        protected override bool ChangeTrackingEnabled => false;
    }
}
