/*
 * Sends a mail through Microsoft Graph for a configured mailbox by turning an IMXMail into a Graph
 * draft and then sending that draft. InitConnection reads the "Graph.*" options of an
 * IMXMailConnection into public fields. Connect builds a GraphServiceClient whose AuthHelp
 * provider acquires a token as soon as it is constructed. InitMail converts sender, recipients,
 * subject, body, headers and attachments into private graph_* fields, and SendGraphMessage creates
 * the draft, uploads the attachments, patches the draft and sends it. The calls depend on that
 * order, and attachment contents are staged in temp files that Dispose deletes. Each phase pushes
 * a marker onto StateInfoMain and pops it afterwards, so a thrown exception leaves the failing
 * phase on top of the stack.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Graph;
using Microsoft.Graph.Models;
using AttachmentInfo = evrilix.MailExtensions.GraphExtensionHelper.AttachmentInfo;
using PublicClientApplication = Microsoft.Identity.Client.PublicClientApplication;
using Prompt = Microsoft.Identity.Client.Prompt;
using Microsoft.Graph.Users.Item.Messages.Item.Attachments.CreateUploadSession;
using Microsoft.Kiota.Abstractions;
using Microsoft.Kiota.Abstractions.Authentication;
using Microsoft.Identity.Client;
using Azure.Core;
using Azure.Identity;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using Newtonsoft.Json;
using evrilix.Reporting;
using static evrilix.MailExtensions.GraphExtensionHelper;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace evrilix.MailExtensions
{
    /// <summary>
    /// Holds both the configuration and the objects for the current mail, so one instance serves
    /// one connection and one mail at a time. InitMail replaces the graph_* fields, but
    /// graph_attachment_info is created only once and keeps growing across InitMail calls.
    /// </summary>
    internal class MSALMailSender : IDisposable
    {
        /// <summary>
        /// The values run from 0 to 3 in declaration order. InitConnection casts the integer option
        /// "Graph.AuthType" straight to this enum, and AuthHelp branches on it to choose how the
        /// bearer token is obtained.
        /// </summary>
        public enum AuthType
        {
            AuthUserInteractive,    //default interactive authentification by user 
            AuthService,            //Date mailsending by client service
            AuthUserPassword,       //Date Authentifaction by clientapplication 
            AuthToken               //Authentifaction by Token

        }
        public enum ExtendedAuthFlags
        {
            NoEmbeddedBrowser=0
        }

        /// <summary>
        /// Authentication provider that Auth() hands to GraphServiceClient. Its constructor obtains
        /// the first token eagerly and writes it back to the owning sender and, when there is a
        /// connection, to the option "Graph.BearerTokenResult". AuthenticateRequestAsync then adds
        /// the Authorization header to each Graph request.
        /// </summary>
        public class AuthHelp : IAuthenticationProvider
        {
            /// <summary>
            /// Set only for AuthService; AuthenticateRequestAsync asks it for an app-only token on
            /// each request.
            /// </summary>
            internal ConfidentialClientApplication ConfClientApplication { get; set; } = null;
            /// <summary>
            /// Set for the interactive, user/password and token modes; in the interactive mode its
            /// token cache supplies the silent renewals.
            /// </summary>
            internal PublicClientApplication ClientApplication { get; set; } = null;
            /// <summary>
            /// Copied from the sender's scope at construction, so later changes to MS.scope do not
            /// reach an existing instance.
            /// </summary>
            protected string Scope { get; set; } = null;

            protected MSALMailSender MS;

            public AuthHelp(MSALMailSender MailSender)
            {
                MS = MailSender;
                Scope = MS.scope;
                // Clears the published token to an empty string first, so a failed acquisition
                // leaves no token from an earlier connection in the option.
                if (MS._connection != null)
                {
                    object value = "";
                    _= MS._connection.SetOption("Graph.BearerTokenResult", ref value);
                }
                // App-only flow: a confidential client built from client id, tenant, client secret
                // and redirect URI requests a token for the configured scope.
                if (MS.authType == AuthType.AuthService)
                {
                    var AzureOptions = new TokenCredentialOptions
                    {
                        AuthorityHost = AzureAuthorityHosts.AzurePublicCloud
                    };
                    var clientApp = ConfidentialClientApplicationBuilder.Create(MS.clientId)
                        .WithTenantId(MS.tenantId)
                        .WithClientSecret(MS.secretClientKeyValue)
                        .WithRedirectUri(MS.redirectUri)
                        .Build();
                    ConfClientApplication = (ConfidentialClientApplication)clientApp;
                    // Blocks on the async call with .Result, so the constructor, and with it
                    // Connect, waits for the token endpoint; a failure surfaces wrapped in an
                    // AggregateException.
                    AuthenticationResult a = ConfClientApplication
                            .AcquireTokenForClient(new[] { MS.scope })
                            .ExecuteAsync().Result;
                    MS.bearerToken = a.AccessToken;
                    if(MS._connection!=null)
                    {
                        object value = MS.bearerToken;
                        MS._connection.SetOption("Graph.BearerTokenResult", ref value);
                    }
                }
                // Delegated flow with a sign-in window. ForceLogin makes the user enter
                // credentials even when a session exists, and the sender address is offered as the
                // login hint.
                if (MS.authType == AuthType.AuthUserInteractive)
                {
                    HttpClient client = new HttpClient();
                    if (string.IsNullOrEmpty(MS.tenantId) && !string.IsNullOrEmpty(MS.sender_adress))
                    {
                        // get tenantId from sender domain
                        if (MS.sender_adress.Contains("@"))   
                            MS.tenantId = ((string)((dynamic)JsonConvert.DeserializeObject(client.GetAsync("https://login.microsoftonline.com/" + MS.sender_adress.Split('@')[1] + "/v2.0/.well-known/openid-configuration").Result.Content.ReadAsStringAsync().Result)).authorization_endpoint).Split('/')[3];
                    }
                    // Built after the tenant lookup, so the resolved tenant id is the one used as
                    // the authority.
                    var clientApp = PublicClientApplicationBuilder.Create(MS.clientId)
                            .WithTenantId(MS.tenantId)
                            .WithRedirectUri(MS.redirectUri)
                            .Build();
                    ClientApplication = (PublicClientApplication)clientApp;
                    // acquire the token
                    Task<Task<AuthenticationResult>> task = Task.Factory.StartNew(async () =>
                    {
                        var interactive = ClientApplication
                            .AcquireTokenInteractive(new[] { MS.scope })
                            .WithPrompt(Prompt.ForceLogin)
                            .WithUseEmbeddedWebView(MS.bAuthWithUseEmbeddedWebView)
                            .WithLoginHint(MS.sender_adress);
                        return await interactive.ExecuteAsync();
                    });
                    task.Wait();

                    AuthenticationResult authenticationResult = task.Result.Result;
                    MS.bearerToken = authenticationResult.AccessToken;
                    // The account's user name serves as the last-resort mailbox key in GetUserKey.
                    MS.authTokenUserName = authenticationResult.Account.Username;
                    if (MS._connection != null)
                    {
                        object value = MS.bearerToken;
                        MS._connection.SetOption("Graph.BearerTokenResult", ref value);
                    }
                }
                // For AuthUserPassword a token is fetched here with user name and password. For
                // AuthToken, bearerToken is whatever "Graph.BearerToken" supplied in
                // InitConnection and is used unchanged. The public client built for both modes
                // acquires no token; AuthenticateRequestAsync only checks that it is not null.
                if (MS.authType == AuthType.AuthUserPassword || MS.authType == AuthType.AuthToken)
                {
                    var AzureOptions = new TokenCredentialOptions
                    {
                        AuthorityHost = AzureAuthorityHosts.AzurePublicCloud
                    };
                    if (MS.authType == AuthType.AuthUserPassword)
                    {
                        UsernamePasswordCredential usernamePasswordCredential = new UsernamePasswordCredential(MS.userName, MS.userPassword, MS.tenantId, MS.clientId, AzureOptions);
                        // The TokenRequestContext is built with the configured scope.
                        AccessToken Token = usernamePasswordCredential.GetToken(new TokenRequestContext(new[] { MS.scope }));
                        MS.bearerToken = Token.Token;
                    }
                    var publicClientApp = PublicClientApplicationBuilder.Create(MS.clientId)
                        .WithTenantId(MS.tenantId)
                        .WithRedirectUri(MS.redirectUri)
                        .Build();
                    ClientApplication = (PublicClientApplication)publicClientApp;
                    if (MS._connection != null)
                    {
                        object value = MS.bearerToken;
                        MS._connection.SetOption("Graph.BearerTokenResult", ref value);
                    }
                }
            }


            /// <summary>
            /// Runs before each Graph request. The interactive mode renews silently from the first
            /// cached account, the service mode asks the confidential client, and the password and
            /// token modes reuse the stored bearer token. Any other combination sends the request
            /// without an Authorization header.
            /// </summary>
            public Task AuthenticateRequestAsync(RequestInformation request, Dictionary<string, object> additionalAuthenticationContext = null, CancellationToken cancellationToken = default)
            {
                // Scope is taken from the sender's configured scope in the constructor, so the
                // silent and client requests here use it unless a subclass changes it.
                if (MS.authType == AuthType.AuthUserInteractive && ClientApplication != null)
                {
                    // If the cache holds no account, FirstOrDefault gives null and the silent call
                    // fails, with the error wrapped by .Result.
                    var accounts = ClientApplication.GetAccountsAsync().Result;
                    IAccount account = accounts.FirstOrDefault();
                    AuthenticationResult authResult = ClientApplication.AcquireTokenSilent(new[] { Scope }, account)
                        .ExecuteAsync().Result;
                    request.Headers.Add("Authorization", "bearer " + authResult.AccessToken);

                    return Task.CompletedTask;
                }
                if (MS.authType == AuthType.AuthService && ConfClientApplication != null)
                {
                    AuthenticationResult authResult = ConfClientApplication.AcquireTokenForClient(new[] { Scope })
                        .ExecuteAsync().Result;
                    request.Headers.Add("Authorization", "bearer " + authResult.AccessToken);

                    return Task.CompletedTask;
                }
                if ((MS.authType == AuthType.AuthUserPassword || MS.authType == AuthType.AuthToken) && ClientApplication != null)
                {
                    request.Headers.Add("Authorization", "bearer " + MS.bearerToken);
                    return Task.CompletedTask;
                }
                return Task.CompletedTask;
            }
        }

        /// <summary>
        /// Created by Connect. InitMail's access check uses it, and SendGraphMessage uses it when
        /// the caller passes it in.
        /// </summary>
        public GraphServiceClient? _GSC = null;
        /// <summary>
        /// These configuration fields are filled by InitConnection from the "Graph.*" options of
        /// the same names, or set directly by a caller before Connect. AuthHelp reads them when it
        /// is constructed.
        /// </summary>
        public string scope;
        public string redirectUri;
        public string clientId;
        public string secretClientKeyId;
        public string secretClientKeyValue;
        public string tenantId;
        public string userName;
        /// <summary>
        /// GetUserKey prefers this value as the mailbox key only until InitMail runs.
        /// </summary>
        public string userObjectId;   
        public string userPassword;
        /// <summary>
        /// Input for the AuthToken mode and output of every other mode; AuthHelp overwrites it with
        /// the token it acquires.
        /// </summary>
        public string bearerToken;
        public string authTokenUserName;


        /// <summary>
        /// Raw sender string, taken from the mail or, without a mail, from userName.
        /// CreateGraphSender parses it into graph_sender, sender_adress and sender_name.
        /// </summary>
        public string sender = null;               // Graph sender
        public string sender_name = null;
        public string sender_adress = null; 

        /// <summary>
        /// Each list is replaced with the mail's address strings whenever CreateGraphRecipients
        /// runs for that list type.
        /// </summary>
        public List<string> recipients = null;
        public List<string> recipientsCC = null;
        public List<string> recipientsBCC = null;
        public List<string> replyTo = null;
        public string subject = null;


        /// <summary>
        /// Graph representations built by InitMail and copied onto the draft by SendGraphMessage.
        /// </summary>
        private Recipient graph_sender = null;
        private List<Recipient> graph_recipients = null;
        private List<Recipient> graph_recipientsCC = null;
        private List<Recipient> graph_recipientsBCC = null;
        private List<Recipient>? graph_replyTo = null;
        private ItemBody? graph_body = null;
        private string? graph_subject = null;
        /// <summary>
        /// Staged attachments with their temp file paths; AddToGraphAttachmentInfo appends to the
        /// list and ProcessAttachmentInfo uploads from it.
        /// </summary>
        private List<AttachmentInfo>? graph_attachment_info = null;
        /// <summary>
        /// Header names and values from QueryHeaderInfo. SendGraphMessage acts on Importance and
        /// Sensitivity only when they appear here.
        /// </summary>
        private Dictionary<string, string>? graph_header_info = null;

        public AuthType authType { get; set; }

        /// <summary>
        /// The mail being converted. It stays null until InitMail, and CreateGraphSender,
        /// CreateGraphSubject and CreateGraphRecipients read from it.
        /// </summary>
        protected IMXMail _mail = null;
        /// <summary>
        /// Source of the options and target of the token and debug output; when it is null, all of
        /// those are skipped.
        /// </summary>
        protected IMXMailConnection _connection = null;
        /// <summary>
        /// Attachments of this size or more always go through an upload session instead of a direct
        /// post.
        /// </summary>
        protected const int UploadTaskSizeThreshold = 3 * 1024 * 1024;   // 3 MB
        /// <summary>
        /// Length of each upload request, which is 327,680 bytes.
        /// </summary>
        protected const int UploadTaskChunkSize = 320 * 1024;    // 320 KB


        /// <summary>
        /// Temp files to delete on Dispose. Because this is a set, a path added twice is deleted
        /// only once.
        /// </summary>
        protected SortedSet<string> _Tempfiles = null;

        /// <summary>
        /// Phase markers. The push and pop helpers keep the stack balanced when a phase succeeds,
        /// but an exception leaves the entry unpopped, so the top names the phase that failed.
        /// </summary>
        public Stack<EExceptionStateInfoMain> StateInfoMain = null;
        /// <summary>
        /// Uses the same names as the negative members of EExceptionStateInfoMain, but with the
        /// positive values 1 and 2.
        /// </summary>
        public enum EExceptionStateInfoDetail
        {
            None,
            CheckConnectionMessagesAccess = 1,
            CreateDraftMail = 2
        }
        /// <summary>
        /// Normal phases count up from None = 0, with InitConnection = 1 through
        /// AcquireTokenInteractive = 10. The two detail phases take -1 and -2.
        /// </summary>
        public enum EExceptionStateInfoMain
        {
            None,
            InitConnection,
            Connecting,
            Dispose,
            InitMail,
            CreateGraphServiceClient,
            SendGraphMessage,
            UploadAttachments,
            UpdateDraftMail,
            SendDraftMail,
            AcquireTokenInteractive,
            CheckConnectionMessagesAccess = -1,
            CreateDraftMail = -2
        }


        /// <summary>
        /// Creates the set lazily on first use.
        /// </summary>
        public void AddToTempfiles(string s)
        {
            if (_Tempfiles == null)
                _Tempfiles = new SortedSet<string>();
            _Tempfiles.Add(s);
        }

        /// <summary>
        /// When bit 0x2 of the debug level is set, the push is also reported to the given or stored
        /// connection as external error -9999. The text reads like
        /// "SafePushStateInfoMain(UploadAttachments)", because GetCurrentMethod names this method
        /// itself. A null stack is skipped.
        /// </summary>
        public void SafePushStateInfoMain(EExceptionStateInfoMain value, IMXMailConnection? connection = null)
        {
            IMXMailConnection? actconnection = (connection != null) ? connection : _connection;
            if (actconnection != null && (GraphExtensionHelper.DebugLevel() & 0x2) != 0)
                actconnection.SetExternalError(-9999, System.Reflection.MethodBase.GetCurrentMethod().Name + "(" + value.ToString() + ")");
            if (StateInfoMain != null)
                StateInfoMain.Push(value);
        }
        /// <summary>
        /// Mirrors the push; on an empty stack the pop does nothing.
        /// </summary>
        public void SafePopStateInfoMain(IMXMailConnection? connection = null)
        {
            IMXMailConnection? actconnection = (connection != null) ? connection : _connection;
            if (actconnection != null && (GraphExtensionHelper.DebugLevel() & 0x2) != 0)
                actconnection.SetExternalError(-9999, System.Reflection.MethodBase.GetCurrentMethod().Name);
            if (StateInfoMain != null && StateInfoMain.Count > 0)
                StateInfoMain.Pop();
        }

        /// <summary>
        /// The stack starts with a single None entry, so it is never empty while phases succeed.
        /// </summary>
        public MSALMailSender()
        {
            StateInfoMain = new Stack<EExceptionStateInfoMain>();
            SafePushStateInfoMain(EExceptionStateInfoMain.None);
        }

        /// <summary>
        /// Errors from deleting a file are swallowed so that every listed file is attempted. The
        /// set itself is not cleared.
        /// </summary>
        public void Dispose()
        {
            if (_Tempfiles != null)
            {
                foreach (var s in _Tempfiles)
                {
                    if (System.IO.File.Exists(s))
                    {
                        try
                        {
                            System.IO.File.Delete(s);
                        }
                        catch { }
                    }
                }
            }
        }

        /// <summary>
        /// Each call builds a new provider, which means a fresh token acquisition; in the
        /// interactive mode that is a new sign-in prompt.
        /// </summary>
        public IAuthenticationProvider Auth()
        {
            return new AuthHelp(this);
        }
        /// <summary>
        /// Passed to the interactive token request as WithUseEmbeddedWebView; the option
        /// "Graph.AuthWithUseEmbeddedWebView" can override it.
        /// </summary>
        public bool bAuthWithUseEmbeddedWebView = true;
        public IntPtr hWndParent = IntPtr.Zero;
        /// <summary>
        /// Stays true until InitMail, so GetUserKey prefers userObjectId over the sender address
        /// during connection setup.
        /// </summary>
        private bool _bPreferUserKey = true;

        /// <summary>
        /// Reads every option whose GetOption result is non-negative and whose value is non-null.
        /// Missing options keep the current field values, so a caller may set fields before this
        /// call. Numeric options are parsed from their string form and throw on non-numeric text.
        /// At the end the sender is derived, from userName unless a mail is already set.
        /// </summary>
        public MSALMailSender InitConnection(IMXMailConnection connection)
        {
            object value = new object();
            // Any value above 0 turns the full-exception-message flag on; 0 or a missing option
            // leaves the flag unchanged.
            if (connection != null && connection.GetOption("Graph.GraphTestCreateFullExceptionMessage", out value) >= 0 && value != null && int.Parse(value.ToString()) > 0)
            {
                _bShowFullExceptionMessage = true;
            }
            // These two options set the delay in milliseconds and the retry limit that
            // CheckConnectionMessagesAccess uses.
            if (connection != null && connection.GetOption("Graph.DelayMessageSendMS", out value) >= 0 && value != null)
            {
                _nDelaySendMS = uint.Parse(value.ToString());
            }
            if (connection != null && connection.GetOption("Graph.DelayMessageMaxRetry", out value) >= 0 && value != null)
            {
                _nDelayMaxRetry = uint.Parse(value.ToString());
            }

            _connection = connection;
            if (connection != null)
            {

                if (connection.GetOption("Graph.AuthType", out value) >= 0 && value != null)
                {
                    // For example, a value of 1 selects AuthService.
                    authType = (AuthType)Convert.ToInt32(value);
                }

                if (connection.GetOption("Graph.Scope", out value) >= 0 && value != null)
                {
                    scope = value.ToString();
                }
                // An empty or missing scope falls back to the Graph ".default" scope.
                if (string.IsNullOrEmpty(scope))
                    scope = "https://graph.microsoft.com/.default";
                if (connection.GetOption("Graph.RedirectUri", out value) >= 0 && value != null)
                {
                    redirectUri = value.ToString();
                }
                // An empty or missing redirect URI falls back to a localhost address.
                if (string.IsNullOrEmpty(redirectUri))
                    redirectUri = "http://localhost";
                if (connection.GetOption("Graph.ClientId", out value) >= 0 && value != null)
                {
                    clientId = value.ToString();
                }
                if (connection.GetOption("Graph.SecretClientKeyId", out value) >= 0 && value != null)
                {
                    secretClientKeyId = value.ToString();
                }
                if (connection.GetOption("Graph.SecretClientKeyValue", out value) >= 0 && value != null)
                {
                    secretClientKeyValue = value.ToString();
                }
                if (connection.GetOption("Graph.TenantId", out value) >= 0 && value != null)
                {
                    tenantId = value.ToString();
                }
                if (connection.GetOption("Graph.UserName", out value) >= 0 && value != null)
                {
                    userName = value.ToString();
                }
                if (connection.GetOption("Graph.UserObjectId", out value) >= 0 && value != null)
                {
                    userObjectId = value.ToString();
                }
                if (connection.GetOption("Graph.UserPassword", out value) >= 0 && value != null)
                {
                    userPassword = value.ToString();
                }
                if (connection.GetOption("Graph.BearerToken", out value) >= 0 && value != null)
                {
                    bearerToken = value.ToString();
                }
                if (connection.GetOption("Graph.AuthWithUseEmbeddedWebView", out value) >= 0 && value != null)
                {
                    bAuthWithUseEmbeddedWebView = (Convert.ToUInt32(value) != 0) ? true : false;
                }
                if (connection.GetOption("Export.Mail.Graph.hWndParent", out value) >= 0 && value != null)
                {
                    hWndParent = (IntPtr)Convert.ToInt32(value);
                }
            }
            CreateGraphSender();
            return this;
        }

        
        /// <summary>
        /// Probes the mailbox by listing its messages and returns true on success. With no retries
        /// (_nDelayMaxRetry == 0), a positive delay is slept once before the single attempt; with
        /// retries, the delay is slept after each failure instead. Example with delay 500 and limit
        /// 2: attempts 1 and 2 fail and each sleeps 500 ms, then attempt 3 fails and its exception
        /// is rethrown, so at most limit + 1 attempts run. Without a connection or client it
        /// returns false without trying.
        /// </summary>
        private bool CheckConnectionMessagesAccess()
        {
            bool fOk = false;
            if (_connection != null && _GSC != null)
            {
                int nRetryCount=0;
                if(_nDelaySendMS>0 && _nDelayMaxRetry==0)
                {
                    System.Threading.Thread.Sleep((int)_nDelaySendMS);
                }
                while(true)
                {
                    try
                    {
                        string sUserKey = GetUserKey();
                        _GSC.Users[sUserKey].Messages.GetAsync().Wait();
                        fOk = true;
                    }
                    catch(Exception ex)
                    {
                        // Here nRetryCount equals the number of earlier failures, because the
                        // counter only advances in the break test below.
                        if (nRetryCount >= _nDelayMaxRetry)
                            throw(ex);
                        else if(!fOk && _nDelaySendMS>0)
                            System.Threading.Thread.Sleep((int)_nDelaySendMS);
                    }
                    // Short-circuit || evaluates nRetryCount++ only when the attempt failed.
                    if (fOk || nRetryCount++ >= _nDelayMaxRetry)
                        break;
                }
            }
            return fOk;
        }

        /// <summary>
        /// Creating the Graph client constructs AuthHelp, so the token is acquired at this point.
        /// When the option "Graph.ImmediateCheckTokenGraphAccessOnConnect" is above 0, the token is
        /// also tested against the mailbox right away. Without a connection nothing happens and
        /// _GSC keeps its previous value.
        /// </summary>
        public MSALMailSender Connect()
        {
            if (_connection != null)
            {
                _GSC = new GraphServiceClient(Auth(), GraphExtensionHelper.GraphBaseUrl);
                object value = new object();
                if (_connection.GetOption("Graph.ImmediateCheckTokenGraphAccessOnConnect", out value) >= 0 && value != null && int.Parse(value.ToString()) > 0)
                {
                    try
                    {
                        SafePushStateInfoMain(EExceptionStateInfoMain.CheckConnectionMessagesAccess, null);
                        CheckConnectionMessagesAccess();
                        SafePopStateInfoMain();
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
            }
            return this;
        }


        /// <summary>
        /// Converts the mail into the graph_* fields, and the order matters. The sender is resolved
        /// first so that GetUserKey, now preferring the sender address, targets the right mailbox
        /// in the access check. The attachment list exists before CreateGraphBody, which adds the
        /// chosen body's own attachments. Top-level attachments are added last with an empty source
        /// Guid. A null mail only clears _mail.
        /// </summary>
        public MSALMailSender InitMail(IMXMail mail)
        {

            _mail = mail;
            if (mail != null)
            {
                CreateGraphSender();
                _bPreferUserKey = false;
                SafePushStateInfoMain(EExceptionStateInfoMain.CheckConnectionMessagesAccess, null);
                // Needs _GSC from Connect; without it the check is skipped and its false result is
                // ignored here.
                CheckConnectionMessagesAccess();
                SafePopStateInfoMain();
                if (graph_attachment_info == null)
                    graph_attachment_info = new List<AttachmentInfo>();
                if (graph_header_info == null)
                    graph_header_info = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                graph_header_info = QueryHeaderInfo<IMXMail>(_mail);

                graph_subject = CreateGraphSubject();
                graph_recipients = CreateGraphRecipients("recipients");
                graph_recipientsCC = CreateGraphRecipients("recipientsCC");
                graph_recipientsBCC = CreateGraphRecipients("recipientsBCC");
                graph_replyTo = CreateGraphRecipients("replyTo");

                graph_body = CreateGraphBody();

                List<IMXMailAttachment> attachments = EnumAttachments(mail);
                AddToGraphAttachmentInfo(attachments, Guid.Empty);
            }
            return this;
        }



        /// <summary>
        /// Whenever a mail is set, its sender wins. Otherwise an existing sender stays, and only an
        /// empty one falls back to userName. An empty userName then takes the parsed address. With
        /// no usable sender, the previous graph_sender is returned unchanged, which is null on the
        /// first call.
        /// </summary>
        private Recipient? CreateGraphSender()
        {
            if (_mail != null)
                _ = _mail.GetSender(out sender);
            else if (string.IsNullOrEmpty(sender))
                sender = userName;
            if (!string.IsNullOrEmpty(sender))
            {
                graph_sender = AddressString2Recipient(sender);
                sender_adress = graph_sender.EmailAddress.Address;
                sender_name = graph_sender.EmailAddress.Name;
                if (string.IsNullOrEmpty(userName))
                    userName = sender_adress;
            }
            return graph_sender;
        }

        /// <summary>
        /// Picks one body by matching substrings of the lower-cased body type: multipart first,
        /// then HTML, then plain text. Multipart and HTML bodies are sent as HTML content. Without
        /// any body, the draft gets empty text content.
        /// </summary>
        public ItemBody CreateGraphBody()
        {
            ItemBody body = new ItemBody { Content = "", ContentType = BodyType.Text };

            List<BodyInfo> bodies = GraphExtensionHelper.EnumMailBodies(_mail, this);
            var multipartBody = bodies.Find(x => x._bodyType.ToLower().Contains("multipart"));
            var htmlBody = bodies.Find(x => x._bodyType.ToLower().Contains("html"));
            var plainBody = bodies.Find(x => x._bodyType.ToLower().Contains("plain"));
            var testBody = (multipartBody != null) ? multipartBody : htmlBody ?? plainBody;

            if (testBody != null)
            {
                bool fIsMulti = testBody._bodyType.ToLower().Contains("multipart");
                bool fIsHtml = testBody._bodyType.ToLower().Contains("html");
                body.ContentType = (fIsMulti | fIsHtml) ? BodyType.Html : BodyType.Text;
                // UTF-8 is chosen for code page 65001 or for a charset name containing "utf-8";
                // otherwise the system default encoding applies. The StreamReader still switches
                // to the encoding of a byte order mark if the file starts with one.
                System.Text.Encoding enc = System.Text.Encoding.Default;
                if (testBody._codepage == 65001 || testBody._charsetName.ToLower().Contains("utf-8"))
                    enc = System.Text.Encoding.UTF8;

                StreamReader sr = new StreamReader(testBody._tempfilename, enc, true);
                body.Content = sr.ReadToEnd();
                // Attachments belonging to the chosen body part are tagged with that body's source
                // Guid.
                if (testBody._mailBodyMX != null)
                {
                    var attachments2 = EnumAttachments(testBody._mailBodyMX);
                    AddToGraphAttachmentInfo(attachments2, testBody._sourceGuid);
                }
            }
            return body;
        }

        /// <summary>
        /// Copies each attachment's content into a new temp file and records its name, original
        /// content id, size, content type and inline flag, then registers the temp file for
        /// Dispose. graph_attachment_info must already exist, which InitMail ensures.
        /// </summary>
        protected void AddToGraphAttachmentInfo(List<IMXMailAttachment> attachments, Guid sourceGuid)
        {
            foreach (IMXMailAttachment mailattachment in attachments)
            {
                AttachmentInfo atinfo = new AttachmentInfo();
                atinfo._sourceGuid = sourceGuid;
                mailattachment.GetName(out atinfo._name);
                mailattachment.GetContentID(out atinfo._contentIDOrg);
                // GetTempFileName creates an empty file with a unique name, so OpenWrite writes
                // into a fresh file.
                atinfo._tempfilename = System.IO.Path.GetTempFileName();
                var fs = System.IO.File.OpenWrite(atinfo._tempfilename);
                StreamWrapper sw = new StreamWrapper(fs);
                mailattachment.GetContents(sw);
                // The file is closed before its length is read, so the size includes all buffered
                // bytes.
                fs.Close();
                atinfo._fileSize = new System.IO.FileInfo(atinfo._tempfilename).Length;

                atinfo.AttachmentType = Microsoft.Graph.Models.AttachmentType.File;
                atinfo.Size = atinfo._fileSize;
                // Only the file name part of the attachment name is sent, so "docs/a.pdf" becomes
                // "a.pdf". A name that yields nothing keeps the full name.
                atinfo.Name = System.IO.Path.GetFileName(atinfo._name);
                if (string.IsNullOrEmpty(atinfo.Name))
                    atinfo.Name = atinfo._name;
                atinfo._headerEntries = QueryHeaderInfo<IMXMailAttachment>(mailattachment);
                if (atinfo._headerEntries.ContainsKey("Content-Type"))
                    atinfo.ContentType = atinfo._headerEntries["Content-Type"];
                if (atinfo._headerEntries.ContainsKey("Content-Disposition"))
                {
                    // Only the exact value "inline" marks the attachment inline; a value with
                    // parameters, such as "inline; filename=x", does not.
                    if (atinfo._headerEntries["Content-Disposition"] == "inline")
                        atinfo.IsInline = true;
                }
                AddToTempfiles(atinfo._tempfilename);
                graph_attachment_info.Add(atinfo);
            }
        }


        


        /// <summary>
        /// Reads all header entries of a mail, body or attachment. The source is asked for the
        /// entry "*QUERY_LIST_IDENTIFIER*", which holds header names separated by the character
        /// with code 1. Each name is then queried, and only lookups that return 0 with a non-empty
        /// value are kept. Keys compare case-insensitively, so a name listed twice, even in
        /// different case, makes Add throw. Any other source type yields an empty dictionary.
        /// </summary>
        public Dictionary<string, string> QueryHeaderInfo<T>(T source)
        {
            Dictionary<string, string> retinfo = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var _Obj = source as IMXMail;
            var _ObjE = source as IMXMailBody;
            var obj2 = source as IMXMailAttachment;
            if (_Obj != null || _ObjE != null || obj2 != null)
            {
                const string c_fieldlisttag = "*QUERY_LIST_IDENTIFIER*";
                string sQueryList = "";
                {
                    // The list is requested from the first interface the source implements,
                    // because sQueryList starts empty.
                    if (string.IsNullOrEmpty(sQueryList) && _Obj != null)
                    {
                        _Obj.GetHeaderEntry(c_fieldlisttag, out sQueryList);
                    }
                    else if (string.IsNullOrEmpty(sQueryList) && _ObjE != null)
                    {
                        _ObjE.GetHeaderEntry(c_fieldlisttag, out sQueryList);
                    }
                    else if (string.IsNullOrEmpty(sQueryList) && obj2 != null)
                    {
                        obj2.GetHeaderEntry(c_fieldlisttag, out sQueryList);
                    }
                }
                if (!string.IsNullOrEmpty(sQueryList))
                {
                    string sResult = "";
                    foreach (string skey in sQueryList.Split((char)(1)))
                    {
                        sResult = "";
                        if (!string.IsNullOrEmpty(skey))
                        {
                            // The interfaces are tried in turn until one returns 0, and sResult
                            // keeps the value from the last call made.
                            if (_Obj != null && _Obj.GetHeaderEntry(skey, out sResult) == 0
                               || _ObjE != null && _ObjE.GetHeaderEntry(skey, out sResult) == 0
                               || obj2 != null && obj2.GetHeaderEntry(skey, out sResult) == 0)
                            {
                                if (!string.IsNullOrEmpty(sResult))
                                {
                                    retinfo.Add(skey, sResult);
                                }
                            }
                        }
                    }
                }
            }
            return retinfo;
        }


        /// <summary>
        /// The mail's subject replaces the stored one only when the call succeeds with non-empty
        /// text; otherwise the previous subject, possibly null, is returned.
        /// </summary>
        public string CreateGraphSubject()
        {
            string sSubject = "";
            if (_mail != null)
            {
                if(_mail.GetSubject(out sSubject) >= 0 )
                {
                    if(!string.IsNullOrEmpty(sSubject))
                    {
                        subject = sSubject;
                    }
                }
            }
            sSubject = subject;
            return sSubject;
        }

        /// <summary>
        /// Refreshes the matching public string list from the mail and parses each address into a
        /// Recipient. An unknown list type, or a null list from the mail, throws SystemException;
        /// an empty list gives an empty result.
        /// </summary>
        public List<Recipient> CreateGraphRecipients(string sType)
        {
            List<Recipient> recipients = new List<Recipient>();
            List<string>? str_recipients = null;
            switch (sType)
            {
                case "recipients":
                    this.recipients = GraphExtensionHelper.EnumMailStringList("recipients", _mail);
                    str_recipients = this.recipients;
                    break;
                case "recipientsCC":
                    recipientsCC = GraphExtensionHelper.EnumMailStringList("recipientsCC", _mail);
                    str_recipients = recipientsCC;
                    break;
                case "recipientsBCC":
                    recipientsBCC = GraphExtensionHelper.EnumMailStringList("recipientsBCC", _mail);
                    str_recipients = recipientsBCC;
                    break;
                case "replyTo":
                    replyTo = GraphExtensionHelper.EnumMailStringList("replyTo", _mail);
                    str_recipients = replyTo;
                    break;
            }
            if (str_recipients != null)
            {
                foreach (string s in str_recipients)
                {
                    recipients.Add(AddressString2Recipient(s));
                }
            }
            else
                throw new SystemException("Query of invalid recipient list");
            return recipients;
        }




        /// <summary>
        /// Attachments are addressed by the draft's id, so an empty draft is created first. The
        /// method then fills in the Graph fields, uploads the attachments, patches the draft and
        /// sends it from the drafts folder. Every call blocks with Wait, so Graph errors surface as
        /// AggregateException and leave the current phase on StateInfoMain.
        /// </summary>
        public void SendGraphMessage(GraphServiceClient graphServiceClient)
        {
            var client = this;
            var Msg = new Message();
            SafePushStateInfoMain(EExceptionStateInfoMain.CreateDraftMail);
            var message = graphServiceClient
            .Users[GetUserKey()]
            .Messages
            .PostAsync(Msg);
            message.Wait();
            SafePopStateInfoMain();
            // The returned message carries the server-assigned Id that every later call uses.
            Msg = message.Result;
            Msg.Sender = graph_sender;
            Msg.ToRecipients = graph_recipients;
            Msg.CcRecipients = graph_recipientsCC;
            Msg.BccRecipients = graph_recipientsBCC;
            Msg.Subject = graph_subject;
            Msg.ReplyTo = graph_replyTo;
            Msg.Body = graph_body;
            // The header-driven properties need graph_header_info, which InitMail fills.
            if (_mail != null)
            {
                string sResult = "";
                if (graph_header_info.ContainsKey("Importance"))
                {
                    var x001 = _mail.GetHeaderEntry("Importance", out sResult);
                    if (x001 >= 0)
                    {
                        if (!string.IsNullOrEmpty(sResult))
                        {
                            // Values are matched case-sensitively, so only lower-case "low",
                            // "normal" or "high" are passed through and any other value is
                            // ignored.
                            List<string> l = new List<string>() { "low", "normal", "high" };
                            if (l.Contains(sResult))
                                Msg.AdditionalData["importance"] = sResult;
                        }
                    }
                }
                if (graph_header_info.ContainsKey("Sensitivity"))
                {
                    var x001 = _mail.GetHeaderEntry("Sensitivity", out sResult);
                    if (x001 >= 0)
                    {
                        if (!string.IsNullOrEmpty(sResult))
                        {
                            // Maps the header value to the integer stored in the extended property
                            // below, so "private" becomes "2". Unknown or differently cased values
                            // add nothing.
                            Dictionary<string, int> sensitivity = new Dictionary<string, int>() { { "personal", 1 }, { "private", 2 }, { "confidential", 3 } };
                            if (sensitivity.ContainsKey(sResult))
                            {
                                var notPrivate = new Microsoft.Graph.Models.SingleValueLegacyExtendedProperty
                                {
                                    Id = "Integer 0x0036",
                                    Value = sensitivity[sResult].ToString()
                                };
                                if(Msg.SingleValueExtendedProperties==null)
                                    Msg.SingleValueExtendedProperties=new List<SingleValueLegacyExtendedProperty>();
                                    
                                Msg.SingleValueExtendedProperties.Add(notPrivate);
                            }
                        }
                    }
                }
                if (graph_header_info.ContainsKey("Return-Receipt-To"))
                {
                    var x001 = _mail.GetHeaderEntry("Return-Receipt-To", out sResult);
                    if (x001 >= 0)
                    {
                        bool fVal = !string.IsNullOrEmpty(sResult);
                    }
                }
            }

            SafePushStateInfoMain(EExceptionStateInfoMain.UploadAttachments);
            ProcessAttachmentInfo(graphServiceClient, Msg);
            SafePopStateInfoMain();
            // The patch writes the locally filled fields onto the draft created above.
            SafePushStateInfoMain(EExceptionStateInfoMain.UpdateDraftMail);
            UpdateMessage(graphServiceClient, Msg);
            SafePopStateInfoMain();

            // Sending goes through the drafts folder path with the same message id.
            SafePushStateInfoMain(EExceptionStateInfoMain.SendDraftMail);
            graphServiceClient
              .Users[client.GetUserKey()]
              .MailFolders["drafts"]
              .Messages[Msg.Id]
              .Send
              .PostAsync().Wait();
            SafePopStateInfoMain();
        }

        /// <summary>
        /// Sends the whole local Message object, including the fields copied from graph_* in
        /// SendGraphMessage, as a PATCH onto the draft with msg.Id.
        /// </summary>
        protected void UpdateMessage(GraphServiceClient graphServiceClient, Message msg)
        {
            graphServiceClient
               .Users[GetUserKey()]
               .Messages[msg.Id]
               .PatchAsync(msg).Wait();
        }




        /// <summary>
        /// Splits the attachments between direct posts and upload sessions, and files of 3 MB or
        /// more always use upload sessions. When any large file exists, or the small files together
        /// exceed 3 MB, the small files are taken smallest first. Each is kept for direct posting
        /// only while the running total of kept files stays below 3 MB and the remainder after
        /// keeping it still exceeds 3 MB; the rest move to upload sessions. Example with one 4 MB
        /// file plus 1, 1.5 and 2 MB files: 1 and 1.5 are kept (total 2.5, remainder 6), while 2
        /// would reach 4.5 and goes to an upload session.
        /// </summary>
        protected void ProcessAttachmentInfo(GraphServiceClient graphServiceClient, Message msg)
        {
            long nAllAttachmentsSize = 0;
            long nSmallAttachmentsSize = 0;
            List<AttachmentInfo> smallAttachments = new List<AttachmentInfo>();
            List<AttachmentInfo> largeAttachments = new List<AttachmentInfo>();
            foreach (var atinfo in graph_attachment_info)
            {
                if (atinfo._fileSize >= UploadTaskSizeThreshold)
                {
                    largeAttachments.Add(atinfo);
                }
                else
                {
                    smallAttachments.Add(atinfo);
                    nSmallAttachmentsSize+= atinfo._fileSize;
                }
                nAllAttachmentsSize += atinfo._fileSize;
            }
            // Orders by ascending file size.
            var fileSizeComparer = Comparer<AttachmentInfo>.Create((x, y) => x._fileSize > y._fileSize ? 1 :
                   x._fileSize < y._fileSize ? -1 : 0);


            smallAttachments.Sort(fileSizeComparer);
            if (largeAttachments.Count > 0 || nSmallAttachmentsSize > UploadTaskSizeThreshold)
            {
                // Testweise einge kleine Attachments in die großen schieben
                List<AttachmentInfo> moreSmallAttachments = new List<AttachmentInfo>();
                long nCurrentAllMailSize = nAllAttachmentsSize;
                long nMovedToLargeSize = 0;
                foreach (var atinfo in smallAttachments)
                {
                    long n = atinfo._fileSize;
                    if (nMovedToLargeSize + n < UploadTaskSizeThreshold && nCurrentAllMailSize - n > UploadTaskSizeThreshold)
                    {
                        moreSmallAttachments.Add(atinfo);   // Stell es hinten an
                        nMovedToLargeSize += n;
                        nCurrentAllMailSize -= n;
                    }
                    else
                        largeAttachments.Add(atinfo);
                }
                smallAttachments = moreSmallAttachments;
            }

            largeAttachments.Sort(fileSizeComparer);
            // Each large file gets its own upload session on the draft, with the AttachmentInfo
            // itself as the attachment item and its original content id. The file is streamed in
            // chunks and its stream is closed at the end of each iteration.
            foreach (var atinfo in largeAttachments)
            {
                atinfo.ContentId = atinfo._contentIDOrg;
                using Stream stream = System.IO.File.OpenRead(atinfo._tempfilename);
                var msgattachment = graphServiceClient.Users[GetUserKey()].Messages[msg.Id]
                    .Attachments
                    .CreateUploadSession
                    .PostAsync(new CreateUploadSessionPostRequestBody { AttachmentItem = atinfo });
                msgattachment.Wait();
                var msgattachmentresult = msgattachment.Result;


                // Create the upload task
                // possible with chunk and NextExpectedRange
                var fileUploadTask = new LargeFileUploadTask<FileAttachment>(msgattachmentresult, stream, UploadTaskChunkSize);
                long totalLength = stream.Length;
                IProgress<long> progress = new Progress<long>(prog =>
                {
                });
                try
                {
                    // upload
                    var uploadTask = fileUploadTask.UploadAsync(progress, 3);
                    uploadTask.Wait();
                    var uploadResult = uploadTask.Result;
                }
                catch (ServiceException)
                {
                    throw;
                }
            }
            // Small files are posted one at a time, each read wholly into memory. Their sizes stay
            // below 3 MB, so the int casts hold.
            if (smallAttachments.Count > 0)
            {
                msg.Attachments = new List<Attachment>();
                foreach (var atinfo in smallAttachments)
                {

                    FileAttachment attachment = new FileAttachment
                    {
                        Name = atinfo.Name,
                        ContentType = atinfo.ContentType,
                        ContentId = atinfo._contentIDOrg
                    };
                    // AddToGraphAttachmentInfo always sets Size from _fileSize.
                    if (atinfo.Size != null)
                    {
                        using Stream stream = System.IO.File.OpenRead(atinfo._tempfilename);
                        attachment.ContentBytes = new byte[(int)atinfo.Size];
                        stream.Read(attachment.ContentBytes, 0, (int)atinfo.Size);
                        var x = graphServiceClient
                            .Users[GetUserKey()]
                            .MailFolders["drafts"]
                            .Messages[msg.Id]
                            .Attachments
                            .PostAsync(attachment);
                        x.Wait();
                        _ = x.Id;
                    }
                }
            }
        }


        /// <summary>
        /// Picks the mailbox key used in the users path. Before InitMail, a non-empty userObjectId
        /// wins. Afterwards the sender address comes first, then userObjectId, then the signed-in
        /// account name, and with none of them the key is empty.
        /// </summary>
        public string GetUserKey()
        {
            if( _bPreferUserKey && !string.IsNullOrEmpty(userObjectId)) 
                return userObjectId;
            if (!string.IsNullOrEmpty(sender_adress))
                return sender_adress;
            if (!string.IsNullOrEmpty(userObjectId))
                return userObjectId;
            if (!string.IsNullOrEmpty(authTokenUserName))
                return authTokenUserName;
            return "";
        }

    }

}
