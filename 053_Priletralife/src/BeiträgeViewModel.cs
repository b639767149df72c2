/*
 * Holds the fee entries, the fee structure and the billing settings of a fee page, and computes
 * membership fees from them. Each settable property stores its value and raises Changed for its
 * own name, so bound views update. A run first calls SaveCalcSettings, which copies the selected
 * fee types into CalcBeitragsarten. BeiträgeBerechnen then reads that snapshot together with
 * Abrechnungszeitraum, IgnoreBeitragsmerkmal and IsChecking. It creates, corrects or soft-deletes
 * fee records, saves them in one SaveChanges call, and returns the kind of change made to each
 * record.
 */
using DevExpress.XtraScheduler;
using Raldero.Components.UI;
using Priletra.life.data.EntityClasses;

using System.Linq;

using System.Collections.ObjectModel;
using Priletra.life.data.ValueTypeClasses;
using Microsoft.EntityFrameworkCore;
using Raldero.Types.Enums;

namespace Priletra.life {
    public class BeiträgeViewModel : ViewModelBase {
        private ObservableCollection<MitgliedsbeitragViewModel> _Beiträge = [];
        readonly ObservableCollection<BeitragsartViewModel> _Beitragsstruktur = [];
        private ObservableCollection<MitgliedsbeitragViewModel> _SelectedItems = [];
        private BasePage _ParentPage;
        private TimeInterval _Period;
        private MitgliedsbeitragViewModel? _SelectedEntry;
        /// <summary>
        /// Snapshot of the fee types to compute, filled by SaveCalcSettings; BeiträgeBerechnen
        /// dereferences it, so SaveCalcSettings must run first.
        /// </summary>
        internal Beiträge[] CalcBeitragsarten;
        private ZeitraumType _Abrechnungszeitraum;
        /// <summary>
        /// When set, BeiträgeBerechnen drops the fee-feature condition and matches memberships on
        /// the remaining conditions only.
        /// </summary>
        private bool _IgnoreBeitragsmerkmal;

        public void SetParentPage(BasePage Page) {
            _ParentPage = Page;
        }

        /// <summary>
        /// Raises change notifications for the member, payment mode and debit of every fee entry,
        /// so bound views read those values again.
        /// </summary>
        public void RefreshLazyLoadedFiels() {
            foreach (var mb in this.Beiträge) {
                mb.Changed(nameof(mb.Mitglied));
                mb.Changed(nameof(mb.Zahlweise));
                mb.Changed(nameof(mb.Sollstellung));
            }
        }

        /// <summary>
        /// When true, BeiträgeBerechnen stops after checking that every selected type has an
        /// amount, and returns an empty result without touching the database.
        /// </summary>
        public bool IsChecking { get; set; }

        public ObservableCollection<MitgliedsbeitragViewModel> Beiträge {
            get => _Beiträge;
            set {
                _Beiträge = value;
                Changed(nameof(Beiträge));
            }
        }

        public TimeInterval Period {
            get => _Period;
            set {
                _Period = value;
                Changed(nameof(Period));
            }
        }

        public ObservableCollection<BeitragsartViewModel> Beitragsstruktur => _Beitragsstruktur;

        /// <summary>
        /// Leaves out archived fee types; Beitragsstruktur still lists them.
        /// </summary>
        public System.Collections.Generic.IEnumerable<BeitragsartViewModel> UseableBeitragsstruktur
            => _Beitragsstruktur.Where(x => x.DbEntry.TechDaten.Archiviert == false);

        public MitgliedsbeitragViewModel? SelectedEntry {
            get => _SelectedEntry;
            set {
                _SelectedEntry = value;
                Changed(nameof(SelectedEntry));
            }
        }

        public ObservableCollection<MitgliedsbeitragViewModel> SelectedItems {
            get => _SelectedItems;
            set {
                _SelectedItems = value;
                Changed(nameof(SelectedItems));
            }
        }

