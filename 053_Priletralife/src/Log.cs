using NLog;
using Priletra.life.Identity;
using Priletra.life.Managers.Session;

namespace Priletra.life
{
    /// <summary>
    /// Hiermit kann man an verschiedenen Stellen im Programmcode sehr einfach Logeinträge erstellen.
    /// Dabei wird ein zentraler Logger verwendet, so dass die Informationen immer in eine zentrale Logdatei geschrieben werden.
    /// 
    /// Beispielhafte Verwendung:
    /// 1. Am Anfang einer Prozedur   eine Einstiegszeile erzeugen
    ///        Log.Info(procname);
    /// 2. Fehlerbehandlung: Fehler einfach loggen:
    ///        catch(Exception exp)
    ///        {
    ///            Log.Error("Fehler im LoginPage: " + exp.Source + exp.Message + exp.StackTrace);
    ///        }
    /// 3. Am Ende der Prozedur die Ausstiegszeile erzeugen:
    //         Log.Info("{0} - Exit", procname);
    /// 
    /// Derselbe Code sieht für das Log dann so aus:
    /// [00002]   # 2012-05-22 10:38:21.0908 [Info] 192.168.1.55 - Suche für ‚einem‘ gesucht.
    /// [00003]   # 2012-05-22 10:38:21.1248 [Info] 192.168.1.55 - Search for this word completed. 15 items found in 21,8241 ms. SearchEngineLucene.SearchAsSoundsLike
    /// </summary>
    /// <remarks>
    /// Literatur:
    /// Logging-Library: http://nlog-project.org/wiki/NLog
    /// Ausführliche Anleitung in .net: http://www.codeproject.com/Articles/96181/Specify-Layout-Dynamically-How-to-Initialize-Targ
    /// </remarks>
    
    [System.ComponentModel.Localizable(false)]
    public class Log
    {
        /// <summary>
        /// All entries go through this one named logger, so a single target set in the logging
        /// configuration receives every message.
        /// </summary>
        const string Logname = "MainLog";
        static NLog.Logger _Logger;
        internal static NLog.Logger Logger
        {
            get
            {
                // Created lazily on first use; after the first ConfigureLogger call that adds
                // properties, this field holds a derived logger instead.
                if (_Logger == null) _Logger = LogManager.GetLogger(Logname);
                return _Logger;
            }
        }

        /// <summary>
        /// Last access token the DataClient property was built for; a different token marks a new
        /// login and triggers a refresh.
        /// </summary>
        static string? AccessToken;

        #region Loggers

        /// <summary>
        /// Informationsnachricht im Logfile. Wird verwendet z.B. beim Einstieg und beim Ausstieg aus einer Routine um etwaige Fehler zu finden.
        /// </summary>
        /// <param name="Entry"></param>
        [System.Diagnostics.DebuggerStepThrough]
        public static void Info(string Entry, int? TnId = null, int? TnvId = null)
        {
            // Explicit ids override the active participant and registration for this entry only;
            // the next call without ids resets them to the active values.
            ConfigureLogger(TnId, TnvId);
            var logEvent = LogEventInfo.Create(LogLevel.Info, null, Entry);
            // Passing typeof(Log) as wrapper type lets NLog report the caller of Info rather than
            // this method as the call site.
            Logger.Log(typeof(Log), logEvent);
        }

        /// <summary>
        /// Debuginformation im Logfile. Wird lediglich bei der Technischen Fehlersuche verwendet.
        /// </summary>
        /// <param name="Entry"></param>
        [System.Diagnostics.DebuggerStepThrough]
        public static void Debug(string Entry)
        {
            ConfigureLogger();
            var logEvent = LogEventInfo.Create(LogLevel.Debug, null, Entry);
            Logger.Log(typeof(Log), logEvent);
        }

        /// <summary>
        /// Tracenachricht im Logfile. Wird lediglich bei der Technischen Fehlersuche verwendet.
        /// </summary>
        /// <param name="Entry"></param>
        [System.Diagnostics.DebuggerStepThrough]
        public static void Trace(string Entry)
        {
            ConfigureLogger();
            var logEvent = LogEventInfo.Create(LogLevel.Trace, null, Entry);
            Logger.Log(typeof(Log), logEvent);
        }

        /// <summary>
        /// Warnung im Logfile Tracenachricht im Logfile
        /// </summary>
        /// <param name="Entry"></param>
        [System.Diagnostics.DebuggerStepThrough]
        public static void Warn(string Entry)
        {
            ConfigureLogger();
            var logEvent = LogEventInfo.Create(LogLevel.Warn, null, Entry);
            Logger.Log(typeof(Log), logEvent);
        }

