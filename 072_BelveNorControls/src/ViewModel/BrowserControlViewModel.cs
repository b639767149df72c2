/*
 * Wraps one WebView2 control as a bindable browser view model. It places the control over a
 * screenshot image in a grid, refreshes the navigation commands, adds the configured request
 * headers to requests, and offers cookie, cache and form-reading helpers. Initialization runs
 * asynchronously against BrowserModule.env; InitializationCompleted then wires header injection
 * and settings, or shuts the application down when no core was created. The first completed
 * navigation fixes HomeUrl through a delayed process, after at most one host switch on a 401.
 * While the main window shows an auto-hidden panel, the live control is hidden behind a captured
 * screenshot.
 */
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;
using BelveNor.Services;
using BelveNor.Mvvm;
using BelveNor.Services.EventArgs;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using static BelveNor.Controls.BrowserControl;
using Raldero.Components.Threading;
using ProcessExecutionMode = Raldero.Infrastructure.Threading.ProcessExecutionMode;
using BelveNor.HelperClasses;
using DevExpress.Xpf.Docking;

namespace BelveNor.Controls.ViewModel
{
    internal class BrowserControlViewModel : ViewModelBase, IBrowserControlViewModel
    {
        /// <summary>
        /// Created in the constructor and set to null at the end of Dispose; the null-conditional
        /// calls in the commands let them run after disposal without throwing.
        /// </summary>
        private WebView2 WebView;
        /// <summary>
        /// The command is built on the first get and reused, so Update refreshes the bound
        /// instance.
        /// </summary>
        private ICommand _GoForwardCommand;
        public ICommand GoForwardCommand => _GoForwardCommand ??= new SimpleCommand(_ =>
        {
            WebView?.GoForward();
        }, _ =>
            {
                return WebView?.CanGoForward ?? false;
            });

        /// <summary>
        /// Builds a new command on every get, unlike the cached commands, so SourceChanged cannot
        /// update it; it has no can-execute check to refresh anyway.
        /// </summary>
        public ICommand ReloadCommand => new SimpleCommand(_ =>
        {
            WebView?.Reload();
        });

        private ICommand _GoBackCommand;
        public ICommand GoBackCommand => _GoBackCommand ??= new SimpleCommand(_ =>
        {
            WebView?.GoBack();
        }, _ =>
            {
                return WebView?.CanGoBack ?? false;
            });

        private ICommand _GoHomeCommand;
        /// <summary>
        /// Clears back and forward history through the DevTools protocol, then replaces the
        /// location by script so the home page does not add a history entry; it can execute only
        /// when a home is set and the view is not already showing it.
        /// </summary>
        public ICommand GoHomeCommand => _GoHomeCommand ??= new SimpleCommand(async _ =>
        {
            if (WebView is { } view)
            {
                // Awaiting initialization first ensures CoreWebView2 is non-null before the
                // protocol call.
                await view.EnsureCoreWebView2Async(BrowserModule.env);
                await view.CoreWebView2.CallDevToolsProtocolMethodAsync("Page.resetNavigationHistory", "{}");
                await view.CoreWebView2.ExecuteScriptAsync($"window.location.replace('{HomeUrl.AbsoluteUri}')");
            }
        }, _ =>
            {
                return HomeUrl != null && WebView?.Source != HomeUrl;
            });
        /// <summary>
        /// Setting Html navigates to a base64 data URI of the UTF-8 markup, so "&lt;p&gt;" becomes
        /// data:text/html;base64,PHA+; a null or whitespace value becomes an empty html document.
        /// The getter returns the stored string, not the page's current content.
        /// </summary>
        public string Html { get => GetValue<string>();
        set
            {
                SetValue(value, _ =>
                {
                    Url = new Uri("data:text/html;base64," + Convert.ToBase64String(Encoding.UTF8.GetBytes(string.IsNullOrWhiteSpace(value) ? "<html><body></body></html>" : value)));
                });
            }
        }
        /// <summary>
        /// Consulted by NavigationStarting for each navigation, redirects included.
        /// </summary>
        public Func<BrowserControl.NavigationStartParameter, BrowserControl.NavigationStartResult> NavigationStartHandler { get => GetValue<Func<BrowserControl.NavigationStartParameter, BrowserControl.NavigationStartResult>>(); set => SetValue(value); }
        private IMainWindowManager MainWindow;
        private FrameworkElement _BrowserView;
        public FrameworkElement BrowserView
        {
            get => _BrowserView;
            private set => _BrowserView = value;
        }

