/*
 * Builds display rows for the KontenBWA of a selected Wirtschaftsjahre on a BackgroundWorker and
 * exposes them, sorted by number, for binding. Choosing a year picks that year's first BWA.
 * Setting BWA, or changing Source, calls CalcRows, which starts the worker or, if it is busy,
 * cancels it and flags a restart. DoCalcRows groups the BWA's entries into BWARow objects that
 * share one dictionary keyed by Nummer. EndCalcRows then uses the error, the result and the
 * _CancelRows/_RestartRows flags to retry, restart, clear or finish, with BW and _Rows doubling as
 * lock objects between the UI and worker threads.
 */
using Raldero.Components;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Types.Enums;
using seltania.controlsWPF;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace Priletra.life
{
    /// <summary>
    /// Takes the selected year, BWA and Source as inputs and produces the computed _Rows as output;
    /// ChangeTrackingEnabled is overridden to false.
    /// </summary>
    public class SummenSaldenViewModel:ViewModelBase
    {
        private Wirtschaftsjahre _Jahr;
        private KontenBWA _BWA;
        public Priletra.life.data.QlDataContext db;


        /// <summary>
        /// Created by the first CalcRows and reused afterwards; the instance is also the lock
        /// object for the flags and the cancellation checks.
        /// </summary>
        private BackgroundWorker BW;
        /// <summary>
        /// Set by CancelRows when the BWA is cleared during a run, and reset by CalcRows; while it
        /// is set, EndCalcRows clears the rows instead of starting a new run.
        /// </summary>
        private bool _CancelRows;
        // Set when a run is cancelled to be restarted; BackgroundWorker clears CancellationPending
        // before RunWorkerCompleted, so EndCalcRows cannot read the request from the worker.
        private bool _RestartRows;




        /// <summary>
        /// One display row for all KontenBWAEintraege that share an EintragNr and Funktion. Nummer,
        /// SH, Beschriftung and FunktionChange are read lazily from the first sub-item and cached,
        /// and their setters write the value back to the sub-items. Added and removed sub-items are
        /// only collected in ToAddItems and ToDelItems; nothing is written to a data context here.
        /// </summary>
        public class BWARow:INotifyPropertyChanged
        {
            /// <summary>
            /// Lookup of every row of one calculation by Nummer, filled by DoCalcRows; SH uses it
            /// to borrow the side of a referenced entry.
            /// </summary>
            public Dictionary<int, BWARow> Rows;
            public BWARow()
            {
                ToDelItems = new List<KontenBWAEintraege>();
                ToAddItems = new List<KontenBWAEintraege>();
                AddRangeCommand = new ConditionCommand(param => AddSubItem((KontenBWAEintraege)param), null);
                // The delete command gets this row plus a ValueCondition over SubItems.Count()
                // with 1 and true, which ties whether it is available to the number of sub-items.
                DelRangeCommand = new ConditionCommand(param => DelSubItem((KontenBWAEintraege)param), this).AddCondition(new ValueCondition<BWARow, int>(this, (row, param) => row.SubItems.Count(), 1, true));
            }

            public ConditionCommand AddRangeCommand { get;private set; }
            public ConditionCommand DelRangeCommand { get;private set; }
            
            public BWASource Source { get; set; }


            public Wirtschaftsjahre WirtschaftsJahr { get; set; }

            private string _SH;
            public virtual string SH
            {
                get
                {
                    // An empty cache does not count as loaded, so every read repeats the lookup
                    // and can find rows that were added to Rows later in the run.
                    if(string.IsNullOrWhiteSpace(_SH) && SubItems.Any())
                    {
                        _SH = SubItems.First().SH;
                        // Only the entry-range, Minimum and Maximum functions inherit an SH. Each
                        // number from EintragVon to EintragBis of every sub-item is looked up in
                        // Rows, skipping this row's own Nummer, and the first hit's SH is used.
                        // Example: row 50 with range 10..20, where rows 10 and 12 exist, takes row
                        // 10's SH. Both range bounds must have values here.
                        if(string.IsNullOrWhiteSpace(_SH) && new object[] { BwaKontofunktionen.von_Nummer_bis_Nummer_ohne_MwSt, BwaKontofunktionen.von_Nummer_bis_Nummer_einschließlich_MwSt, BwaKontofunktionen.Minimum, BwaKontofunktionen.Maximum }.Contains( FunktionChange))
                        {
                            foreach(var eintrag in SubItems)
                            {
                                for(int i=eintrag.EintragVon.Value;i<=eintrag.EintragBis.Value;i++)
                                {
                                    if (Rows.ContainsKey(i))
                                        if(i!=Nummer)
                                        {
                                            _SH = Rows[i].SH;
                                            return _SH;
                                        }
                                }
                            }
                            // No referenced row was found, so the value stays empty and the next
                            // read tries again.
                            _SH = string.Empty;
                        }
                    }
                    return _SH;
                }

                set
                {
                    if (string.IsNullOrWhiteSpace(value))
                        _SH = string.Empty;
                    else
                        _SH = value;
                    // Sub-items are rewritten only when the first one differs, which relies on all
                    // sub-items holding the same SH.
                    if (SubItems.Any() && SubItems.First().SH != _SH)
                        foreach (var item in SubItems)
                            item.SH = _SH;
                    Changed("SH");
                }
            }

            private int? _Nummer;
            public int Nummer
            {
                get
                {
                    // With no value set and no sub-items, _Nummer.Value throws
                    // InvalidOperationException. A row therefore needs a sub-item or an explicit
                    // Nummer before Nummer is read, and DoCalcRows reads it for its lookup keys.
                    if (!_Nummer.HasValue && SubItems.Any())
                        _Nummer = SubItems.First().EintragNr;
                    return _Nummer.Value;
                }
                set
                {
                    _Nummer = value;
                    if (SubItems.Any())
                        if (SubItems.First().EintragNr != _Nummer)
                        {
                            foreach (var item in SubItems)
                                item.EintragNr = _Nummer.Value;
                            // Margin is raised here as well as Nummer whenever the sub-items are
                            // renumbered.
                            Changed("Margin");
                        }
                    Changed("Nummer");
                }
            }

            private string _Beschriftung;
            public string Beschriftung
            {
                get
                {
                    if (_Beschriftung == null && SubItems.Any())
                        _Beschriftung = SubItems.First().Beschriftung ?? string.Empty;
                    // The getter returns a trimmed label, while the cache keeps its leading spaces
                    // because Margin measures indentation from them.
                    return _Beschriftung?.Trim() ?? string.Empty;
                }

                set
                {
                    if (value != null)
                        _Beschriftung = value;
                    else
                        _Beschriftung = string.Empty;

                    if (SubItems.Any())
                        if (SubItems.First().Beschriftung != _Beschriftung)
                        {
                            foreach (var item in SubItems)
                                item.Beschriftung = _Beschriftung;
                        }
                }
            }

            private BwaKontofunktionen? _FunktionChange;
            public BwaKontofunktionen FunktionChange
            {
                get
                {
                    // This has the same precondition as Nummer: with no cached value and no
                    // sub-items, .Value throws.
                    if (!_FunktionChange.HasValue && SubItems.Any())
                        _FunktionChange = (BwaKontofunktionen) SubItems.First().Funktion;
                    return _FunktionChange.Value;
                }
                set
                {
                    _FunktionChange = value;
                    // Unlike the other setters, this one writes every sub-item even when it
                    // already holds the value.
                    foreach (var item in SubItems)
                        item.Funktion = (int)value;
                    Changed("FunktionChange");
                }
            }

            public string Funktion
            {
                get
                {
                    // Reading FunktionChange first fills the _FunktionChange cache that the next
                    // line checks.
                    var func = this.FunktionChange;
                    if (!_FunktionChange.HasValue)
                        return "Fehler - kein Eintrag vorhanden";
                    return EnumFunctions.GetEnumDescription(func, true);
                }
            }

            public string Informationen
            {
                get
                {
                    var func = this.FunktionChange;
                    if (!_FunktionChange.HasValue)
                        return string.Empty;
                    switch ((BwaKontofunktionen)func)
                    {
                        case BwaKontofunktionen.Überschrift:
                        case BwaKontofunktionen.Textzeile:
                        case BwaKontofunktionen.von_Konto_bis_Konto_ohne_MwSt:
                        case BwaKontofunktionen.von_Konto_bis_Konto_einschließlich_MwSt:
                        case BwaKontofunktionen.Ausgabe__Summen_Konten:
                        case BwaKontofunktionen.Ausgabe_der_Summen_Salden_Konten:
                        case BwaKontofunktionen.Wenn_Saldo:
                            // Spans all sub-items from the smallest KontoVon to the largest
                            // KontoBis. Example: items 4000–4099 and 4400–4499 give "von Konto
                            // 4000 bis 4499". If no sub-item has bounds, the text shows
                            // int.MaxValue and 0.
                            var minkonto = int.MaxValue;
                            var maxkonto = 0;
                            foreach(var item in SubItems)
                            {
                                if (item.KontoVon.HasValue)
                                    if (item.KontoVon < minkonto)
                                        minkonto = item.KontoVon.Value;
                                if (item.KontoBis.HasValue)
                                    if (item.KontoBis > maxkonto)
                                        maxkonto = item.KontoBis.Value;
                            }
                            return "von Konto " + minkonto.ToString() + " bis " + maxkonto.ToString();
                            
                        case BwaKontofunktionen.von_Nummer_bis_Nummer_ohne_MwSt:
                        case BwaKontofunktionen.von_Nummer_bis_Nummer_einschließlich_MwSt:
                        case BwaKontofunktionen.Minimum:
                        case BwaKontofunktionen.Maximum:
                            // Only the first sub-item's entry range is shown, even when there are
                            // several sub-items.
                            return "von Eintrag " + SubItems.First().EintragVon.ToString() + " bis " + SubItems.First().EintragBis.ToString();

                            
                        default: 
                            return string.Empty;
                    }
                }
            }

            public Thickness Margin
            {
                get
                {
                    // Reading Beschriftung loads the cache from the first sub-item; with no
                    // sub-items the cache becomes empty.
                    if (Beschriftung == null || _Beschriftung == null)
                        _Beschriftung = string.Empty;
                    // Each leading space adds 10 units of indentation to a base of 4. Example: "
                    // Umsatz" has 3 leading spaces, giving a left margin of 34.
                    var w = _Beschriftung.Length - _Beschriftung.TrimStart(' ').Length;
                    return new Thickness(4 + w * 10, 0, 14, 0);
                }
            }
            public bool IsInEditmode;
            public decimal? _Summe;
            /// <summary>
            /// Receives removed sub-items that were not added through AddSubItem; see DelSubItem.
            /// </summary>
            internal List<KontenBWAEintraege> ToDelItems;
            internal List<KontenBWAEintraege> ToAddItems;

            private IEnumerable<KontenBWAEintraege> _SubItems;

            public void AddSubItem(KontenBWAEintraege oldItem)
            {
                // The new entry copies this row's label, SH, function and the old entry's number;
                // with no oldItem its EintragNr is 1000.
                var newItem = new KontenBWAEintraege() { Beschriftung = this.Beschriftung, EintragNr = oldItem?.EintragNr ?? 1000, SH=SH, Funktion = (int)FunktionChange };
                this.ToAddItems.Add(newItem);
                // With no oldItem the backing field is replaced directly, so the new entry becomes
                // the only sub-item and no change notifications are raised. Otherwise the SubItems
                // setter inserts it right after oldItem, so [a, b, c] with oldItem b becomes [a,
                // b, new, c].
                if (oldItem == null)
                    _SubItems = new KontenBWAEintraege[] { newItem };
                else
                    this.SubItems = this.SubItems.TakeWhile(x => x != oldItem).Concat(new KontenBWAEintraege[] { oldItem, newItem }).Concat(this.SubItems.SkipWhile(x => x != oldItem).Skip(1)).ToArray();
            }

            public void DelSubItem(KontenBWAEintraege Item)
            {
                // An item still listed in ToAddItems is just removed from that list; any other
                // item is queued in ToDelItems.
                if (this.ToAddItems.Contains(Item))
                    this.ToAddItems.Remove(Item);
                else
                    this.ToDelItems.Add(Item);
                // Except removes the item by equality and also drops duplicate entries from the
                // result.
                this.SubItems = this.SubItems.Except(new KontenBWAEintraege[] { Item }).ToArray();
            }


            /// <summary>
            /// Never returns null: an unset list reads as empty, which the lazy getters depend on
            /// through Any().
            /// </summary>
            public IEnumerable<KontenBWAEintraege> SubItems { get { return _SubItems ?? Array.Empty<KontenBWAEintraege>(); }
                // Raises every dependent property but does not reset the cached _Nummer,
                // _Beschriftung or _FunktionChange, so values already read keep their old value.
                set
                {
                    _SubItems = value;
                    Changed("Beschriftung");
                    Changed("SubItems");
                    Changed("Funktion");
                    Changed("Nummer");
                    Changed("Margin");
                    Changed("Summe");
                    Changed("SH");
                }
            }

            public void Changed(string Propertyname) { if (this.PropertyChanged != null) this.PropertyChanged(this, new PropertyChangedEventArgs(Propertyname)); }

            public event PropertyChangedEventHandler PropertyChanged;
        }

        private class KontenCalcClass
        {
            public bool IsKonto;
            public bool IsGegenKonto;
            public double? Umsatz;
            public string SH;
        }


        public ObservableCollection<Wirtschaftsjahre> Jahre { get; set; }
        public Wirtschaftsjahre Jahr
        {
            get { return _Jahr; }
            set
            {
                _Jahr = value;
                // A null year leaves BWA as it is. Otherwise the year's first BWA is chosen only
                // when the current one is missing or belongs to another year, and that choice
                // starts a calculation.
                if (value != null)
                    if (BWA == null || BWA.WirtschaftsjahreID!=value.ID)
                        BWA = value.BWA.FirstOrDefault();
                Changed("Jahr");
            }
        }

        public KontenBWA BWA
        {
            get { return _BWA; }
            set
            {
                // Selecting a BWA starts a calculation and clearing it cancels one. Rows is raised
                // at once, so bindings show the list as it currently stands.
                _BWA = value; 
                if (value != null)
                    CalcRows();
                else
                    CancelRows();
                Changed("Rows");
                Changed("BWA");
            }
        }

        private void CalcRows()
        {
            // The worker and its three handlers are wired up only once; later calls reuse them.
            if (BW == null)
            {
                BW = new BackgroundWorker();
                BW.WorkerSupportsCancellation = true;
                BW.WorkerReportsProgress = true;
                BW.DoWork += DoCalcRows;
                BW.ProgressChanged += ShowCalcRows;
                BW.RunWorkerCompleted += EndCalcRows;
            }

            // The lock shares this worker with DoCalcRows and EndCalcRows. While a run is busy, a
            // new request only cancels it and sets _RestartRows. EndCalcRows then sees it with
            // _CancelRows false and starts a fresh run, so the latest BWA and Source are always
            // what gets computed.
            lock (this.BW)
            {
                this._CancelRows = false;
                if (this.BW.IsBusy)
                {
                    this._RestartRows = true;
                    this.BW.CancelAsync();
                    return;
                }
                else
                {
                    StartCalc();
                }
            }
        }

        /// <summary>
        /// Every caller here holds the BW lock. This marks the view model busy, clears the restart
        /// flag and passes the current BWA as the worker argument, so a run works on the value it
        /// started with.
        /// </summary>
        private void StartCalc()
        {
            base.SetBusy("Die Auswertung wird kalkuliert...");
            this._RestartRows = false;
            this.BW.RunWorkerAsync(this.BWA);
        }

        /// <summary>
        /// With a run in progress, this sets _CancelRows and cancels, and EndCalcRows then empties
        /// the list. With an idle worker the list is cleared at once, and before any worker exists
        /// nothing happens.
        /// </summary>
        private void CancelRows()
        {
            if (BW != null)
                lock (this.BW)
                {
                    if (BW.IsBusy)
                    {
                        _CancelRows = true;
                        BW.CancelAsync();
                    }
                    else
                    {
                        _Rows.Clear();
                        Changed("Rows");
                    }
                }
        }

        /// <summary>
        /// Filled on the worker thread and read through Rows; DoCalcRows and the Rows getter lock
        /// it around every access.
        /// </summary>
        public List<BWARow> _Rows;

        public bool Busy { get; set; }


        public BWASource Source
        {
            get { return _Source; }
            set
            {
                // Only an actual change triggers a recalculation, and only when a BWA is selected;
                // Changed is raised in every case.
                if (_Source != value)
                {
                    _Source = value;
                    if (BWA != null)
                        CalcRows();
                }
                Changed("Source");
            }
        }


        /// <summary>
        /// The Description attributes hold the display text for each source.
        /// </summary>
        public enum BWASource
        {
            [System.ComponentModel.Description("Daten aus Rechnungen")]
            Rechnungen,
            [System.ComponentModel.Description("Daten aus Rechnungen (Vorausschau)")]
            RechnungenVorschau,
            [System.ComponentModel.Description("Daten aus Buchungen (Pilotversion)")]
            Buchungen
        }
        private BWASource _Source;
        public IEnumerable<BWAFunktion> CompatibleFunctions{get;private set;}
        /// <summary>
        /// KontoFunctions and SummenFunctions split the enum into two disjoint sets: the four
        /// account-range and account-output functions, and every other value.
        /// </summary>
        public static readonly IEnumerable<BwaKontofunktionen> KontoFunctions = Enum.GetValues<BwaKontofunktionen>().Where(x => new[] { BwaKontofunktionen.von_Konto_bis_Konto_ohne_MwSt,
                                                                                                                                         BwaKontofunktionen.von_Konto_bis_Konto_einschließlich_MwSt,
                                                                                                                                         BwaKontofunktionen.Ausgabe__Summen_Konten,
                                                                                                                                         BwaKontofunktionen.Ausgabe_der_Summen_Salden_Konten }.Contains(x));

        public static readonly IEnumerable<BwaKontofunktionen> SummenFunctions = Enum.GetValues<BwaKontofunktionen>().Where(x => !new[] { BwaKontofunktionen.von_Konto_bis_Konto_ohne_MwSt,
                                                                                                                                         BwaKontofunktionen.von_Konto_bis_Konto_einschließlich_MwSt,
                                                                                                                                         BwaKontofunktionen.Ausgabe__Summen_Konten,
                                                                                                                                         BwaKontofunktionen.Ausgabe_der_Summen_Salden_Konten }.Contains(x));

        


        /// <summary>
        /// Pairs a function with its description text. Setting Value recomputes Text, so Text stays
        /// null until Value has been set.
        /// </summary>
        public class BWAFunktion
        {
            private BwaKontofunktionen _Value;
            public BwaKontofunktionen Value {
                get
                {
                    return _Value;
                }
                set
                {
                    _Value = value;
                    _Text = EnumFunctions.GetEnumDescription(value, true);
                }
            }

            private string _Text;
            public string Text {
                get
                {
                    return _Text;
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread. e.Result ends up as the cancellation state, where true means
        /// the run stopped early and EndCalcRows may start it again.
        /// </summary>
        private void DoCalcRows(object sender, DoWorkEventArgs e)
        {
            e.Result = false;
            lock (this._Rows)
                this._Rows.Clear();
            var bv = (KontenBWA)e.Argument;

            var calc = new Dictionary<int, BWARow>();

            // Grouping by EintragNr and Funktion means one number with two functions yields two
            // rows; ToList materialises the groups before the loop starts.
            foreach (var f in bv.Eintraege.GroupBy(s => new { EintragNr = s.EintragNr, Funktion = s.Funktion }).Select(s=>new { Funktion=s.Key.Funktion, EintragNr=s.Key.EintragNr, SubEinträge=s}).ToList())
            {
                // Checked under the BW lock before each group; a cancelled run returns with
                // e.Result true and leaves _Rows partly filled.
                lock (this.BW)
                {
                    e.Result = BW.CancellationPending;
                    if ((bool)e.Result)
                    {
                        return;
                    }
                }
                BWARow row = null;
                switch ((BwaKontofunktionen)f.Funktion)
                {
                    case BwaKontofunktionen.Überschrift:
                    case BwaKontofunktionen.Textzeile:
                    case BwaKontofunktionen.von_Konto_bis_Konto_ohne_MwSt:
                    case BwaKontofunktionen.von_Konto_bis_Konto_einschließlich_MwSt:
                    case BwaKontofunktionen.Ausgabe__Summen_Konten:
                    case BwaKontofunktionen.Ausgabe_der_Summen_Salden_Konten:
                    case BwaKontofunktionen.Wenn_Saldo:
                        // Account-based rows also get the current Source and Jahr, read from the
                        // view model on this thread; text and entry-range rows do not.
                        row = new BWARow { SubItems = f.SubEinträge.ToList(), Rows = calc, Source=Source, WirtschaftsJahr=Jahr };
                        break;
                    case BwaKontofunktionen.Text:
                        row = new BWARow { SubItems = f.SubEinträge.ToList(), Rows = calc  };
                        break;

                    case BwaKontofunktionen.von_Nummer_bis_Nummer_ohne_MwSt:
                    case BwaKontofunktionen.von_Nummer_bis_Nummer_einschließlich_MwSt:
                    case BwaKontofunktionen.Minimum:
                    case BwaKontofunktionen.Maximum:
                        row = new BWARow { SubItems = f.SubEinträge.ToList(), Rows = calc };
                        break;

                    // Zeileneigenschaften produces no row. Any function not listed throws, and the
                    // exception reaches EndCalcRows as e.Error, which shows the retry dialog.
                    default:
                        throw new NotSupportedException("Funktion " + ((BwaKontofunktionen)f.Funktion).ToString() + " wird nicht unterstützt.");
                    case BwaKontofunktionen.Zeileneigenschaften:
                        break;
                }
                if (row != null)
                {
                    lock (this._Rows)
                        this._Rows.Add(row);
                    // Every row joins _Rows, but only the first row per Nummer enters the lookup
                    // used by SH and reports progress. Example: groups (10, Textzeile) and (10,
                    // Überschrift) both appear, yet only the first is found under 10.
                    if (!calc.ContainsKey(row.Nummer))
                    {
                        calc.Add(row.Nummer, row);
                        this.BW.ReportProgress(row.Nummer);
                    }
                }
            }

            // Checked again so that a cancel requested after the last group still counts.
            lock (this.BW)
            {
                e.Result = BW.CancellationPending;
            }
        }

        /// <summary>
        /// Receives the progress reported for each new Nummer and does nothing with it.
        /// </summary>
        private void ShowCalcRows(object sender, ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Runs when the worker finishes and, under the BW lock, decides what happens next.
        /// </summary>
        private void EndCalcRows(object sender, RunWorkerCompletedEventArgs e)
        {
            lock (this.BW)
            {
                // On an exception the dialog offers a retry, which reruns with the current BWA.
                // Cancelling the dialog empties the rows and ends the busy state.
                if ((e.Error ?? (e.Result as Exception)) is Exception exc)
                {
                    if (Msg.Show("Summen und Salden", "Fehler bei der Berechnung", "Es ist ein Fehler bei der Berechnung der Summen und Salden aufgetreten.", MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Cancel, exc) == MsgResult.Retry)
                    {
                        StartCalc();
                    }
                    else
                    {
                        _Rows.Clear();
                        Changed("Rows");
                        ClearBusy();
                    }
                }


                else if (((bool)e.Result || this._RestartRows) && !this._CancelRows)
                {
                    StartCalc();
                }
                else
                {
                    // Reached after a normal finish or a stop from CancelRows; in the second case
                    // the partial rows are discarded.
                    if (_CancelRows)
                    {    
                        _Rows.Clear();
                        Changed("Rows");
                    }
                    ClearBusy();
                }
                Changed("Rows");
            }
        }

        /// <summary>
        /// Returns a sorted copy taken under the _Rows lock, so the UI never enumerates the list
        /// while the worker is adding to it.
        /// </summary>
        public IEnumerable<BWARow> Rows {
            get
            {
                lock (_Rows)
                    return _Rows.OrderBy(x => x.Nummer).ToList();
            }
        }

        protected override bool ChangeTrackingEnabled
        {
            get
            {
                return false;
            }
        }
    }
}