        /// <summary>
        /// Markant wichtiger Fehler der auch durch die Anwendungsentwickler nicht mehr behebbar ist
        /// </summary>
        /// <param name="Entry"></param>
        [System.Diagnostics.DebuggerStepThrough]
        public static void Fatal(string Entry)
        {
            ConfigureLogger();
            var logEvent = LogEventInfo.Create(LogLevel.Fatal, null, Entry);
            Logger.Log(typeof(Log), logEvent);
        }

        /// <summary>
        /// Hiermit loggt man einen .net-Exceptionblock im Errorlog
        /// </summary>
        /// <param name="Message"></param>
        [System.Diagnostics.DebuggerStepThrough]
        public static void Error(string Message)
        {
            ConfigureLogger();
            var logEvent = LogEventInfo.Create(LogLevel.Error, null, Message);
            Logger.Log(typeof(Log), logEvent);
        }

        /// <summary>
        /// Hiermit loggt man einen .net-Exceptionblock im Errorlog
        /// </summary>
        /// <param name="Exception"></param>
        /// <param name="Message"></param>
        [System.Diagnostics.DebuggerStepThrough]
        public static void Error(Exception Exception, string Message)
        {
            ConfigureLogger();
            var logEvent = LogEventInfo.Create(LogLevel.Error, null, Exception, null, Message);
            Logger.Log(typeof(Log), logEvent);
        }

        /// <summary>
        /// Letze Konfiguriert des Loggers vor Senden der Meldung
        /// </summary>
        /// <param name="TnId">Überschreibt den Wert des aktiven Teilnehmers</param>
        /// <param name="TnvId">Überschreibt den Wert der aktiven Teilnahme</param>
        private static void ConfigureLogger(int? TnId = default, int? TnvId = default)
        {
            // Without a session the id is logged as 0, never null.
            var SessionId = SessionManager.CurrentSession?.ID ?? 0;
            // Always null here, so these properties are only ever set to null.
            string? ErrorNumber = null;
            int? EventId = null;
            var TnID = TnId ?? MainModule.TeilnehmerOperations.Active?.ID;
            var TnvID = TnvId ?? MainModule.TeilnehmerOperations.Active?.ActiveRegistration?.ID;

            // Collects only the properties that are missing or changed; an empty dictionary means
            // the current logger is reused unchanged.
            var Properties = new Dictionary<string, object>();

            var LoginChanged = false;
            try
            {
                // Any failure from the identity calls is swallowed so logging never throws;
                // LoginChanged then stays false and DataClient is not refreshed.
                LoginChanged = IdentityManager.IsLoggedIn && (
                                                                 !Logger.Properties.ContainsKey("DataClient")
                                                                 || AccessToken != IdentityManager.GetAccessToken()
                                                             );
            }
            catch
            {
            }

            if (LoginChanged)
            {
                try
                {
                    // The token is stored before the client lookup, so if that lookup fails the
                    // same token will not trigger another attempt.
                    AccessToken = IdentityManager.GetAccessToken();
                    Properties.Add("DataClient", IdentityManager.GetSpecialDataClient());
                }
                catch
                {
                }
            }

            // Set once only; a later change of the session's computer name is not picked up.
            if (!Logger.Properties.ContainsKey("MachineName"))
            {
                Properties.Add("MachineName", SessionManager.CurrentSession?.Computername             );
            }
            
            // Equals on boxed values compares by value, so an unchanged id of 5 does not rebuild
            // the logger.
            if (!Logger.Properties.ContainsKey("SessionId") || !Equals(Logger.Properties["SessionId"], SessionId))
            {
                Properties.Add("SessionId", SessionId);
            }

            if (!Logger.Properties.ContainsKey("ErrorNumber") || !Equals(Logger.Properties["ErrorNumber"], ErrorNumber))
            {
                Properties.Add("ErrorNumber", ErrorNumber);
            }

            if (!Logger.Properties.ContainsKey("EventId") || !Equals(Logger.Properties["EventId"], EventId))
            {
                Properties.Add("EventId", EventId);
            }

            if (!Logger.Properties.ContainsKey("TnId") || !Equals(Logger.Properties["TnId"], TnID))
            {
                Properties.Add("TnId", TnID);
            }

            if (!Logger.Properties.ContainsKey("TnvId") || !Equals(Logger.Properties["TnvId"], TnvID))
            {
                Properties.Add("TnvId", TnvID);
            }

            if (Properties.Any())
            {
                // WithProperties returns a new logger carrying the merged properties; assigning it
                // to _Logger makes later calls compare against these values.
                _Logger = Logger.WithProperties(Properties);
            }
        }

        internal static void ResetDataLog()
        {
            // Clearing forces every property, including DataClient, to be added again on the next
            // log call.
            Logger.Properties.Clear();
        }


        #endregion

        internal static void FlushLog()
        {
            // Writes out buffered entries, e.g. before the application ends.
            LogManager.Flush();
        }
    }
}
