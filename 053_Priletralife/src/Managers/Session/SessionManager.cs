/*
 * Keeps one client session row per running app in the database and polices it against other
 * sessions and the licensed user count. CreateSession is the entry point: NewSession inserts the
 * row (or reopens it), and then a scheduled task runs CheckSession each minute. Each CheckSession
 * run can force a logout on this app or mark other sessions as logged off, and it ends by saving a
 * fresh ping. CloseSession undoes this in reverse. A static sleep flag is checked throughout, so
 * work stops while the app is suspended.
 */
#region Imports

using Raldero.Components.Dialogs;
using Raldero.Components.Log4Net.Logging;
using Raldero.Infrastructure.Threading;
using Raldero.Infrastructure.Extensions;
using Priletra.life.data;
using System;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using Raldero.Components.SystemUtils;
using Priletra.life.Identity;
using static Priletra.life.Licensing;

#endregion

namespace Priletra.life.Managers.Session;

public class SessionManager
{
    /// <summary>
    /// Minutes, because it is used both for the first run delay and for the repeat interval of the
    /// scheduled check.
    /// </summary>
    private const int CheckSessionInterval = 1;
    /// <summary>
    /// Guards the session availability query and the build and save of a new session, so two
    /// callers cannot create or reopen a session at the same time.
    /// </summary>
    private readonly Lock SyncObject = new();

    private Session _CurrentSession;

    private static SessionManager _Instance;
    private static bool _SleepModeActive;

    public SessionManager()
    {
        if (_Instance != null) throw new InvalidOperationException("This class is singleton.");
    }

    /// <summary>
    /// Lazily creates the single instance on first access; the constructor throws if an instance
    /// already exists.
    /// </summary>
    internal static SessionManager Instance => _Instance ?? (_Instance = new SessionManager());

    #region Session handle

    /// <summary>
    /// The order matters: the row must exist before rights are checked and before the observer
    /// starts pinging it. A refused NewSession surfaces as MissingLicenseException, and nothing
    /// after it runs.
    /// </summary>
    public static async Task CreateSession(bool ReactivateSession = false)
    {
        if (!Instance.NewSession(ReactivateSession)) throw new MissingLicenseException();

        MainCommands.CheckRights();

        InitializeSessionObserver();

        await Licensing.GetLicense();

        InitializeDependedServices();
    }

    private static void InitializeDependedServices()
    {
        Info.InfoManager.Instance.InitializeTasks();
    }

    private static void InitializeSessionObserver()
    {
        // First run is one interval from now, then repeats every CheckSessionInterval minutes.
        // GetSessionCheckResult is passed alongside and returns false during sleep mode or when no
        // user is logged in.
        TaskManager.AddScheduled(Instance.CheckSession, Instance.GetSessionCheckResult,
            DateTime.Now.AddMinutes(CheckSessionInterval), TimeSpan.FromMinutes(CheckSessionInterval));

        Log.Debug("CheckSession scheduled.");
    }

    private static void RemoveSessionObserver()
    {
        TaskManager.RemoveScheduled(Instance.CheckSession);
        Log.Debug("CheckSession removed.");
    }

    private bool GetSessionCheckResult()
    {
        if (SleepModeActive) return false;

        var b = IdentityManager.IsLoggedIn;
        Log.Debug($"GetSessionCheckResult: {b}");
        return b;
    }

