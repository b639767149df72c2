/*
 * Keeps one shared IdentityManager that signs a user in against an identity server and shares the
 * access token with a local service over gRPC. Initialize stores the app's identity and activation
 * values and fills the event slots, then holds a subscription stream open and resubscribes
 * whenever it ends. OnReplyReceived routes the stream's replies to the Scm* handlers or to
 * handlers the caller supplied. StartLogin opens the login window, which fetches the service's
 * token list through RequestTokens; LoginAsync signs in interactively, while ApplyLoginAsync
 * adopts a listed token. Each result from the identity client is registered or updated with the
 * service under localTokenRegisterId, and Logout broadcasts a logout and unregisters it; other
 * instances match that broadcast against their remoteTokenRegisterId.
 */
using Grpc.Core;
using Google.Protobuf.WellKnownTypes;
using IdentityModel.OidcClient.Browser;
using Microsoft.IdentityModel.Tokens;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using NLog;
using Priletra.Service.Model;
using Raldero.Components.Dialogs;
using Raldero.connect.core;
using Raldero.connect.core.Clients;
using Raldero.connect.core.Identity;
using Raldero.connect.QlIdClient.Desktop.Browser;
using Raldero.connect.QlIdClient.Desktop.Views;
using Raldero.Service;
using Raldero.Service.Rpc;
using Priletra.Security;
using Command = Priletra.Service.Model.Command;
using CommandResponse = Priletra.Service.Model.CommandResponse;
using ServiceCom = Priletra.Service.ServiceCom;

namespace Raldero.connect.QlIdClient.Desktop.Managers;

#region IdentityManager

public class IdentityManager

{
     
    /// <summary>
    /// Milliseconds InitializeServiceCom waits before resubscribing, used only after an
    /// RpcException; a failed Hello check or any other exception resubscribes at once.
    /// </summary>
    private int WaitTimeRetryRpcConnect = 10000;
    /// <summary>
    /// Default title; initialize overwrites it with the caller's value, and startLogin passes
    /// whatever value is current to LoginDialogWindow.
    /// </summary>
    internal string LoginWindowTitle = "Anmeldung";

    /// <summary>
    /// Replaced with a new source at the start of every attempt in LoginAsync and ApplyLoginAsync;
    /// CreateNewIdClient hands the source current at that moment to the browser invoker.
    /// </summary>
    internal CancellationTokenSource CancellationTokenSource = new();
     
    /// <summary>
    /// Service id of this app's own token: set by RegisterTokenResponseHandler, read by
    /// registerOrUpdateLogin to choose register or update, and cleared by removeLogin.
    /// </summary>
    private string localTokenRegisterId = null;
    /// <summary>
    /// Service id of a token adopted in ApplyLoginAsync; OnReplyReceived passes on Logout and
    /// TokenRefresh commands only when their parameter equals it.
    /// </summary>
    private string remoteTokenRegisterId = null;
    /// <summary>
    /// Created lazily with ??= by each method that talks to the service, so whichever runs first
    /// builds it and the rest share it.
    /// </summary>
    private ServiceCom _ServiceCom = null;

    /// <summary>
    /// Holds the values that CreateNewIdClient passes through Crypto.Decrypt before use.
    /// </summary>
    internal string ActivationNo;
    internal string ActivationSec;
    internal string PreselectedDatabase;
         
    /// <summary>
    /// Sent in every RequestOrigin; registerOrUpdateLogin skips registration while AppName is null
    /// or empty.
    /// </summary>
    private string AppName;
    private string AppVersion;
    private int AppProcessId;
        
    public QlIdentityClient IdClient = null;
    /// <summary>
    /// Caller object from startLogin; attached to each login result and handed to OnLoginCancelled.
    /// </summary>
    private object UserData = null;

    /// <summary>
    /// Window opened by startLogin; the login flows close it and set it to null, and
    /// RefreshExternalLogins acts only while it is set.
    /// </summary>
    public LoginDialogWindow LoginWindow = null;

    #region Singleton Zugriff

    /// <summary>
    /// The constructor throws once this is set, so no second IdentityManager can be built after
    /// Instance has created one.
    /// </summary>
    private static IdentityManager _Instance = null;
    
    public IdentityManager() {
        if (_Instance != null)
            throw new InvalidOperationException("This is a singleton class.");
    }
    //Muß in einer statischen Methode erfolgen da der ISM ansch nicht statisch aufgebaut ist
    private static void CreateInstance() {
        _Instance = new IdentityManager();
    }

    /// <summary>
    /// Created on first read, so every static entry point works on the same object.
    /// </summary>
    public static IdentityManager Instance {
        get {
            if (_Instance == null) 
                CreateInstance();

            return _Instance;
        }
    }

