/*
 * Runs an OpenID Connect sign-in against the identity server through IdentityModel.OidcClient and
 * keeps the resulting tokens current for the rest of the program. A public constructor picks the
 * login mode, and the private constructor builds the shared client options. LoginAsync or
 * GetUserInfoAsync then fill Result and raise ResultChanged. After a browser login, a timer
 * refreshes the access token at 90% of its remaining lifetime; after a user-info login, a second
 * timer repeats the user-info call every ten minutes. A failed refresh clears the login state and
 * raises Logout, and the Create...DataClient methods hand out the access token only while Result
 * holds a non-error login.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Security;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using IdentityModel.OidcClient;
using IdentityModel.OidcClient.Browser;
using IdentityModel.OidcClient.Results;
using Microsoft.Extensions.Logging;
using NLog;

namespace Raldero.connect.core.Clients
{
    public class QlIdentityClient
    {
        private Logger _Logger;
        /// <summary>
        /// Creates the NLog logger named "IdentityClient" on first access and returns the same
        /// instance afterwards.
        /// </summary>
        internal Logger Log
        {
            get
            {
                if (_Logger == null)
                    _Logger = LogManager.GetLogger("IdentityClient");
                return _Logger;
            }
        }

        /// <summary>
        /// Used as the redirect URI in Options, so every browser login started by this class
        /// returns to this address.
        /// </summary>
        public const string AuthorityRedirectUrl = "https://app.priletra.example/signin-oidc";

        /// <summary>
        /// Options is built once in the constructor. LoginAsync and GetUserInfoAsync each build a
        /// fresh OidcClient from it, and the refresh and logout calls reuse that instance, so one
        /// of those two methods must run first.
        /// </summary>
        private OidcClientOptions Options;
        private OidcClient OidcClient;

        /// <summary>
        /// Each timer is replaced rather than restarted: the Activate methods create a new instance
        /// every time, and the elapsed handlers deactivate the running one before doing any work.
        /// </summary>
        private System.Timers.Timer AccessTokenTimer;
        private System.Timers.Timer UserInfoTimer;
        private QlDataClient dataClient;

        /// <summary>
        /// These are static, so every instance of the class in the process shares and overwrites
        /// the same login, refresh and user-info results.
        /// </summary>
        private static LoginResult LoginResult { get; set; }
        private static RefreshTokenResult TokenResult { get; set; }
        private static UserInfoResult UserInfoResult { get; set; }

        /// <summary>
        /// True once GetUserInfoAsync has stored a result. LogoutAsync uses this to choose between
        /// a local reset and a server-side logout.
        /// </summary>
        public bool IsExternalLogin => UserInfoResult != null;

        /// <summary>
        /// Current merged state. It is replaced by RefreshTokens and GetUserInfoAsync, and set to
        /// null by logout or a failed refresh without raising ResultChanged.
        /// </summary>
        public QlIdentityClientResult Result { get; private set; }

        public bool SuppressWelcomeMessage { get; set; } = false;
        public LoginMode Mode { get; set; }
        public string ActivationNo { get; set; }
        public string ActivationSecret { get; set; }
        public int? ClientId { get; set; }

        /// <summary>
        /// The preselection and delegation values below only take effect through PrepareExtraData,
        /// which adds them to the login and refresh requests.
        /// </summary>
        public string PreselectedDatabase { get; set; }
        public int? PreselectedClient { get; set; }

        public string DelegatedQlAccessToken { get; set; }
        public int? DelegatedDbId { get; set; }
        public string DelegatedUserId { get; set; }

        public event ResultChangedEventHandler ResultChanged;
        public delegate void ResultChangedEventHandler(object sender, ResultChangedEventArgs e);
        /// <summary>
        /// Raised after every non-null replacement of Result, including error results from
        /// GetUserInfoAsync just before it throws.
        /// </summary>
        public virtual void OnResultChanged(QlIdentityClientResult NewResult)
        {
            ResultChanged?.Invoke(this, new ResultChangedEventArgs(NewResult));
        }

        public event AuthenticationErrorEventHandler AuthenticationError;
        public delegate void AuthenticationErrorEventHandler(object sender, AuthenticationErrorEventArgs e);
        /// <summary>
        /// Handlers may set Cancel or RetryDelay on the shared args; the retry loops in LoginAsync
        /// and GetUserInfoAsync read those values after all handlers have returned.
        /// </summary>
        public virtual void OnAuthenticationErrorChanged(AuthenticationErrorEventArgs EventArgs)
        {
            this.AuthenticationError?.Invoke(this, EventArgs);
        }

        public event LogoutEventHandler Logout;
        public delegate void LogoutEventHandler(object sender, LogoutEventArgs e);
        /// <summary>
        /// Raised by RefreshAccessToken when a token refresh fails, carrying the exception that
        /// caused it.
        /// </summary>
        public virtual void InvokeLogout(LogoutEventArgs EventArgs)
        {
            this.Logout?.Invoke(this, EventArgs);
        }

        /// <summary>
        /// The three nulls can only bind to the activation constructor, because the delegated one
        /// takes a non-nullable int. So Mode ends up NoActivation and the clock skew is 300
        /// seconds.
        /// </summary>
        public QlIdentityClient(bool RequireHttps, bool OfflineAccess, bool LoadProfile,
            IEnumerable<string> Scopes, IBrowser BrowserWindow)
            : this(null, null, null, RequireHttps, OfflineAccess, LoadProfile, Scopes, BrowserWindow, 300)
        {

        }


        /// <summary>
        /// The private constructor runs first. Afterwards a non-empty qlAccessToken makes
        /// PrepareExtraData send all three delegated values.
        /// </summary>
        public QlIdentityClient(string qlAccessToken, int dbId, string userId, bool RequireHttps,
            bool OfflineAccess, bool LoadProfile,
            IEnumerable<string> Scopes, IBrowser BrowserWindow, int ClockSkewSeconds = 300) :
            this(RequireHttps, OfflineAccess, LoadProfile, Scopes, BrowserWindow, ClockSkewSeconds)
        {
            this.Mode = LoginMode.Delegated;

            this.DelegatedQlAccessToken = qlAccessToken;
            this.DelegatedDbId = dbId;
            this.DelegatedUserId = userId;
        }

        public QlIdentityClient(string ActivationNo, string ActivationSecret, int? ChoosenClientId, bool RequireHttps,
            bool OfflineAccess, bool LoadProfile,
            IEnumerable<string> Scopes, IBrowser BrowserWindow, int ClockSkewSeconds = 300) :
            this(RequireHttps, OfflineAccess, LoadProfile, Scopes, BrowserWindow, ClockSkewSeconds)
        {
            LoginMode Mode = LoginMode.NoActivation;
            if (!string.IsNullOrEmpty(ActivationSecret)) Mode = LoginMode.PartialActivation;
            // Both values together give FullActivation, and only one of them gives
            // PartialActivation. With neither, the mode stays NoActivation.
            if (!string.IsNullOrEmpty(ActivationNo)) Mode = Mode == LoginMode.PartialActivation ? LoginMode.FullActivation : LoginMode.PartialActivation;

            // The local Mode shadows the property, so the property only changes here.
            this.Mode = Mode;
            this.ActivationNo = ActivationNo;
            this.ActivationSecret = ActivationSecret;
            this.ClientId = ChoosenClientId;
        }

        /// <summary>
        /// Field initializers run before the private constructor body, so Options.Authority already
        /// sees this value.
        /// </summary>
        public readonly string AuthorityUrl = ServiceUrlManager.IdentityServerUrl;

        private QlIdentityClient(bool RequireHttps, bool OfflineAccess, bool LoadProfile,
            IEnumerable<string> Scopes, IBrowser BrowserWindow, int ClockSkewSeconds = 300)
        {
            // Copies the scopes so the caller's sequence is left unchanged. Example: ["api"] with
            // OfflineAccess true and LoadProfile false gives the scope string "api openid
            // offline_access".
            var ScopeList = Scopes.ToList();
            EnsureScope(ScopeList, "openid");
            if (OfflineAccess) EnsureScope(ScopeList, "offline_access");
            if (LoadProfile) EnsureScope(ScopeList, "profile");

            // ClockSkew sets the tolerance for token time checks, 300 seconds by default. HTTPS on
            // the discovery document is only required when RequireHttps is true.
            this.Options = new OidcClientOptions
            {
                Authority = AuthorityUrl,
                ClientId = "Priletra.AppServer",
                ClientSecret = "YOUR_CLIENT_SECRET",
                Scope = string.Join(" ", ScopeList),
                RedirectUri = AuthorityRedirectUrl,
                PostLogoutRedirectUri = null,
                BrowserTimeout = TimeSpan.FromSeconds(30),
                Browser = BrowserWindow,
                LoadProfile = LoadProfile,
                RefreshDiscoveryDocumentForLogin = false,
                Policy = new Policy()
                {
                    Discovery = new IdentityModel.Client.DiscoveryPolicy
                    {
                        RequireHttps = RequireHttps
                    }
                },
                BackchannelHandler = new WebProxyHandler(),
                IdentityTokenValidator = new JwtIdentityTokenValidator(),
                ClockSkew = TimeSpan.FromSeconds(ClockSkewSeconds)
            };

            // The static LoggerFactory is read only here, so it must be assigned before a client
            // is constructed.
            if (LoggerFactory != null) Options.LoggerFactory = LoggerFactory;
        }

        /// <summary>
        /// Contains uses ordinal string equality, so "OpenID" in the list would not stop "openid"
        /// from being added.
        /// </summary>
        private static void EnsureScope(List<string> ScopeList, string scope)
        {
            if (!ScopeList.Contains(scope))
                ScopeList.Add(scope);
        }

        /// <summary>
        /// Builds the extra parameters sent with the browser login and with each token refresh.
        /// Null values such as a missing ActivationNo are added as they are.
        /// </summary>
        private IdentityModel.Client.Parameters PrepareExtraData(bool ChangeClient)
        {
            if (ChangeClient)
            {
                // The inner checks only run when the claim chain yields null, and throw for the
                // first missing link so the message names it.
                if (LoginResult?.User?.FindFirst("ClientId")?.Value == null)
                {
                    if (LoginResult == null)
                        throw new NullReferenceException("LoginResult == null");
                    if (LoginResult.User == null)
                        throw new NullReferenceException("LoginResult.User == null");
                    if (LoginResult.User.FindFirst("ClientId") == null)
                        throw new NullReferenceException("LoginResult.User.FindFirst(\"ClientId\") == null");
                }
            }

            var Parameter = new IdentityModel.Client.Parameters();

            Parameter.Add("response_type", "code id_token");
            Parameter.Add("response_mode", "form_post");
            Parameter.Add("Mode", Mode.ToString());
            Parameter.Add("ActivationNo", ActivationNo);
            Parameter.Add("ActivationSecret", ActivationSecret);
            // A client change sends the current ClientId claim of the existing login; otherwise
            // "0" is sent.
            Parameter.Add("ChangeClient", ChangeClient ? LoginResult.User.FindFirst("ClientId").Value : "0");
            if (ClientId != null) Parameter.Add("ClientId", ClientId.ToString());
            Parameter.Add("SuppressWelcomeMessage", SuppressWelcomeMessage.ToString());
            Parameter.Add("PreselectedDatabase", PreselectedDatabase);
            // Formatted to four digits, so 42 becomes "0042".
            if (PreselectedClient != null) Parameter.Add("PreselectedClient", PreselectedClient.Value.ToString("0000"));
            if (!string.IsNullOrEmpty(DelegatedQlAccessToken))
            {
                Parameter.Add("DelegatedQlAccessToken", DelegatedQlAccessToken);
                // A null DelegatedDbId formats as an empty string.
                Parameter.Add("DelegatedDbId", DelegatedDbId.ToString());
                Parameter.Add("DelegatedUserId", DelegatedUserId);
            }
            return Parameter;
        }

        /// <summary>
        /// Returns true on success and false when an AuthenticationError handler cancels. Error
        /// results are thrown as exceptions instead of returned.
        /// </summary>
        public async Task<bool> LoginAsync(bool ChangeClient, CancellationToken CancellationToken = default)
        {
            // The old timer is unsubscribed and closed first so it can no longer call
            // RefreshAccessToken during or after the new login.
            DeactivateAccessTokenTimer();
            if (AccessTokenTimer != null)
            {
                AccessTokenTimer.Close();
                AccessTokenTimer = null;
            }
            OidcClient = new OidcClient(this.Options);
            LoginRequest Request = new LoginRequest()
            {
                FrontChannelExtraParameters = PrepareExtraData(ChangeClient),
                BrowserTimeout = 30
            };
            do
            {
                LoginResult = null;
                TokenResult = null;
                // LoginResult is reset on each pass. TaskCanceledException derives from
                // OperationCanceledException, so its catch has to come first; both are rethrown
                // unchanged. Any other exception goes to AuthenticationError, and the loop keeps
                // retrying after RetryDelay as long as Cancel stays false.
                try
                {
                    Log.Info($"Executing Priletra.Id login...");
                    LoginResult = await OidcClient.LoginAsync(Request, CancellationToken);
                }
                catch (TaskCanceledException ex)
                {
                    Log.Warn("Priletra.Id ERROR: TASK CANCELLED!");
                    throw;
                }
                catch (OperationCanceledException ex)
                {
                    Log.Warn("Priletra.Id ERROR: Login cancelled.");
                    throw;
                }
                catch (Exception ex)
                {
                    Log.Error(ex, $"Priletra.Id ERROR: {ex.Message}.");
                    var EventArgs = new AuthenticationErrorEventArgs(ex);
                    OnAuthenticationErrorChanged(EventArgs);
                    if (EventArgs.Cancel)
                    {
                        return false;
                    }
                    else
                        await Task.Delay(EventArgs.RetryDelay);
                }
            }
            while (LoginResult == null);
            // These two token validation codes are turned into SecurityTokenNotYetValidException,
            // so callers can tell them apart from other protocol errors.
            if (LoginResult.IsError)
            {
                if (!string.IsNullOrEmpty(LoginResult.Error))
                {
                    if (LoginResult.Error.Contains("IDX10222") || LoginResult.Error.Contains("IDX10223"))
                        throw new Microsoft.IdentityModel.Tokens.SecurityTokenNotYetValidException(LoginResult.Error);
                }
                // "UserCancel" becomes a Cancel error; every other error becomes a Protocol
                // error. A null error text is passed on as an empty string.
                if (LoginResult.Error == "UserCancel")
                {
                    throw new ConnectionException(ResponseErrorType.Cancel, $"Anmeldung abgebrochen");
                }
                else
                    throw new ConnectionException(ResponseErrorType.Protocol, LoginResult.Error ?? "");
            }
            else
            {
                Log.Info("Priletra.Id login OK.");
                // RefreshTokens must run before the timer starts, because the timer interval reads
                // Result.AccessTokenExpiration. Without a refresh token nothing can be refreshed,
                // so no timer is started.
                RefreshTokens(LoginResult);
                if (LoginResult.RefreshToken != null)
                {
                    Log.Debug($"Priletra.Id got token.");
                    ActivateAccessTokenTimer();
                }
            }
            return !LoginResult.IsError;
        }


        /// <summary>
        /// Uses the same retry and cancel pattern as LoginAsync, but against the user-info endpoint
        /// with a token obtained elsewhere.
        /// </summary>
        public async Task<bool> GetUserInfoAsync(string AccessToken, CancellationToken CancellationToken = default, bool StartUserInfoTimer = true)
        {
            OidcClient = new OidcClient(Options);
            do
            {
                UserInfoResult = null;
                try
                {
                    Log.Debug($"Executing Priletra.Id UserInfo...");
                    UserInfoResult = await this.OidcClient.GetUserInfoAsync(AccessToken, CancellationToken);
                }
                catch (TaskCanceledException ex)
                {
                    Log.Debug(ex, $"Priletra.Id ERROR: TASK CANCELLED!");
                    throw;
                }
                catch (OperationCanceledException ex)
                {
                    Log.Debug(ex, $"Priletra.Id ERROR: UserInfo cancelled.");
                    throw;
                }
                catch (Exception ex)
                {
                    Log.Error(ex, $"Priletra.Id ERROR: {ex.Message}.");
                    var EventArgs = new AuthenticationErrorEventArgs(ex);
                    OnAuthenticationErrorChanged(EventArgs);
                    if (EventArgs.Cancel)
                    {
                        return false;
                    }
                    else
                        await Task.Delay(EventArgs.RetryDelay);
                }
            }
            while (UserInfoResult == null);
            if (UserInfoResult.IsError)
            {
                // The error result is published through ResultChanged before the exception is
                // thrown, so subscribers see it as well.
                Result = new QlIdentityClientResult(UserInfoResult, null);
                OnResultChanged(Result);
                throw new ConnectionException(ResponseErrorType.Protocol, "Fehler beim Abrufen der Anmeldung vom Konto-Server:\r\n" + UserInfoResult.Error);
            }
            else
            {
                Log.Debug($"Priletra.id UserInfo OK.");
                // The previous Result is passed as null, so nothing from an earlier login carries
                // over. AccessToken is set from the argument, which the data client factories
                // read.
                Result = new QlIdentityClientResult(UserInfoResult, null) { AccessToken = AccessToken };
                // RefreshUserInfo passes false here and restarts the timer itself, only after a
                // successful call.
                if (StartUserInfoTimer) ActivateUserInfoTimer();
                OnResultChanged(Result);
            }
            return !UserInfoResult.IsError;
        }

        private void AccessTokenTimerElapsed(object sender, ElapsedEventArgs e)
        {
            RefreshAccessToken();
        }

        /// <summary>
        /// Because this is async void, no exception can reach a caller, so the catch turns every
        /// failure into a cleared state plus a Logout event.
        /// </summary>
        private async void RefreshAccessToken()
        {
            DeactivateAccessTokenTimer();
            try
            {
                // Resume can call this before any login; the exception then leads straight to the
                // Logout event.
                if (LoginResult == null)
                    throw new Exception("Die Autorisation konnte nicht abgeschlossen werden. Der Server hat nicht geantwortet.");
                // The refresh uses the newest refresh token, falling back to the one from the login, and sends the extra
                // parameters without a client change, so the server sees "ChangeClient" as "0".
                TokenResult = await OidcClient.RefreshTokenAsync(TokenResult?.RefreshToken ?? LoginResult.RefreshToken, PrepareExtraData(false));
                // RefreshTokens runs before the IsError check, so subscribers first receive the
                // error result and only then the logout.
                RefreshTokens(TokenResult);
                if (TokenResult.IsError)
                    throw new SecurityException("Das Zugriffstoken konnte nicht aktualisiert werden: " + TokenResult.Error);
                ActivateAccessTokenTimer();
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                LoginResult = null;
                TokenResult = null;
                Result = null;
                InvokeLogout(new LogoutEventArgs(true, ex));
            }
        }

        private void ActivateAccessTokenTimer()
        {
            // Example: a token expiring in one hour gives 3,600,000 ms × 0.9 = 3,240,000 ms, so
            // the refresh runs after 54 minutes.
            AccessTokenTimer = new System.Timers.Timer(GetAccessTokenRefreshInterval(Result.AccessTokenExpiration));
            AccessTokenTimer.Elapsed += AccessTokenTimerElapsed;
            AccessTokenTimer.Start();
        }

        public void DeactivateAccessTokenTimer()
        {
            // Stops and unsubscribes without disposing; LoginAsync closes the timer separately.
            if (AccessTokenTimer != null)
            {
                AccessTokenTimer.Stop();
                AccessTokenTimer.Elapsed -= AccessTokenTimerElapsed;
            }
        }

        private void ActivateUserInfoTimer()
        {
            // 10 × 60 × 1000 = 600,000 ms, so user info is fetched again every ten minutes.
            UserInfoTimer = new System.Timers.Timer(10D /*min*/ * 60D /*s*/ * 1000D /*ms*/ /*Intervall*/);
            UserInfoTimer.Elapsed += RefreshUserInfo;
            UserInfoTimer.Start();
        }

        private void DeactivateUserInfoTimer()
        {
            if (UserInfoTimer != null)
            {
                UserInfoTimer.Stop();
                UserInfoTimer.Elapsed -= RefreshUserInfo;
            }
        }

        /// <summary>
        /// Any exception from GetUserInfoAsync, including a thrown error result, triggers
        /// LogoutAsync. A false return after an AuthenticationError cancel simply leaves the timer
        /// off.
        /// </summary>
        private async void RefreshUserInfo(object sender, ElapsedEventArgs e)
        {
            DeactivateUserInfoTimer();
            bool UserInfoSuccessfull = false;
            try
            {
                UserInfoSuccessfull = await GetUserInfoAsync(Result.AccessToken, StartUserInfoTimer: false);
            }
            catch
            {
                await LogoutAsync();
            }
            if (UserInfoSuccessfull) ActivateUserInfoTimer();
        }

        /// <summary>
        /// The expiration time is compared with local now. A past expiration gives a negative
        /// interval, which is logged and replaced by 1000 ms so the refresh runs almost at once.
        /// </summary>
        private double GetAccessTokenRefreshInterval(DateTimeOffset accessTokenExpiration)
        {
            double DifferenceMs = (accessTokenExpiration - DateTime.Now).TotalMilliseconds;
            double Interval = DifferenceMs * 0.9D; // 90%
            if (Interval < 0)
            {
                Log.Error($"Priletra.id: GetAccessTokenRefreshInterval results value {Interval}; Token Expiration: {accessTokenExpiration}");
            }
            return Interval < 0 ? 1000 : Interval;
        }

        /// <summary>
        /// The new result is built from the response together with the previous Result, then
        /// announced through ResultChanged.
        /// </summary>
        private void RefreshTokens(Result result)
        {
            Result = new QlIdentityClientResult(result, Result);
            OnResultChanged(Result);
        }

        /// <summary>
        /// Both timers are stopped first. A browser login gets a hidden-browser server logout,
        /// while a user-info login is only cleared locally.
        /// </summary>
        public async Task<bool> LogoutAsync()
        {
            DeactivateAccessTokenTimer();
            DeactivateUserInfoTimer();
            if (!IsExternalLogin)
            {
                if (LoginResult != null)
                {
                    var Request = new LogoutRequest()
                    {
                        IdTokenHint = LoginResult.IdentityToken,
                        BrowserDisplayMode = IdentityModel.OidcClient.Browser.DisplayMode.Hidden
                    };
                    try
                    {
                        // The finally block clears the state even if the server logout throws; the
                        // exception still propagates to the caller.
                        await OidcClient.LogoutAsync(Request);
                    }
                    finally
                    {
                        LoginResult = null; TokenResult = null; Result = null;
                    }
                }
            }
            else
            {
                UserInfoResult = null; Result = null;
            }
            return true;
        }

        public static Microsoft.Extensions.Logging.ILoggerFactory LoggerFactory;

        /// <summary>
        /// This data client is cached and reads Result.AccessToken through the lambda on each call,
        /// so it follows later refreshes. The other factories pass a token string fixed at creation
        /// time.
        /// </summary>
        public QlDataClient CreateDataClient()
        {
            try
            {
                CheckLogin();
            }
            catch
            {
                throw;
            }
            return dataClient ?? (dataClient = new QlDataClient(() => { return this.Result.AccessToken; }));
        }

        public QlSpecialDataClient CreateSpecialDataClient()
        {
            try
            {
                CheckLogin();
            }
            catch
            {
                throw;
            }
            return new QlSpecialDataClient(this.Result.AccessToken);
        }

        public QlServiceDataClient CreateQlServiceDataClient()
        {
            try
            {
                CheckLogin();
            }
            catch
            {
                throw;
            }
            return new QlServiceDataClient(this.Result.AccessToken);
        }

        public QlCentralDataClient CreateCentralDataClient()
        {
            try
            {
                CheckLogin();
            }
            catch
            {
                throw;
            }
            return new QlCentralDataClient(this.Result.AccessToken);
        }

        /// <summary>
        /// A null Result counts as no successful login.
        /// </summary>
        private void CheckLogin()
        {
            if (this.Result?.IsError ?? true)
                throw new InvalidOperationException("No successful login.");
        }

        public string GetAccessToken()
        {
            CheckLogin();
            return Result.AccessToken;
        }

        /// <summary>
        /// Resume refreshes at once rather than waiting. On success it starts a new timer; on
        /// failure it raises Logout.
        /// </summary>
        public void Suspend()
        {
            DeactivateAccessTokenTimer();
        }
        public void Resume()
        {
            RefreshAccessToken();
        }

        /// <summary>
        /// Fetches a provider refresh token for the user from the authority with a plain GET. A
        /// non-success status, an exception, or a missing JSON property is logged and yields (null,
        /// default).
        /// </summary>
        public async Task<(string RefreshToken, DateTimeOffset ExpiresAtUtc)> GetAadRefreshToken(string UserId)
        {
            try
            {
                using HttpClient client = new HttpClient(new WebProxyHandler());
                // A null UserId becomes an empty path segment; other values are percent-escaped.
                string encodedUserId = Uri.EscapeDataString(UserId ?? string.Empty);
                var response = await client.GetAsync(AuthorityUrl + "/external/provider-refresh-token/" + encodedUserId);
                if (response.IsSuccessStatusCode)
                {
                    using var stream = await response.Content.ReadAsStreamAsync();
                    var Parsed = await System.Text.Json.Nodes.JsonNode.ParseAsync(stream);
                    return (
                        Parsed!["RefreshToken"]!.GetValue<string>(),
                        Parsed!["ExpiresAtUtc"]!.GetValue<DateTimeOffset>()
                    );
                }
                else
                {
                    Log.Error($"Priletra.Id ERROR: GetAadRefreshToken returned HTTP {(int)response.StatusCode} ({response.StatusCode}).");
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, $"Priletra.Id ERROR: GetAadRefreshToken failed.");
            }
            return (null, default);
        }
    }
}
