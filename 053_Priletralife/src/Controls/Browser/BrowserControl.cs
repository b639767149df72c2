/*
 * Extends a shared WebView2-based browser control with app-specific behaviour. It sets a color
 * scheme and background that follow the app theme, binds zoom to app-wide dynamic properties, adds
 * a bearer token to requests for allowed hosts or the page's own host, asks for confirmation
 * before opening new windows, and offers a print command driven by PrintDocument and
 * PrintParameter. Initialize runs after the base has created CoreWebView2 and applies settings,
 * bindings, focus behaviour, print state and theme in that order. AddHandlers and RemoveHandlers
 * attach and detach the WebView2 event handlers in matching pairs. Navigation start and completion
 * move the main window's active-connection counter up and down.
 */
#nullable enable
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Printing.Native;
using Microsoft.Web.WebView2.Core;
using Raldero.Components.Behaviors;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Types.Enums;
using System;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using Priletra.life.Identity;
using Raldero.connect.QlIdClient.Desktop.Browser;
using NLog;
using LogManager = NLog.LogManager;
using Raldero.connect.core;

namespace Priletra.life.Controls.Browser;

public class BrowserControl : Raldero.Components.Browser.BrowserControl
{
	/// <summary>
	/// Shared print state: InitPrintDocument sets the document and PrintingAllowed, the
	/// PrintParameter callback sets the parameter, and Print hands the whole object to the print
	/// handler.
	/// </summary>
	public PrintSettings PrintSettings = new();
	/// <summary>
	/// Last identity cookie pushed into this control's cookie manager. EnsurePriletraIdCookie
	/// compares it by reference so the same cookie object is not added again.
	/// </summary>
	private CoreWebView2Cookie? PriletraIdCookie;

	public BrowserControl() : base(LogManager.GetLogger("Browser"))
	{
		// Re-applies the browser color scheme and background whenever the application theme
		// changes.
		CommonThemeHelper.ApplicationThemeChangedWeakEvent += ThemeChanged;
	}
	public override string? UserAgent => WebProxyHandler.UserAgent;

	/// <summary>Reloads the page; with IgnoreCache the browser cache is bypassed.</summary>
	public void Reload(bool IgnoreCache)
	{
		// The DevTools Page.reload call with ignoreCache bypasses the HTTP cache, which the plain
		// Reload cannot request. The returned task is discarded, and nothing happens while
		// CoreWebView2 is still null.
		if (IgnoreCache) _ = CoreWebView2?.CallDevToolsProtocolMethodAsync("Page.reload", "{\"ignoreCache\":true}");
		else Reload();
	}

	private void ThemeChanged(object? sender, EventArgs e)
	{
		UpdateBrowserTheme();
	}

	private void UpdateBrowserTheme()
	{
		// Skipped once disposal has begun, because a theme event can still arrive at that point.
		if (!IsDisposingOrDisposed)
		{
			// Dark is chosen only when theming is on and the app is dark; with theming off the
			// page always gets Light.
			CoreWebView2.Profile.PreferredColorScheme = (UseTheming && App.IsInDarkTheme())
				? CoreWebView2PreferredColorScheme.Dark
				: CoreWebView2PreferredColorScheme.Light;
			if (!UseTheming)
			{
				// With theming off the background is white at alpha 228 (128 + 100), and the theme
				// resource lookup is skipped.
				DefaultBackgroundColor = System.Drawing.Color.FromArgb(128 + 100, 255, 255, 255);
				return;
			}
			// Otherwise the background follows the Control.Background theme brush. If that
			// resource is missing or is not a SolidColorBrush, the previous color stays.
			if (Application.Current.TryFindResource("Control.Background") is SolidColorBrush brush)
			{
				DefaultBackgroundColor = brush.Color.ToColor();
			}
		}
	}

	public override void Initialize()
	{
		// Base initialization must run first, because every setting below is applied to the
		// CoreWebView2 it provides.
		base.Initialize();
		if (HiddenPdfToolbarItems.HasValue)
		{
			CoreWebView2.Settings.HiddenPdfToolbarItems = HiddenPdfToolbarItems.Value;
		}
		// Disables the built-in context menu, browser shortcut keys and swipe gestures together,
		// so none of them can be used to navigate.
		if (!AllowBackNavigation)
		{
			CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
			CoreWebView2.Settings.AreBrowserAcceleratorKeysEnabled = false;
			CoreWebView2.Settings.IsSwipeNavigationEnabled = false;
		}
		CreateZoomLevelBinding();
		AddFocusBehavior();
		InitPrintDocument();
		UpdateBrowserTheme();
	}

