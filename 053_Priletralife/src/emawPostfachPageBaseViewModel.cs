/*
 * Holds the eM@w mailbox events in two forms: a tree of root events in _Daten, where replies hang
 * under the event their BezugID names, and a flat list FlatDaten that holds every added event.
 * AddEreignis builds both forms and links events that arrive before their referenced event once
 * that event shows up; Clear empties everything for a reload. The selected filter picks a
 * predicate from FilterQueryMappings, and FilteredDaten applies it to the flat list. Changing the
 * filter, or changing TvID on the participant view, restarts StartUpdateView, which a derived
 * class must assign first. The Show* flags decide which filters InitializeFilterView offers, so
 * they must be set before it runs.
 */
using Priletra.life.BL;
using Priletra.life.BL.Dokumentenbibliothek;
using Priletra.life.CallBack;
using Priletra.life.Components;
using Priletra.life.Infrastructure;
using Priletra.ai.Desktop;
using Priletra.life.DynamicQuery;
using Priletra.life.Infrastructure.ViewModel;
using Priletra.life.Communication;
using Priletra.life.Controls;
using Priletra.life.Controls.Dashboard;
using Priletra.life.Qm;
using Priletra.life.Types.Enums;
using Priletra.life.Types.Models;
using Priletra.life.Types.Query;
using Raldero.Components;
using Raldero.Components.Threading;
using Raldero.Components.UI;
using Priletra.life.Controls.Tree;
using Priletra.life.Controls.Browser;
using Raldero.Types;
using Priletra.life.Search.SqlFunc;
using Priletra.life.Search.Visitor;
using Priletra.life.Types;
using Priletra.life.Controls.Browser.HtmlQueue;
using Microsoft.EntityFrameworkCore;
using System.Linq.Expressions;
using System.Collections;
using System.Windows.Controls;
using System.Windows.Data;
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.IO.Compression;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows;
using System.Windows.Input;
using Priletra.life.Components.Editors;
using Priletra.life.Search.Visitor.SqlExpressionVisitor;
using Priletra.life.Search.Visitor.ExpressionVisitor;
using Priletra.life.DynamicQuery.Builder;
using Priletra.life.Resources;
using Priletra.life.Controls.Browser.Print;
using Priletra.life.Controls.Browser.Queue;
using Priletra.life.Components.Designtime;
using Priletra.life.Communication.Online;
using System.Windows.Threading;
using Priletra.life.Areas.Sachbearbeitung.Model;
using Priletra.life.Misc;
using System.ComponentModel;
using Priletra.life.Crypt;
using Priletra.life.Dokumentenbibliothek;
using seltania.controlsWPF;
using Raldero.Types.Enums;
using Priletra.life.Components.UI;
using Priletra.life.Components.Reporting;
using DevExpress.Utils;
using System.Security.Cryptography;
using Priletra.life.Props;
using Priletra.life.MainWin;
using DevExpress.Xpf.Grid;
using Priletra.life.Props.Web;
using Priletra.life.Core;
using System.Security;
using Priletra.life.MainWin.Menu.LeftStatusIcons;
using Priletra.life.CfgReport;
using System.Windows.Xps.Packaging;
using DevExpress.Xpf.Scheduling;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml.Serialization;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Security.Claims;
using Priletra.ai.Desktop.Benutzereinstellungen;
using Binding = System.Windows.Data.Binding;
using System.Collections.Specialized;

namespace Priletra.life
{
    public abstract class emawPostfachPageBaseViewModel : ViewModelBase
    {
        /// <summary>
        /// Backing field that GetFilteredDaten and the TvID setter read directly, without going
        /// through the SelectedFilter setter.
        /// </summary>
        protected internal EmawFilterItemView _SelectedFilter;
        public OnlineDokumentenBibliothek Library;
        private bool _ShowTnPostfach;
        private bool _ShowMnPostfach;
        private bool _ShowMandantPostfach;
        private bool _ShowArchivierte;
        private bool _ShowMnNotEmaw;
        /// <summary>
        /// Key into LoadedTvIDs; TnEmawCoSachIDs returns the data loaded for this value.
        /// </summary>
        private int? _TvID;
        public int? AuftragID;
        private string _Auftrag;

        protected internal static Guid NullGuid = Guid.Parse("00000000-0000-0000-0000-000000000000");

