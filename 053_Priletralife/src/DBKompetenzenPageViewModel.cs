/*
 * Holds the loaded competence list and the current selection for the page. Setting SelectedItem
 * raises a change notification, the list notifies through ObservableCollection, and
 * ChangeTrackingEnabled is turned off.
 */
using Priletra.life.data.EntityClasses;
using System.Collections.ObjectModel;

namespace Priletra.life
{
    public class DBKompetenzenPageViewModel : Raldero.Components.UI.ViewModelBase
    {
        private Kompetenzen _SelectedItem;
        public Kompetenzen SelectedItem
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

        public ObservableCollection<Kompetenzen> Kompetenzen { get; set; } = new();

        protected override bool ChangeTrackingEnabled => false;
    }
}
