using NLog;
using NLog.Config;
using NLog.Layouts;
using NLog.Targets;
using Raldero.connect.core.Clients;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Priletra.OutlookSync.Systems
{
    public class LogSystem : IDisposable
    {
        private static NLog.Logger? Logger;

        static LogSystem()
        {
            Logger = LogManager.GetCurrentClassLogger();
            Target.Register<Raldero.connect.core.Logging.DataAccessServerTarget>("DataAccessServer");
        }

        public LogSystem(string? LogName = null, QlIdentityClient? IdClient = null, int SessionID = 0)
        {
            // configurar o caminho do arquivo de configuração programaticamente

            LoggingConfiguration? config = null;
            var a = Assembly.GetEntryAssembly();
            if (a != null)
            {
                var d = Path.GetDirectoryName(a.Location.Replace("/Library", ""));
                if (d != null)
                {
                    var config_1 = Path.Combine(d, "Priletra.OutlookSync.Log.config");
                    var config_2 = Path.Combine(d, "Library/Priletra.OutlookSync.Log.config");
                    if (File.Exists(config_1))
                    {
                        config = new XmlLoggingConfiguration(config_1);
                    }
                    else if (File.Exists(config_2))
                    {
                        config = new XmlLoggingConfiguration(config_2);
                    }
                }
            }

            if (config != null)
            {
                var target = (FileTarget)config.FindTargetByName("FileSystemLog");

                if (!string.IsNullOrWhiteSpace(LogName))
                {
                    target.FileName = ($"${{specialfolder:folder=ApplicationData:cached=true}}\\Seltania GmbH\\Priletra.life\\Log\\{LogName}_{DateTime.Now.ToString("yyyyMMdd_HHmmss")}.log");

                    target.ArchiveFileName = ($"${{specialfolder:folder=ApplicationData:cached=true}}\\Seltania GmbH\\Priletra.life\\Log\\{LogName}_{DateTime.Now.ToString("yyyyMMdd_HHmmss")}.{{##}}.zip");
                }

                var Properties = new List<KeyValuePair<string, object?>>() { new("MachineName", Environment.MachineName), new("SessionId", SessionID), new("ErrorNumber", null), new("EventId", null), new("TnId", null), new("TnvId", null) };
                if (IdClient != null)
                {
                    Properties.Add(new("DataClient", IdClient.CreateSpecialDataClient()));
                }
                LogManager.Configuration = config;
                Logger = Logger.WithProperties(Properties);
                Info("Logger initialized!");
            }
        }

        public void Dispose()
        {
            Logger = null;
        }

        internal void Debug(string Message)
        {
            Logger?.Log(typeof(LogSystem), new LogEventInfo(LogLevel.Debug, Logger.Name, Message));
        }

        internal void Error(Exception ex, string? Message = null)
        {
            Logger?.Log(typeof(LogSystem), new LogEventInfo(LogLevel.Error, Logger.Name, formatProvider: null, Message ?? ex.Message, null, ex));
        }

        internal void Info(string Message)
        {
            var I = LogEventInfo.Create(LogLevel.Info, null, Message);
#if DEBUG
            Debug(Message);
#else
            Logger.Log(typeof(LogSystem), I);
#endif
        }

        internal void Enter([CallerMemberName] string? propertyName = "")
        {
            Logger?.Log(typeof(LogSystem), new LogEventInfo(LogLevel.Trace, Logger.Name, "Enter " + propertyName));
        }
        internal void Exit([CallerMemberName] string? propertyName = "")
        {
            Logger?.Log(typeof(LogSystem), new LogEventInfo(LogLevel.Trace, Logger.Name, "Exit " + propertyName));
        }
    }
}
