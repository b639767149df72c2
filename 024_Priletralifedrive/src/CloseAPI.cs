/*
 * Answers close requests that arrive over a pipe connection by asking the running WPF application
 * to close or by shutting it down. Requests tagged with a pipe action name reach either GetName,
 * which replies with the main window title, or CloseQL. CloseQL reads four messages, checks the
 * executable's folder against install paths read from the registry and the caller's session ID,
 * then writes a status text and may call Close. Close either forces a shutdown that ends by
 * killing the process or queues one attempt to close the main window, guarded by the IsClosing
 * flag. A single shared instance is reached through Instance.
 */
using Raldero.InterCom;
using Raldero.InterCom.Client;
using Raldero.InterCom.Server;
using static Priletra.life.drive.DatenCache;
using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Security.Principal;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace Priletra.life.drive
{
  public class CloseAPI : ServerBase
  {
    string _ServiceName;
    public override string ServiceName
    {
      get 
      {
        return _ServiceName; 
      }
    }

    string _ServiceVersion;
    public override string ServiceVersion
    {
      get 
      {
        return _ServiceVersion; 
      }
    }

    /// <summary>
    /// Stays null until Instance is first read, and then holds that one object.
    /// </summary>
    public static CloseAPI Singelton;

    /// <summary>
    /// Private, so Instance is the only way to create the object; it passes the client-side ID to
    /// the base constructor.
    /// </summary>
    private CloseAPI()
      : base(Raldero.InterCom.Client.CloseAPI.ID)
    {
      _ServiceName = "Priletra.drive CloseAPI";
      _ServiceVersion = "1.0";

      IsClosing = false;
    }

    /// <summary>
    /// Creates the object lazily on the first read, and every later read returns the same object.
    /// </summary>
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
    /// True while a non-forced close is queued on the dispatcher, so a second ASK request does not
    /// queue another close; it is cleared in the finally block of that work item.
    /// </summary>
    private bool IsClosing;

    [PipeAction("GetName")]
    private void GetName(ComProxy Pipe, string Version)
    {
      // The call is logged only when the main window object exists and its StopClosing is false.
      if (MainWindow.Singelton != null && !MainWindow.Singelton.StopClosing)
        DatenCache.CacheLog.AddLogEntry("ExternalCallback: CloseAPI GetName");

      // Falls back to the fixed name when there is no main window or its title is null.
      Pipe.WriteMessage(Application.Current.MainWindow?.Title ?? "Priletra.drive");
    }

    /// <summary>
    /// Holds the user name from the last forced close, or null for a local caller; it is set before
    /// the shutdown is queued on the dispatcher.
    /// </summary>
    public static string ClosingUser = null;

    /// <summary>
    /// With Force true, this queues a shutdown that always ends the process through Kill in the
    /// finally block. With Force false, it queues a single window close and returns at once if one
    /// is already pending or there is no main window.
    /// </summary>
    private void Close(bool Force, string Username = null)
    {
      if (Force)
      {
        DatenCache.CacheLog.AddLogEntry("Closing Priletra.drive: CloseAPI Force " + (Username ?? "[Local]"));

        ClosingUser = Username;

        Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
          {
            try 
            {
              MainWindow.Singelton.StopClosing = false;

              Application.Current.MainWindow?.Close();

              // Nested dispatcher loops are ended first, and then the application is shut down
              // explicitly.
              System.Windows.Threading.Dispatcher.ExitAllFrames();
              Application.Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;
              Application.Current.Shutdown();
            }
            catch(Exception ex)
            {
              DatenCache.CacheLog.AddLogEntry("Error closing: " + ex.ToString());
            }
            finally
            {
              // Runs even after an exception, so the forced path always ends the process.
              Process.GetCurrentProcess().Kill();
            }
          }));
      }
      else
      {
        DatenCache.CacheLog.AddLogEntry("Closing Priletra.drive: CloseAPI Try");

        // Checking and setting IsClosing under one lock keeps two concurrent requests from both
        // queuing a close.
        lock (this)
        {
          if (IsClosing)
            return;

          if (Application.Current.MainWindow == null)
            return;
			
          IsClosing = true;
        }

        Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
          {
            try 
            {
              MainWindow.Singelton.StopClosing = false;
              
              Application.Current.MainWindow?.Close();

              // StopClosing is restored to true only when Close returns normally, whether or not
              // the window actually closed.
              MainWindow.Singelton.StopClosing = true;
            }
            finally 
            {              
              // Cleared even when an exception occurs, so a later request can try again.
              IsClosing = false;
            }
          }));
      }
    }

    /// <summary>
    /// Reply texts written back to the pipe; WrongSessionID gets the current Windows user name
    /// through String.Format.
    /// </summary>
    const string CanClose = "Das Programm kann beendet werden.";
    const string Closing = "Schliesse Priletra.drive";
    const string MountedDrive = "Das Programm kann nicht beendet werden. Es ist noch min. ein Laufwerk aktiv.";
    const string WrongSessionID = "Das Programm kann nicht beendet werden. Es wird vom Benutzer \"{0}\" ausgeführt.";

    [PipeAction("CloseQL")]
    private void CloseQL(ComProxy Pipe, string Version)
    {
      // Four messages are read in a fixed order: name, session ID, user name and mode. A
      // non-numeric ID or an unknown mode name throws, and the mode name is matched without regard
      // to case.
      string Name = Pipe.ReadMessage();
      uint ID = uint.Parse(Pipe.ReadMessage());
      string Username = Pipe.ReadMessage();
      Raldero.InterCom.Client.CloseAPI.Mode Mode = (Raldero.InterCom.Client.CloseAPI.Mode)System.Enum.Parse(typeof(Raldero.InterCom.Client.CloseAPI.Mode), Pipe.ReadMessage(), true);

      // Looks in the 32-bit registry view first and falls back to the 64-bit view when the key is
      // absent there.
      var MyRegKeyPath = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
      var MyRegistry = MyRegKeyPath.OpenSubKey(@"SOFTWARE\Seltania GmbH\Priletra.drive", RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey);

      if (MyRegistry == null)
      {
        MyRegKeyPath = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
        MyRegistry = MyRegKeyPath.OpenSubKey(@"SOFTWARE\Seltania GmbH\Priletra.drive", RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey);
      }

      // Trims backslashes and spaces at both ends and lowercases the value, so " C:\App\ " becomes
      // "c:\app". The result is null when the key or the value is missing.
      string QLPDrivePath = MyRegistry?.GetValue("Path")?.ToString()?.Trim(new char[] { '\\', ' ' })?.ToLower();

      var MyRegKeyPath2 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
      var MyRegistry2 = MyRegKeyPath2.OpenSubKey(@"SOFTWARE\Seltania GmbH\Priletra.life 11", RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey);

      if (MyRegistry2 == null)
      {
        MyRegKeyPath2 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
        MyRegistry2 = MyRegKeyPath2.OpenSubKey(@"SOFTWARE\Seltania GmbH\Priletra.life 11", RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey);
      }

      string QLPPath = MyRegistry2?.GetValue("Path")?.ToString()?.Trim(new char[] { '\\', ' ' })?.ToLower();

      // The executable's folder is normalized the same way, so both sides of StartsWith are
      // lowercase.
      string Path = System.IO.Path.GetFullPath(System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location).Trim(new char[] { '\\', ' ' }).ToLower());

      // The first accepted name is paired with the first registry path and the second name with
      // the second path. For example, the folder "c:\app\bin" starts with "c:\app" and matches.
      if ((Name == "Priletra.drive" && !String.IsNullOrWhiteSpace(QLPDrivePath) && Path.StartsWith(System.IO.Path.GetFullPath(QLPDrivePath)))
              || (Name == "Priletra.life 11" && !String.IsNullOrWhiteSpace(QLPPath) && Path.StartsWith(System.IO.Path.GetFullPath(QLPPath))))
      {
        // Same session: INFO only reports. ASK closes politely when no Mandanten entry is both
        // mounted and logged in. CLOSE forces the shutdown.
        if (ID == APIFunctions.SessionID)
        {
          switch (Mode)
          {
            case Raldero.InterCom.Client.CloseAPI.Mode.INFO:
              {
                if (MainWindow.Singelton.ViewModel.Mandanten.Any(x => x.IsMounted && x.IsLoggedIn))
                  Pipe.WriteMessage(MountedDrive);
                else
                  Pipe.WriteMessage(CanClose);
              }
              return;
            case Raldero.InterCom.Client.CloseAPI.Mode.ASK:
              {
                if (MainWindow.Singelton.ViewModel.Mandanten.Any(x => x.IsMounted && x.IsLoggedIn))
                {
                  Pipe.WriteMessage(MountedDrive);
                }
                else
                {
                  Pipe.WriteMessage(Closing);
                  Close(false);
                }
              }
              return;
            case Raldero.InterCom.Client.CloseAPI.Mode.CLOSE:
              {
                Pipe.WriteMessage(Closing);
                Close(true, Username);
              }
              return;
          }
        }
        else
        {
          // Other session: ASK and INFO never close, and report a mounted drive or the Windows
          // user running this instance. CLOSE still forces the shutdown.
          if (Mode == Raldero.InterCom.Client.CloseAPI.Mode.ASK || Mode == Raldero.InterCom.Client.CloseAPI.Mode.INFO)
          {
            if (MainWindow.Singelton.ViewModel.Mandanten.Any(x => x.IsMounted && x.IsLoggedIn))
            {
              Pipe.WriteMessage(MountedDrive);
            }
            else
            {
              Pipe.WriteMessage(String.Format(WrongSessionID, WindowsIdentity.GetCurrent().Name));
            }
          }
          else if (Mode == Raldero.InterCom.Client.CloseAPI.Mode.CLOSE)
          {
            Pipe.WriteMessage(Closing);
            Close(true, Username);
          }
        }

        // Every matching request returns here, so the empty reply below is written only when the
        // name or path check fails. A mode outside the switch gets no reply.
        return;
      }
      
      Pipe.WriteMessage(String.Empty);
    }
  }
}
