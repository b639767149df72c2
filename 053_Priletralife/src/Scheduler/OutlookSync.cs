/*
 * Starts and drives a separate sync helper executable, which every caller shares through the
 * static SyncClient. EnsureSyncClient launches the helper when no client exists, waits briefly for
 * its ready line, connects, and routes the client's sync and token events into this class.
 * SendSettingsForSync builds on that to deliver one SyncSettings message; when a send fails, it
 * discards the client so the next call starts over. StartSync (recurring options from
 * SchedulerSettings) and SynchronWithOutlookASync (one-off options from its arguments) both run in
 * the background and retry SendSettingsForSync, reporting errors through callbacks rather than
 * through return values. StopSync and GetCalendarListAsync use the same shared client.
 */
using Priletra.life.Identity;
using Priletra.life.Managers.Session;
using Priletra.OutlookSync.Client;
using Priletra.OutlookSync.Client.Messages;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace Priletra.life.Scheduler
{
    /// <summary>
    /// Talks to the helper process Priletra.OutlookSync.exe, which is started on demand and shared
    /// through one static client.
    /// </summary>
    public static class OutlookSync
    {
        /// <summary>
        /// File name looked for in the Libraries subfolder of this assembly's folder and in that
        /// folder itself; it is also used to start the helper and in log messages.
        /// </summary>
        private const string SyncAssemblyName = "Priletra.OutlookSync.exe";

        public delegate void RecivedSyncEventHandler(SyncData data);
        /// <summary>
        /// Raised for each sync result the helper reports, because EnsureSyncClient forwards the
        /// client's own RecievedSync event here; subscribers therefore need no reference to the
        /// client.
        /// </summary>
        public static event RecivedSyncEventHandler RecievedSync;

        /// <summary>
        /// Null until EnsureSyncClient connects, and set back to null by SendSettingsForSync when a
        /// send throws; any non-null value is reused, since EnsureSyncClient checks only for null.
        /// </summary>
        static Client SyncClient;

        /// <summary>
        /// Returns before any work is done: the settings are sent on a thread-pool task, and the
        /// method returns false whether or not sync is activated or succeeds, so failures reach the
        /// caller only through ErrorCallBack.
        /// </summary>
        public static bool StartSync(int ResourceID, Action<Exception> ErrorCallBack)
        {
            // Startet die automatische Synchronisierung im Hintergrund, falls diese gewünscht ist.

            Log.Info($"Automatische Synchronisierung (RessourceID: {ResourceID}) wird fortgesetzt.");

            // When SyncActivated is off, nothing is sent, not even a stop message; only the log
            // line above is written.
            if (SchedulerSettings.SyncActivated)
            {
                _ = Task.Run(async () =>
                {
                    // All options are read from SchedulerSettings once, when the task starts, so
                    // changes made during the retries below are not picked up. DontDelete is
                    // forced to false when both directions are on: import and export both true
                    // gives (false || false) && x, which is false.
                    SyncSettings Settings = new SyncSettings()
                    {
                        SyncID = 1,
                        ResourceID = ResourceID,
                        CalendarID = SchedulerSettings.CalendarId,
                        AccessToken = IdentityManager.GetAccessToken(),
                        ParentProcessID = Process.GetCurrentProcess().Id,

                        OutlookToPriletra = SchedulerSettings.SyncDirectionImport,
                        PriletraToOutlook = SchedulerSettings.SyncDirectionExport,
                        LastSyncTime = SchedulerSettings.LastSyncTime,
                        RepeatDelayMS = SchedulerSettings.SyncTimer,
                        Recurring = SchedulerSettings.SyncRecurring,
                        NonRecurring = SchedulerSettings.SyncNonRecurring,
                        DontCreateNew = SchedulerSettings.SyncDontCreateNew,
                        DontDelete = (!SchedulerSettings.SyncDirectionImport || !SchedulerSettings.SyncDirectionExport) && SchedulerSettings.SyncDontDelete,
                        Private = SchedulerSettings.SyncPrivate,
                        SessionID = SessionManager.CurrentSession?.ID ?? 0
                    };

                    // Up to five attempts (i = 0 to 4), one second apart, stopping at the first
                    // successful send. Startup or connection errors from EnsureSyncClient reach
                    // ErrorCallBack on every failed attempt, while a failed send is passed on only
                    // on the last attempt, i == 4.
                    for (int i = 0; i <= 4; i++)
                    {
                        // Copy of the loop variable for the lambda below, because a for loop's
                        // variable is one variable shared by all iterations.
                        int I = i;
                        if (await SendSettingsForSync(Settings, ex =>
                        {
                            // im letzten Versuch tritt ein Fehler auf
                            if (I == 4)
                                ErrorCallBack.Invoke(ex);
                        }, ErrorCallBack) == true) 
                            break;

                        // Pause between attempts; it also runs after the fifth failure, before the
                        // loop ends.
                        await Task.Delay(1000);
                    }
                });
            }
            return false;
        }

        /// <summary>
        /// Returns true only when a client exists or could be created and SendMessage completed
        /// without throwing. Errors are split between two callbacks: ErrorCallback receives startup
        /// and connection failures from EnsureSyncClient, and ConnectionErrorCallback receives a
        /// failed send, which lets the retry loops decide when to report.
        /// </summary>
        static async Task<bool> SendSettingsForSync(SyncSettings Settings, Action<Exception> ConnectionErrorCallback, Action<Exception> ErrorCallback)
        {
            if (await EnsureSyncClient(ErrorCallback))
            {
                try
                {
                    await SyncClient.SendMessage(Settings);
                    return true;
                }
                catch (Exception ex)
                {
                    Log.Error($"Fehler beim Senden der Einstellungen für die Synchronisierung: {ex}");
                    // The client is taken out of the shared field first, so that a later
                    // EnsureSyncClient starts a fresh helper and connection instead of reusing the
                    // one whose send failed.
                    var client = SyncClient;
                    SyncClient = null;
                    try
                    {
                        // Disposes the client and waits up to 500 ms for its RunTask; exceptions
                        // during this cleanup are ignored so that the send error below is still
                        // reported.
                        client?.Dispose();
                        client?.RunTask?.Wait(500);
                    }
                    catch (Exception) { }
                    ConnectionErrorCallback.Invoke(ex);
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true at once when a client already exists. Otherwise it starts the helper from
        /// the Libraries subfolder if the file is there, else from the assembly's own folder, then
        /// connects and attaches the event handlers. Each failure is logged, handed to
        /// ErrorCallback and answered with false.
        /// </summary>
        static async Task<bool> EnsureSyncClient(Action<Exception> ErrorCallback)
        {
            if (SyncClient == null)
            {
                // Folder of the executing assembly; a null value is treated like a missing helper
                // and leads to the exception below.
                var rootPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                try
                {
                    if (rootPath != null && File.Exists(Path.Combine(rootPath, "Libraries", SyncAssemblyName)))
                    {
                        await StartSyncProcessAsync(Path.Combine(rootPath, "Libraries"));
                    }
                    else if (rootPath != null && File.Exists(Path.Combine(rootPath, SyncAssemblyName)))
                    {
                        await StartSyncProcessAsync(rootPath);
                    }
                    else
                    {
                        throw new Exception("Fehlender Synchronisierungsprozess: Priletra.OutlookSync.exe nicht gefunden!<br/>Führen sie ggf. eine Reparatur von Priletra.life aus.");
                    }
                }
                catch (Exception ex0)
                {
                    Log.Error($"Fehler beim Start der {SyncAssemblyName}: {ex0}");
                    ErrorCallback.Invoke(ex0);
                    return false;
                }

                // When TryConnect returns no client, the attempt fails and the event subscriptions
                // below are skipped.
                SyncClient = await Client.TryConnect(ex =>
                {
                    Log.Error($"Fehler bei der Verbindung mit der Synchronisierung: {ex}");
                    ErrorCallback.Invoke(ex);
                    return Task.FromResult(false);
                });

                if (SyncClient == null)
                    return false;

                // Re-raises each sync result through the static RecievedSync event; the handler is
                // attached once per new client.
                SyncClient.RecievedSync += (data =>
                {
                    RecievedSync?.Invoke(data);
                });

                // Answers the helper's token requests. The current access token is returned only
                // when the request carries the current session ID (0 when no session is open); any
                // other ID gets the fixed string UnknownSession instead. Example: a request for
                // session 0 while session 7 is current gets UnknownSession.
                SyncClient.TokenRequested += data =>
                {
                    if (data.SessionID == (SessionManager.CurrentSession?.ID??0))
                        return Task.FromResult(IdentityManager.GetAccessToken());
                    return Task.FromResult("UnknownSession");
                };
            }
            return true;
        }

        /// <summary>
        /// Launches the helper with this process's ID as its only argument and with standard output
        /// redirected, then waits on a pool thread for up to two seconds for the line
        /// Sync.Initialized.
        /// </summary>
        static async Task StartSyncProcessAsync(string path)
        {
            var processInfo = new ProcessStartInfo(Path.Combine(path, SyncAssemblyName))
            {
                RedirectStandardOutput = true,
                Arguments = Process.GetCurrentProcess().Id.ToString()
            };

            var process = Process.Start(processInfo);
            if (process == null)
            {
                throw new InvalidOperationException("Der Prozess konnte nicht gestartet werden.");
            }

            await Task.Run(() =>
            {
                // The bool from SpinUntil is discarded, so reaching the two-second limit raises no
                // error; EnsureSyncClient goes on to TryConnect either way, and that attempt
                // decides success.
                return SpinWait.SpinUntil(() =>
                {
                    return process.StandardOutput.ReadLine() == "Sync.Initialized";
                }, TimeSpan.FromSeconds(2));
            });
        }

        /// <summary>
        /// Does nothing when no client exists, so it neither starts the helper nor connects.
        /// Otherwise it sends, without awaiting, a SyncSettings that carries only SyncID 1 and the
        /// parent process ID, with every other field at its default; a failure of that send is not
        /// observed here.
        /// </summary>
        public static void StopSync()
        {
            if (SyncClient != null)
            {
                Log.Info("Automatische Synchronisierung unterbrochen.");
                _ = SyncClient.SendMessage(
                                new SyncSettings()
                                {
                                    SyncID = 1,
                                    ParentProcessID = Process.GetCurrentProcess().Id
                                });
            }
        }

        /// <summary>
        /// Returns null, after ErrorCallback has been called, when the helper cannot be started or
        /// connected; exceptions from the calendar request itself propagate to the caller.
        /// </summary>
        public async static Task<CalendarData[]> GetCalendarListAsync(Action<Exception> ErrorCallback)
        {
            if (await EnsureSyncClient(ErrorCallback) == false)
                return null;

            return await SyncClient.GetCalendarListAsync();
        }

        /// <summary>
        /// One-off run with an explicit calendar and explicit directions. Unlike StartSync, it
        /// ignores SyncActivated, sends RepeatDelayMS null and LastSyncTime DateTime.MinValue, and
        /// is not awaited by the caller.
        /// </summary>
        public static void SynchronWithOutlookASync(string dbContextName, int ResourceID, string CalendarID, bool import, bool export, Action<Exception> ErrorCallBack, int TryCount = 0, int TryDelayInMs = 2000)
        {
            Task.Run(async () =>
            {
                Thread.CurrentThread.Name = "Priletra.life.Scheduler.OutlookSynchronizationThread";
                SyncSettings Settings = new SyncSettings()
                {
                    SyncID = 1,
                    ResourceID = ResourceID,
                    CalendarID = CalendarID,
                    OutlookToPriletra = import,
                    PriletraToOutlook = export,
                    AccessToken = IdentityManager.GetAccessToken(),
                    ParentProcessID = Process.GetCurrentProcess().Id,
                    SessionID = SessionManager.CurrentSession?.ID ?? 0,
                    RepeatDelayMS = null,
                    LastSyncTime = DateTime.MinValue,
                    Recurring = SchedulerSettings.SyncRecurring,
                    NonRecurring = SchedulerSettings.SyncNonRecurring,
                    DontCreateNew = SchedulerSettings.SyncDontCreateNew,
                    DontDelete = !(
                        import && export) && SchedulerSettings.SyncDontDelete,
                    Private = SchedulerSettings.SyncPrivate
                };

                do
                {
                    // TryCount is decremented before each attempt, and ErrorCallBack hears of a
                    // failed send only when the decremented value is 0 or less. With TryCount 3
                    // the attempts see Count 2, 1 and 0, so only the third reports; with the
                    // default 0, Count is -1, a single attempt is made and its error is reported.
                    TryCount--;
                    int Count = TryCount;
                    if (await SendSettingsForSync(Settings, ex =>
                        {
                            if (Count <= 0)
                                ErrorCallBack.Invoke(ex);
                        }, ErrorCallBack) == true)
                        break;

                    // The delay also follows the last failed attempt, before the while condition
                    // ends the loop.
                    await Task.Delay(TryDelayInMs);
                } while (TryCount > 0);
            });
        }
    }
}
