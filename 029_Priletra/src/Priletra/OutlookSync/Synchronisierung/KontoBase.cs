/*
 * Base class for account types. It holds a sync pair, passes its log through, and turns a
 * DevExpress scheduler appointment into a SchedulerAppointments entity. The caller supplies the
 * Outlook ID, the recurrence string, the label and the timestamps. Dispose drops the sync pair
 * reference.
 */
using Priletra.life.data.EntityClasses;
using Priletra.OutlookSync.Systems;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Xml;
using System;

namespace Priletra.OutlookSync.Synchronisierung
{
    //-----------------------------------------------------------------------------------------------------------------------
    //------------------------------------------ Base class for all accounts ------------------------------------------------
    //-----------------------------------------------------------------------------------------------------------------------

    internal class KontoBase : IDisposable
    {
        protected SyncPair sync;

        /// <summary>
        /// Reads through sync on every access, so using Log after Dispose throws a
        /// NullReferenceException.
        /// </summary>
        protected LogSystem Log { get { return sync.Log; } }

        public KontoBase(SyncPair sync)
        {
            this.sync = sync;
        }

        public virtual void Dispose()
        {
            sync = null;
        }

        /// <summary>
        /// Recurrence is taken as a ready string from the caller instead of being read from
        /// Appointment. Reminders are stored as XML produced by the DevExpress persistence helper.
        /// </summary>
        protected SchedulerAppointments CreateAppointmentBase(Appointment Appointment, AppointmentType Type, string OutlookID, string Recurrence, int? LabelKey, DateTime ErstelltDatum, DateTime GeaendertDatum)
        {
            var termin = new SchedulerAppointments()
            {
                AllDay = Appointment.AllDay,
                Description = Appointment.Description,
                EndDate = Appointment.End,
                Location = Appointment.Location,
                OutlookCalendarId = OutlookID,
                RecurrenceInfo = Recurrence,
                ReminderInfo = ReminderCollectionXmlPersistenceHelper.CreateSaveInstance(Appointment).ToXml(),
                // Muss immer dabei sein, sonst wird der Termin im Scheduler NICHT angezeigt!
                ResourceID = 13,
                StartDate = Appointment.Start,
                Status = Appointment.StatusKey != null ? (int)Appointment.StatusKey : null,
                Subject = Appointment.Subject,
                TimeZoneId = Appointment.TimeZoneId,
                Type = (int)Type,
                Label = LabelKey,
                // The entity's constructor leaves TechDaten null, so it is created here.
                TechDaten = new Priletra.life.data.ValueTypeClasses.TechDatenType(),
            };
            // Both user fields get the fixed marker "SYNC". The dates come from the caller rather
            // than the current clock.
            termin.TechDaten.ErstelltUser = "SYNC";
            termin.TechDaten.ErstelltDatum = ErstelltDatum;
            termin.TechDaten.GeaendertUser = "SYNC";
            termin.TechDaten.GeaendertDatum = GeaendertDatum;

            return termin;
        }
    }
}
