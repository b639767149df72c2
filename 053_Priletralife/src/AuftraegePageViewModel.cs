/*
 * Holds the state behind a page of Auftraege list entries: the full entry collection, a product
 * filter from which the visible Items list is derived, the single and multiple selection, an
 * archive flag and the attribute columns (Merkmale) that each entry reads its filter field values
 * through. InitializeData swaps in the entries and SelectedProductId changes the filter; both
 * announce Items so bound views fetch the list again. SelectionMode reaches the grid only through
 * RowMode.
 */
#region Using

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Xpf.Grid;
using Priletra.connect.core;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers;
using Priletra.life.Managers.Attributes;
using Priletra.life.Managers.Erfassungsprofile;
using Priletra.life.Templates;
using Priletra.Resources;

#endregion

// ReSharper disable InconsistentNaming
// ReSharper disable RedundantAssignment
// ReSharper disable RedundantIfElseBlock
// ReSharper disable RedundantBoolCompare
// ReSharper disable CheckNamespace
// ReSharper disable CompareOfFloatsByEqualityOperator
// ReSharper disable UseObjectOrCollectionInitializer
// ReSharper disable UnusedMethodReturnValue.Local
// ReSharper disable RedundantStringFormatCall
// ReSharper disable ExplicitCallerInfoArgument

namespace Priletra.life
{
    public class AuftraegePageViewModel : Raldero.Components.UI.ViewModelBase
    {
        public ObservableCollection<AufträgePageListEntryViewModel> Auftraege { get; set; } = new ObservableCollection<AufträgePageListEntryViewModel>();
        private AufträgePageListEntryViewModel _SelectedItem;
        private readonly List<AufträgePageListEntryViewModel> _SelectedItems = new List<AufträgePageListEntryViewModel>();
        private bool _ShowArchive;
        private SelectionModes _SelectionMode;

        internal AufträgePageContext PageContext;

        internal int ContextID;


        public AuftraegePageViewModel()
        {
        }

        internal void InitializeData(IEnumerable<AufträgePageListEntryViewModel> Items)
        {
            // Replaces the whole collection rather than adding to it; the notification that
            // follows is for Items, the filtered view, so bindings to it re-read the new entries.
            Auftraege = new ObservableCollection<AufträgePageListEntryViewModel>(Items);
            RaisePropertyChanged(nameof(Items));
        }

        public List<AufträgePageListEntryViewModel> Items
        {
            get  {
                // Rebuilt on every read. Without a product ID every entry passes; with one, only
                // entries whose DbEntry.ProdukteID has a value equal to it pass, e.g. filter 5
                // keeps ProdukteID 5 and drops ProdukteID 7 or null.
                return Auftraege.Where(x => SelectedProductId.HasValue ? (x?.DbEntry.ProdukteID.HasValue == true && x.DbEntry.ProdukteID.Value == SelectedProductId.Value) : true)
                                .ToList();
            }
        }

        public AufträgePageListEntryViewModel SelectedItem
        {
            get => _SelectedItem;
            set
            {
                _SelectedItem = value;
                Changed(nameof(SelectedItem));
            }
        }

        /// <summary>
        /// Returns the single list instance held in the field, so selection changes are made by
        /// editing this list in place.
        /// </summary>
        public List<AufträgePageListEntryViewModel> SelectedItems => _SelectedItems;

        public bool ShowArchive
        {
            get => _ShowArchive;
            set
            {
                _ShowArchive = value;
                Changed(nameof(ShowArchive));
            }
        }


        public SelectionModes SelectionMode
        {
            get => _SelectionMode;
            set
            {
                _SelectionMode = value;
                // Notifies RowMode, the value the grid binds to, because RowMode is computed from
                // this setting.
                Changed(nameof(RowMode));
            }
        }

        public MultiSelectMode RowMode
        {
            get
            {
                // Only MultiSelection gives row-wise multi-select; every other mode maps to None.
                if (SelectionMode == SelectionModes.MultiSelection)
                    return MultiSelectMode.Row;
                else
                    return MultiSelectMode.None;
            }
        }

        private int? _SelectedProductId;
        public int? SelectedProductId
        {
            get => _SelectedProductId;
            set
            {
                // Setting the same ID again raises nothing; a change also announces Items, since
                // the filter in Items depends on this value.
                if (!Equals(value, _SelectedProductId))
                {
                    _SelectedProductId = value;
                    RaisePropertyChanged(nameof(SelectedProductId));
                    RaisePropertyChanged(nameof(Items));
                }
            }
        }

        public ObservableCollection<FilterFeldColumn> Merkmale
        {
            get { return GetValue<ObservableCollection<FilterFeldColumn>>(); }
            set { SetValue(value); }
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
