/*
 * Declares the Win32 calls and constants for three jobs: docking a window as a shell app bar
 * through SHAppBarMessage with an APPBARDATA block, following foreground changes through a
 * WinEvent hook plus window, thread and class lookups, and pasting by synthesizing Ctrl+V. The
 * structs, enums and signatures mirror native layouts, so field order, types and enum values must
 * match the Win32 definitions.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Priletra.text.ExternalApi;

/// <summary>
/// Win32 declarations used by the app bar docking, the foreground window tracking and the paste
/// into the previously active window.
/// </summary>
internal static class WinApi
{
    public const int WM_MOVE = 0x0003;
    public const int WM_SHOWWINDOW = 0x0018;
    public const int WM_SYSCOMMAND = 0x0112;
    public const int WM_EXITSIZEMOVE = 0x0232;
    public const int SC_MOVE = 0xF010;

    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    /// <summary>
    /// Passed by ref to SHAppBarMessage; cbSize must hold the marshalled size of this struct, and
    /// depending on the message the shell reads uEdge and rc or writes rc back.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct APPBARDATA
    {
        public int cbSize;
        public IntPtr hWnd;
        public int uCallbackMessage;
        public int uEdge;
        public RECT rc;
        public IntPtr lParam;
    }

    /// <summary>
    /// Values count up from ABM_NEW = 0, so ABM_SETPOS is 3; inserting or reordering a member would
    /// send the wrong message.
    /// </summary>
    public enum ABMsg
    {
        ABM_NEW = 0,
        ABM_REMOVE,
        ABM_QUERYPOS,
        ABM_SETPOS,
        ABM_GETSTATE,
        ABM_GETTASKBARPOS,
        ABM_ACTIVATE,
        ABM_GETAUTOHIDEBAR,
        ABM_SETAUTOHIDEBAR,
        ABM_WINDOWPOSCHANGED,
        ABM_SETSTATE
    }

    public enum ABNotify
    {
        ABN_STATECHANGE = 0,
        ABN_POSCHANGED,
        ABN_FULLSCREENAPP,
        ABN_WINDOWARRANGE
    }

    /// <summary>
    /// The native hook keeps only a function pointer, so the delegate passed to SetWinEventHook
    /// must stay referenced while the hook is active, or the garbage collector may free it.
    /// </summary>
    public delegate void WinEventProcDelegate(IntPtr hWinEventHook, uint eventType, IntPtr hwnd, int idObject, int idChild, uint dwEventThread, uint dwmsEventTime);

    [DllImport("shell32.dll")]
    public static extern uint SHAppBarMessage(int dwMessage, ref APPBARDATA pData);

    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    public static extern int RegisterWindowMessage(string msg);

    [DllImport("user32.dll")]
    public static extern IntPtr GetForegroundWindow();

    [DllImport("user32.dll")]
    public static extern bool SetForegroundWindow(IntPtr hWnd);

    [DllImport("user32.dll")]
    public static extern uint GetWindowThreadProcessId(IntPtr hWnd, ref uint lpdwProcessId);

    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    public static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

    [DllImport("user32.dll")]
    public static extern IntPtr SetWinEventHook(uint eventMin, uint eventMax, IntPtr hmodWinEventProc, WinEventProcDelegate lpfnWinEventProc, uint idProcess, uint idThread, uint dwFlags);

    [DllImport("user32.dll")]
    private static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, UIntPtr dwExtraInfo);

    private const byte VK_CONTROL = 0x11;
    private const byte VK_V = 0x56;
    private const uint KEYEVENTF_KEYUP = 0x0002;

    /// <summary>Presses Ctrl+V in the window that has the focus.</summary>
    public static void SendCtrlVtoActiveWindow()
    {
        // Ctrl goes down before V and comes up after it, so the target sees V pressed while Ctrl
        // is held.
        keybd_event(VK_CONTROL, 0, 0, UIntPtr.Zero);
        keybd_event(VK_V, 0, 0, UIntPtr.Zero);
        keybd_event(VK_V, 0, KEYEVENTF_KEYUP, UIntPtr.Zero);
        keybd_event(VK_CONTROL, 0, KEYEVENTF_KEYUP, UIntPtr.Zero);
    }
}
