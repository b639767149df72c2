namespace BelveNor.QlDbLoginModule.Services;

using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Core.EntityClient;
using System.Data.SqlClient;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

using IdentityModel.OidcClient.Browser;

using BelveNor.Controls;
using static BelveNor.Controls.BrowserControl;
using BelveNor.Mvvm;
using BelveNor.QlDbLoginModule.ViewModels;
using BelveNor.QlDbLoginModule.Views;
using BelveNor.Services;
using BelveNor.Services.QlDbLoginService.EventArgs;

using Raldero.connect.core;
using Raldero.connect.core.Clients;
using Raldero.connect.core.Identity;
using Raldero.connect.QlIdClient.Desktop.Communication;
using Raldero.InterCom.Client;

using Priletra.life.data;
using Priletra.life.data.ValueTypeClasses;
using Priletra.Security;

internal class LoginService : IQlDbLoginService, ILoginService<QlUser, string>, IBrowser
  {
    private const string AccessTokenCommandLineArgument = "/qid:";
    private const string PriletraIdCookieName = "Priletra.Id";
    private const string RouteIdCookieName = "ROUTEID.";
    private static readonly string LoadingPage;
    private static readonly string LoadingEndPage;
    private static readonly SemaphoreSlim LoginChange = new SemaphoreSlim(1, 1);
    private static ICookie _IdentCookie;
    private static bool _IgnoreLoginChange;
    private readonly Regex UserAgentRemoveBadChars = new Regex(@"[^-+A-z0-9_.:/(); ]", RegexOptions.Compiled);
    private readonly IMainWindowManager MainWindowManager;
    private readonly SemaphoreSlim LoginSync = new SemaphoreSlim(1, 1);
    private readonly LoginModule Module;
    private bool running = true;
    private string ExternalProvidedAccessToken;
    private bool IsFirstInitialization;
    private LoginPageViewModel CurrentModel;

    public event LoginChangedEventHandler LoginChanged;

    public bool ShowDbNameInStatusBar
    {
      get => Module.ShowDbNameInStatusBar;
      set => Module.ShowDbNameInStatusBar = value;
    }

    public QlIdentityClient IdClient { get; private set; }

    public bool DisableConnectionPooling { get; set; }

    internal BrowserControl Browser;

    public QlUser User { get; private set; }

    static LoginService()
    {
      LoadingPage = @$"data:text/html;base64,{Convert.ToBase64String(Encoding.UTF8.GetBytes("<!DOCTYPE html><html><head> <meta name=\"viewport\" content=\"width=device-width, initial-scale=1, maximum-scale=1\"><style> html, body { height: 100%; Background-Color: #F8F8F8; padding: 0; margin: 0; font-family: \"Segoe UI\", tahoma, arial; } .container { height: 100%; display: flex; } .container .inner {width: 100%;align-self: center;text-align: center; padding: 0 15px;} .container .inner span { font-size: 1em; } h1 { font-size: 1.4em;font-weight: normal; color: #295370;margin: 0 0 5px 0; } </style></head><body><div class=\"container\"> <div class=\"inner\"><h1>Einen Augenblick bitte...</h1><span>Der Authentifizierungsdienst wird kontaktiert.</span></div></div></body></html>"))}";
      LoadingEndPage = @$"data:text/html;base64,{Convert.ToBase64String(Encoding.UTF8.GetBytes("<!DOCTYPE html><html><head> <meta name=\"viewport\" content=\"width=device-width, initial-scale=1, maximum-scale=1\"><style> html, body { height: 100%; Background-Color: #F8F8F8; padding: 0; margin: 0; font-family: \"Segoe UI\", tahoma, arial; } .container { height: 100%; display: flex; } .container .inner {width: 100%;align-self: center;text-align: center; padding: 0 15px;} .container .inner span { font-size: 1em; } h1 { font-size: 1.4em;font-weight: normal; color: #295370;margin: 0 0 5px 0; } </style></head><body><div class=\"container\"> <div class=\"inner\"><h1>Einen Augenblick bitte...</h1><span>Authentifizierung wird abgeschlossen.</span></div></div></body></html>"))}";
      Crypto.Key = "CRYPTO_KEY_PLACEHOLDER";
      DbProviderFactories.RegisterFactory("System.Data.SqlClient", SqlClientFactory.Instance);
      // (the licence registration of Z.EntityFramework.Classic went here: the data context is EF Core now, 050)
    }

    public LoginService(LoginModule Module, IMainWindowManager MainWindowManager)
    {
      this.Module = Module;
      this.MainWindowManager = MainWindowManager;
      WebProxyHandler.UserAgent = UserAgentRemoveBadChars.Replace(MainWindowManager.ApplicationName, "_");
      Microsoft.Win32.SystemEvents.PowerModeChanged += ModeChanged;
      MainWindowManager.ShuttingDown += (sender, e) =>
                                        {
                                          if(!e.Cancel)
                                          {
                                            Microsoft.Win32.SystemEvents.PowerModeChanged -= ModeChanged;
                                          }
                                        };

      var ExternalProvidedAccessToken = Environment.GetCommandLineArgs().SingleOrDefault(x => x.StartsWith(AccessTokenCommandLineArgument));
      if(ExternalProvidedAccessToken != null)
      {
        this.ExternalProvidedAccessToken = ExternalProvidedAccessToken.Replace(AccessTokenCommandLineArgument, string.Empty);
      }

      _ = IdentitySharePipeServer.Initialize(ApplyNewAccessToken, ExternalLogout, RefreshExternalLogins);
    }

    private void ModeChanged(object sender, Microsoft.Win32.PowerModeChangedEventArgs e)
    {
      if(e.Mode == Microsoft.Win32.PowerModes.Suspend)
      {
        running = false;
        IdClient.Suspend();
      }
      else if(e.Mode == Microsoft.Win32.PowerModes.Resume)
      {
        running = true;
        IdClient.Resume();
      }
      else if(e.Mode == Microsoft.Win32.PowerModes.StatusChange)
      {
        running = !running;
        if(running)
        {
          IdClient.Resume();
        }
        else
        {
          IdClient.Suspend();
        }
      }
    }

    private void RefreshExternalLogins()
    {
      using var Tracer = MainWindowManager.Log.Tracer();
      var currentOverlay = CurrentModel as OverlayViewModelBase ?? MainWindowManager.CurrentOverlay();
      if(currentOverlay is LoginPageViewModel Model)
      {
        var Logins = LoginShare.GetAllLogins();
        Application.Current.Dispatcher.Invoke(() =>
                                              {
                                                Model.Logins.Clear();
                                                foreach(var Login in Logins)
                                                {
                                                  Model.Logins.Add(Login);
                                                }
                                              });
      }
    }

    private async void ExternalLogout(string accessToken, string dbName)
    {
      using var Tracer = MainWindowManager.Log.Tracer(accessToken, dbName);
      if(IdClient is { IsExternalLogin: true } && IdClient.Result.User.DbName == dbName && IdClient.Result.AccessToken == accessToken)
      {
        RefreshExternalLogins();
        _ = await StartLogout();
      }
    }

    private async void ApplyNewAccessToken(string accessToken, string dbName)
    {
      using var Tracer = MainWindowManager.Log.Tracer(accessToken, dbName);
      await LoginChange.WaitAsync();
      try
      {
        _IgnoreLoginChange = true;
        if(IdClient is { IsExternalLogin: true } && IdClient.Result.User.DbName == dbName)
        {
          string saveToken = IdClient.Result.AccessToken;
          int? saveClientId = User?.ClientId;
          string saveUser = User?.Id;
          if(!await IdClient.GetUserInfoAsync(accessToken) || User == null || User.ClientId != saveClientId || User.Id != saveUser)
          {
            _ = await IdClient.GetUserInfoAsync(saveToken);
            return;
          }

          LoginChanged?.Invoke(this, new LoginChangedEventArgs(User, saveToken));
        }
      }
      finally
      {
        _IgnoreLoginChange = false;
        _ = LoginChange.Release();
      }
    }

    public async Task<Result<QlUser, string>> StartLogIn()
    {
      using var Tracer = MainWindowManager.Log.Tracer();
      return Tracer.SetResult(await StartQlLogIn(null));
    }

    public async Task<Result<QlUser, string>> StartQlLogIn(OverlayViewModelBase.OverlayStyle? style, string ActivationNo = null, string ActivationSecret = null, string PreselectedDatabase = null, int? PreselectedClient = null, bool AllowTokenFromOtherProgramm = true)
    {
      using var Tracer = MainWindowManager.Log.Tracer(style, "[Secret]", ActivationNo, PreselectedDatabase, PreselectedClient);
      if(IsLoggedIn())
      {
        var LoginInformation = GetLoginInformation();
        if(LoginInformation != null)
        {
          return Tracer.SetResult(Result<QlUser, string>.True(LoginInformation));
        }
      }

      await LoginSync.WaitAsync();
      try
      {
        if(IsLoggedIn())
        {
          var LoginInformation = GetLoginInformation();
          if(LoginInformation != null)
          {
            return Tracer.SetResult(Result<QlUser, string>.True(LoginInformation));
          }
        }

        if(IdClient == null)
        {
          Exception lastException = null;
          Application.Current.Dispatcher.Invoke(() =>
                                               {
                                                 try
                                                 {
                                                   IdClient = new QlIdentityClient(ActivationNo, ActivationSecret, null, true, true, true, QlIdentityConstants.AllApiScope.Append("Priletra.Id.CN").Concat(QlIdentityConstants.DefaultQlUserTypes), this, 300);
                                                   IdClient.AuthenticationError += AuthenticationErrorChanged;
                                                   IdClient.ResultChanged += ClientResultChanged;
                                                   IdClient.Logout += LoggedOutForcefully;
                                                   IdClient.ActivationNo = ActivationNo;
                                                   IdClient.ActivationSecret = ActivationSecret;
                                                   IdClient.PreselectedDatabase = PreselectedDatabase;
                                                   IdClient.PreselectedClient = PreselectedClient;
                                                   IdClient.Mode = string.IsNullOrEmpty(ActivationSecret) && string.IsNullOrEmpty(ActivationNo) ? LoginMode.NoActivation : string.IsNullOrEmpty(ActivationSecret) || string.IsNullOrEmpty(ActivationNo) ? LoginMode.PartialActivation : LoginMode.FullActivation;
                                                   User = null;
                                                 }
                                                 catch(Exception e)
                                                 {
                                                   lastException = e;
                                                 }
                                               });
          if(lastException != null)
          {
            throw new Exception("Fehler beim Login", lastException);
          }
        }
        else
        {
          IdClient.ActivationNo = ActivationNo;
          IdClient.ActivationSecret = ActivationSecret;
          IdClient.PreselectedDatabase = PreselectedDatabase;
          IdClient.PreselectedClient = PreselectedClient;
          IdClient.Mode = string.IsNullOrEmpty(ActivationSecret) && string.IsNullOrEmpty(ActivationNo) ? LoginMode.NoActivation : string.IsNullOrEmpty(ActivationSecret) || string.IsNullOrEmpty(ActivationNo) ? LoginMode.PartialActivation : LoginMode.FullActivation;
          User = null;
        }

        var loggedIn = await Application.Current.Dispatcher.Invoke(async () =>
                                                                   {
                                                                     IEnumerable<LoginShare.LoginData11> Logins;
                                                                     if(AllowTokenFromOtherProgramm)
                                                                     {
                                                                       MainWindowManager.ChangeLoadText("Vorhandenen Anmeldungen werden ermittelt...");
                                                                       Logins = LoginShare.GetAllLogins();
                                                                     }
                                                                     else
                                                                     {
                                                                       Logins = new LoginShare.LoginData11[] { };
                                                                     }

                                                                     CurrentModel = new LoginPageViewModel(this, Logins, style);
                                                                     CancellationTokenSource cancellation = new CancellationTokenSource();
                                                                     LoginWindow loginWindow = null;
                                                                     if(style == null)
                                                                     {
                                                                       loginWindow = new LoginWindow(CurrentModel);
                                                                       loginWindow.Closed += (p, _) =>
                                                                                             {
                                                                                               if(CurrentModel.DispatcherFrame != null)
                                                                                               {
                                                                                                 CurrentModel.DispatcherFrame.Continue = false;
                                                                                               }
                                                                                               else
                                                                                               {
                                                                                                 cancellation.Cancel();
                                                                                               }
                                                                                             };
                                                                       Application.Current.MainWindow.IsEnabled = false;
                                                                       loginWindow.Show();
                                                                     }
                                                                     else
                                                                     {
                                                                       MainWindowManager.Overlay(CurrentModel);
                                                                     }

                                                                     try
                                                                     {
                                                                       _ = await CurrentModel.StartLogin(ExternalProvidedAccessToken, cancellation.Token);
                                                                     }
                                                                     catch(OperationCanceledException)
                                                                     {
                                                                       //nothing to do
                                                                     }

                                                                     if(style == null)
                                                                     {
                                                                       Application.Current.MainWindow.IsEnabled = true;
                                                                       loginWindow.Close();
                                                                     }

                                                                     ExternalProvidedAccessToken = null;
                                                                     if(IsLoggedIn())
                                                                     {
                                                                       var LoginInformation = GetLoginInformation();
                                                                       if(LoginInformation != null)
                                                                       {
                                                                         return Tracer.SetResult(Result<QlUser, string>.True(LoginInformation));
                                                                       }
                                                                     }

                                                                     return Tracer.SetResult(Result<QlUser, string>.False("Benutzer konnte nicht ermittelt werden."));
                                                                   });
        if(style != null)
        {
          MainWindowManager.ClearOverlay(style.Value);
        }

        await Task.Delay(200);
        if(!loggedIn && IsLoggedIn())
        {
          var LoginInformation = GetLoginInformation();
          if(LoginInformation != null)
          {
            return Tracer.SetResult(Result<QlUser, string>.True(LoginInformation));
          }
        }

        return Tracer.SetResult(loggedIn);
      }
      finally
      {
        _ = LoginSync.Release();
      }
    }

    public bool IsLoggedIn()
    {
      using var Tracer = MainWindowManager.Log.Tracer();
      return Tracer.SetResult(User != null);
    }

    public QlUser GetLoginInformation()
    {
      using var Tracer = MainWindowManager.Log.Tracer();
      return Tracer.SetResult(User);
    }

    public Task<bool> StartLogout()
    {
      using var Tracer = MainWindowManager.Log.Tracer();
      Module.Reset();
      LoggedOut();
      _ = Tracer.SetResult(true);
      return Task.FromResult(true);
    }

    public QlDataClient GetNewDataClient(string ContainerName)
    {
      using var Tracer = MainWindowManager.Log.Tracer(ContainerName);
      return Tracer.SetResult(IdClient.CreateDataClient());
    }

    public QlSpecialDataClient GetNewQlSpecialDataClient(string ContainerName)
    {
      using var Tracer = MainWindowManager.Log.Tracer(ContainerName);
      return Tracer.SetResult(IdClient.CreateSpecialDataClient());
    }

    [Obsolete("OData über GetNewDataClient() benutzen")]
    public QlDataContext GetNewDatabaseContext(string ContainerName)
    {
      using var Tracer = MainWindowManager.Log.Tracer(ContainerName);
      if(User?.CN is { } s)
      {
        // the EF Core context (050) takes the provider part of the entity connection string; proxies, EF6 null
        // semantics and batch saving are no options there
        var qlDataContext = new QlDataContext(ToSecure(new EntityConnectionStringBuilder(ToUnSecure(IsEntityConnectionString(s) ? s : GetConnectionString(s))).ProviderConnectionString)) { ContextName = ContainerName };
        qlDataContext.ChangeTracker.LazyLoadingEnabled = false;
        qlDataContext.Database.SetCommandTimeout(qlDataContext.Database.GetDbConnection().ConnectionTimeout * 4);
        return Tracer.SetResult(qlDataContext);
      }

      CommonValueTypeBase.UserAcronym = User.Acronym;
      return null;
    }

    public static SecureString ToSecure(string Value)
    {
      var _secureValue = new SecureString();
      foreach(char c in Value)
      {
        _secureValue.AppendChar(c);
      }

      return _secureValue;
    }

    public static string ToUnSecure(SecureString secureValue)
    {
      if(secureValue is null)
      {
        throw new ArgumentNullException(nameof(secureValue));
      }

      IntPtr ptr = IntPtr.Zero;

      try
      {
        ptr = Marshal.SecureStringToGlobalAllocUnicode(secureValue);
        return Marshal.PtrToStringUni(ptr);
      }
      finally
      {
        Marshal.ZeroFreeGlobalAllocUnicode(ptr);
      }
    }

    private SecureString GetConnectionString(SecureString ConnectionString = null)
    {
      using var Tracer = MainWindowManager.Log?.Tracer("ConnectionString");
      EntityConnectionStringBuilder entityConnectionStringBuilder = new EntityConnectionStringBuilder();
      SqlConnectionStringBuilder sqlConnectionStringBuilder = new SqlConnectionStringBuilder();
      entityConnectionStringBuilder.Metadata = "res://Priletra.life.data.Persistence/Priletra.life.data.Ql.csdl|res://Priletra.life.data.Persistence/Priletra.life.data.Ql.ssdl|res://Priletra.life.data.Persistence/Priletra.life.data.Ql.msl";
      entityConnectionStringBuilder.Provider = "System.Data.SqlClient";
      if(IsEntityConnectionString(ConnectionString))
      {
        entityConnectionStringBuilder.ConnectionString = ToUnSecure(ConnectionString);
      }
      else
      {
        if(ConnectionString == null)
        {
          throw new ArgumentNullException(nameof(ConnectionString));
        }

        entityConnectionStringBuilder.ProviderConnectionString = ToUnSecure(ConnectionString);
      }

      sqlConnectionStringBuilder.ConnectionString = entityConnectionStringBuilder.ProviderConnectionString;
      sqlConnectionStringBuilder.Pooling = !DisableConnectionPooling;
      sqlConnectionStringBuilder.MultipleActiveResultSets = true;
      sqlConnectionStringBuilder.ApplicationName = MainWindowManager.ApplicationName;
      entityConnectionStringBuilder.ProviderConnectionString = sqlConnectionStringBuilder.ConnectionString;
      return ToSecure(entityConnectionStringBuilder.ConnectionString);
    }

    private bool IsEntityConnectionString(SecureString ConnectionString)
    {
      using var Tracer = MainWindowManager.Log.Tracer("ConnectionString");
      return Tracer.SetResult(ConnectionString != null && ToUnSecure(ConnectionString).Contains("metadata"));
    }

    private void LoggedOutForcefully(object sender, LogoutEventArgs e)
    {
      using var Tracer = MainWindowManager.Log.Tracer(sender, e);
      if(User != null)
      {
        LoggedOut();
      }
      else
      {
        _ = Tracer.SetResult("Kein Benutzer eingeloggt");
      }
    }

    private void AuthenticationErrorChanged(object sender, AuthenticationErrorEventArgs e)
    {
      using var Tracer = MainWindowManager.Log.Tracer(sender, e);
      if(User != null)
      {
        _ = Tracer.SetResult("Entferne Benutzer");
        User = null;
        if(!_IgnoreLoginChange)
        {
          LoginChanged?.Invoke(this, new LoginChangedEventArgs(User));
        }
      }
      else
      {
        _ = Tracer.SetResult("Kein Benutzer eingeloggt");
      }
    }

    private void ClientResultChanged(object sender, Raldero.connect.core.ResultChangedEventArgs e)
    {
      using var Tracer = MainWindowManager.Log.Tracer(sender, e);
      if(User == null && e.NewResult.IsError)
      {
        return;
      }

      if(e.NewResult.IsError)
      {
        User = null;
      }
      else
      {
        User = e.NewResult.User;
        if(string.IsNullOrWhiteSpace(User.ActivationNumber))
        {
          User.ActivationNumber = IdClient.ActivationNo;
        }

        if(string.IsNullOrWhiteSpace(User.ActivationPassword))
        {
          User.ActivationPassword = IdClient.ActivationSecret;
        }

        if(string.IsNullOrWhiteSpace(User.DbName))
        {
          User.DbName = IdClient.PreselectedDatabase;
        }
      }

      Module.ConnectedUser = Tracer.SetResult(User);
      if(!_IgnoreLoginChange)
      {
        LoginChanged?.Invoke(this, new LoginChangedEventArgs(User, e.NewResult.AccessToken));
      }
    }

    private void LoggedOut()
    {
      using var Tracer = MainWindowManager.Log.Tracer();
      User = null;
      if(!_IgnoreLoginChange)
      {
        LoginChanged?.Invoke(this, new LoginChangedEventArgs(User));
      }
    }

    public async Task<BrowserResult> InvokeAsync(BrowserOptions options, CancellationToken cancellationToken = default)
    {
      using var Tracer = MainWindowManager.Log.Tracer(options, cancellationToken);
      ICookie[] cookies = (await Browser.GetAllCookiesAsync()).ToArray();
      var databaseCookie = cookies.Where(c => c.Name == PriletraIdCookieName).MaxBy(x => x.CreationTime);
      ICookie[] RouteCookies = cookies.Where(c => c.Name.StartsWith(RouteIdCookieName)).ToArray();
      bool IsLogout = options.StartUrl.Contains("endsession");
      if(IsFirstInitialization)
      {
        if(databaseCookie != null && !IsLogout)
        {
          await ClearIdentCookies();
        }

        if(RouteCookies.Any() && !IsLogout)
        {
          foreach(var cookie in RouteCookies)
          {
            _ = await Browser.DeleteCookieAsync(cookie);
          }
        }

        IsFirstInitialization = false;
      }
      else if(databaseCookie == null && _IdentCookie != null && !(await Browser.AddCookieAsync(_IdentCookie)))
      {
        throw new InvalidOperationException("Das Priletra.Id-Cookie konnte nicht im internen Browser gesetzt werden.");
      }

      SemaphoreSlim Signal = new SemaphoreSlim(0, 1);
      bool cancelled = false;
      Func<NavigationStartParameter, NavigationStartResult> StartNavigationHandler = p =>
                                                      {
                                                        MainWindowManager.Log.Debug($@"Begin loading URL '{p.Url}'");
                                                        _ = Application.Current?.Dispatcher?.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(CurrentModel.SetFocus));
                                                        if(BrowserIsNavigatingToRedirectUri(new Uri(p.Url), options.EndUrl))
                                                        {
                                                          MainWindowManager.Log.Debug($@"Authentication ende. Reached URL '{p.Url}'");
                                                          _ = Signal.Release();
                                                          return NavigationStartResult.Cancel;
                                                        }

                                                        if(IsLogout && p.IsRedirect)
                                                        {
                                                          _ = Signal.Release();
                                                          return NavigationStartResult.Cancel;
                                                        }

                                                        return NavigationStartResult.Continue;
                                                      };

      void cancel(object sender, EventArgs e)
      {
        cancelled = true;
        _ = Signal.Release();
      }

      BrowserResult result;
      if(options.DisplayMode == DisplayMode.Visible)
      {
        MainWindowManager.IsShuttingDown += cancel;
      }

      Browser.Url = new Uri(LoadingPage, UriKind.Absolute);
      await Browser.ClearCacheAsync();
      Browser.NavigationStartHandler = StartNavigationHandler;
      Browser.Url = new Uri(options.StartUrl, UriKind.Absolute);
      await Signal.WaitAsync(cancellationToken);
      if(cancelled)
      {
        result = new BrowserResult { ResultType = BrowserResultType.UserCancel };
      }
      else
      {
        string data = await Browser.GetResponseDataFromFormPostPage();
        result = new BrowserResult { ResultType = BrowserResultType.Success, Response = data };
      }

      Browser.NavigationStartHandler = null;
      if(IsLogout)
      {
        await ClearIdentCookies();
      }
      else
      {
        cookies = (await Browser.GetAllCookiesAsync()).ToArray();
        _IdentCookie = cookies.Where(c => c.Name == PriletraIdCookieName).MaxBy(x => x.CreationTime);
      }

      Browser.Url = new Uri(LoadingEndPage, UriKind.Absolute);

      if(options.DisplayMode == DisplayMode.Visible)
      {
        MainWindowManager.IsShuttingDown -= cancel;
      }

      return Tracer.SetResult(result);
    }

    private async Task ClearIdentCookies()
    {
      using var Tracer = MainWindowManager.Log.Tracer();
      var cookies = await Browser.GetAllCookiesAsync();
      foreach(var cookie in cookies.Where(c => c.Name == PriletraIdCookieName).ToArray())
      {
        _ = await Browser.DeleteCookieAsync(cookie);
      }

      _IdentCookie = null;
    }

    public bool BrowserIsNavigatingToRedirectUri(Uri uri, string EndUrl)
    {
      using var Tracer = MainWindowManager.Log.Tracer(uri);
      MainWindowManager.Log.Debug(@"BrowserOption-EndUrl is: " + EndUrl);
      MainWindowManager.Log.Debug($@"Browser-NavigationUrl is: {uri}");

      bool IsRedirecting = !string.IsNullOrEmpty(Convert.ToString(EndUrl)) && uri.AbsoluteUri.StartsWith(EndUrl);
      MainWindowManager.Log.Debug($@"Browser is redirecting: {IsRedirecting}");
      return Tracer.SetResult(IsRedirecting);
    }
  }
