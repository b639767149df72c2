using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Priletra.life
{
	/// <summary>
	/// A Xaml Border with a Overlay-Color
	/// </summary>
	public class BorderWithOverlay : Border
	{
		/// <summary>
		/// DependencyProperty of OverlayColor
		/// </summary>
		public static readonly DependencyProperty OverlayColorProperty = DependencyProperty.Register("OverlayColor", typeof(Brush), typeof(BorderWithOverlay), new FrameworkPropertyMetadata(new SolidColorBrush(Colors.Transparent), FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>
		/// Overlay Color
		/// </summary>
		public Brush OverlayColor
		{
			get => (Brush)GetValue(OverlayColorProperty);
			set => SetValue(OverlayColorProperty, value);
		}

		/// <summary>
		/// Draws the overlay after the border's own rendering, so it sits on top of the background
		/// and border brush. Child content is rendered after OnRender, so it still appears above
		/// this rectangle.
		/// </summary>
		protected override void OnRender(DrawingContext dc)
		{
			base.OnRender(dc);

			// The rectangle covers the full RenderSize, including the border thickness. A null pen
			// means no outline is drawn. With the default transparent brush nothing is visible,
			// and AffectsRender redraws the overlay whenever the brush changes.
			dc.DrawRectangle(OverlayColor, null, new Rect(RenderSize));
		}

	}
}
