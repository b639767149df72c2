/*
 * Sets a string shell property on a window through TaskbarNativeMethods, taking either a raw
 * handle or a WPF Window.
 */
using Microsoft.WindowsAPICodePack.Taskbar;
using System;
using System.Windows;
using System.Windows.Interop;

namespace Microsoft.WindowsAPICodePack.Shell.PropertySystem
{
    public static class WindowProperties
    {
        public static void SetWindowProperty(IntPtr windowHandle, PropertyKey propKey, string value)
        {
            TaskbarNativeMethods.SetWindowProperty(windowHandle, propKey, value);
        }

        public static void SetWindowProperty(Window window, PropertyKey propKey, string value)
        {
            // WindowInteropHelper.Handle is zero until the window's source is created, so calling
            // this before the window is shown passes a zero handle.
            WindowInteropHelper windowInteropHelper = new WindowInteropHelper(window);

            TaskbarNativeMethods.SetWindowProperty(windowInteropHelper.Handle, propKey, value);
        }
    }
}
