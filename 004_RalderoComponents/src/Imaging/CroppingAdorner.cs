/*
 * Draws a crop rectangle over an element. A PuncturedRect mask shades everything outside the
 * interior rectangle, and nine thumbs on a canvas move or resize that rectangle. Each thumb's
 * DragDelta handler calls HandleThumb with coefficients that say which edges the drag changes.
 * HandleThumb updates the rectangle, repositions the thumbs and raises the bubbling CropChanged
 * event. ArrangeOverride sizes the mask and the canvas to the adorned element, a SizeChanged
 * handler pulls the rectangle back inside when the element shrinks, and BpsCrop renders the
 * element at the screen DPI and cuts out the crop area.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows;

namespace Raldero.Components.Imaging
{
     /// <summary>
    /// Implementation of an Adorner used for cropping UIElements (in its simplest use, to crop images).
    /// Supports cropping UIElements by rendering their Margin as if it were
    /// part of the UIElement being adorned.
    /// </summary>
    /// <remarks>
    /// It supports rendering the component resize thumbs and keyboard input.
    
    /// This class makes use of several heavily overloaded constructors of
    /// the System.Windows.Point structure to easily and effectively manipulate
    /// points in sync with mouse movement:
    /// https://msdn.microsoft.com/en-us/library/system.windows.point.aspx
    /// 
    /// Also reference:
    /// https://msdn.microsoft.com/en-us/library/system.windows.controls.thumb.aspx
    /// https://msdn.microsoft.com/en-us/library/system.windows.dpiscale.aspx
    /// </remarks>
    public class CroppingAdorner : Adorner
    {
        #region CropChanged RoutedEvent
        /// <summary>
        /// Raised by HandleThumb after every drag step. It bubbles from this adorner, so handlers
        /// can also be attached on its visual ancestors.
        /// </summary>
        public static readonly RoutedEvent CropChangedEvent = EventManager.RegisterRoutedEvent("CropChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CroppingAdorner));

        public event RoutedEventHandler CropChanged
        {
            add
            {
                AddHandler(CropChangedEvent, value);
            }
            remove
            {
                RemoveHandler(CropChangedEvent, value);
            }
        }
        #endregion

        #region Fill DependencyProperty
        // Props: static construct cctor, property def, property wrapper, OnChanged static event raiser
        public static DependencyProperty FillProperty;

        public Brush Fill
        {
            get { return (Brush)GetValue(FillProperty); }
            set { SetValue(FillProperty, value); }
        }

        /// <summary>
        /// The mask takes Fill only once, in the constructor, so this callback is what makes later
        /// Fill changes recolor the shaded area.
        /// </summary>
        private static void FillPropChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            if (d is CroppingAdorner croppingAdorner)
            {
                croppingAdorner._prCropMask.Fill = (Brush)args.NewValue;
            }
        }
        #endregion

        static CroppingAdorner()
        {
            Color clrFill = Colors.Red;
            // The screen DPI is read once from a desktop Graphics into statics shared by every
            // instance, so a DPI change after this point is not picked up.
            System.Drawing.Graphics grfx = System.Drawing.Graphics.FromHwnd(System.IntPtr.Zero);
            s_dpiX = grfx.DpiX;
            s_dpiY = grfx.DpiY;
            // An alpha of 80 out of 255 makes the default red mask translucent, so the content
            // outside the crop stays visible.
            clrFill.A = 80;

            // Reuses Shape.FillProperty and gives it a new default brush and change callback for
            // this type only.
            FillProperty = Shape.FillProperty.AddOwner(typeof(CroppingAdorner));
            FillProperty.OverrideMetadata(typeof(CroppingAdorner), new PropertyMetadata(new SolidColorBrush(clrFill), new PropertyChangedCallback(FillPropChanged)));
        }

        public CroppingAdorner(UIElement adornedElement, Rect rcInit) : base(adornedElement)
        {
            // The collection holds the mask at index 0 and the thumb canvas at index 1.
            // VisualChildrenCount and GetVisualChild expose it as this adorner's visual children.
            _vc = new VisualCollection(this);

            // IsHitTestVisible is false so mouse input passes through the mask. Fill here reads
            // the dependency property, normally its default translucent red brush.
            _prCropMask = new PuncturedRect() { IsHitTestVisible = false, RectInterior = rcInit, Fill = Fill };
            _vc.Add(_prCropMask);

            _cnvThumbs = new Canvas() { HorizontalAlignment = HorizontalAlignment.Stretch, VerticalAlignment = VerticalAlignment.Stretch };
            _vc.Add(_cnvThumbs);

            // Each cursor shows the drag direction of its thumb. BuildCorner also adds each thumb
            // to the canvas.
            BuildCorner(ref _crtTop, Cursors.SizeNS);
            BuildCorner(ref _crtBottom, Cursors.SizeNS);
            BuildCorner(ref _crtLeft, Cursors.SizeWE);
            BuildCorner(ref _crtRight, Cursors.SizeWE);
            BuildCorner(ref _crtTopLeft, Cursors.SizeNWSE);
            BuildCorner(ref _crtTopRight, Cursors.SizeNESW);
            BuildCorner(ref _crtBottomLeft, Cursors.SizeNESW);
            BuildCorner(ref _crtBottomRight, Cursors.SizeNWSE);
            BuildCorner(ref _crtCenter, Cursors.SizeAll);

            // Every handler calls HandleThumb with its own edge coefficients.
            _crtBottomLeft.DragDelta += HandleBottomLeft;
            _crtBottomRight.DragDelta += HandleBottomRight;
            _crtTopLeft.DragDelta += HandleTopLeft;
            _crtTopRight.DragDelta += HandleTopRight;
            _crtTop.DragDelta += HandleTop;
            _crtBottom.DragDelta += HandleBottom;
            _crtRight.DragDelta += HandleRight;
            _crtLeft.DragDelta += HandleLeft;
            _crtCenter.DragDelta += HandleCenter;

            // Keep the crop rectangle inside the adorned element when it is resized
            if (adornedElement is FrameworkElement feAdorned)
            {
                feAdorned.SizeChanged += AdornedElement_SizeChanged;
            }
        }

        /// <summary>
        /// Crop rectangle.
        /// </summary>
        public Rect ClippingRectangle
        {
            get
            {
                return _prCropMask.RectInterior;
            }
        }

        /// <summary>
        /// ApplyTransform - Movement of thumbs works on unrotated, then transformed points
        /// then transforms points back and calculates offset.
        /// </summary>
        private void HandleThumb(double drcL, double drcT, double drcW, double drcH, double dx, double dy, bool ResizeProportional)
        {
            // The new rectangle is Left + drcL·dx, Top + drcT·dy, Width + drcW·dx, Height +
            // drcH·dy. For example, the top-left thumb (1,1,-1,-1) dragged by (5,3) turns
            // (10,10,100,50) into (15,13,95,47), so the right and bottom edges stay put.
            Rect rc = _prCropMask.RectInterior;


            // Ensure resultant rectangle will not have 0 or negative width / height (reverses resize)
            if (rc.Width + drcW * dx < 0)
            {
                // Shrinks dx so the width ends at exactly 0. With W=20, drcW=-1 and dx=30, dx
                // becomes 20, so the left edge moves 20 and meets the right edge. When drcW is 0
                // the test never passes, so there is no division by zero.
                dx = -rc.Width / drcW;
            }
            if (rc.Height + drcH * dy < 0)
            {
                dy = -rc.Height / drcH;
            }

            // Only the center thumb passes (1,1,0,0), so this branch moves the rectangle without
            // resizing it.
            if (drcL == 1 && drcT == 1 && drcW == 0 && drcH == 0)
            {
                /* MOVE RECTANGLE                   
                 *                   +
                 *             +  +  +  +
                 *                   + 
                 */

                rc = new Rect(
                    rc.Left + drcL * dx,
                    rc.Top + drcT * dy,
                    rc.Width,
                    rc.Height);

                // Clamps the moved rectangle to the adorner's arranged size
                // (ActualWidth/ActualHeight), left and top first, then right and bottom.
                if (rc.Left < 0)
                {
                    rc.X = 0;
                }
                if (rc.Top < 0)
                {
                    rc.Y = 0;
                }
                if (rc.Left + rc.Width > ActualWidth)
                {
                    rc.X = ActualWidth - rc.Width;
                }
                if (rc.Top + rc.Height > ActualHeight)
                {
                    rc.Y = ActualHeight - rc.Height;
                }
            }
            else
            {
                /* RESIZE RECTANGLE 
                 *
                 *       1,0    0,0    Topleft / Topright
                 *           +  +  +
                 *               + 
                 *               + 
                 *               +  +  +
                 *       1,1    0,1    Bottomleft / Bottomright
                 */

                double ratio = rc.Width > 0 ? rc.Height / rc.Width : 0;

                // With Shift held, the height changes by the width change times the old
                // height/width ratio, and the vertical drag is ignored. For example, 100×50 (ratio
                // 0.5) widened by 20 becomes 120×60.
                rc = new Rect(
                    rc.Left + drcL * dx,
                    rc.Top + drcT * dy,
                    rc.Width + drcW * dx,
                    rc.Height + (ResizeProportional ? (drcW * dx) * ratio : drcH * dy));
            }

            // The thumbs are then placed from the rectangle just stored on the mask.
            _prCropMask.RectInterior = rc;

            SetThumbs(_prCropMask.RectInterior);

            // Raised on every drag step, even when clamping left the rectangle unchanged.
            RaiseEvent(new RoutedEventArgs(CropChangedEvent, this));
        }

        private bool ResizeProportionally()
        {
            // Only Left Shift counts. It is read on each drag step, so pressing or releasing it
            // mid-drag switches the mode at once.
            return Keyboard.GetKeyStates(Key.LeftShift).HasFlag(KeyStates.Down);
        }

        private double GetAspectRatio()
        {
            return ActualHeight / ActualWidth;
        }

        #region Thumb methods
        /// <summary>
        /// (1,0,-1,1): the left edge follows dx while the right edge stays fixed, and the bottom
        /// edge follows dy while the top stays fixed.
        /// </summary>
        private void HandleBottomLeft(object sender, DragDeltaEventArgs args)
        {
            if (sender is CropThumb)
            {
                HandleThumb(1, 0, -1, 1, args.HorizontalChange, args.VerticalChange, ResizeProportionally());
            }
        }

        private void HandleBottomRight(object sender, DragDeltaEventArgs args)
        {
            if (sender is CropThumb)
            {
                HandleThumb(0, 0, 1, 1, args.HorizontalChange, args.VerticalChange, ResizeProportionally());
            }
        }

        private void HandleTopRight(object sender, DragDeltaEventArgs args)
        {
            if (sender is CropThumb)
            {
                // (0,1,1,-1): the right edge follows dx, and the top edge follows dy while the
                // bottom stays fixed.
                HandleThumb(0, 1, 1, -1, args.HorizontalChange, args.VerticalChange, ResizeProportionally());
            }
        }

        private void HandleTopLeft(object sender, DragDeltaEventArgs args)
        {
            if (sender is CropThumb)
            {
                HandleThumb(1, 1, -1, -1, args.HorizontalChange, args.VerticalChange, ResizeProportionally());
            }
        }

        private void HandleTop(object sender, DragDeltaEventArgs args)
        {
            if (sender is CropThumb)
            {
                // (0,1,0,-1): both horizontal coefficients are 0, so only the top edge moves and
                // horizontal motion is discarded.
                HandleThumb(0, 1, 0, -1, args.HorizontalChange, args.VerticalChange, ResizeProportionally());
            }
        }

        private void HandleLeft(object sender, DragDeltaEventArgs args)
        {
            if (sender is CropThumb)
            {
                HandleThumb(1, 0, -1, 0, args.HorizontalChange, args.VerticalChange, ResizeProportionally());
            }
        }

        private void HandleCenter(object sender, DragDeltaEventArgs args)
        {
            if (sender is CropThumb)
            {
                HandleThumb(1, 1, 0, 0, args.HorizontalChange, args.VerticalChange, ResizeProportionally());
            }
        }

        private void HandleRight(object sender, DragDeltaEventArgs args)
        {
            if (sender is CropThumb)
            {
                HandleThumb(0, 0, 1, 0, args.HorizontalChange, args.VerticalChange, ResizeProportionally());
            }
        }

        private void HandleBottom(object sender, DragDeltaEventArgs args)
        {
            if (sender is CropThumb)
            {
                HandleThumb(0, 0, 0, 1, args.HorizontalChange, args.VerticalChange, ResizeProportionally());
            }
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Keeps the crop rectangle within the bounds of the resized adorned element
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AdornedElement_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The handler is attached only when the adorned element is a FrameworkElement, so the
            // cast succeeds here.
            FrameworkElement fe = sender as FrameworkElement;
            Rect rc = _prCropMask.RectInterior;

            bool bRebound = false;
            double x = rc.Left,
                   y = rc.Top,
                   width = rc.Width,
                   height = rc.Height;

            // The later checks compare the original edges against the updated x and y. If the
            // element shrinks to width 200 and the rectangle starts at 250, x becomes 200 and the
            // width ends at max(0, 200-200) = 0.
            if (rc.Left > fe.RenderSize.Width)
            {
                x = fe.RenderSize.Width;
                width = 0;
                bRebound = true;
            }

            if (rc.Top > fe.RenderSize.Height)
            {
                y = fe.RenderSize.Height;
                height = 0;
                bRebound = true;
            }

            if (rc.Right > fe.RenderSize.Width)
            {
                width = System.Math.Max(0, fe.RenderSize.Width - x);
                bRebound = true;
            }

            if (rc.Bottom > fe.RenderSize.Height)
            {
                height = System.Math.Max(0, fe.RenderSize.Height - y);
                bRebound = true;
            }

            // The mask is written only when an edge was out of bounds. This handler neither moves
            // the thumbs nor raises CropChanged; the thumbs follow in ArrangeOverride or the next
            // drag.
            if (bRebound)
            {
                _prCropMask.RectInterior = new Rect(x, y, width, height);
            }
        }

        /// <summary>
        /// Centers each thumb on a corner, an edge midpoint or the center of rc. SetPos subtracts
        /// half the thumb size.
        /// </summary>
        private void SetThumbs(Rect rc)
        {
            _crtBottomRight.SetPos(rc.Right, rc.Bottom);
            _crtTopLeft.SetPos(rc.Left, rc.Top);
            _crtTopRight.SetPos(rc.Right, rc.Top);
            _crtBottomLeft.SetPos(rc.Left, rc.Bottom);
            _crtTop.SetPos(rc.Left + (rc.Width / 2), rc.Top);
            _crtBottom.SetPos(rc.Left + (rc.Width / 2), rc.Bottom);
            _crtLeft.SetPos(rc.Left, rc.Top + (rc.Height / 2));
            _crtRight.SetPos(rc.Right, rc.Top + (rc.Height / 2));
            _crtCenter.SetPos(rc.Left + (rc.Width / 2), rc.Top + (rc.Height / 2));
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // The mask exterior covers the element's render size from the origin, so the shading,
            // thumbs and RectInterior all share the element's coordinate space.
            var rc = new Rect(0, 0, AdornedElement.RenderSize.Width, AdornedElement.RenderSize.Height);

            _prCropMask.RectExterior = rc;

            var rcInterior = _prCropMask.RectInterior;

            // The thumbs are positioned from the interior rectangle and the canvas is arranged
            // over the same area as the mask.
            _prCropMask.Arrange(rc);

            SetThumbs(rcInterior);

            _cnvThumbs.Arrange(rc);

            return finalSize;
        }

        /// <summary>
        /// Visual children count override for Adorner: CropMask and the thumb canvas
        /// </summary>
        protected override int VisualChildrenCount
        {
            get
            {
                return _vc.Count;
            }
        }

        /// <summary>
        /// Gets a specified visual child of the collection
        /// </summary>
        /// <param name="index">0 == CropMask</param>
        /// <returns>Visual CropMask object</returns>
        protected override Visual GetVisualChild(int index)
        {
            return _vc[index];
        }

        /// <summary>
        /// Converts WPF units to device pixels, renders the element and crops the result. The
        /// element's margin is added to both the offset and the bitmap size, as the class summary
        /// describes. At 144 DPI, a 100×50 crop at (10,20) with zero margin gives a size of
        /// (150,75) and an offset of (15,30).
        /// </summary>
        public BitmapSource BpsCrop()
        {
            Thickness thickness = AdornerMargin();

            Rect rcCrop = _prCropMask.RectInterior;
            System.Drawing.Point ptCrop = UnitsToPx(rcCrop.Width, rcCrop.Height);
            System.Drawing.Point ptOffset = UnitsToPx(rcCrop.Left + thickness.Left, rcCrop.Top + thickness.Top);
            System.Drawing.Point ptMax = UnitsToPx(AdornedElement.RenderSize.Width + thickness.Left, AdornedElement.RenderSize.Height + thickness.Top);

            // Trims the crop so offset plus size stays inside the bitmap. With ptMax.X 300, offset
            // 250 and crop 100, the width becomes min(50,100) = 50, and a negative result clamps
            // to 0.
            ptCrop.X = System.Math.Max(System.Math.Min(ptMax.X - ptOffset.X, ptCrop.X), 0);
            ptCrop.Y = System.Math.Max(System.Math.Min(ptMax.Y - ptOffset.Y, ptCrop.Y), 0);
            if (ptCrop.X == 0 || ptCrop.Y == 0)
            {
                // Callers get null for a zero-width or zero-height crop, including a crop lying
                // wholly past the bitmap edge.
                return null;
            }

            Int32Rect recCrop = new Int32Rect(ptOffset.X, ptOffset.Y, ptCrop.X, ptCrop.Y);
            // The bitmap uses the same DPI as UnitsToPx, so its pixel size matches the pixel
            // coordinates computed above.
            RenderTargetBitmap bmpSource = new RenderTargetBitmap(ptMax.X, ptMax.Y, s_dpiX, s_dpiY, PixelFormats.Default);

            bmpSource.Render(AdornedElement);

            return new CroppedBitmap(bmpSource, recCrop);
        }
        #endregion

        /// <summary>
        /// Returns the element's Margin, or a zero thickness when the element is not a
        /// FrameworkElement.
        /// </summary>
        private Thickness AdornerMargin()
        {
            Thickness thickness = new Thickness(0);
            if (AdornedElement is FrameworkElement elem)
            {
                thickness = elem.Margin;
            }
            return thickness;
        }

        #region Privates
        /// <summary>
        /// The ref parameter lets this assign the field directly. A field that is already set is
        /// left alone, so no thumb is created or added twice.
        /// </summary>
        private void BuildCorner(ref CropThumb crt, Cursor crs)
        {
            if (crt != null)
            {
                return;
            }

            crt = new CropThumb(_cpxThumbWidth) { Cursor = crs };
            _cnvThumbs.Children.Add(crt);
        }

        private System.Drawing.Point UnitsToPx(double x, double y)
        {
            // WPF units are 1/96 inch, so scaling by DPI/96 and truncating gives device pixels.
            // For example, 101 units at 120 DPI gives 126.25, which truncates to 126.
            return new System.Drawing.Point((int)((x * s_dpiX) / 96), (int)((y * s_dpiY) / 96));
        }
        #endregion

        #region Privates - Controls

        private class CropThumb : Thumb
        {
            private int _cpx;

            internal CropThumb(int cpx)
            {
                _cpx = cpx;
            }

            /// <summary>
            /// Visual child is drawn dynamically so we return null
            /// </summary>
            /// <param name="index"></param>
            /// <returns></returns>
            protected override Visual GetVisualChild(int index)
            {
                return null;
            }

            protected override void OnRender(DrawingContext drawingContext)
            {
                // Draws a white square with a black border, _cpx units wide, at the thumb's
                // origin. SetPos offsets the thumb so this square's center falls on the target
                // point.
                drawingContext.DrawRoundedRectangle(Brushes.White, new Pen(Brushes.Black, 1), new System.Windows.Rect(new Size(_cpx, _cpx)), 1.0, 1.0);
            }

            internal void SetPos(double x, double y)
            {
                // _cpx / 2 is integer division, so a 6-unit thumb shifts by 3 and stays exactly
                // centered; an odd width would shift by less than half.
                System.Windows.Controls.Canvas.SetTop(this, y - _cpx / 2);
                System.Windows.Controls.Canvas.SetLeft(this, x - _cpx / 2);
            }
        }
        #endregion

        #region Privates - Fields
        /// <summary>
        /// Thumb side length in WPF units, used for both drawing and centering.
        /// </summary>
        private const int _cpxThumbWidth = 6;

        /// <summary>
        /// Its RectInterior is the crop rectangle: drags change it, SetThumbs reads it and BpsCrop
        /// crops to it.
        /// </summary>
        private PuncturedRect _prCropMask;

        private Canvas _cnvThumbs;

        private CropThumb _crtTopLeft;
        private CropThumb _crtTopRight;
        private CropThumb _crtBottomLeft;
        private CropThumb _crtBottomRight;
        private CropThumb _crtTop;
        private CropThumb _crtLeft;
        private CropThumb _crtBottom;
        private CropThumb _crtRight;
        private CropThumb _crtCenter;

        private VisualCollection _vc;

        /// <summary>
        /// Screen DPI set by the static constructor. UnitsToPx uses it for unit-to-pixel scaling,
        /// and BpsCrop uses it as the bitmap resolution.
        /// </summary>
        private static double s_dpiX,
                              s_dpiY;
        #endregion
    }
}
