/*
 * Attached Html and URL properties let a Border show a web page: setting either one on a Border
 * lazily creates a WebBrowser overlay for it, hides that browser and starts navigation to the
 * markup string or the address. The Border's Tag caches the WebBrowser so later changes reuse it,
 * and the WebBrowser's Tag holds a BrowserHelper whose Browser field points back to it. After each
 * navigation, PrevLoaded reaches the native IWebBrowser2 through the document's COM service
 * provider and sets its Silent property to true. Loaded then shows the browser again and clears
 * the mouse cursor override.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;

namespace Raldero.Update
{
    public class BrowserHelper
    {
        #region Html dependency property

        public static readonly DependencyProperty HtmlProperty =
            DependencyProperty.RegisterAttached("Html",
                typeof(string),
                typeof(BrowserHelper),
                new UIPropertyMetadata(null, HtmlChanged));

        public static string GetHtml(DependencyObject obj)
        {
            return (string)obj.GetValue(HtmlProperty);
        }

        public static void SetHtml(DependencyObject obj, string value)
        {
            obj.SetValue(HtmlProperty, value);
        }

        private static void HtmlChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Only Border targets with a non-null value react, so clearing the property leaves the
            // last page displayed.
            if ((d is Border) && (e.NewValue != null))
            {
                WebBrowser browser = GetBrowser((FrameworkElement)d);
                // The browser stays hidden until its LoadCompleted handler, Loaded, makes it
                // visible.
                browser.Visibility = Visibility.Hidden;

                browser.NavigateToString((string)e.NewValue);
            }
        }
        #endregion

        #region URL dependency property

        public static readonly DependencyProperty URLProperty =
            DependencyProperty.RegisterAttached("URL",
                typeof(string),
                typeof(BrowserHelper),
                new UIPropertyMetadata(null, URLChanged));

        public static string GetURL(DependencyObject obj)
        {
            return (string)obj.GetValue(URLProperty);
        }

        public static void SetURL(DependencyObject obj, string value)
        {
            obj.SetValue(URLProperty, value);
        }

        private static void URLChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Works the same as HtmlChanged, but passes the value to Navigate as an address
            // instead of as markup.
            if (d is Border && e.NewValue != null)
            {
                WebBrowser browser = GetBrowser((FrameworkElement)d);
                browser.Visibility = Visibility.Hidden;

                browser.Navigate((string)e.NewValue);
            }
        }

        #endregion

        #region private helpers

        /// <summary>
        /// The target's Tag must be null or a WebBrowser, because the cast throws on anything else.
        /// </summary>
        static WebBrowser GetBrowser(FrameworkElement pracementTarget)
        {

            WebBrowser browser = (WebBrowser)pracementTarget.Tag;

            if (browser == null)
            {
                WebBrowserOverlay overLay = new WebBrowserOverlay(pracementTarget);
                browser = overLay.WebBrowser;

                BrowserHelper helper = new BrowserHelper();
                helper.Browser = browser;

                browser.Tag = helper;

                pracementTarget.Tag = browser;

                // These handlers are attached once per browser, because this block runs only when
                // the Tag is still empty.
                browser.Navigated += PrevLoaded;
                browser.LoadCompleted += Loaded;
            }

            return browser;
        }
        #endregion

        public WebBrowser Browser;

        #region COM interfaces for setting IWebBrowser2.Silent property.

        /// <summary>
        /// Runs on Navigated, when browser.Document has been set, so SetSilent has something to
        /// query.
        /// </summary>
        private static void PrevLoaded(object sender, NavigationEventArgs e)
        {
            SetSilent((WebBrowser)sender, true); // make it silent
        }

        public static void SetSilent(WebBrowser browser, bool silent)
        {
            // get an IWebBrowser2 from the document
            IOleServiceProvider sp = browser.Document as IOleServiceProvider;
            // If the document does not expose the service provider interface, the call silently
            // does nothing.
            if (sp != null)
            {
                Guid IID_IWebBrowserApp = new Guid("0002DF05-0000-0000-C000-000000000046");
                Guid IID_IWebBrowser2 = new Guid("D30C1661-CDAF-11d0-8A3E-00C04FC9E26E");

                object webBrowser;
                // The returned HRESULT is ignored, and only a non-null output object counts as
                // success.
                sp.QueryService(ref IID_IWebBrowserApp, ref IID_IWebBrowser2, out webBrowser);
                if (webBrowser != null)
                {
                    // Sets Silent through late-bound IDispatch, which avoids needing a typed
                    // wrapper for IWebBrowser2.
                    webBrowser.GetType().InvokeMember("Silent", BindingFlags.Instance | BindingFlags.Public | BindingFlags.PutDispProperty, null, webBrowser, new object[] { silent });
                }
            }
        }

        [ComImport, Guid("6D5140C1-7436-11CE-8034-00AA006009FA"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IOleServiceProvider
        {
            /// <summary>
            /// PreserveSig makes a failure come back as the int HRESULT instead of a thrown
            /// exception.
            /// </summary>
            [PreserveSig]
            int QueryService([In] ref Guid guidService, [In] ref Guid riid, [Out, MarshalAs(UnmanagedType.IDispatch)] out object ppvObject);
        }
        #endregion


        private static void Loaded(object sender, NavigationEventArgs e)
        {
            WebBrowser browser = (WebBrowser)sender;
            browser.Visibility = Visibility.Visible;

            BrowserHelper helper = (BrowserHelper)browser.Tag;

            // Clears any cursor override, such as a wait cursor, once the page has finished
            // loading.
            Mouse.OverrideCursor = null;
        }
    }
}
