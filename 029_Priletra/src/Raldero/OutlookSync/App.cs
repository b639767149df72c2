/*
 * Starts the sync process. It logs unhandled exceptions, loads the Aspose license from an embedded
 * resource and sets the HTTP user agent. When a communication system is available, it runs the
 * pipe server in a background task. The process ends through Environment.Exit when the pipe server
 * finishes, when no communication system exists, or when a start-up step throws.
 */
using NLog;
using Priletra.OutlookSync.Systems;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Priletra.OutlookSync.Client.Messages;
using Priletra.OutlookSync.Synchronisierung;
using Aspose.Words;
using Raldero.connect.core;

namespace Raldero.OutlookSync
{
    public class App
    {
        public static LogSystem? Log;

        internal static void Initialize()
        {
            // Registered before Init, but Log stays null until a communication system is found, so
            // unhandled exceptions before that are not logged.
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;

            Init();
        }

        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Log?.Error((Exception)e.ExceptionObject, "Unbehandelte Ausnahme");
        }

        private static void Init()
        {
            try
            {
                MemoryStream licenseStream = new MemoryStream(Properties.Resources.Aspose_Total);
                License asposeLicense = new License();
                asposeLicense.SetLicense(licenseStream);

                // set user agent to <Product Name>/<Product Version>
                string product = "Priletra.OutlookSync/" + Assembly.GetExecutingAssembly().GetName().Version.ToString();
                WebProxyHandler.UserAgent = product;

                var Communication = ComSystem.TryGetSystem();
                if (Communication != null)
                {
                    Log = new LogSystem();
                    // Not awaited, so Init returns at once while the server runs; when the server
                    // ends, the whole process exits with code 0.
                    _ = Task.Run(async () =>
                    {
                        Log?.Info("Starte Pipe-Server");
                        await Communication.ComTask();
                        Log?.Info("Beende Pipe-Server");
                        Environment.Exit(0);
                    });
                }
                else
                    Environment.Exit(0);
            }
            catch (Exception e1)
            {
                // Logs through a new LogSystem because Log may not exist yet; if that fails, the
                // console is tried, and the finally exits even when both fail.
                try
                {
                    try
                    {
                        new LogSystem().Error(e1, "Fehler beim Initialisieren!");
                    }
                    catch (Exception)
                    {
                        try
                        {
                            Console.WriteLine("Fehler beim Initialisieren und Loggen der Fehlermeldung: " + e1.ToString());
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                finally
                {
                    Environment.Exit(0);
                }
            }
        }
    }
}
