/*
 * Hosts web content in a themed, locked-down browser control built on the base browser class and
 * WebView2. Initialize subscribes to theme changes, navigation events, pop-up requests and
 * context-menu requests, and Dispose detaches most of them again. The background colour and
 * preferred colour scheme come from application resources and are reapplied whenever the active
 * theme or UseTheming changes. Navigation is held to the address in Url. Pop-up links are handed
 * to the shell or, for blob URLs, to a script. HasHtmlContent reports loading progress: null while
 * a navigation runs and true once it completes.
 */
using DevExpress.Xpf.Printing.Native;
using Microsoft.Web.WebView2.Core;
using Priletra.clip.Controller;
using Priletra.clip.Properties;
using System;
using System.Diagnostics;
using System.Windows;
using Wmf = System.Windows.Media;

namespace Priletra.clip.Browser;

public class BrowserControl : Raldero.Components.Browser.BrowserControl
{
    private bool _IsInitializing = true;

    public BrowserControl() : base(NLog.LogManager.GetLogger("Browser")) { }

    /// <summary>
    /// The finalizer has an empty body; release of resources goes through Dispose(bool).
    /// </summary>
    ~BrowserControl() { }

    /// <summary>
    /// Unhooks handlers before the base class tears down the WebView, so late events do not reach a
    /// disposed control.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (CoreWebView2 != null)
            CoreWebView2.ContextMenuRequested -= _ContextMenuRequested;

        NavigationStarting -= _OnNavigationStarted;
        NavigationCompleted -= _OnNavigationFinished;

        ThemeController.Instance.ActiveThemeChanged -= ThemeChanged;

