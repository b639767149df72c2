/*
 * Runs the browser part of an OpenID Connect sign-in or sign-out in a WebView2, either in a
 * visible view or in a headless controller, on the UI thread. InvokeAsync moves onto the
 * dispatcher, and BrowserInvokeAsync then prepares cookies, navigates to the start URL and waits
 * on a semaphore. Navigation handlers release that semaphore on the callback URL or on a logout
 * redirect. The identity cookie is kept in static fields between sign-ins, and the route cookie is
 * synchronised both ways with WebProxyHandler.
 */
using IdentityModel.OidcClient.Browser;
using Microsoft.Web.WebView2.Core;
using Raldero.Components.Browser;
using Raldero.connect.core;
using Raldero.connect.QlIdClient.Desktop.Views;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace Raldero.connect.QlIdClient.Desktop.Browser;

public class IdentityBrowserInvoker : IBrowser
{
	private const string PriletraIdCookieName = "Priletra.Id";
	private const string RouteIdCookieName = "ROUTEID.";

	/// <summary>
	/// Serves as the URL for cookie lookups, as the domain of created cookies and as the prefix
	/// that marks navigation to the identity server.
	/// </summary>
	public readonly string PriletraIdCookieDomain = ServiceUrlManager.IdentityServerUrl;

	private CancellationTokenSource CancellationTokenSource;
	private Func<BrowserControl> CreateBrowserControlDelegate; // on nested sign-in, the dependency injection call does not find the browser control, that was recognized by dependency injection
	private IdentityBrowserView BrowserView;
	/// <summary>
	/// Static, so only the first invocation in the process clears leftover cookies; every later one
	/// restores IdentCookie instead.
	/// </summary>
	public static bool IsFirstInitialization = true;
	/// <summary>
	/// Static and overwritten by every constructor, so the most recently created invoker decides
	/// for all instances.
	/// </summary>
	public static bool UseIdentCookie = true;


	/// <summary>
	/// Newest identity cookie captured after a successful sign-in, kept across instances so a fresh
	/// WebView2 can get it back.
	/// </summary>
	public static CoreWebView2Cookie? IdentCookie = null;

	private static string ContactingHtml;

	static IdentityBrowserInvoker()
	{
		LoadContactingHtml();
	}

	public IdentityBrowserInvoker(CancellationTokenSource cancellationTokenSource, IdentityBrowserView browserView = null, bool useIdentCookie = true)
	{
		CancellationTokenSource = cancellationTokenSource;
		BrowserView = browserView;
		UseIdentCookie = useIdentCookie;
	}

	public IdentityBrowserInvoker(CancellationTokenSource cancellationTokenSource, Func<BrowserControl> createBrowserControl) : this(cancellationTokenSource, browserView: null)
	{

		this.CreateBrowserControlDelegate = createBrowserControl;
	}

	private async Task<BrowserResult> BrowserInvokeAsync(BrowserOptions options)
	{
		// Sign-out is recognised only by this text in the start URL, and it changes both the
		// cookie handling and the completion rule.
		bool IsLogout = options.StartUrl.Contains("endsession");
		// Starts at zero and allows at most one release, so the wait below blocks until some
		// handler signals.
		SemaphoreSlim signal = new SemaphoreSlim(0, 1);

		CoreWebView2Controller? controller = null;
		CoreWebView2 coreWebView;
		if (options.DisplayMode == DisplayMode.Visible)
		{
			BrowserView = BrowserView ?? IdentityBrowserView.Instance;
			// Lets the view end the wait; the result then stays at its UserCancel default.
			BrowserView.ReleaseInvocationAction = () => ReleaseSignal(signal);
			BrowserControl browser = CreateBrowserControl();
			BrowserView.ShowBrowserView(browser);

			// The core must exist before the placeholder page can be shown and before cookies can
			// be touched.
			await browser.EnsureCoreWebView2Async(BrowserProvider.GetEnvironment());
			coreWebView = browser.CoreWebView2;
			coreWebView.NavigateToString(ContactingHtml);
		}
		else
		{
			controller = await BrowserProvider.CreateHeadlessBrowserAsync();
			coreWebView = controller.CoreWebView2;
		}

		if (UseIdentCookie) await PrepareCookiesAsync(coreWebView, IsLogout);
		BrowserResult result = new BrowserResult { ResultType = BrowserResultType.UserCancel }; // default result, user must not have canceled the process before the EndUrl was requested, so cancellation is the default

		coreWebView.NavigationStarting += async (s, e) =>
		{
			EnsureReroutingCookie(s, e, options);

			// A navigation to the callback URL is cancelled so it never loads; the data is read
			// from the page already displayed instead.
			if (BrowserIsNavigatingToRedirectUri(new Uri(e.Uri), options))
			{
				e.Cancel = true;
				result = new BrowserResult
				{
					ResultType = BrowserResultType.Success,
					Response = await GetResponseDataFromFormPostPageAsync(coreWebView)
				};
				signal.Release();
			}
			else if (IsLogout && e.IsRedirected)
			{
				signal.Release();
				e.Cancel = true;
			}
		};
		coreWebView.NavigationCompleted += OnNavigationFinished;

		coreWebView.Navigate(options.StartUrl);
		// If the token is cancelled, WaitAsync throws, and the cookie capture and the hide or
		// close steps below are skipped.
		await signal.WaitAsync(CancellationTokenSource.Token); // wait for the signal to be released, which happens in the NavigationStarting event with one of the callbacks URLs

		if(UseIdentCookie) await EnsureIdentCookieAsync(coreWebView, IsLogout);

		if (options.DisplayMode == DisplayMode.Visible)
		{
			BrowserView.Hide("Anmeldedaten werden abgerufen...");
		}
		else
		{
			controller?.Close(); // prevent memory leaks
		}
		return result;
	}