    /// <summary>
    /// async void, so callers cannot await it; it returns at the first await inside initialize
    /// while the subscription loop keeps running behind it.
    /// </summary>
    public static async void Initialize(string AppName, string AppVersion, int AppProcessId,
        string ActivationNo, string ActivationSec, string PreselectedDatabase, string LoginWindowTitle,
        ServiceComEvents? Events, OnLoginResultChangedEventHandler? LoginResultCallback = null, OnOnExternalLogoutEventHandler? ExternalLogoutCallback = null)
    { 
        await Instance.initialize(AppName, AppVersion, AppProcessId, ActivationNo, ActivationSec, PreselectedDatabase, LoginWindowTitle, Events, LoginResultCallback, ExternalLogoutCallback);
    }

    public event OnLoginResultChangedEventHandler? OnLoginResultChanged;
    public event OnLoginCancelledEventHandler? OnLoginCancelled;
    public event OnOnExternalLogoutEventHandler? OnExternalLogout;
    
    #endregion

    /// <summary>
    /// Event slots, callbacks and app fields are set before InitializeServiceCom because GetOrigin
    /// reads those fields for the subscribe request, and replies can arrive as soon as the stream
    /// is open.
    /// </summary>
    private async Task initialize(string AppName, string AppVersion, int AppProcessId, 
        string ActivationNo, string ActivationSec, string PreselectedDatabase, string LoginWindowTitle, 
        ServiceComEvents? Events, OnLoginResultChangedEventHandler? LoginResultCallback = null, OnOnExternalLogoutEventHandler? ExternalLogoutCallback = null)
    {
        // When no events are supplied, a new ServiceComEvents is built from six null arguments,
        // and the slot checks below then choose each handler.
        ServiceComEvents = Events ?? new ServiceComEvents(null, null, null, null, null, null);

        // Each slot keeps a caller-supplied handler; only a slot still holding
        // ServiceComEvents.Default is given the matching Scm* handler.
        ServiceComEvents.CustomCommand = ServiceComEvents.CustomCommand == ServiceComEvents.Default ? ScmCustomCommand : ServiceComEvents.CustomCommand;
        ServiceComEvents.Close         = ServiceComEvents.Close         == ServiceComEvents.Default ? ScmClose         : ServiceComEvents.Close;
        ServiceComEvents.Logout        = ServiceComEvents.Logout        == ServiceComEvents.Default ? ScmLogout        : ServiceComEvents.Logout;
        ServiceComEvents.Navigate      = ServiceComEvents.Navigate      == ServiceComEvents.Default ? ScmNavigate      : ServiceComEvents.Navigate;
        ServiceComEvents.TokenListRefresh = ServiceComEvents.TokenListRefresh == ServiceComEvents.Default ? ScmTokenListRefresh : ServiceComEvents.TokenListRefresh;
        ServiceComEvents.TokenRefresh  = ServiceComEvents.TokenRefresh  == ServiceComEvents.Default ? ScmTokenRefresh  : ServiceComEvents.TokenRefresh;

        // Adding a null delegate leaves the event unchanged; calling Initialize again adds the
        // same callbacks a second time, so they would then run twice.
        OnLoginResultChanged += LoginResultCallback;
        OnExternalLogout += ExternalLogoutCallback;

        this.ActivationNo          = ActivationNo;
        this.ActivationSec         = ActivationSec;
        this.PreselectedDatabase   = PreselectedDatabase;
        this.LoginWindowTitle      = LoginWindowTitle;

        this.AppName               = AppName;
        this.AppVersion            = AppVersion;
        this.AppProcessId          = AppProcessId;

        await InitializeServiceCom();
    }

    /// <summary>
    /// Overload with no events or callbacks; it forwards nulls to the static Initialize and so
    /// returns before the connection is set up.
    /// </summary>
    public void Initialize(string AppName, string AppVersion, int AppProcessId,
        string ActivationNo, string ActivationSec, string PreselectedDatabase, string LoginWindowTitle) 
    {
        Initialize(AppName, AppVersion, AppProcessId, ActivationNo, ActivationSec, PreselectedDatabase, LoginWindowTitle, null, null, null);
    }

    #region Priletra.service bridging functionality

