/*
 * Models one dropdown entry: its name, description, group, date range, PeriodType and flags that
 * feed the derived Visibility properties used by the item template. Each setter raises Changed for
 * its own property and for the derived properties that depend on it. ApplyPeriod pushes the entry
 * back into the editor that created it as the selected value.
 */
using Raldero.Infrastructure.Extensions;
using System;
using System.Windows;
using System.Windows.Media;
using Priletra.common;

namespace seltania.controlsWPF
{
    public partial class TimeSpanComboEditItemViewModel : ViewModelBase
    {
        /// <summary>
        /// The combo this entry belongs to, passed in by TimeSpanComboEdit and
        /// TimeSpanComboEditViewModel when they create entries.
        /// </summary>
        private readonly TimeSpanComboEdit InternalEditor;

        private string _Name;
        private string _Description;
        private string _GroupName;
        private DateTime _Startdate;
        private DateTime _Enddate;
        private bool _IsTnvIndepending;
        private bool _IsUserInputIndepending;
        private bool _IsTimespanVisible;
        private PeriodType _Type;

        /// <summary>
        /// Name den der Benutzer im DropDown sieht
        /// </summary>
        public string Name 
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
                Changed(nameof(Name));
            }
        }

        /// <summary>
        /// Beschreibungstext für den Benutzer
        /// </summary>
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                _Description = value;
                Changed(nameof(Description));
                // DescriptionVisibility is derived from Description, so it must be refreshed with
                // it.
                Changed(nameof(DescriptionVisibility));
            }
        }

        /// <summary>
        /// Name der Zeitperiode zur Gruppierung
        /// </summary>
        public string GroupName
        {
            get
            {
                return _GroupName;
            }
            set
            {
                _GroupName = value;
                Changed(nameof(GroupName));
            }
        }

        /// <summary>
        /// Startdatum des Eintrags
        /// </summary>
        public DateTime Startdate
        {
            get
            {
                return _Startdate;
            }
            set
            {
                _Startdate = value;
                Changed(nameof(Startdate));
                // TimespanDisplayText is built from both dates, so either setter refreshes it.
                Changed(nameof(TimespanDisplayText));
            }
        }

        /// <summary>
        /// Enddatum des Eintrags
        /// </summary>
        public DateTime Enddate
        {
            get
            {
                return _Enddate;
            }
            set
            {
                _Enddate = value;
                Changed(nameof(Enddate));
                Changed(nameof(TimespanDisplayText));
            }
        }

        /// <summary>
        /// Die ausgewählte Periode den anderen aufrufenden Objekten bereitstellen
        /// </summary>
        public void ApplyPeriod()
        {
            // Setting null first guarantees two real changes even when this entry is already
            // selected. EditValueChanged then runs PeriodChanged again and Period is rebuilt from
            // this entry's dates, for example after an exact period replaced it.
            InternalEditor.EditValue = null; // TRICK, original Period diesen Restwert nehmen
            InternalEditor.EditValue = this;
        }

        /// <summary>
        /// Zur Darstellung des aktuell gewählten Zeitraums
        /// </summary>
        public string TimespanDisplayText => $"{Startdate:d} - {Enddate:d}";

        /// <summary>
        /// Handelt es sich um einen Teilnahmezeitraum
        /// </summary>
        public bool IsTnvIndepending
        {
            get
            {
                return _IsTnvIndepending;
            }
            set
            {
                _IsTnvIndepending = value;
                Changed(nameof(IsTnvIndepending));
            }
        }

        /// <summary>
        /// Handelt es sich um eine uneingeschränkten Zeitspanne?
        /// </summary>
        public bool IsUserInputIndepending
        {
            get
            {
                return _IsUserInputIndepending;
            }
            set
            {
                _IsUserInputIndepending = value;
                // The setter raises the three visibility properties that depend on this flag.
                Changed(nameof(UserInputVisibility));
                Changed(nameof(NoUserInputVisibility));
                Changed(nameof(TimespanVisibility));
            }
        }

        /// <summary>
        /// Soll die Timespan im ListEntry angezeigt werden?
        /// </summary>
        public bool IsTimespanVisible
        {
            get
            {
                return _IsTimespanVisible;
            }
            set 
            {
                _IsTimespanVisible = value;
                Changed(nameof(TimespanVisibility));
            }
        }

        public Visibility DescriptionVisibility
        {
            get
            {
                // Visible only when Description is neither null nor empty.
                return (!string.IsNullOrEmpty(Description)).ToVisibility();
            }
        }

        public Visibility TimespanVisibility
        {
            get
            {
                // The Tnv, Infinity and preset year, month and quarter entries all pass false for
                // IsTimespanVisible. Only Custom entries with IsTimeSpanVisible, or entries from
                // the shorter AddDateListEntry overloads that default to true, show their date
                // range.
                return (!IsUserInputIndepending && IsTimespanVisible).ToVisibility();
            }
        }

        public Visibility UserInputVisibility
        {
            get
            {
                // Always the opposite of NoUserInputVisibility, so the template shows exactly one
                // of the two layouts.
                return IsUserInputIndepending.ToVisibility();
            }
        }

        public Visibility NoUserInputVisibility
        {
            get
            {
                return (!IsUserInputIndepending).ToVisibility();
            }
        }

        public SolidColorBrush Background { get; set; }


        public PeriodType Type
        {
            get
            {
                return _Type;
            }
            set
            {
                // Read by Loaded to choose the preselected entry and by RemoveCustomEntries to
                // find Custom entries.
                _Type = value;
                Changed(nameof(Type));
            }
        }

    }
}