	protected override void AddHandlers()
	{
		base.AddHandlers();
		// The catch-all filter makes every request of any context and source kind raise
		// WebResourceRequested. It is installed only if token authentication is on and a user is
		// logged in when the handlers are added.
		if (UseQlIdAuthentication && IdentityManager.IsLoggedIn)
		{
			CoreWebView2.AddWebResourceRequestedFilter("*", CoreWebView2WebResourceContext.All,
				CoreWebView2WebResourceRequestSourceKinds.All);
			CoreWebView2.WebResourceRequested += CoreWebView2WebResourceRequested;
		}
		CoreWebView2.NavigationStarting += OnNavigationStarting;
		CoreWebView2.NavigationCompleted += OnNavigationCompleted;
	}

	protected override void RemoveHandlers()
	{
		base.RemoveHandlers();
		if (CoreWebView2 != null)
		{
			// Removing a delegate that was never subscribed does nothing, so this line needs no
			// matching authentication check.
			CoreWebView2.WebResourceRequested -= CoreWebView2WebResourceRequested;
			CoreWebView2.NavigationStarting -= OnNavigationStarting;
			CoreWebView2.NavigationCompleted -= OnNavigationCompleted;
		}
	}
	
	private void CoreWebView2WebResourceRequested(object? sender, CoreWebView2WebResourceRequestedEventArgs e)
	{
		// The login state is checked again for each request. A token is attached only if the
		// request URI is absolute and its host is an allowed domain or equals the current page's
		// host, ignoring case. For example, a page on app.example.org sends the token to
		// app.example.org but not to cdn.example.net unless that domain is allowed.
		if (UseQlIdAuthentication && IdentityManager.IsLoggedIn &&
		    Uri.TryCreate(e.Request.Uri, UriKind.Absolute, out var RequestUri) &&
		    (IsTrustedHost(RequestUri.Host) || (Uri.TryCreate(Url, UriKind.Absolute, out var PageUri) && string.Equals(RequestUri.Host, PageUri.Host, StringComparison.OrdinalIgnoreCase))))
		{
			// The token is read anew for every request rather than stored in the control.
			e.Request.Headers.SetHeader("Authorization", "Bearer " + IdentityManager.GetAccessToken());
		}
	}

	/// <summary>
	/// Matches the exact domain or any subdomain, in lower case, ignoring leading dots in the
	/// allowed entries. For the entry ".example.org", both example.org and a.b.example.org match,
	/// but badexample.org does not, because the suffix must include the dot.
	/// </summary>
	private bool IsTrustedHost(string host)
	{
		var Host = host.ToLowerInvariant();
		return AllowedExternalSldTldDomains.Any(x =>
		{
			var Domain = x.TrimStart('.').ToLowerInvariant();
			return Host == Domain || Host.EndsWith("." + Domain);
		});
	}

	private void OnNavigationStarting(object? sender, CoreWebView2NavigationStartingEventArgs e)
	{
		// Counts only navigations that are new and not cancelled; a redirect belongs to a
		// navigation that was already counted.
		if (!e.Cancel && ! e.IsRedirected)
		{
			MainModule.GetMainWindow()?.ViewModel?.ActiveConnectionsIncrease();
		}
	}

	private void OnNavigationCompleted(object? sender, CoreWebView2NavigationCompletedEventArgs e)
	{
		// Decrements on every completion, successful or not, so a failed load also releases its
		// count.
		MainModule.GetMainWindow()?.ViewModel?.ActiveConnectionsDecrease();
	}

	/// <summary>
	/// Pushes the identity cookie into this WebView's cookie store only when one exists and is a
	/// different object from the last one pushed. The WebView is first created with the shared
	/// environment if needed, and callers cannot await this method.
	/// </summary>
	public async void EnsurePriletraIdCookie()
	{
		if (IdentityBrowserInvoker.IdentCookie != null && PriletraIdCookie != IdentityBrowserInvoker.IdentCookie)
		{
			await EnsureCoreWebView2Async(Raldero.Components.Browser.BrowserProvider.GetEnvironment());
			CoreWebView2.CookieManager.AddOrUpdateCookie(IdentityBrowserInvoker.IdentCookie);
				// Recorded only after the add, so if creating the WebView throws, the next call
				// tries again.
				PriletraIdCookie = IdentityBrowserInvoker.IdentCookie;
		}
	}

