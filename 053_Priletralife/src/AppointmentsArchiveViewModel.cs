/*
 * Holds the choices for archiving appointments: an optional start date, an end date, and four
 * flags that pick timed or all-day events and timed or all-day recurrences. Each setter stores the
 * value, then calls Changed with the property's name. Change tracking is switched off for this
 * model.
 */
using System;

namespace Priletra.life
{
    public class AppointmentsArchiveViewModel : Raldero.Components.UI.ViewModelBase
    {
        public DateTime? StartDate
        {
            get { return _StartDate; }
            // The setter calls Changed even when the new value equals the old one.
            set
            {
                _StartDate = value;
                Changed("StartDate");
            }
        }

        public DateTime? EndDate
        {
            get { return _EndDate; }
            set
            {
                _EndDate = value;
                Changed("EndDate");
            }
        }

        public bool ArchiveNonAllDayEvents
        {
            get { return _ArchiveNonAllDayEvents; }
            set
            {
                _ArchiveNonAllDayEvents = value;
                Changed("ArchiveNonAllDayEvents");
            }
        }

        public bool ArchiveAllDayEvents
        {
            get { return _ArchiveAllDayEvents; }
            set
            {
                _ArchiveAllDayEvents = value;
                Changed("ArchiveAllDayEvents");
            }
        }

        public bool ArchiveNonAllDayRecurrences
        {
            get { return _ArchiveNonAllDayRecurrences; }
            set
            {
                _ArchiveNonAllDayRecurrences = value;
                Changed("ArchiveNonAllDayRecurrences");
            }
        }

        public bool ArchiveAllDayRecurrences
        {
            get { return _ArchiveAllDayRecurrences; }
            set
            {
                _ArchiveAllDayRecurrences = value;
                Changed("ArchiveAllDayRecurrences");
            }
        }

        /// <summary>
        /// Returning false turns off the base class's change tracking for this model.
        /// </summary>
        protected override bool ChangeTrackingEnabled
        {
            get
            {
                return false;
            }
        }

        private DateTime? _StartDate = null;
        /// <summary>
        /// Computed once, when the model is built: the creation moment minus one day, with the time
        /// of day kept.
        /// </summary>
        private DateTime? _EndDate = DateTime.Now.AddDays(-1);
        /// <summary>
        /// All four flags start true, so every kind is selected until cleared.
        /// </summary>
        private bool _ArchiveNonAllDayEvents = true;
        private bool _ArchiveAllDayEvents = true;
        private bool _ArchiveNonAllDayRecurrences = true;
        private bool _ArchiveAllDayRecurrences = true;

    }
}