    /// <summary>
    /// Every pass ends by calling itself, so the returned task ends only if creating ServiceCom or
    /// opening the call throws, since both sit outside the try.
    /// </summary>
    private async Task InitializeServiceCom()
    {
        _ServiceCom ??= new ServiceCom();

        // The subscription is tagged with this app's origin. The server must answer with Hello
        // first; any other answer throws into the silent catch, and the method resubscribes
        // immediately.
        SubscribeRequest sub = new SubscribeRequest()
        {
            Origin = GetOrigin()
        };

        var call = _ServiceCom.Client.Subscribe();
        try
        {
            await call.RequestStream.WriteAsync(sub);
            await call.ResponseStream.MoveNext();

            if (call.ResponseStream.Current.Command.Id != Priletra.Service.Model.Commands.Hello)
                throw new Exception("Invalid response from server. Hello command requested.");

            // Handle notifications in a separate task
            var backgroundTask = Task.Run(async () =>
            {
                // Reads run on a pool thread, so every events handler is called off the UI thread;
                // the handlers here that touch the UI go through Dispatcher.Invoke. An exception
                // from a handler ends this task and surfaces at the await below.
                while (await call.ResponseStream.MoveNext())
                {
                    Console.WriteLine("Benachrichtigung erhalten: " + call.ResponseStream.Current.Command.Id);
                    OnReplyReceived(call.ResponseStream.Current);
                }
            });

            // Wait for the background task to complete
            await backgroundTask;

            // Once the loop is complete (server has stopped sending messages), complete the request stream
            await call.RequestStream.CompleteAsync();
        }
        catch (RpcException e)
        {
            // Only gRPC failures pause for WaitTimeRetryRpcConnect (10000 ms), so an unreachable
            // service is retried about every ten seconds.
            Console.WriteLine(e);
            await Task.Delay(WaitTimeRetryRpcConnect);
        }
        catch (Exception)
        {
            //ignore
        }
        
        await InitializeServiceCom();
    }

    /// <summary>
    /// Built fresh for each request from the values initialize stored; before initialize these are
    /// null and zero.
    /// </summary>
    public RequestOrigin GetOrigin()
    {
        return new RequestOrigin()
        {
            Name = AppName,
            Version = AppVersion,
            ProcessId = AppProcessId
        };
    }

    /// <summary>
    /// Static, and reads _Instance directly. Only successful replies are dispatched; failed ones
    /// are dropped without notice.
    /// </summary>
    private static void OnReplyReceived(CommandResponse reply)
    {
        var events = _Instance.ServiceComEvents;
        if (events == null) return;

        if (reply.Success)
        {
            switch (reply.Command.Id)
            {
                case Priletra.Service.Model.Commands.Navigate when reply.Command.HasCommandParameter:
                    //handle route action
                    events.Navigate(reply.Command);
                    break;
                case Priletra.Service.Model.Commands.Close:
                    //handle close commands (e.g. avoid duplicate applications)
                    events.Close(reply.Command);
                    break;
                case Priletra.Service.Model.Commands.CustomCommand:
                    //handle cusom actions defined for each application
                    events.CustomCommand(reply.Command);
                    break;
                // Comparing with the adopted id means a Logout that removeLogin broadcasts from
                // the app that owns the token (parameter = its localTokenRegisterId) reaches every
                // app that applied that token through ApplyLoginAsync.
                case Priletra.Service.Model.Commands.Logout when _Instance.remoteTokenRegisterId == reply.Command.CommandParameter:
                    //handle logout actions
                    events.Logout(reply.Command);
                    break;
                case Priletra.Service.Model.Commands.TokenRefresh when reply.Command.CommandParameter == _Instance.remoteTokenRegisterId:
                    //handle token refresh actions for the given db name
                    events.TokenRefresh(reply.Command);
                    break;
                case Priletra.Service.Model.Commands.TokenListRefresh:
                    //handle token list refresh
                    events.TokenListRefresh(reply.Command);
                    break;
                default:
                    // Catches Navigate without a parameter, Logout or TokenRefresh for another
                    // token id, and any other command; HandleInvalidCommand has an empty body, so
                    // all of these are simply dropped.
                    HandleInvalidCommand(reply.Command);
                    break;
            }
        }
    }

    private static void HandleInvalidCommand(Command command)
    {
        //invalid commands do not get into here. they return an exception
    }


    /// <summary>
    /// Default slot handlers used when the caller leaves a slot at Default; the empty ones make
    /// their command a no-op.
    /// </summary>
    private void ScmTokenRefresh(Command cmd)
    {
    }

    /// <summary>
    /// Called on the subscription's pool thread; RefreshExternalLogins marshals to the UI thread
    /// itself.
    /// </summary>
    private void ScmTokenListRefresh(Command cmd)
    {
        RefreshExternalLogins();
    }

    private void ScmNavigate(Command cmd)
    {
    }

    /// <summary>
    /// Reached only after OnReplyReceived has matched the parameter to remoteTokenRegisterId; the
    /// parameterless ExternalLogout needs IdClient and its Result to be set.
    /// </summary>
    private void ScmLogout(Command cmd)
    {
        _Instance.ExternalLogout();
    }

    private void ScmClose(Command cmd)
    {
    }

