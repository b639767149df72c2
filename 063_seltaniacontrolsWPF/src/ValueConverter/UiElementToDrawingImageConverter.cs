/*
 * Renders a UIElement, or the content loaded from a DataTemplate, into a frozen DrawingImage for
 * use as an icon-like image source. The IValueConverter entry point picks the element and a square
 * size from the parameter. CaptureVisual then moves the element into a temporary Canvas and Border
 * and lays it out off-screen. It then paints the Border through a VisualBrush into a DrawingVisual
 * whose drawing becomes the image. Failures in either step yield null instead of an exception.
 */
using Raldero.Components.Effects;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace seltania.controlsWPF.ValueConverter
{
    [ValueConversion(typeof(Object), typeof(BitmapSource))]
    public class UiElementToDrawingImageConverter : IValueConverter
    {
        private UiElementToDrawingImageConverter()
        { }

        public static readonly UiElementToDrawingImageConverter Instance = new UiElementToDrawingImageConverter();


        /// <summary>
        /// Both typed overloads return null when the conversion fails, because the cast of null
        /// succeeds.
        /// </summary>
        public DrawingImage Convert(UIElement Element)
        {
            return (DrawingImage)Convert(Element, typeof(BitmapSource), null, null);
        }
        public DrawingImage Convert(DataTemplate Template)
        {
            return (DrawingImage)Convert(Template, typeof(BitmapSource), null, null);
        }
        /// <summary>
        /// A DataTemplate produces a fresh element on each call, while a UIElement value is the
        /// live element itself and will be reparented by CaptureVisual.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return null;

            try
            {
                UIElement UI;

                if (value is DataTemplate dt)
                {
                    UI = dt.LoadContent() as UIElement;
                }
                else
                {
                    UI = value as UIElement;
                }

                // In the GrayScale case the size stays at the default of 32, and the effect is set
                // on the element itself, so the effect remains on it afterwards.
                int width = 32;
                if (parameter?.ToString() == "GrayScale")
                {
                    if (UI != null)
                    {
                        UI.Effect = new GreyscaleEffect();
                    }
                }
                else
                {
                    if (parameter != null && int.TryParse(parameter.ToString(), out width))
                    {

                    }
                    else
                    {
                        // A failed TryParse leaves width at 0, so it is set back to 32 here.
                        width = 32;
                    }
                }

                // Margin 0 means the border padding is zero and the content fills the whole
                // square.
                return CaptureVisual(UI, width, width, 0);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Width and Height set the temporary canvas size, and Margin becomes the border padding
        /// around the target.
        /// </summary>
        public static DrawingImage CaptureVisual(UIElement target, double Width, double Height, double Margin)
        {
            if (target == null) return null;

            try
            {
                Canvas canvas = new Canvas { Height = Height, Width = Width };

                Border border = new Border()
                {
                    Height = canvas.Height,
                    Width = canvas.Width,
                    Background = Brushes.Transparent,
                    Padding = new Thickness(Margin)
                };
                // An element can have only one visual parent, so it is detached from a Border,
                // ContentControl or Panel first. Other parent kinds are left attached, and any
                // exception that follows makes the method return null.
                var parent = VisualTreeHelper.GetParent(target);
                if (parent != null)
                {
                    if (parent is Border ParentBorder)
                    {
                        ParentBorder.Child = null;
                    }
                    else if (parent is ContentControl ParentContent)
                    {
                        ParentContent.Content = null;
                    }
                    else if (parent is Panel PanelParent)
                    {
                        PanelParent.Children.Remove(target);
                    }
                }
                border.Child = target;
                canvas.Children.Add(border);

                // Without a window, Measure and Arrange force a layout pass so the border and its
                // child get real sizes before they are captured.
                canvas.Measure(new Size((int)Math.Round(canvas.Width), (int)Math.Round(canvas.Height)));
                canvas.Arrange(new Rect(new Size((int)Math.Round(canvas.Width), (int)Math.Round(canvas.Height))));
                canvas.UpdateLayout();

                // The drawn rectangle uses the size of the rendered content, placed at the origin,
                // not the canvas size.
                Rect bounds = VisualTreeHelper.GetDescendantBounds(border);
                DrawingVisual visual = new DrawingVisual();
                using (DrawingContext dc = visual.RenderOpen())
                {
                    // The VisualBrush paints the border's current appearance into the drawing.
                    VisualBrush brush = new VisualBrush(border);
                    dc.DrawRectangle(brush, null, new Rect(new Point(), bounds.Size));
                }

                DrawingImage di = new DrawingImage() { Drawing = visual.Drawing };
                // Freezing makes the image immutable, so it can be shared and used from other
                // threads.
                if (di.CanFreeze)
                {
                    di.Freeze();
                }
                return di;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
