/*
 * Draws a VisualBrush snapshot of a dragged element as an adorner in the adorner layer of a
 * drag-and-drop parent, then moves it with the pointer. Either constructor sizes a rectangle
 * filled with the brush, records where the press happened in the parent and in the element, and
 * adds the adorner to the layer straight away. Callers then pass each new pointer point to
 * UpdatePosition, which makes the layer re-query GetDesiredTransform. Destroy takes the preview
 * out of the layer.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Input;

namespace seltania.controlsWPF
{
    public class DragDropPreview : Adorner
    {
        /// <summary>
        /// The brush-filled rectangle that is the adorner's only visual child.
        /// </summary>
        readonly FrameworkElement Content;
        readonly FrameworkElement DragDropParent;

        /// <summary>
        /// Latest point passed to UpdatePosition; it stays at (0,0) until the first call.
        /// </summary>
        Point Position = new Point();
        /// <summary>
        /// Press point relative to DragDropParent; GetDesiredTransform subtracts it so the offset
        /// is measured from where the drag began.
        /// </summary>
        Point StartPosition = new Point();
        /// <summary>
        /// Press point relative to the element itself, which is where inside the snapshot it was
        /// grabbed; it shifts both clamp bounds in GetDesiredTransform.
        /// </summary>
        Point MousePosition;

        public DragDropPreview(FrameworkElement Element, FrameworkElement DragDropParent, Point MousePosition)
            : base(Element)
        {
            VisualBrush Brush = new VisualBrush(Element)
            {
                AlignmentY = AlignmentY.Top,
                AlignmentX = AlignmentX.Left,
                Stretch = Stretch.UniformToFill,
                Opacity = Opacity
            };

            Rectangle ContainerRectangle = new Rectangle
            {
                Width = (Element.ActualWidth > 0) ? Element.ActualWidth : Element.DesiredSize.Width, 
                Height = (Element.ActualHeight > 0) ? Element.ActualHeight : Element.DesiredSize.Height
            };

            // Here MousePosition is in screen coordinates, so it is converted once into the
            // parent's space and once into the element's own space.
            StartPosition = DragDropParent.PointFromScreen(MousePosition);
            this.MousePosition = Element.PointFromScreen(MousePosition);

            ContainerRectangle.Fill = Brush;
            Content = ContainerRectangle;

            this.DragDropParent = DragDropParent;

            AdornerLayer.GetAdornerLayer(DragDropParent).Add(this);
        }

        public DragDropPreview(FrameworkElement Element, FrameworkElement DragDropParent, MouseButtonEventArgs MouseButtonEvent)
            : base(Element)
        {
            VisualBrush Brush = new VisualBrush(Element)
            {
                AlignmentY = AlignmentY.Top, 
                AlignmentX = AlignmentX.Left, 
                Stretch = Stretch.UniformToFill, 
                Opacity = Opacity
            };

            Rectangle ContainerRectagle = new Rectangle();

            // An explicit Width or Height takes precedence. When it is unset (NaN), the
            // ActualWidth-then-DesiredSize fallback of the other constructor applies.
            if (!double.IsNaN(Element.Width))
            {
                ContainerRectagle.Width = Element.Width;
            }
            else
            {
                ContainerRectagle.Width = (Element.ActualWidth > 0) ? Element.ActualWidth : Element.DesiredSize.Width;
            }

            if (!double.IsNaN(Element.Height))
            {
                ContainerRectagle.Height = Element.Height;
            }
            else
            {
                ContainerRectagle.Height = (Element.ActualHeight > 0) ? Element.ActualHeight : Element.DesiredSize.Height;
            }

            StartPosition = MouseButtonEvent.GetPosition(DragDropParent);
            MousePosition = MouseButtonEvent.GetPosition(Element);

            ContainerRectagle.Fill = Brush;
            Content = ContainerRectagle;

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
            // Content is arranged at its own desired size at the origin, whatever finalSize is;
            // placement comes only from GetDesiredTransform.
            Rect ret = new Rect(Content.DesiredSize);
            Content.Arrange(ret);
            return finalSize;
        }

        protected override Visual GetVisualChild(int index)
        {
            // The index is ignored because VisualChildrenCount is always 1.
            return Content;
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            // The layer's own transform comes first, so the translation is added on top of the
            // adorned element's placement.
            GeneralTransformGroup Group = new GeneralTransformGroup() { Children = { base.GetDesiredTransform(transform) } };

            // Position is clamped to [MousePosition, parent size − content size + MousePosition],
            // then made relative to the press point. Example: grab at 10, parent 300 wide, content
            // 50 wide, StartPosition 40. Position 400 gives min(400, 260)=260, then max(10,
            // 260)=260, so X=220. Position 5 gives min(5, 260)=5, then max(10, 5)=10, so X=−30.
            double NormalizeX = Math.Max(MousePosition.X, Math.Min(Position.X, DragDropParent.ActualWidth - Content.ActualWidth + MousePosition.X)) - StartPosition.X;
            double NormalizeY = Math.Max(MousePosition.Y, Math.Min(Position.Y, DragDropParent.ActualHeight - Content.ActualHeight + MousePosition.Y)) - StartPosition.Y;

            Group.Children.Add(new TranslateTransform(NormalizeX, NormalizeY));

            return Group;
        }

        public void UpdatePosition(Point Point)
        {
            Position = Point;

            // Parent is null once Destroy has removed the adorner, so later calls do nothing.
            AdornerLayer Parent = (AdornerLayer)this.Parent;
            if (Parent != null)
            {
                // Update makes the layer call GetDesiredTransform again, which reads the new
                // Position.
                Parent.Update(AdornedElement);
            }
        }

        public void Destroy()
        {
            AdornerLayer Parent = (AdornerLayer)this.Parent;
            if (Parent != null)
            {
                Parent.Remove(this);
            }
        }
    }
}
