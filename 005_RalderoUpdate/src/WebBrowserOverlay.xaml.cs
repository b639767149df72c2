/*
 * A separate top-level window that lies over a placement element inside its owner window. It shows
 * only while both the owner and the element are visible, and it is moved and resized in screen
 * pixels whenever the element's size or the owner's location changes. When the overlay closes
 * without being cancelled, it also closes the owner.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace Raldero.Update
{
	/// <summary>
	/// Interaction logic for WebBrowserOverlay.xaml
	/// </summary>
	public partial class WebBrowserOverlay : Window
	{
		[DllImport("user32.dll")]
		public static extern bool MoveWindow(IntPtr hWnd, int x, int y, int nWidth, int nHeight,
		  bool bRepaint);

		private FrameworkElement _placementTarget;
		public WebBrowserOverlay(FrameworkElement placementTarget)
		{
			InitializeComponent();
			_placementTarget = placementTarget;
			// The owner is the window that contains the placement element, which keeps the overlay
			// above it and minimized along with it.
			var window = GetWindow(placementTarget);
			this.Owner = window;
			placementTarget.SizeChanged += (_, __) => OnSizeLocationChanged();
			window.LocationChanged += (_, __) => OnSizeLocationChanged();
			window.IsVisibleChanged += (_, __) => OnVisibilityChanged();
			placementTarget.IsVisibleChanged += (_, __) => OnVisibilityChanged();
			// This call aligns the overlay's visibility with the current state at creation,
			// because the handlers above fire only on later changes.
			OnVisibilityChanged();
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);
			// The owner is closed only if no handler cancelled the close; BeginInvoke defers this
			// until the overlay has finished closing.
			if (e.Cancel == false)
				Dispatcher.BeginInvoke(new Action(() => this.Owner.Close()));
		}
		private void OnVisibilityChanged()
		{
			if (Owner.IsVisible && _placementTarget.IsVisible)
			{
				if (!IsVisible)
				{
					Show();
					// The position is set after Show, because the overlay has a window handle to
					// move only once it is shown.
					OnSizeLocationChanged();
				}
			}
			else
			{
				if (IsVisible)
				{
					Hide();
				}
			}
		}

		private void OnSizeLocationChanged()
		{
			// The element's top-left corner is taken in owner coordinates, then both corners are
			// converted to screen pixels, so DPI scaling also applies to the size. For example,
			// 200 wide at 150% becomes 300 pixels.
			var placement = _placementTarget.TranslatePoint(new System.Windows.Point(), Owner);
			var size = new System.Windows.Point(_placementTarget.ActualWidth, _placementTarget.ActualHeight);
			var Location = Owner.PointToScreen(placement);
			var Size = Owner.PointToScreen(placement + (Vector)size) - Location;
			// Before the overlay has a presentation source there is no handle, so the move is
			// skipped.
			if (PresentationSource.FromVisual(this) != null)
				MoveWindow(((HwndSource)PresentationSource.FromVisual(this)).Handle, (int)Math.Round(Location.X), (int)Math.Round(Location.Y), (int)Math.Round(Size.X), (int)Math.Round(Size.Y), true);
		}
	}
}