        /// <summary>
        /// Pairs a row predicate, used by GetFilteredDaten, with an availability check that
        /// InitializeFilterView runs once to decide whether the filter is listed at all.
        /// </summary>
        public class FilterMappingItems(Func<EmawEreignis, bool> Filter, Func<bool> IsAvailable)
        {
            public Func<EmawEreignis, bool> Filter = Filter;
            public Func<bool> IsAvailable = IsAvailable;
        }

        /// <summary>
        /// Filled in the constructor. Its lambdas read instance properties when they are called, so
        /// a filter such as AktuellerTn reflects the current TvID and InitialTnCosachId on every
        /// refresh.
        /// </summary>
        private readonly Dictionary<EmawFilter, FilterMappingItems> FilterQueryMappings;

        /// <summary>
        /// Statuses, compared against EreignisStatus, that the Alle filter hides unless the event's
        /// EmawEreignisStatus is Unsigniert.
        /// </summary>
        private readonly EreignisState[] AlleEreignisseStatus = [EreignisState.Gelöscht, EreignisState.Gelesen, EreignisState.Verarbeitet, EreignisState.Erfolgreichgesendet, EreignisState.Senden];
        private readonly ObservableCollection<EmawFilterItemView> _Filters = [];
        /// <summary>
        /// For each TvID, the participant and measure pairs that the AktuellerTn filter matches
        /// against; filled elsewhere and emptied by Clear.
        /// </summary>
        public Dictionary<int, IEnumerable<LoadTnEmawData>> LoadedTvIDs = [];

        /// <summary>
        /// Adds one filter for every mapping whose IsAvailable returns true, taking its caption and
        /// description from the enum value's DisplayAttribute, then selects a start filter. Setting
        /// SelectedFilter starts StartUpdateView, so that must already exist. The Show* flags must
        /// also be final, because availability is not checked again.
        /// </summary>
        internal void InitializeFilterView()
        {
            foreach (var kv in FilterQueryMappings)
                if (kv.Value.IsAvailable())
                {
                    var Attribute = (DisplayAttribute)seltania.controlsWPF.ValueConverter.EnumToDisplayAttributeConverter.Instance.Convert(kv.Key, null, null, null);
                    Filters.Add(new EmawFilterItemView
                    {
                        FilterType = kv.Key,
                        Caption = Attribute.Name,
                        Description = Attribute.Description

                    });
                }
            
            // When the chosen type was not added, Unverarbeitet is selected instead. Archiv needs
            // ShowArchiv, and AktuellerTn is offered only when ShowTnPostfach is true.
            SelectedFilter = Filters.SingleOrDefault(x => x.FilterType == (ShowArchiv
                                                       ? EmawFilter.Archiv
                                                       : ShowTnPostfach
                                                         || MainModule.TeilnehmerOperations.Active?.ActiveRegistration?.EmawAktiv != true
                                                           ? EmawFilter.AktuellerTn
                                                           : EmawFilter.Unverarbeitet)
                                                       ) ?? Filters.Single(x => x.FilterType == EmawFilter.Unverarbeitet);
        }

        public ObservableCollection<EmawFilterItemView> Filters { get => _Filters; }

        /// <summary>
        /// Every added event, nested or not, in the order it was added; also serves as the lock
        /// object for reading and writing the list.
        /// </summary>
        public List<EmawEreignis> FlatDaten = [];
        /// <summary>
        /// Root events only: events without a BezugID, plus replies whose referenced event has not
        /// arrived yet.
        /// </summary>
        private readonly List<EmawEreignis> _Daten = [];
        public ObservableCollection<EmawEreignis> SelectedEreignisse { get; } = [];

        /// <summary>
        /// Every added event keyed by EreignisID; used to find the parent when a reply arrives and
        /// to skip duplicates.
        /// </summary>
        private readonly Dictionary<Guid, EmawEreignis> Dict = [];
        /// <summary>
        /// Pairs of awaited BezugID and orphaned event, for replies that arrived before the event
        /// they reference.
        /// </summary>
        private readonly List<Tuple<Guid, EmawEreignis>> LostDaten = [];

