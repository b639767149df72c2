/*
 * Drives a page listing the client's category labels and the marked entries of the active
 * registration, filtered by the labels the user selects. LoadData fetches the labels into Items
 * and restores or defaults the selection; assigning SelectedLabels passes OnSelectedLabelsChanged
 * to SetValue, which copies the selection into SelectedItems and reloads the entries. Entry rows
 * arrive one per entry and category and are collapsed into one LabelingEntryViewModel per entry
 * carrying all its categories and tag links. Database reads run on background tasks.
 */
using DevExpress.Mvvm.UI;
using Priletra.life.data;
using Priletra.life.Identity;
using static Priletra.life.MainModule;
using Priletra.life.props;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Infrastructure.Messages;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Priletra.life.data.StoredProcedureClasses;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Doku.Markierungen
{
    public class LabelingSummaryPageViewModel : ListDataItemsViewModel<LabelViewModel>, ISupportsTagsList
    {
        /// <summary>
        /// Cleared after the first LoadData so PrepareFilters, an empty virtual hook here, runs
        /// only once.
        /// </summary>
        internal bool IsFirstLoad = true;

        IEnumerable<LabelingEntryViewModel> _Entries = null;
        public IEnumerable<LabelingEntryViewModel> Entries
        {
            // Sorts on every read, entries without DatumVon first; null until entries have been
            // loaded.
            get => _Entries?.OrderBy(c => c.DatumVon);
        }

        public LabelingEntryViewModel SelectedEntry
        {
            get => GetValue<LabelingEntryViewModel>();
            set => SetValue(value);
        }

        IEnumerable<object> _SelectedLabels = null;
        public IEnumerable<object> SelectedLabels
        {
            get => _SelectedLabels;
            set => SetValue(ref _SelectedLabels, value, OnSelectedLabelsChanged);
        }

        /// <summary>
        /// True while LoadData or LoadEntryData runs; the reload from OnSelectedLabelsChanged does
        /// not set it.
        /// </summary>
        internal bool IsLoading = false;

        public override bool LoadDataRequested(LoadEventMessage data)
        {
            return true;
        }

        public override bool SaveDataRequested(SaveEventMessage data)
        {
            return false;
        }

        public override async void LoadData(LoadEventMessage data)
        {
            IsLoading = true;
            SetBusy("Markierungen werden abgerufen...");

            if (IsFirstLoad)
            {
                PrepareFilters();
                IsFirstLoad = false;
            }

            await LoadDataAsync(data);

            ClearBusy();
            IsLoading = false;
        }

        public async void LoadEntryData(LoadEventMessage data)
        {
            IsLoading = true;
            SetBusy("Markierte Einträge werden abgerufen...");

            await LoadEntryDataAsync(data);

            ClearBusy();
            IsLoading = false;
        }

        internal virtual void PrepareFilters()
        {
        }

        private async Task LoadDataAsync(LoadEventMessage data)
        {
            // Kept before Items is replaced; an ID missing from the reloaded labels drops out, and
            // with no prior selection every label is selected.
            int[] SelectedLabelIds = SelectedItems?.Select(x => x.ID).ToArray();
            var d = await Task.Run(LoadLabels);
            Items = new ObservableCollection<LabelViewModel>(d);
            if (SelectedLabelIds == null || !SelectedLabelIds.Any())
                SelectedLabelIds = Items.Select(x => x.ID).ToArray();
            SelectedItems = Items.Where(x => SelectedLabelIds.Contains(x.ID)).ToList();
            SelectedLabels = SelectedItems.ToArray();
            // AvailableTags is computed from Items, so it is announced after Items changes.
            Changed(nameof(AvailableTags));
        }

        private async Task LoadEntryDataAsync(LoadEventMessage data)
        {
            var labels = await Task.Run(LoadEntries);
            var viewInfos = await CreateViewEntriesAsync(labels);

            // Keeps rows whose category is selected, then one row per entry Id. Example: entry 42
            // has rows for categories 3 and 8 and only 8 is selected; entry 42 stays, once.
            _Entries = viewInfos.GroupBy(x => x.CategoryId).Select(x => x).Where(x => SelectedItems.Any(l => l.ID == x.Key)).SelectMany(g => g);
            _Entries = _Entries.GroupBy(x => x.Id, y => y, (x, y) => y.FirstOrDefault()).ToArray();

            foreach (var entry in _Entries)
            {
                // Reads all rows of the entry, not only selected ones, so entry 42 above gets
                // CategoryIds 3 and 8 and a tag link for each.
                var entryVMs = viewInfos.Where(x => x.Id == entry.Id).ToArray();
                entry.CategoryIds = entryVMs.Select(x => x.CategoryId).ToArray();
                // A name is null when its category is not among Items.
                entry.CategoryNames = entry.CategoryIds.Select(x => Items.SingleOrDefault(c => c.ID == x)?.Bezeichnung).ToArray();
                entry.TagLinks = new ObservableCollection<EntryBaseCategoryLinks>(entryVMs.Select(x => new EntryBaseCategoryLinks()
                {
                    ID = x.CategoryLinkId,
                    CategoryID = x.CategoryId,
                    EintraegeBaseID = x.IsFromEinträgeBase ? x.Id : null,
                    EntryBaseID = x.IsFromEntryBase ? x.Id : null
                }));
                // Every label is offered as an available tag, not only the selected ones.
                entry.SetAvailableTags(Items.Select(x => x.OriginalItem).ToArray());
            }

            RaisePropertyChanged(nameof(Entries));
        }

        public async void OnSelectedLabelsChanged()
        {
            if (SelectedLabels != null)
            {
                SelectedItems = new List<LabelViewModel>(SelectedLabels.OfType<LabelViewModel>());
                RaisePropertyChanged(nameof(LabelDisplayText));

                await LoadEntryDataAsync(null);
            }
        }

        IEnumerable<LabelViewModel> LoadLabels()
        {
            // ToArray runs the query before the data context is disposed.
            using (var dc = ConnectionManager.NewDataContext(nameof(LoadLabels)))
                return MainModule.Queries.QueryKategorienForQualifizierung(dc, IdentityManager.ClientId).ToArray().Select(x => new LabelViewModel(x)).ToArray();
        }

        internal data.StoredProcedureClasses.Markierung[] LoadEntries()
        {
            int teilnehmerId = TeilnehmerOperations.Active.ActiveRegistration.ID;

            using (var dc = ConnectionManager.NewDataContext(nameof(LoadEntries)))
                return dc.GetMarkierungenResults(teilnehmerId, IdentityManager.ClientId).ToArray();
        }

        Task<LabelingEntryViewModel[]> CreateViewEntriesAsync(data.StoredProcedureClasses.Markierung[] data) =>
            Task.Run(() => data.Select(x => new LabelingEntryViewModel(x, GetLabelDisplayText)).ToArray());

        public override bool SaveData(SaveEventMessage data)
        {
            return false;
        }

        /// <summary>
        /// Also true when both lists are null.
        /// </summary>
        internal bool AllLabelsSelected() => SelectedItems?.Count == Items?.Count;

        public string LabelDisplayText => GetLabelDisplayText();

        /// <summary>
        /// Examples: with A and B selected out of 10 the text is "A und B"; with A to D it is "A,
        /// B, C und D"; when all are selected the all-entries text is returned before the count is
        /// checked.
        /// </summary>
        string GetLabelDisplayText()
        {
            if (AllLabelsSelected())
                return "Alle markierten Einträge";

            switch (SelectedItems.Count)
            {
                case 0:
                    return "Keine Auswahl getroffen";

                case 1:
                    return SelectedItems.First().Bezeichnung;

                case 2:
                    return $"{SelectedItems.First().Bezeichnung} und {SelectedItems.Last().Bezeichnung}";

                case 3:
                    return $"{string.Join(", ", SelectedItems.Take(2).Select(x => x.Bezeichnung))} und {SelectedItems.Last().Bezeichnung}";

                default:
                    if (SelectedItems.Count == Items.Count)
                        return "Alle markierten Einträge";

                    return $"{string.Join(", ", SelectedItems.Take(SelectedItems.Count - 1).Select(x => x.Bezeichnung))} und {SelectedItems.Last().Bezeichnung}";
            }
        }

        public CategoryDisplayViewModel[] AvailableTags
        {
            // Builds new wrappers on every read; the setter throws NotSupportedException, so the
            // list changes only through Items.
            get => Items?.Select(x => new CategoryDisplayViewModel(x.OriginalItem)).ToArray();
            set => throw new NotSupportedException();
        }
    }
}