    private void ScmCustomCommand(Command cmd)
    {
    }

    /// <summary>
    /// ChangeClient, CheckAvailableLogins, AutoLogin and createStandaloneBrowserView go straight to
    /// LoginDialogWindow, and StartGetLogins is passed as the window's way to fetch the service's
    /// logins.
    /// </summary>
    public static void StartLogin(bool ChangeClient = false, bool CheckAvailableLogins = true, object? UserData = null, bool AutoLogin = false, bool createStandaloneBrowserView = false)
    {
        Instance.startLogin(ChangeClient, CheckAvailableLogins, UserData, AutoLogin, createStandaloneBrowserView);
    }
    
    private void startLogin(bool ChangeClient = false, bool CheckAvailableLogins = true, object? UserData = null, bool AutoLogin = false, bool createStandaloneBrowserView = false)
    {
        // Stored before the window exists so that the later result or cancel event carries it; a
        // second call overwrites it and replaces the LoginWindow reference.
        this.UserData = UserData;
        LoginWindow = new LoginDialogWindow(LoginWindowTitle, ChangeClient, StartGetLogins, CheckAvailableLogins, AutoLogin, createStandaloneBrowserView);
        LoginWindow.Show();
    }


    /// <summary>
    /// async void adapter so the window's callback can start RequestTokens without awaiting it.
    /// </summary>
    private async void StartGetLogins(Action<IEnumerable<TokenInfo>> ResultCallback)
    {
        await RequestTokens(ResultCallback);
    }

    /// <summary>
    /// Without a Windows user SID it returns early and never invokes ResultCallback, so the caller
    /// receives neither a list nor an empty one.
    /// </summary>
    private async Task RequestTokens(Action<IEnumerable<TokenInfo>> ResultCallback)
    {
        _ServiceCom ??= new ServiceCom();
        
        if (_ServiceCom.CurrentWindowsUserSID == null)
        {
            return;
        }
        TokenListRequest request = new TokenListRequest()
        {
            Origin = GetOrigin(),
            IncludeOwn = false,
            WindowsUserSID = _ServiceCom.CurrentWindowsUserSID
        };

        // The callback travels as ContinueWith's state object and is cast back in the handler; the
        // continuation runs whether the call succeeded, failed or was cancelled.
        await _ServiceCom.Client.RequestTokensAsync(request)
            .ResponseAsync.ContinueWith(RequestTokensResponseHandler, ResultCallback);
    }

    /// <summary>
    /// Starts from an empty array, so a faulted or cancelled call still delivers an empty list. The
    /// callback is invoked synchronously on the UI dispatcher because the continuation runs on a
    /// pool thread.
    /// </summary>
    private void RequestTokensResponseHandler(Task<TokenListResponse> responseTask, object callback)
    {
        IEnumerable<TokenInfo> result = Array.Empty<TokenInfo>();

        if (responseTask.IsCompletedSuccessfully)
        {
            Console.WriteLine("Priletra.service gibt folgende Logins aus:");
            Console.WriteLine(string.Join("\n", responseTask.Result.Tokens.Select(x => $"{x.Name} gültig bis {x.ValidTo.ToDateTime():G}")));
            result = responseTask.Result.Tokens;
        }
        else if (responseTask.IsFaulted)
        {
            Console.WriteLine("Response Error: " + responseTask.Exception?.Message);
        }

        Application.Current.Dispatcher.Invoke((() => ((Action<IEnumerable<TokenInfo>>)callback)(result)));
    }

    /// <summary>
    /// async void and called without awaiting from IdClientResultChanged, so the result event is
    /// raised without waiting for the service.
    /// </summary>
    private async void registerOrUpdateLogin(string accessToken, string name, string additionalInfos, DateTimeOffset validTo)
    {
        if (string.IsNullOrEmpty(AppName))
        {
            return;
        }

        // Example: on the first login the id is null, so registerLogin runs and its reply stores
        // TokenId; a later ResultChanged then goes to updateLogin with that id.
        if (localTokenRegisterId == null)
        {
            //Token nicht registriert
            await registerLogin(accessToken, name, additionalInfos, validTo);
        }
        else
        {
            //Token bereits registriert
            await updateLogin(accessToken, name, additionalInfos, validTo);
        }
    }

