/*
 * Docks a WPF window to a screen edge as a shell application bar, using SHAppBarMessage so other
 * windows keep clear of it. One controller is kept per window in a static map. It wraps a
 * WindowInfo that records the window's original size limits, style, resize mode and topmost flag
 * so they can be restored on undock. DockWindow registers, moves or removes the appbar. ABSetPos
 * builds the edge rectangle in device pixels, negotiates it with the shell, converts it back to
 * DIPs and queues DoResize to apply it. A mouse-driven drag previews left or right docking in the
 * outer quarters of a screen and commits on button release. The WndProc hook re-applies the
 * position after shell notifications, moves and show/hide changes.
 */
using System;
using Raldero.Components.UI;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Forms;
using Application = System.Windows.Application;

namespace Priletra.text.ExternalApi;
public class WinApiEdgeController : ViewModelBase
{
    public enum ABEdge
    {
        Left,
        Top,
        Right,
        Bottom,
        None
    }

    /// <summary>
    /// Static registry keyed by window instance; GetControllerForWindow fills it and ABSetPos uses
    /// it to find the WindowInfo whose EdgeRect must be updated.
    /// </summary>
    private static System.Collections.Generic.Dictionary<Window, WinApiEdgeController> ControllerDictionary =
        new System.Collections.Generic.Dictionary<Window, WinApiEdgeController>();

    private WindowInfo info;
    public bool IsTopmost { get; set; } = true;
#nullable enable
    /// <summary>
    /// Screen and edge picked during the last drag move, read on button release to decide whether
    /// the dock target changed.
    /// </summary>
    private Screen lastdraggedScreen;
#nullable restore

    private ABEdge lastdraggedPosition = ABEdge.None;
    /// <summary>
    /// Static flag raised around programmatic size and position changes so the WndProc hook ignores
    /// the moves they cause.
    /// </summary>
    private static bool isResizing;

    /// <summary>
    /// Creates the controller on first request and stores it before returning, so later calls for
    /// the same window get the same instance.
    /// </summary>
    public static WinApiEdgeController GetControllerForWindow(Window window)
    {
        WinApiEdgeController controller = null;
        ControllerDictionary.TryGetValue(window, out controller);
        if (controller == null)
        {
            controller = new WinApiEdgeController(window);
            ControllerDictionary.Add(window, controller);
        }

        return controller;
    }

    /// <summary>
    /// Snapshots the window's current limits and style first. Construction is refused if the window
    /// is already in the registry.
    /// </summary>
    private WinApiEdgeController(Window window)
    {
        info = GetWindowInfo(window);
        info.EdgeController = this;
        if (ControllerDictionary.ContainsKey(window))
            throw new Exception("Fenster bereits registriert. Verwende GetControllerForWindow.");
    }

