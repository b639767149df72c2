/*
 * Provides a lazily created single instance of a pipe service, reported as "Priletra.life
 * CloseAPI" version 1.0, that shuts the application down. Close either forces shutdown at once and
 * records the requesting user in the static ClosingUser, or tries a normal shutdown guarded by the
 * IsClosing flag. In both cases the shutdown is posted to the WPF dispatcher instead of being run
 * in place, so the pipe handler can return and send its answer first.
 */
using Raldero.InterCom;
using Raldero.InterCom.Client;
using Raldero.InterCom.Server;
using Raldero.Update;
using System;
using System.Windows.Threading;
using System.Net.NetworkInformation;
using System.IO.Pipes;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows;
using Raldero.Update.Converters;
using PipeSecurity = System.IO.Pipes.PipeSecurity;
using PipeStream = Raldero.InterCom.PipeStream;
using PipeTransmissionMode = Raldero.InterCom.PipeTransmissionMode;
using Log = Priletra.life.Log;
using SessionManager = Priletra.life.Managers.Session.SessionManager;
using App = Priletra.life.App;
namespace Beltalix.InterCom.Client;

public class CloseAPI : ServerBase
{

    public static CloseAPI Singelton;

    public override string ServiceName
    {
        get
        {
            return "Priletra.life CloseAPI";
        }
    }
    public override string ServiceVersion
    {
        get
        {
            return "1.0";
        }
    }

    public static CloseAPI Instance
    {
        get
        {
            if (Singelton == null)
            {
                Singelton = new CloseAPI();
            }
            return Singelton;
        }
    }

    /// <summary>
    /// The fully qualified name selects the ID of the same-named type in Raldero.InterCom.Client,
    /// not this class.
    /// </summary>
    private CloseAPI() : base(Raldero.InterCom.Client.CloseAPI.ID) { }

    /// <summary>
    /// Set under lock(this) before a normal shutdown is posted, and cleared on the dispatcher after
    /// ShutdownApplication returns.
    /// </summary>
    private Boolean IsClosing;

    public static String ClosingUser;

    /// <summary>
    /// German user-facing texts; {0} takes a user name, a page name or a file count, and CheckedOut
    /// contains HTML line breaks.
    /// </summary>
    private const String CanClose = "Die Anwendung kann beendet werden.";
    private const String Closing = "Die Anwendung wird geschlossen...";
    private const String WrongSessionID = "Die Anwendung kann nicht beendet werden. Sie wird vom Benutzer \"{0}\" ausgeführt.";
    private const String InEditMode = "Die Anwendung kann nicht beendet werden. Die Seite \"{0}\" gibt an, dass es ungespeicherte Änderungen gibt oder der Bearbeiten-Modus aktiv ist. Speichern die Änderungen und beenden Sie danach Priletra.life.";
    private const String CheckedOut = "Die Anwendung kann nicht beendet werden. Es befinden sich noch {0} Dateien in Bearbeitung.<br /><br />Wenn Sie die Bearbeitung nicht abschließen, werden Ihre Änderungen nur lokal auf diesem PC gespeichert und andere Benutzer können nicht darauf zugreifen.";

    private void Close(Boolean Force, String Username = null)
    {
        // Schließt Priletra.life sofort

        if (Force == true)
        {
            if (SessionManager.CurrentSession != null)
                Log.Info("CloseAPI Force " + (Username ?? "[Local]"), null, null);

            // Null when no Username was passed; it is set before the shutdown is posted, so it is
            // in place when ShutdownApplication(true) runs.
            CloseAPI.ClosingUser = Username;

            // call this async to avoid deadlock while writing to pipe!
            App.Dispatcher.BeginInvoke(() =>
            {
                // close this async to allow pipe to send answer
                App.ShutdownApplication(true);
            });
        }
        else
        {
            if (SessionManager.CurrentSession != null)
                Log.Info("CloseAPI Try", null, null);

            lock (this)
            {
                // The checks and the flag update share one lock, so concurrent non-forced calls
                // post at most one shutdown; without a main window nothing is posted.
                if (IsClosing == true)
                    return;

                if (App.MainWindow == null)
                    return;
               
                IsClosing = true;
            }
            var task = System.Windows.Application.Current.Dispatcher.BeginInvoke(() =>
            {
                // close this async to allow pipe to send answer
                App.ShutdownApplication();
                IsClosing = false;
            });
        }
    }
}
