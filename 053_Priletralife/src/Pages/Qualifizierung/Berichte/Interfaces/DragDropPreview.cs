/*
 * Draws a floating copy of a dragged element in the adorner layer of the drop surface. Either
 * constructor paints the element into a rectangle through a VisualBrush and records where the
 * pointer was, both in the surface and in the element. It then adds itself to the layer at once.
 * While dragging, the caller passes pointer points to UpdatePosition, which makes the layer ask
 * GetDesiredTransform for a new offset. Destroy takes the preview off the layer.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Priletra.life.Pages.Qualifizierung.Berichte.Interfaces;

/// <summary>
/// Vorschaufenster für Drag&Drop Vorgänge
/// </summary>
public class DragDropPreview : Adorner
{
    private readonly FrameworkElement Content;
    private readonly FrameworkElement DragDropParent;
    /// <summary>
    /// Latest point passed to UpdatePosition; it stays (0,0) until the first call.
    /// </summary>
    private Point Position;
    /// <summary>
    /// Pointer point in DragDropParent coordinates when the drag began; the preview's offset is
    /// measured from here.
    /// </summary>
    private readonly Point StartPosition;
    /// <summary>
    /// Grab offset, meaning where the pointer sat inside the element when the drag began.
    /// </summary>
    private readonly Point MousePosition;

    /// <summary>
    /// Neues Vorschaufenster für Drag&Drop
    /// </summary>
    /// <param name="Element">Das zu visualisierende Element</param>
    /// <param name="DragDropParent">Die Fläche für den Drag&Drop Vorgang</param>
    /// <param name="MousePosition">Die Mausposition auf dem Bildschirm</param>
    public DragDropPreview(FrameworkElement Element, FrameworkElement DragDropParent, Point MousePosition) : base(Element)
    {
        VisualBrush Brush = new(Element)
        {
            AlignmentY = AlignmentY.Top,
            AlignmentX = AlignmentX.Left,
            Stretch = Stretch.Uniform,
            Opacity = Opacity
        };
        // Before layout has run, ActualWidth and ActualHeight are 0, so the measured DesiredSize
        // is used instead.
        Rectangle Rectangle = new()
        {
            Width = Element.ActualWidth > 0 ? Element.ActualWidth : Element.DesiredSize.Width,
            Height = Element.ActualHeight > 0 ? Element.ActualHeight : Element.DesiredSize.Height
        };
        // The same screen point is converted twice: into surface coordinates for the start point
        // and into element coordinates for the grab offset.
        StartPosition = DragDropParent.PointFromScreen(MousePosition);
        this.MousePosition = Element.PointFromScreen(MousePosition);
        Rectangle.Fill = Brush;
        this.Content = Rectangle;
        this.DragDropParent = DragDropParent;
        // Requires an adorner layer above DragDropParent; the preview is visible from construction
        // on.
        AdornerLayer.GetAdornerLayer(DragDropParent).Add(this);
    }

    /// <summary>
    /// Neues Vorschaufenster für Drag&Drop
    /// </summary>
    /// <param name="Element">Das zu visualisierende Element</param>
    /// <param name="DragDropParent">Die Fläche für den Drag&Drop Vorgang</param>
    /// <param name="MouseButtonEvent">Mausbuttondruck des Benutzers</param>
    public DragDropPreview(FrameworkElement Element, FrameworkElement DragDropParent, MouseButtonEventArgs MouseButtonEvent) : base(Element)
    {
        VisualBrush Brush = new(Element)
        {
            AlignmentY = AlignmentY.Top,
            AlignmentX = AlignmentX.Left,
            Stretch = Stretch.Uniform,
            Opacity = Opacity
        };
        Rectangle Rectangle = new();
        // An explicitly set Width or Height wins. NaN means Auto, and then the rendered or desired
        // size is used, as in the other constructor.
        if (!double.IsNaN(Element.Width))
            Rectangle.Width = Element.Width;
        else
            Rectangle.Width = Element.ActualWidth > 0 ? Element.ActualWidth : Element.DesiredSize.Width;
        if (!double.IsNaN(Element.Height))
            Rectangle.Height = Element.Height;
        else
            Rectangle.Height = Element.ActualHeight > 0 ? Element.ActualHeight : Element.DesiredSize.Height;
        StartPosition = MouseButtonEvent.GetPosition(DragDropParent);
        MousePosition = MouseButtonEvent.GetPosition(Element);
        Rectangle.Fill = Brush;
        this.Content = Rectangle;
        this.DragDropParent = DragDropParent;
        AdornerLayer.GetAdornerLayer(DragDropParent).Add(this);
    }

    protected override Size MeasureOverride(Size constraint)
    {
        Content.Measure(constraint);
        return Content.DesiredSize;
    }

    protected override Size ArrangeOverride(Size finalSize)
    {
        // The content is placed at the adorner's origin at its own desired size; any movement
        // comes only from GetDesiredTransform.
        Rect Rect = new(Content.DesiredSize);
        Content.Arrange(Rect);
        return finalSize;
    }

    /// <summary>
    /// There is exactly one visual child, so the index is not checked.
    /// </summary>
    protected override Visual GetVisualChild(int index)
    {
        return Content;
    }

    protected override int VisualChildrenCount => 1;

    public override GeneralTransform GetDesiredTransform(GeneralTransform Transform)
    {
        GeneralTransformGroup Result = new();
        Result.Children.Add(base.GetDesiredTransform(Transform));
        // The left edge, Position.X minus MousePosition.X, is held between 0 and the surface width
        // minus the preview width, and then the start point is subtracted. Example: grab 10,
        // surface 500, preview 100, start 50, Position 600 gives min(600, 410)=410, max(10,
        // 410)=410, so the offset is 360.
        double TranslateX = Math.Max(MousePosition.X, Math.Min(Position.X, DragDropParent.ActualWidth - Content.ActualWidth + MousePosition.X)) - StartPosition.X;
        double TranslateY = Math.Max(MousePosition.Y, Math.Min(Position.Y, DragDropParent.ActualHeight - Content.ActualHeight + MousePosition.Y)) - StartPosition.Y;
        Result.Children.Add(new TranslateTransform(TranslateX, TranslateY));
        return Result;
    }

    public void UpdatePosition(Point Point)
    {
        Position = Point;
        // Update makes the layer recompute the transform for the adorned element. Without a layer
        // the point is only stored.
        if (base.Parent is AdornerLayer Layer)
            Layer.Update(base.AdornedElement);
    }

    public void Destroy()
    {
        // If the preview is no longer in a layer this does nothing, so a second call has no
        // effect.
        if (base.Parent is AdornerLayer Layer)
            Layer.Remove(this);
    }
}
