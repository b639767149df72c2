namespace Raldero.Components.Browser;

using System.Windows;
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

    protected bool IsDisposingOrDisposed { get; private set; }

    /// <summary>Called once the core is ready; derived controls hook their events here.</summary>
    public virtual void Initialize()
    {
    }

    private void Navigate()
    {
        if (CoreWebView2 != null && !string.IsNullOrEmpty(Url))
            CoreWebView2.Navigate(Url);
    }

    protected override void Dispose(bool disposing)
    {
        IsDisposingOrDisposed = true;
        base.Dispose(disposing);
    }
}
