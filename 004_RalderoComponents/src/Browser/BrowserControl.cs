namespace Raldero.Components.Browser;

using System.Windows;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;
using NLog;

/// <summary>
/// WebView2 control the browser views derive from; written from its callers (048, 009, 053),
/// which give it their logger and start it with BrowserProvider.GetEnvironment().
/// </summary>
public class BrowserControl : WebView2
{
    protected readonly ILogger Log;

    public BrowserControl(ILogger logger)
    {
        Log = logger;
        CoreWebView2InitializationCompleted += (_, e) =>
        {
            if (e.IsSuccess)
            {
                if (UserAgent != null)
                    CoreWebView2.Settings.UserAgent = UserAgent;
                AddHandlers();
                CreateZoomScaleTransform();
                Initialize();
                Navigate();
            }
        };
    }

    public static readonly DependencyProperty UrlProperty = DependencyProperty.Register(
        nameof(Url), typeof(string), typeof(BrowserControl), new PropertyMetadata(null, (d, _) => ((BrowserControl)d).Navigate()));

    /// <summary>The address the control shows; it navigates there once its core is ready.</summary>
    public string Url
    {
        get => (string)GetValue(UrlProperty);
        set => SetValue(UrlProperty, value);
    }

    public static readonly DependencyProperty HtmlProperty = DependencyProperty.Register(
        nameof(Html), typeof(string), typeof(BrowserControl), new PropertyMetadata(null, (d, _) => ((BrowserControl)d).Navigate()));

    /// <summary>A document the control shows while it has no Url (e.g. a rendered message).</summary>
    public string Html
    {
        get => (string)GetValue(HtmlProperty);
        set => SetValue(HtmlProperty, value);
    }

    protected bool IsDisposingOrDisposed { get; private set; }

    /// <summary>The user agent the control sends; null keeps WebView2's own.</summary>
    public virtual string? UserAgent => null;

    /// <summary>Whether the requests carry the signed-in user's token (derived controls add it).</summary>
    public bool UseQlIdAuthentication { get; set; } = true;

    /// <summary>Domain endings (e.g. "example.org") whose pages a new window opens as trusted.</summary>
    public string[] AllowedExternalSldTldDomains { get; set; } = [];

    public static readonly DependencyProperty ZoomLevelProperty = DependencyProperty.Register(
        nameof(ZoomLevel), typeof(double), typeof(BrowserControl), new PropertyMetadata(1d, (d, e) => ((BrowserControl)d).ZoomFactor = (double)e.NewValue));

    /// <summary>The page zoom (1 = 100 %).</summary>
    public double ZoomLevel
    {
        get => (double)GetValue(ZoomLevelProperty);
        set => SetValue(ZoomLevelProperty, value);
    }

    /// <summary>Called once the core is ready, before Initialize; hooks the core's events.</summary>
    protected virtual void AddHandlers()
    {
        CoreWebView2.NewWindowRequested += OnNewWindowRequested;
    }

    protected virtual void RemoveHandlers()
    {
        if (CoreWebView2 != null)
            CoreWebView2.NewWindowRequested -= OnNewWindowRequested;
    }

    /// <summary>A page's request for a new window opens the address in the system's browser.</summary>
    protected virtual void OnNewWindowRequested(object? sender, CoreWebView2NewWindowRequestedEventArgs e)
    {
        e.Handled = true;
        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri) { UseShellExecute = true });
    }

    /// <summary>Called once the core is ready; derived controls scale the control with the program's zoom.</summary>
    protected virtual void CreateZoomScaleTransform()
    {
    }

    /// <summary>Called once the core is ready; derived controls hook their events here.</summary>
    public virtual void Initialize()
    {
    }

    /// <summary>
    /// Shows Url, else Html. The core starts with the first thing to show; its completion comes
    /// back here.
    /// </summary>
    private void Navigate()
    {
        if (string.IsNullOrEmpty(Url) && Html == null)
            return;
        if (CoreWebView2 == null)
            _ = EnsureCoreWebView2Async(BrowserProvider.GetEnvironment());
        else if (!string.IsNullOrEmpty(Url))
            CoreWebView2.Navigate(Url);
        else
            CoreWebView2.NavigateToString(Html);
    }

    protected override void Dispose(bool disposing)
    {
        IsDisposingOrDisposed = true;
        RemoveHandlers();
        base.Dispose(disposing);
    }
}
