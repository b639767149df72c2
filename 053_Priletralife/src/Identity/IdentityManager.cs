/*
 * Runs sign-in and sign-out through a QlIdentityClient and keeps the resulting login state in
 * static properties. StartLogin chooses a login path, and every path ends in the five-argument
 * LoginAsync. That method raises BeforeLogin, replaces the client and rewires its events, then
 * retries Client.LoginAsync until it finishes or the user quits. The client's ResultChanged event
 * leads to ResolveLoginData and LoggedIn, while Logout and the client's own Logout event lead to
 * LogoutAsync with BeforeLogout and LoggedOut. Data clients created here report request start and
 * end as ConnectionMessages.
 */
using DevExpress.Mvvm;
using Raldero.Infrastructure;
using Priletra.life.Managers.UserManagerCloud;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Priletra.Security;
using Raldero.connect.core;
using Raldero.connect.core.Clients;
using Raldero.connect.core.DataModels;
using Raldero.connect.core.Identity;
using Raldero.connect.QlIdClient.Desktop.Browser;
using Raldero.connect.QlIdClient.Desktop.Views;
using Raldero.Components.Dialogs;
using Priletra.life.Managers;
using Priletra.life.Managers.Session;
using Priletra.life.Navigation;
using Priletra.life.Controls.Browser;

namespace Priletra.life.Identity;

public class IdentityManager
{
    /// <summary>
    /// Keys read from Application.Current.Properties; StartLogin uses the token-based login only
    /// when all three are present.
    /// </summary>
    internal const string DelegatedQlIdTokenProperty="QlIdToken";
    internal const string DelegatedDbIdProperty="DbId";
    internal const string DelegatedUserIdProperty="UserId";

    private static IdentityManager _Instance;
    private QlIdentityClient Client;

    private int? HttpStatusCodeOnCancel;
    /// <summary>
    /// Replaced by a fresh source before each login attempt; the invoker built in LoginAsync keeps
    /// the source that was current when it was created.
    /// </summary>
    internal CancellationTokenSource CancellationTokenSource=new ();

    /// <summary>
    /// Throws once Instance has created the shared object, so later code has to go through
    /// Instance.
    /// </summary>
    public IdentityManager ()
    {
        if (_Instance!=null)
            throw new InvalidOperationException ("This class is singleton.");
    }

    internal static IdentityManager Instance
    {
        get
        {
            return _Instance??=new IdentityManager ();
        }
    }

    public delegate void BeforeLoginEventHandler (object sender,LoginEventArgs e);
    public delegate void BeforeLogoutEventHandler (object sender,LogoutEventArgs e);
    public delegate void LoggedInEventHandler (object sender,LoginEventArgs e);
    public delegate void LoggedOutEventHandler (object sender,LogoutEventArgs e);

    public event BeforeLoginEventHandler BeforeLogin;
    public event LoggedInEventHandler LoggedIn;

    public event BeforeLogoutEventHandler BeforeLogout;
    public event LoggedOutEventHandler LoggedOut;

    /// <summary>
    /// All four raisers pass the singleton Instance as sender, not this.
    /// </summary>
    public virtual void OnLoggedIn (LoginEventArgs e)
    {
        LoggedIn?.Invoke (Instance,e);
    }
    public virtual void OnLoggedOut (LogoutEventArgs e)
    {
        LoggedOut?.Invoke (Instance,e);
    }

    public virtual void OnBeforeLogout (LogoutEventArgs e)
    {
        BeforeLogout?.Invoke (Instance,e);
    }
    public virtual void OnBeforeLogin (LoginEventArgs e)
    {
        BeforeLogin?.Invoke (Instance,e);
    }

    public static bool IsLoggingOut { get; set; }
    /// <summary>
    /// Set true by IdentityResultChanged after a successful result, and cleared on error, logout or
    /// client change. While it is false, the static queries below return 0, null or false.
    /// </summary>
    public static bool IsLoggedIn { get; set; }

    /// <summary>
    /// Short-circuits, so MainModule.ActUser is not read while logged out.
    /// </summary>
    public static bool IsDb (int DbId)
    {
        return IsLoggedIn&&DbId==MainModule.ActUser.DbId;
    }