        /// <summary>
        /// Reads and writes the control's Source directly instead of stored state; it returns null
        /// and ignores writes once WebView is null, and its change notification comes from
        /// SourceChanged.
        /// </summary>
        public Uri Url { get => WebView?.Source; set { if (WebView is { } c) { c.Source = value; } } }
        /// <summary>
        /// Setting HomeUrl navigates there when the current page differs.
        /// </summary>
        public Uri HomeUrl { get => GetValue<Uri>(); set => SetValue(value, _ => { if (Url != HomeUrl) { Url = HomeUrl; } }); }
        private BrowserControlViewModel.SmallImage BrowserImage;
        /// <summary>
        /// Non-null until the first navigation that completes without the 401 host switch, or until
        /// Dispose; null then means the home page has been fixed.
        /// </summary>
        private DelayedProcess<Uri> SetHomeUrl;
        /// <summary>
        /// Set only when core initialization succeeds; Dispose and DarkModeChanged rely on it to
        /// know the CoreWebView2 handler and settings exist.
        /// </summary>
        private bool initializeComplete;
        /// <summary>
        /// True between ShowHiddenPanel and HideHiddenPanel; while true the live control is hidden
        /// behind the screenshot.
        /// </summary>
        private bool HideBrowser;
        /// <summary>
        /// Limits the 401 host retry in SetHomeUrlOnFirstUrl to one switch.
        /// </summary>
        private bool HostSwitched;

        /// <summary>
        /// Applied at once if the core exists; otherwise the stored value is picked up in
        /// InitializationCompleted.
        /// </summary>
        public bool AllowContextMenu { get => GetValue<bool>(); set => SetValue(value, _ => { if (WebView?.CoreWebView2 is { } c) { c.Settings.AreDefaultContextMenusEnabled = value; } }); }

        /// <summary>
        /// Runs for each request matched by the "*" filter added in InitializationCompleted and
        /// sets each configured header in collection order, so a later entry with the same key
        /// replaces an earlier one.
        /// </summary>
        private void AddRequestHeaders(object sender, CoreWebView2WebResourceRequestedEventArgs args)
        {
            foreach (RequestHeader header in RequestHeaders)
            {
                args.Request.Headers.SetHeader(header.Key, header.Value);
            }
        }

        /// <summary>
        /// Read on every request, so changes to the collection apply to the following requests
        /// without re-registering the handler.
        /// </summary>
        public FrameworkContentElementCollection<RequestHeader> RequestHeaders { get; private set; } = new FrameworkContentElementCollection<RequestHeader>();

        /// <summary>
        /// Subscribes to the control's events before starting initialization so
        /// InitializationCompleted is not missed. The screenshot image is added to the grid before
        /// the control, so the control draws on top and the image shows only while the control is
        /// hidden. AllowContextMenu is set last and, with no core yet, is only stored.
        /// </summary>
        public BrowserControlViewModel()
        {
            WebView = new WebView2();
            WebView.SourceChanged += SourceChanged;
            WebView.NavigationStarting += NavigationStarting;
            WebView.CoreWebView2InitializationCompleted += InitializationCompleted;


            // Invoke returns at the first await, so the constructor goes on before initialization
            // has finished.
            Application.Current.Dispatcher.Invoke(async () =>
            {
                await WebView.EnsureCoreWebView2Async(BrowserModule.env);
            });
            // When the delayed process runs, it detaches the first-navigation handler and stores
            // HomeUrl by name: a HomeUrl that is already set and non-blank is kept, otherwise the
            // given URL becomes home.
            SetHomeUrl = new DelayedProcess<Uri>(ProcessExecutionMode.HaltAndReview, delegate (Uri url)
            {
                if (SetHomeUrl is not null)
                {
                    WebView.NavigationCompleted -= SetHomeUrlOnFirstUrl;
                }
                SetValue(string.IsNullOrWhiteSpace(HomeUrl?.AbsoluteUri) ? url : HomeUrl, "HomeUrl");
            }, 600, 1000, false, Priorität: DispatcherPriority.Normal);
            // Detached again in the delayed process or in Dispose.
            WebView.NavigationCompleted += SetHomeUrlOnFirstUrl;
            // Not focusable, so the placeholder image cannot take keyboard focus from the page.
            BrowserImage = new SmallImage() { Focusable = false };
            BrowserImage.ImageChange += BrowserImage_ImageChange;
            // ClipToBounds keeps the screenshot, drawn at its own pixel size, from drawing outside
            // the view.
            var grid = new Grid() { ClipToBounds = true };
            grid.Children.Add(BrowserImage);
            grid.Children.Add(WebView);
            BrowserView = grid;
            // Resolved once; its panel and dark-mode events are unsubscribed in Dispose.
            MainWindow = GetElement<IMainWindowManager>();
            MainWindow.ShowHiddenPanel += ShowHiddenPanel;
            MainWindow.HideHiddenPanel += HideHiddenPanel;
            MainWindow.DarkModeChanged += DarkModeChanged;
            AllowContextMenu = true;
        }

