/*
 * Builds a membership statistic over time. A list of LoadMitglied rows is split into consecutive
 * Zeitabschnitt buckets, and each bucket counts the memberships whose Zeitraum overlaps it, in
 * total and per Geschlecht. CalcIntervals derives the buckets from Von, Bis, Mode and CalcMode,
 * aligning period starts to the club year taken from the first Vereinsdaten entry of
 * MainModule.ActMandant. Setting Mitgliedschaften, Mode, CalcMode, Von or Bis stores the value and
 * starts the delayed _UpdateLater process instead of recomputing inline. Buckets and rows hold a
 * ViewModel back-reference and read the parent's current list and Mode on every access.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Raldero.Components.Threading;
using System.Collections.ObjectModel;
using Priletra.life.data.EntityClasses;
using Raldero.Types.Enums;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life
{
    public class MitgliedschaftStatistikViewModel : Raldero.Components.UI.ViewModelBase
    {
        List<LoadMitglied> _Mitgliedschaften;
        /// <summary>
        /// The setter stamps each row's ViewModel back-reference before storing the list, because
        /// ResolvedAlter reads SelectedAlterGruppe through it. A null list throws in the foreach
        /// before anything is stored. The getter is private, so outside code can only replace the
        /// whole list.
        /// </summary>
        public List<LoadMitglied> Mitgliedschaften
        {
            private get => _Mitgliedschaften;
            set
            {
                foreach (var m in value)
                    m.ViewModel = this;
                _Mitgliedschaften = value;
                // Unlike the other setters, no change notification is raised here, and Start gets
                // an explicit argument of 0 where Update passes none.
                _UpdateLater.Start(0);
            }
        }

        Zeitabschnitt _SelectedAlterGruppe;
        /// <summary>
        /// Reference bucket for ResolvedAlter. Setting it only raises a change notification and
        /// does not start an update.
        /// </summary>
        public Zeitabschnitt SelectedAlterGruppe { get => _SelectedAlterGruppe; set
            {
                _SelectedAlterGruppe = value;
                Changed(nameof(SelectedAlterGruppe));
            }
        }

        /// <summary>
        /// CalcIntervals clears and refills this collection in place, so bound views see one Clear
        /// followed by one Add per bucket.
        /// </summary>
        public ObservableCollection<Zeitabschnitt> Zeitabschnitte { get; set; }

        /// <summary>
        /// One time bucket covering VonInklusiv up to but excluding BisExclusiv. Every count is
        /// recomputed from the parent's list on each read, so nothing is cached.
        /// </summary>
        public class Zeitabschnitt : Raldero.Components.UI.ViewModelBase
        {
            public MitgliedschaftStatistikViewModel ViewModel;

            /// <summary>
            /// A membership overlaps when it starts before the bucket's exclusive end and ends on
            /// or after its inclusive start, with a null bound counting as open. Example: a
            /// membership ending 1 Jan 2024 still counts in a bucket starting 1 Jan 2024.
            /// </summary>
            public IEnumerable<LoadMitglied> Mitglieder => ViewModel.Mitgliedschaften.Where(m => 
                                (m.Zeitraum.Von is null || m.Zeitraum.Von < BisExclusiv) &&
                                (m.Zeitraum.Bis is null || m.Zeitraum.Bis >= VonInklusiv)).ToList();

            public string Abschnitt
            {
                get
                {
                    // Year modes show the start year, Monate a short month, the club-year modes
                    // "n/year", and Wochen and Tage fall to default with the short start date.
                    switch (ViewModel.Mode)
                    {
                        case Modus.Jahre5:
                        case Modus.Jahre10:
                        case Modus.Jahre:
                            return VonInklusiv.Year.ToString();

                        default:
                            return VonInklusiv.ToShortDateString();

                        case Modus.Semester:
                        case Modus.Trimester:
                        case Modus.Quatale:
                            // The club year's start month comes from the first Vereinsdaten entry,
                            // or January when it is missing or has no start date.
                            var vereinsjahr = MainModule.ActMandant.Vereinsdaten.FirstOrDefault();
                            var vj = vereinsjahr?.Vereinsjahr.Von;
                            if (vj is null) vj = new DateTime(2000, 1, 1);
                            int vjMonat = (int)vj.GetValueOrDefault().Month;

                            string vjJahr;
                            // vjDif is the number of months since the club-year start month, 0 to
                            // 11. Example: start month 9, bucket start in March gives (3 + 12 - 9)
                            // % 12 = 6.
                            int vjDif = (int)(VonInklusiv.Month + 12 - vjMonat) % 12;
                            // If the count wraps past December, the club year began in the
                            // previous calendar year. In the example, 9 + 6 = 15 > 12, so March
                            // 2024 is labelled with 2023 and gives "2/2023" as a Semester.
                            if (vjMonat + vjDif > 12)
                                vjJahr = (VonInklusiv.Year - 1).ToString();
                            else
                                vjJahr = VonInklusiv.Year.ToString();

                            switch (ViewModel.Mode)
                            {
                                case Modus.Semester:
                                    if (vjDif < 6)
                                        return "1/" + vjJahr.ToString();
                                    else
                                        return "2/" + vjJahr.ToString();

                                case Modus.Trimester:
                                    if (vjDif < 4)
                                        return "1/" + vjJahr.ToString();
                                    else if (vjDif < 8)
                                        return "2/" + vjJahr.ToString();
                                    else
                                        return "3/" + vjJahr.ToString();

                                // Only Quatale reaches this branch: vjDif 0–2, 3–5, 6–8 and 9–11
                                // give quarters 1 to 4.
                                default: 
                                    if (vjDif < 6)
                                    {
                                        if (vjDif < 3)
                                            return "1/" + vjJahr.ToString();
                                        else
                                            return "2/" + vjJahr.ToString();
                                    }
                                    else
                                    {
                                        if (vjDif < 9)
                                            return "3/" + vjJahr.ToString();
                                        else
                                            return "4/" + vjJahr.ToString();
                                    }
                            }

                        case Modus.Monate:
                            // The month abbreviation follows the current culture.
                            return VonInklusiv.ToString("MMM. yy");
                    }
                }
            }

            public DateTime VonInklusiv { get; set; }
            public DateTime BisExclusiv { get; set; }
            /// <summary>
            /// The gender counts use the same overlap test as Mitglieder and compare the stored int
            /// against the Geschlecht enum value.
            /// </summary>
            public int Weiblich => ViewModel.Mitgliedschaften.Where(m => m.Geschlecht is not null && m.Geschlecht == (int)Geschlecht.weiblich &&
                                    (m.Zeitraum.Von is null || m.Zeitraum.Von < BisExclusiv) &&
                                    (m.Zeitraum.Bis is null || m.Zeitraum.Bis >= VonInklusiv)).Count();
            public int Männlich => ViewModel.Mitgliedschaften.Where(m => m.Geschlecht is not null && m.Geschlecht == (int)Geschlecht.männlich &&
                                    (m.Zeitraum.Von is null || m.Zeitraum.Von < BisExclusiv) &&
                                    (m.Zeitraum.Bis is null || m.Zeitraum.Bis >= VonInklusiv)).Count();
            public int Andere => ViewModel.Mitgliedschaften.Where(m => m.Geschlecht is not null && m.Geschlecht == (int)Geschlecht.andere &&
                                    (m.Zeitraum.Von is null || m.Zeitraum.Von < BisExclusiv) &&
                                    (m.Zeitraum.Bis is null || m.Zeitraum.Bis >= VonInklusiv)).Count();
            /// <summary>
            /// Rows with no Geschlecht at all are counted here.
            /// </summary>
            public int Unbekannt => ViewModel.Mitgliedschaften.Where(m => m.Geschlecht is null &&
                                    (m.Zeitraum.Von is null || m.Zeitraum.Von < BisExclusiv) &&
                                    (m.Zeitraum.Bis is null || m.Zeitraum.Bis >= VonInklusiv)).Count();
            /// <summary>
            /// Counts every overlapping row regardless of Geschlecht, including any whose value
            /// matches none of the three named ones.
            /// </summary>
            public int Gesamt => ViewModel.Mitgliedschaften.Where(m => 
                                    (m.Zeitraum.Von is null || m.Zeitraum.Von < BisExclusiv) &&
                                    (m.Zeitraum.Bis is null || m.Zeitraum.Bis >= VonInklusiv)).Count();

            protected override bool ChangeTrackingEnabled => false;
        }

        /// <summary>
        /// The numeric values rise from finest to coarsest, so CalcIntervals can cap the
        /// granularity with "&gt;" comparisons. The Description texts are the display names.
        /// </summary>
        public enum Modus
        {
            [Description("10 Jahre")]
            Jahre10 = 9,
            [Description("5 Jahre")]
            Jahre5 = 8,
            [Description("Jahr")]
            Jahre = 7,
            [Description("Semester")]
            Semester = 6,
            [Description("Trimester")]
            Trimester = 5,
            [Description("Quartal")]
            Quatale = 4,
            [Description("Monat")]
            Monate = 3,
            [Description("Woche")]
            Wochen = 2,
            [Description("Tag")]
            Tage = 1,
        }

        Modus _Mode;
        /// <summary>
        /// Changing Mode queues an update. CalcIntervals assigns Mode through this setter when it
        /// caps granularity, which queues another one.
        /// </summary>
        public Modus Mode
        {
            get => _Mode;
            set
            {
                _Mode = value;
                Update();
                Changed(nameof(Mode));
            }
        }

        StatistikBerechnungsarten _CalcMode;
        public StatistikBerechnungsarten CalcMode { get => _CalcMode; set 
            {
                _CalcMode = value;
                Update();
                Changed(nameof(CalcMode));
            } }
        /// <summary>
        /// Null means the start is derived from the data by CalcIntervals, and that assignment goes
        /// back through this setter.
        /// </summary>
        DateTime? _Von;
        public DateTime? Von { get => _Von; set 
            {
                _Von = value;
                Update();
                Changed(nameof(Von));
            } }
        DateTime _Bis;
        public DateTime Bis { get => _Bis; set
            {
                _Bis = value;
                Update();
                Changed(nameof(Bis));
            }
        }

        /// <summary>
        /// Rebuilds the buckets: it fixes Von, aligns the first bucket start to the period grid,
        /// caps Mode to suit the span, and then steps forward until Bis.
        /// </summary>
        private void CalcIntervals()
        {
            Zeitabschnitte.Clear();

            if (Von is null)
            {
                // Min over nullable dates skips nulls and yields null for an empty list or
                // all-null starts, in which case Von stays null and no buckets are built.
                var min = Mitgliedschaften.Select(m => m.Zeitraum.Von).Min();
                // Starts earlier than five years before Bis are clamped to exactly Bis minus five
                // years.
                if (min is not null && min < Bis.AddYears(-5))
                    Von = Bis.AddYears(-5);
                else
                    Von = min;
            }

            if (Von is not null)
            {
                DateTime? von = null;
                // Same club-year source and 1 Jan 2000 fallback as Abschnitt, but here the start
                // day is also used.
                var vereinsjahr = MainModule.ActMandant.Vereinsdaten.FirstOrDefault();
                if (vereinsjahr is not null)
                    von = vereinsjahr.Vereinsjahr.Von;
                if (von is null)
                    von = new DateTime(2000, 1, 1);

                int vjTag = von.GetValueOrDefault().Day;
                int vjMonat = von.GetValueOrDefault().Month;

                DateTime i;
                switch (Mode)
                {
                    case Modus.Jahre:
                    case Modus.Jahre5:
                    case Modus.Jahre10:
                        // Takes the club-year anniversary in Von's year and steps back if it lies
                        // after Von. Example: club year on 1 Sep, Von 15 Mar 2022 gives 1 Sep
                        // 2022, then 1 Sep 2021.
                        i = new DateTime(Von.GetValueOrDefault().Year, vjMonat, vjTag); if (i > Von.GetValueOrDefault()) i = i.AddYears(-1); break;

                    case Modus.Semester:
                        int vjDifS = (int)(Von.GetValueOrDefault().Month + 12 - vjMonat) % 12;
                        // The start month is the club month shifted by 6 in the second half,
                        // wrapped into 1–12. Example: club month 9 and Von in January gives vjDifS
                        // 4, month 9, September of the previous year.
                        i = new DateTime(Von.GetValueOrDefault().Year, (vjMonat + (vjDifS >= 6 ? 6 : 0) - 1) % 12 + 1, vjTag); if (i.Month > Von.GetValueOrDefault().Month) i = i.AddYears(-1); break;
                    case Modus.Trimester:
                        int vjDifT = (int)(Von.GetValueOrDefault().Month + 12 - vjMonat) % 12;
                        // Same scheme with offsets 0, 4 or 8 months.
                        i = new DateTime(Von.GetValueOrDefault().Year, (vjMonat + (vjDifT >= 4 ? (vjDifT >= 8 ? 8 : 4) : 0) - 1) % 12 + 1, vjTag); if (i.Month > Von.GetValueOrDefault().Month) i = i.AddYears(-1); break;
                    case Modus.Quatale:
                        int vjDifQ = (int)(Von.GetValueOrDefault().Month + 12 - vjMonat) % 12;
                        // Same scheme with offsets 0, 3, 6 or 9 months.
                        i = new DateTime(Von.GetValueOrDefault().Year, (vjMonat + (vjDifQ >= 6 ? (vjDifQ >= 9 ? 9 : 6) : (vjDifQ >= 3 ? 3 : 0)) - 1) % 12 + 1, vjTag); if (i.Month > Von.GetValueOrDefault().Month) i = i.AddYears(-1); break;

                    case Modus.Monate: i = new DateTime(Von.GetValueOrDefault().Year, Von.GetValueOrDefault().Month, 1); break;
                    // Goes back to the Monday on or before Von. For Wednesday, -(3 + 6) % 7 = -2;
                    // for Sunday, -6.
                    case Modus.Wochen: i = Von.GetValueOrDefault().Date.AddDays(-((int)Von.GetValueOrDefault().DayOfWeek + 6) % 7); break;
                    default: i = Von.GetValueOrDefault().Date; break;
                }

                // Each check only lowers Mode when the span from i to Bis is too short for it.
                // Example: i 1 Sep 2021 and Bis 1 Jun 2024 is under five years, so Jahre10 or
                // Jahre5 become Jahre.
                if (i > Bis.AddYears(-10))
                {
                    if (Mode > Modus.Jahre5)
                        Mode = Modus.Jahre5;
                }
                if (i > Bis.AddYears(-5))
                {
                    if (Mode > Modus.Jahre)
                        Mode = Modus.Jahre;
                }
                if (i > Bis.AddYears(-1))
                {
                    if (Mode > Modus.Semester)
                        Mode = Modus.Semester;
                }
                if (i > Bis.AddMonths(-6))
                {
                    if (Mode > Modus.Trimester)
                        Mode = Modus.Trimester;
                }
                if (i > Bis.AddMonths(-4))
                {
                    if (Mode > Modus.Quatale)
                        Mode = Modus.Quatale;
                }
                if (i > Bis.AddMonths(-3))
                {
                    if (Mode > Modus.Monate)
                        Mode = Modus.Monate;
                }
                if (i > Bis.AddMonths(-1))
                {
                    if (Mode > Modus.Wochen)
                        Mode = Modus.Wochen;
                }
                if (i > Bis.AddDays(7))
                {
                    if (Mode > Modus.Tage)
                        Mode = Modus.Tage;
                }

                // The last bucket starts before Bis but can end after it. Example: quarters from 1
                // Sep 2023 to Bis 15 Jan 2024 give buckets starting 1 Sep and 1 Dec, and the
                // latter ends 1 Mar 2024.
                while (i < Bis)
                {
                    var zeitabschnitt = new Zeitabschnitt { ViewModel = this, VonInklusiv = i };
                    switch (Mode)
                    {
                        case Modus.Jahre10: i = i.AddYears(10); break;
                        case Modus.Jahre5: i = i.AddYears(5); break;
                        case Modus.Jahre: i = i.AddYears(1); break;
                        case Modus.Semester: i = i.AddMonths(6); break;
                        case Modus.Trimester: i = i.AddMonths(4); break;
                        case Modus.Quatale: i = i.AddMonths(3); break;
                        case Modus.Monate: i = i.AddMonths(1); break;
                        case Modus.Wochen: i = i.AddDays(7); break;
                        default: i = i.AddDays(1); break;
                    }

                    // In zeitpunkt mode each bucket covers only its first day, so the counts are
                    // memberships active on that date. Otherwise each bucket reaches to the next
                    // bucket's start.
                    if (CalcMode == StatistikBerechnungsarten.zeitpunkt)
                        zeitabschnitt.BisExclusiv = zeitabschnitt.VonInklusiv.AddDays(1);
                    else zeitabschnitt.BisExclusiv = i;

                    Zeitabschnitte.Add(zeitabschnitt);
                }
            }
        }

        /// <summary>
        /// Defers recalculation to the delayed process, so several property changes in a row do not
        /// each recompute inline.
        /// </summary>
        void Update() => _UpdateLater.Start();

        private readonly DelayedSubProcess _UpdateLater;

        protected override bool ChangeTrackingEnabled => false;

        /// <summary>
        /// Flat membership row for the statistic. ViewModel is set by the Mitgliedschaften setter
        /// and is needed by ResolvedAlter.
        /// </summary>
        public class LoadMitglied
        {
            public MitgliedschaftStatistikViewModel ViewModel;

            public ZeitraumType Zeitraum { get; set; }
            public NameType Name { get; set; }
            public string Anzeigename { get; set; }
            public DateTime? Geburtstag { get; set; }
            public int? Geschlecht { get; set; }

            /// <summary>
            /// Falls back to the formatted first and last name when the display name is null, empty
            /// or whitespace.
            /// </summary>
            public string ResolvedName => string.IsNullOrWhiteSpace(Anzeigename) ? Name.ToString(NameType.NameFormat.VornameNachname) : Anzeigename ;
            /// <summary>
            /// "ohne" for a missing Geschlecht, otherwise the enum member name.
            /// </summary>
            public string ResolvedGeschlechtLong => Geschlecht is null ? "ohne" : ((Raldero.Types.Enums.Geschlecht)Geschlecht.Value).ToString();
            public Raldero.Types.Enums.Geschlecht? ResolvedGeschlecht => Geschlecht is null ? null : (Raldero.Types.Enums.Geschlecht?)Geschlecht;
            /// <summary>
            /// The first letter of the enum member name, or an empty string when Geschlecht is
            /// missing.
            /// </summary>
            public string ResolvedGeschlechtShort => Geschlecht is null ? string.Empty : ((Raldero.Types.Enums.Geschlecht)Geschlecht.Value).ToString().Substring(0, 1);
            /// <summary>
            /// Age at the start of the selected bucket, which throws while SelectedAlterGruppe is
            /// still null.
            /// </summary>
            public int? ResolvedAlter => PersonenBase.Alter(ViewModel.SelectedAlterGruppe.VonInklusiv, Geburtstag);
        }
    }
}
