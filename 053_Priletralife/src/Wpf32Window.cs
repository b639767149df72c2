/*
 * Wraps a WPF window's native handle as a Windows Forms IWin32Window, so Windows Forms APIs can
 * use it as an owner.
 */
using System;
using System.Windows;
using System.Windows.Interop;

namespace Priletra.life {

	public class Wpf32Window : System.Windows.Forms.IWin32Window {

		private readonly nint _Handle;

		public Wpf32Window( Window WpfWindow ) {
			this._Handle = new WindowInteropHelper( WpfWindow ).Handle;
		}

		public nint Handle => this._Handle;
	}
}