	protected override void OnNewWindowRequested(object? sender, CoreWebView2NewWindowRequestedEventArgs e)
	{
		// Marked handled up front so WebView2 never opens its own popup; the base handler runs
		// only after the user confirms.
		e.Handled = true;
		Uri TargetUri = new Uri(e.Uri);
		// A trusted target gets an informational dialog that defaults to Yes. Any other target
		// gets a warning that shows the full link and defaults to No. Declining either dialog
		// leaves the request handled with nothing opened.
		var TrustedTargetOffered = IsTrustedHost(TargetUri.Host);
		if (TrustedTargetOffered &&
		    Msg.Show("Webseite öffnen",
			    "Sicherheitshinweis",
			    "Es wird eine als vertrauenswürdig eingestufte Webseite in Ihrem Browser geöffnet.<br/><br/>" +
			    "Als vertrauenswürdig für Priletra.life sind Internetadressen eingestuft, die von der Seltania GmbH kontrolliert werden.<br/><br/>" +
			    "Wollen Sie fortfahren?", MsgButtons.YesNo, MsgIcons.Info, MsgResult.Yes) ==
		    MsgResult.Yes)
		{
			base.OnNewWindowRequested(sender, e);
			return;
		}
		if (!TrustedTargetOffered &&
		    Msg.Show("Webseite öffnen",
			    "Sicherheitswarnung",
			    "Sie verlassen die sichere Umgebung von Priletra.life.<br/>" +
			    $"Der Link \"{e.Uri}\" führt Sie zu einer Webseite, für deren Inhalt die Seltania GmbH nicht verantwortlich ist und auf die unsere Datenschutzbestimmungen keine Anwendung finden.<br/>" +
			    "Die Webseite wird in Ihrem Browser geöffnet.<br/><br/>" +
			    "Wollen Sie fortfahren?", MsgButtons.YesNo,
			    MsgIcons.Warning, MsgResult.No) ==
		    MsgResult.Yes)
		{
			base.OnNewWindowRequested(sender, e);
		}
	}

	private void AddFocusBehavior()
	{
		Interaction.GetBehaviors(this).Add(new FocusBehavior());
	}

	protected override void CreateZoomScaleTransform()
	{
		// Besides the base transform, LayoutTransform scales the control by AppZoomValueReversed;
		// a value of 0.8 renders it at 80% size.
		base.CreateZoomScaleTransform();
		var ZoomTransform = new ScaleTransform();
		var ZoomBinding = new Binding
		{
			Path = new PropertyPath(nameof(DynamicProperties.AppZoomValueReversed)),
			Source = MainModule.DynamicProperties,
			Mode = BindingMode.OneWay
		};

		// Binding X and Y to the same value keeps the scaling uniform.
		BindingOperations.SetBinding(ZoomTransform, ScaleTransform.ScaleXProperty, ZoomBinding);
		BindingOperations.SetBinding(ZoomTransform, ScaleTransform.ScaleYProperty, ZoomBinding);
		LayoutTransform = ZoomTransform;
	}

	private void CreateZoomLevelBinding()
	{
		// ZoomLevel follows the app-wide BrowserZoomLevel one way, so zoom changes made inside the
		// page are not written back to it.
		var ZoomLevelBinding = new Binding(nameof(DynamicProperties.BrowserZoomLevel))
		{
			Source = MainModule.DynamicProperties,
			Mode = BindingMode.OneWay
		};
		BindingOperations.SetBinding(this, ZoomLevelProperty, ZoomLevelBinding);
	}

	public bool AllowNewTab
	{
		get => _AllowNewTab ?? false;
		set => _AllowNewTab = value;
	}

	public bool UsePriletraNavigationForLinks
	{
		get => _UsePriletraNavigationForLinks ?? false;
		set => _UsePriletraNavigationForLinks = value;
	}

	private bool? _AllowNewTab;
	private bool? _UsePriletraNavigationForLinks;
	/// <summary>
	/// Defaults to true and has no change callback; UpdateBrowserTheme reads it at initialization
	/// and on each theme change.
	/// </summary>
	public static readonly DependencyProperty UseThemingProperty =
		DependencyProperty.Register(nameof(UseTheming), typeof(bool), typeof(BrowserControl), new PropertyMetadata(true));

	public bool UseTheming
	{
		get => (bool)GetValue(UseThemingProperty);
		set => SetValue(UseThemingProperty, value);
	}
	/// <summary>
	/// Writable counterpart of PrintCommand; InitPrintDocument replaces it with a fresh command
	/// each time print state is initialized.
	/// </summary>
	public static readonly DependencyProperty PrintCommandExtProperty =
		DependencyProperty.Register(nameof(PrintCommandExt), typeof(RelayCommand), typeof(BrowserControl), new PropertyMetadata(null));