        /// <summary>
        /// Unhooks events and releases the control; WebView is dereferenced throughout without null
        /// checks, so this expects to run once on a live view model.
        /// </summary>
        protected override void Dispose()
        {
            if (SetHomeUrl is not null)
            {
                WebView.NavigationCompleted -= SetHomeUrlOnFirstUrl;
                SetHomeUrl = null;
            }
            WebView.NavigationStarting -= NavigationStarting;
            // The request handler exists only after successful initialization; otherwise
            // InitializationCompleted never ran and is still attached, so it is detached instead.
            if (initializeComplete)
            {
                // An InvalidOperationException from reaching CoreWebView2 or detaching its handler
                // is ignored so the rest of the cleanup still runs.
                try
                {
                    WebView.CoreWebView2.WebResourceRequested -= AddRequestHeaders;
                }
                catch (InvalidOperationException)
                {
                }
            }
            else
            {
                WebView.CoreWebView2InitializationCompleted -= InitializationCompleted;
            }
            MainWindow.ShowHiddenPanel -= ShowHiddenPanel;
            MainWindow.HideHiddenPanel -= HideHiddenPanel;
            MainWindow.DarkModeChanged -= DarkModeChanged;
            BrowserView = null;
            BrowserImage.ImageChange -= BrowserImage_ImageChange;
            BrowserImage = null;
            // An InvalidCastException from disposing the control is ignored so the event removal
            // and nulling below still run.
            try
            {
                WebView.Dispose();
            }
            catch (InvalidCastException)
            {}
            WebView.SourceChanged -= SourceChanged;
            WebView = null;


        }

        /// <summary>
        /// Url has no stored value, so its change notification is raised from the control's event
        /// here, and the three cached commands re-query their can-execute state.
        /// </summary>
        private void SourceChanged(object sender, CoreWebView2SourceChangedEventArgs e)
        {
            RaisePropertyChanged("Url");
            (GoForwardCommand as SimpleCommand).Update();
            (GoBackCommand as SimpleCommand).Update();
            (GoHomeCommand as SimpleCommand).Update();
        }

        /// <summary>
        /// Does nothing before initialization; InitializationCompleted applies the current mode
        /// once the core exists.
        /// </summary>
        private void DarkModeChanged(object sender, EventArgs e)
        {
            if (initializeComplete && WebView.CoreWebView2 != null)
            {
                WebView.CoreWebView2.Profile.PreferredColorScheme = MainWindow.IsDarkModeCalculated ? CoreWebView2PreferredColorScheme.Dark : CoreWebView2PreferredColorScheme.Light;
            }
        }