    public static bool IsClient (int clientId)
    {
        return IsLoggedIn&&clientId==ClientId;
    }

    /// <summary>
    /// Returns 0 when logged out; IsClient(0) is still false then because it checks IsLoggedIn
    /// first.
    /// </summary>
    public static int ClientId
    {
        get
        {
            if (!IsLoggedIn)
                return 0;
            return User.ClientId;
        }
    }

    public static string ClientName
    {
        get
        {
            if (!IsLoggedIn)
                return null;
            return MainModule.ActMandant?.Anzeigename;
        }
    }

    public static QlUser User { get; private set; }

    /// <summary>
    /// Reads User without checking IsLoggedIn; only ResolveLoginData assigns User, so after logout
    /// this still reflects the last loaded user.
    /// </summary>
    public static bool HasActivation => !string.IsNullOrEmpty (User?.ActivationNumber);

    /// <summary>The logged-in user is a global or a client admin.</summary>
    public static bool HasCurrentAdminPermission => User?.IsGlobalAdmin==true||User?.IsClientAdmin==true;

    /// <summary>
    /// False when logged out or when User is null; the same applies to IsSeltaniaCrmDB.
    /// </summary>
    public static bool IsSeltaniaDevDB
    {
        get
        {
            if (!IsLoggedIn)
                return false;
            return User?.IsSeltaniaDevDb??false;
        }
    }

    public static bool IsSeltaniaCrmDB
    {
        get
        {
            if (!IsLoggedIn)
                return false;
            return User?.IsSeltaniaCrmDb??false;
        }
    }

    public static bool IsEmployeeRepresentation { get; set; }

    /// <summary>
    /// Stores the flag and forwards it to MainWindow.Instance, which must exist by then.
    /// </summary>
    public static void UpdateEmployeeRepresentation (bool Value)
    {
        IsEmployeeRepresentation=Value;
        MainWindow.Instance.UpdateEmployeeRepresentation (Value);
    }

    /// <summary>
    /// Clearing IsLoggedIn first lets IdentityResultChanged raise LoggedIn again for the new
    /// client, since it raises LoggedIn only when the flag is false.
    /// </summary>
    internal static void StartChangeClient ()
    {
        IsLoggedIn=false;
        Instance.LoginAsync (ChangeClient:true);
    }

    public static void StartLogin ()
    {
        // When already logged in, logs out without auto-login and starts a new login at once;
        // LogoutAsync is async void, so the logout may still be running.
        if (IsLoggedIn)
        {
            Instance.LogoutAsync (false);

            Instance.LoginAsync (NavigationProvider.CurrentNavigation?.Username??MainModule.ActUser.UserName);
            return;
        }

        IDictionary properties = Application.Current.Properties;
        bool hasSpecifiedBackendDetails =
            properties.Contains (DelegatedQlIdTokenProperty) &&
            properties.Contains (DelegatedDbIdProperty) &&
            properties.Contains (DelegatedUserIdProperty);

        // The navigation username wins unless it matches PredefiniedUsername, compared
        // case-insensitively in the current culture. For example, navigation "Anna" with
        // predefined "anna" falls through to the delegated or plain login.
        if (!string.IsNullOrWhiteSpace (NavigationProvider.CurrentNavigation?.Username)&&
            !(properties.Contains ("PredefiniedUsername")&&
              string.Equals (properties["PredefiniedUsername"]?.ToString (),NavigationProvider.CurrentNavigation.Username,StringComparison.CurrentCultureIgnoreCase)))
        {
            Instance.LoginAsync (NavigationProvider.CurrentNavigation.Username);
            return;
        }

        if (hasSpecifiedBackendDetails)
        {
            // A missing DbId value becomes "0", but a non-numeric value makes int.Parse throw
            // FormatException.
            Instance.LoginAsync (
                properties[DelegatedQlIdTokenProperty]?.ToString (),
                int.Parse (properties[DelegatedDbIdProperty]?.ToString ()??"0"),
                properties[DelegatedUserIdProperty]?.ToString ());
            return;
        }

        Instance.LoginAsync ();
    }

