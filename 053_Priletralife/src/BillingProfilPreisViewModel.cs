/*
 * Holds one price rule of a billing profile for a WPF editor and prices time ranges with it. Each
 * rule has a recurring window kind: a fixed date, dates in the year, days in the month, a weekday
 * or a time of day. It also has a charging mode: per time unit, or a fixed price per hit.
 * TryCalcPreis cuts each incoming range against the rule's windows through TryHitZeitraum and
 * collects the covered pieces with a full-or-partial flag. It hands the uncovered pieces back
 * through its ref parameter in place of the input, and appends readable lines to the caller's
 * breakdown list. The parent profile view model holds the list of rules, and SetParent links a
 * rule to it and refreshes the move commands.
 */
using seltania.controlsWPF;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components.UI;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace Priletra.life
{
    /// <summary>
    /// Every backed property raises Changed with its own name after each set, while Datum, Zeitraum
    /// and RelativerZeitraum are auto properties and raise nothing.
    /// </summary>
    public class BillingProfilPreisViewModel : ViewModelBase
    {
        /// <summary>
        /// Null until SetParent runs; both command conditions and the PreisArt setter check for it.
        /// </summary>
        private BillingProfilViewModel Parent;

        /// <summary>
        /// Chains to the parameterless constructor first, so the commands exist before SetParent
        /// refreshes them.
        /// </summary>
        public BillingProfilPreisViewModel(BillingProfilViewModel Parent) : this()
        {
            this.SetParent(Parent);
        }

        /// <summary>
        /// Used alone, it leaves Parent null, so both move commands stay disabled until SetParent
        /// is called.
        /// </summary>
        public BillingProfilPreisViewModel()
        {
            // Moving up is allowed only for a linked item that is neither first nor last in
            // Preise; the casts to object make these reference comparisons, so with four items
            // only the second and third can move up.
            this.MoveUpCommand = new ConditionCommand(p => this.Parent.MoveUp(this)).AddCondition(new BooleanCondition<BillingProfilPreisViewModel>(this, (x, p) => x.Parent != null && x.Parent.Preise.LastOrDefault() != (object)this && x.Parent.Preise.FirstOrDefault() != (object)this) { ForceCheck = true });
            // Moving down is allowed only when the item is neither last nor second to last, so
            // with four items only the first and second can; the Count < 2 test keeps the index
            // Count - 2 from going negative.
            this.MoveDownCommand = new ConditionCommand(p => this.Parent.MoveDown(this)).AddCondition(new BooleanCondition<BillingProfilPreisViewModel>(this, (x, p) => x.Parent != null && x.Parent.Preise.LastOrDefault() != (object)this && (x.Parent.Preise.Count < 2  || x.Parent.Preise[x.Parent.Preise.Count - 2] != (object)this)) { ForceCheck = true });
        }
        public void SetParent(BillingProfilViewModel Parent)
        {
            this.Parent = Parent;
            // The command conditions read Parent, so CanExecute is re-raised once the link
            // changes.
            this.PositionChanged();
        }

        /// <summary>
        /// Selects the pricing branch at the end of TryCalcPreis: a count of time units, or fixed
        /// prices per full or partial hit.
        /// </summary>
        public enum Berechnungsart
        {
            [Description("Zeitliche Berechnung")]
            Zeitlicheberechnung,
            [Description("Festpreis")]
            Festpreis
        }

        /// <summary>
        /// Read only by the Datum window kind, where its date part fixes the single day of the
        /// window; defaults to today.
        /// </summary>
        public DateTime Datum { get; set; } = DateTime.Now.Date;


        /// <summary>
        /// Only month, day, hour and minute matter, since TryCalcPreis moves both ends into 2016, a
        /// leap year, so a 29 February end stays valid; both ends must be set because TryCalcPreis
        /// reads them through Value.
        /// </summary>
        public ZeitraumType Zeitraum { get; set; } = new ZeitraumType(new DateTime(2016, 1, 1), new DateTime(2016, 12, 31));

        /// <summary>
        /// Selects the window kind in TryCalcPreis; a null PreisArt makes the rule take every range
        /// it receives.
        /// </summary>
        public enum Zeitlichepreisart
        {
            [Description("Preis für ein bestimmtes Datum")]
            Datum,
            [Description("Preis für bestimmte Tage im Jahr")]
            Monat,
            [Description("Preis für bestimmte Tage im Monat")]
            Tag,
            [Description("Preis für bestimmte Wochentage")]
            Wochentag,
            [Description("Preis für bestimmte Tageszeit")]
            Tageszeit
        }

        private WochentagEnum _Wochentag;
        /// <summary>
        /// Read only by the Wochentag window kind, where it is compared with the renumbered weekday
        /// of each day.
        /// </summary>
        public WochentagEnum Wochentag
        {
            get
            {
                return this._Wochentag;
            }
            set
            {
                this._Wochentag = value;
                this.Changed("Wochentag");
            }
        }

        private Zeitlichepreisart? _PreisArt;
        public Zeitlichepreisart? PreisArt
        {
            get
            {
                return this._PreisArt;
            }
            set
            {
                this._PreisArt = value;
                // When linked, the parent is given this rule through CheckLast before the change
                // is announced.
                this.Parent?.CheckLast(this);
                this.Changed("PreisArt");
            }
        }

        /// <summary>
        /// Both commands are left out of XML serialization; the constructor creates them for every
        /// instance.
        /// </summary>
        [XmlIgnore]
        public System.Windows.Input.ICommand MoveUpCommand { get; }

        [XmlIgnore]
        public System.Windows.Input.ICommand MoveDownCommand { get; }
        /// <summary>
        /// The casts hold because the constructor builds both commands as ConditionCommand; calling
        /// this makes the move buttons re-evaluate after the item's place in the parent list
        /// changes.
        /// </summary>
        public void PositionChanged()
        {
            ((ConditionCommand)(object)this.MoveUpCommand).CanExecuteHasChanged();
            ((ConditionCommand)(object)this.MoveDownCommand).CanExecuteHasChanged();
        }

        private BillingProfilPreisViewModel.Berechnungsart _BerechnungArt;
        public BillingProfilPreisViewModel.Berechnungsart BerechnungArt
        {
            get
            {
                return this._BerechnungArt;
            }
            set
            {
                this._BerechnungArt = value;
                this.Changed("BerechnungArt");
            }
        }

        /// <summary>
        /// Price per unit in time mode; the unit length comes from RelativerZeitraum.
        /// </summary>
        private decimal _PreisZeit;
        public decimal PreisZeit
        {
            get
            {
                return this._PreisZeit;
            }
            set
            {
                this._PreisZeit = value;
                this.Changed("PreisZeit");
            }
        }

        /// <summary>
        /// Price per full hit in fixed-price mode.
        /// </summary>
        private decimal _PreisVoll;
        public decimal PreisVoll
        {
            get
            {
                return this._PreisVoll;
            }
            set
            {
                this._PreisVoll = value;
                this.Changed("PreisVoll");
            }
        }

        /// <summary>
        /// Length of one billing unit in time mode; TryCalcPreis reads it in minutes, and HasData
        /// treats a null Wert as 0.
        /// </summary>
        public RelativerZeitraumType RelativerZeitraum { get; set; } = new RelativerZeitraumType();

        /// <summary>
        /// Price per partial hit in fixed-price mode.
        /// </summary>
        private decimal _PreisPart;
        public decimal PreisPart
        {
            get
            {
                return this._PreisPart;
            }
            set
            {
                this._PreisPart = value;
                this.Changed("PreisPart");
            }
        }

        /// <summary>
        /// Label for the time-mode line in the breakdown; EinheitVoll and EinheitPart label the
        /// full-hit and partial-hit lines in fixed-price mode.
        /// </summary>
        private string _Einheit;
        public string Einheit
        {
            get
            {
                return this._Einheit;
            }
            set
            {
                this._Einheit = value;
                this.Changed("Einheit");
            }
        }

        private string _EinheitVoll;
        public string EinheitVoll
        {
            get
            {
                return this._EinheitVoll;
            }
            set
            {
                this._EinheitVoll = value;
                this.Changed("EinheitVoll");
            }
        }

        private string _EinheitPart;
        public string EinheitPart
        {
            get
            {
                return this._EinheitPart;
            }
            set
            {
                this._EinheitPart = value;
                this.Changed("EinheitPart");
            }
        }

        /// <summary>
        /// True only when the active mode has a positive amount; values of the inactive mode are
        /// ignored, so a time rule with only PreisVoll set returns false.
        /// </summary>
        public bool HasData()
        {
            if (this.BerechnungArt == Berechnungsart.Zeitlicheberechnung && (this.PreisZeit > 0 || (this.RelativerZeitraum.Wert ?? 0) > 0))
                return true;
            
            if (this.BerechnungArt == Berechnungsart.Festpreis && (this.PreisVoll > 0 || this.PreisPart > 0))
                return true;

            return false;
        }
        /// <summary>
        /// Cuts range z1 against one window z2. The part before z2 goes to MissedZeiträume, and the
        /// part inside z2 goes to HitZeiträume, flagged true only for a full hit. The part after z2
        /// is returned, and null means nothing is left. Example: z1 08:00–12:00 and z2 09:00–10:00
        /// record a miss 08:00–09:00 and a full hit 09:00–10:00, and return 10:00–12:00.
        /// </summary>
        private ZeitraumType TryHitZeitraum(ZeitraumType z1, ZeitraumType z2, List<Tuple<ZeitraumType, bool>> HitZeiträume, List<ZeitraumType> MissedZeiträume)
        {
            // Touching ends count as outside, and nothing is recorded then, so the caller has to
            // keep the returned range itself.
            if (z1.Von >= z2.Bis || z1.Bis <= z2.Von)// Ist z1 vollständig außerhalb von z2? Dann kann es zurückgegeben werden
                return z1;
            if (z1.Von < z2.Von) //Ist z1 teilweise vor z2?
            {
                if (MissedZeiträume.Any() && MissedZeiträume.Last().Bis == z1.Von) // Schließt der letzte Missed-Zeitraum direkt an? Dann wird er verlängert, ansonsten wird ein neuer Zeitraum angelegt
                    MissedZeiträume.Last().Bis = z2.Von;
                else
                    MissedZeiträume.Add(new ZeitraumType(z1.Von, z2.Von));
                if (z1.Bis > z2.Bis)// Endet z1 hinter z2?
                {
                    HitZeiträume.Add(new Tuple<ZeitraumType, bool>(z2, true));// Dann ist z2 ein Treffer, es kann aber ein Rest übrig bleiben
                    return new ZeitraumType(z2.Bis, z1.Bis);//Dabei wird der Rest zurückgegeben
                }
                else
                {
                    HitZeiträume.Add(new Tuple<ZeitraumType, bool>(new ZeitraumType(z2.Von, z1.Bis), false));// Andernfalls ist es nur ein Teiltreffer
                }
            }
            else // dann muss z1 zumindest hinter z2 anfangen
            {
                if (z1.Bis > z2.Bis) //Ist z1 teilweise hinter z2?
                {
                    HitZeiträume.Add(new Tuple<ZeitraumType, bool>(new ZeitraumType(z1.Von, z2.Bis), z1.Von == z2.Von)); //Dann ist der Bereich bis zum Ende von z2 ein Treffer, vollständig nur bei gleichem Beginn
                    return new ZeitraumType(z2.Bis, z1.Bis);// und der Rest des Zeitraums bleibt übrig
                }
                else
                {
                    HitZeiträume.Add(new Tuple<ZeitraumType, bool>(z1, (z1.Von == z2.Von && z1.Bis == z2.Bis))); //Dann liegt z1 vollständig in z2
                }
            }
            // Reached only when z1 ends inside z2 or exactly at its end, so no remainder exists.
            return null;
        }

        /// <summary>
        /// Clamps the day to the month's length, e.g. TagImMonat(2023, 2, 31) gives 28 February
        /// 2023; the month must be 1 to 12.
        /// </summary>
        private static DateTime TagImMonat(int Jahr, int Monat, int Tag)
        {
            return new DateTime(Jahr, Monat, Math.Min(Tag, DateTime.DaysInMonth(Jahr, Monat)));
        }

        /// <summary>
        /// One line of the price breakdown: a quantity, its unit label and the unit price.
        /// </summary>
        internal class CalcType
        {
            public decimal Anzahl;
            public string Einheit;
            public decimal Preis;

            /// <summary>
            /// The price uses the c format specifier, so its currency symbol and separators follow
            /// the current culture.
            /// </summary>
            public override string ToString()
            {
                return $"{Anzahl} {Einheit} à {Preis:c}";
            }

            public CalcType(decimal Anzahl, string Einheit, decimal Preis)
            {
                this.Anzahl = Anzahl;
                this.Einheit = Einheit;
                this.Preis = Preis;
            }
        }
        /// <summary>
        /// Matches the ranges in zeiträume against this rule's windows, replaces zeiträume with the
        /// unmatched pieces and returns the price of the matched ones, adding breakdown lines to
        /// PreisBerechnung; a rule without hits returns 0 and adds nothing.
        /// </summary>
        internal decimal TryCalcPreis(ref IEnumerable<ZeitraumType> zeiträume, List<CalcType> PreisBerechnung)
        {
            // Every matched piece with its full-hit flag; the pricing switch below reads only this
            // list.
            List<Tuple<ZeitraumType, bool>> GezähltePreisZeiträume = new List<Tuple<ZeitraumType, bool>>();
            // Seconds are dropped and both ends moved into 2016, so only month, day, hour and
            // minute of Zeitraum are used below.
            var ZeitraumSuche = new ZeitraumType(new DateTime(2016, Zeitraum.Von.Value.Month, Zeitraum.Von.Value.Day, Zeitraum.Von.Value.Hour, Zeitraum.Von.Value.Minute, 0), new DateTime(2016, Zeitraum.Bis.Value.Month, Zeitraum.Bis.Value.Day, Zeitraum.Bis.Value.Hour, Zeitraum.Bis.Value.Minute, 0));

            if (this.PreisArt != null)
                switch (this.PreisArt)
                {
                    // A single window on the day of Datum, from the time of Zeitraum.Von to the
                    // time of Zeitraum.Bis. Example: Datum 5 March with times 08:00 and 18:00 and
                    // a range 4 March 20:00 to 5 March 10:00 give a miss up to 08:00 and a partial
                    // hit 08:00–10:00.
                    case BillingProfilPreisViewModel.Zeitlichepreisart.Datum:
                        {
                            var von = Datum.Date.Add(ZeitraumSuche.Von?.TimeOfDay ?? new TimeSpan(0, 0, 0));
                            var bis = Datum.Date.Add(ZeitraumSuche.Bis?.TimeOfDay ?? new TimeSpan(24, 0, 0));
                            var NichtTreffer = new List<ZeitraumType>();
                            // Each range is tried once; a returned remainder, the part after the
                            // window or the whole range when disjoint, joins the unmatched list
                            // after any miss recorded in the same call.
                            foreach (var Zustand1 in zeiträume)
                            {
                                var ZustItem = Zustand1;
                                var res = this.TryHitZeitraum(ZustItem, new ZeitraumType(von, bis), GezähltePreisZeiträume, NichtTreffer);
                                if (res != null)
                                    NichtTreffer.Add(res);
                            }
                            zeiträume = NichtTreffer;
                        }
                        break;
                    // A window recurring each year between the day and month of Zeitraum.Von and
                    // Zeitraum.Bis. It is cut into daily slices from the start time to the end
                    // time, or into 24-hour slices when both times are equal.
                    case BillingProfilPreisViewModel.Zeitlichepreisart.Monat:
                        var ZeitraumTerminSuche1 = ZeitraumSuche.Von?.TimeOfDay ?? new TimeSpan(0, 0, 0);
                        var ZeitraumTerminSuche2 = ZeitraumSuche.Bis?.TimeOfDay ?? new TimeSpan(0, 0, 0);
                        bool ZeitraumTerminSuche1ist2 = ZeitraumTerminSuche1 == ZeitraumTerminSuche2;
                        // An end date earlier in the year than the start date wraps over New Year,
                        // and is handled as two pieces per year: 1 January to the end date, then
                        // the start date to 31 December.
                        bool ZeitraumBisJanuarTerminSuche = ZeitraumSuche.Bis.Value.Date < ZeitraumSuche.Von.Value.Date;
                        // Equal start and end dates make the window last a whole year from that
                        // date.
                        bool ZeitraumBisJahreswechselSuche = ZeitraumSuche.Bis.Value.Date == ZeitraumSuche.Von.Value.Date;
                        var NichtTreffer2 = new List<ZeitraumType>();
                        foreach (var Zustand1 in zeiträume)
                        {
                            var ZustItem = Zustand1;
                            // Walks every calendar year the range touches; a null ZustItem means
                            // the range is used up and ends the walk.
                            var Start2 = ZustItem.Von.Value.Year;
                            while (ZustItem != null && Start2 <= ZustItem.Bis.Value.Year)
                            {
                                DateTime vonDatum, bisDatum;

                                if (ZeitraumBisJanuarTerminSuche)
                                {
                                    vonDatum = new DateTime(Start2, 1, 1).Add(ZeitraumTerminSuche1);
                                    bisDatum = new DateTime(Start2, ZeitraumSuche.Bis.Value.Month, ZeitraumSuche.Bis.Value.Day).Add(ZeitraumTerminSuche2);
                                }
                                else
                                {
                                    // For example, Zeitraum 1 June 08:00 to 3 June 17:00 gives 1
                                    // June 08:00 to 3 June 17:00 in each year, so the slices below
                                    // are 08:00–17:00 on 1, 2 and 3 June.
                                    vonDatum = new DateTime(Start2, ZeitraumSuche.Von.Value.Month, ZeitraumSuche.Von.Value.Day).Add(ZeitraumTerminSuche1);
                                    if (ZeitraumBisJahreswechselSuche)
                                    {
                                        // With equal times the window ends exactly one year on;
                                        // otherwise its last slice falls on the day before the
                                        // same date of the next year.
                                        if (ZeitraumTerminSuche1ist2)
                                        {
                                            bisDatum = vonDatum.Date.AddYears(1).Add(ZeitraumTerminSuche2);
                                        }
                                        else
                                        {
                                            bisDatum = vonDatum.Date.AddYears(1).AddDays(-1).Add(ZeitraumTerminSuche2);
                                        }
                                    }
                                    else
                                    {
                                        bisDatum = new DateTime(Start2, ZeitraumSuche.Bis.Value.Month, ZeitraumSuche.Bis.Value.Day).Add(ZeitraumTerminSuche2);
                                    }
                                }


                                // The start moves up to the range only when the window begins two
                                // or more days before it, so the day before the range is still
                                // tried and a 24-hour slice from that day can reach into the
                                // range; the end is cut to the range's last day.
                                if (vonDatum.AddDays(1).Date < ZustItem.Von.Value.Date)
                                    vonDatum = ZustItem.Von.Value.Date.Add(ZeitraumTerminSuche1);
                                if (bisDatum.Date > ZustItem.Bis.Value.Date)
                                    bisDatum = ZustItem.Bis.Value.Date.Add(ZeitraumTerminSuche2);

                                // One slice per day; TryHitZeitraum records the miss before each
                                // slice and hands on whatever lies after it.
                                while (ZustItem != null && vonDatum < bisDatum)
                                {
                                    ZeitraumType tr;
                                    if (!ZeitraumTerminSuche1ist2)
                                        tr = new ZeitraumType(vonDatum, vonDatum.Date.Add(ZeitraumTerminSuche2));
                                    else
                                        tr = new ZeitraumType(vonDatum, vonDatum.AddDays(1));
                                    ZustItem = this.TryHitZeitraum(ZustItem, tr, GezähltePreisZeiträume, NichtTreffer2);
                                    vonDatum = vonDatum.AddDays(1);
                                }
                                // Second piece of a wrapping window, from the start date to 31
                                // December of the same year, clamped and sliced the same way.
                                if (ZeitraumBisJanuarTerminSuche && ZustItem != null)
                                {
                                    vonDatum = new DateTime(Start2, ZeitraumSuche.Von.Value.Month, ZeitraumSuche.Von.Value.Day).Add(ZeitraumTerminSuche1);
                                    bisDatum = new DateTime(Start2, 12, 31).Add(ZeitraumTerminSuche2);

                                    if (vonDatum.AddDays(1).Date < ZustItem.Von.Value.Date)
                                        vonDatum = ZustItem.Von.Value.Date.Add(ZeitraumTerminSuche1);
                                    if (bisDatum.Date > ZustItem.Bis.Value.Date)
                                        bisDatum = ZustItem.Bis.Value.Date.Add(ZeitraumTerminSuche2);

                                    while (ZustItem != null && vonDatum < bisDatum)
                                    {
                                        ZeitraumType tr;
                                        if (!ZeitraumTerminSuche1ist2)
                                            tr = new ZeitraumType(vonDatum, vonDatum.Date.Add(ZeitraumTerminSuche2));
                                        else
                                            tr = new ZeitraumType(vonDatum, vonDatum.AddDays(1));
                                        ZustItem = this.TryHitZeitraum(ZustItem, tr, GezähltePreisZeiträume, NichtTreffer2);
                                        vonDatum = vonDatum.AddDays(1);
                                    }
                                }
                                Start2++;
                            }
                            // Whatever is left after the last year stays unmatched.
                            if (ZustItem != null)
                                NichtTreffer2.Add(ZustItem);
                        }
                        // The input is replaced by the unmatched pieces only, in the order they
                        // were found.
                        zeiträume = NichtTreffer2;
                        break;
                    // The Monat scheme one level down: the window recurs every month between the
                    // day numbers of Zeitraum.Von and Zeitraum.Bis, and TagImMonat moves days a
                    // short month lacks to its last day.
                    case BillingProfilPreisViewModel.Zeitlichepreisart.Tag:
                        var ZeitraumTerminSuche3 = ZeitraumSuche.Von?.TimeOfDay ?? new TimeSpan(0, 0, 0);
                        var ZeitraumTerminSuche4 = ZeitraumSuche.Bis?.TimeOfDay ?? new TimeSpan(0, 0, 0);
                        bool ZeitraumTerminSuche1ist2bla = ZeitraumTerminSuche3 == ZeitraumTerminSuche4;
                        // An end date before the start date splits each month into two pieces. For
                        // example, a Zeitraum from the 25th to the 5th of the same month gives in
                        // April one piece from 1 to 5 April and one from 25 April to the month's
                        // end.
                        bool ZeitraumBisMonatTerminSuche = ZeitraumSuche.Bis.Value.Date < ZeitraumSuche.Von.Value.Date;
                        bool ZeitraumBisMonatswechselSuche = ZeitraumSuche.Bis.Value.Date == ZeitraumSuche.Von.Value.Date;
                        var NichtTreffer3 = new List<ZeitraumType>();
                        // das muss mindestens für jeden Tag im Jahr geprüft werden



                        foreach (var Zustand1 in zeiträume)
                        {
                            var ZustItem = Zustand1;
                            var Start2 = ZustItem.Von.Value.Year;
                            var Start3 = ZustItem.Von.Value.Month;
                            // Walks every month from the range's first month through its last,
                            // across years; a used-up range ends the walk.
                            while (ZustItem != null && (Start2 < ZustItem.Bis.Value.Year || (Start2 == ZustItem.Bis.Value.Year && Start3 <= ZustItem.Bis.Value.Month)))
                            {
                                DateTime vonDatum, bisDatum;

                                if (ZeitraumBisMonatTerminSuche)
                                {
                                    // A start or end day that does not exist in the current month,
                                    // such as 31 in April, is moved to the month's last day.
                                    vonDatum = new DateTime(Start2, Start3, 1).Add(ZeitraumTerminSuche3);
                                    bisDatum = TagImMonat(Start2, Start3, ZeitraumSuche.Bis.Value.Day).Add(ZeitraumTerminSuche4);
                                }
                                else
                                {
                                    vonDatum = TagImMonat(Start2, Start3, ZeitraumSuche.Von.Value.Day).Add(ZeitraumTerminSuche3);
                                    // With equal start and end dates the end is set a year after
                                    // the start day, then clamped to the range end below.
                                    if (ZeitraumBisMonatswechselSuche)
                                    {
                                        if (ZeitraumTerminSuche1ist2bla)
                                        {
                                            bisDatum = vonDatum.Date.AddYears(1).Add(ZeitraumTerminSuche4);
                                        }
                                        else
                                        {
                                            bisDatum = vonDatum.Date.AddYears(1).AddDays(-1).Add(ZeitraumTerminSuche4);
                                        }
                                    }
                                    else
                                    {
                                        bisDatum = TagImMonat(Start2, Start3, ZeitraumSuche.Bis.Value.Day).Add(ZeitraumTerminSuche4);
                                    }
                                }


                                // Same clamping as in the Monat case: the start moves only when
                                // two or more days early, and the end is cut to the range's last
                                // day.
                                if (vonDatum.AddDays(1).Date < ZustItem.Von.Value.Date)
                                    vonDatum = ZustItem.Von.Value.Date.Add(ZeitraumTerminSuche3);
                                if (bisDatum.Date > ZustItem.Bis.Value.Date)
                                    bisDatum = ZustItem.Bis.Value.Date.Add(ZeitraumTerminSuche4);

                                while (ZustItem != null && vonDatum < bisDatum)
                                {
                                    ZeitraumType tr;
                                    if (!ZeitraumTerminSuche1ist2bla)
                                        tr = new ZeitraumType(vonDatum, vonDatum.Date.Add(ZeitraumTerminSuche4));
                                    else
                                        tr = new ZeitraumType(vonDatum, vonDatum.AddDays(1));
                                    ZustItem = this.TryHitZeitraum(ZustItem, tr, GezähltePreisZeiträume, NichtTreffer3);
                                    vonDatum = vonDatum.AddDays(1);
                                }
                                if (ZeitraumBisMonatTerminSuche && ZustItem != null)
                                {
                                    vonDatum = TagImMonat(Start2, Start3, ZeitraumSuche.Von.Value.Day).Add(ZeitraumTerminSuche3);
                                    // Last day of the current month: the first of the next month
                                    // minus one day.
                                    bisDatum = new DateTime(Start2, Start3, 1).AddMonths(1).AddDays(-1).Add(ZeitraumTerminSuche4);

                                    if (vonDatum.AddDays(1).Date < ZustItem.Von.Value.Date)
                                        vonDatum = ZustItem.Von.Value.Date.Add(ZeitraumTerminSuche3);
                                    if (bisDatum.Date > ZustItem.Bis.Value.Date)
                                        bisDatum = ZustItem.Bis.Value.Date.Add(ZeitraumTerminSuche4);

                                    while (ZustItem != null && vonDatum < bisDatum)
                                    {
                                        ZeitraumType tr;
                                        if (!ZeitraumTerminSuche1ist2bla)
                                            tr = new ZeitraumType(vonDatum, vonDatum.Date.Add(ZeitraumTerminSuche4));
                                        else
                                            tr = new ZeitraumType(vonDatum, vonDatum.AddDays(1));
                                        ZustItem = this.TryHitZeitraum(ZustItem, tr, GezähltePreisZeiträume, NichtTreffer3);
                                        vonDatum = vonDatum.AddDays(1);
                                    }
                                }
                                // Advances the month, rolling December over into January of the
                                // next year.
                                if (Start3 < 12)
                                    Start3++;
                                else
                                {
                                    Start2++;
                                    Start3 = 1;
                                }
                            }
                            if (ZustItem != null)
                                NichtTreffer3.Add(ZustItem);
                        }
                        zeiträume = NichtTreffer3;
                        break;
                    // Both kinds work day by day over each range; Tageszeit applies the time
                    // window on every day, Wochentag only on days matching Wochentag.
                    case Zeitlichepreisart.Wochentag:
                    case Zeitlichepreisart.Tageszeit:
                        var ZeitraumTerminSuche5 = ZeitraumSuche.Von?.TimeOfDay ?? new TimeSpan(0, 0, 0);
                        var ZeitraumTerminSuche6 = ZeitraumSuche.Bis?.TimeOfDay ?? new TimeSpan(0, 0, 0);
                        // Equal times mean a 24-hour slice starting at the start time.
                        var ZeitraumTagIst = ZeitraumTerminSuche5 == ZeitraumTerminSuche6;
                        var NichtTreffer4 = new List<ZeitraumType>();
                        // das muss mindestens für jeden Tag im Jahr geprüft werden
                        foreach (var Zustand1 in zeiträume)
                        {
                            var ZustItem = Zustand1;

                            {
                                var Start3 = ZustItem.Von.Value;
                                while (ZustItem != null && Start3 < ZustItem.Bis.Value)
                                {
                                    // End of the current day, or the range end when that comes
                                    // first.
                                    var Zeitbis = Start3.Date.AddDays(1);
                                    if (Zeitbis > ZustItem.Bis.Value)
                                        Zeitbis = ZustItem.Bis.Value;

                                    // (DayOfWeek + 6) % 7 renumbers Sunday 0 to Saturday 6 into
                                    // Monday 0 to Sunday 6, e.g. Wednesday 3 becomes 2, before
                                    // comparing with the numeric value of Wochentag.
                                    if (this.PreisArt == Zeitlichepreisart.Tageszeit || ((int)Start3.DayOfWeek + 6) % 7 == (int)this.Wochentag)
                                    {

                                        var von = Start3.Date.Add(ZeitraumTerminSuche5);
                                        var bis = ZeitraumTagIst ? von.AddDays(1) : von.Date.Add(ZeitraumTerminSuche6);
                                        // A slice ending before the remaining range, such as
                                        // 08:00–12:00 while the range starts at 20:00, returns
                                        // ZustItem unchanged and records nothing for that day; the
                                        // gap is recorded as a miss at the next slice it reaches.
                                        ZustItem = this.TryHitZeitraum(ZustItem, new ZeitraumType(von, bis), GezähltePreisZeiträume, NichtTreffer4);
                                    }
                                    else if (ZustItem.Von.Value < Zeitbis)
                                    {
                                        // On a non-matching weekday the rest of the day is unmatched and
                                        // is merged into the previous unmatched piece when the two
                                        // are contiguous.
                                        if (NichtTreffer4.Any() && NichtTreffer4.Last().Bis == ZustItem.Von)
                                            NichtTreffer4.Last().Bis = Zeitbis;
                                        else
                                            NichtTreffer4.Add(new ZeitraumType(ZustItem.Von.Value, Zeitbis));
                                        ZustItem = new ZeitraumType(Zeitbis, ZustItem.Bis.Value);
                                    }

                                    Start3 = Zeitbis;
                                }
                            }
                            // After the walk, a non-empty leftover is merged into the last
                            // unmatched piece when they overlap or touch, and appended otherwise.
                            if (ZustItem != null && ZustItem.Von < ZustItem.Bis)
                            {
                                if (NichtTreffer4.Any() && NichtTreffer4.Last().Bis >= ZustItem.Von)
                                    NichtTreffer4.Last().Bis = ZustItem.Bis;
                                else if (!NichtTreffer4.Any() || NichtTreffer4.Last().Bis < ZustItem.Von)
                                    NichtTreffer4.Add(ZustItem);
                            }
                        }
                        zeiträume = NichtTreffer4;
                        break;
                }
            else
            {
                // Without a window kind every range counts as a partial hit with milliseconds
                // removed, and zeiträume becomes empty.
                GezähltePreisZeiträume.AddRange(zeiträume.Select(ZustItem => new Tuple<ZeitraumType, bool>(new ZeitraumType(ZustItem.Von.Value.AddMilliseconds(-ZustItem.Von.Value.Millisecond), ZustItem.Bis.Value.AddMilliseconds(-ZustItem.Bis.Value.Millisecond)), false)));

                zeiträume = new ZeitraumType[0];
            }

            if (GezähltePreisZeiträume.Any())
            {
                switch (this.BerechnungArt)
                {
                    case Berechnungsart.Zeitlicheberechnung:
                        // Unit length in seconds, e.g. a 15-minute RelativerZeitraum gives 900.
                        double Einheit = this.RelativerZeitraum.GetWertInEinheit(RelativerZeitraumType.ZeitraumEinheiten.Minuten) * 60;
                        // Hit seconds divided by unit seconds, so hits 09:00–10:00 and 14:00–14:30
                        // with 900-second units count 4 + 2 = 6 units; partial units stay
                        // fractional.
                        decimal Anzahl = GezähltePreisZeiträume.Sum(x => (decimal)((x.Item1.Bis.Value - x.Item1.Von.Value).TotalSeconds / Einheit));
                        if (Anzahl > 0)
                            PreisBerechnung.Add(new BillingProfilPreisViewModel.CalcType(Anzahl, this.Einheit, PreisZeit));
                        // Returned even when no line was added, which then yields 0.
                        return this.PreisZeit * Anzahl;
                    case Berechnungsart.Festpreis:
                        // Counts hits, not durations: each full hit costs PreisVoll and each
                        // partial hit PreisPart, so 3 full and 1 partial hit at 50 and 20 return
                        // 170.
                        var HeleinheitenR = GezähltePreisZeiträume.Where(x => x.Item2).Count();
                        var HeleinheitenNR = GezähltePreisZeiträume.Where(x => !x.Item2).Count();
                        if (HeleinheitenR > 0)
                            PreisBerechnung.Add(new BillingProfilPreisViewModel.CalcType(HeleinheitenR, this.EinheitVoll, PreisVoll));
                        if (HeleinheitenNR > 0)
                            PreisBerechnung.Add(new BillingProfilPreisViewModel.CalcType(HeleinheitenNR, this.EinheitPart, PreisPart));
                        return HeleinheitenR * this.PreisVoll + HeleinheitenNR * this.PreisPart;
                }
            }
            // No piece matched this rule, so nothing is charged and PreisBerechnung is unchanged.
            return 0;
        }

        protected override bool ChangeTrackingEnabled {
            get {
                return false;
            }
        }
    }
}