    /// <summary>
    /// Sends the token with this app's origin and no Id; the TokenId in the response becomes
    /// localTokenRegisterId.
    /// </summary>
    private async Task registerLogin(string AccessToken, string Name, string AdditionalInfo, DateTimeOffset ValidTo)
    {
        _ServiceCom ??= new ServiceCom();

        if (_ServiceCom.CurrentWindowsUserSID == null)
        {
            return;
        }
        TokenInfo token = new TokenInfo()
        {
            Origin = GetOrigin(),
            Name = Name,
            AdditionalInfo = AdditionalInfo,
            Token = AccessToken,
            ValidTo = Timestamp.FromDateTimeOffset(ValidTo),
            WindowsUserSID = _ServiceCom.CurrentWindowsUserSID
        };
        TokenInfoRequest request = new TokenInfoRequest()
        {
            Origin = GetOrigin(),
            Token = token
        };

        await _ServiceCom.Client.RegisterTokenAsync(request)
            .ResponseAsync.ContinueWith(RegisterTokenResponseHandler);
    }


    /// <summary>
    /// Like registerLogin, but the TokenInfo names its entry by localTokenRegisterId instead of an
    /// origin; it shares the response handler, so the id is taken again from the reply.
    /// </summary>
    private async Task updateLogin(string AccessToken, string Name, string AdditionalInfo, DateTimeOffset ValidTo)
    {
        _ServiceCom ??= new ServiceCom();

        if (_ServiceCom.CurrentWindowsUserSID == null)
        {
            return;
        }
        TokenInfo token = new TokenInfo()
        {
            Id = localTokenRegisterId,
            Name = Name,
            AdditionalInfo = AdditionalInfo,
            Token = AccessToken,
            ValidTo = Timestamp.FromDateTimeOffset(ValidTo),
            WindowsUserSID = _ServiceCom.CurrentWindowsUserSID
        };
        TokenInfoRequest request = new TokenInfoRequest()
        {
            Origin = GetOrigin(),
            Token = token
        };

        await _ServiceCom.Client.UpdateTokenAsync(request)
            .ResponseAsync.ContinueWith(RegisterTokenResponseHandler);
    }

    /// <summary>
    /// Runs on a pool thread after a register or update. Only a successful reply changes
    /// localTokenRegisterId; a failure only logs and keeps the previous id.
    /// </summary>
    private void RegisterTokenResponseHandler(Task<RegisterTokenResponse> responseTask)
    {
        if (responseTask.IsCompletedSuccessfully)
        {
            var response = responseTask.Result;
            //registerToken start
            localTokenRegisterId = response.TokenId;
            //registerToken end

            Console.WriteLine("Priletra.service hat das Token registriert. Id: " + response.TokenId);
        }
        else if (responseTask.IsFaulted)
        {
            Console.WriteLine("Priletra.service konnte das Token nicht registrieren. Id: " + responseTask.Exception?.Message);
        }
    }

    /// <summary>
    /// Fire and log: the response is only written to the console.
    /// </summary>
    private async Task sendCommand(CommandRequest Message)
    {
        _ServiceCom ??= new ServiceCom();
        
        await _ServiceCom.Client.RequestCommandAsync(Message)
            .ResponseAsync.ContinueWith(RequestCommandResponseHandler);
    }

    private void RequestCommandResponseHandler(Task<CommandResponse> responseTask)
    {
        if (responseTask.IsCompletedSuccessfully)
        {
            var response = responseTask.Result;

            Console.WriteLine($"Priletra.service hat das Kommando ausgeführt: {response.Command}");
        }
        else if (responseTask.IsFaulted)
        {
            Console.WriteLine("Priletra.service konnte das Kommando nicht ausführen. Error: " + responseTask.Exception?.Message);
        }
    }

    /// <summary>
    /// With ProvideLogout, the Logout broadcast goes out first and does not depend on the SID check
    /// below, so other apps are told even when unregistering is skipped.
    /// </summary>
    private async Task removeLogin(bool ProvideLogout)
    {
        _ServiceCom ??= new ServiceCom();
        
        if (ProvideLogout)
        {
            await sendCommand(new CommandRequest()
            {
                Origin = GetOrigin(),
                Receiver = new Receiver() { Type = ReceiverTypes.All },
                Command = new Command() { Id = Priletra.Service.Model.Commands.Logout, CommandParameter = localTokenRegisterId }
            });
        }
        
        if (_ServiceCom.CurrentWindowsUserSID == null)
        {
            return;
        }
        TokenInfo token = new TokenInfo()
        {
            Id = localTokenRegisterId,
            WindowsUserSID = _ServiceCom.CurrentWindowsUserSID
        };
        TokenInfoRequest request = new TokenInfoRequest()
        {
            Origin = GetOrigin(),
            Token = token
        };

        // The request already holds the current id, so the unregister still names the entry;
        // clearing it first means a registerOrUpdateLogin that arrives meanwhile registers a new
        // entry instead of updating the old one.
        clearTokenId();
        await _ServiceCom.Client.UnregisterTokenAsync(request)
            .ResponseAsync.ContinueWith(UnregisterTokenResponseHandler);
    }

    private void clearTokenId()
    {
        localTokenRegisterId = null;
    }

