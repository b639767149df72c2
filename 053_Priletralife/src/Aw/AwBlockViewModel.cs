/*
 * A view model for one block of entries that holds a recurrence pattern, a key chosen from a key
 * list, remark texts, check flags and three minute values. Each minute value is also shown as an
 * hours string. Dates are worked out lazily from RecurrenceEdit.RecurrenceInfo and cached; any
 * property change on that info clears the cache, so the next read of Dates works them out again
 * through GetDates. Keys splits its input into a full list and a planning list, and PlanMode picks
 * which one is exposed. After either of them changes, CheckKeyID moves KeyID onto a key that is in
 * the exposed list. Whether hours are written as "hh:mm" or as a decimal number is decided by
 * App.Settings.AWDezimalEnabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using DevExpress.Utils.Serializing;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Services;
using DevExpress.XtraScheduler.Texts;
using Priletra.life.data.EntityClasses;
using Priletra.life.Dat.TA;
using Priletra.life.Dat.VA;
using Priletra.life.Infrastructure.Security;
using Raldero.Components.UI;

namespace Priletra.life.Aw
{
    /// <summary>
    /// Implements AWMinuten of IAwBlockValues explicitly and shares its storage with
    /// AnwesendMinuten, so interface callers and bindings see the same value.
    /// </summary>
    public class AwBlockViewModel : ViewModelBase, IAwBlockValues, INotifyPropertyChanged
    {
        private bool _ReadOnly;
        private IEnumerable<DateTime> _Dates;
        /// <summary>
        /// Starts as true, so Keys exposes the planning list until PlanMode is switched off.
        /// </summary>
        private bool _PlanMode = true;
        private bool _IsParentKeyID;

        private bool _CheckHolidays = true;
        private bool _OverrideKeys = true;

        private IEnumerable<Anwesenheitsschluessel> _AWKeys;
        private IEnumerable<Anwesenheitsschluessel> _PLKeys;
        private int _KeyID;

        private string _Bemerkungen;

        private string _Sachverhaltensaufklaerung;

        private bool _CheckWeekends;
        private int? _AnwesendMinuten;
        private int? _FehlMinuten;
        private int? _PlanMinuten;

        /// <summary>
        /// Created once in the constructor, and the handler is attached to its RecurrenceInfo only
        /// there.
        /// </summary>
        private readonly RecurrenceEditViewModel _RecurrenceEdit;

        public AwBlockViewModel()
        {
            _RecurrenceEdit = new RecurrenceEditViewModel();
            // Start and Type are set before the handler is attached, so these two assignments do
            // not clear Dates; the cache is still null at this point anyway.
            RecurrenceEdit.RecurrenceInfo.Start = DateTime.Now.Date;
            RecurrenceEdit.RecurrenceInfo.Type = RecurrenceType.Weekly;
            RecurrenceEdit.RecurrenceInfo.PropertyChanged += RecurrenceInfoPropertyChanged;
        }


        private void RecurrenceInfoPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Clears the cache and raises a Dates change, so a bound view reads Dates again, and
            // that read works the dates out anew.
            SetDates(null);
        }


        public bool ReadOnly
        {
            get => _ReadOnly;
            set
            {
                _ReadOnly = value;
                this.Changed("ReadOnly");
            }
        }

        public DateTime Start
        {
            // Falls back to today when there is no RecurrenceInfo, but the setter does not check
            // for null. Setting the value goes through RecurrenceInfo, so the dates cache is
            // cleared by any PropertyChanged that this raises.
            get => RecurrenceEdit.RecurrenceInfo?.Start ?? DateTime.Now.Date;
            set => RecurrenceEdit.RecurrenceInfo.Start = value;
        }

        public IEnumerable<DateTime> Dates
        {
            get
            {
                // The getter fills the cache itself and raises a Dates change while it does so.
                if (_Dates == null) SetDates(GetDates());
                return _Dates;
            }
        }

        public bool IsParentKeyID
        {
            get => _IsParentKeyID;
            set
            {
                _IsParentKeyID = value;
                this.Changed("IsParentKeyID");
            }
        }

        public IEnumerable<Anwesenheitsschluessel> Keys
        {
            get
            {
                if (PlanMode)
                {
                    return _PLKeys;
                }
                else
                {
                    return _AWKeys;
                }
            }
            set
            {
                if (value != null)
                {
                    // Counts the distinct AuftragID values among the items that are
                    // AnwesenheitsschluesselMassnahmen. For example, items with AuftragID 3, 3 and
                    // 7 give 2, so IsParentKeyID becomes true; if every item has ID 3, or no such
                    // items exist, the flag is false.
                    var IsFatherModule = value.OfType<AnwesenheitsschluesselMassnahmen>().Select(x => x.AuftragID).Distinct().Count();
                    IsParentKeyID = IsFatherModule > 1;
                    if (IsParentKeyID)
                    {
                        // In this branch the list holds the Anwesenheitsschluessel referenced by
                        // the Massnahmen items rather than the items themselves. Items with a null
                        // reference, and input of any other type, are dropped. GroupBy removes
                        // repeated references, and the result is sorted by Reihenfolge.
                        _AWKeys =
                             value.OfType<AnwesenheitsschluesselMassnahmen>().Where(k => k.Anwesenheitsschluessel != null).GroupBy(k => k.Anwesenheitsschluessel).Select(kg => kg.Key).OrderBy(k => k.Reihenfolge).ToArray();

                        // Built in the same way, but only referenced keys with IstPlanung set are
                        // kept.
                        _PLKeys =
                             value.OfType<AnwesenheitsschluesselMassnahmen>().Where(key => key.Anwesenheitsschluessel != null && key.Anwesenheitsschluessel.IstPlanung).GroupBy(key => key.Anwesenheitsschluessel).Select(Group => Group.Key).OrderBy(key => key.Reihenfolge).ToArray();
                    }
                    else
                    {
                        // Otherwise the input elements are used directly in Reihenfolge order, and
                        // the planning list is the IstPlanung subset in the same order.
                        _AWKeys = value.OrderBy(x => x.Reihenfolge).ToArray();

                        _PLKeys = _AWKeys.Where(x => x.IstPlanung).ToArray();
                    }
                }
                else
                {
                    // With null both lists are cleared; CheckKeyID then leaves KeyID as it is,
                    // because Keys is null.
                    _AWKeys = null;
                    _PLKeys = null;
                }
                this.Changed("Keys");
                // Has to run after both lists are assigned, because it checks KeyID against the
                // newly exposed list.
                CheckKeyID();
            }
        }

        public int KeyID
        {
            get => _KeyID;
            set
            {
                _KeyID = value;
                this.Changed("KeyID");
            }
        }

        /// <summary>
        /// If KeyID is not among the exposed keys, it takes the first key's ID, or 0 when the list
        /// is empty. For example, with key IDs 5 and 9 and KeyID 2, KeyID becomes 5. A KeyID change
        /// is raised in every case, and twice when KeyID is reset.
        /// </summary>
        private void CheckKeyID()
        {
            if (Keys != null && !Keys.Any(x => x.ID == KeyID))
            {
                KeyID = Keys.Select(x => x.ID).FirstOrDefault();
            }
            this.Changed("KeyID");
        }

        public string Bemerkungen
        {
            get => _Bemerkungen;
            set
            {
                _Bemerkungen = value;
                this.Changed("Bemerkungen");
            }
        }

        public string Sachverhaltensaufklaerung
        {
            get => _Sachverhaltensaufklaerung;
            set
            {
                _Sachverhaltensaufklaerung = value;
                this.Changed("Sachverhaltensaufklaerung");
            }
        }

        public string TimeMask
        {
            // Gives the input mask that matches the hours format used by the Stunden properties.
            get => App.Settings.AWDezimalEnabled ? "##.##" : "##:##";
        }

        public bool PlanMode
        {
            get => _PlanMode;
            set
            {
                // Keys is raised as well because its getter depends on PlanMode. CheckKeyID
                // follows because the planning list can lack the key that is currently chosen.
                _PlanMode = value;
                this.Changed("PlanMode");
                this.Changed(nameof(Keys));
                this.CheckKeyID();
            }
        }

        public bool CheckWeekends
        {
            get => _CheckWeekends;
            set
            {
                _CheckWeekends = value;
                this.Changed("CheckWeekends");
            }
        }

        public bool CheckHolidays
        {
            get => _CheckHolidays;
            set
            {
                _CheckHolidays = value;
                this.Changed("CheckHolidays");
            }
        }

        public bool OverrideKeys
        {
            get => _OverrideKeys;
            set
            {
                _OverrideKeys = value;
                this.Changed("OverrideKeys");
            }
        }

        /// <summary>
        /// Raises changes for AnwesendMinuten and AnwesendStunden, which are the names that
        /// bindings use, rather than for AWMinuten.
        /// </summary>
        int? IAwBlockValues.AWMinuten
        {
            get => _AnwesendMinuten;
            set
            {
                _AnwesendMinuten = value;
                this.Changed("AnwesendMinuten");
                this.Changed("AnwesendStunden");
            }
        }


        public int? AnwesendMinuten
        {
            // Routes through the interface member so that setting either name raises the same two
            // notifications.
            get => ((IAwBlockValues)this).AWMinuten;
            set => ((IAwBlockValues)this).AWMinuten = value;
        }

        public string AnwesendStunden
        {
            // For 135 minutes this gives "02:15" in colon mode and 2.25 with two places in decimal
            // mode, using the current culture's decimal separator; a null minute value gives null.
            get => (AnwesendMinuten.HasValue ? (!App.Settings.AWDezimalEnabled ? $"{Math.Round(Math.Floor((double)AnwesendMinuten.Value / 60)):00}:{(AnwesendMinuten.Value % 60):00}" : string.Format("{0:00.00}", AnwesendMinuten / 60d)) : null);
            set
            {
                if (value != null)
                {
                    double nVal;
                    // Colon input is read as hours and minutes, and only the first two parts
                    // count. "7:30" gives 450 and ":45" gives 45. Hours of 24 or more are capped
                    // at exactly 24:00, so "25:10" gives 1440. Minutes are not capped, so "1:90"
                    // gives 150.
                    if (!App.Settings.AWDezimalEnabled && value.Contains($":"))
                    {
                        string[] strVal = value.Split(':');
                        int minh = string.IsNullOrWhiteSpace(strVal[0]) ? 0 : int.Parse(strVal[0]);
                        int minm = string.IsNullOrWhiteSpace(strVal[1]) ? 0 : int.Parse(strVal[1]);
                        if (minh >= 24)
                        {
                            minh = 24;
                            minm = 0;
                        }
                        AnwesendMinuten = (minh * 60) + minm;

                    }
                    else
                    {
                        // Decimal mode, or text without a colon, is read as a number of hours:
                        // "1.5" gives 90 under a culture that uses a point. Text that does not
                        // parse leaves the value unchanged, and the 24-hour cap does not apply
                        // here.
                        if (double.TryParse(value, out nVal))
                        {
                            AnwesendMinuten = (int)Math.Round(Math.Round(nVal * 60));
                        }
                    }
                }
                else
                {
                    // A null string clears the minute value.
                    AnwesendMinuten = null;
                }
            }
        }

        public int? FehlMinuten
        {
            get => _FehlMinuten;
            set
            {
                _FehlMinuten = value;
                this.Changed("FehlMinuten");
                this.Changed("FehlStunden");
            }
        }

        public string FehlStunden
        {
            // Uses the same formatting as AnwesendStunden, applied to FehlMinuten.
            get => (FehlMinuten.HasValue ? (!App.Settings.AWDezimalEnabled ? $"{Math.Round(Math.Floor((double)FehlMinuten.Value / 60)):00}:{(FehlMinuten.Value % 60):00}" : string.Format("{0:00.00}", FehlMinuten / 60d)) : null);
            set
            {
                if (value != null)
                {
                    double nVal;
                    // Uses the same parsing rules as AnwesendStunden: colon input is capped at
                    // 24:00, and otherwise the text is read as a number of hours.
                    if (!App.Settings.AWDezimalEnabled && value.Contains($":"))
                    {
                        string[] strVal = value.Split(':');
                        int minh = string.IsNullOrWhiteSpace(strVal[0]) ? 0 : int.Parse(strVal[0]);
                        int minm = string.IsNullOrWhiteSpace(strVal[1]) ? 0 : int.Parse(strVal[1]);
                        if (minh >= 24)
                        {
                            minh = 24;
                            minm = 0;
                        }
                        FehlMinuten = (minh * 60) + minm;
                    }
                    else
                    {
                        if (double.TryParse(value, out nVal))
                        {
                            FehlMinuten = (int)Math.Round(Math.Round(nVal * 60));
                        }
                    }
                }
                else
                {
                    FehlMinuten = null;
                }
            }
        }

        public int? PlanMinuten
        {
            get => _PlanMinuten;
            set
            {
                _PlanMinuten = value;
                this.Changed("PlanMinuten");
                this.Changed("PlanStunden");
            }
        }

        public string PlanStunden
        {
            // Uses the same formatting as AnwesendStunden, applied to PlanMinuten.
            get => (PlanMinuten.HasValue ? (!App.Settings.AWDezimalEnabled ? $"{Math.Round(Math.Floor((double)PlanMinuten.Value / 60)):00}:{(PlanMinuten.Value % 60):00}" : string.Format("{0:00.00}", PlanMinuten / 60d)) : null);
            set
            {
                if (value != null)
                {
                    double nVal;
                    // Uses the same parsing rules as AnwesendStunden, with the result written to
                    // PlanMinuten.
                    if (!App.Settings.AWDezimalEnabled && value.Contains($":"))
                    {
                        string[] strVal = value.Split(':');
                        int minh = string.IsNullOrWhiteSpace(strVal[0]) ? 0 : int.Parse(strVal[0]);
                        int minm = string.IsNullOrWhiteSpace(strVal[1]) ? 0 : int.Parse(strVal[1]);
                        if (minh >= 24)
                        {
                            minh = 24;
                            minm = 0;
                        }
                        PlanMinuten = (minh * 60) + minm;
                    }
                    else
                    {
                        if (double.TryParse(value, out nVal))
                        {
                            PlanMinuten = (int)Math.Round(Math.Round(nVal * 60));
                        }
                    }
                }
                else
                {
                    PlanMinuten = null;
                }
            }
        }

        public RecurrenceEditViewModel RecurrenceEdit => _RecurrenceEdit;


        /// <summary>
        /// Replaces the cache and notifies; passing null makes the next read of Dates work the
        /// dates out again.
        /// </summary>
        void SetDates(IEnumerable<DateTime> value)
        {
            _Dates = value;
            this.Changed("Dates");
        }

        public IEnumerable<DateTime> GetDates(TimeSpan? MaxTimeSpan = null)
        {
            // Start is a DateTime, so this test is true only when RecurrenceEdit or its
            // RecurrenceInfo is null.
            if (RecurrenceEdit?.RecurrenceInfo?.Start == null) return Array.Empty<DateTime>();
            if (RecurrenceEdit.Pattern == null) return Array.Empty<DateTime>();
            // By default the window runs from today to the same date five years on, which is 1826
            // or 1827 days depending on leap days.
            MaxTimeSpan ??= DateTime.Now.Date.AddYears(5) - DateTime.Now.Date;

            var info = RecurrenceEdit.RecurrenceInfo;
            if (info == null)
            {
                return Array.Empty<DateTime>();
            }

            // Each recurrence field is copied onto a temporary pattern appointment, so that the
            // calculator expands this block's rule and no stored appointment is involved.
            var tempAppointment = DevExpress.XtraScheduler.Compatibility.StaticAppointmentFactory.CreateAppointment(AppointmentType.Pattern);
            tempAppointment.RecurrenceInfo.AllDay = info.AllDay;
            tempAppointment.RecurrenceInfo.DayNumber = info.DayNumber;
            tempAppointment.RecurrenceInfo.Duration = info.Duration;
            tempAppointment.RecurrenceInfo.End = info.End;
            tempAppointment.RecurrenceInfo.FirstDayOfWeek = info.FirstDayOfWeek;
            tempAppointment.RecurrenceInfo.Month = info.Month;
            tempAppointment.RecurrenceInfo.OccurrenceCount = info.OccurrenceCount;
            tempAppointment.RecurrenceInfo.Periodicity = info.Periodicity;
            tempAppointment.RecurrenceInfo.Range = info.Range;
            tempAppointment.RecurrenceInfo.Start = info.Start;
            tempAppointment.RecurrenceInfo.Type = info.Type;
            tempAppointment.RecurrenceInfo.WeekDays = info.WeekDays;
            tempAppointment.RecurrenceInfo.WeekOfMonth = info.WeekOfMonth;

            var calculator = DevExpress.XtraScheduler.OccurrenceCalculator.CreateInstance(info);
            // An open-ended series, or one longer than the window, is cut to the window measured
            // from Start. Otherwise the interval ends 1 ms after End, so that an occurrence
            // falling exactly on End is included. For example, weekly from 1 March to 31 March
            // ends at 31 March 00:00:00.001.
            var tempInterval =
                (info.Range == RecurrenceRange.NoEndDate || (info.End - info.Start) >= MaxTimeSpan)
                ? new TimeInterval(info.Start, MaxTimeSpan.Value)
                : new TimeInterval(info.Start, info.End.AddMilliseconds(1));

            // Only the start times of the occurrences are kept, in an array, so that later
            // enumeration does not run the calculator again.
            return calculator.CalcOccurrences(tempInterval, tempAppointment).Select(x => x.Start).ToArray();
        }

        /// <summary>
        /// Returns a zero duration when there is no recurrence info.
        /// </summary>
        public TimeSpan GetDuration()
        {
            return RecurrenceEdit.RecurrenceInfo?.Duration ?? TimeSpan.Zero;
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