    /// <summary>
    /// The LockReason's DisplayAttribute supplies the title (GroupName) and the message
    /// (Description). For two reasons the description is a format string filled with the licensed
    /// user count or the user name. wasLoggedIn is captured before FinishLogout clears the login
    /// state.
    /// </summary>
    public static void Logout (LockReason Reason)
    {
        bool wasLoggedIn=IsLoggedIn;

        var displayAttribute = Reason.GetAttribute<DisplayAttribute> ();

        string MessageTitle = displayAttribute.GroupName;
        string Message = displayAttribute.Description;

        switch (Reason)
        {
            case LockReason.NumberLicensedUserExceeded:
                Message=string.Format (Message,Licensing.GetMaxUserCount ());
                break;
            case LockReason.MultipleLogins:
                Message=string.Format (Message,User.UserName??"- unbekannt -");
                break;
        }

        // FinishLogout shows a dialog and changes login state, so it runs on the UI dispatcher,
        // either directly or through Invoke.
        if (Application.Current.Dispatcher.CheckAccess ())
            FinishLogout (Reason,wasLoggedIn,MessageTitle,Message);
        else
            Application.Current.Dispatcher.Invoke (() =>
                FinishLogout (Reason,wasLoggedIn,MessageTitle,Message));
    }


    /// <summary>
    /// Closes the session, then logs out and requests auto-login unless the reason is Shutdown. The
    /// error message is shown only when not shutting down, the user was logged in and the message
    /// is non-empty.
    /// </summary>
    private static void FinishLogout (LockReason Reason,bool wasLoggedIn,string MessageTitle,string Message)
    {
        SessionManager.CloseSession ();
        Instance.LogoutAsync (Reason!=LockReason.Shutdown);

        if (Reason!=LockReason.Shutdown)
        {
            if (wasLoggedIn&&!string.IsNullOrEmpty (Message))
                Msg.Show ("Benutzermanager",MessageTitle,Message,MsgButtons.Ok,MsgIcons.Erroricon);
        }

        IsLoggingOut=false;
    }

    public void LoginAsync (bool FullActivation=false,bool ChangeClient=false)
    {
        LoginAsync (null,FullActivation,ChangeClient);
    }

    /// <summary>
    /// Forwards to the five-argument overload with null username and password and no client
    /// factory.
    /// </summary>
    public void LoginAsync (string Username,bool FullActivation=false,bool ChangeClient=false)
    {
        LoginAsync (null,null,FullActivation,ChangeClient,null);
    }

    /// <summary>
    /// Builds the client from a delegated token, database id and user id instead of the stored
    /// activation data.
    /// </summary>
    public void LoginAsync (string qlIdToken,int dbId,string userId)
    {
        LoginAsync (null,null,false,false,
            bootInvoker =>
            {
                return new QlIdentityClient (qlIdToken,dbId,userId,true,true,true,
                    QlIdentityConstants.AllApiScope.Append ("Priletra.Id.CN").Concat (QlIdentityConstants.DefaultQlUserTypes),
                    bootInvoker,App.Settings.TokenValidationClockSkew)
                {
                    SuppressWelcomeMessage=true,
                    PreselectedDatabase=App.Settings.LastUsedDatabase,
                    PreselectedClient=App.Settings.LastCustomer
                };
            });
    }