    /// <summary>
    /// Clears the id again on success; the reply is a RegisterTokenResponse whose TokenId is only
    /// logged.
    /// </summary>
    private void UnregisterTokenResponseHandler(Task<RegisterTokenResponse> responseTask)
    {
        if (responseTask.IsCompletedSuccessfully)
        {
            var response = responseTask.Result;
            localTokenRegisterId = null;

            Console.WriteLine("Priletra.service hat das Token deregistriert. Id: " + response.TokenId);
        }
        else if (responseTask.IsFaulted)
        {
            Console.WriteLine("Priletra.service konnte das Token nicht deregistrieren. Id: " + responseTask.Exception?.Message);
        }
    }
    #endregion

    /// <summary>
    /// Runs the interactive login in a loop. Each pass gets a new CancellationTokenSource and calls
    /// IdClient.LoginAsync. A normal return leaves the loop; each error shows a retry or quit
    /// dialog and starts the next pass with the same IdClient.
    /// </summary>
    public async void LoginAsync(IdentityBrowserView browserView, bool ChangeClient = false, bool UseIdentCookie = true)
    {
        IdClient = CreateNewIdClient(browserView, UseIdentCookie);

        while (true)
        {
            CancellationTokenSource = new();
            try
            {
                var LoginSuccess = await IdClient.LoginAsync(ChangeClient, CancellationTokenSource.Token);
                if (!LoginSuccess)
                {
                    // A false result closes the browser here and then reaches the break, which
                    // closes it a second time and also closes the login window.
                    browserView.Close();
                }
            }
            catch (SecurityTokenNotYetValidException ex)
            {
                // A message containing IDX10223 selects the clock-deviation text; any other
                // message of this exception gets the general service-unavailable text.
                string text = ex.Message.Contains("IDX10223") 
                    ? "Es trat ein Fehler bei der Verbindung zum Kontoserver auf. Dies kann vorkommen, wenn <b>die Uhrzeit</b> Ihres Geräts um mehr als 5 Minuten <b>von der korrekten Uhrzeit abweicht</b> oder wenn ein anderes Problem vorliegt.<br/><br/>Prüfen und korrigieren Sie die Uhrzeit auf Ihrem PC und wiederholen Sie dann den Vorgang.<br /><br />Details finden Sie in der Fehleranalyse."
                    : "Es trat ein Fehler bei der Verbindung zum Kontoserver auf. Dies kann vorkommen, wenn der Dienst zeitweise z.B. zu Wartungszwecken, deaktiviert wurde oder wenn ein anderes Problem vorliegt.<br/><br/>Warten Sie einige Zeit und wiederholen Sie dann den Vorgang.<br/>Prüfen Sie auch, ob Sie mit dem Internet verbunden sind.<br /><br />Details finden Sie in der Fehleranalyse.";
                
                var msgResult = Msg.Show("Identitätsmanager", "Verbindungsfehler", text, new MsgCustomButtons{ MsgButtons = MsgButtons.Custom, Button1Content = "Er_neut versuchen", Button2Content = "Be_enden"},
                    MsgIcons.ErrorMsg, MsgResult.Button1, ex);

                // Quit requests application shutdown; the continue below still runs.
                if (msgResult == MsgResult.Button2)
                    Application.Current.Shutdown();

                continue; //reconnect and retry
            }
            catch (ConnectionException ex)
            {
                string message;
                switch (ex.ErrorType)
                {
                    // None retries at once without a dialog.
                    case ResponseErrorType.None:
                        continue;
                        
                    case ResponseErrorType.Protocol:
                        message = "Es trat ein Protokollfehler beim Verbindungsversuch auf.";
                        break;
                    case ResponseErrorType.Http:
                        message = "Es trat ein HTTP-Fehler beim Verbindungsversuch auf.";
                        break;
                    case ResponseErrorType.Exception:
                        message = "Es trat eine Ausnahme beim Verbindungsversuch auf. Dies kann auf ein Problem mit TLS hindeuten.";
                        break;
                    case ResponseErrorType.PolicyViolation:
                        message = "Es trat ein Richtlinienverstoß beim Verbindungsversuch auf.";
                        break;
                    // Cancel closes only the browser and returns, so LoginWindow stays open and
                    // set.
                    case ResponseErrorType.Cancel:
                        browserView.Close();
                        return;
                    default:
                        // Thrown from inside a catch clause, so the general catch below does not
                        // handle it and it escapes this async void method.
                        throw new ArgumentOutOfRangeException();
                }
                
                var msgResult = Msg.Show("Identitätsmanager", "Verbindungsfehler", message, new MsgCustomButtons{ MsgButtons = MsgButtons.Custom, Button1Content = "Er_neut versuchen", Button2Content = "Be_enden"},
                    MsgIcons.ErrorMsg, MsgResult.Button1, ex);
                
                if (msgResult == MsgResult.Button2)
                    Application.Current.Shutdown();

                continue; //reconnect and retry
            }
            catch (Exception ex)
            {
                // Any other exception gets the generic retry or quit dialog.
                var message = "Es trat ein unerwarteter Fehler bei der Verbindung zum Kontoserver auf.<br /><br />Details finden Sie in der Fehleranalyse.";
                var msgResult = Msg.Show("Identitätsmanager", "Verbindungsfehler", message, new MsgCustomButtons{ MsgButtons = MsgButtons.Custom, Button1Content = "Er_neut versuchen", Button2Content = "Be_enden"},
                    MsgIcons.ErrorMsg, MsgResult.Button1, ex);

                if (msgResult == MsgResult.Button2)
                    Application.Current.Shutdown();

                continue; //reconnect and retry
            }

            // Reached only when IdClient.LoginAsync returned without throwing.
            break;
        }
        
        //Close Browserwindow
        browserView.Close();
        
        //Close login window if it is shown at this time
        LoginWindow?.Close();
        LoginWindow = null;
    }
    
