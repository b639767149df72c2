/*
 * Holds the page's bound library list and the current selection; setting SelectedItem always
 * raises a change notification, even for the same value.
 */
using Raldero.Components.UI;

using System.Collections.ObjectModel;

namespace Priletra.life
{
    public class BibliothekenKonfigurationPageViewModel : ViewModelBase
    {
        private BibliothekKonfigViewModel _SelectedItem;
        public BibliothekKonfigViewModel SelectedItem
        {
            get
            {
                return _SelectedItem;
            }
            set
            {
                _SelectedItem = value;
                Changed(nameof(SelectedItem));
            }
        }

        #region [ Bindings ]
        protected override bool ChangeTrackingEnabled => false;

        /// <summary>
        /// The private setter keeps this one instance; the page clears and refills it in place.
        /// </summary>
        public ObservableCollection<BibliothekKonfigViewModel> Bibliotheken { get; private set; } = new();
        #endregion
    }
}