        /// <summary>
        /// On success, registers the all-resources filter and the header handler, marks
        /// initialization done, and applies the context-menu and color settings stored before the
        /// core existed. Without a CoreWebView2 it shows an error dialog; only result A opens the
        /// runtime download page in the default browser, and on this path the application shuts
        /// down in every case. The handler detaches itself at the end, so it runs once per control.
        /// </summary>
        private void InitializationCompleted(object sender, EventArgs e)
        {
            // Captured before the checks so the detach at the end uses the same instance even if
            // WebView changes.
            var control = WebView;
            if (WebView?.CoreWebView2 is { } c)
            {
                WebView.CoreWebView2.AddWebResourceRequestedFilter("*", CoreWebView2WebResourceContext.All);
                WebView.CoreWebView2.WebResourceRequested += AddRequestHeaders;
                initializeComplete = true;
                c.Settings.AreDefaultContextMenusEnabled = AllowContextMenu;
                c.Profile.PreferredColorScheme = MainWindow.IsDarkModeCalculated ? CoreWebView2PreferredColorScheme.Dark : CoreWebView2PreferredColorScheme.Light;
            }
            else
            {
                if (BrowserModule.Instance.GetElement<IMsgService>().Show("Browser initialisieren", "Der Browser konnte nicht initialisiert werden.", "Der EMAW-Simulator benötigt die WebView2-Runtime um den Login & die EMAW-Ereignisse anzuzeigen.<br />Laden Sie die Runtime über ihren Standard-Browser von der Microsoft Webseite herunter und installieren Sie diese bevor Sie den EMAW-Simulator erneut starten.", new MsgService.MsgButtons("Webseite öffnen & Programm beenden", "Programm beenden", MsgService.MsgResult.B, null, MsgService.MsgResult.C), MsgService.MsgIcon.ErrorMsg) == MsgService.MsgResult.A)
                {
                    try
                    {
                        ProcessStartInfo ps = new ProcessStartInfo("https://developer.microsoft.com/de-de/microsoft-edge/webview2/#download-section")
                        {
                            UseShellExecute = true,
                            Verb = "open"
                        };
                        // Process.Start runs on a pool thread; the 500 ms pause holds back the
                        // Shutdown below while the browser launches.
                        Task.Run(() => Process.Start(ps));
                        Thread.Sleep(500);
                    }
                    catch (Exception ex)
                    {
                        BrowserModule.Instance.GetElement<IMsgService>().Show("Browser initialisieren", "Fehler beim Starten des Standard-Browsers.", "Beim Versuch die Webseite:<br />https://developer.microsoft.com/de-de/microsoft-edge/webview2/#download-section<br />im Standard-Browser zu starten, kam es zu einer Fehlermeldung von Windows.", new MsgService.MsgButtons("Programm beenden", MsgService.MsgResult.A, null, MsgService.MsgResult.B, null, MsgService.MsgResult.C), MsgService.MsgIcon.ErrorMsg, MsgService.MsgResult.None, ex);
                    }
                }
                // Reached after the dialog on every failure path, including when opening the
                // browser failed.
                Application.Current.Shutdown();
            }
            if (control is { })
            {
                control.CoreWebView2InitializationCompleted -= InitializationCompleted;
            }

        }

        private void NavigationStarting(object sender, CoreWebView2NavigationStartingEventArgs e)
        {
            // Only result Ignore cancels; a missing handler or any other result lets navigation
            // continue.
            e.Cancel = NavigationStartHandler?.Invoke(new BrowserControl.NavigationStartParameter() { Url = e.Uri, IsRedirect = e.IsRedirected }) is NavigationStartResult.Ignore;
        }

        /// <summary>
        /// Raised once the screenshot has rendered and the auto-hide group has been laid out again,
        /// so the image is in place before the control disappears. HideBrowser and the view are
        /// checked again at ContextIdle because HideHiddenPanel may run in between.
        /// </summary>
        private void BrowserImage_ImageChange(object sender, EventArgs e)
        {
            var view = WebView;
            if (HideBrowser && view is { })
            {
                Application.Current.Dispatcher.BeginInvoke((Action)delegate
                {
                    if (HideBrowser && view is { })
                    {
                        view.Visibility = Visibility.Hidden;
                    }
                }, DispatcherPriority.ContextIdle);
            }
        }