        protected emawPostfachPageBaseViewModel()
        {
            // Filter rules with their availability checks. AktuellerTn with InitialTnCosachId set
            // keeps events whose KundeCosachID equals it; without it, an event needs a pair in
            // TnEmawCoSachIDs that matches both its KundeCosachID and its MassnahmeCosachID.
            // Gelöscht is never offered, because its check returns false. With ShowArchiv true,
            // only Archiv and the filters tied to the Tn, Mn and Mandant flags remain.
            FilterQueryMappings = new ()
            {
                { EmawFilter.Unverarbeitet, new FilterMappingItems(x => x.EmawEreignisStatus == EreignisState.Empfangen, () => { return !ShowArchiv; }) },
                { EmawFilter.AktuellerTn, new FilterMappingItems(x => x.Data.KundeCosachID != null && ((InitialTnCosachId.HasValue && x.Data.KundeCosachID.Value == InitialTnCosachId.Value) || (!InitialTnCosachId.HasValue && TnEmawCoSachIDs != null && TnEmawCoSachIDs.Any(y => y.TeilnehmerCoSachId == x.Data.KundeCosachID.Value && x.Data.MassnahmeCosachID != null && y.MassnahmeCoSachId == x.Data.MassnahmeCosachID))), () => { return ShowTnPostfach; }) },
                { EmawFilter.Postausgang, new FilterMappingItems(x => x.EmawEreignisStatus is EreignisState.Senden or EreignisState.Unsigniert, () => { return !ShowArchiv; }) },
                { EmawFilter.OhneBezug, new FilterMappingItems(x => x.EreignisStatus is EreignisState.Nichtzugeordnet or EreignisState.NichtzuordenbareAntwort, () => { return ShowMandantPostfach || ShowMnPostfach; }) },
                { EmawFilter.AktuelleMaßnahme, new FilterMappingItems(x => (InitialMnCosachId.HasValue && x.Type == EmawEreignis.EreignissType.Unkown) || x.Type == EmawEreignis.EreignissType.Massnahme, () => { return ShowMnPostfach; } )},
                { EmawFilter.Gesendet, new FilterMappingItems(x => x.EmawEreignisStatus == EreignisState.Gesendet, () => { return !ShowArchiv; }) },
                { EmawFilter.Fehlerhaft, new FilterMappingItems(x => x.EmawEreignisStatus is EreignisState.FehlerHaftgesendet or EreignisState.FehlerVerarbeitet, () => { return !ShowArchiv; }) },
                { EmawFilter.Alle, new FilterMappingItems(x => !AlleEreignisseStatus.Contains(x.EreignisStatus) || x.EmawEreignisStatus == EreignisState.Unsigniert, () => { return !ShowArchiv; }) },
                { EmawFilter.Gelöscht, new FilterMappingItems(x => x.EreignisStatus == EreignisState.Gelöscht, () => { return false; })},
                { EmawFilter.Archiv, new FilterMappingItems(x => x.Data.TechDatenArchiviert, () => { return ShowArchiv; } )}
            };

            // Lets the derived class update its selection-dependent captions whenever the
            // multi-selection changes.
            SelectedEreignisse.CollectionChanged += (SelectedEreignisseChanged);
        }

        /// <summary>
        /// Flattens depth-first for display: the entry comes first, then its children, newest first
        /// and, on equal dates, by ArtSort ascending. Each level is indented 10 more. Example: a
        /// root at 0, its reply at 10, a reply to that reply at 20.
        /// </summary>
        protected internal void AddEntrysToFlat(EmawEreignis Entry, ICollection<EmawObject> Flat, double LeftMargin)
        {
            Entry.LeftMargin = LeftMargin;
            Flat.Add(Entry);
            foreach (var SubEntry in Entry.SubEntrys.OrderByDescending(en => en.NewestDate).ThenBy(en => ArtSort(en.Data.EreignisArt)).ToArray())
            {
                AddEntrysToFlat(SubEntry, Flat, LeftMargin + 10);
            }
        }

        /// <summary>
        /// Assigns the group to every event in the given trees, recursing through SubEntrys.
        /// </summary>
        protected internal void SetGroup(IEnumerable<EmawEreignis> ereignisse, EmawGroup Gruppe)
        {
            foreach (EmawEreignis Entry in ereignisse)
            {
                Entry.Group = Gruppe;
                SetGroup(Entry.SubEntrys, Gruppe);
            }
        }
        /// <summary>
        /// Rank used as a secondary sort: Austritt 1, anything else 2, Eintritt 3, Anmeldung 4,
        /// Anmeldung with Kontakt 5. The checks are case-sensitive and run in this order, so
        /// "Anmeldung Austritt" ranks 4, not 1. A null Art throws.
        /// </summary>
        public static int ArtSort(string Art)
        {
            if (Art.Contains("Anmeldung"))
            {
                if (Art.Contains("Kontakt"))
                {
                    return 5;

                }
                else
                {
                    return 4;
                }
            }
            if (Art.Contains("Eintritt"))
            {
                return 3;
            }

            if (Art.Contains("Austritt"))
            {
                return 1;
            }

            return 2;
        }