    /// <summary>
    /// Raises OnLoginCancelled on the UI thread with the UserData stored by startLogin.
    /// </summary>
    internal void CancelLogin()
    {
        LoginCancelled(this, EventArgs.Empty);
    }

    /// <summary>
    /// Adopts a listed token instead of logging in interactively. GetUserInfoAsync checks the
    /// token's access token, and on success the token's service id is remembered, so Logout and
    /// TokenRefresh broadcasts for it are routed here.
    /// </summary>
    public async void ApplyLoginAsync(TokenInfo TokenInfo, IdentityBrowserView browserView)
    {
        string? AccessToken = TokenInfo.Token;

        IdClient = CreateNewIdClient(browserView);

        while (true)
        {
            CancellationTokenSource = new();
            try
            {
                var GotInfo = await IdClient.GetUserInfoAsync(AccessToken, CancellationTokenSource.Token, true);
                // A false result closes the browser and returns without closing LoginWindow.
                if (!GotInfo)
                {
                    browserView?.Close();
                    return;
                }
                else
                {
                    //registerToken: temporär wird das Token nur in dieser Objektinstanz gespeichert
                    remoteTokenRegisterId = TokenInfo.Id;
                }
            }
            catch (Exception ex)
            {
                // Matches the exception message exactly. "Unauthorized" shows an OK-only dialog,
                // and OK breaks out of the loop, which closes both windows.
                if(ex.Message == "Unauthorized")
                {
                    var msgResult = Msg.Show("Identitätsmanager", "Zugriff verweigert", 
                        "Die gewählte Authentifizierungsmethode wurde nicht akzeptiert. Das Authentifizierungstoken ist ungültig. Dies kann z.B. passieren, wenn die Anmeldung bereits einige Zeit vergangen ist.\n\nWählen Sie eine andere Anmeldung aus oder starten Sie eine neue.",
                        MsgButtons.Ok, MsgIcons.ErrorMsg, MsgResult.Ok, ex);
                    
                    // Any other dialog result requests shutdown and then falls through to the
                    // continue.
                    if(msgResult == MsgResult.Ok)
                        break;
                    else
                        Application.Current?.Shutdown();
                }
                else
                {
                    var msgResult = Msg.Show("Identitätsmanager", "Verbindungsfehler", 
                    "Es trat ein Fehler bei der Verbindung zum Kontoserver auf. Dies kann vorkommen wenn der Dienst zeitweise z.B. zu Wartungszwecken, deaktiviert wurde oder wenn ein anderes Problem vorliegt.<br/><br/>Warten Sie einige Zeit und wiederholen Sie dann den Vorgang.<br/>Prüfen Sie auch, ob Sie mit dem Internet verbunden sind.<br /><br />Details finden Sie in der Fehleranalyse.",
                    new MsgCustomButtons{ MsgButtons = MsgButtons.Custom, Button1Content = "Er_neut versuchen", Button2Content = "Be_enden"},
                        MsgIcons.ErrorMsg, MsgResult.Button1, ex);

                    // Retry and quit both continue the loop; quit also requests shutdown.
                    if (msgResult == MsgResult.Button2)
                        Application.Current?.Shutdown();
                }

                continue; //reconnect and retry
            }

            break;
        }

        //Close Browserwindow
        browserView?.Close();
        
        //Close login window if it is shown at this time
        LoginWindow?.Close();
        LoginWindow = null;
    }