    private void CheckSession()
    {
        if (SleepModeActive) return;

        // One data context serves the whole check, including any retry through the label below,
        // and is disposed when the method returns.
        using var db = ConnectionManager.NewDataContext("CheckSession");

        StartCheckLogoff:
        try
        {
            if (SleepModeActive) return;

            //check if session is bereits logged off. Then logoff this app
            if (db.Sessions.TagWith("CheckSession::IsLoggedOut").Any(x => x.ID == CurrentSession.ID && x.Logoff != null))
            {
                if (SleepModeActive) return;
                
                // Looks for a row with the same session name that is still open and comes from a
                // different computer, domain or Windows user combination.
                var otherSessionActive = db.Sessions.Any(x => !(x.Computername == CurrentSession.Computername && x.ComputerDomain == CurrentSession.ComputerDomain
                      && x.WindowsUser == CurrentSession.WindowsUser) && x.Name == CurrentSession.Name && x.Logoff == null);

                // Without a user-dependent license, another open login means a multiple-login
                // lockout; in every other case the reason given is the licensed user count.
                if (!Licensing.IsUserDependendLicensed() && otherSessionActive) IdentityManager.Logout(LockReason.MultipleLogins);
                else IdentityManager.Logout(LockReason.NumberLicensedUserExceeded);
                return;
            }
        }
        catch (Microsoft.Data.SqlClient.SqlException ex)
        {
            Console.WriteLine(ex);
            // Retry re-enters the first check with the same context; Abort and Ignore both fall
            // through to shutting the application down.
            if (Msg.Show("Sitzungsmanager", "Datenzugriffsfehler", "Beim Zugriff auf den Datenbestand trat ein Fehler auf. Der Server kann derzeit nicht erreicht werden." +
                                                                   "<br/><br/>Warten Sie etwas und wiederholen Sie dann den Vorgang.",
                    MsgButtons.AbortRetryIgnore, MsgIcons.Error, exception: ex) == MsgResult.Retry)
                goto StartCheckLogoff;

            App.ShutdownApplication(false, false);
            return;
        }
        catch (Microsoft.EntityFrameworkCore.Storage.RetryLimitExceededException ex)
        {
            Console.WriteLine(ex);
            if (Msg.Show("Sitzungsmanager", "Datenzugriffsfehler", "Beim Zugriff auf den Datenbestand trat ein Fehler auf. Der Server kann derzeit nicht erreicht werden. Zu viele Wiederholungsversuche." +
                                                                   "<br/><br/>Warten Sie etwas und wiederholen Sie dann den Vorgang.",
                    MsgButtons.AbortRetryIgnore, MsgIcons.Error, exception: ex.InnerException) == MsgResult.Retry)
                goto StartCheckLogoff;

            App.ShutdownApplication(false, false);
            return;
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
            throw;
        }

        try
        {
            if (SleepModeActive) return;

            //check if another active session of the same user exists on a different machine
            if (db.Sessions.Where(c => c.Name == CurrentSession.Name
                  && c.Logoff == null
                  && c.Computername != "Priletra.Api.Access"
                  && !(c.Computername == CurrentSession.Computername
                        && c.ComputerDomain == CurrentSession.ComputerDomain
                        && c.WindowsUser == CurrentSession.WindowsUser))
                  .Any())
            {
                var db_date = db.ServerTime;
                // Rows not pinged within 40 ping periods count as stale; with a PingTime of 1000
                // ms the threshold is 40 seconds before the server time.
                var threshold = db_date.AddMilliseconds((double)(-40 * App.DbSettings.PingTime));

                if (SleepModeActive) return;

                // Only rows pinged since midnight of the server date are considered. Rows with a
                // recent ping sort first, then the newest login, so the first entry is the session
                // that is kept.
                var sessions = db.Sessions
                    .Where(c => c.Name == CurrentSession.Name
                                && c.Logoff == null
                                && c.LastPing > db_date.Date)
                    .OrderByDescending(c => c.LastPing > threshold)
                    .ThenByDescending(c => c.LastLogin)
                    .ToArray();
                if (sessions.Any(x => x.ID == CurrentSession.ID))
                {
                    var firstSessionEntry = sessions.First();
                    // Marks every row other than the kept one that comes from a different machine
                    // identity, and also stale rows that are not this app's own. This app's row is
                    // therefore closed here when the kept row belongs to another machine.
                    var lastTime = sessions.Where(x => x.ID != firstSessionEntry.ID
                                                       && (x.Computername != firstSessionEntry.Computername
                                                           || x.ComputerDomain != firstSessionEntry.ComputerDomain
                                                           || x.WindowsUser != firstSessionEntry.WindowsUser
                                                           || (x.ID != CurrentSession.ID
                                                               && x.LastPing != null
                                                               && x.LastPing < threshold))
                                                 ).ToArray();

                    DateTime? maxDate = null;
                    foreach (var s in lastTime)
                    {
                        s.Logoff = db_date;

                        // maxDate stays null only if no marked row has a LastPing, so nothing is
                        // saved when no row was marked.
                        if (maxDate == null || (s.LastPing != null && s.LastPing > maxDate)) maxDate = s.LastPing;
                    }

                    if (maxDate != null)
                    {
                        _ = db.SaveChanges();

                        Log.Debug("Session updated.");

                        if (SleepModeActive) return;

                        // The entities in sessions are the ones modified above, so this detects
                        // whether this app's own row was just closed.
                        if (sessions.Any(x => x.ID == CurrentSession.ID && x.Logoff != null))
                        {
                            // A max user count of zero, or a still-open row for this name on
                            // another machine, is reported as a multiple login; otherwise the
                            // reason is the user limit.
                            if (Licensing.GetMaxUserCount() == 0
                                || db.Sessions
                                    .Where(x => !(x.Computername == CurrentSession.Computername
                                                  && x.ComputerDomain == CurrentSession.ComputerDomain
                                                  && x.WindowsUser == CurrentSession.WindowsUser)
                                                && x.Name == CurrentSession.Name
                                                && x.Logoff == null)
                                    .Any())
                            {
                                IdentityManager.Logout(LockReason.MultipleLogins);
                            }
                            else IdentityManager.Logout(LockReason.NumberLicensedUserExceeded);

                            return;
                        }
                    }
                }
            }

            // does the user have a NSUP in his name and a license that limits the number of users
            if (!IdentityManager.User.IsSeltaniaSupport && Licensing.GetMaxUserCount() > 0)
            {
                var db_date = db.ServerTime;
                // Here "recent" means within two ping periods, which is stricter than the 40
                // periods used above.
                var pingThreshold = db_date.AddMilliseconds((double)(-2 * App.DbSettings.PingTime));

                if (SleepModeActive) return;

                var maxUserCount = Licensing.GetMaxUserCount();

                var minLastPingDate = db_date.Date;
                // Groups today's open sessions by name, excluding names starting with "NSUP", and
                // ranks them in memory. Users with a recent ping come first, then the earliest
                // login; everyone past maxUserCount is closed. Example with a limit of 2: A
                // (recent, 08:00), B (recent, 09:00) and C (stale, 07:00) give the order A, B, C,
                // so C's rows are closed.
                var usersToLogOff = db.Sessions
                                      .Where(s => s.Logoff == null)
                                      .Where(s => s.LastPing != null && s.LastPing > minLastPingDate)
                                      .Where(s => !s.Name.StartsWith("NSUP"))
                                      .GroupBy(s => s.Name)
                                      .ToArray()
                                      .Select(g => new
                                          {
                                              Sessions = g,
                                              NoRecentPing = !g.Any(x => x.LastPing > pingThreshold),
                                              FirstLogin = g.Min(x => x.LastLogin)
                                          }
                                      )
                                      .OrderBy(x => x.NoRecentPing)
                                      .ThenBy(x => x.FirstLogin)
                                      .Skip(maxUserCount)
                                      .SelectMany(x => x.Sessions)
                                      .ToArray();

                foreach (var sess in usersToLogOff)
                {
                    sess.Logoff = db_date;
                    // The loop keeps going after logging out this app, so the other rows are still
                    // marked and saved below.
                    if (sess.ID == CurrentSession.ID) IdentityManager.Logout(LockReason.NumberLicensedUserExceeded);
                }

                //Save changes in Db; otherwise logoff will not be done on Sessions table.
                _ = db.SaveChanges();
            }

            if (SleepModeActive) return;

            // Heartbeat: the server clock is stored, not the local one, so ping comparisons
            // against ServerTime stay consistent across machines.
            UpdatePing(db.ServerTime);

            SaveCurrentSession();
        }
        catch (Exception)
        {
            throw;
        }
    }