    /// <summary>
    /// async void, so callers cannot await it; each StartLogin path returns as soon as this method
    /// first awaits.
    /// </summary>
    public async void LoginAsync (string Username,string Password,bool FullActivation=false,bool ChangeClient=false,
        Func<IdentityBrowserInvoker,QlIdentityClient> createClientDelegate=null)
    {
        LoginEventArgs e = new ();

        OnBeforeLogin (e);

        // A BeforeLogin handler can stop the login before any client is created.
        if (e.Cancel)
        {
            return;
        }

        // Detaches the previous client and stops its token timer, so its events no longer reach
        // this manager after the replacement.
        if (Client!=null)
        {
            Client.ResultChanged-=IdentityResultChanged;
            Client.Logout-=ClientLogout;
            Client.AuthenticationError-=AuthenticationError;
            Client.DeactivateAccessTokenTimer();
        }
        
        
        IdentityBrowserInvoker browserInvoker = new (CancellationTokenSource,CreateBrowserControl);

        if (createClientDelegate==null)
        {
            // With FullActivation, a null activation number and secret are passed; otherwise the
            // stored settings are decrypted.
            Client=new QlIdentityClient (FullActivation?null:Crypto.Decrypt (App.Settings.ActivationNo),
                FullActivation?null:Crypto.Decrypt (App.Settings.ActivationSec),null,true,true,true,
                QlIdentityConstants.AllApiScope.Append ("Priletra.Id.CN").Concat (QlIdentityConstants.DefaultQlUserTypes),
                browserInvoker,App.Settings.TokenValidationClockSkew)
                {
                    SuppressWelcomeMessage=true,
                    PreselectedDatabase=App.Settings.LastUsedDatabase,
                    PreselectedClient=App.Settings.LastCustomer
                };
        }
        else
            Client=createClientDelegate (browserInvoker);

        Client.ResultChanged+=IdentityResultChanged;
        Client.Logout+=ClientLogout;
        Client.AuthenticationError+=AuthenticationError;

        
        // Each pass makes a new CancellationTokenSource, and the loop ends only at the break after
        // an attempt that throws nothing.
        while (true)
        {
            CancellationTokenSource=new CancellationTokenSource ();
            try
            {
                // A false result closes the identity browser view and still counts as finished.
                if (!await Client.LoginAsync (ChangeClient,CancellationTokenSource.Token))
                    IdentityBrowserView.Instance.Close ();
            }
            catch (ConnectionException ex)
            {
                // Http and Exception error types retry after a short random delay without asking the user.
                if (ex.ErrorType is ResponseErrorType.Http or ResponseErrorType.Exception)
                {
                    // Retries without asking after a random wait from 3000 to 9999 ms, since
                    // Random.Next excludes its upper bound.
                    await Task.Delay (new Random (DateTime.Now.Millisecond).Next (3000,10000));
                    continue;
                }
                var result = Msg.Show ("Identitätsmanager",
                    "Verbindungsfehler",
                    $"Es trat der Fehler {HttpStatusCodeOnCancel} bei der Verbindung zum Kontoserver auf:<br/>{ex.Message}"+
                    "<br/><br/>Dies kann vorkommen wenn der Dienst zeitweise, z.B. zu Wartungszwecken, deaktiviert wurde oder wenn ein anderes Problem vorliegt.<br/><br/>"+
                    "Warten Sie einige Zeit und wiederholen Sie dann den Vorgang.<br/>Prüfen Sie auch, ob Sie mit dem Internet verbunden sind.<br /><br />"+
                    "Details finden Sie in der Fehleranalyse.",
                    new MsgCustomButtons
                    {
                        MsgButtons=MsgButtons.Yes|MsgButtons.No,
                        Button1Content="Er_neut versuchen",
                        Button2Content="Be_enden"
                    },
                    MsgIcons.Erroricon,
                    MsgResult.Option2,LastException: ex);

                // No ends the application; every other answer retries.
                if (result==MsgResult.No)
                    App.ShutdownApplication ();

                continue;
            }
            catch (Microsoft.IdentityModel.Tokens.SecurityTokenNotYetValidException ex)
            {
                var result = Msg.Show ("Identitätsmanager",
                    "Validierungsfehler",
                    "Die Uhrzeit auf Ihrem PC weicht zu stark von der Serverzeit ab."+
                    "<br/><br/>Stellen Sie die Uhrzeit korrekt ein oder kontaktieren Sie Ihren Netzwerkadministrator.",
                    new MsgCustomButtons
                    {
                        MsgButtons=MsgButtons.Yes|MsgButtons.No,
                        Button1Content="Er_neut versuchen",
                        Button2Content="Be_enden"
                    },
                    MsgIcons.Erroricon,
                    MsgResult.Option2,LastException: ex);

                if (result==MsgResult.No)
                    App.ShutdownApplication ();

                continue;
            }
            catch (Exception ex)
            {
                var result = Msg.Show ("Identitätsmanager",
                    "Verbindungsfehler",
                    $"Es trat der Fehler {HttpStatusCodeOnCancel} bei der Verbindung zum Kontoserver auf."+
                    " Dies kann vorkommen wenn der Dienst zeitweise, z.B. zu Wartungszwecken, deaktiviert wurde oder wenn ein anderes Problem vorliegt."+
                    "<br/><br/>Warten Sie einige Zeit und wiederholen Sie dann den Vorgang.<br/>Prüfen Sie auch, ob Sie mit dem Internet verbunden sind."+
                    "<br /><br />Details finden Sie in der Fehleranalyse.",
                    new MsgCustomButtons
                    {
                        MsgButtons=MsgButtons.Yes|MsgButtons.No,
                        Button1Content="Er_neut versuchen",
                        Button2Content="Be_enden"
                    },
                    MsgIcons.Erroricon,
                    MsgResult.Option2,LastException: ex);

                if (result==MsgResult.No)
                    App.ShutdownApplication ();

                continue;
            }

            // no exception thrown -> no retry necessary
            break;
        }
        return;
    }

