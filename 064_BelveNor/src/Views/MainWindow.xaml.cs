/*
 * Main window that lets its MainWindowManager center it on the current monitor's work area and
 * check whether it is centered. Once a MainWindowViewModel arrives as DataContext, the window
 * stores that view model's manager and hands it the two actions. Both actions query the monitor
 * through user32 and compute the centered position the same way. Closing and closed events are
 * forwarded to the manager, and closing the window ends the application.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using DevExpress.Xpf.Core;
using Prism.Ioc;
using BelveNor.Services;
using BelveNor.ViewModels;

namespace BelveNor.Views;

public partial class MainWindow : ThemedWindow
{
    #region fields

    private MainWindowManager MainWindowManager;

    #endregion
    #region Effects DLL imports

    [DllImport("user32.dll")]
    private static extern IntPtr MonitorFromWindow(IntPtr hwnd, uint dwFlags);

    [DllImport("user32.dll")]
    private static extern bool GetMonitorInfo(HandleRef monitorHandle, ref MonitorInfo mInfo);

    [DllImport("User32.dll")]
    private static extern bool MoveWindow(IntPtr handle, int x, int y, int width, int height, bool redraw);

    #endregion

    public MainWindow()
    {
        InitializeComponent();
        // The manager is only known once the view model is set, so it is picked up from the first
        // DataContext change that brings a MainWindowViewModel.
        DataContextChanged += SetManager;
    }

    private void SetManager(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (e.NewValue is MainWindowViewModel mwvm)
        {
            // Unsubscribes so later DataContext changes do not replace the manager or its actions.
            DataContextChanged -= SetManager;
            MainWindowManager = mwvm.Manager;
            MainWindowManager.CenterWindowAction = CenterWindow;
            MainWindowManager.IsWindowCenteredAction = IsWindowCentered;
        }

    }

    private void CenterWindow()
    {
        if (MainWindowManager == null)
            return;
        using ITracer Tracer = MainWindowManager?.Log?.Tracer(null, "CenterWindow");

        WindowInteropHelper wih = new(this);
        var monitor = MonitorFromWindow(wih.Handle, 2);
        // Size must hold the struct's byte count: 4 for Size, 16 for each of the two rects and 4
        // for Flags, 40 in all.
        MonitorInfo mInfo = new() { Size = 40 };
        GetMonitorInfo(new HandleRef(this, monitor), ref mInfo);
        var workingArea = new Int32Rect(mInfo.WorkArea.Left, mInfo.WorkArea.Top, mInfo.WorkArea.Right - mInfo.WorkArea.Left, mInfo.WorkArea.Bottom - mInfo.WorkArea.Top);
        // Offsets are measured from the work area's Left/Top, so the window is centered on its own
        // monitor.
        var x = workingArea.X + (workingArea.Width - (int)MainWindowManager.Width) / 2;
        var y = workingArea.Y + (workingArea.Height - (int)MainWindowManager.Height) / 2;
        // Moves and resizes the window to the manager's Width and Height; with a work area of
        // 0,0,1920x1040 and a size of 1200x800, the window lands at 360,120.
        _ = MoveWindow(wih.Handle, x, y, (int)MainWindowManager.Width, (int)MainWindowManager.Height, true);
    }
    private bool IsWindowCentered()
    {
        if (MainWindowManager == null)
            return true;
        using ITracer Tracer = MainWindowManager?.Log?.Tracer(null, "IsWindowCentered");

        WindowInteropHelper wih = new(this);
        var monitor = MonitorFromWindow(wih.Handle, 2);
        MonitorInfo mInfo = new() { Size = 40 };
        GetMonitorInfo(new HandleRef(this, monitor), ref mInfo);
        var workingArea = new Int32Rect(mInfo.WorkArea.Left, mInfo.WorkArea.Top, mInfo.WorkArea.Right - mInfo.WorkArea.Left, mInfo.WorkArea.Bottom - mInfo.WorkArea.Top);
        var x = workingArea.X + (workingArea.Width - (int)Width) / 2;
        var y = workingArea.Y + (workingArea.Height - (int)Height) / 2;
        // IsNormal rejects NaN, infinities and zero, so an unplaced window or one at Left or Top 0
        // counts as not centered; otherwise a gap of less than 5 units on each axis counts as
        // centered.
        return double.IsNormal(Left) && double.IsNormal(Top) && Math.Abs(Left - x) < 5 && Math.Abs(Top - y) < 5;
    }

    protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
        using ITracer Tracer = MainWindowManager.Log?.Tracer(null, "OnClosing");

        base.OnClosing(e);
        // The manager sees shutdown twice: here with cancellable arguments, and again from
        // OnClosed with plain event arguments.
        MainWindowManager.OnShuttingDown(e);
    }

    protected override void OnClosed(EventArgs e)
    {
        using ITracer Tracer = MainWindowManager.Log?.Tracer(null, "OnClosed");

        base.OnClosed(e);
        MainWindowManager.OnShuttingDown(e);
        Application.Current?.Shutdown();
    }

    [System.Runtime.InteropServices.StructLayout(LayoutKind.Sequential)]
    internal struct MonitorInfo
    {
        public int Size;
        public RectStruct Monitor;
        public RectStruct WorkArea;
        public uint Flags;
    }

    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
    public struct RectStruct
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }


}