    public static void CloseSession()
    {
        // An ID of zero means the row was never saved, so there is nothing to tear down.
        if (CurrentSession != null && CurrentSession.ID != 0)
        {
            Info.InfoManager.Instance.RemoveTasks();

            RemoveSessionObserver();
            CurrentSession.Close();
            CurrentSession = null;

            MainModule.GetMainWindow()?.ViewModel?.ActiveSession?.ClearDbEntry();
        }
    }

    /// <summary>
    /// Returns true when the same name logged in later from another computer or Windows user;
    /// unlike the other queries, the domain is not compared.
    /// </summary>
    private bool IsSessionAvailable(QlDataContext db, Session Session)
    {
        using var o = SyncObject.EnterScope();
        return db.Sessions
                .Where(x => !(x.Computername == Session.Computername && x.WindowsUser == Session.WindowsUser)
                            && x.Name == Session.Name
                            && x.LastLogin > Session.LastLogin)
                .Any();
    }

    public bool NewSession(bool ReactivateSession = false)
    {
        using var db = ConnectionManager.NewDataContext("NewSession");

        // Reopening only happens when no newer login exists elsewhere. A closed row gets its
        // Logoff cleared and the observer rescheduled, and true is returned without creating a new
        // row.
        if (ReactivateSession && CurrentSession != null)
        {
            if (!IsSessionAvailable(db, CurrentSession))
            {
                using (SyncObject.EnterScope())
                {
                    if (CurrentSession.Logoff != null)
                    {
                        CurrentSession.Logoff = null;
                        _ = db.SaveChanges();

                        Log.Info($"Session recycled: {CurrentSession.ID} - {CurrentSession.Name}");

                        InitializeSessionObserver();
                    }
                }

                return true;
            }
        }

        #region check if user can start current session

        // The session name is the acronym plus a fixed suffix, plus "|" and the user name when one
        // exists. The user name is passed 198 minus the acronym length to TrimString, for example
        // 195 for a three-letter acronym.
        var Username = string.IsNullOrWhiteSpace(IdentityManager.User.UserName) ? IdentityManager.User.Acronym + "\u001e" : IdentityManager.User.Acronym + "\u001e|" + IdentityManager.User.UserName.TrimString(198 - IdentityManager.User.Acronym.Length);

        if (!IdentityManager.User.IsSeltaniaSupport && Licensing.HasUserLicensedModules() && Licensing.GetMaxUserCount() > 0)
        {
            var time = db.ServerTime.AddMilliseconds((double)(-2 * App.DbSettings.PingTime));

            // Counts other distinct names that are still open and pinged within two ping periods.
            // With a limit of 5 and five other active users, the new session is refused.
            if (db.Sessions.Where(s => s.Logoff == null && s.LastPing > time && !s.Name.StartsWith("NSUP") && s.Name != Username).Select(s => s.Name).Distinct().Count() >= Licensing.GetMaxUserCount())
            {
                Log.Warn("Cannot create new session because licensing limit exceeded.");
                return false;
            }
        }

        var dotNet = SystemInfo.DotNetVersion;

        string osVersion;
        try
        {
            osVersion = SystemInfo.GetOSVersion();
        }
        catch (Exception ex)
        {
            // Each environment lookup stores the exception message instead of failing, so a
            // session row can still be written.
            osVersion = ex.Message;
        }

        string softwareVersion;
        try
        {
            softwareVersion = App.Info.Version == null ? "N/A" : App.Info.Version.ToString();
        }
        catch (Exception ex)
        {
            softwareVersion = ex.Message;
        }

        string computerName;
        try
        {
            computerName = Environment.MachineName;
        }
        catch (Exception ex)
        {
            computerName = ex.Message;
        }

        string computerDomain;
        try
        {
            computerDomain = IPGlobalProperties.GetIPGlobalProperties().DomainName;
        }
        catch (Exception ex)
        {
            computerDomain = ex.Message;
        }

        string windowsUser;
        try
        {
            windowsUser =  WindowsIdentity.GetCurrent().Name;
        }
        catch (Exception ex)
        {
            windowsUser =  ex.Message;
        }

        #endregion

        using (SyncObject.EnterScope())
        {
            var UserSessionNameStart = MainModule.ActUser.Acronym + "\u001e";

            // The newest earlier session with the same acronym prefix supplies Properties, so
            // settings carry over to the new row.
            var ss = db.Sessions
                .Where(s => s.Name.StartsWith(UserSessionNameStart))
                .OrderByDescending(s => s.LastLogin)
                .Select(s => new { s.Status, s.Properties })
                .FirstOrDefault();

            Log.Info($"Serverzeit: {db.ServerTime}; lokale Zeit: {DateTime.Now}");

            // Blank values become "N/A"; version fields are cut to 20 characters and machine,
            // domain and user fields to 200. Assigning CurrentSession also activates it on the UI
            // thread through the setter.
            CurrentSession = new Session(new data.EntityClasses.Sessions()
                                                {
                                                    LastLogin = db.ServerTime,
                                                    LastPing = db.ServerTime,
                                                    Name = Username,
                                                    OSVersion = string.IsNullOrWhiteSpace(osVersion)?"N/A": osVersion.Substring(0, Math.Min(20, osVersion.Length)),
                                                    NetFxVersion = string.IsNullOrWhiteSpace(dotNet)?"N/A": dotNet.Substring(0, Math.Min(20,dotNet.Length)),
                                                    SoftwareVersion = string.IsNullOrWhiteSpace(softwareVersion)?"N/A": softwareVersion.Substring(0, Math.Min(20, softwareVersion.Length)),
                                                    Computername = string.IsNullOrWhiteSpace(computerName)?"N/A": computerName.Substring(0, Math.Min(200,computerName.Length)),
                                                    ComputerDomain = string.IsNullOrWhiteSpace(computerDomain)?"N/A": computerDomain.Substring(0, Math.Min(200,computerDomain.Length)),
                                                    WindowsUser = string.IsNullOrWhiteSpace(windowsUser)?"N/A":windowsUser.Substring(0, Math.Min(200,windowsUser.Length)),
                                                    Properties = ss == null ? string.Empty : ss.Properties
                                                }
            );

            CurrentSession.Save();
            Log.Info($"New Session created: {CurrentSession.ID} - {CurrentSession.Name}");

            // Queued without waiting, so the UI picks up the ID that Save assigned.
            App.Dispatcher.BeginInvoke(() =>
                {
                    if (App.MainWindow != null && App.MainWindow.ViewModel.ActiveSession != null) App.MainWindow.ViewModel.ActiveSession.RefreshID();
                });
        }

        return true;
    }

