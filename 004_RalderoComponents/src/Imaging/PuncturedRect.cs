using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Raldero.Components.Imaging
{
    // Written from its caller (CroppingAdorner's crop mask): no part holds this type.

    /// <summary>
    /// Shape that fills RectExterior except for the hole RectInterior, so only the area outside the
    /// crop rectangle is covered.
    /// </summary>
    public class PuncturedRect : Shape
    {
        public static readonly DependencyProperty RectInteriorProperty = DependencyProperty.Register(nameof(RectInterior), typeof(Rect), typeof(PuncturedRect),
            new FrameworkPropertyMetadata(new Rect(0, 0, 0, 0), FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty RectExteriorProperty = DependencyProperty.Register(nameof(RectExterior), typeof(Rect), typeof(PuncturedRect),
            new FrameworkPropertyMetadata(new Rect(0, 0, double.MaxValue, double.MaxValue), FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender));

        public Rect RectInterior
        {
            get => (Rect)GetValue(RectInteriorProperty);
            set => SetValue(RectInteriorProperty, value);
        }

        public Rect RectExterior
        {
            get => (Rect)GetValue(RectExteriorProperty);
            set => SetValue(RectExteriorProperty, value);
        }

        protected override Geometry DefiningGeometry
            => new CombinedGeometry(GeometryCombineMode.Exclude, new RectangleGeometry(RectExterior), new RectangleGeometry(RectInterior));
    }
}
