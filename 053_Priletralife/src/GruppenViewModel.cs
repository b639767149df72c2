/*
 * Holds the groups shown on a page, a text search over participant names and the current
 * selection. _Gruppen holds all loaded groups. Setting Suche fills _SearchGruppen with the groups
 * that contain a matching participant, and Gruppen exposes one list or the other depending on
 * whether Suche is blank. Grid selection flows from SelectedGridItems through SelectedGruppenWrite
 * into SelectedGruppen. Clear remembers the selected group's id, so that RestoreSelection can
 * rerun the search and reselect that group once _Gruppen has been refilled.
 */
using System.Windows;
using DevExpress.Mvvm.POCO;
using Raldero.Components;
using Raldero.Types;
using Raldero.Types.Enums;
using System;
using System.Linq;
using System.Collections;
using DevExpress.Mvvm;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Infrastructure;

namespace Priletra.life {
    public class GruppenViewModel : Raldero.Components.UI.ViewModelBase {
        public ObservableCollection<GruppeViewModel> SelectedGridItems { get; set; } = [];
        public GruppenViewModel() {
            // Every add or remove in the grid's selection republishes SelectedGruppen.
            if (SelectedGridItems != null) {
                SelectedGridItems.CollectionChanged += SelectedGridItemsChanged;
            }
        }

        private void SelectedGridItemsChanged(object sender, NotifyCollectionChangedEventArgs e) {
            SelectedGruppenWrite = SelectedGridItems;
        }

        public ObservableCollection<GruppeViewModel> _SearchGruppen = [];
        public ObservableCollection<GruppeViewModel> _Gruppen = [];
        /// <summary>
        /// A search text made only of whitespace counts as no search and shows the full list.
        /// </summary>
        public System.Collections.Generic.IEnumerable<GruppeViewModel> Gruppen => string.IsNullOrWhiteSpace(Suche) ? _Gruppen : _SearchGruppen;

        /// <summary>
        /// The group is removed from both lists, so it disappears whichever list is currently
        /// shown.
        /// </summary>
        public void RemoveGruppe(GruppeViewModel Gruppe) {
            if (_Gruppen.Contains(Gruppe)) {
                _Gruppen.Remove(Gruppe);
            }
            if (_SearchGruppen.Contains(Gruppe)) {
                _SearchGruppen.Remove(Gruppe);
            }
        }

        public void Clear() {
            // The id is remembered only when the selected group has a DbEntry; otherwise the id
            // from the previous clear is kept.
            if(SelectedGruppe?.DbEntry != null){ LastSelectedGroupID = SelectedGruppe.DbEntry.ID; }
            SelectedGruppe = null;
            SelectedGruppenWrite = new GruppeViewModel[0];
            _Gruppen.Clear();
            _SearchGruppen.Clear();
        }

        int? LastSelectedGroupID;
        /// <summary>
        /// Meant to run after _Gruppen has been refilled. The search list was emptied by Clear and
        /// is rebuilt here. The selection is found by DbEntry.ID rather than by reference, so a
        /// newly loaded object with the same id is matched.
        /// </summary>
        public void RestoreSelection() {
            if (!string.IsNullOrWhiteSpace(Suche)) {
                _SearchGruppen.Clear();
                StartSearch(Suche);
            }
            if(LastSelectedGroupID != null) {
                SelectedGruppe = Gruppen.FirstOrDefault(x => x.DbEntry.ID == LastSelectedGroupID);
            }
        }


        string skg;
        /// <summary>
        /// Acts only on a real change. Old results are always cleared first; then either a new
        /// search runs, which raises Gruppen itself, or Gruppen is raised so the view switches back
        /// to the full list.
        /// </summary>
        public string Suche { get => skg; set { if (skg != value) { skg = value; Changed(nameof(Suche)); if (_SearchGruppen.Any()) { _SearchGruppen.Clear(); } if (!string.IsNullOrWhiteSpace(value)) { StartSearch(value); } else { Changed(nameof(Gruppen)); } } } }

        /// <summary>
        /// Matching is case-insensitive because both sides are lowercased, and it searches for a
        /// substring in either name order; for example, "mül" matches "Müller, Anna".
        /// </summary>
        void StartSearch(string SearchText) {
            SetBusy("Suche wird ausgeführt...");
            SearchText = SearchText.ToLower();
            // Iterates over a snapshot of _Gruppen.
            foreach (var grp in _Gruppen.ToArray()) {

                if (grp.Tn.Any(x => x.TnName.ToString(NameType.NameFormat.NachnameVorname).ToLower().Contains(SearchText) || x.TnName.ToString(NameType.NameFormat.VornameNachname).ToLower().Contains(SearchText) || x.TnName.ToString(NameType.NameFormat.NachnameVorname).ToLower().Contains(SearchText))) {
                    _SearchGruppen.Add(grp);
                }
            }
            Changed(nameof(Gruppen));
            ClearBusy();
        }
        GruppenArt skh;
        public GruppenArt GruppenArt { get => skh; set { if (skh != value) { skh = value; Changed(nameof(GruppenArt)); } } }

        bool ski = true;
        /// <summary>
        /// Dynamic groups are shown only when both this flag and the client setting are on, so
        /// setting the flag to true has no effect while the setting is disabled.
        /// </summary>
        public bool ShowDynamicGroups { get => ski && App.ClientDbSettings.DynamicGroupsEnabled; set { ski = value; Changed(nameof(ShowDynamicGroups)); } }
        bool skj;
        public bool ShowArchived { get => skj; set { skj = value; Changed(nameof(ShowArchived)); } }

        bool skk = true;
        public bool ContextMenuEnabled { get => skk; set { skk = value; Changed(nameof(ContextMenuEnabled)); } }

        GruppeViewModel skl;
        public GruppeViewModel SelectedGruppe { get => skl; set { if (skl != value) { skl = value; Changed(nameof(SelectedGruppe)); } } }

        IEnumerable<GruppeViewModel> _SelectedGruppen;
        public IEnumerable<GruppeViewModel> SelectedGruppen => _SelectedGruppen;


        /// <summary>
        /// A write-only property that accepts any non-generic sequence, such as a grid's selection,
        /// and keeps only its GruppeViewModel elements. The filtering is lazy, so SelectedGruppen
        /// follows later changes to the source.
        /// </summary>
        public System.Collections.IEnumerable SelectedGruppenWrite { set { if (_SelectedGruppen != value) { _SelectedGruppen = value.OfType<GruppeViewModel>(); Changed(nameof(SelectedGruppen)); } } }

        protected override bool ChangeTrackingEnabled => false;
    }
}