    /// <summary>
    /// Subscribed on every client made by CreateNewIdClient. When a result is present it receives
    /// UserData and is registered or updated with the service, using the user's UserName as name
    /// and ClientName as additional info. It is then raised as OnLoginResultChanged on the UI
    /// thread.
    /// </summary>
    private void IdClientResultChanged(object? sender, ResultChangedEventArgs e)
    {
        if (IdClient.Result != null)
        {
            IdClient.Result.UserData = UserData;
            // User reads Instance.IdClient.Result.User, which is the same client checked above.
            registerOrUpdateLogin(IdClient.Result.AccessToken, User.UserName, User.ClientName, IdClient.Result.AccessTokenExpiration);
            Application.Current.Dispatcher.Invoke((() => { OnLoginResultChanged?.Invoke(IdClient.Result); }));
        }
    }

    private void LoginCancelled(object? sender, EventArgs e)
    {
        Application.Current.Dispatcher.Invoke((() => { OnLoginCancelled?.Invoke(UserData); }));
    }

    /// <summary>
    /// A new login was added. So refresh external login list.
    /// </summary>
    public void RefreshExternalLogins()
    {
        // Refreshes only while a login window is open; Invoke blocks the calling thread until the
        // UI thread has run the refresh.
        if (LoginWindow != null)
            Application.Current.Dispatcher.Invoke((() => { LoginWindow.RefreshExternalLogins(); }));
    }

    /// <summary>
    /// Apply new access token for refreshed external login
    /// We are looking for the old access token of same database so that logout is possible too
    /// </summary>
    internal void ApplyNewAccessToken(string AccessToken, string DbName)
    {
        // Replaces the token only for an external login on the same database name; any other login
        // keeps its token.
        if (IdClient != null && IdClient.IsExternalLogin && IdClient.Result.User.DbName == DbName)
        {
            IdClient.Result.AccessToken = AccessToken;
        }
    }

    /// <summary>
    /// External login logged out
    /// </summary>
    internal void ExternalLogout(string AccessToken, string DbName)
    {
        // Database name and access token must both match, so a logout for a different token of the
        // same database is ignored.
        if (IdClient     != null && 
            IdClient.IsExternalLogin && 
            IdClient.Result.User.DbName == DbName && 
            IdClient.Result.AccessToken == AccessToken
           )
        {
            Application.Current.Dispatcher.Invoke((() => { OnExternalLogout?.Invoke(IdClient.Result.User); }));
        }
    }
    
    internal void ExternalLogout()
    {
        // No matching here, because ScmLogout relies on OnReplyReceived having matched the token
        // id; the QlUser is passed as the handler's UserData argument.
        Application.Current.Dispatcher.Invoke((() => { OnExternalLogout?.Invoke(IdClient.Result.User); }));
    }

    /// <summary>
    /// Builds a client from the decrypted activation values and a scope list of the API scopes plus
    /// "Priletra.Id.CN" and the default user types. Its browser invoker is bound to browserView and
    /// to the CancellationTokenSource current at this call; PreselectedDatabase comes from
    /// initialize.
    /// </summary>
    private QlIdentityClient CreateNewIdClient(IdentityBrowserView browserView, bool UseIdentCookie = true)
    {
        QlIdentityClient IdClient = new QlIdentityClient(
            Crypto.Decrypt(ActivationNo), 
            Crypto.Decrypt(ActivationSec),
            null,
            true,
            true,
            true,
            QlIdentityConstants.AllApiScope.Append("Priletra.Id.CN").Concat(QlIdentityConstants.DefaultQlUserTypes),
            new IdentityBrowserInvoker(CancellationTokenSource, browserView, UseIdentCookie),
            300)
        {
            PreselectedDatabase = PreselectedDatabase,
            PreselectedClient = 1
        };
        // Without this subscription no login result would be registered with the service or passed
        // to OnLoginResultChanged.
        IdClient.ResultChanged += IdClientResultChanged;
        
        return IdClient;
    }


    #region Event-Handling

    /// <summary>
    /// Null while there is no client or no result yet.
    /// </summary>
    public static QlUser User {
        get { return Instance.IdClient?.Result?.User; }
    }

    public delegate void OnLoginResultChangedEventHandler(QlIdentityClientResult Result);
    public delegate void OnLoginCancelledEventHandler(object UserData);
    public delegate void OnOnExternalLogoutEventHandler(object UserData);

    /// <summary>
    /// Set by initialize; OnReplyReceived ignores replies while it is null.
    /// </summary>
    public ServiceComEvents ServiceComEvents = null;

    #endregion

    /// <summary>
    /// async void, so the Logout broadcast and the unregister run without the caller waiting;
    /// LoginWindow and IdClient are left as they are.
    /// </summary>
    public async void Logout()
    {
        await removeLogin(true);
    }
}
#endregion
