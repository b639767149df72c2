/*
 * Keeps booking lines in a private list and rebuilds every view from that list on each read.
 * FlatListe filters and sorts the lines. Liste also hides lines whose Show is false and merges
 * consecutive matching lines with the same kfID into BuchungslistPostenGroup entries. GesamtSumme
 * totals the lines up to the Until cutoff. GetAllPosten and GetCalculatedPosten find and net out
 * lines that share kfID, date, type, debtor and label. AddPosten, RemovePosten, ClearPosten and
 * the Storno setter notify bindings about Liste and GesamtSumme through Refresh on the WPF
 * dispatcher, while the Until setter raises those notifications directly.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;

namespace Priletra.life
{
    public class Buchungsliste : INotifyPropertyChanged
    {
        /// <summary>
        /// The only store of lines. Nothing is cached, so each view reflects the list at the moment
        /// it is read.
        /// </summary>
        readonly List<BuchungslistPosten>            _Liste                = new List<BuchungslistPosten>();
        private bool                                 _Storno;
        private DateTime?                            _Until;
        /// <summary>
        /// When true, FlatListe and Liste ignore the Until cutoff. GesamtSumme and
        /// SelectedBuchungen still apply it.
        /// </summary>
        public  bool                                 IsPreview;
        public  List<int>                            LeistungsartenIDs;
        /// <summary>
        /// Optional inclusive date bounds. A null Von or Bis leaves that side open.
        /// </summary>
        public  ZeitraumType                         IntervallZeitraum     { get; set; } = new ZeitraumType();

        public IEnumerable<BuchungslistPosten> FlatListe
        {
            get
            {
                // Lines with Anzahl 0 or less are dropped. Unlike Liste, this view keeps lines
                // whose Show is false and never merges lines.
                return _Liste.Where(posten =>  (IsPreview || posten.Datum <= Until) && 
                                                           (IntervallZeitraum.Bis == null || posten.Datum <= IntervallZeitraum.Bis) && 
                                                           (IntervallZeitraum.Von == null || posten.Datum >= IntervallZeitraum.Von) && 
                                                            posten.Anzahl > 0)
                             .OrderBy(posten => posten.Bezeichnung)
                             .ThenBy(posten => posten.LfNr)
                             .ThenBy(posten => posten.Datum)
                             .ThenBy(posten => posten.IstRemove)
                             .ThenBy(posten => posten.IstKorrekturFest)
                             .ThenBy(posten => posten.IstKorrektur)
                             .ToList();
            }
        }

        public IEnumerable<BuchungslistPosten> Liste
        {
            get
            {
                // Buckets keyed by kfID. Inside each bucket the head node is the entry that the
                // next line is compared against.
                var Listen = new Dictionary<int?, LinkedList<BuchungslistPosten>>();
                foreach (var BPosten in (
                                               _Liste.Where(posten => (IsPreview || posten.Datum <= Until) && 
                                                                                     (IntervallZeitraum.Bis == null || posten.Datum <= IntervallZeitraum.Bis) && 
                                                                                     (IntervallZeitraum.Von == null || posten.Datum >= IntervallZeitraum.Von) && 
                                                                                      posten.Anzahl > 0 && posten.Show))
                                                        .OrderBy(posten => posten.Bezeichnung)
                                                        .ThenBy(posten => posten.LfNr)
                                                        .ThenBy(posten => posten.Datum)
                                                        .ThenBy(posten => posten.IstRemove)
                                                        .ThenBy(posten => posten.IstKorrekturFest)
                                                        .ThenBy(posten => posten.IstKorrektur)
                                                        .ToList()
                                               )
                {
                    // Lines without kfID all share the bucket under key 0 and are never merged.
                    // AddFirst stores them in reverse of the sorted order.
                    if (BPosten.kfID == null)
                    {
                        if (!Listen.ContainsKey(0))
                        {
                            Listen.Add(0, new LinkedList<BuchungslistPosten>(new[] { BPosten }));
                        } else
                        {
                            Listen[0].AddFirst(BPosten);
                        }

                        continue;
                    }

                    if (!Listen.ContainsKey(BPosten.kfID))
                    {
                        Listen.Add(BPosten.kfID, new LinkedList<BuchungslistPosten>(new[] { BPosten }));
                    }   else
                    {
                        // Only the current head of the bucket is compared, so a line merges only
                        // with the most recently placed entry of its kfID.
                        var check_posten = Listen[BPosten.kfID].ElementAtOrDefault(0);
                        if (check_posten.Betrag     == BPosten.Betrag              &&
                            check_posten.Anzahl     == BPosten.Anzahl              && 
                            check_posten.SH         == BPosten.SH                  &&
                            check_posten.Status     == BPosten.Status              &&
                            check_posten.IsReadOnly == BPosten.IsReadOnly          &&
                            check_posten.Bezeichnung == BPosten.Bezeichnung        &&
                            check_posten.IstKorrektur == BPosten.IstKorrektur      && 
                            check_posten.IstKorrekturFest == BPosten.IstKorrekturFest && 
                            check_posten.IstRemove == BPosten.IstRemove               
                           )
                        {
                           BuchungslistPostenGroup group;
                           // If the head is already a group it is extended. Otherwise the head is
                           // wrapped in a new group, which replaces it at the front of the bucket.
                           if (check_posten is BuchungslistPostenGroup first)
                           {
                               group = first; 
                           } else
                           {
                               group = new BuchungslistPostenGroup {liste = this};
                               group.Add(check_posten);
                               Listen[BPosten.kfID].RemoveFirst();
                               Listen[BPosten.kfID].AddFirst(group);
                           }

                           group.Add(BPosten);
                        }   else
                           Listen[BPosten.kfID].AddFirst(BPosten);
                    }
                }

                var collective = new List<BuchungslistPosten>();
                foreach (var list in Listen.Values)
                    collective.AddRange(list);

                // OrderBy is a stable sort, so entries with the same DatumVon keep the order in
                // which the buckets were concatenated.
                return collective.OrderBy(Posten => Posten.DatumVon).ToList();
            }
        }

        public decimal GesamtSumme
        {
            get
            {
                decimal currentSum = 0;
                foreach (var posten in _Liste)
                {
                    // This total ignores IsPreview, IntervallZeitraum, Show and Status, and uses
                    // DatumBis rather than Datum as the date to test.
                    if (posten.DatumBis <= Until)
                        currentSum += posten.Gesamt;
                }

                return currentSum;
            }
        }

        public bool Storno
        {
            get => _Storno;
            set
            {
                _Storno = value;
                Refresh();
            }
        }

        public string    Bezeichnung      { get; set; }
        public int       ID               { get; set; }
        public DateTime? Until
        {
            get
            {
                // With no explicit value set, the cutoff is yesterday's date at midnight, so lines
                // dated today or later are excluded.
                if (_Until == null)
                    return DateTime.Now.Date.AddDays(-1);
                return _Until;
            }

            set
            {
                _Until = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Liste"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("GesamtSumme"));
            }
        }

        /// <summary>
        ///     Gibt einen Buchungsposten zurück, der Addition der Buchungspostens mit selben Eigenschaften oder Subtraktion 
        ///     wenn ein Preis gleich ist
        /// </summary>
        ///<param name="KorrekturBerechnet">Fake Berechnung von Korrekturen.</param>
        /// <param name="Posten">Zu Betrachtener Buchungsposten</param>
        public BuchungslistPosten GetCalculatedPosten(BuchungslistPosten Posten, bool KorrekturBerechnet = false)
        {
            BuchungslistPosten posten = null;
            // With KorrekturBerechnet the lines are walked from the highest LfNr down; otherwise
            // from the lowest up. The walk order decides which line seeds the result.
            var buchungen = KorrekturBerechnet ? GetAllPosten(Posten).OrderByDescending(BPosten => BPosten.LfNr).ToList() : GetAllPosten(Posten).OrderBy(BPosten => BPosten.LfNr).ToList();
            foreach (var BPosten in buchungen)
            {
                if (posten == null)
                {
                    // The first line is copied into a new object, so the lines stored in the list
                    // are never modified.
                    posten = new BuchungslistPosten
                             {
                                 liste         = this,
                                 LfNr          = BPosten.LfNr,
                                 BezugNr       = BPosten.BezugNr,
                                 Status        = BPosten.Status,
                                 SH            = BPosten.SH,
                                 Bezeichnung   = BPosten.Bezeichnung,
                                 Leistungsart  = BPosten.Leistungsart,
                                 IsReadOnly    = BPosten.IsReadOnly,
                                 kfID          = BPosten.kfID,
                                 LeistungsartID = BPosten.LeistungsartID,
                                 IntervallDate = BPosten.IntervallDate,
                                 ID            = BPosten.ID,
                                 Debitor       = BPosten.Debitor,
                                 Datum         = BPosten.Datum,
                                 Betrag        = BPosten.Betrag,
                                 Anzahl        = BPosten.Anzahl,
                                 Buchungsart   = BPosten.Buchungsart
                             };
                } else
                {
                    // Outside correction mode, a running result with count or amount 0 contributes
                    // nothing. It is overwritten by a copy of the current line, which restarts the
                    // accumulation.
                    if (  (!KorrekturBerechnet) &&
                        (  (posten.Anzahl == 0) ||
                         (posten.Betrag == 0))
                        )
                    {
                        posten.Bezeichnung = BPosten.Bezeichnung;
                        posten.LfNr        = BPosten.LfNr;
                        posten.BezugNr     = BPosten.BezugNr;
                        posten.Status      = BPosten.Status;
                        posten.SH          = BPosten.SH;
                        posten.Leistungsart = BPosten.Leistungsart;
                        posten.IsReadOnly = BPosten.IsReadOnly;
                        posten.kfID        = BPosten.kfID;
                        posten.LeistungsartID = BPosten.LeistungsartID;
                        posten.IntervallDate = BPosten.IntervallDate;
                        posten.ID        = BPosten.ID;
                        posten.Debitor   = BPosten.Debitor;
                        posten.Datum     = BPosten.Datum;
                        posten.Betrag    = BPosten.Betrag;
                        posten.Anzahl    = BPosten.Anzahl;
                        posten.Buchungsart = BPosten.Buchungsart;
                        continue;
                    }
 
                    // Once two lines are combined, the result no longer matches a single stored
                    // line, so it is given ID 0 and marked read-only.
                    posten.ID = 0;
                    posten.IsReadOnly = true;
                    // Lines combine only in three cases: equal Betrag adds the counts, opposite
                    // Betrag subtracts them, and equal Anzahl adds the amounts. Any other pair
                    // makes the method return null.
                    if (posten.Betrag == BPosten.Betrag)
                        posten.Anzahl += BPosten.Anzahl;
                    else if (posten.Betrag == -BPosten.Betrag)
                        posten.Anzahl -= BPosten.Anzahl;
                    else if (posten.Anzahl == BPosten.Anzahl)
                        posten.Betrag = posten.Betrag + BPosten.Betrag;
                    else return null;
                    // A negative count flips the sign of both values so Gesamt keeps its sign. For
                    // example, 3 × 10 followed by 5 × -10 gives -2 × 10, which becomes 2 × -10, a
                    // total of -20.
                    if (posten.Anzahl < 0)
                    {
                        posten.Anzahl = -posten.Anzahl;
                        posten.Betrag = -posten.Betrag;
                    }
                }
            }
            // Returns null when no line matches, which includes every call where Posten.kfID is
            // null.
            return posten;
        }

        public bool ContainsPosten(BuchungslistPosten Posten)
        {
            // Matches on kfID and Datum only. A Posten without kfID is never found.
            var containingitem = _Liste.Where(BPosten => Posten.kfID != null          &&
                                                         BPosten.kfID == Posten.kfID  &&
                                                         BPosten.Datum == Posten.Datum);
            return containingitem.Any();
        }

        public void AddPosten(BuchungslistPosten Posten)
        {
            // A line is stored only if it has a positive ID, non-zero Betrag and Anzahl, or
            // IstRemove set. Any other line is dropped silently and no refresh is queued.
            if (Posten.ID > 0 || (Posten.Betrag!=0 && Posten.Anzahl!=0) || Posten.IstRemove)
            {
                Posten.liste = this;
                _Liste.Add(Posten);
                Refresh();
            }
        }

        public void ClearPosten()
        {
            _Liste.Clear();
            Refresh();
        }

        public void AdjustPostenChildren()
        {
           
        }

        public event PropertyChangedEventHandler PropertyChanged;

        void PostenChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a Gesamt change can alter the total, so every other property name is ignored.
            if (e.PropertyName != "Gesamt")
                return;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("GesamtSumme"));
        }

        public IEnumerable<BuchungslistPosten> SelectedBuchungen()
        {
            // Uses the Until cutoff but neither IsPreview nor IntervallZeitraum. The result is
            // materialised, so later list changes do not affect it.
            return _Liste.Where(posten => posten.Datum <= Until && posten.Anzahl > 0 && posten.Choosen == true).ToList();
        }

        public BuchungslistPosten GetPostenByID(int ID)
        {
            var result = _Liste.Where(posten => posten.ID == ID);
            // SingleOrDefault returns null when no line has the ID and throws
            // InvalidOperationException when more than one does.
            return result.SingleOrDefault();
        }

        public void Refresh()
        {
            // The notifications are posted with BeginInvoke at ContextIdle, so they fire later on
            // the UI thread rather than during the call. This requires a running WPF Application.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Liste"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("GesamtSumme"));
            }), System.Windows.Threading.DispatcherPriority.ContextIdle);
        }

        public IEnumerable<BuchungslistPosten> GetAllPosten(BuchungslistPosten Posten)
        {
            // Returns lines equal to Posten in kfID, Buchungsart, Datum, LeistungsartID, Debitor
            // and Bezeichnung, leaving out Frei and Storno lines. The result is empty when
            // Posten.kfID is null.
            var result = _Liste.Where(BPosten => Posten.kfID != null                    && 
                                                 BPosten.Status != Buchungsstatus.Frei  && 
                                                 BPosten.Status != Buchungsstatus.Storno && 
                                                 BPosten.kfID                == Posten.kfID && 
                                                 BPosten.Buchungsart         == Posten.Buchungsart && 
                                                 BPosten.Datum               == Posten.Datum && 
                                                 BPosten.LeistungsartID      == Posten.LeistungsartID && 
                                                 BPosten.Debitor             == Posten.Debitor && 
                                                 BPosten.Bezeichnung         == Posten.Bezeichnung);
            return result.ToList();
        }

        public void RemovePosten(BuchungslistPosten Posten)
        {
            // Removes the first matching occurrence. If the line is absent, the list is unchanged
            // but a refresh is still queued.
            _Liste.Remove(Posten);
            Refresh();
        }
    }
}
