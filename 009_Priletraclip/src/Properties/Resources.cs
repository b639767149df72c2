// Resources of Priletra.clip, written from their callers (App, FilePageView, BrowserPageView, BrowserControl); the
// resource file itself is not in the part. The layouts are the plainest ones the dock managers restore (no saved
// panels); no licence data ships, so the licence check in App.LoadComponentLicenses refuses.
using System;
using System.Text;

namespace Priletra.clip.Properties;

internal static class Resources
{
    private const string EmptyLayout = "<XtraSerializer version=\"1.0\" application=\"DockLayoutManager\" />";

    internal static byte[] Aspose_Total => Array.Empty<byte>();

    internal static byte[] PdfViewerBytes => Encoding.UTF8.GetBytes(EmptyLayout);

    internal static byte[] BrowserPageLayoutBytes => Encoding.UTF8.GetBytes(EmptyLayout);

    /// <summary>Saves the blob "{Uri}" that a page opens in a new window as a download of the page itself.</summary>
    internal static string BlobUrlScript =>
        "(async () => { const r = await fetch('{Uri}'); const a = document.createElement('a'); " +
        "a.href = URL.createObjectURL(await r.blob()); a.download = ''; document.body.appendChild(a); a.click(); a.remove(); })();";
}