        base.Dispose(disposing);
    }
    void ThemeChanged(object sender, ThemeController.AppTheme e)
    {
        UpdateBrowserTheme();
    }

    /// <summary>
    /// Runs on construction through Initialize, on every theme switch and on every UseTheming
    /// change; it returns early once disposal has begun.
    /// </summary>
    private void UpdateBrowserTheme()
    {
        if (IsDisposingOrDisposed) return;
        if (!this.UseTheming)
        {
            // With theming off, a fixed white with alpha 228 is used instead of the theme brush.
            DefaultBackgroundColor = System.Drawing.Color.FromArgb(228, 255, 255, 255);
            return;
        }
        var brush = App.Current.TryFindResource("Control.Background") as Wmf.SolidColorBrush;
        if (brush != null)
        {
            DefaultBackgroundColor = brush.Color.ToColor();

        }
        // The colour scheme lives on the CoreWebView2 profile, so it can only be set after the
        // core has been created.
        if (CoreWebView2 != null)
        {
            var color = App.Current.TryFindResource("PreferredColorScheme");
            // The scheme is applied only when the resource holds a value of the WebView2 enum
            // type; anything else leaves the profile unchanged.
            if (color is CoreWebView2PreferredColorScheme mode)
            {
                CoreWebView2.Profile.PreferredColorScheme = mode;
            }
        }
    }

    /// <summary>
    /// Hooks into CoreWebView2 only if it already exists when this runs; otherwise pop-up and
    /// context-menu handling are not attached.
    /// </summary>
    public override void Initialize()
    {
        if (_IsInitializing)
        {
            UpdateBrowserTheme();
            ThemeController.Instance.ActiveThemeChanged += ThemeChanged;

            NavigationStarting += _OnNavigationStarted;
            NavigationCompleted += _OnNavigationFinished;

            if (CoreWebView2 != null)
                CoreWebView2.NewWindowRequested += CoreWebView2_NewWindowRequested;

            if (CoreWebView2 != null)
                CoreWebView2.ContextMenuRequested += _ContextMenuRequested;
        }
    }

    /// <summary>
    /// Marking the request handled stops WebView2 from opening its own window; the target is then
    /// either handled by a script or passed to the OS.
    /// </summary>
    private async void CoreWebView2_NewWindowRequested(object sender, CoreWebView2NewWindowRequestedEventArgs e)
    {
        e.Handled = true;

        if (e.Uri.StartsWith("blob:"))
        {  
            // Substitutes the blob address for the "{Uri}" placeholder in the resource script and
            // runs it in the current page.
            await CoreWebView2.ExecuteScriptAsync(Properties.Resources.BlobUrlScript.Replace("{Uri}", e.Uri));
            return;
        }

        // Only absolute http, https and mailto targets reach the shell; unparsable URIs and other
        // schemes are dropped silently.
        if (!Uri.TryCreate(e.Uri, UriKind.Absolute, out var target)
            || (target.Scheme != Uri.UriSchemeHttp
                && target.Scheme != Uri.UriSchemeHttps
                && target.Scheme != Uri.UriSchemeMailto))
        {
            return;
        }

        // UseShellExecute lets the OS open the address with its default handler, such as a browser
        // or mail client.
        var startInfo = new System.Diagnostics.ProcessStartInfo(target.AbsoluteUri) { UseShellExecute = true };
        Process.Start(startInfo);
    }

    private void _OnNavigationStarted(object sender, CoreWebView2NavigationStartingEventArgs e)
    {
        // Any navigation whose absolute URI differs from Url (compared case-insensitively) is
        // cancelled, so links cannot move the control away from its page.
        Uri actualUri = new Uri(e.Uri);
        Uri cmpUri = new Uri(Url);
        if (System.Uri.Compare(actualUri, cmpUri, UriComponents.AbsoluteUri, UriFormat.SafeUnescaped, StringComparison.OrdinalIgnoreCase) != 0)
        {
            e.Cancel = true;
        }
        else
        {
            // A permitted navigation resets HasHtmlContent to null, meaning "loading", until the
            // completed event sets it to true.
            SetHtmlContent(null);
        }
    }

    private void _OnNavigationFinished(object sender, CoreWebView2NavigationCompletedEventArgs e)
    {
        SetHtmlContent(true);
    }

    /// <summary>
    /// WebView2 events may arrive off the UI thread, and a dependency property must be set on its
    /// owner's thread, so off-thread calls re-post themselves to the application dispatcher at
    /// Render priority.
    /// </summary>
    private void SetHtmlContent(bool? value)
    {
        if (App.Current.Dispatcher.Thread != System.Threading.Thread.CurrentThread)
        {
            App.Current.Dispatcher.BeginInvoke(new Action<bool?>(SetHtmlContent), System.Windows.Threading.DispatcherPriority.Render, value);
        }
        else
        {
            this.HasHtmlContent = value;
        }
    }

    void _ContextMenuRequested(object sender, CoreWebView2ContextMenuRequestedEventArgs e)
    {
        // Marking the event handled suppresses the default context menu, and no replacement is
        // shown.
        e.Handled = true;
        
    }

    #region UseThemingProperty

    public static readonly DependencyProperty UseThemingProperty = DependencyProperty.Register(
        nameof(UseTheming), typeof(bool), typeof(BrowserControl), new PropertyMetadata(true, UseThemingChanged));

    public bool UseTheming
    {
        get { return (bool)this.GetValue(UseThemingProperty); }
        set { this.SetValue(UseThemingProperty, value); }
    }

    /// <summary>
    /// Reapplies colours immediately when UseTheming changes, including back to the fixed
    /// background.
    /// </summary>
    private static void UseThemingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is BrowserControl bc)
        {
            bc.UpdateBrowserTheme();
        }
    }

    #endregion // UseThemingProperty
    #region HasHtmlContentProperty

    public static readonly DependencyProperty HasHtmlContentProperty = DependencyProperty.Register(
        nameof(HasHtmlContent), typeof(bool?), typeof(BrowserControl), new PropertyMetadata(null));

    public bool? HasHtmlContent
    {
        // Convert.ToBoolean reads a stored null as false, so the getter yields true or false
        // rather than null.
        get { return Convert.ToBoolean(this.GetValue(HasHtmlContentProperty)); }
        set { this.SetValue(HasHtmlContentProperty, value); }
    }



    #endregion // HasHtmlContentProperty

}
