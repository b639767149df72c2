/*
 * Holds the subject, optional start date and exception of an appointment that failed, as a view
 * model that keeps each value in its base class through GetValue and SetValue rather than in
 * fields.
 */
using Raldero.Components.UI;
using System;

namespace Priletra.life
{
    public class AppointmentErrorModel : ViewModelBase
    {
        /// <summary>
        /// Returns false to turn off the base class's change tracking for this model.
        /// </summary>
        protected override bool ChangeTrackingEnabled { get { return false; } }
        public AppointmentErrorModel(String Subject, DateTime? StartDate, Exception Exception)
        {
            this.Subject = Subject;
            this.StartDate = StartDate;
            this.Exception = Exception;
        }

        public String Subject
        {
            get { return this.GetValue<String>(); }
            set { this.SetValue(value); }
        }

        public DateTime? StartDate
        {
            get { return this.GetValue<DateTime?>(); }
            set { this.SetValue(value); }
        }
        public Exception Exception
        {
            get { return this.GetValue<Exception>(); }
            set { this.SetValue(value); }
        }
    }
}
