/*
 * Backs the sync settings dialog. GetOutlookCalendars loads the calendar list through
 * OutlookSync.GetCalendarListAsync and picks a selection, the properties hold the options the view
 * binds to, and OutlookCommand, given a string parameter, starts a one-off run. Each command first
 * copies the options into SchedulerSettings, where OutlookSync.StartSync later reads them. It then
 * hands the selected calendar to the SchedulerManager in Scheduler, whose callback clears the busy
 * state and shows a result message. The interval is stored in milliseconds and shown as a number
 * of seconds, minutes or hours, with the unit chosen from the millisecond value.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Scheduling;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;
using Priletra.ai.Desktop;
using Priletra.life.Managers.Session;
using Priletra.OutlookSync.Client.Messages;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using static Priletra.common.MainClass;

namespace Priletra.life.Scheduler
{
    public class OutlookSyncSettingsModel : ViewModelBase
    {
        /// <summary>
        /// Filled only by GetOutlookCalendarsEnded, which clears and refills it when a non-empty
        /// list arrives.
        /// </summary>
        public ObservableCollection<CalendarData> OutlookCalendars { get; set; } = new ObservableCollection<CalendarData>();      

        public OutlookSyncSettingsModel()
        {
            // Both delegates receive the command parameter and compare its ToString() with
            // GETDATA, PUTDATA and SYNC.
            OutlookCommand = new RelayCommand(OutlookCommandExecuted, OutlookCommandCanExecute);
        }

        /// <summary>
        /// Stays null until a calendar list is loaded or the view selects an entry; every command
        /// depends on it.
        /// </summary>
        private CalendarData _SelectedCalendar;
        private bool _SynchronizingActivated;
        /// <summary>
        /// _SyncQlOut backs SyncDirectionExport and _SyncOutQl backs SyncDirectionImport; both
        /// directions start out enabled.
        /// </summary>
        private bool _SyncQlOut = true;
        private bool _SyncOutQl = true;
        private bool _SynchronizePrivate = true;
        private bool _SynchronizeRecurring = true;
        private bool _SynchronizeNonRecurring = true;
        /// <summary>
        /// Interval in milliseconds and its display unit in seconds per unit: 1, 60 or 3600 once
        /// IntervallMS has been set, and 0 before that.
        /// </summary>
        private int _IntervallMS;
        private int _IntervallEinheit;
        private bool _DontCreateNew;
        private bool _DontDelete = true;
        private SchedulerManager _Scheduler;

        private RelayCommand outlookCommand;

        public RelayCommand OutlookCommand
        {
            get
            {
                return outlookCommand;
            }
            set
            {
                outlookCommand = value;
            }
        }

        /// <summary>
        /// Each known parameter needs a selected calendar, because ApplySyncSettings and the start
        /// methods read SelectedCalendar.CalendarID; any other parameter disables the command.
        /// </summary>
        private bool OutlookCommandCanExecute(object obj)
        {
            switch (obj.ToString())
            {
                case "GETDATA":
                    return SelectedCalendar != null;                    
                case "PUTDATA":
                    return SelectedCalendar != null;
                case "SYNC":
                    return SelectedCalendar != null;
                default:
                    return false;                   
            }
        }

        private void OutlookCommandExecuted(object obj)
        {
            // Runs before the switch, also for unknown parameters, so SchedulerSettings holds the
            // form's values before any start method runs.
            ApplySyncSettings();
            switch (obj.ToString())
            {
                case "GETDATA":
                    StartImportFromOutlook();
                    break;                
                case "PUTDATA":
                    StartExportToOutlook();
                    break;
                case "SYNC":
                    StartSyncWithOutlook();
                    break;
                default:
                    break;
            }
        }

        private void ApplySyncSettings()
        {
            SchedulerSettings.CalendarId = SelectedCalendar.CalendarID;
            SchedulerSettings.SyncActivated = SynchronizingActivated;
            SchedulerSettings.SyncTimer = IntervallMS;
            SchedulerSettings.SyncDontCreateNew = DontCreateNew;
            SchedulerSettings.SyncDontDelete = DontDelete;            
            SchedulerSettings.SyncNonRecurring = SynchronizeNonRecurring;
            SchedulerSettings.SyncRecurring = SynchronizeRecurring;
            SchedulerSettings.SyncPrivate = SynchronizePrivate;
            SchedulerSettings.SyncDirectionImport = SyncDirectionImport;
            SchedulerSettings.SyncDirectionExport = SyncDirectionExport;
            // After this reset, a later OutlookSync.StartSync reads DateTime.MinValue as the last
            // sync time, unless the value is set again first.
            SchedulerSettings.LastSyncTime = DateTime.MinValue;
        }

        private void StartSyncWithOutlook()
        {
            // The busy state set here is cleared in EndSyncWithOutlook, which
            // SynchronizeWithOutlook receives as its callback.
            SetBusy("Termine werden mit Outlook synchronisiert...");
            Scheduler.SetSyncState("Termine werden mit Outlook synchronisiert...");            
            Scheduler.SynchronizeWithOutlook(SelectedCalendar.CalendarID, EndSyncWithOutlook);
        }

        /// <summary>
        /// Shows a message only when Result.Exception is null; after an error it just clears the
        /// busy state. Missing counts are treated as 0 before being passed to SelectCase together
        /// with texts for none, one and several entries.
        /// </summary>
        private void EndSyncWithOutlook(SyncData Result)
        {
            ClearBusy();
            if (Result.Exception == null)
            {
                Msg.Show("Outlook-Schnittstelle", "Einmalige Synchronisierung",
                    $"Die einmalige Synchronisierung ist abgeschlossen. Es " + Result.SyncedEntryCount.GetValueOrDefault(0).SelectCase("wurde kein Termin", "wurde ein Termin", "wurden {} Termine") + " synchronisiert." + Result.IgnoredArchivedEntryCount.GetValueOrDefault(0).SelectCase("", " Dabei wurde ein archivierter Termin ignoriert.", " Dabei wurden {} archivierte Termine Termin ignoriert"),
                    MsgButtons.OK, MsgIcons.Information, MsgResult.None, null
                    );
            }
        }
        /// <summary>
        /// Uses the same busy text as a full sync but a different SchedulerManager state text;
        /// EndImExportOutlook clears the busy state afterwards.
        /// </summary>
        private void StartExportToOutlook()
        {
            SetBusy("Termine werden mit Outlook synchronisiert...");
            Scheduler.SetSyncState("Termine werden an Outlook übergeben...");
            Scheduler.SynchronizeExportToOutlook(SelectedCalendar.CalendarID, EndImExportOutlook);
        }

        /// <summary>
        /// Shared end handler for import and export. The scheduler page reload and the splash
        /// screen deactivation run whatever the result, and the message reports QLEntryCount rather
        /// than SyncedEntryCount.
        /// </summary>
        private void EndImExportOutlook(SyncData Result)
        {
            ClearBusy();
            
            // Schedulerpage aktualisieren
            BasePage.MustReload(typeof(SchedulerPage), null);
            MainModule.DeactivateSplashScreen();
            // On an error SchedulerManager.SyncEventHandler has already shown it; no success message then.
            if (Result.Exception == null)
            {
                Msg.Show("Outlook-Schnittstelle", "Einmalige Synchronisierung",
                    $"Die einmalige Synchronisierung ist abgeschlossen. Es " + Result.QLEntryCount.GetValueOrDefault(0).SelectCase("wurde kein Termin", "wurde ein Termin", "wurden {} Termine") + " synchronisiert.",
                    MsgButtons.OK, MsgIcons.Information, MsgResult.None, null);
            }
        }

        /// <summary>
        /// Unlike the other two start methods, it sets no busy text, although the shared end
        /// handler still calls ClearBusy.
        /// </summary>
        private void StartImportFromOutlook()
        {            
            Scheduler.SetSyncState("Termine werden von Outlook geholt...");
            Scheduler.SynchronizeImportFromOutlook(SelectedCalendar.CalendarID, EndImExportOutlook);            
        }



        public CalendarData SelectedCalendar
        {
            get { return _SelectedCalendar; }
            set
            {
                _SelectedCalendar = value;
                Changed("SelectedCalendar");
            }
        }

        /// <summary>
        /// Declared async void, so the caller cannot await it; EndAction is the only signal that
        /// loading has finished. When the helper cannot be reached, the error callback shows an
        /// error dialog, and the resulting null list then also triggers the warning in
        /// GetOutlookCalendarsEnded.
        /// </summary>
        public async void GetOutlookCalendars(Action EndAction)
        {
            SetBusy("Outlook-Kalender werden abgerufen...");
            
            CalendarData[] Calendars = await OutlookSync.GetCalendarListAsync(
                ex =>
                {
                    Msg.Show("Outlook-Schnittstelle", "Fehler beim Abrufen der Kalender",
                        "Es trat ein Fehler beim Abrufen der Outlook-Kalender auf. Beachten Sie, dass Microsoft Outlook auf diesem PC installiert und eingerichtet sein muss, damit die Schnittstelle funktioniert. Weiterhin muss Outlook unter demselben Windows-Benutzer laufen, wie Priletra.life. Die Fehleranalyse gibt evtl. Aufschluss über die Fehlerursache.",
                        MsgButtons.OK, MsgIcons.Error, MsgResult.OK, ex);
                });

            GetOutlookCalendarsEnded(Calendars, EndAction);
        }

        private void GetOutlookCalendarsEnded(CalendarData[] Calendars, Action EndAction)
        {
            ClearBusy();
            // Null and empty lists are handled alike: a warning is shown, and OutlookCalendars and
            // the current selection stay as they were.
            if (Calendars == null || !(Calendars?.Any() ?? false))
            {
                Msg.Show("Outlook-Schnittstelle", "Outlook-Schnittstelle",
                                   "Es konnte auf keinen Outlook-Kalender zugegriffen werden. Beachten Sie, dass Microsoft Outlook auf diesem PC installiert und eingerichtet sein muss, damit die Schnittstelle funktioniert. Weiterhin muss mindestens ein Kalender angelegt worden sein.",
                                   MsgButtons.OK, MsgIcons.Warning, MsgResult.None, null);
            }
            else
            {
                OutlookCalendars.Clear();
                foreach (CalendarData Calendar in Calendars)
                {
                    OutlookCalendars.Add(Calendar);
                }
                // LastUsedCalendar is matched as a suffix of CalendarID. If it is empty, an
                // existing selection is kept; if no calendar matches, the search sets the
                // selection to null, so the fallback below applies.
                if (!string.IsNullOrEmpty(LastUsedCalendar))
                {                    
                    SelectedCalendar = OutlookCalendars.FirstOrDefault(x => x.CalendarID.EndsWith(LastUsedCalendar));
                }
                if(SelectedCalendar==null)
                {
                    // First() cannot throw here, because this branch is reached only with at least
                    // one calendar in the list.
                    SelectedCalendar = OutlookCalendars.First();
                }
            }
            // Called on both the warning path and the success path.
            EndAction?.Invoke();
        }

        public bool SynchronizingActivated
        {
            get { return _SynchronizingActivated; }
            set
            {
                _SynchronizingActivated = value;
                Changed("SynchronizingActivated");
            }
        }

        /// <summary>
        /// The setters for both directions also announce DontDeleteEnabled and DontDelete, because
        /// DontDeleteEnabled is computed from the two directions.
        /// </summary>
        public bool SyncDirectionExport
        {
            get { return _SyncQlOut; }
            set {               
                _SyncQlOut = value;
                Changed("SyncDirectionExport");
                Changed("DontDeleteEnabled");
                Changed("DontDelete");               
            }
        }

        public bool SyncDirectionImport
        {
            get { return _SyncOutQl; }
            set
            {                
                _SyncOutQl = value;
                Changed("SyncDirectionImport");
                Changed("DontDeleteEnabled");
                Changed("DontDelete");                
            }
        }

        public bool SynchronizePrivate
        {
            get { return _SynchronizePrivate; }
            set
            {
                _SynchronizePrivate = value;
                Changed("SynchronizePrivate");
            }
        }

        public bool SynchronizeRecurring
        {
            get { return _SynchronizeRecurring; }
            set
            {
                _SynchronizeRecurring = value;
                Changed("SynchronizeRecurring");
            }
        }

        public bool SynchronizeNonRecurring
        {
            get { return _SynchronizeNonRecurring; }
            set
            {
                _SynchronizeNonRecurring = value;
                Changed("SynchronizeNonRecurring");
            }
        }

        /// <summary>
        /// Setting the milliseconds also picks the display unit: at least 5,400,000 ms (90 minutes)
        /// uses hours, at least 90,000 ms (90 seconds) uses minutes, and anything smaller uses
        /// seconds. Example: 7,200,000 ms gives unit 3600 and Intervall 2, 120,000 ms gives unit 60
        /// and Intervall 2, and 45,000 ms gives unit 1 and Intervall 45. No change notice is raised
        /// for IntervallMS itself.
        /// </summary>
        public int IntervallMS
        {
            get { return _IntervallMS; }
            set
            {
                if (value >= 5400000)
                {
                    IntervallEinheit = 3600;
                }
                else
                {
                    if (value >= 90000)
                    {
                        IntervallEinheit = 60;
                    }
                    else
                    {
                        IntervallEinheit = 1;
                    }
                }
                _IntervallMS = value;
            }
        }

        /// <summary>
        /// Interval in the current unit. The getter divides the milliseconds by the unit and by
        /// 1000; the setter multiplies back and floors, so with unit 60 a value of 1.5 stores
        /// 90,000 ms. The setter writes the field directly, so setting Intervall never changes
        /// IntervallEinheit.
        /// </summary>
        public double Intervall
        {
            get { return (double)_IntervallMS / (double)IntervallEinheit / 1000.0; }
            set
            {
                _IntervallMS = (int)Math.Round(Math.Floor(value * IntervallEinheit * (double)1000));
                Changed("Intervall");
            }
        }

        /// <summary>
        /// Changing the unit keeps the milliseconds and reinterprets them, which is why Intervall
        /// is announced too: 120,000 ms reads as 2 with unit 60 and as 120 with unit 1.
        /// </summary>
        public int IntervallEinheit
        {
            get { return _IntervallEinheit; }
            set
            {
                _IntervallEinheit = value;
                Changed("IntervallEinheit");
                Changed("Intervall");
            }
        }

        public bool DontCreateNew
        {
            get { return _DontCreateNew; }
            set
            {
                _DontCreateNew = value;
                Changed("DontCreateNew");
            }
        }

        public bool DontDelete
        {
            get { return _DontDelete; }
            set
            {
                _DontDelete = value;
                Changed("DontDelete");
            }
        }

        /// <summary>
        /// Deleting can be switched off only when at least one direction is off. This matches
        /// OutlookSync.StartSync, which sends DontDelete as false whenever both directions are on.
        /// </summary>
        public bool DontDeleteEnabled
        {
            get
            {
                return !SyncDirectionImport || !SyncDirectionExport;
            }
        }

        /// <summary>
        /// Must be assigned before any command runs, because the start methods call it without a
        /// null check.
        /// </summary>
        public SchedulerManager Scheduler
        {
            get { return _Scheduler; }
            set { _Scheduler = value; }
        }

        /// <summary>
        /// Compared as a suffix of CalendarID when a calendar list arrives.
        /// </summary>
        public string LastUsedCalendar { get; set; }
        public ResourceItem CurrentResource { get; set; }

        protected override bool ChangeTrackingEnabled
        {
            get { return false; }
        }
    }
}