        /// <summary>
        /// Clearing the flag first makes any hide still queued by BrowserImage_ImageChange do
        /// nothing.
        /// </summary>
        private void HideHiddenPanel(object sender, AutoHiddenPanelEventArgs e)
        {
            HideBrowser = false;

            if (WebView is { } view)
            {
                view.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// Sets the flag, hands the image the sending group so it can wait for that group's layout,
        /// and starts a screenshot at Send priority; Invoke returns at GetImage's first await.
        /// Assigning the image starts the render chain that ends in hiding the control.
        /// </summary>
        private void ShowHiddenPanel(object sender, AutoHiddenPanelEventArgs e)
        {
            HideBrowser = true;

            if (BrowserImage is { })
            {
                BrowserImage.group = sender as AutoHideGroup;
            }
            Application.Current.Dispatcher.Invoke(GetImage, DispatcherPriority.Send);

        }

        private void SetHomeUrlOnFirstUrl(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            // A 401 on a host starting with devdata retries without the dev prefix, and one
            // starting with data retries with it, for example devdata.x to data.x; the host is
            // switched only once, after which the home page is fixed.
            if (e.HttpStatusCode == 401 && !HostSwitched && Url.Host.StartsWith("devdata"))
            {
                if (WebView is { } c)
                {
                    HostSwitched = true;
                    c.Source = new Uri(Url.AbsoluteUri.Replace("://dev", "://"));
                    return;
                }
            }
            else if (e.HttpStatusCode == 401 && !HostSwitched && Url.Host.StartsWith("data"))
            {
                if (WebView is { } e2)
                {
                    HostSwitched = true;
                    e2.Source = new Uri(Url.AbsoluteUri.Replace("://", "://dev"));
                    return;
                }
            }
            else
            {
                // Any other completion, including a 401 after the switch, starts the delayed
                // home-URL process; nulling it makes later navigations skip the process.
                SetHomeUrl?.StartWith(Url);
                SetHomeUrl = null;
            }
        }

        /// <summary>
        /// Captures the page as a PNG through the DevTools protocol and deserializes the JSON reply
        /// case-insensitively into ScreenshotData. The image is drawn at its pixel size into a
        /// DrawingGroup, and a missing or blank data field yields an empty drawing. Freezing makes
        /// the drawing immutable, and assigning it invalidates SmallImage, which starts its render
        /// and ImageChange chain.
        /// </summary>
        private async Task GetImage()
        {
            var view = WebView;
            if (view is null)
                return;
            await view.EnsureCoreWebView2Async(BrowserModule.env);
            var t1 = await view.CoreWebView2.CallDevToolsProtocolMethodAsync("Page.captureScreenshot", "{}");
            var result = (ScreenshotData)JsonSerializer.Deserialize(t1, typeof(ScreenshotData), new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = true,
            });
            DrawingGroup drawingGroup = new DrawingGroup();
            using (DrawingContext drawingContext = drawingGroup.Open())
            {
                if (!string.IsNullOrWhiteSpace(result?.Data))
                {
                    var image = Base64ToImage(result.Data);
                    drawingContext.DrawImage(image, new Rect(0, 0, image.Width, image.Height));
                }
            }
            drawingGroup.Freeze();
            BrowserImage.Image = drawingGroup;
        }
        /// <summary>
        /// BitmapCacheOption.OnLoad reads all pixels before the stream is disposed, so the returned
        /// frame stays valid after the using block; only the first frame is used.
        /// </summary>
        private BitmapFrame Base64ToImage(String base64String)
        {
            // Convert Base64 String to byte[]
            byte[] imageBytes = System.Convert.FromBase64String(base64String);
            using (var ms = new MemoryStream(imageBytes, 0, imageBytes.Length))
            {
                var decoder = new PngBitmapDecoder(ms, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);
                return decoder.Frames[0];
            }
        }

        /// <summary>
        /// Runs a script that collects the name and value of every input element;
        /// ExecuteScriptAsync returns that array as JSON, which is read into InputElement. Each
        /// pair is URL-encoded, joined with '&amp;' after a leading '?', and the trailing '&amp;'
        /// is trimmed: inputs a=1 and b="x y" give "?a=1&amp;b=x+y", and no inputs give "?".
        /// Returns null without a control and, unlike the other helpers, does not await
        /// initialization first.
        /// </summary>
        public async Task<string> GetResponseDataFromFormPostPage()
        {
            if (WebView is { } c)
            {
                var inputs = JsonSerializer.Deserialize(await c.CoreWebView2.ExecuteScriptAsync("var inputs = document.getElementsByTagName('input');\r\nvar t = [];\r\nfor(let i = 0;i < inputs.length; i++) {\r\n    t.push({ Value: inputs[i].value, Name: inputs[i].name });\r\n}\r\nt;\r\n"), typeof(InputElement[])) as InputElement[];
                string t = "?";
                if (inputs is not null)
                {
                    foreach (var input in inputs)
                    {
                        t += $"{HttpUtility.UrlEncode(input.Name)}={HttpUtility.UrlEncode(input.Value)}&";
                    }
                }
                t = t.TrimEnd('&');
                return t;
            }
            return null;
        }

        /// <summary>
        /// Uses the DevTools Network.clearBrowserCache method, which clears the HTTP cache and
        /// leaves cookies in place.
        /// </summary>
        public async Task ClearCacheAsync()
        {
            if (WebView is { } view)
            {
                await view.EnsureCoreWebView2Async(BrowserModule.env);
                await view.CoreWebView2.CallDevToolsProtocolMethodAsync("Network.clearBrowserCache", "{}");
            }
        }
        /// <summary>
        /// Returns false only for a cookie that is not a CookieBox; without a control it returns
        /// true and does nothing.
        /// </summary>
        public async Task<bool> AddCookieAsync(ICookie Cookie)
        {
            if (WebView is { } view)
            {
                await view.EnsureCoreWebView2Async(BrowserModule.env);
                if (Cookie is CookieBox c)
                {
                    view.CoreWebView2.CookieManager.AddOrUpdateCookie(c.Cookie);
                }
                else
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Same contract as AddCookieAsync: false only for a non-CookieBox, true and no action
        /// without a control.
        /// </summary>
        public async Task<bool> DeleteCookieAsync(ICookie Cookie)
        {
            if (WebView is { } view)
            {
                await view.EnsureCoreWebView2Async(BrowserModule.env);
                if (Cookie is CookieBox c)
                {
                    view.CoreWebView2.CookieManager.DeleteCookie(c.Cookie);
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns only the cookies for the current Source URL, each wrapped in a CookieBox so it
        /// can be passed back to the add and delete helpers; an empty array without a control.
        /// </summary>
        public async Task<ICookie[]> GetAllCookiesAsync()
        {
            if (WebView is { } view)
            {
                await view.EnsureCoreWebView2Async(BrowserModule.env);
                return (await view.CoreWebView2.CookieManager.GetCookiesAsync(view.Source.AbsoluteUri)).Select<CoreWebView2Cookie, ICookie>(c => new CookieBox() { Cookie = c }).ToArray();
            }
            else
            {
                return new ICookie[0];
            }
        }
        /// <summary>
        /// Draws the captured page aligned to whole pixels and, after each render, waits for the
        /// auto-hide group's next layout pass before raising ImageChange, so listeners act once the
        /// image is on screen.
        /// </summary>
        private class SmallImage : UIElement
        {
            Drawing _Image;
            public Drawing Image { get => _Image; set { _Image = value; InvalidateVisual(); } }
            public event EventHandler ImageChange;
            public AutoHideGroup group;
            protected override void OnRender(DrawingContext drawingContext)
            {
                if (Image is null)
                {
                    base.OnRender(drawingContext);
                    return;
                }
                System.Windows.Point offset = TranslatePoint(new Point(), Application.Current.MainWindow);
                // Shifts by the fractional part of the position within the main window so the
                // drawing lands on whole pixels; at an offset of (10.4, 20.25) it translates by
                // (-0.4, 0.75).
                drawingContext.PushTransform(new TranslateTransform(0 - offset.X % 1, 1 - offset.Y % 1));
                drawingContext.DrawDrawing(Image);
                // Background priority lets this render finish before the group is re-arranged; the
                // handler hooked here fires on the group's next LayoutUpdated.
                Application.Current.Dispatcher.BeginInvoke((Action)delegate
                {
                    if (group is { })
                    {
                        group.LayoutUpdated += Updated;
                        group.InvalidateArrange();
                    }
                }, DispatcherPriority.Background);
            }
            /// <summary>
            /// Detaches itself so it fires once per hook, then raises ImageChange at Render
            /// priority.
            /// </summary>
            private void Updated(object sender, EventArgs args)
            {
                group.LayoutUpdated -= Updated;
                Application.Current.Dispatcher.BeginInvoke((Action)delegate
                {
                    ImageChange?.Invoke(this, EventArgs.Empty);
                }, DispatcherPriority.Render);
            }

        }
        /// <summary>
        /// Receives the "data" field of the protocol reply through case-insensitive
        /// deserialization.
        /// </summary>
        private class ScreenshotData
        {
            public string Data { get; set; }
        }
        /// <summary>
        /// Property names match the Name and Value keys the form script builds, since that
        /// deserialization is case-sensitive.
        /// </summary>
        private class InputElement
        {
            public string Name { get; set; }
            public string Value { get; set; }
        }
    }
}