    internal static void LockCurrentSession(string Reason)
    {
        CurrentSession?.Lock(Reason);
    }

    #endregion Session handling

    #region CurrentSession

    public static Session CurrentSession
    {
        get => Instance._CurrentSession;

        // On a static setter, Synchronized locks on the type, so concurrent assignments are
        // serialized.
        [MethodImpl(MethodImplOptions.Synchronized)]
        private set
        {
            Instance._CurrentSession = value;

            if (value != null)
            {
                // Calls directly when already on the UI thread; otherwise it blocks until the
                // dispatcher has run StartSession.
                if (App.Dispatcher.CheckAccess()) StartSession();
                else App.Dispatcher.Invoke(StartSession, System.Windows.Threading.DispatcherPriority.Normal);
            }
        }
    }

    private static void StartSession()
    {
        MainModule.GetMainWindow()?.ViewModel?.ActiveSession?.Activate(CurrentSession);
    }

    /// <summary>
    /// True while a session exists, and either its row is not marked logged off or the identity is
    /// still logged in.
    /// </summary>
    internal static bool IsSessionRunning => CurrentSession != null &&
                                             (CurrentSession.Logoff == null || IdentityManager.IsLoggedIn);

    internal static void UpdatePing(DateTime PingDate)
    {
        if (CurrentSession != null) CurrentSession.LastPing = PingDate;
    }