        public ZeitraumType Abrechnungszeitraum {
            get => _Abrechnungszeitraum;
            set {
                _Abrechnungszeitraum = value;
                Changed(nameof(Abrechnungszeitraum));
            }
        }

        public bool IgnoreBeitragsmerkmal {
            get => _IgnoreBeitragsmerkmal;
            set {
                _IgnoreBeitragsmerkmal = value;
                this.Changed(nameof(IgnoreBeitragsmerkmal));
            }
        }

        protected override bool ChangeTrackingEnabled => false;

        internal void SaveCalcSettings() {
             // Only types selected at this moment are computed; later selection changes take
             // effect after this runs again.
             CalcBeitragsarten = Beitragsstruktur.Where(x => x.IsSelected).Select(x => x.DbEntry).ToArray();
        }

        /// <summary>
        /// The outcome recorded for each fee record in the dictionary that BeiträgeBerechnen
        /// returns.
        /// </summary>
        internal enum Änderungsarten
        {
            Keine = 0,
            Neu = 1,
            Korrigiert = 2,
            Gelöscht = 3,
        }

        /// <summary>
        /// Computes the fees of the selected fee types for every active membership in the billing
        /// period. Intervall and AnteilIntervall are time units (ZeitraumEinheiten): the type's amount
        /// is per Intervall; a membership is billed per its own Beitragsintervall (else per the
        /// type's), the amount scaled to that interval and prorated per AnteilIntervall of
        /// membership, under the type's conditions (kind, feature, extra fee, age, groups).
        /// Unbilled fees are corrected or deleted; billed ones stay. The check run only validates
        /// the fee types.
        /// </summary>
        internal System.Collections.Generic.Dictionary<Mitgliedsbeiträge, Änderungsarten> BeiträgeBerechnen(data.QlDataContext db)
        {
            // Both bounds of the billing period must be set, since .Value on an empty nullable
            // throws.
            DateTime Von = Abrechnungszeitraum.Von.Value, Bis = Abrechnungszeitraum.Bis.Value;
            var Result = new System.Collections.Generic.Dictionary<Mitgliedsbeiträge, Änderungsarten>();
            // Throws at the first type without an amount, before the IsChecking return, so a check
            // run reports it as well and nothing is saved.
            foreach (var Art in CalcBeitragsarten.Where(y => y.Betrag == null))
                throw new ArgumentException($"Für die Beitragsart \"{Art.Bezeichnung}\" ist kein Betrag erfasst.");
            if (IsChecking) return Result;
            // Counts calendar months inclusively, so a partly covered month counts in full; from
            // the 15th of January to the 2nd of March gives 0*12 + 3 - 1 + 1 = 3.
            static int Monate(DateTime a, DateTime b) => (b.Year - a.Year) * 12 + b.Month - a.Month + 1;
            // months of a time unit; 0 for none or a unit that is no whole number of months
            static int MonateJe(int? Einheit) => (ZeitraumEinheiten?)Einheit switch
            {
                ZeitraumEinheiten.Monate => 1,
                ZeitraumEinheiten.Quartal or ZeitraumEinheiten.Quartale => 3,
                ZeitraumEinheiten.Halbjahr or ZeitraumEinheiten.Halbjahre => 6,
                ZeitraumEinheiten.Jahr or ZeitraumEinheiten.Jahre => 12,
                _ => 0,
            };
            var ArtIDs = CalcBeitragsarten.Select(y => y.ID).ToArray();
            // Memberships whose period overlaps the billing period, where an open bound counts as
            // unlimited; the person is loaded because the age check needs the birth date.
            var Mitgliedschaften = db.Mitgliedschaften.Include(y => y.MitgliedPerson).Where(y => !y.TechDaten.Geloescht && y.IstAktiv && (y.Zeitraum.Von == null || y.Zeitraum.Von <= Bis) && (y.Zeitraum.Bis == null || y.Zeitraum.Bis >= Von)).ToArray();
            // Existing fees of the selected types whose billing slice starts inside the period;
            // entries matched below are removed from this list, and what is left is considered for
            // deletion at the end.
            var Vorhanden = db.Mitgliedsbeiträge.Where(y => !y.TechDaten.Geloescht && ArtIDs.Contains(y.BeitragsartID) && y.Beitragszeitraum.Von >= Von && y.Beitragszeitraum.Von <= Bis).ToList();
            // the condition groups of a type: the groups chosen on the fee structure page and its group field
            int[] Gruppen(Beiträge Art) => (Art.EnhancedProps?.ConditionGroupIds ?? []).Concat(Art.BedingungGruppeID is int g ? [g] : []).ToArray();
            // Group memberships are loaded once for all types, so the membership loop needs no
            // further queries.
            var GruppenIDs = CalcBeitragsarten.SelectMany(Gruppen).Distinct().ToArray();
            var Gruppenmitglieder = db.TeilnehmerfilterReg.Where(y => GruppenIDs.Contains(y.KategorieID)).Select(y => new { y.KategorieID, y.PersonID }).ToArray();
            foreach (var Art in CalcBeitragsarten)
            {
                var ArtGruppen = Gruppen(Art);
                int ArtMonate = MonateJe(Art.Intervall), AnteilMonate = MonateJe(Art.AnteilIntervall);
                foreach (var M in Mitgliedschaften)
                {
                    var Geb = M.MitgliedPerson?.Geburtsdatum;
                    // Age at the start of the period: the year difference, minus one if the
                    // birthday falls later in that year; a difference of 14 with a birthday still
                    // to come gives 13.
                    int? Alter = Geb == null ? null : Von.Year - Geb.Value.Year - (Geb.Value.AddYears(Von.Year - Geb.Value.Year) > Von ? 1 : 0);
                    // A condition left empty matches everyone. Comparing against a missing age
                    // bound gives false, so a type with only a lower age bound has no upper limit.
                    // A person without a birth date is excluded only when some age bound is set.
                    if ((Art.BedingungMitgliedschaftsart.HasValue && Art.BedingungMitgliedschaftsart != M.Mitgliedschaftsart)
                        || (!IgnoreBeitragsmerkmal && !string.IsNullOrEmpty(Art.BedingungMerkmal) && Art.BedingungMerkmal != M.Beitragsmerkmal)
                        || (Art.BedingungZusatzbeitrag.HasValue && Art.BedingungZusatzbeitrag != M.Zusatzbeitrag)
                        || ((Art.BedingungAlterVon.HasValue || Art.BedingungAlterBis.HasValue) && (Alter == null || Alter < Art.BedingungAlterVon || Alter > Art.BedingungAlterBis))
                        || (ArtGruppen.Length > 0 && !Gruppenmitglieder.Any(y => y.PersonID == M.MitgliedPersonID && ArtGruppen.Contains(y.KategorieID))))
                        continue;
                    // a type without a monthly unit is billed once for the period
                    int Intervall = ArtMonate == 0 ? Monate(Von, Bis) : MonateJe(M.Beitragsintervall) is > 0 and var MIntervall ? MIntervall : ArtMonate;
                    // Splits the period into billing slices of Intervall months, each starting at
                    // Von plus a whole number of intervals.
                    for (var Start = Von; Start <= Bis; Start = Start.AddMonths(Intervall))
                    {
                        // The last slice is cut off at Bis; for example, a slice starting on the
                        // 1st of January with Intervall 3 ends on the 31st of March.
                        var Ende = Start.AddMonths(Intervall).AddDays(-1) < Bis ? Start.AddMonths(Intervall).AddDays(-1) : Bis;
                        // AVon and ABis are the part of the slice covered by both the membership
                        // and the validity of the type; if they do not overlap, no fee is due for
                        // that slice.
                        var AVon = new[] { Start, M.Zeitraum?.Von ?? Start, Art.Gültigkeitszeitraum?.Von ?? Start }.Max();
                        var ABis = new[] { Ende, M.Zeitraum?.Bis ?? Ende, Art.Gültigkeitszeitraum?.Bis ?? Ende }.Min();
                        if (AVon > ABis) continue;
                        // Scales the per-unit amount to the slice length; a yearly amount of 120
                        // billed quarterly gives 120 * 3 / 12 = 30.
                        decimal Betrag = Art.Betrag.Value * (ArtMonate == 0 ? 1 : Intervall / (decimal)ArtMonate);
                        if (AnteilMonate > 0)
                            Betrag = Betrag * Math.Ceiling(Monate(AVon, ABis) / (decimal)AnteilMonate) / Math.Ceiling(Monate(Start, Ende) / (decimal)AnteilMonate);
                        if (Art.BedingungZusatzbeitrag == true && M.ZusatzbeitragFaktor.HasValue)
                            Betrag *= (decimal)M.ZusatzbeitragFaktor.Value;
                        // Math.Round on a decimal rounds midpoints to the even cent.
                        Betrag = Math.Round(Betrag, 2);
                        // An existing fee matches on membership, type and slice start; its covered
                        // part and amount may differ.
                        var Alt = Vorhanden.FirstOrDefault(y => y.MitgliedschaftID == M.ID && y.BeitragsartID == Art.ID && y.Beitragszeitraum.Von == Start);
                        if (Alt != null)
                        {
                            Vorhanden.Remove(Alt);
                            // A fee whose status is no longer Berechnet is kept unchanged, and so
                            // is one whose values already match; in both cases it is still taken
                            // out of the deletion list.
                            if (Alt.Status != (int)MitgliedsbeiträgeStatus.Berechnet || (Alt.Betrag == Betrag && Alt.Zeitraum?.Von == AVon && Alt.Zeitraum?.Bis == ABis)) continue;
                            Alt.Betrag = Betrag;
                            Alt.Zeitraum = new ZeitraumType(AVon, ABis);
                            Result[Alt] = Änderungsarten.Korrigiert;
                            continue;
                        }
                        var Neu = new Mitgliedsbeiträge
                        {
                            BeitragsartID = Art.ID,
                            MitgliedschaftID = M.ID,
                            Betrag = Betrag,
                            Beitragszeitraum = new ZeitraumType(Start, Ende),
                            Zeitraum = new ZeitraumType(AVon, ABis),
                            Status = (int)MitgliedsbeiträgeStatus.Berechnet,
                            // A cost bearer takes the debit instead of the member.
                            SollstellungPersonID = M.KostenträgerPersonID ?? (M.KostenträgerFirmaID == null ? M.MitgliedPersonID : null),
                            SollstellungFirmaID = M.KostenträgerFirmaID ?? (M.KostenträgerPersonID == null ? M.MitgliedFirmaID : null),
                            TechDaten = new TechDatenType(),
                        };
                        // Tracked by the context and written by the single SaveChanges call at the
                        // end, together with the corrections and deletions.
                        db.Mitgliedsbeiträge.Add(Neu);
                        Result[Neu] = Änderungsarten.Neu;
                    }
                }
            }
            // Unbilled fees that no longer follow from the rules are deleted.
            foreach (var Alt in Vorhanden.Where(y => y.Status == (int)MitgliedsbeiträgeStatus.Berechnet))
            {
                // Soft delete: the record is flagged, not removed, and later queries filter it out
                // by this flag.
                Alt.TechDaten.Geloescht = true;
                Result[Alt] = Änderungsarten.Gelöscht;
            }
            // Adds, corrections and deletions are written in one call; if it throws, the returned
            // dictionary is never produced.
            db.SaveChanges();
            return Result;
        }
    }
}
