using Priletra.life.Scheduler;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace Priletra.life
{
    /// <summary>
    /// helper class for accessing the user settings for the scheduler synchronization
    /// </summary>
    public class SchedulerSettings
    {
        #region Fields

        /// <summary>
        /// Field for storing the Calendar ID of the chosen calendar for synchronization
        /// </summary>
        private const string StringCalendarId = "CalendarId";
        /// <summary>
        /// Field for enabling the synchronization
        /// </summary>
        private const string StringSyncActivated = "SyncActivated";
        /// <summary>
        /// Field for defining whether new appointmens shall be created automatically
        /// </summary>
        private const string StringSyncDontCreateNew = "SyncDontCreateNew";
        /// <summary>
        /// Field for defining whether should be deleted automatically
        /// </summary>
        private const string StringSyncDontDelete = "SyncDontDelete";
        /// <summary>
        /// Field for settings whether NonRecurring events shall be syncronized
        /// </summary>
        private const string StringSyncNonRecurring = "SyncNonRecurring";
        /// <summary>
        /// Field for settings whether recurring events shall be syncronized
        /// </summary>
        private const string StringSyncRecurring = "SyncRecurring";
        /// <summary>
        /// Field for settings whether private events shall be syncronized
        /// </summary>
        private const string StringSyncPrivate = "SyncPrivate";
        /// <summary>
        /// Defines whether Events from Outlook can be Imported
        /// </summary>
        private const string StringSyncDirectionImport = "SyncDirectionImport";
        /// <summary>
        /// Defines whether Events to Outlook can be exported
        /// </summary>
        private const string StringSyncDirectionExport = "SyncDirectionExport";
        /// <summary>
        /// Times, the Timer of the scheduler running to update its internal datasource and one time to search for new Outlook.Appointments
        /// </summary>
        private const string StringSyncTimer = "SyncTimer";
        /// <summary>
        /// Last time, we synced
        /// </summary>
        private const string StringLastSyncTime = "LastSyncTime";

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the CalendarId of the chosen Outlook calendar id
        /// </summary>
        public static string CalendarId
        {
            get
            {
                // Returns null when no calendar has been chosen.
                return SchedulerManager.GetActUserCalendarSettings()[StringCalendarId, null]?.ToString();
            }
            set
            {
                SchedulerManager.GetActUserCalendarSettings().Set(StringCalendarId, value);
            }
        }

        /// <summary>
        /// Gets or sets whether recurring events are synced
        /// </summary>
        public static bool SyncRecurring
        {
            get
            {
                return Convert.ToBoolean(SchedulerManager.GetActUserCalendarSettings()[StringSyncRecurring, true]);
            }
            set
            {
                SchedulerManager.GetActUserCalendarSettings().Set(StringSyncRecurring, value);
            }
        }

        /// <summary>
        /// Gets or sets whether non recurring events are synced
        /// </summary>
        public static bool SyncNonRecurring
        {
            get
            {
                return Convert.ToBoolean(SchedulerManager.GetActUserCalendarSettings()[StringSyncNonRecurring, true]);
            }
            set
            {
                SchedulerManager.GetActUserCalendarSettings().Set(StringSyncNonRecurring, value);
            }
        }

        /// <summary>
        /// Gets or sets whether private events are synced
        /// </summary>
        public static bool SyncPrivate
        {
            get
            {
                return Convert.ToBoolean(SchedulerManager.GetActUserCalendarSettings()[StringSyncPrivate, false]);
            }
            set
            {
                SchedulerManager.GetActUserCalendarSettings().Set(StringSyncPrivate, value);
            }
        }

        /// <summary>
        /// Gets or sets whether Outlook.Appointments are importted
        /// </summary>
        public static bool SyncDirectionImport
        {
            get
            {
                return Convert.ToBoolean(SchedulerManager.GetActUserCalendarSettings()[StringSyncDirectionImport, true]);
            }
            set
            {
                SchedulerManager.GetActUserCalendarSettings().Set(StringSyncDirectionImport, value);
            }
        }

        /// <summary>
        /// Gets or sets whether Appointments.Appointmentss are exported
        /// </summary>
        public static bool SyncDirectionExport
        {
            get
            {
                return Convert.ToBoolean(SchedulerManager.GetActUserCalendarSettings()[StringSyncDirectionExport, true]);
            }
            set
            {
                SchedulerManager.GetActUserCalendarSettings().Set(StringSyncDirectionExport, value);
            }
        }

        /// <summary>
        /// Gets or sets whether the Scheduler Synchronization is Activated
        /// </summary>
        public static bool SyncActivated
        {
            get
            {
                // Synchronization stays off until the user enables it.
                return Convert.ToBoolean(SchedulerManager.GetActUserCalendarSettings()[StringSyncActivated, false]);
            }
            set
            {
                SchedulerManager.GetActUserCalendarSettings().Set(StringSyncActivated, value);
            }
        }

        /// <summary>
        /// Gets or sets whether new Appointments are not to be created
        /// </summary>
        public static bool SyncDontCreateNew
        {
            get
            {
                return Convert.ToBoolean(SchedulerManager.GetActUserCalendarSettings()[StringSyncDontCreateNew, false]);
            }
            set
            {
                SchedulerManager.GetActUserCalendarSettings().Set(StringSyncDontCreateNew, value);
            }
        }

        /// <summary>
        /// Gets or sets whether existing Appointments are not to be deleted
        /// </summary>
        public static bool SyncDontDelete
        {
            get
            {
                // Deletion is suppressed by default. Creation is allowed by default, since
                // SyncDontCreateNew defaults to false.
                return Convert.ToBoolean(SchedulerManager.GetActUserCalendarSettings()[StringSyncDontDelete, true]);
            }
            set
            {
                SchedulerManager.GetActUserCalendarSettings().Set(StringSyncDontDelete, value);
            }
        }

        /// <summary>
        /// Gets or sets number of milliseconds, the Scheduler Synchronization time
        /// </summary>
        public static int SyncTimer
        {
            get
            {
                // The cast requires the stored value to be a boxed int. The default is 300000 ms,
                // which is 5 minutes.
                return (int)SchedulerManager.GetActUserCalendarSettings()[StringSyncTimer, 300000];
            }
            set
            {
                SchedulerManager.GetActUserCalendarSettings().Set(StringSyncTimer, value);
            }
        }

        /// <summary>
        /// Gets or sets Datetime of the last synchronisation of appointments from and to Microsoft Outlook
        /// </summary>
        public static DateTime LastSyncTime
        {
            get
            {
                // DateTime.MinValue marks "never synced" when no value is stored.
                return Convert.ToDateTime(SchedulerManager.GetActUserCalendarSettings()[StringLastSyncTime, DateTime.MinValue]);
            }
            set
            {
                // we always set the sync time immediately, saving the settings is deferred
                SchedulerManager.GetActUserCalendarSettings().Set(StringLastSyncTime, value);

                // keep the latest value as ticks, don't use the datetime, this is more performant

                long act = value.Ticks;
                // The stored ticks always hold the latest requested value, so an earlier time
                // set on purpose is kept as well.
                Interlocked.Exchange(ref _LastSyncSaved, act);
                // Only one deferred save is pending at a time. Further sets while it waits only
                // update the stored ticks, and the pending save picks them up.
                if (!WaitToSaveSync)
                {
                    WaitToSaveSync = true;
                    Task.Run(async () =>
                    {
                        try
                        {
                            // this task runs in a threadpool and can be scheduled almost immediately on gui thread again.
                            // wait a bit, it is not very necessary to save so often
                            await Task.Delay((int)Math.Round(Math.Round(new Random().NextDouble() * 2000)));
                            // The save runs on the UI dispatcher, so it is serialized with the
                            // rest of the GUI work. The background thread only provides the delay.
                            App.Current.Dispatcher.BeginInvoke(() =>
                            {
                                try
                                {
                                    // Read the newest ticks on the UI thread. They may differ from
                                    // the stored setting if several setters raced.
                                    DateTime read = new DateTime(_LastSyncSaved);
                                    do
                                    {
                                        // the sync time may have been changed while writing, so we repeat in that case
                                        if (LastSyncTime != read)
                                        {
                                            SchedulerManager.GetActUserCalendarSettings().Set(StringLastSyncTime, read);
                                        }
                                        // Every pass then saves the settings.
                                        {
                                            bool acquired = false;
                                            try
                                            {
                                                // A named mutex is system-wide, so saves from other
                                                // processes using the same name are serialized with
                                                // this one.
                                                acquired = LastSyncTimeMutex.WaitOne();
                                                App.Settings.Save();
                                            }
                                            finally
                                            {
                                                // Release only if ownership was obtained, since
                                                // releasing an unowned mutex throws.
                                                if (acquired)
                                                {
                                                    LastSyncTimeMutex.ReleaseMutex();
                                                }
                                            }
                                        }
                                        // Re-read after saving. If a setter changed the ticks
                                        // meanwhile, the loop runs again so the newer time is also
                                        // written.
                                        read = new DateTime(_LastSyncSaved);
                                    }
                                    while (LastSyncTime != read);
                                }
                                catch (Exception ex) // ok, needed as long as on wonder what save network streams may throw in case of sudden connection down scenario.
                                {
                                    // try saving next time again
                                }
                                finally
                                {
                                    // Cleared in finally, so a failed save does not block future
                                    // saves. The next set of LastSyncTime schedules a new attempt.
                                    WaitToSaveSync = false;
                                }
                            });
                        }
                        catch (Exception ex) // ok, needed as long as on wonder what save network streams may throw in case of sudden connection down scenario.
                        {
                            // Reached only if scheduling itself fails. The flag is reset so later
                            // sets can retry.
                            WaitToSaveSync = false;
                        }
                    });
                }

            }
        }

        /// <summary>
        /// Read and written from both the thread pool and the UI thread without a lock.
        /// _LastSyncSaved holds the latest tick count requested so far.
        /// </summary>
        private static bool WaitToSaveSync = false;
        private static long _LastSyncSaved = 0;

        private static Mutex LastSyncTimeMutex = new Mutex(false, "LastSyncTimeMutex");

        #endregion Properties
    }
}