    internal static void SaveCurrentSession()
    {
        if (SleepModeActive) return;

        // Throws when no session exists, so a CheckSession run that reaches this point after
        // CloseSession fails here.
        if (CurrentSession is not null) CurrentSession.Save();
        else throw new ArgumentNullException(nameof(CurrentSession), "Current session is null. SaveCurrentSession is not possible.");
    }

    #endregion

    #region Session Sleep mode

    public static bool SleepModeActive
    {
        get => _SleepModeActive;
        set
        {
            _SleepModeActive = value;
            Log.Info($"SLEEP MODE is set to: {SleepModeActive}");
        }
    }

    internal static void ChangeSleepMode(bool Active)
    {
        // The flag is set before suspending, so a CheckSession run already in progress stops at
        // its next sleep check.
        SleepModeActive = Active;

        if (SleepModeActive) Instance.SuspendSession();
        else Instance.ResumeSession();
    }

    private void SuspendSession()
    {
        Scheduler.SchedulerManager.SuspendReminder();
        TaskManager.SuspendAllTasks();
        IdentityManager.Suspend();
    }

    private void ResumeSession()
    {
        // Server time is refreshed first, before identity and tasks resume and pings start again.
        App.MainWindow.ViewModel.UpdateServerTimeAsync();
        IdentityManager.Resume();
        TaskManager.ResumeAllTasks();
        Scheduler.SchedulerManager.ResumeReminder();
    }

    #endregion
}
