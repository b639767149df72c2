/*
 * Provides the WPF application object, which handles startup, login, crash dialogs, error reports
 * and window tracking. At startup, PerformStartup checks that no other instance is running in this
 * session, loads settings and stops if there is no activation number. It then sets up the proxy
 * and the foreground-window hook, initialises IdentityManager and either starts the login or opens
 * a hidden main window. IdentityManager's callbacks then switch between the login window and
 * MainWindow. Any unhandled dispatcher exception opens a dialog whose report button calls
 * SendErrorReport, which builds an ErrorMessage and posts it to the server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Security.Principal;
using System.Windows.Threading;
using System.Reflection;
using Raldero.Components.Dialogs;
using Raldero.Components;
using System.Windows.Interop;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Raldero.Infrastructure.Extensions;
using Priletra.text.ExternalApi;
using System.Security.AccessControl;
using System.Security;
using DevExpress.Xpf.PivotGrid;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf;
using DevExpress.Xpf.Core;
using Priletra.text.Properties;
using Raldero.Components.Browser;
using Raldero.connect.QlIdClient.Desktop.Managers;
using DevExpress.Data.XtraReports.Wizard.Views;
using Microsoft.Win32;
using Raldero.Components.SettingsProvider;
using DevExpress.Mvvm.Native;
using System.Security.Cryptography.X509Certificates;
using System.Net.Http;
using DevExpress.XtraEditors;
using Raldero.connect.core.DataModels;
using DevExpress.Mvvm;
using Newtonsoft.Json;
using Raldero.Infrastructure.WebProxy;
using Priletra.Service.Model;
using DevExpress.Xpf.Core.ServerMode;
using Priletra.Security;
using Raldero.connect.core;
using static Raldero.connect.QlIdClient.Desktop.Managers.IdentityManager;
using Grpc.Core;
using Priletra.Service;
using DevExpress.Xpf.WindowsUI;
using Priletra.text.Managers;
using DevExpress.Xpf.Dialogs;
using System.Net.Http.Headers;
using System.Windows.Markup;

namespace Priletra.text
{
    /// <summary>
    /// Interaktionslogik für "Application.xaml"
    /// </summary>
    public partial class Application : System.Windows.Application
    {
        /// <summary>
        /// Stays referenced in a static field so the single-instance mutex remains owned while the
        /// process runs.
        /// </summary>
        static Mutex mutex = null;
        internal const string ProduktName = "Priletra.text";
        Version version = null;
        private const string LibDir = "";
        private const string HtmlEnter = "<br />";

        /// <summary>
        /// Hold the foreground window and process that were current before lastHandle and
        /// lastProcess were last replaced by a different process.
        /// </summary>
        static IntPtr prevLastHandle;
        public static uint prevLastProcess;

        /// <summary>
        /// Written only by the WinEvent callback, so they track the most recent foreground window
        /// that belongs to another process.
        /// </summary>
        public static IntPtr lastHandle;
        public static uint lastProcess;

        public static uint GetSessionId()
        {
            // Process.SessionId is an int, and masking it with UInt32.MaxValue before the cast
            // keeps the same 32-bit pattern in the returned uint.
            return (uint)(Process.GetCurrentProcess().SessionId & UInt32.MaxValue);
        }

        private Application App
        {
            get { return this; }
        }

        /// <summary>
        /// Set from the command line in PerformStartup and reset to false at the end of it, so it
        /// is only true while startup is running.
        /// </summary>
        internal bool StartedAsAutostart { get; set; } = false;
        private Version ProductVersion
        {
            get
            {
                // The assembly version is read on first use and cached in the version field.
                if (version == null) version = Assembly.GetExecutingAssembly().GetName().Version;
                return version;
            }
        }
        /// <summary>
        /// Registered in the constructor; e.Handled decides whether WPF keeps the application
        /// running after the exception.
        /// </summary>
        public void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // This one COM error code is marked handled and dropped without any dialog.
            if (e.Exception is COMException && ((COMException)e.Exception).ErrorCode == -2147221040)
            {
                e.Handled = true;
                return;
            }

            // Splashscreen schließen, falls er noch offen ist
            if (DXSplashScreen.IsActive) DXSplashScreen.Close();

            try
            {
                // Offers to quit or to ignore the error, showing the innermost exception's message
                // and passing the full exception to the dialog as details.
                switch (Msg.Show("Unbehandelte Ausnahme", $"Eine Ausnahme ist aufgetreten", $"{e.Exception.GetLastInnerException().Message}<br /><br />Etwaige weitere Angaben finden Sie  in den Fehlerdetails.", new MsgCustomButtons()
                {
                    Button1Content = "Programm beenden",
                    Button2Content = "Fehler ignorieren",
                    MsgButtons = MsgButtons.Custom,
                }, MsgIcons.ErrorMsg, LastException: e.Exception))
                {
                    case MsgResult.Button1:
                        // Leaves the exception unhandled and also calls Shutdown, so the
                        // application ends either way.
                        e.Handled = false;
                        Current.Shutdown();
                        break;
                    case MsgResult.Button2:
                        e.Handled = true;
                        break;
                }
            }
            catch (System.Exception)
            {
                // Used when the themed dialog itself throws; a plain MessageBox asks the same
                // question, and No is the default button.
                if (System.Windows.MessageBox.Show($"Es ist ein unerwarteter Fehler aufgetreten: {e.Exception.GetLastInnerException().Message}{Environment.NewLine}{Environment.NewLine}Soll das Programm beendet werden?", "Eine Ausnahme ist aufgetreten", MessageBoxButton.YesNo, MessageBoxImage.Stop, MessageBoxResult.No) == MessageBoxResult.Yes)
                {
                    e.Handled = false;
                    Current.Shutdown();
                }
                else
                {
                    e.Handled = true;
                }
            }
        }

        // Winevent für SetLastWidget
        private static readonly Priletra.text.ExternalApi.WinApi.WinEventProcDelegate _WinEventProc = (hHook, ev, hWnd, objectId, childId, eventThread, eventTime) =>
        {
            // Falls die Anwendung nicht mehr existiert, weg hier-
            if (Current == null) return;

            // Nicht speichern, falls das Fenster von unserem Prozess ist
            foreach (Window window in Current.Windows)
            {
                WindowInteropHelper wih = new WindowInteropHelper(window);
                if (wih.Handle == hWnd) return;
            }

            uint p = 0;
            // Gets the id of the process that owns the new foreground window.
            Priletra.text.ExternalApi.WinApi.GetWindowThreadProcessId(hWnd, ref p);
            // A focus change inside the same external process only updates the handle, so the prev
            // values keep pointing at the last different process.
            if (p == lastProcess)
            {
                lastHandle = hWnd;
                return;
            }

            // The class name buffer holds at most 256 characters; GetClassName is given its
            // capacity as the limit.
            StringBuilder cname = new StringBuilder("", 256);
            Priletra.text.ExternalApi.WinApi.GetClassName(hWnd, cname, cname.Capacity);
            var clname = cname.ToString();

            // Ignoriere geschlossenes Alt-Tab Fenster
            if (clname.ToUpper().Equals("TaskSwitcherWnd".ToUpper())) return;

            // Taskleiste und Infobereich ignorieren
            if (clname.ToUpper().Equals("Shell_TrayWnd".ToUpper()) || 
                clname.ToUpper().Equals("NotifyIconOverflowWindow".ToUpper())) return;

            // Shifts the current target into prev before storing the new one. Example: the focus
            // moves from a window of process 100 to one of process 200, giving prevLastProcess 100
            // and lastProcess 200.
            prevLastHandle = lastHandle;
            prevLastProcess = lastProcess;
            lastHandle = hWnd;
            lastProcess = p;
        };

        /// <summary>
        /// Runs before any instance or window exists, so the DevExpress theme is chosen before
        /// anything is drawn.
        /// </summary>
        static Application()
        {
            // DevExpress-Theme festlegen
            CompatibilitySettings.UseLightweightThemes = true;
            ApplicationThemeHelper.ApplicationThemeName = LightweightTheme.Office2019System.Name;

            // Init default
            StaticProperties.InitDefaultKeys();

            // Computed right after the theme is selected, from the name of the lightweight theme
            // that is then current.
            StaticProperties.IsDarkTheme = IsInDarkTheme();
        }

        /// <summary>
        /// Die Funktion ermittelt das aktuelle Theme und prüft, ob dessen Name das Wort Black enthält
        /// </summary>
        /// <returns></returns>
        private static bool IsInDarkTheme()
        {
            // Compares while ignoring case, so any theme name containing "black" in any casing
            // counts as dark.
            return LightweightThemeManager.CurrentTheme.Name.Contains("Black", StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Error numbers that were already sent successfully in this session, used to block
        /// duplicate reports.
        /// </summary>
        private HashSet<string> SendedErrorReports = new HashSet<string>();
        public Application()
        {
            Crypto.Key = "CRYPTO_KEY_PLACEHOLDER";
            // Closing whichever window is currently MainWindow ends the application, so the login
            // flow must reassign MainWindow before closing the old one.
            ShutdownMode = System.Windows.ShutdownMode.OnMainWindowClose;
            DispatcherUnhandledException += Application_DispatcherUnhandledException;
        }

        private bool EnsureSingleton(bool isGlobal)
        {
            var mutexName = isGlobal ? @"Global\" : @"Local\";
            mutexName += $"{{14152cb5-dc51-3c42-8a43-09854dea1b8f}}";
            bool createdNew;
            // The constructor asks for ownership of the mutex at once; createdNew is false when a
            // mutex with that name already exists.
            mutex = new Mutex(true, mutexName, out createdNew);
            return createdNew;
        }

        /// <summary>
        /// The order of steps matters: the single-instance check comes first, the settings are
        /// reloaded before they are read, and Msg is configured before any dialog can offer an
        /// error report.
        /// </summary>
        private void PerformStartup(object sender, StartupEventArgs e)
        {
            // The Local\ prefix limits the check to the current session, so users in other
            // sessions can each run their own instance.
            if (!EnsureSingleton(false))
            {
                Shutdown();
                return;
            }

            // Pipe-Dienst, über den andere Priletra-Programme diese Instanz beenden können
            _ = CloseAPI.Instance;

            // Relevante Einstellungen aus der Originalsoftware übernehmen
            Settings.Default.Providers.OfType<RegistrySettingsProvider>().ForEach(p => p.AppName = "Priletra.life");
            // Reload runs after the provider's AppName is changed, so the settings are read under
            // that name.
            Settings.Default.Reload();

            // Browser initialisieren
            BrowserProvider.InitializeEnvironmentAsync();

            // Prüfen, ob die Anwendung per Autostart gestartet wurde
            if (e.Args.Any(x => x.ToLower().Contains("autostart")))
            {
                // Matches any argument containing "autostart" in any casing.
                StartedAsAutostart = true;
            }

            // Falls die Aktivierungsnummer nicht vorhanden ist, muss die Software installiert werden
            if (string.IsNullOrEmpty(Settings.Default.ActivationNo))
            {
                // When started by autostart the app quits silently; otherwise the user is told
                // that setup is needed first.
                if (!StartedAsAutostart) Msg.Show(ProduktName, "Ersteinrichtung erforderlich", "Bevor Sie diese App benutzen können, müssen Sie die Ersteinrichtung und Aktivierung von Priletra.life vornehmen.<br/><br/>Priletra.text wird jetzt beendet.", MsgButtons.OK, MsgIcons.Information);
                Current.Shutdown();
                return;
            }

            // Delegaten erstellen, damit das Laden des Problembehandlungsfensters einheitlich abläuft
            Msg.SendErrorReportDelegate = SendErrorReport;
            // These values are attached to every error report; LoginName is stored encrypted.
            Msg.ActivationNo = Settings.Default.ActivationNo;
            Msg.WebServiceAddress = Settings.Default.WebServiceAddress;
            Msg.DbName = "unbekannt";
            Msg.Username = string.Empty;
            Msg.LoginName = Crypto.Encrypt(WindowsIdentity.GetCurrent().Name);

            // Any exception from the proxy setup is swallowed and startup continues.
            try
            {
                // Online-Schalter
                ConfigureProxy();
            }
            catch { /* Wenn das nicht geht, sind wir halt offline */ }

            // Wechsel des Vordergrundfensters überwachen
            WinApi.SetWinEventHook(3, 3, IntPtr.Zero, _WinEventProc, 0, 0, 0);

            // Init IdentityManager mit Credentials des Programms und EventHandler, die dann eine Login-Page öffnen oder das Hauptfenster starten
            IdentityManager.Initialize(Application.ProduktName, Assembly.GetExecutingAssembly().GetName().Version?.ToString(), Process.GetCurrentProcess().Id, Settings.Default.ActivationNo, Settings.Default.ActivationSec, Settings.Default.LastUsedDatabase, "Anmeldung an Priletra.text",
                new Raldero.Service.Rpc.ServiceComEvents(null, ScmClose, null, null, null, null), OnLoginResultChanged, OnExternalLogout);

            // Autostart skips the interactive login and only creates MainWindow, hidden.
            if (!StartedAsAutostart)
                // Anmeldung starten
                IdentityManager.StartLogin(false, true);
            else
                // Hauptfenster starten
                StartMainApp(true);

            // Cleared so that later calls to StartMainApp or StartNewLogin are not treated as
            // autostart.
            StartedAsAutostart = false;
        }

        /// <summary>
        /// Called from the service events passed to IdentityManager; any command received closes
        /// the whole application.
        /// </summary>
        private void ScmClose(Command cmd)
        {
            this.App.Shutdown();
        }

        /// <summary>
        /// Called by IdentityManager when the session ends from outside; OperationManager does the
        /// logout with its flag set to true.
        /// </summary>
        private void OnExternalLogout(object userData)
        {
            // Außenstehender Logout
            OperationManager.Instance.Logout(true);
        }

        /// <summary>
        /// A successful login shows MainWindow; an error starts the login again and closes any open
        /// MainWindow.
        /// </summary>
        private void OnLoginResultChanged(QlIdentityClientResult Result)
        {
            // Bei erfolgreichem Login wird das Mainfenster gestartet

            if (!Result.IsError)
            {
                StartMainApp(false);
            }
            else
            {
                StartNewLogin(false);
            }
        }

        /// <summary>
        /// Der erneute Login wird aufgerufen und das bisherige Mainfenster geschlossen
        /// </summary>
        /// <param name="AutoLogin"></param>
        public void StartNewLogin(bool AutoLogin = false)
        {
            // The old window is kept so it can be closed only after MainWindow points to the login
            // window; closing it earlier would end the application because of OnMainWindowClose.
            Window CurrentMainWindow = Application.Current.MainWindow;

            IdentityManager.StartLogin(false, true, null, AutoLogin, false);
            App.MainWindow = (Window)IdentityManager.Instance.LoginWindow;

            // Altes Mainfenster evtl. schließen
            CloseMainApp(CurrentMainWindow);
        }

        private void StartMainApp(bool onlyHidden)
        {
            // Only one MainWindow is created, so a later successful login after a hidden autostart
            // reuses it without showing it.
            if (!(Current.MainWindow is MainWindow))
            {
                MainWindow mainWindow = new MainWindow();
                Current.MainWindow = mainWindow;
                if (!onlyHidden) mainWindow.Show();
            }
        }

        /// <summary>
        /// Only a MainWindow instance is closed; a login window passed in stays open.
        /// </summary>
        private void CloseMainApp(Window CurrentMainWindow)
        {
            if (CurrentMainWindow is MainWindow)
            {
                CurrentMainWindow.Close();
            }
        }

        /// <summary>
        /// Returns true for a report that was sent or already sent, and false when the server's
        /// answer is not accepted.
        /// </summary>
        public async Task<bool> SendErrorReport(string EMail, string Comment, string Title, string Description, string ExceptionText, string ErrorNo)
        {
            // Zunächst Prüfung, ob es sich um eine Mehrfachbenachrichtigung handelt
            if (SendedErrorReports.Contains(ErrorNo))
            {
                Msg.Show("Problembehandlung", "Übermittlung bereits erfolgt", "Sie haben dieses Problem bereits an den Support übermittelt.<br/>Ein weiterer Fehlerbericht ist deshalb nicht erforderlich. Sie können den Fehlerdialog schließen.<br>Bitte gedulden Sie sich so lange, bis ein Supportmitarbeiter Sie telefonisch oder schriftlich kontaktiert.<br/><br/>In dringenden Fällen wenden Sie sich direkt an den Support.", MsgButtons.OK, MsgIcons.Information);
                // A repeated ErrorNo is answered with a notice and nothing is sent.
                return true;
            }

            ErrorMessage message = CreateErrorMessage(EMail, Comment, Title, Description, ExceptionText, ErrorNo);
            Raldero.connect.core.Clients.QlSpecialDataClient specialDataClient = new Raldero.connect.core.Clients.QlSpecialDataClient(IdentityManager.Instance?.IdClient?.GetAccessToken());
            // Any exception thrown by this send is outside the try block, so it reaches the
            // caller.
            HttpResponseMessage response = await specialDataClient.SendErrorReportAsync(message);

            try
            {
                switch (response.StatusCode)
                {
                    case System.Net.HttpStatusCode.OK:
                        string strResponse = await response.Content.ReadAsStringAsync();
                        // A 200 reply can still report failure: text after "ERROR: " becomes the
                        // message shown to the user.
                        if (strResponse.StartsWith("ERROR: "))
                        {
                            throw new System.Exception(strResponse.Substring("ERROR: ".Length));
                        }
                        else if (strResponse.StartsWith("OK:"))
                        {
                            string ticketNo = strResponse.TrimStart("OK:".ToCharArray());
                            // The reference text after "OK:" is shown to the user, and only a
                            // non-empty ErrorNo is recorded as already sent.
                            if (!string.IsNullOrEmpty(ErrorNo) && !SendedErrorReports.Contains(ErrorNo)) SendedErrorReports.Add(ErrorNo);

                            Msg.Show("Problembehandlung", "Problembericht übermittelt", $"Ihre Nachricht und der Inhalt der Fehlermeldung wurden an den Support übermittelt. Dieser wird sich mit Ihnen in Verbindung setzen." +
                                $"<br />Für Nachfragen beim Support geben Sie bitte folgende Ticket-Nr. an: <b>{ticketNo}</b><br /><br />Bei E-Mail-Anfragen sollte diese Nummer im Betreff stehen.", MsgButtons.OK, MsgIcons.Information);
                        }
                        else
                        {
                            // Anderer Fehler ist aufgetreten
                            throw new System.Exception($"Die Antwort vom Problembehandlungsserver konnte nicht verarbeitet werden. Entweder liegt ein technisches Problem vor oder Ihre Softwareversion ist nicht mehr aktuell. Wenden Sie sich an den Support. Meldung des Servers: {strResponse}");
                        }
                        // Only the OK branch returns true; every other status code throws into the
                        // catch below.
                        return true;
                    case System.Net.HttpStatusCode.NotFound:
                        throw new System.Exception($"Der Problembehandlungsserver konnte nicht erreicht werden. Die Seite wurde nicht gefunden (404). Entweder ist der Server vorübergehend nicht erreichbar oder ein Netzwerkgerät verhindern den Zugriff darauf (Firewall oder Proxyserver). Kontaktieren Sie ggf. Ihren Administrator");
                    default:
                        throw new System.Exception($"Der Problembehandlungsserver konnte nicht erreicht werden. Es wurde der Fehlercode {(int)response.StatusCode} gemeldet. Entweder ist der Server vorübergehend nicht erreichbar oder ein Netzwerkgerät verhindern den Zugriff darauf (Firewall oder Proxyserver). Kontaktieren Sie ggf. Ihren Administrator");
                }
            }
            catch (Exception ex)
            {
                // Each failure path ends here, showing the message built above together with the
                // exception details.
                Msg.Show("Problembehandlung", "Fehler bei der Übermittlung", ex.Message, MsgButtons.OK, MsgIcons.ErrorMsg, LastException: ex);
                return false;
            }
        }

        /// <summary>
        /// Die Funktion erstellt eine ErrorMessage
        /// </summary>
        /// <param name="ErrorNo"></param>
        /// <returns></returns>
        private ErrorMessage CreateErrorMessage(string Email, string Comment, string Title, string Description, string ExceptionText, string ErrorNo)
        {
            // Each message gets a new GUID; the e-mail address is encrypted before it is stored.
            ErrorMessage message = new ErrorMessage
            {
                MessageGuid = Guid.NewGuid().ToString(),
                EMail = Crypto.Encrypt(Email),
            };

            if (IdentityManager.User != null)
            {
                // Name fields are joined with '|' in the order first name, last name, title,
                // salutation, then encrypted.
                message.Username = Crypto.Encrypt($"{IdentityManager.User.Firstname}|{IdentityManager.User.Lastname}|{IdentityManager.User.Title}|{IdentityManager.User.Salutation}");
                // The mobile number is used only when PhoneNumber is null.
                message.Phone = Crypto.Encrypt(IdentityManager.User.PhoneNumber ?? IdentityManager.User.Mobilephone);
                message.LoginName = Crypto.Encrypt(IdentityManager.User.UserName);
                message.DbName = IdentityManager.User.DbName;
            }
            message.ActivationNo = Msg.ActivationNo;
            message.Comment = Comment;
            message.Title = Title;
            message.Message = Description;
            message.Properties = CreateErrorMessageProperties(ErrorNo);
            message.SerializedException = ExceptionText;

            return message;
        }

        /// <summary>
        /// Die Funktion erstellt die Eigenschaften einer Fehlernachricht
        /// </summary>
        /// <param name="ErrorNo"></param>
        /// <returns></returns>
        private string CreateErrorMessageProperties(string ErrorNo)
        {
            // Builds HTML-like lines joined by "<br />"; with no user and no ErrorNo it contains
            // "Mandant-ID: Keine Mandant geladen" and "Fehlernummer: Kein Fehlercode".
            string properties = $"PC-Zeit: {DateTime.Now.Date.ToShortDateString()} {DateTime.Now.ToShortTimeString()} Uhr{HtmlEnter}" +
                    $"Proxy: {Settings.Default.ProxyServerWeb}{HtmlEnter}" +
                    $"Proxyserver: {Settings.Default.ProxyServerWebName}{HtmlEnter}" +
                    $"Proxy-Port: {Settings.Default.ProxyServerWebPort}{HtmlEnter}" +
                    $"Proxy-Auth: {Settings.Default.ProxyServerWebAuthentication}{HtmlEnter}" +
                    $"Datenbestand: {IdentityManager.User?.DbNo}{HtmlEnter}" +
                    $"Mandant-ID: {(IdentityManager.User != null ? $"{IdentityManager.User.ClientId}" : "Keine Mandant geladen")}{HtmlEnter}" +
                    $"Fehlernummer: {ErrorNo ?? "Kein Fehlercode"}{HtmlEnter}" +
                    $"Version QT: {ProductVersion}";

            return properties;
        }

        /// <summary>
        /// Die Funktion konfiguriert WebProxy
        /// </summary>
        private void ConfigureProxy()
        {
            // Kritische Einstellungen konfigurieren
            WebProxyHandler.UserAgent = $"{ProduktName}/{ProductVersion}";
            // Copies the proxy settings into the static WebProxy values before the default proxy
            // is created.
            WebProxy.UseWebProxy = Settings.Default.ProxyServerWeb;
            WebProxy.UseAuthentication = Settings.Default.ProxyServerWebAuthentication;
            WebProxy.ServerAddress = Settings.Default.ProxyServerWebName;
            WebProxy.ServerPort = Settings.Default.ProxyServerWebPort;
            WebProxy.Username = Settings.Default.ProxyServerWebUser;

            // A new SecureString is built each time, filled one character at a time from the
            // stored setting, and left empty when that setting is null.
            WebProxy.Password = new System.Security.SecureString();
            if (Settings.Default.ProxyServerWebSec != null)
                foreach (char c in Settings.Default.ProxyServerWebSec.ToCharArray())
                {
                    WebProxy.Password.AppendChar(Convert.ToChar(c));
                }

            // Proxyeinstellungen konfigurieren
            // Ist für alle Clients wichtig
            HttpClient.DefaultProxy = new WebProxy();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            // Browser resources are cleared before the base class finishes the exit.
            Raldero.Components.Browser.BrowserProvider.Clear();

            base.OnExit(e);
        }
    }
}
