/*
 * Holds the rows and the selection for the grid chooser page. List is the grid's row source and is
 * filled by mutation, while SelectedItem and SelectedItems report each assignment through Changed.
 */
using Raldero.Components.UI;
using Priletra.life.Infrastructure.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Priletra.life {
    public class ChooseListGridPageViewModel : ViewModelBase {

        public object SelectedItem {
            get {
                return this._SelectedItem;
            }
            set {
                this._SelectedItem = value;
                this.Changed(nameof(SelectedItem));
            }
        }
        public ObservableCollection<object> SelectedItems {
            get {
                return this._SelectedItems;
            }
            set {
                this._SelectedItems = value;
                this.Changed(nameof(SelectedItems));
            }
        }
        /// <summary>
        /// List raises no change notification, so it is filled by changing the collection rather
        /// than by assigning a new one.
        /// </summary>
        public ObservableCollection<object> List {
            get;
            set;
        } = new ObservableCollection<object>();

        private object _SelectedItem;
        private ObservableCollection<object> _SelectedItems = new ObservableCollection<object>();
        /// <summary>
        /// Returns false for this model, so whatever the base class gates on this flag is off.
        /// </summary>
        protected override bool ChangeTrackingEnabled { get { return false; } }
    }
}