        /// <summary>
        /// Asks each root in _Daten whether it holds the ID and returns the first match, or null
        /// when no root does.
        /// </summary>
        public LoadEmawEreignis GetEreignisById(Guid ID)
        {
            lock (_Daten)
            {
                return _Daten.Where(e => e.HasEreignissByID(ID)).Select(e => e.GetEreignissByID(ID)).FirstOrDefault();
            }
        }

        /// <summary>
        /// Same lookup as GetEreignisById, but by reference ID.
        /// </summary>
        public LoadEmawEreignis GetEreignisByBezugId(Guid ID)
        {
            lock (_Daten)
            {
                return _Daten.Where(e => e.HasEreignissByBezugID(ID)).Select(e => e.GetEreignissByBezugID(ID)).FirstOrDefault();
            }
        }

        /// <summary>
        /// Yields one result for each root that holds the reference ID.
        /// </summary>
        public IEnumerable<LoadEmawEreignis> GetEreignisseByBezugId(Guid ID)
        {
            lock (_Daten)
            {
                return _Daten.Where(e => e.HasEreignissByBezugID(ID)).Select(e => e.GetEreignissByBezugID(ID));
            }
        }

        /// <summary>
        /// Materialises the filtered rows under the FlatDaten lock, so callers get a snapshot that
        /// AddEreignis cannot change while they iterate.
        /// </summary>
        public IEnumerable<EmawEreignis> FilteredDaten
        {
            get
            {
                lock (FlatDaten)
                {
                    return GetFilteredDaten().ToArray();
                }
            }
        }

        /// <summary>
        /// Lazy; yields nothing when no filter is selected. Callers must enumerate it under the
        /// FlatDaten lock, as FilteredDaten does.
        /// </summary>
        protected IEnumerable<EmawEreignis> GetFilteredDaten()
        {
            if (_SelectedFilter == null)
            {
                return [];
            }
            return FlatDaten
                    .Where(FilterQueryMappings[_SelectedFilter.FilterType]
                                .Filter);
        }

        /// <summary>
        /// Set by the derived class. It must be assigned before SelectedFilter is set, or before
        /// TvID is set while the AktuellerTn filter is active.
        /// </summary>
        public DelayedSubProcess StartUpdateView { get; internal set; }

        public EmawFilterItemView SelectedFilter
        {
            get { return _SelectedFilter; }
            set
            {
                // Null is ignored. Any non-null value, even the current one, raises the change and
                // restarts the view update.
                if (value != null)
                {
                    if (_SelectedFilter == null || _SelectedFilter != value)
                    {
                        _SelectedFilter = value;
                    }

                    Changed("SelectedFilter");
                    StartUpdateView.Start();
                }
            }        
        }

        public bool ShowTnPostfach
        {
            get { return _ShowTnPostfach; }
            set { _ShowTnPostfach = value; Changed("ShowTnPostfach"); }
        }        

        public bool ShowMnPostfach
        {
            get { return _ShowMnPostfach; }
            set { _ShowMnPostfach = value; Changed("ShowMnPostfach"); }
        }

        public bool ShowMandantPostfach
        {
            get { return _ShowMandantPostfach; }
            set { _ShowMandantPostfach = value; Changed("ShowMandantPostfach"); }
        }

        /// <summary>
        /// Decides in InitializeFilterView which filters are offered and whether Archiv is
        /// preselected.
        /// </summary>
        public bool ShowArchiv
        {
            get { return _ShowArchivierte; }
            set { _ShowArchivierte = value; Changed("ShowArchiv"); }
        }

        public bool ShowMnNotEmaw
        {
            get { return _ShowMnNotEmaw; }
            set { _ShowMnNotEmaw = value; Changed("ShowMnNotEmaw"); }
        }

        public bool DeleteAll
        {
            get;
            set;
        }

        /// <summary>
        /// Collects what each event in the flat list reports as unsigned, under the FlatDaten lock.
        /// </summary>
        public EmawEreignis[] GetUnsigned()
        {
            if (FlatDaten != null)
            {
                lock (FlatDaten)
                {
                    return FlatDaten.SelectMany(x => x.GetUnsigned()).ToArray();
                }
            }

            return [];
        }
        /// <summary>
        /// False whenever TnEmawCoSachIDs is null, that is, when no TvID is set or nothing is
        /// loaded for it.
        /// </summary>
        public bool HasTnDaten => TnEmawCoSachIDs != null && TnEmawCoSachIDs.Any();

        public IEnumerable<Guid> MassnahmeCoSachIDs { get; set; }

