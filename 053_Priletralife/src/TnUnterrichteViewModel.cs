/*
 * Page-level view model for a participant's lessons, holding the category list, the performed and
 * planned lesson collections, the selections and the active tab. The tab index decides whether
 * SelectedUnterricht resolves to the planned or the performed selection. Making either
 * goal-assignment column visible runs a batched lookup of parent goal links once, and the joined
 * texts are written into the matching lesson rows. A DevExpress service container is created on
 * first use so that dialog services can be registered against this view model.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using DevExpress.Mvvm;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic.FileIO;
using Ql;
using Raldero.Enums;
using Priletra.life.Controls.Zielzuordnung;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using ViewModelBase = Raldero.Components.UI.ViewModelBase;

namespace Priletra.life
{
    /// <summary>
    /// Implements ISupportServices through the lazily built ServiceContainer property.
    /// </summary>
    public class TnUnterrichteViewModel : ViewModelBase, ISupportServices
    {
        public TnUnterrichtePage? Parent;
        public bool IstLBRAktiv = false;
        public IEnumerable<string> Fächer;
        public IEnumerable Standorte;
        public ObservableCollection<object> Categories { get; set; } = new ObservableCollection<object>();
        public ObservableCollection<object> Responsibilities { get; set; } = new ObservableCollection<object>();
        /// <summary>
        /// Exposes the backing collection itself, so Add or Clear on it also fires
        /// KategorienChanged.
        /// </summary>
        public ObservableCollection<TnUnterrichtePageKategorieViewModel> Unterrichtskategorien { get => _Unterrichtskategorien; }
        
        /// <summary>
        /// Filters out entries without a KatID, such as the planned-lessons entry, and returns a
        /// new array on each read; the UI learns of changes through the Unterrichtskategorien2
        /// notification.
        /// </summary>
        public IEnumerable<TnUnterrichtePageKategorieViewModel> Unterrichtskategorien2
        {
            get
            {
                return _Unterrichtskategorien.Where(x => x.KatID != null).ToArray();
            }
        }
        
        public ObservableCollection<TnDurchgeführterUnterrichtViewModel> DurchgeführteUnterrichte { get; set; } =
            new ObservableCollection<TnDurchgeführterUnterrichtViewModel>();
        public ObservableCollection<TnGeplanterUnterrichtViewModel> GeplanteUnterrichte { get; set; } =
            new ObservableCollection<TnGeplanterUnterrichtViewModel>();
        
        /// <summary>
        /// Fixed two-entry choice list: the first marks the participant present on that day (true),
        /// the second removes the attendance (false).
        /// </summary>
        public ObservableCollection<TnUnterrichteAnwesenheitViewModel> AnwesenheitValues { get; set; } =
            new ObservableCollection<TnUnterrichteAnwesenheitViewModel>(new TnUnterrichteAnwesenheitViewModel[]
            {
                new TnUnterrichteAnwesenheitViewModel("An diesem Tag anwesend", true),
                new TnUnterrichteAnwesenheitViewModel("Anwesenheit entfernen", false)
            });
        
        /// <summary>
        /// Keyed by an int ID; filled and read outside this class.
        /// </summary>
        internal Dictionary<int, ArbeitszeitenContainer> Arbeitszeiten { get; set; } = new Dictionary<int, ArbeitszeitenContainer>();
        internal Dictionary<int, int> _ÜbernahmeUE { get; set; }  = new Dictionary<int, int>();

        public TnUnterrichteViewModel()
        {
            this._Unterrichtskategorien = new ObservableCollection<TnUnterrichtePageKategorieViewModel>();
        }
        /// <summary>
        /// Assigns the page before calling Refresh, so Refresh can already use Parent.
        /// </summary>
        public void SetParent(TnUnterrichtePage Page)
        {
            Parent = Page;
            this.Refresh();
        }
        
        /// <summary>
        /// Returns the stored value for the key, or null when the key has no entry.
        /// </summary>
        internal int? get_ÜbernahmeUE(int TvID)
        {
            if (_ÜbernahmeUE.ContainsKey(TvID))
            {
                return _ÜbernahmeUE[TvID];
            }
            return null;
        }
        
        private ObservableCollection<TnUnterrichtePageKategorieViewModel> __Unterrichtskategorien;
        /// <summary>
        /// Both accessors take the instance lock through MethodImplOptions.Synchronized.
        /// </summary>
        private ObservableCollection<TnUnterrichtePageKategorieViewModel> _Unterrichtskategorien
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return __Unterrichtskategorien; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (__Unterrichtskategorien != null)
                {
                    __Unterrichtskategorien.CollectionChanged -= (_, __) => KategorienChanged();
                }
                __Unterrichtskategorien = value;
                if (__Unterrichtskategorien != null)
                {
                    // Each collection assigned here forwards its CollectionChanged to
                    // KategorienChanged, which announces Unterrichtskategorien2 again.
                    __Unterrichtskategorien.CollectionChanged += (_, __) => KategorienChanged();
                }
            }
        }

        private void KategorienChanged()
        {
            Changed("Unterrichtskategorien2");
        }

        /// <summary>
        /// The setter raises a notification on every assignment, even when the value is unchanged.
        /// </summary>
        private TnUnterrichtePageKategorieViewModel _SelectedKategorie;

        public TnUnterrichtePageKategorieViewModel SelectedKategorie
        {
            get => _SelectedKategorie;
            set
            {
                _SelectedKategorie = value;
                Changed("SelectedKategorie");
            }
        }


        /// <summary>
        /// Tab 1 yields the planned selection and any other index yields the performed one; the
        /// setters of both selections and of the tab index raise SelectedUnterricht.
        /// </summary>
        public ViewModelBase? SelectedUnterricht => IsGeplanteUnterrichteMode ? SelectedGeplanterUnterricht : SelectedDurchgeführterUnterricht;
        private ViewModelBase _CurrentEditUnterricht;

        public ViewModelBase CurrentEditUnterricht
        {
            get => _CurrentEditUnterricht; set
            {
                _CurrentEditUnterricht = value;
                Changed("CurrentEditUnterricht");
            }
        }

        private TnGeplanterUnterrichtViewModel _SelectedGeplanterUnterricht;

        public TnGeplanterUnterrichtViewModel SelectedGeplanterUnterricht
        {
            get => _SelectedGeplanterUnterricht;
            set
            {
                _SelectedGeplanterUnterricht = value;
                Changed("SelectedGeplanterUnterricht");
                Changed("SelectedUnterricht");
            }
        }
        private TnDurchgeführterUnterrichtViewModel _SelectedDurchgeführterUnterricht;

        public TnDurchgeführterUnterrichtViewModel SelectedDurchgeführterUnterricht
        {
            get => _SelectedDurchgeführterUnterricht;
            set
            {
                _SelectedDurchgeführterUnterricht = value;
                Changed("SelectedDurchgeführterUnterricht");
                Changed("SelectedUnterricht");
            }
        }

        private bool _GeplantZielZuordnungColumnIsVisible = true;
        public bool GeplantZielZuordnungenLoaded;
        public bool GeplantZielZuordnungColumnIsVisible
        {
            get => this._GeplantZielZuordnungColumnIsVisible;
            set
            {
                this._GeplantZielZuordnungColumnIsVisible = value;
                // Loads goal links only while the loaded flag is false; the refresh sets it, so
                // hiding and showing the column again does not reload until the flag is cleared.
                if (this._GeplantZielZuordnungColumnIsVisible && !GeplantZielZuordnungenLoaded)
                {
                    this.RefreshGeplantZielZuordnungen();
                }
                this.Changed("GeplantZielZuordnungColumnIsVisible");
            }
        }

        private void RefreshGeplantZielZuordnungen()
        {
            // Set before the lookup runs, so the lookup is not repeated even if it throws partway.
            GeplantZielZuordnungenLoaded = true;
            const int batchSize = 500;
            // Groups lesson row IDs by TeilnahmeverlaufID because the link query takes one parent
            // ID with a list of entry IDs.
            var array = (from entry in GeplanteUnterrichte
                    group entry.DbEntry.ID by entry.DbEntry.TeilnahmeverlaufID
                    into Group
                    select new { ID = Group.Key, entryIDs = Group })
                .ToArray();
            
            foreach(var item in array)
            {
                int i = 0;
                // Pages through each group in chunks of at most 500 IDs; for example, 1,203 IDs
                // give queries of 500, 500 and 203, and i ends at 1,203.
                while(i < item.entryIDs.Count())
                {
                    var entryIDs = item.entryIDs.Skip(i).Take(batchSize).ToArray();
                    i += entryIDs.Length;
                    Dictionary<long, string> zielParents = null;
                    // Each chunk gets its own data context, which is disposed before the rows are
                    // updated.
                    using (ConnectionManager.NewDataContext("Update ZielZuordnungen (GeplanteUnterrichte)"))
                    {
                        // Groups links by child entry ID and joins several parent display texts
                        // for one entry with newlines into one string.
                        zielParents = DokuHierarchieBoxViewModel.GetParentLinksForIDs(item.ID,
                                entryIDs,
                                EntryType.Teilnahmeverlauf)
                            .GroupBy(link => link.ChildEntryId, link => link.DisplayText)
                            .Select(Group => new { ID = Group.Key, Parents = string.Join(Environment.NewLine, Group) })
                            .ToDictionary(x => x.ID, x => x.Parents);
                     }
                    
                    // Scans every planned row for each chunk and overwrites ParentZiele only for
                    // IDs found in this chunk, so rows without links keep their previous text.
                    foreach (TnGeplanterUnterrichtViewModel entry in this.GeplanteUnterrichte)
                    {
                        if (zielParents.ContainsKey(entry.DbEntry.ID))
                        {
                            entry.ParentZiele = zielParents[entry.DbEntry.ID];
                        }
                    }
                }
            }
        }
        
        
        private bool _DurchgeführtZielZuordnungColumnIsVisible = true;
        public bool DurchgeführtZielZuordnungenLoaded;
        public bool DurchgeführtZielZuordnungColumnIsVisible
        {
            get => this._DurchgeführtZielZuordnungColumnIsVisible;
            set
            {
                this._DurchgeführtZielZuordnungColumnIsVisible = value;
                if (this._DurchgeführtZielZuordnungColumnIsVisible && !DurchgeführtZielZuordnungenLoaded)
                {
                    this.RefreshDurchgeführtZielZuordnungen();
                }
                this.Changed("DurchgeführtZielZuordnungColumnIsVisible");
            }
        }

        /// <summary>
        /// Same batching and row update as the planned-lesson refresh, applied to performed lessons
        /// and their own loaded flag.
        /// </summary>
        private void RefreshDurchgeführtZielZuordnungen()
        {
            DurchgeführtZielZuordnungenLoaded = true;
            const int batchSize = 500;
            var array = (from entry in DurchgeführteUnterrichte
                    group entry.DbEntry.ID by entry.DbEntry.TeilnahmeverlaufID
                    into Group
                    select new { ID = Group.Key, entryIDs = Group })
                .ToArray();

            foreach(var item in array)
            {
                int i = 0;
                while(i < item.entryIDs.Count())
                {
                    var entryIDs = item.entryIDs.Skip(i).Take(batchSize).ToArray();
                    i += entryIDs.Length;
                    Dictionary<long, string> zielParents = null;
                    using (ConnectionManager.NewDataContext("Update ZielZuordnungen (DurchgeführteUnterrichte)"))
                    {
                        zielParents = DokuHierarchieBoxViewModel.GetParentLinksForIDs(item.ID,
                                entryIDs,
                                EntryType.Teilnahmeverlauf)
                            .GroupBy(link => link.ChildEntryId, link => link.DisplayText)
                            .Select(Group => new { ID = Group.Key, Parents = string.Join(Environment.NewLine, Group) })
                            .ToDictionary(x => x.ID, x => x.Parents);
                    }
                    
                    foreach (TnDurchgeführterUnterrichtViewModel entry in this.DurchgeführteUnterrichte)
                    {
                        if (zielParents.ContainsKey(entry.DbEntry.ID))
                        {
                            entry.ParentZiele = zielParents[entry.DbEntry.ID];
                        }
                    }
                }
            }
        }

        private int _SelectedTabIndex;
        public int SelectedTabIndex
        {
            get => _SelectedTabIndex;
            set
            {
                // Returns early on an equal value, so no notifications fire.
                if(_SelectedTabIndex == value) return;
                _SelectedTabIndex = value;
                Changed("SelectedTabIndex");
                // The mode flags and SelectedUnterricht are computed from the tab index, so they
                // are announced together with it.
                Changed("IsGeplanteUnterrichteMode");
                Changed("IsDurchgeführteUnterrichteMode");
                Changed("SelectedUnterricht");
            }
        }
        
        /// <summary>
        /// Tab index 1 is the planned-lessons tab and 0 is the performed-lessons tab.
        /// </summary>
        public void SetGeplanterUnterrichteMode()
        {
            SelectedTabIndex = 1;
        }
        
        public void SetDurchgeführterUnterrichteMode()
        {
            SelectedTabIndex = 0;
        }
        
        public bool IsGeplanteUnterrichteMode => SelectedTabIndex == 1;
        public bool IsDurchgeführteUnterrichteMode => SelectedTabIndex == 0;
        
        /// <summary>
        /// Reads the page's active minutes per teaching unit; a NullReferenceException follows if
        /// no page was set through SetParent.
        /// </summary>
        public int UEMinutes => Parent.ActiveUEMin;
        /// <summary>
        /// Hold the performed and planned records picked for copying.
        /// </summary>
        public List<Unterrichtsdurchführung> ItemsToCopy = [];
        public List<Unterrichtsplanung> GeplantItemsToCopy = [];
        
        /// <summary>
        /// Empties the lists and the category selection; the lesson selections, the tab index, the
        /// goal-link loaded flags and both dictionaries keep their values.
        /// </summary>
        public void Clear()
        {
            this.Categories.Clear();
            this.Responsibilities.Clear();
            // Clearing fires CollectionChanged, which announces Unterrichtskategorien2.
            this.Unterrichtskategorien.Clear();
            this.DurchgeführteUnterrichte.Clear();
            this.GeplanteUnterrichte.Clear();
            this.SelectedKategorie = null;
        }
        
        internal void RegisterDialogService(string Name, IDialogService Service)
        {
            // The false argument is DevExpress's yieldToParent flag, so this container's own
            // registration is used before a parent's.
            this.ServiceContainer.RegisterService(Name, Service, false);
        }

        private IServiceContainer _ServiceContainer;
        public IServiceContainer ServiceContainer
        {
            get
            {
                // Built on first access with this view model as its owner.
                if (_ServiceContainer == null)
                {
                    _ServiceContainer = new ServiceContainer(this);
                }
                return _ServiceContainer;
            }
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