	/// <summary>
	/// Release on a semaphore with a maximum of one throws if the count is already one, so the
	/// view's release only happens while the wait is still pending.
	/// </summary>
	private void ReleaseSignal(SemaphoreSlim signal)
	{
		if (signal.CurrentCount == 0) signal.Release();
	}

	/// <summary>
	/// Virtual, so a subclass can supply its own control; otherwise the injected factory is used,
	/// then a new logged control.
	/// </summary>
	protected virtual BrowserControl CreateBrowserControl() => this.CreateBrowserControlDelegate?.Invoke() ?? new Raldero.Components.Browser.BrowserControl(NLog.LogManager.GetLogger("IdentityBrowser"));

	private async Task EnsureIdentCookieAsync(CoreWebView2 coreWebView, bool IsLogout)
	{
		if (IsLogout) { ClearIdentCookies(coreWebView); return; }

		var cookies = await coreWebView.CookieManager.GetCookiesAsync(PriletraIdCookieDomain);

		// If several identity cookies exist, the one that expires last is kept.
		IdentCookie = cookies.Where(c => c.Name == PriletraIdCookieName).OrderByDescending(x => x.Expires).FirstOrDefault();
	}

	private async Task PrepareCookiesAsync(CoreWebView2 coreWebView, bool IsLogout)
	{
		var cookies = await coreWebView.CookieManager.GetCookiesAsync(PriletraIdCookieDomain);

		var IdentityCookie = cookies.Where(c => c.Name == PriletraIdCookieName).OrderByDescending(x => x.Expires).FirstOrDefault();
		var RouteCookies = cookies.Where(c => c.Name.StartsWith(RouteIdCookieName)).ToArray();

		// First run: stale identity cookies and duplicate route cookies are removed, except on
		// sign-out, and nothing is restored.
		if (IsFirstInitialization)
		{
			/*
				On window activation we are recreating the core web view container, which breaks the login flow over browser (CTRLCOMP-46)
			*/
			// clear priletra.id cookies raised from different domains
			if (IdentityCookie != null && !IsLogout)  // on signout the identity cookie should be removed
			{
				ClearIdentCookies(coreWebView);
			}
			if (RouteCookies.Any() && !IsLogout)
			{
				// remove duplicate route cookies that exist on app start!
				foreach (var cookie in RouteCookies)
				{
					coreWebView.CookieManager.DeleteCookie(cookie);
				}
			}

			IsFirstInitialization = false;
			return;
		}

		// Later runs: if the new WebView2 has no identity cookie but an earlier sign-in captured
		// one, it is put back so the server recognises the session.
		if (IdentityCookie == null && IdentCookie != null) coreWebView.CookieManager.AddOrUpdateCookie(IdentCookie);
	}

	private void ClearIdentCookies(CoreWebView2 coreWebView)
	{
		coreWebView.CookieManager.DeleteCookies(PriletraIdCookieName, PriletraIdCookieDomain);
		IdentCookie = null;
	}