    /// <summary>
    /// Docks or undocks a window from an application bar
    /// </summary>
    /// <param name="edge">The edge to dock the window to or null if the window should be undocked.</param>
    public void DockWindow(ABEdge? edge, Screen oldScreen = null)
    {
        WinApi.APPBARDATA abd = new WinApi.APPBARDATA();
        abd.uCallbackMessage = info.CallbackId;
        abd.hWnd = new System.Windows.Interop.WindowInteropHelper(info.Window).Handle;
        abd.cbSize = Marshal.SizeOf(abd.GetType());
        var hwndAppbarWindow = System.Windows.Interop.HwndSource.FromHwnd(abd.hWnd);
        // A null edge reuses the stored edge and screen. The lookup 10 pixels inside the stored
        // screen's top-left corner returns early when that screen's bounds are no longer found
        // there.
        if (edge == null && info.Edge != ABEdge.None)
        {
            var bounds = info.Screen.Bounds;
            var resultScreen = Screen.FromPoint(new System.Drawing.Point(bounds.X + 10, bounds.Y));
            bounds = resultScreen.Bounds;
            if (!bounds.Equals(info.Screen.Bounds))
            {
                return;
            }
            edge = info.Edge;
            oldScreen = info.Screen;
        }
        else if (!info.IsRegistered && edge != WinApiEdgeController.ABEdge.None)
        {
            info.Edge = edge.Value;
            info.OriginalRect = new Rect(info.Window.Left, info.Window.Top, info.Window.RenderSize.Width, info.Window.RenderSize.Height);
        }


        // Registration path. It saves the topmost flag and MinWidth, caps the width at half the
        // screen (unbounded when no screen is known), blocks user resizing and installs the hook
        // before positioning.
        if (!info.IsRegistered && edge != ABEdge.None)
        {
            abd.uEdge = (int)info.Edge;
            info.WasTopmost = info.Window.Topmost;
            info.MinWidth = info.Window.MinWidth;
            info.Window.Topmost = false;
            info.Screen = oldScreen;
            info.Window.MaxWidth = info.Screen?.Bounds.Width / 2 ?? double.PositiveInfinity;
            info.Window.ResizeMode = ResizeMode.NoResize;

            hwndAppbarWindow.AddHook(new System.Windows.Interop.HwndSourceHook(info.WndProc));
            // ChangedScreen is true here, so ABSetPos sends ABM_NEW with a freshly registered
            // message id. That id comes back in the result and becomes CallbackId, which the hook
            // compares incoming messages against.
            WinApi.APPBARDATA appbarData = ABSetPos((ABEdge)edge, info.Window, true, oldScreen, true);

            info.CallbackId = appbarData.uCallbackMessage;
            info.IsRegistered = true;

            Changed(nameof(IsEdge));
        }
        else
        {
            // Already registered on another edge: the appbar is only repositioned through
            // ABM_QUERYPOS and ABM_SETPOS, without re-registering.
            if (edge != info.Edge && edge != ABEdge.None)
            {
                info.Edge = edge.Value;
                info.Window.MaxWidth = info.Screen?.Bounds.Width / 2 ?? double.PositiveInfinity;
                info.Window.Topmost = false;
                abd.uEdge = (int)info.Edge;
                ABSetPos(info.Edge, info.Window);
            }
            else if (info.IsRegistered)
            {
                abd.uEdge = (int)info.Edge;
                // Undock path. It removes the appbar, detaches the hook and puts back every limit,
                // style, topmost flag and resize mode captured when the controller was created or
                // the window was registered.
                var retVal = WinApi.SHAppBarMessage((int)WinApi.ABMsg.ABM_REMOVE, ref abd); hwndAppbarWindow.RemoveHook(new System.Windows.Interop.HwndSourceHook(info.WndProc));
                info.Window.MaxWidth = info.MaxWidth;
                info.Window.MinWidth = info.MinWidth;
                info.Window.MinHeight = info.MinHeight;
                info.Window.MaxHeight = info.MaxHeight;
                info.Window.WindowStyle = info.OriginalStyle;
                info.Window.Topmost = info.WasTopmost;
                info.Window.ResizeMode = info.OriginalResizeMode;
                // EdgeRect is set to the original rectangle, so any DoResize triggered by a later
                // move also targets the undocked size.
                info.EdgeRect = info.OriginalRect;
                // Queued at ApplicationIdle with edge None, so DoResize leaves the restored
                // minimum sizes alone and only sets size and position.
                Application.Current.Dispatcher.BeginInvoke(() => { DoResize(info.Window, info.OriginalRect, ABEdge.None); }, 
                    System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                info.IsRegistered = false;
                Changed(nameof(IsEdge));
            }
        }
    }

    /// <summary>
    /// Toggles docking: a docked window is undocked. A floating one goes to the left or right edge
    /// of the screen holding its centre. Returns without change when no DPI transform is available,
    /// for example before the window has a presentation source.
    /// </summary>
    internal void DockWindowNearest()
    {
        if(IsEdge)
        {
            DockWindow(ABEdge.None);
            return;
        }
        var source = PresentationSource.FromVisual(info.Window);
        var dpiMatrixTransform = source?.CompositionTarget?.TransformToDevice;
        var dpiMatrixTransformFromDevice = source?.CompositionTarget?.TransformFromDevice;
        if(dpiMatrixTransform == null || dpiMatrixTransformFromDevice == null)
        {
            return;
        }
        double dpiX = dpiMatrixTransform.Value.M11;
        double dpiY = dpiMatrixTransform.Value.M22;
        var left = info.Window.Left * dpiX;
        var top = info.Window.Top * dpiY;
        var width = info.Window.Width * dpiX;
        var height = info.Window.Height * dpiY;
        // Window centre in device pixels. For example, at scale 1.5 with Left 100 and Width 400
        // DIP, X is 150 + 300 = 450.
        var point = new System.Drawing.Point(Convert.ToInt32((width / 2) + left), Convert.ToInt32(height / 2 + top));
        var screen = Screen.FromPoint(point);
        // Chooses the nearer vertical edge by comparing the centre with the screen's midpoint.
        // With a 1920-wide screen at X 0, a centre at 450 is below 960, so the window docks left.
        if(point.X < (screen.Bounds.Left + (screen.Bounds.Width / 2.0)))
        {
            DockWindow(ABEdge.Left, screen);
        } else
        {
            DockWindow(ABEdge.Right, screen);
        }
    }

    public bool IsEdge
    {
        get { return info.IsRegistered; }
    }

    protected override bool ChangeTrackingEnabled => false;

    private static WindowInfo GetWindowInfo(Window appbarWindow)
    {
        WindowInfo info = null;
        info = new WindowInfo()
        {
            CallbackId = 0,
            Edge = ABEdge.None,
            IsRegistered = false,
            Window = appbarWindow,
            MinWidth = appbarWindow.MinWidth,
            MaxWidth = appbarWindow.MaxWidth,
            MaxHeight = appbarWindow.MaxHeight,
            MinHeight = appbarWindow.MinHeight,
            WasTopmost = appbarWindow.Topmost,
            OriginalStyle = appbarWindow.WindowStyle,
            OriginalResizeMode = appbarWindow.ResizeMode
        };
        return info;
    }

    /// <summary>
    /// Starts a drag by capturing the mouse, so move and button-up events keep reaching the window
    /// while the cursor is outside it.
    /// </summary>
    internal void DragMove()
    {
        this.info.Window.MouseMove += DragMoveEventHandler;
        this.info.Window.MouseLeftButtonUp += MouseLeftButtonUpHandler;

        this.info.Window.CaptureMouse();
        System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Hand;
    }

    private void MouseLeftButtonUpHandler(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        this.info.Window.MouseMove -= DragMoveEventHandler;
        this.info.Window.MouseLeftButtonUp -= MouseLeftButtonUpHandler;
        this.info.Window.ReleaseMouseCapture();
        // DoResize raises MinHeight to the docked height for left and right edges. An unchanged
        // MinHeight therefore means the last drag step restored the floating size in the middle
        // zone. The edge is then cleared so that DockWindow sees Left as a different edge and
        // repositions the window instead of unregistering it.
        if (this.info.Window.MinHeight == this.info.MinHeight)
        {

            info.OriginalRect = new Rect(info.Window.Left, info.Window.Top, info.OriginalRect.Width, info.OriginalRect.Height);
            info.Edge = ABEdge.None;
            this.DockWindow(ABEdge.Left);
        }
        else if (!ABEdge.None.Equals(lastdraggedPosition) && !lastdraggedPosition.Equals(info.Edge)
            || !object.Equals(lastdraggedScreen?.Bounds, info.Screen?.Bounds))
        {
            // A drop in an outer quarter of another edge or another screen commits that target.
            // ABM_REMOVE and ABM_NEW are sent only when the screen bounds differ.
            info.Edge = lastdraggedPosition;
            info.Window.MaxWidth = lastdraggedScreen?.Bounds.Width / 2 ?? double.PositiveInfinity;

            ABSetPos(info.Edge, info.Window, true, lastdraggedScreen, 
                !object.Equals(lastdraggedScreen?.Bounds, info.Screen?.Bounds));
            info.Screen = lastdraggedScreen;
        } else
        {
            // Dropped on the current edge and screen: the window snaps back to its registered
            // rectangle.
            ABSetPos(info.Edge, info.Window);
        }
        System.Windows.Input.Mouse.OverrideCursor = null;
    }

    private void DragMoveEventHandler(object sender, System.Windows.Input.MouseEventArgs e)
    {
        if (e.LeftButton != System.Windows.Input.MouseButtonState.Pressed) return;
        var source = PresentationSource.FromVisual(info.Window);
        var dpiMatrixTransform = source.CompositionTarget.TransformToDevice;
        var dpiMatrixTransformFromDevice = source.CompositionTarget.TransformFromDevice;
        double dpiX = dpiMatrixTransform.M11;
        double dpiY = dpiMatrixTransform.M22;
        var left = info.Window.Left * dpiX;
        var top = info.Window.Top * dpiY;
        var screenMousePoint = e.GetPosition(info.Window);
        // Cursor position in device pixels. For example, at scale 1.5 with window Left 100 DIP and
        // cursor 20 DIP inside it, x = 30 + 150 = 180.
        var x = screenMousePoint.X * dpiX + left;
        var y = screenMousePoint.Y * dpiY + top;
        var result = Screen.FromPoint(new System.Drawing.Point(Convert.ToInt32(x), Convert.ToInt32(y)));
        // The outer quarters of the screen under the cursor act as dock zones. On a 1920-pixel
        // screen at X 0, x below 480 previews left and x above 1440 previews right. Previews pass
        // UpdateWinApi false, so the shell reservation is unchanged until release.
        if( (x - result.Bounds.Left) < (result.Bounds.Width / 4.0) )
        {
            lastdraggedPosition = ABEdge.Left;
            lastdraggedScreen = result;
            info.Window.MaxWidth = info.Screen?.Bounds.Width / 2 ?? double.PositiveInfinity;
            ABSetPos(ABEdge.Left, info.Window, false, result);
            return;
        } else if((x - result.Bounds.Left) > (result.Bounds.Width * 3.0 / 4.0))
        {
            lastdraggedPosition = ABEdge.Right;
            lastdraggedScreen = result;
            info.Window.MaxWidth = info.Screen?.Bounds.Width / 2 ?? double.PositiveInfinity;
            ABSetPos(ABEdge.Right, info.Window, false, result);
            return;
        }
        // Middle zone: the window returns to its original size and limits. It is centred
        // horizontally on the cursor and placed 10 DIPs above it so it follows the pointer as a
        // floating window.
        isResizing = true;
        info.Window.MinHeight = info.MinHeight;
        info.Window.MaxWidth = info.MaxWidth;
        info.Window.Width = info.OriginalRect.Width;
        info.Window.Height = info.OriginalRect.Height;
        info.Window.Left = Convert.ToDouble(dpiMatrixTransformFromDevice.Transform(new Point((double)Convert.ToInt32(x),0)).X - (info.OriginalRect.Width/2));
        info.Window.Top = Convert.ToDouble(dpiMatrixTransformFromDevice.Transform(new Point((double)Convert.ToInt32(y),0)).X - (10));
        isResizing = false;
    }

    /// <summary>
    /// Initializes the application bar window object.
    /// </summary>
    /// <param name="edge">The appbar edge, that the appbar window should be docked to</param>
    /// <returns>the handle for the related APPBARDATA structure</returns>
    private static WinApi.APPBARDATA ABSetPos(ABEdge edge, Window appbarWindow, bool UpdateWinApi = true, Screen Screen = null, bool ChangedScreen = false, int Delay = 10)
    {
        // Works in device pixels because the shell appbar rectangle is in physical pixels, while
        // WPF Left, Top and sizes are in DIPs.
        System.Windows.Media.Matrix dpiMatrixTransform = PresentationSource.FromVisual(appbarWindow).CompositionTarget.TransformToDevice;
        double dpiX = dpiMatrixTransform.M11;
        double dpiY = dpiMatrixTransform.M22;
        var left = appbarWindow.Left * dpiX;
        var top = appbarWindow.Top * dpiY;
        var actualWidth = appbarWindow.ActualWidth * dpiX;
        var actualHeight = appbarWindow.ActualHeight * dpiY;
        // With no screen given, the screen holding the point just inside the window's top-left
        // corner is used.
        if (Screen == null)
            Screen = System.Windows.Forms.Screen.FromPoint(new System.Drawing.Point(Convert.ToInt32(left + 1), Convert.ToInt32(top + 1)));

        WinApi.APPBARDATA abd = new WinApi.APPBARDATA();

        abd.cbSize = Marshal.SizeOf<WinApi.APPBARDATA>(abd);
        abd.hWnd = new System.Windows.Interop.WindowInteropHelper(appbarWindow).Handle;
        abd.uEdge = Convert.ToInt32(edge);
        var dpiMatrixTransformFromDevice = PresentationSource.FromVisual(appbarWindow).CompositionTarget.TransformFromDevice;
        Vector sideSize = new Vector(actualWidth, actualHeight);
        

        Vector vectorPrimaryScreen = new Vector(Screen.Bounds.Width, Screen.Bounds.Height);
        Vector vectorOriginScreen = new Vector(Screen.Bounds.Left, Screen.Bounds.Top);
        // Left and right bars span the full screen height with the window's width. Top and bottom
        // bars span the full width with its height. Coordinates are relative to the screen here
        // and are offset by its origin below.
        if (abd.uEdge == Convert.ToInt32(ABEdge.Left) || abd.uEdge == Convert.ToInt32(ABEdge.Right))
        {
            abd.rc.top = 0;
            abd.rc.bottom = Convert.ToInt32(vectorPrimaryScreen.Y);
            if (abd.uEdge == Convert.ToInt32(ABEdge.Left))
            {
                abd.rc.left = 0;
                abd.rc.right = Convert.ToInt32(Math.Round(sideSize.X));
            }
            else
            {
                abd.rc.right = Convert.ToInt32(vectorPrimaryScreen.X);
                abd.rc.left = abd.rc.right - Convert.ToInt32(Math.Round(sideSize.X));
            }
        }
        else
        {
            abd.rc.left = 0;
            abd.rc.right = Convert.ToInt32(vectorPrimaryScreen.X);
            if (abd.uEdge == Convert.ToInt32(ABEdge.Top))
            {
                abd.rc.top = 0;
                abd.rc.bottom = Convert.ToInt32(Math.Round(sideSize.Y));
            }
            else
            {
                abd.rc.bottom = Convert.ToInt32(vectorPrimaryScreen.Y);
                abd.rc.top = abd.rc.bottom - Convert.ToInt32(Math.Round(sideSize.Y));
            }
        }

        // Shifts the rectangle onto the chosen screen. For example, a 500-pixel right bar on a
        // 1920x1080 screen at X 1920 ends as left 3340, right 3840, top 0, bottom 1080.
        abd.rc.top += Convert.ToInt32(vectorOriginScreen.Y);
        abd.rc.bottom += Convert.ToInt32(vectorOriginScreen.Y);
        abd.rc.right += Convert.ToInt32(vectorOriginScreen.X);
        abd.rc.left += Convert.ToInt32(vectorOriginScreen.X);

        if (UpdateWinApi)
        {
            var rc = new WinApi.RECT()
            {
                bottom = abd.rc.bottom,
                left = abd.rc.left,
                right = abd.rc.right,
                top = abd.rc.top
            };
            // A screen change or first registration re-creates the appbar; otherwise ABM_QUERYPOS
            // lets the shell adjust the proposed rectangle for other bars.
            if (ChangedScreen)
            {
                WinApi.SHAppBarMessage((int)WinApi.ABMsg.ABM_REMOVE, ref abd);
                abd.uCallbackMessage = WinApi.RegisterWindowMessage("AppBarMessage");
                WinApi.SHAppBarMessage((int)WinApi.ABMsg.ABM_NEW, ref abd);
            }
            else
            {
                WinApi.SHAppBarMessage((int)WinApi.ABMsg.ABM_QUERYPOS, ref abd);
            }

            // Moves the rectangle by the shell's adjustment. For example, proposed left 0 and
            // right 500, returned as left 48 and right 500, become left 48 and right 548 before
            // ABM_SETPOS.
            int ComplWidth = abd.rc.left - (rc.right - abd.rc.right);
            int ComlWidht = abd.rc.right - (rc.left - abd.rc.left);
            abd.rc.left = ComplWidth;
            abd.rc.right = ComlWidht;
            WinApi.SHAppBarMessage((int)WinApi.ABMsg.ABM_SETPOS, ref abd);
        }

        // Converts the final pixel rectangle back to DIPs for WPF.
        var transformed = dpiMatrixTransformFromDevice.Transform(new Point(abd.rc.left, abd.rc.top));
        var transformedsize = dpiMatrixTransformFromDevice.Transform(new Vector(abd.rc.right - abd.rc.left, abd.rc.bottom - abd.rc.top));
        var resizeRect = new Rect(transformed, new Size(Convert.ToInt32(transformedsize.X), Convert.ToInt32(transformedsize.Y)));
        // The stored EdgeRect lets the hook snap the window back to this rectangle after any later
        // move.
        ControllerDictionary.TryGetValue(appbarWindow, out var ect);
        if (ect != null)
        {
            ect.info.EdgeRect = resizeRect;
        }
        // Resizing is queued on the dispatcher rather than done inline, because this method also
        // runs from inside the window procedure.
        Application.Current.Dispatcher.BeginInvoke(() => { DoResize(appbarWindow, resizeRect, edge); },
            System.Windows.Threading.DispatcherPriority.Normal);

        return abd;

    }

    /// <summary>
    /// Applies a rectangle to the window with isResizing raised, so the moves it causes are not
    /// treated as user moves by the hook.
    /// </summary>
    static void DoResize(Window appbarWindow, Rect rect, ABEdge edge)
    {
        isResizing = true;
        // Docked sides fix the cross dimension through the minimum size. Edge None leaves minimum
        // sizes untouched.
        if (edge == ABEdge.Right || edge == ABEdge.Left)
        {
            appbarWindow.MinWidth = 0;
            appbarWindow.MinHeight = rect.Height;
        }
        else if (edge == ABEdge.Bottom || edge == ABEdge.Top)
        {
            appbarWindow.MinHeight = 0;
            appbarWindow.MinWidth = rect.Width;
        }
        // Shifts Left by one first when it already matches, so the final assignment to Left is
        // always a change of value.
        if (appbarWindow.Left == rect.Left)
            appbarWindow.Left = appbarWindow.Left - 1;
        appbarWindow.Width = rect.Width;
        appbarWindow.Height = rect.Height;
        appbarWindow.Top = rect.Top;
        appbarWindow.Left = rect.Left;
        isResizing = false;
    }
    /// <summary>
    /// Window info class, stores the attributes of a window
    /// </summary>
    class WindowInfo
    {
        public WinApiEdgeController EdgeController { get; set; }
        /// <summary>
        /// the current docking edge or None if not docked
        /// </summary>
        public ABEdge Edge { get; set; }
        /// <summary>
        /// the window instance
        /// </summary>
        public Window Window { get; set; }
        /// <summary>
        /// the original maximal width of the window
        /// </summary>
        public double MaxWidth { get; set; }
        /// <summary>
        /// the original minimal width of the window
        /// </summary>
        public double MinWidth { get; set; }
        /// <summary>
        /// the window's original max. height
        /// </summary>
        public double MaxHeight { get; set; }
        /// <summary>
        /// the window's original min. height
        /// </summary>
        public double MinHeight { get; set; }
        /// <summary>
        /// the windows original dimension
        /// </summary>
        public Rect OriginalRect { get; set; }
        /// <summary>
        /// the window callback-Id of appbar messages
        /// </summary>
        public int CallbackId { get; set; }
        /// <summary>
        /// returns true, if the window is currently registered as appbar
        /// </summary>
        public bool IsRegistered { get; set; }
        /// <summary>
        /// returns true, if the window was set as topmost before
        /// </summary>
        public bool WasTopmost { get; set; }
        /// <summary>
        /// the window original style stored to be restore it when undocked
        /// </summary>
        public WindowStyle OriginalStyle { get; set; }
        /// <summary>
        /// the window's current screen
        /// </summary>
        public Screen Screen { get; set; }
        /// <summary>
        /// the original resize mode of the window
        /// </summary>
        public ResizeMode OriginalResizeMode { get; set; }

        /// <summary>
        /// Last rectangle computed by ABSetPos, or the original rectangle after undock; WM_MOVE
        /// snaps the window back to it.
        /// </summary>
        public Rect EdgeRect { get; set; }
        /// <summary>
        /// Edge remembered while the window is hidden, so it can be re-registered when shown or
        /// moved again.
        /// </summary>
        private ABEdge LastEdge { get; set; }

        /// <summary>
        /// WndProc to handle appbar messages
        /// </summary>
        public IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // The shell sends the registered callback message; ABN_POSCHANGED means the docking
            // area changed, so the bar recomputes its position on the same edge.
            if (msg == CallbackId)
            {
                if (wParam.ToInt32() == Convert.ToInt32(WinApi.ABNotify.ABN_POSCHANGED))
                {
                    WinApiEdgeController.ABSetPos(Edge, Window);
                    handled = true;
                }
            }
            else if (msg == WinApi.WM_SYSCOMMAND)
            {
                // The low four bits of a WM_SYSCOMMAND value are masked off before comparing it
                // with SC_MOVE.
                var command = wParam.ToInt32() & 0xFFF0;
                if (command == WinApi.SC_MOVE && !WinApiEdgeController.isResizing)
                {
                    // A system move started with the left button becomes the custom drag. The
                    // command is marked handled either way, so the default move loop does not run.
                    if ((System.Windows.Forms.Control.MouseButtons & MouseButtons.Left) == MouseButtons.Left)
                    {
                        this.EdgeController.DragMove();
                    }
                    handled = true;
                }
            }
            else if (msg == WinApi.WM_MOVE)
            {
                // Moves caused by DoResize or the drag handler are ignored here.
                if (WinApiEdgeController.isResizing) return (0);
                // After a hide cleared the edge, the next move restores the remembered edge and
                // registers the appbar again with ABM_NEW.
                if (Edge == ABEdge.None && LastEdge != ABEdge.None)
                {
                    this.Edge = LastEdge;
                    this.LastEdge = ABEdge.None;
                    WinApiEdgeController.ABSetPos(Edge, this.Window, true, null,true);
                }
                else
                {
                    // Any other move is undone by queuing a resize back to EdgeRect, which keeps a
                    // docked window pinned.
                    Application.Current.Dispatcher.BeginInvoke(() => { DoResize(Window, EdgeRect, Edge);},
                        System.Windows.Threading.DispatcherPriority.Normal);
                }
            }
            else if (msg == WinApi.WM_EXITSIZEMOVE)
            {
                handled = true;
            }
            else if (msg == WinApi.WM_SHOWWINDOW)
            {
                // A zero wParam means the window is being hidden. The edge is parked in LastEdge
                // and the appbar removed so its screen space is freed, while IsRegistered stays
                // true.
                if (wParam.Equals(IntPtr.Zero))
                {
                    LastEdge = this.Edge;
                    this.Edge = ABEdge.None;
                    WinApi.APPBARDATA abd = new WinApi.APPBARDATA();
                    abd.uCallbackMessage = this.CallbackId;
                    abd.hWnd = new System.Windows.Interop.WindowInteropHelper(Window).Handle;
                    abd.cbSize = Marshal.SizeOf(abd.GetType());
                    WinApi.SHAppBarMessage((int)WinApi.ABMsg.ABM_REMOVE, ref abd);
                }
                else if (LastEdge != ABEdge.None)
                {
                    // Shown again after a hide: the remembered edge is restored and the appbar
                    // re-created.
                    this.Edge = LastEdge;
                    this.LastEdge = ABEdge.None;
                    WinApiEdgeController.ABSetPos(Edge, this.Window, true, null, true);
                }
                handled = true;
            }

            return IntPtr.Zero;
        }
    }
}