	public RelayCommand PrintCommandExt
	{
		get => (RelayCommand)GetValue(PrintCommandExtProperty);
		set => SetValue(PrintCommandExtProperty, value);
	}
	/// <summary>
	/// The coerce callback GetPrintCommand builds a new RelayCommand for the owning control
	/// whenever the value is coerced.
	/// </summary>
	public static readonly DependencyPropertyKey PrintCommandPropertyKey =
		DependencyProperty.RegisterReadOnly(nameof(PrintCommand), typeof(RelayCommand), typeof(BrowserControl),
			new PropertyMetadata(null, null, GetPrintCommand));

	public static readonly DependencyProperty PrintCommandProperty =
		PrintCommandPropertyKey.DependencyProperty;

	public RelayCommand PrintCommand
	{
		get => (RelayCommand)GetValue(PrintCommandProperty);
		set => SetValue(PrintCommandProperty, value);
	}

	internal static object GetPrintCommand(DependencyObject d, object? baseValue)
	{
		// The command prints on execute, and CanExecute is true only while a PrintDocument is set.
		return new RelayCommand(GetBrowserControl(d).PrintCommandExecuted, GetBrowserControl(d).PrintCommandCanExecute);
	}

	bool PrintCommandCanExecute(object? obj) => PrintDocument.HasValue;
	void PrintCommandExecuted(object? obj) => Print();

	public void Print()
	{
		// Creates a new handler for each call, gives it the current PrintSettings, and starts
		// printing from this WebView.
		LlPrintHandler handler = new LlPrintHandler(PrintSettings);
		handler.StartPrinting(CoreWebView2);
	}

	/// <summary>
	/// Changing the document re-runs InitPrintDocument, which refreshes PrintSettings and
	/// PrintCommandExt.
	/// </summary>
	public static readonly DependencyProperty PrintDocumentProperty =
		DependencyProperty.Register(nameof(PrintDocument), typeof(PrintDocument?), typeof(BrowserControl),
			new PropertyMetadata(null, OnPrintDocumentChanged));

	public PrintDocument? PrintDocument
	{
		get => (PrintDocument?)GetValue(PrintDocumentProperty);
		set => SetValue(PrintDocumentProperty, value);
	}

	private static void OnPrintDocumentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		GetBrowserControl(d)?.SetPrintDocument((PrintDocument?)e.NewValue);
	}

	private void SetPrintDocument(PrintDocument? document)
	{
		InitPrintDocument();
	}

	public static readonly DependencyProperty PrintParameterProperty =
		DependencyProperty.Register(nameof(PrintParameter), typeof(object), typeof(BrowserControl),
			new PropertyMetadata(null, OnPrintParameterChanged));

	public object PrintParameter
	{
		get => GetValue(PrintParameterProperty);
		set => SetValue(PrintParameterProperty, value);
	}
		
	/// <summary>
	/// Applied once in Initialize; null leaves the WebView2 default PDF toolbar.
	/// </summary>
	public CoreWebView2PdfToolbarItems? HiddenPdfToolbarItems { get; set; }
	/// <summary>
	/// Defaults to true and has no change callback, so the value in effect when Initialize runs
	/// decides the WebView settings.
	/// </summary>
	public static readonly DependencyProperty AllowBackNavigationProperty =
		DependencyProperty.Register(nameof(AllowBackNavigation), typeof(bool), typeof(BrowserControl), new PropertyMetadata(true));
	public bool AllowBackNavigation
	{
		get => (bool)GetValue(AllowBackNavigationProperty);
		set => SetValue(AllowBackNavigationProperty, value);
	}

	private static void OnPrintParameterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		GetBrowserControl(d)?.SetPrintParameter(e.NewValue);
	}

	private void SetPrintParameter(object NewPrintParameter)
	{
		// Written straight into PrintSettings, so the next Print call uses it without
		// reinitialization.
		PrintSettings.PrintParameter = NewPrintParameter;
	}

	private void InitPrintDocument()
	{
		// The command is rebuilt before the settings are updated, so its CanExecute checks the
		// current PrintDocument.
		PrintCommandExt = (RelayCommand)GetPrintCommand(this, null);
		// Without a document, printing is disallowed, while the previous
		// PrintSettings.PrintDocument is left unchanged.
		if (PrintDocument.HasValue)
		{
			PrintSettings.PrintDocument = PrintDocument.Value;
			PrintSettings.PrintingAllowed = true;
		}
		else
		{
			PrintSettings.PrintingAllowed = false;
		}
	}
	
	/// <summary>
	/// A direct cast, so it throws for any object that is not this control type; the property
	/// callbacks here receive their BrowserControl owner.
	/// </summary>
	private static BrowserControl GetBrowserControl(DependencyObject d) => (BrowserControl)d;
}
