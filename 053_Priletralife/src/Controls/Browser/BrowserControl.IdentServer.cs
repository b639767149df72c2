/*
 * Runs the identity provider's sign-in and sign-out pages in an embedded browser as the OIDC
 * client's browser. InvokeAsync moves the call onto the UI thread. BrowserInvokeAsync then
 * prepares cookies, installs a navigation handler that watches for the redirect URI, and loads the
 * start URL. It waits on a semaphore that is released either by that redirect or by the view
 * unloading, and afterwards saves or clears the identity cookie. The static IdentCookie and
 * IsFirstInitialization are shared across instances, so a cookie captured in one session can be
 * put back into a later one. The navigation overrides keep a routing cookie and WebProxyHandler's
 * static route name and value in step, and NavigationPopupHandler sends popup URLs to app commands
 * by their scheme.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DotNetBrowser.Cookies;
using System;
using System.Windows;
using System.Windows.Data;
using DotNetBrowser.Browser.Handlers;
using DotNetBrowser.Dom;
using DotNetBrowser.Handlers;
using DotNetBrowser.Navigation.Events;
using DotNetBrowser.Navigation.Handlers;
using DotNetBrowser.Profile;
using IdentityModel.OidcClient.Browser;
using Raldero.Components.Browser;
using Raldero.connect.core;
using Raldero.Infrastructure.Extensions;
using Priletra.life.App.ViewModels.Identity;
using Priletra.life.Identity;
using Priletra.life.Resources;

namespace Priletra.life.Controls.Browser
{
    public class IdentityBrowserControl : BrowserControl , IBrowser
    {
        public const string PriletraIdCookieName = @"Priletra.Id";
        private const string RouteIdCookieName = "ROUTEID.";

        private BrowserOptions _options;

        /// <summary>
        /// Static copy of the newest identity cookie. It is set after a successful sign-in, cleared
        /// by ClearIdentCookies, and written back into the browser store when a later invocation
        /// finds no identity cookie there.
        /// </summary>
        public static Cookie IdentCookie;
        public readonly string PriletraIdCookieDomain = ServiceUrlManager.IdentityServerUrl;

        /// <summary>
        /// Process-wide flag: only the first invocation wipes identity and route cookies left in
        /// the profile, and it is then cleared.
        /// </summary>
        private static bool IsFirstInitialization = true;

        public async Task<BrowserResult> InvokeAsync(BrowserOptions options,
            CancellationToken cancellationToken = default)
        {
            Task<BrowserResult> task;
            // On a background thread the async lambda is started through the dispatcher, and the
            // task it returns is awaited below.
            if (Dispatcher.CheckAccess()) task = BrowserInvokeAsync(options);
            else task = Dispatcher.Invoke(async () => await BrowserInvokeAsync(options));
            return await task;
        }


        private async Task<BrowserResult> BrowserInvokeAsync(BrowserOptions options)
        {
            // Kept in a field because the navigation handler and BrowserIsNavigatingToRedirectUri
            // read it after this method has moved on.
            _options = options;
            UseCustomStylesheet = false;
            await LoadBrowserControl();

            var Profile = Engine.Profiles.Default;
            var Cookies = (await Profile.CookieStore.GetAllCookies()).ToArray();
            // The local IdentCookie hides the static field; the static one is reached below only
            // through the class name. MaxBy picks the newest cookie by CreationTime and gives null
            // when there is none.
            var IdentCookie = Cookies.Where(c => c.Name == PriletraIdCookieName).MaxBy(x => x.CreationTime);
            var RouteCookies = Cookies.Where(c=>c.Name.StartsWith(RouteIdCookieName)).ToArray();

            // Logout is recognised only by "endsession" appearing in the start URL.
            var isLogout = _options.StartUrl.Contains("endsession");

            if (IsFirstInitialization)
            {
                // On a logout request the existing identity and route cookies are left in place
                // while the logout URL is loaded.
                if (IdentCookie != null && !isLogout) await ClearIdentCookies();
                if (RouteCookies.Any() && !isLogout)
                    foreach (Cookie cookie in RouteCookies)
                    {
                        await Profile.CookieStore.Delete(cookie);
                    }


                // Flush writes the deletions to the profile's store.
                Profile.CookieStore.Flush();
                IsFirstInitialization = false;
            }
            else if (IdentCookie == null && IdentityBrowserControl.IdentCookie != null)
            {
                var cookieSet = await Profile.CookieStore.SetCookie(IdentityBrowserControl.IdentCookie);
                if (!cookieSet) throw new InvalidOperationException($"Das {PriletraIdCookieName}-Cookie konnte nicht im internen Browser gesetzt werden.");
            }


            // The semaphore starts at 0 with a maximum of 1, so WaitAsync blocks until the
            // redirect handler or the view's Unloaded event releases it. The result defaults to
            // UserCancel, which is what is returned when the view is unloaded first.
            var signal = new SemaphoreSlim(0, 1);
            var result = new BrowserResult { ResultType = BrowserResultType.UserCancel };
            RoutedEventHandler releaseSignal = (s, e) => { signal.Release(); };

            Browser.Navigation.StartNavigationHandler = new Handler<StartNavigationParameters, StartNavigationResponse>(parameters =>
            {
                // Only a URL starting with RedirectUri is intercepted. When RedirectUri is empty,
                // every navigation counts as the redirect, including the load of StartUrl, because
                // the handler is installed before LoadUrl.
                if (!(string.IsNullOrEmpty(_options.RedirectUri) || parameters.Url.StartsWith(_options.RedirectUri)))
                {
                    return StartNavigationResponse.Continue();
                }

                // The response is read from the input fields of the page that is current when the
                // redirect starts. The navigation itself is then cancelled, so the redirect URI is
                // never loaded.
                result = new BrowserResult
                {
                    ResultType = BrowserResultType.Success,
                    Response = GetResponseDataFromFormPostPage(Browser.MainFrame.Document)
                };

                signal.Release();
                return StartNavigationResponse.Cancel();
            });

            if (_options.DisplayMode == DisplayMode.Visible)
            {
                // Closing the view releases the signal, which ends the wait with the default
                // UserCancel result.
                IdentityBrowserView.Instance.Unloaded += releaseSignal;
                SetBinding(ZoomLevelProperty,
                    new Binding("BrowserZoomLevel") { Source = MainModule.DynamicProperties });
                IdentityBrowserView.BrowserView = BrowserView;

            }

            // The HTTP cache is cleared before the start URL is loaded, so its pages are not
            // served from earlier runs.
            await Profile.HttpCache.Clear();

             await Browser.Navigation.LoadUrl(_options.StartUrl);

            
            if (_options.DisplayMode == DisplayMode.Visible)
            {
                IdentityBrowserView.ShowBrowserView();
            }

      
            try
            {
                // Cancellation comes from IdentityManager's shared token source. On cancel, the
                // handler is removed and the view hidden, then the exception is rethrown to the
                // caller.
                await signal.WaitAsync(IdentityManager.Instance.CancellationTokenSource.Token);
            }
            catch (OperationCanceledException)
            {
                if (_options.DisplayMode == DisplayMode.Visible)
                {
                    IdentityBrowserView.Instance.Unloaded -= releaseSignal;
                    IdentityBrowserView.Instance.Hide("Anmeldedaten werden abgerufen...");
                }
                throw;
            }

            // After logout, identity cookies are removed from the store and from the static copy;
            // otherwise the newest identity cookie is captured for later restoration.
            if (isLogout)
            {
                await ClearIdentCookies();
                
            }
            else
            {
                Cookies = (await Profile.CookieStore.GetAllCookies()).ToArray();
                IdentityBrowserControl.IdentCookie = Cookies.Where(c => c.Name == PriletraIdCookieName).OrderByDescending(x => x.CreationTime)
                    .FirstOrDefault();
            }


            Profile.CookieStore.Flush();


            // Each visible invocation adds a new handler to the shared view instance, so it has to
            // be removed here or a later unload would release this semaphore again.
            if (_options.DisplayMode == DisplayMode.Visible)
            {
                IdentityBrowserView.Instance.Unloaded -= releaseSignal;
                IdentityBrowserView.Instance.Hide("Anmeldedaten werden abgerufen...");
            }

            return result;
        }

        /// <summary>
        /// Deletes every cookie with the identity cookie's name, whatever its domain, and clears
        /// the static copy. It does not flush; its callers do that.
        /// </summary>
        private async Task ClearIdentCookies()
        {
            IProfile Profile = Engine.Profiles.Default;
            var Cookies = await Profile.CookieStore.GetAllCookies();
            var IdentCookies = Cookies.Where(c => c.Name == PriletraIdCookieName).ToArray();
            foreach (Cookie cookie in IdentCookies)
            {
                await Profile.CookieStore.Delete(cookie);
            }

            IdentCookie = null;
        }



        /// <summary>
        /// For URLs under the identity server, when WebProxyHandler holds a route value and the
        /// target is not the end URL, a routing cookie is created, but only if none starting with
        /// the route prefix exists yet. Exceptions from SetCookie are swallowed, and the base
        /// handler always runs afterwards.
        /// </summary>
        public override async void OnNavigationStarted(object sender, NavigationStartedEventArgs e)
        {
            var Profile = Engine.Profiles.Default;
            if (e.Url.StartsWith(PriletraIdCookieDomain))
            {
                if (!string.IsNullOrEmpty(WebProxyHandler.RouteIdCookieContent))
                {
                    // BrowserIsNavigatingToRedirectUri reads _options, so it relies on
                    // BrowserInvokeAsync having stored them.
                    if (!BrowserIsNavigatingToRedirectUri(new Uri(e.Url)))
                    {
                        var Cookies = (await Profile.CookieStore.GetAllCookies()).ToArray();
                        var RouteCookies = Cookies.Where(c => c.Name.StartsWith(RouteIdCookieName)).ToArray();

                        if (!RouteCookies.Any())
                        {

                            // The cookie is bound to the hard-coded domain with path "/". Its name
                            // and value come from WebProxyHandler, not from RouteIdCookieName.
                            var Builder = new Cookie.Builder(".auth-provider.example");
                            Builder.Name = WebProxyHandler.RouteIdCookieName;


                            Builder.Value = WebProxyHandler.RouteIdCookieContent;
                            Builder.Path = "/";
                            var Cook = Builder.Build();

                            try
                            {
                                var res = await e.Browser.Profile.CookieStore.SetCookie(Cook);
                                if (res)
                                {
                                    // Flushed and logged only when the store reports that the
                                    // cookie was set.
                                    e.Browser.Profile.CookieStore.Flush();
                                    Log.Debug("Routing cookie created: " + WebProxyHandler.RouteIdCookieContent);
                                }
                            }
                            catch (Exception )
                            {

                              
                            }

                            

                        }
                       
                    }

                   
                }
            }
        
            base.OnNavigationStarted(sender, e);
        }




        /// <summary>
        /// The reverse direction of OnNavigationStarted: if the first route cookie on the account
        /// domain differs in name or value from WebProxyHandler's static pair, that pair is
        /// overwritten with the cookie's values and the change is logged.
        /// </summary>
        public override async void OnNavigationFinished(object sender, NavigationFinishedEventArgs e)
        {
            var cookies = await Browser.Profile.CookieStore.GetAllCookies();

         

            var c = cookies?.FirstOrDefault(x =>
                x.DomainName.Contains("account.auth-provider.example") && x.Name.StartsWith(RouteIdCookieName));
            if (c != null)
            {

                if (WebProxyHandler.RouteIdCookieName != c.Name ||
                    WebProxyHandler.RouteIdCookieContent != c.Value)
                {
                    Log.Debug("Re-routing detected (B)! " + WebProxyHandler.RouteIdCookieContent + "-->" + c.Value);
                    WebProxyHandler.RouteIdCookieName = c.Name;
                    WebProxyHandler.RouteIdCookieContent = c.Value;

                }
            }

            base.OnNavigationFinished(sender, e);
        }

        /// <summary>
        /// Case-insensitive comparison using the current culture against "about:blank".
        /// </summary>
        private bool IsBlankPage(string url)
        {
            return string.Equals(url, "about:blank", StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// True only when EndUrl is non-empty and the absolute URI starts with it. EndUrl is used
        /// here, unlike the navigation handler, which uses RedirectUri.
        /// </summary>
        public bool BrowserIsNavigatingToRedirectUri(Uri uri)
        {

          

            Log.Debug("BrowserOption-EndUrl is: " + _options.EndUrl);
            Log.Debug($"Browser-NavigationUrl is: {uri}");
            var isRedirecting = !string.IsNullOrEmpty(_options.EndUrl) &&
                                uri.AbsoluteUri.StartsWith(_options.EndUrl);
            Log.Debug($"Browser is redirecting: {isRedirecting}");
            return isRedirecting;
        }

        /// <summary>
        /// Builds a query string from every input element in document order, without encoding. For
        /// example, inputs code=abc and state=xyz give "?code=abc&amp;state=xyz"; with no inputs
        /// the result is "?".
        /// </summary>
        private string GetResponseDataFromFormPostPage(IDocument Document)
        {
            var inputElements = Document.GetElementsByTagName("input").OfType<IInputElement>();

            var responseData = "?";
            foreach (var ele in inputElements)
            {
                responseData += ele.Attributes["name"] + "=";
                responseData += ele.Attributes["value"] + "&";
            }

            responseData = responseData.TrimEnd('&');
            return responseData;
        }
    }


    /// <summary>
    /// Decides by URL what a popup request does, and hands the work to app commands instead of
    /// opening a window.
    /// </summary>
    public class NavigationPopupHandler : IHandler<OpenPopupParameters>
    {
        public NavigationPopupHandler(System.Windows.Threading.Dispatcher Dispatcher)
        {
            this.Dispatcher = Dispatcher;
        }

        private System.Windows.Threading.Dispatcher Dispatcher { get; set; }

        public void Handle(OpenPopupParameters parameters)
        {
            HandlePopup(parameters);
        }

        private void HandlePopup(OpenPopupParameters popupParams)
        {
            // The URL is trimmed, and both prefixes are compared ignoring case.
            var TargetUrl = popupParams.PopupBrowser.Url.Trim();
            
            var IsQlLinkUrl = TargetUrl.StartsWith("priletra://", System.StringComparison.OrdinalIgnoreCase);
            var IsMailLink = TargetUrl.StartsWith("mailto:", System.StringComparison.OrdinalIgnoreCase);
            // Runs at ContextIdle priority through BeginInvoke, so Handle returns before the
            // command executes.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, (Action)(() =>
            {
                if (IsQlLinkUrl)
                {
                    MainCommands.NavigateLinkCommand.Execute(TargetUrl);
                    return;
                } else if (IsMailLink)
                {
                    // Removes exactly the "mailto:" prefix, leaving the address itself intact.
                    MainCommands.SendEMailCommand.Execute(TargetUrl.Substring("mailto:".Length));
                    return ;
                }
                else
                {
                    MainModule.NavigateExternLinkCommand.Execute(TargetUrl);
                    return ;
                }

            }));

        }
    }
}
