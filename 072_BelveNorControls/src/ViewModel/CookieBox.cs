/*
 * Wraps a WebView2 cookie for the cookie interface; CreationTime returns the cookie's expiry time.
 */
using Microsoft.Web.WebView2.Core;
using System;

namespace BelveNor.Controls.ViewModel
{
    internal class CookieBox : BrowserControl.ICookie
    {
        public CoreWebView2Cookie Cookie;
        public string Name => Cookie.Name;
        public DateTime CreationTime => Cookie.Expires;
    }
}