        public IEnumerable FilteredEreignisse { set; get; }

        /// <summary>
        /// Null unless TvID is set and LoadedTvIDs already holds data for it; in that case
        /// AktuellerTn matches nothing unless InitialTnCosachId is set.
        /// </summary>
        public IEnumerable<LoadTnEmawData> TnEmawCoSachIDs
        {
            get
            {
                if (TvID == null || !LoadedTvIDs.ContainsKey(TvID.Value)) return null;
                return LoadedTvIDs[TvID.Value];
            }
        }

        /// <summary>
        /// The view update restarts only when ShowTnPostfach is true and the AktuellerTn filter is
        /// selected.
        /// </summary>
        public int? TvID
        {
            get => _TvID;

            set
            {
                _TvID = value;
                Changed("TvID");

                if (ShowTnPostfach && _SelectedFilter?.FilterType == EmawFilter.AktuellerTn)
                {
                    StartUpdateView.Start();
                }
            }
        }

        public string Auftrag
        {
            get => _Auftrag;

            set
            {
                _Auftrag = value;

                // Raises the notification asynchronously on the UI dispatcher, so the setter can
                // run on another thread; bindings see the new value only once the dispatcher
                // processes the call.
                Application.Current.Dispatcher.BeginInvoke(() => { Changed("Auftrag"); });
            }
        }
        /// <summary>
        /// Adds an event once per EreignisID; later duplicates are ignored. Example: reply R with
        /// BezugID A arrives first, so R becomes a root and (A, R) is stored in LostDaten. When A
        /// arrives, R moves under A and leaves both _Daten and LostDaten, and A becomes a root.
        /// Every added event is also appended to FlatDaten.
        /// </summary>
        public void AddEreignis(EmawEreignis ereignis)
        {
            if (!Dict.ContainsKey(ereignis.Data.EreignisID))
            {
                lock (_Daten)
                {   
                    // Iterates over a copy because matching tuples are removed from LostDaten
                    // inside the loop.
                    foreach (var Tup in LostDaten.ToList())
                    {
                        if (Tup.Item1 == ereignis.Data.EreignisID)
                        {
                            ereignis.AddEntry(Tup.Item2);
                            _Daten.Remove(Tup.Item2);
                            LostDaten.Remove(Tup);
                        }
                    }

                    // Registered before the BezugID check, so later replies and the orphan scan
                    // can find it.
                    Dict.Add(ereignis.Data.EreignisID, ereignis);
                    //EreignisState Referenz abprüfen
                    if (ereignis.Data.BezugID != null)
                    {
                        if (Dict.ContainsKey(ereignis.Data.BezugID.Value))
                        {
                            Dict[ereignis.Data.BezugID.Value].AddEntry(ereignis);
                        }
                        else
                        {
                            _Daten.Add(ereignis);
                            LostDaten.Add(new Tuple<Guid, EmawEreignis>(ereignis.Data.BezugID.Value, ereignis));
                        }
                    }
                    else
                    {
                        _Daten.Add(ereignis);
                    }

                    lock (FlatDaten)
                    {
                        FlatDaten.Add(ereignis);
                    }
                }               
            }
        }

        public void RemoveEreignis(EmawEreignis ereignis)
        {
            FlatDaten.Remove(ereignis);
        }

        public Visibility ErrorPostfachVisibility => Visibility.Visible;

        public Guid? InitialTnCosachId { get; set; }
        public Guid? InitialMnCosachId { get; set; }

        /// <summary>
        /// Resets all state before a reload. TvID goes through its setter, which raises its change
        /// and may restart the update, while _Auftrag is cleared without a notification.
        /// </summary>
        public void Clear()
        {
            SelectedEreignisse.Clear();

            lock (FlatDaten)
            {
                FlatDaten.Clear();
            }

            lock (_Daten)
            {
                _Daten.Clear();
            }

            Dict.Clear();
            LostDaten.Clear();

            LoadedTvIDs.Clear();

            MassnahmeCoSachIDs = null;
            TvID = null;

            AuftragID = null;
            _Auftrag = null;
        }

        protected override bool ChangeTrackingEnabled => false;

        /// <summary>
        /// Hooked to SelectedEreignisse in the constructor.
        /// </summary>
        protected abstract void SelectedEreignisseChanged(object sender, NotifyCollectionChangedEventArgs e);
        /// <summary>
        /// Implemented by the derived class; the preview and the commands act on it.
        /// </summary>
        public abstract EmawEreignis SelectedEreignis { get; set; }
    }
}
