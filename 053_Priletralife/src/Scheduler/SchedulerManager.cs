/*
 * Coordinates the scheduler side of the application: one shared static SchedulerData store, the
 * DevExpress SchedulerControl events on the pane control, a periodic refresh and the Outlook
 * synchronisation. Refresh and loading are requested by sending SchedulerMessage objects through
 * the default DevExpress messenger, and the store receives them from there. Sync requests go to
 * OutlookSync, and every start, end or error report comes back through SyncEventHandler. That
 * handler drives the synchronisation-mode events, completes the one pending caller callback and
 * can ask the user to retry or switch off automatic sync. The static Data and pane control are
 * shared by every SchedulerManager instance, and AddTermin needs IsInitialized to be true before
 * it can build an appointment directly.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Scheduling;
using DevExpress.Xpf.Scheduling.VisualData;
using Microsoft.Data.SqlClient;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.OutlookSync.Client;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Threading;
using Raldero.Infrastructure.Collections;
using Raldero.Infrastructure.Extensions;
using static Priletra.OutlookSync.Client.ComBase;
using Priletra.OutlookSync.Client.Messages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Threading;

namespace Priletra.life.Scheduler
{
    public class SchedulerManager
    {
        private static readonly IMessenger Messenger = DevExpress.Mvvm.Messenger.Default;

        /// <summary>
        /// Single store shared by all instances and all static helpers; the label helpers below
        /// throw InvalidOperationException while it or its Labels list is null.
        /// </summary>
        internal static SchedulerData Data = ViewModelSource.Create<SchedulerData>();
        /// <summary>
        /// Kept as one static delegate instance because TaskManager schedules, suspends and resumes
        /// the task by this reference. When it runs, it switches to the UI dispatcher and sends one
        /// LoadAppointments message for each resource whose IsVisible is true.
        /// </summary>
        private static Action RefreshAction = new Action(() =>
        {
            App.Dispatcher.Invoke(new Action(() =>
            {
                foreach (var item in Data.Resources.Where(r => r.IsVisible))
                    SchedulerManager.Messenger.Send(new SchedulerMessage(SchedulerMessageAction.LoadAppointments, item));
            }));
        });

        public bool IsInSynchronizationMode { get; set; }
        public ResourceModel CurrentResource { get; set; }

        public bool KeepOutlookSynchron { get; set; }

        /// <summary>
        /// Sends the request through the messenger and does not load anything itself; the optional
        /// action travels inside the message.
        /// </summary>
        public static void LoadResources(Action resourcesLoadedAction = null) =>
            Messenger.Send(new SchedulerMessage(SchedulerMessageAction.LoadResources, resourcesLoadedAction));

        /// <summary>
        /// Returns the caller's own section of the Outlook calendar settings and creates whatever
        /// is missing first, so callers can index it without null checks.
        /// </summary>
        internal static KeyValueDictionary<string, object> GetActUserCalendarSettings()
        {
            // Doubled braces in the interpolated string are literal braces, so user id 42 gives
            // the section key "{User:42}".
            string CalSettingsSection = $"{{User:{IdentityManager.User.UserId}}}";

            if (App.Settings.OutlookSyncCalendars == null)
                App.Settings.OutlookSyncCalendars = new NestedStringDictionary();

            // A new section is seeded with a single "CalendarId" entry whose value is null.
            if (!App.Settings.OutlookSyncCalendars.ContainsKey(CalSettingsSection))
                App.Settings.OutlookSyncCalendars.Add(CalSettingsSection, "CalendarId", null);

            return App.Settings.OutlookSyncCalendars[CalSettingsSection];
        }

        /// <summary>
        /// Checked by TaskManager before each scheduled run, so no refresh runs while nobody is
        /// logged in.
        /// </summary>
        private bool CanExecuteAutomaticRefresh() => IdentityManager.IsLoggedIn;
        /// <summary>
        /// The first run is due N minutes from now and the task then repeats every N minutes. For
        /// example, SchedulerRefreshIntervalMinutes = 15 gives a first run in 15 minutes and a
        /// TimeSpan(0, 15, 0) period; a value of 0 or less schedules nothing.
        /// </summary>
        internal void InitializeAutomaticRefresh()
        {
            // one time: in xx minutes / every xx minutes
            if (App.Settings.SchedulerRefreshIntervalMinutes > 0)
                TaskManager.AddScheduled(RefreshAction, CanExecuteAutomaticRefresh, DateTime.Now.AddMinutes(App.Settings.SchedulerRefreshIntervalMinutes),
                    new TimeSpan(0, App.Settings.SchedulerRefreshIntervalMinutes, 0));
        }
        /// <summary>
        /// Pauses both the refresh task and the Outlook sync; ResumeAutomaticRefresh below undoes
        /// both.
        /// </summary>
        internal void SuspendAutomaticRefresh()
        {
            TaskManager.SuspendTasks(RefreshAction);

            SuspendSynchronisation(); // auch Synchronisation mit Outlook suspednieren
        }
        /// <summary>
        /// Outlook sync restarts only if SyncActivated is set and the current user has a resource,
        /// as checked in ResumeSynchronisation.
        /// </summary>
        internal void ResumeAutomaticRefresh()
        {
            TaskManager.ResumeTasks(RefreshAction);

            ResumeSynchronisation(); // auch Synchronisation mit Outlook erneut starten
        }

        public static bool IsInitialized { get; set; }

        public event BeginLoadingDataEventHandler BeginLoadingData;
        public event LoadingDataCancelledEventHandler LoadingDataCancelled;
        public event DataLoadedEventHandler DataLoaded;

        public delegate void BeginLoadingDataEventHandler(object sender, EventArgs e);
        public delegate void LoadingDataCancelledEventHandler(object sender, EventArgs e);
        public delegate void DataLoadedEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Resource keys have the form "USER:&lt;id&gt;" or "TEAM:&lt;id&gt;", so user 42 gives
        /// "USER:42". With no ActUser the key is just "USER:", which matches no user resource.
        /// </summary>
        public static string GetActUserResource() => "USER:" + MainModule.ActUser?.UserId;
        public static string GetUserResource(int UserID) => $"USER:" + UserID;
        public static string GetTeamResource(int TeamID) => $"TEAM:" + TeamID;

        /// <summary>
        /// First throws InvalidOperationException when the current user has no resource in
        /// Data.Resources.
        /// </summary>
        private int GetCurrentRessourceID() => Data.Resources.First(x => x.ResourceID == GetActUserResource()).ID;
        /// <summary>
        /// Returns the numeric ID rather than the "USER:" key, or null when no matching resource is
        /// loaded. Every sync entry point checks it first.
        /// </summary>
        private int? TryGetCurrentRessourceID() => Data.Resources.FirstOrDefault(x => x.ResourceID == GetActUserResource())?.ID;

        public void Close()
        {
            Data.Close();
        }

        /// <summary>
        /// The page control is only stored; handlers are attached only to the static pane control.
        /// </summary>
        private SchedulerControl SchedulerPageControl;
        private static SchedulerControl SchedulerPaneControl;
        public void SetSchedulerPageControl(SchedulerControl control)
        {
            if (!Equals(SchedulerPageControl, control))
            {
                SchedulerPageControl = control;
            }
        }

        /// <summary>
        /// The Equals guard keeps a second call with the same control from subscribing every
        /// handler twice. The old control is detached before the switch so that it no longer feeds
        /// Data.
        /// </summary>
        public void SetSchedulerPaneControl(SchedulerControl control)
        {
            if (!Equals(SchedulerPaneControl, control))
            {
                if (SchedulerPaneControl != null)
                    RemoveSchedulerHandlers(SchedulerPaneControl);

                SchedulerPaneControl = control;

                AddSchedulerHandlers(control);
            }
        }

        /// <summary>
        /// Routes the control's events either to the shared Data store or to this manager's
        /// handlers. RemoveSchedulerHandlers must list exactly the same pairs, or a replaced
        /// control would keep calling into them.
        /// </summary>
        private void AddSchedulerHandlers(SchedulerControl control)
        {
            control.VisibleIntervalsChanged += Data.VisibleIntervalsChanged;
            control.RemindersWindowShowing += Data.RemindersWindowShowing;
            control.AppointmentWindowShowing += AppointmentWindowShowing;          
            control.InitNewAppointment += InitNewAppointment;
            control.RecurrenceWindowShowing += RecurrenceWindowShowing;

            control.AppointmentAdding += Data.AppointmentAdding;
            control.AppointmentAdded += Data.AppointmentAdded;

            control.AppointmentRemoving += Data.AppointmentRemoving;
            control.AppointmentRemoved += Data.AppointmentRemoved;

            control.AppointmentEditing += Data.AppointmentEditing;
            control.AppointmentEdited += Data.AppointmentEdited;

            control.AppointmentRestoring += Data.AppointmentRestoring;
            control.AppointmentRestored += Data.AppointmentRestored;
        }

        private void RemoveSchedulerHandlers(SchedulerControl control)
        {
            control.VisibleIntervalsChanged -= Data.VisibleIntervalsChanged;
            control.RemindersWindowShowing -= Data.RemindersWindowShowing;
            control.AppointmentWindowShowing -= AppointmentWindowShowing;          
            control.InitNewAppointment -= InitNewAppointment;

            control.RecurrenceWindowShowing -= RecurrenceWindowShowing;

            control.AppointmentAdding -= Data.AppointmentAdding;
            control.AppointmentAdded -= Data.AppointmentAdded;

            control.AppointmentRemoving -= Data.AppointmentRemoving;
            control.AppointmentRemoved -= Data.AppointmentRemoved;

            control.AppointmentEditing -= Data.AppointmentEditing;
            control.AppointmentEdited -= Data.AppointmentEdited;

            control.AppointmentRestoring -= Data.AppointmentRestoring;
            control.AppointmentRestored -= Data.AppointmentRestored;
        }

        public static void SuspendReminder() => ChangeReminders(false);

        public static void ResumeReminder() => ChangeReminders(true);

        /// <summary>
        /// Reminders are switched only on the pane control; when no pane control is set yet, the
        /// call has no effect.
        /// </summary>
        private static void ChangeReminders(bool Active)
        {
            if (SchedulerPaneControl != null)
                ChangeReminder(SchedulerPaneControl, Active);
        }

        private static void ChangeReminder(SchedulerControl c, bool Active)
        {
            c.AllowReminders = Active;
        }

        /// <summary>
        /// A single args object is passed to the started and ended events and carries StateText.
        /// State set with SetSyncState is therefore visible to every later event until it is
        /// overwritten.
        /// </summary>
        internal SynchronizationProgressEventArgs CommonSyncEventArgs = new SynchronizationProgressEventArgs();

        /// <summary>
        /// Raised from SyncEventHandler when a start notice arrives. The syncstart argument is not
        /// stored here.
        /// </summary>
        internal void StartSynchronizationMode(DateTime syncstart)
        {
            IsInSynchronizationMode = true;
            SynchronizationStarted?.Invoke(this, CommonSyncEventArgs);
        }

        internal void EndSynchronizationMode()
        {
            IsInSynchronizationMode = false;
            SynchronizationEnded?.Invoke(this, CommonSyncEventArgs);
        }

        /// <summary>
        /// Starts the automatic Outlook sync for the current user's resource ID. Errors it reports
        /// are sent to SyncEventHandler as SyncData that carries only the exception.
        /// </summary>
        internal void ResumeSynchronisation()
        {
            int? id = TryGetCurrentRessourceID();
            if (SchedulerSettings.SyncActivated && id.HasValue)
                OutlookSync.StartSync(id.Value, ex => SyncEventHandler(new Priletra.OutlookSync.Client.Messages.SyncData { Exception = ex }));
        }

        internal void SuspendSynchronisation()
        {
            OutlookSync.StopSync();
        }

        /// <summary>
        /// Counts open appointment windows across the whole process. Interlocked keeps concurrent
        /// open and close calls from losing counts, and a value above zero stops SyncEventHandler
        /// from forcing a page reload.
        /// </summary>
        private static int OpenWindows = 0;
        public static void AppointmentOpened() => Interlocked.Increment(ref OpenWindows);
        public static void AppointmentClosed() => Interlocked.Decrement(ref OpenWindows);
        public static bool IsAppointmentWindowOpen() => OpenWindows > 0;

        public event SynchronizationProgressEventHandler SynchronizationProgress;
        public event SynchronizationStartedEventHandler SynchronizationStarted;
        public event SynchronizationEndedEventHandler SynchronizationEnded;

        public delegate void SynchronizationProgressEventHandler(object sender, SynchronizationProgressEventArgs e);
        public delegate void SynchronizationStartedEventHandler(object sender, SynchronizationProgressEventArgs e);
        public delegate void SynchronizationEndedEventHandler(object sender, SynchronizationProgressEventArgs e);

        internal void SetSyncState(string Text) => CommonSyncEventArgs.StateText = Text;
        internal string GetSyncState() => CommonSyncEventArgs.StateText;

        /// <summary>
        /// Holds at most one pending caller callback. A new Synchronize* call overwrites an earlier
        /// one that has not yet completed, and SyncEventHandler or the retry path invokes it once
        /// and then clears it.
        /// </summary>
        Action<SyncData> Callback;

        /// <summary>
        /// Runs a one-off sync for the given Outlook calendar, with both flags true. When the
        /// current user has no resource, Outlook is not contacted and the callback is called at
        /// once with an empty SyncData that carries no exception.
        /// </summary>
        public void SynchronizeWithOutlook(string CalendarID, Action<SyncData> Callback)
        {
            int? id = TryGetCurrentRessourceID();
            if (id.HasValue)
            {
                this.Callback = Callback;
                OutlookSync.SynchronWithOutlookASync("Outlook-Synchronisierung", id.Value, CalendarID, true, true,
                    ex => SyncEventHandler(new Priletra.OutlookSync.Client.Messages.SyncData { Exception = ex }), 5, 3000);
            }
            else
                Callback(new SyncData());
        }
        /// <summary>
        /// Same flow as SynchronizeWithOutlook, but the flags are true and false, and the label
        /// passed on is "Outlook-Import".
        /// </summary>
        public void SynchronizeImportFromOutlook(string CalendarID, Action<SyncData> Callback)
        {
            int? id = TryGetCurrentRessourceID();
            if (id.HasValue)
            {
                this.Callback = Callback;
                OutlookSync.SynchronWithOutlookASync("Outlook-Import", id.Value, CalendarID, true, false,
                    ex => SyncEventHandler(new Priletra.OutlookSync.Client.Messages.SyncData { Exception = ex }), 5, 3000);
            }
            else
                Callback(new SyncData());
        }
        /// <summary>
        /// Same flow again, with the flags false and true and the label "Outlook-Export".
        /// </summary>
        public void SynchronizeExportToOutlook(string CalendarID, Action<SyncData> Callback)
        {
            int? id = TryGetCurrentRessourceID();
            if (id.HasValue)
            {
                this.Callback = Callback;
                OutlookSync.SynchronWithOutlookASync("Outlook-Export", id.Value, CalendarID, false, true,
                    ex => SyncEventHandler(new Priletra.OutlookSync.Client.Messages.SyncData { Exception = ex }), 5, 3000);
            }
            else
                Callback(new SyncData());
        }

        /// <summary>
        /// Activate the bi-directional automatic synchronization with Outlook and does a first synchronization.
        /// </summary>
        internal void InitSynchronisation()
        {
            ResumeSynchronisation();
        }

        /// <summary>
        /// In any case StopSync() is called inside this method.
        /// </summary>
        private bool DeaktivateAutoSyncOnError(int? RessourceID, string MsgText, Exception ex)
        {
            // An explicit resource ID takes precedence over the current user's. If neither is
            // available, no dialog is shown and the method goes straight to stopping the sync.
            var id = RessourceID ?? TryGetCurrentRessourceID();
            if (id.HasValue)
            {
                // The exception text is added to the dialog only when it is shorter than 140
                // characters; longer messages are left to the attached error analysis.
                MsgResult result = Msg.ShowThreadWait("Outlook-Schnittstelle", "Automatische Synchronisierung", MsgText + "<br/><br/>" +
                    (ex.Message.Length < 140 ? ex.Message + "<br/><br/>" : "") +
                    "Klicken Sie auf \"Deaktivieren\", um die Synchronisierung für diese Sitzung abzuschalten oder auf \"Wiederholen\", um " +
                    "die Synchronisierung erneut zu starten. Im letzteren Fall erscheint diese Fehlermeldung erneut, wenn das Problem nicht behoben wurde.",
                    new MsgCustomButtons { MsgButtons = MsgButtons.ButtonAndDeny, Button1Content = "Wiederholen", Button2Content = "Deaktivieren" },
                    MsgIcons.Icon, MsgResult.Cancel, ex);

                // Button1 is the "Wiederholen" (retry) button and restarts the automatic sync. Its
                // error callback calls this method again, so each new failure asks the user once
                // more.
                if (result == MsgResult.Button1)
                {
                    // Wiederholen:
                    OutlookSync.StartSync(id.Value, newex =>
                    {
                        // A true result means the user chose to deactivate on the repeated error.
                        // Only then is the pending caller callback completed with that error and
                        // cleared.
                        if (DeaktivateAutoSyncOnError(RessourceID, $"Es trat ein Fehler bei der Synchronisation des Kalenders mit Microsoft Outlook auf. Die Fehleranalyse enthält " +
                            $"Detailangaben hierzu.", newex))
                        {
                            Callback?.Invoke(new SyncData { Exception = newex });
                            Callback = null;
                        }
                    });
                    // On retry the sync stays running, so StopSync is skipped. SyncEventHandler
                    // ignores this result; only the nested retry callback uses it.
                    return false;
                }
            }

            // Reached after "Deaktivieren", after any other dialog result, or when no resource ID
            // could be found.
            OutlookSync.StopSync(); // Synchronisation unterbinden (für diese Sitzung)
            return true;
        }

        /// <summary>
        /// Single sink for every report from OutlookSync. An exception leads to logging and a
        /// dialog; a report without an end time marks the start; a report with an end time records
        /// LastSyncTime. Every path except the start notice then ends synchronisation mode,
        /// completes the pending callback and may reload the scheduler page.
        /// </summary>
        internal void SyncEventHandler(SyncData info)
        {
            if (info.Exception != null)
            {
                // Exceptions can arrive either as a live COMException or as a deserialised wrapper
                // that keeps the original type and HResult, so both forms are checked.
                var DotNetException = info.Exception as ExceptionConverter.DeserializedException;
                var ComException = info.Exception as COMException;

                string MsgText;
                // This specific HResult, which the log text calls E_ABORT, gets its own message.
                // Any other COM error falls to the second branch, and all non-COM errors fall to
                // the third.
                if ((ComException?.ErrorCode == -2147467260) || (DotNetException?.ExceptionType == typeof(COMException) && DotNetException.HResult == -2147467260))
                {
                    Log.Error((info.OneTime ? "Manuelle" : "Automatische") + " Synchronisierung mit Outlook endet mit COM-Fehler E_ABORT: " + info.Exception.GetLastInnerException().Message);
                    MsgText = $"Microsoft Outlook hat die Synchronisation abgebrochen.<br/>Entweder hat Priletra.life nicht genügend "
                                + $"Berechtigungen oder der Vorgang wurde aus anderen Gründen abgebrochen.<br/>Die Fehleranalyse enthält "
                                + $"evtl. Detailangaben hierzu.";
                }
                else if (ComException != null || DotNetException?.ExceptionType == typeof(COMException))
                {
                    Log.Error($"{(info.OneTime ? "Manuelle" : "Automatische")} Synchronisierung mit Outlook endet mit COM-Fehler {ComException?.ErrorCode ?? DotNetException.HResult}: {info.Exception.GetLastInnerException().Message}");
                    MsgText = "Es trat ein Fehler bei der Kommunikation mit Microsoft Outlook auf."
                                + "<br/>Die Fehleranalyse enthält evtl. Detailangaben hierzu.";
                }
                else
                {
                    Log.Error((info.OneTime ? "Manuelle" : "Automatische") + " Synchronisierung mit Outlook endet mit Fehler: " + info.Exception.GetLastInnerException().Message);
                    MsgText = "Es trat ein Fehler bei der Synchronisation des Kalenders mit Microsoft Outlook auf. Die Fehleranalyse enthält "
                      + $"Detailangaben hierzu.";
                }

                // A one-time sync only shows the error. An automatic sync offers retry or
                // deactivate, and takes the resource ID from the text after the last underscore of
                // PriletraCalendarID, so "X_17" gives 17; a non-numeric tail makes int.Parse
                // throw.
                if (info.OneTime)
                    Msg.ShowThreadWait("Outlook-Schnittstelle", "Einmalige Synchronisierung", MsgText, MsgButtons.Ok, MsgIcons.Icon, MsgResult.Cancel, info.Exception);
                else
                    DeaktivateAutoSyncOnError(string.IsNullOrWhiteSpace(info.PriletraCalendarID) ? null : int.Parse(info.PriletraCalendarID.Split('_').Last()), MsgText, info.Exception);
            }
            else
            {
                // A report without an end time is the start notice. It switches on synchronisation
                // mode and returns early, so the callback is not invoked until the final report.
                if (info.end == null)
                {
                    if (info.OneTime)
                        Log.Info("Manuelle Synchronisierung mit Outlook beginnt.");
                    else
                        Log.Trace("Automatische Synchronisierung mit Outlook beginnt.");

                    StartSynchronizationMode(info.start);
                    return;
                }
                else if (info.OneTime)
                    Log.Info("Manuelle Synchronisierung mit Outlook endet ohne Fehler.");
                else
                    Log.Trace("Automatische Synchronisierung mit Outlook endet ohne Fehler.");

                // Only a sync that finished without error updates LastSyncTime, and it stores the
                // reported start time.
                SchedulerSettings.LastSyncTime = info.start;
            }

            EndSynchronizationMode();

            // Errors reach the caller here as well, because the error branch also falls through to
            // this point.
            Callback?.Invoke(info);
            Callback = null;
            // letzte Seite aktualisieren, falls Scheduler-Page geöffnet und nicht ein Termin geöffnet ist
            if (!IsAppointmentWindowOpen() && info.OLEntryCount > 0 && info.QLEntryCount > 0 && info.SyncedEntryCount > 0)
                BasePage.MustReload(typeof(SchedulerPage));
        }

        /// <summary>
        /// Archiviert mehrere Termin-Einträge
        /// </summary>
        /// <param name="Items">Archivierende Termin-Einträge</param>
        /// <param name="EndAction">Action nach Abschluss. Als Parameter wird die Exception an den Aufrufer übergeben.</param>
        internal void ArchiveItemsAsync(List<AppointmentModel> Items, Action<Exception> EndAction)
        {
            Exception Result = null;
            try
            {
                using (QlDataContext ctx = ConnectionManager.NewDataContext())
                {
                    // Builds a comma-joined list of IDs for the IN clause, so IDs 3, 8 and 9 give
                    // "IN (3,8,9)". A single UPDATE marks them all archived with the current time
                    // and the user's acronym.
                    var Ids = Items.Select(i => i.ID);
                    ctx.ExecuteStoreCommand("UPDATE QBASE.SchedulerAppointments SET TechDatenArchiviert=@Archiviert,TechDatenArchiviertDatum=@Datum,TechDatenArchiviertUser=@User " +
                                            "WHERE UniqueId IN (" + string.Join(",", Ids) + ") ",
                            new SqlParameter("@Archiviert", true), new SqlParameter("@Datum", DateTime.Now), new SqlParameter("@User", MainModule.ActUser.Acronym));
                }
            }
            catch (Exception ex)
            {
                Result = ex;
            }

            // Runs once on success (null) or on failure (the caught exception), on the calling
            // thread and after the data context has been disposed.
            EndAction?.Invoke(Result);
        }

        #region EventHandler	
        /// <summary>
        /// Cancels the appointment window unless the user has both the page save right and the
        /// "Termine_ADDEDITDEL" command right. The view model is attached even when the window is
        /// cancelled.
        /// </summary>
        private void AppointmentWindowShowing(object sender, AppointmentWindowShowingEventArgs e)
        {
            e.Cancel = !MainModule.RightManager().AllowSavePage(typeof(SchedulerPage)) ||
                       !MainModule.RightManager().AllowCommand(typeof(SchedulerPage), "Termine_ADDEDITDEL");

            e.Window.DataContext = new AppointmentWindowViewModel(e.Appointment, (SchedulerControl)sender);
        }

        /// <summary>
        /// Applies the same defaults that AddTermin applies to new appointments created through the
        /// control.
        /// </summary>
        private void InitNewAppointment(object sender, AppointmentItemEventArgs e)
        {
            SetAppointmentDefaults(e.Appointment, Data);
        }

        /// <summary>
        /// The recurrence editor works on the view model of the first open AppointmentWindow. If no
        /// such window is open, showing the recurrence editor is cancelled.
        /// </summary>
        private void RecurrenceWindowShowing(object sender, RecurrenceWindowShowingEventArgs e)
        {
            AppointmentWindow appointmentWindow = App.Windows.OfType<AppointmentWindow>().FirstOrDefault();
            if (appointmentWindow != null)
            {
                AppointmentWindowViewModel appointmentroot = (AppointmentWindowViewModel)appointmentWindow.DataContext;
                e.Window.DataContext = new RecurrenceEditViewModel(appointmentroot);
            }
            else
            {
                e.Cancel = true;
            }
        }
        #endregion

        #region Defaults
        /// <summary>
        /// Label 0 and status 2 are the starting values; AddTermin may replace the label later. The
        /// time zone is the local system zone, and DataStore is not read.
        /// </summary>
        public static void SetAppointmentDefaults(AppointmentItem Appointment, SchedulerData DataStore)
        {
            Appointment.LabelId = 0;
            Appointment.StatusId = 2;

            Appointment.TimeZoneId = System.TimeZoneInfo.Local.Id;
        }
        #endregion

        /// <summary>
        /// Builds an appointment on the pane control, fills participants, resource, label and
        /// reminder, and opens it when ShowTermin is true. If the scheduler is not initialised yet,
        /// it hands the whole call to InitializeScheduler as a closure and returns without doing
        /// anything else.
        /// </summary>
        public void AddTermin(int SourceId, AppointmentParticipantTypes? SourceType, string SourceName, string SourceNote, bool ShowTermin, string Titel, DateTime Startzeit, DateTime? Endzeit = null, bool Ganztagstermin = false,
            string Beschreibung = "", TimeSpan? Erinnerung = null, string KategorisierungContains = "ohne Kategorisierung")
        {
            // InitializeScheduler wird aufgerufen, falls SchedulerDaten nicht schon geladen sind, dann wird der Termin immer noch angezeigt.
            if (!IsInitialized)
            {
                // The closure repeats this call with identical arguments once the scheduler has
                // finished initialising.
                Action OnSchedulerInit = () => { AddTermin(SourceId, SourceType, SourceName, SourceNote, ShowTermin, Titel, Startzeit, Endzeit, Ganztagstermin, Beschreibung, Erinnerung, KategorisierungContains); };
                MainModule.GetMainWindow().ViewModel.InitializeScheduler(OnSchedulerInit);
                return;
            }

            // Neuer AppointmentEintrag
            var appointment = SchedulerPaneControl.CreateAppointmentItem();
            // The created item wraps an AppointmentModel, which is used below to set the
            // participant list directly.
            var model = (AppointmentModel)appointment.SourceObject;

            SchedulerManager.SetAppointmentDefaults(appointment, Data);
            appointment.Subject = Titel;
            appointment.Description = Beschreibung;    //OL: Body
            appointment.CustomFields["DescriptionHtml"] = Beschreibung;
            appointment.StatusId = 2; //OL: OLBusyStatus

            appointment.LabelId = 0;

            // All-day appointments keep local calendar dates: a start at 14:30 becomes midnight of
            // that day. Without an Endzeit, the end equals the start, so the appointment spans a
            // single day.
            if (Ganztagstermin)
            {
                appointment.AllDay = true;
                appointment.Start = Startzeit.Date;  //OL: OLStartDate
                appointment.End = Endzeit.GetValueOrDefault(Startzeit).Date;
            }
            else
            {
                appointment.AllDay = false;
                // Timed appointments are stored in UTC. Without an Endzeit, start and end are the
                // same instant, giving a zero-length appointment.
                appointment.Start = Startzeit.ToUniversalTime();
                appointment.End = Endzeit.GetValueOrDefault(Startzeit).ToUniversalTime();
            }

            // Teilnehmer-Liste muss intern gelesen werden, kann aber von außen gesetzt werden
            if (SourceType != null)
            {
                // Participants are added only when a SourceType is given. The active person comes
                // first when one exists, followed by the source person or object.
                List<AppointmentParticipantModel> Participants = new List<AppointmentParticipantModel>();

                var akutalDieserWinPerson = MainModule.TeilnehmerOperations.GetActive();
                if (akutalDieserWinPerson != null)
                {
                    // aktueller Win-User ist immer dabei
                    Participants.Add(new AppointmentParticipantModel
                    {
                        Type = AppointmentParticipantTypes.Teilnehmer,
                        ParticipantID = akutalDieserWinPerson.ID,
                        Name = akutalDieserWinPerson.Data.ToName(NameType.NameFormat.NachnameVorname)
                    });
                }

                Participants.Add(new AppointmentParticipantModel
                {
                    Type = SourceType.Value,
                    ParticipantID = SourceId,
                    Name = SourceName,
                    Note = SourceNote
                });

                // Each participant is serialised on its own, and the resulting strings are
                // serialised as a JSON array of strings. Readers of "ParticipantsSerialized" must
                // therefore decode twice.
                appointment.CustomFields["ParticipantsSerialized"] = JsonSerializer.Serialize(Participants.Select(p => JsonSerializer.Serialize(p)));
                model.Participants = Participants;
            }
            // Suche, ob für diesen WindowsUserLogonName SchedulerRessource schon existiert, falls nicht, erstellen.
            // Hierfür, aktuellen DB-Stand holen. ResourceID zeigt auf Namen dieses Teilnehmers und ist daher eindeutig zu nehmen.
            string UserIdString = GetUserResource(MainModule.GetRightsManager().User.UserId);
            // Reads the current database state rather than Data.Resources to find the user's
            // resource row, ignoring rows marked as deleted.
            using (var ctx = ConnectionManager.NewDataContext())
            {
                var Resource = ctx.SchedulerResources.Where(x => x.ResourceID == UserIdString && x.TechDaten.Geloescht == false).ToList();

                // When the user has no resource yet, one is created and saved, and it becomes the
                // first list entry used below.
                if (Resource.Count == 0)
                {
                    Resource.Add(new SchedulerResources { ResourceID = UserIdString, ResourceName = MainModule.GetRightsManager().User.UserName, LongName = "Kalender von " + MainModule.GetRightsManager().User.UserName });
                    ctx.SchedulerResources.Add(Resource.First());
                    ctx.SaveChanges();
                }

                // Uses the resource row's UniqueID. The fallback keeps the control's default
                // ResourceId only when the list is still empty.
                appointment.ResourceId = Resource.FirstOrDefault()?.UniqueID ?? appointment.ResourceId;
            }

            // Kategorie suchen
            var LabelRed = Data.Labels.FirstOrDefault(x => x.Bezeichnung.Trim().ToLower() == KategorisierungContains.Trim().ToLower());
            // The label must match the category name exactly, apart from case and surrounding
            // spaces. With no match, LabelId stays 0.
            if (LabelRed != null)
                appointment.LabelId = LabelRed.ID;

            // manuelle kurzzeitige Erinnerung als Override setzen
            if (Erinnerung != null)
            {
                // The given lead time is added as an extra reminder on the new appointment.
                var reminder = appointment.CreateNewReminder();
                reminder.TimeBeforeStart = Erinnerung.Value;
                appointment.Reminders.Add(reminder);
            }

            if (ShowTermin)
                SchedulerPaneControl.ShowAppointmentWindow(appointment);
        }

        #region c
        /// <summary>
        /// Returns the ID of the first label whose name matches, ignoring case, any entry of a
        /// semicolon-separated Outlook category string. For example, "Privat; Arbeit" matches a
        /// label named "arbeit". Null or empty input returns null before the initialisation check
        /// is reached.
        /// </summary>
        public static int? GetQlLabelId(string OutlookCategories)
        {
            if (string.IsNullOrEmpty(OutlookCategories))
                return null;

            var CategoryList = GetCategoryList(OutlookCategories);

            if (Data?.Labels == null)
                throw new InvalidOperationException("This function was called before SchedulerManager is initialized.");

            return Data.Labels.FirstOrDefault(x => CategoryList.Any(c => string.Compare(x.Bezeichnung, c, true) == 0))?.ID;
        }
        /// <summary>
        /// Splits on semicolons and trims each part, so "A ; B" gives "A" and "B". Null gives an
        /// empty sequence, while an empty string gives one empty entry.
        /// </summary>
        public static IEnumerable<string> GetCategoryList(string OutlookCategories)
        {
            if (OutlookCategories == null)
                return Array.Empty<string>();

            return OutlookCategories.Split(';').Select(x => x.Trim());
        }

        /// <summary>
        /// A null LabelId is treated like 0. If two labels share the ID, SingleOrDefault throws
        /// instead of choosing one.
        /// </summary>
        public static string GetQlBezeichnung(int? LabelId)
        {
            if (Data?.Labels == null)
                throw new InvalidOperationException("This function was called before SchedulerManager is initialized.");

            return Data.Labels.SingleOrDefault(x => x.ID.GetValueOrDefault(0) == LabelId.GetValueOrDefault(0))?.Bezeichnung;
        }

        /// <summary>
        /// Appends the label name for a nonzero integer LabelKey when it is not already among the
        /// categories, ignoring case. For example, "Privat" with label "Arbeit" gives "Privat;
        /// Arbeit". Any other LabelKey, or a label that is already present, returns the input
        /// unchanged.
        /// </summary>
        public static string GetCategoriesForOutlook(string OutlookCategories, object LabelKey)
        {
            if (LabelKey is int LabelId && LabelId != 0)
            {
                var qlCat = GetQlBezeichnung(LabelId);
                if (!GetCategoryList(OutlookCategories).Any(x => string.Compare(x, qlCat, true) == 0))
                    return string.Join("; ", OutlookCategories, qlCat);
            }
            return OutlookCategories;
        }
        #endregion

        /// <summary>
        /// Raises change notifications for the colour and brush properties so that bindings read
        /// the new theme's resources again. Collections that are not loaded yet are skipped.
        /// </summary>
        public void ThemeChanged()
        {
            // diese Eigenschaften sind abhängig von einem theme-abhängigen static resource
            if (Data?.Resources != null)
                foreach (var res in Data.Resources)
                    res.Changed(nameof(res.Color));
            if (Data?.Labels != null)
                foreach (var lbl in Data.Labels)
                    lbl.Changed(nameof(lbl.Color));
            if (Data?.Status != null)
                foreach (var sta in Data.Status)
                    sta.Changed(nameof(sta.Brush));
        }
    }
}
