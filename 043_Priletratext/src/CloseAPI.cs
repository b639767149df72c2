/*
 * Answers close and name requests that arrive over an inter-process pipe. One lazily created
 * instance registers under the client CloseAPI ID, and its pipe actions read their arguments in a
 * fixed order before writing replies. A forced close shuts the application down on the UI thread
 * and then kills the process. A non-forced close queues at most one main-window close at a time,
 * guarded by a shared flag.
 */
using System;
using System.Diagnostics;
using System.Security.Principal;
using System.Windows;
using System.Windows.Threading;
using Raldero.InterCom;
using Raldero.InterCom.Server;

namespace Priletra.text
{
    public class CloseAPI : ServerBase
    {
        /// <summary>
        /// Created on first access, and the private constructor keeps it the only instance.
        /// </summary>
        public static CloseAPI Instance
        {
            get
            {
                if (CloseAPI._Instance == null)
                {
                    CloseAPI._Instance = new CloseAPI();
                }
                return CloseAPI._Instance;
            }
        }

        public override string ServiceName { get; } = "Priletra.text CloseAPI";

        public override string ServiceVersion { get; } = "1.0";

        private CloseAPI() : base(Raldero.InterCom.Client.CloseAPI.ID)
        {
        }

        [PipeAction("GetName")]
        private void GetName(ComProxy Pipe, string Version)
        {
            // Falls back to the fixed product name when there is no main window or its title is
            // null.
            string obj = System.Windows.Application.Current.MainWindow?.Title ?? "Priletra.text";
            Pipe.WriteMessage(obj);
        }

        /// <summary>
        /// A forced close returns at once, and the finally kills the process even if closing or
        /// shutdown throws. A non-forced close uses the lock so that only one close is queued until
        /// CloseMainWindow clears the flag.
        /// </summary>
        private void Close(bool Force, string Username = null)
        {
            if (Force)
            {
                CloseAPI.ClosingUser = Username;
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    try
                    {
                        System.Windows.Application.Current.MainWindow?.Close();
                        Dispatcher.ExitAllFrames();
                        System.Windows.Application.Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;
                        System.Windows.Application.Current.Shutdown();
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        Process.GetCurrentProcess().Kill();
                    }
                }), Array.Empty<object>());
                return;
            }
            lock (this)
            {
                if (this.IsClosing || System.Windows.Application.Current.MainWindow == null)
                {
                    return;
                }
                this.IsClosing = true;
            }
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(this.CloseMainWindow), Array.Empty<object>());
        }

        [PipeAction("CloseQL")]
        private void CloseQL(ComProxy Pipe, string Version)
        {
            // Reads in order the app name, session id, user name and mode. A non-numeric session
            // makes uint.Parse throw, and an unknown mode makes Enum.Parse throw. The mode is
            // matched ignoring case.
            string strApp = Pipe.ReadMessage();
            uint nSession = uint.Parse(Pipe.ReadMessage());
            string strUsername = Pipe.ReadMessage();
            Raldero.InterCom.Client.CloseAPI.Mode eMode = (Raldero.InterCom.Client.CloseAPI.Mode)Enum.Parse(typeof(Raldero.InterCom.Client.CloseAPI.Mode), Pipe.ReadMessage(), true);
            if (strApp == "Priletra.text 0")
            {
                // A caller from another session can only force a close. ASK and INFO get a refusal
                // that names this process's Windows user.
                if (nSession != Application.GetSessionId())
                {
                    if (eMode == Raldero.InterCom.Client.CloseAPI.Mode.ASK || eMode == Raldero.InterCom.Client.CloseAPI.Mode.INFO)
                    {
                        Pipe.WriteMessage(string.Format("Das Programm kann nicht beendet werden. Es wird vom Benutzer \"{0}\" ausgeführt.", WindowsIdentity.GetCurrent().Name));
                    }
                    else if (eMode == Raldero.InterCom.Client.CloseAPI.Mode.CLOSE)
                    {
                        Pipe.WriteMessage("Priletra.text beenden");
                        this.Close(true, strUsername);
                        return;
                    }
                }
                // After that, ASK and INFO end without writing anything more, so a same-session
                // ASK or INFO gets no reply at all.
                if (eMode == Raldero.InterCom.Client.CloseAPI.Mode.ASK)
                {
                    return;
                }
                if (eMode == Raldero.InterCom.Client.CloseAPI.Mode.CLOSE)
                {
                    Pipe.WriteMessage("Priletra.text beenden");
                    this.Close(true, null);
                    return;
                }
            }
            else
            {
                // Requests for any other app name still get an empty reply.
                Pipe.WriteMessage(string.Empty);
            }
        }

        private void CloseMainWindow()
        {
            try
            {
                Window mainWindow = System.Windows.Application.Current.MainWindow;
                if (mainWindow != null)
                {
                    mainWindow.Close();
                }
            }
            finally
            {
                // Reset in finally so that a later request can close again even if this one threw.
                this.IsClosing = false;
            }
        }

        private static CloseAPI _Instance;

        private bool IsClosing;

        /// <summary>
        /// Set only by forced closes; it stays null when the close came from the same session.
        /// </summary>
        public static string ClosingUser;
    }
}
