/*
 * Holds the LBR transaction list, the selected transaction and a document library of the LBR kind;
 * LoadSelectedData passes loading on to the selected transaction.
 */
using System.Collections.ObjectModel;
using Raldero.Components.UI;
using Ql.FileManager;
using Raldero.Types.Enums;

namespace Priletra.life
{
    public class LbrTransaktionenPageViewModel : ViewModelBase
    {
        private LbrTransaktionViewModel _SelectedItem;
        public LbrTransaktionViewModel SelectedItem
        {
            get
            {
                return _SelectedItem;
            }
            set
            {
                _SelectedItem = value;
                Changed("SelectedItem");
            }
        }

        internal void LoadSelectedData()
        {
            // Needs a selection; with SelectedItem null this throws a NullReferenceException.
            SelectedItem.LoadData();
        }

        protected override bool ChangeTrackingEnabled => false;

        internal InterneDokumentenBibliothek Library = new InterneDokumentenBibliothek(InterneBibliotheksarten.LBR);

        public ObservableCollection<LbrTransaktionViewModel> Transaktionen { get; private set; } = new ObservableCollection<LbrTransaktionViewModel>();
    }
}