	/// <summary>
	/// Async void, so the navigation is not held back while cookies are read; a route cookie is
	/// added only when the proxy knows a route value and none exists yet.
	/// </summary>
	private async void EnsureReroutingCookie(object sender, CoreWebView2NavigationStartingEventArgs e, BrowserOptions options)
	{
		if (e.Uri.StartsWith(PriletraIdCookieDomain) && !string.IsNullOrEmpty(WebProxyHandler.RouteIdCookieContent) && !BrowserIsNavigatingToRedirectUri(new Uri(e.Uri), options))
		{
			CoreWebView2 coreWebView = (CoreWebView2)sender;

			var cookies = await coreWebView.CookieManager.GetCookiesAsync(PriletraIdCookieDomain);

			var RouteCookies = cookies.Where(c => c.Name.StartsWith(RouteIdCookieName)).ToArray();

			if (!RouteCookies.Any())
			{
				var rerouteCookie = coreWebView.CookieManager.CreateCookie(WebProxyHandler.RouteIdCookieName, WebProxyHandler.RouteIdCookieContent, PriletraIdCookieDomain, "/");  // CoreWebView2Cookie

				coreWebView.CookieManager.AddOrUpdateCookie(rerouteCookie);
			}
		}
	}

	private async void OnNavigationFinished(object sender, CoreWebView2NavigationCompletedEventArgs e)
	{
		var coreWebView = (CoreWebView2)sender;

		var cookies = await coreWebView.CookieManager.GetCookiesAsync(PriletraIdCookieDomain);

		// Copies the route cookie the server set back into WebProxyHandler, so later requests and
		// new browsers use the same route.
		var RouteCookie = cookies?.FirstOrDefault(x => x.Name.StartsWith(RouteIdCookieName));

		if (RouteCookie != null && (WebProxyHandler.RouteIdCookieName != RouteCookie.Name || WebProxyHandler.RouteIdCookieContent != RouteCookie.Value))
		{
			WebProxyHandler.RouteIdCookieName = RouteCookie.Name;
			WebProxyHandler.RouteIdCookieContent = RouteCookie.Value;
		}
	}

	public bool BrowserIsNavigatingToRedirectUri(Uri uri, BrowserOptions options)
	{
		// Prefix match: EndUrl followed by a query string such as "?code=abc" matches, and an
		// empty EndUrl never matches.
		return !string.IsNullOrEmpty(options.EndUrl)
		&& uri.AbsoluteUri.StartsWith(options.EndUrl);
	}

	private async Task<string> GetResponseDataFromFormPostPageAsync(CoreWebView2 coreWebView)
	{
		// Collects every named input of the form-post page into a query string, e.g. inputs
		// code=abc and state=xyz give "?code=abc&state=xyz".
		string script = @"
        (function() {
            var inputs = document.querySelectorAll('input[name]');
            var params = new URLSearchParams();

            inputs.forEach(input => {
                params.append(input.name, input.value);
            });

            return '?' + params.toString();
        })();";

		// Ausführen des Skripts und Rückgabe des Wertes als result.
		var result = await coreWebView.ExecuteScriptAsync(script);
		// ExecuteScriptAsync returns the value JSON-encoded, quotes included, so it is
		// deserialised to a plain string.
		var response = string.IsNullOrEmpty(result) ? null : JsonSerializer.Deserialize<string>(result);

		return response ?? "?";
	}

	private static void LoadContactingHtml()
	{
		var assembly = Assembly.GetExecutingAssembly();
		using var stream = assembly.GetManifestResourceStream($"Raldero.connect.QlIdClient.Desktop.Browser.BrowserContactingServerTemplate.html");
		// If the resource is missing, ContactingHtml stays null.
		if (stream == null) return;
		using var reader = new StreamReader(stream);
		ContactingHtml = reader.ReadToEnd();
	}

	public async Task<BrowserResult> InvokeAsync(BrowserOptions options, CancellationToken cancellationToken = default(CancellationToken))
	{
		// WebView2 objects must be used on the UI thread that owns them, so calls from other
		// threads are marshalled onto the dispatcher.
		var dispatcher = Application.Current?.Dispatcher ?? Dispatcher.CurrentDispatcher;
		if (dispatcher.CheckAccess())
		{
			return await this.BrowserInvokeAsync(options);
		}
		else
		{
			// Invoke returns the Task that the async lambda started, and awaiting it waits for the
			// whole browser flow.
			return await dispatcher.Invoke<Task<BrowserResult>>(async () =>
			{
				return await this.BrowserInvokeAsync(options);
			});
		}
	}
}
