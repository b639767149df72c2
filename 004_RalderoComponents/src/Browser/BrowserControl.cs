namespace Raldero.Components.Browser;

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
    }
}