    private BrowserControl CreateBrowserControl ()
    {
        return new BrowserControl ();
    }

    /// <summary>
    /// Gives the client a random retry delay from 3000 to 9999 ms, then shows a wait notice on the
    /// browser view's dispatcher thread.
    /// </summary>
    private void AuthenticationError (object sender,AuthenticationErrorEventArgs e)
    {
        e.RetryDelay=new Random (DateTime.Now.Millisecond).Next (3000,10000);

        if (IdentityBrowserView.Instance.Dispatcher.CheckAccess ())
            AuthenticationErrorResolve (e);
        else
            IdentityBrowserView.Instance.Dispatcher.Invoke (() => { AuthenticationErrorResolve (e); });
    }

    private void AuthenticationErrorResolve (AuthenticationErrorEventArgs Argument)
    {
        IdentityBrowserView.Instance.UpdateInfoText ("Es scheint eine Verzögerung beim Zugriff auf den Authentifizierungsdienst zu geben.\nBitte warten Sie einen Augenblick.",true);
    }

    /// <summary>
    /// An error result only clears IsLoggedIn. A success loads the user and raises LoggedIn once,
    /// and a handler that sets Cancel puts IsLoggedIn back to false.
    /// </summary>
    private async void IdentityResultChanged (object sender,ResultChangedEventArgs e)
    {
        if (e.NewResult.IsError)
            IsLoggedIn=false;
        else
        {
            await ResolveLoginData ();

            if (!IsLoggedIn)
            {
                IsLoggedIn=true;

                LoginEventArgs eargs = new ();
                OnLoggedIn (eargs);
                if (eargs.Cancel)
                    IsLoggedIn=false;
            }
        }
    }

    /// <summary>
    /// A logout started by the client is passed on to LogoutAsync on the UI thread with its
    /// AutoLogin flag and FullActivation false.
    /// </summary>
    private void ClientLogout (object sender,Raldero.connect.core.LogoutEventArgs e)
    {
        if (Application.Current.Dispatcher.CheckAccess ())
            LogoutAsync (e.AutoLogin,false);
        else
            Application.Current.Dispatcher.Invoke (() => { LogoutAsync (e.AutoLogin,false); });
    }

    /// <summary>
    /// IsClientAdmin is true for a global admin, or when a ClientAccess entry matches ClientId with
    /// IsUserAdmin. For example, ClientId 7 with an entry {Id 7, IsUserAdmin true} gives true. A
    /// null ClientAccess keeps the existing flag.
    /// </summary>
    private async Task ResolveLoginData ()
    {
        User=Client.Result.User;
        User.IsClientAdmin=User.IsGlobalAdmin||(User.ClientAccess?.Any (c => c.Id==User.ClientId&&c.IsUserAdmin)??User.IsClientAdmin);
        var refreshTokenInfo = await Client.GetAadRefreshToken (User.Id);
        User.ExtRefreshToken=refreshTokenInfo.RefreshToken;
        User.ExtRtExpiresAt=refreshTokenInfo.ExpiresAtUtc;

        // The placeholder client name "Name not loaded" is replaced by the padded id, so ClientId
        // 42 becomes "#0042".
        ServiceComManager.RegisterOrUpdateLogin (
            Client.Result.AccessToken,
            User.UserName,
            User.ClientName=="Name not loaded"?$"#{User.ClientId:D4}":User.ClientName,
            Client.Result.AccessTokenExpiration
        );
    }

    /// <summary>
    /// A BeforeLogout handler can cancel, which only deactivates the splash screen. Otherwise the
    /// login is removed from ServiceComManager when a result exists, then the client logs out,
    /// IsLoggedIn is cleared and LoggedOut receives the same args.
    /// </summary>
    public async void LogoutAsync (bool AutoLogin,bool FullActivation=false,bool ProvideLogout=true)
    {
        LogoutEventArgs args = new ()
        {
            AutoStartLogin=AutoLogin,
            FullActivation=FullActivation
        };
        OnBeforeLogout (args);

        if (args.Cancel)
        {
            MainModule.DeactivateSplashScreen ();
            return;
        }

        if (Client.Result!=null)
        {
            // ProvideLogout chooses between removing the login on the service and only clearing
            // the stored token id.
            if (ProvideLogout)
                await ServiceComManager.RemoveLogin (true);
            else
                ServiceComManager.ClearTokenId ();
        }


        await Client.LogoutAsync ();

        IsLoggedIn=false;

        OnLoggedOut (args);
    }

    internal static QlUser GetCompatibleUser ()
    {
        return User;
    }

    /// <summary>
    /// Each call creates a new data client and hooks its request events to the static message
    /// senders; the same holds for the three factories below. They rely on Client having been
    /// created by LoginAsync.
    /// </summary>
    internal static QlDataClient GetDataClient ()
    {
        var data = Instance.Client.CreateDataClient ();
        data.WebRequestStartedEvent+=OnQlDataClientWebRequestStarted;
        data.WebRequestEndedEvent+=OnQlDataClientWebRequestEnded;
        return data;
    }

    internal static QlServiceDataClient GetServiceDataClient ()
    {
        var serviceData = Instance.Client.CreateQlServiceDataClient ();
        serviceData.WebRequestStartedEvent+=OnQlDataClientWebRequestStarted;
        serviceData.WebRequestEndedEvent+=OnQlDataClientWebRequestEnded;
        return serviceData;
    }

    internal static QlSpecialDataClient GetSpecialDataClient ()
    {
        var specData = Instance.Client.CreateSpecialDataClient ();
        specData.WebRequestStartedEvent+=OnQlDataClientWebRequestStarted;
        specData.WebRequestEndedEvent+=OnQlDataClientWebRequestEnded;
        return specData;
    }

    internal static QlCentralDataClient GetCentralDataClient ()
    {
        var centData = Instance.Client.CreateCentralDataClient ();
        centData.WebRequestStartedEvent+=OnQlDataClientWebRequestStarted;
        centData.WebRequestEndedEvent+=OnQlDataClientWebRequestEnded;
        return centData;
    }

    internal static string GetAccessToken ()
    {
        return Instance.Client.GetAccessToken ();
    }

    /// <summary>
    /// Sends one Increase per request start and one Decrease per request end.
    /// </summary>
    private static void OnQlDataClientWebRequestStarted (object sender,EventArgs e)
    {
        Messenger.Default.Send (new ConnectionMessage (ConnectionMessageReason.Increase));
    }

    private static void OnQlDataClientWebRequestEnded (object sender,EventArgs e)
    {
        Messenger.Default.Send (new ConnectionMessage (ConnectionMessageReason.Decrease));
    }

    /// <summary>
    /// Suspend and Resume forward to the current client.
    /// </summary>
    public static void Suspend ()
    {
        Instance.Client.Suspend ();
    }

    public static void Resume ()
    {
        Instance.Client.Resume ();
    }
}
