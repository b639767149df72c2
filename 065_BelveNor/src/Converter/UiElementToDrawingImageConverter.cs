/*
 * Renders a UIElement, or the content of a DataTemplate, into a frozen DrawingImage, either
 * through WPF bindings or through the typed Convert overloads. Every path goes through the private
 * Convert, which resolves the visual, reads the parameter as a pixel size or as a GrayScale
 * request, and hands off to CaptureVisual. CaptureVisual detaches the element from its parent,
 * lays it out inside a transparent Border on an off-screen Canvas and paints it through a
 * VisualBrush. Failures in either step return null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Data;
using Raldero.Components.Effects;

namespace BelveNor.Converter
{
    /// <summary>Rendert ein UI Objekt, um es als Bild darstellen zu können.</summary>
    [ValueConversion(typeof(object), typeof(DrawingImage))]
    public class UiElementToDrawingImageConverter : IValueConverter
    {

        private static UiElementToDrawingImageConverter? _Instance;
        /// <summary> Statische Instanz des Konverters (Singleton) </summary>
        public static UiElementToDrawingImageConverter Instance => _Instance ?? (_Instance = new());

        /// <summary>
        /// The constructor is private, so instances come only from Instance.
        /// </summary>
        private UiElementToDrawingImageConverter() : base() { }

        /// <summary>Konvertiert das übergebene UIElement in ein DrawingImage</summary>
        /// <param name="Element">Übergebenes Objekt (Element)</param>
        /// <returns>DrawingImage Instanz oder NULL</returns>
        public DrawingImage? Convert(UIElement? Element) => (DrawingImage?)Convert((object?)Element, null);

        /// <summary>Konvertiert das übergebene DataTemplate in ein DrawingImage</summary>
        /// <param name="Template">Übergebenes Objekt (Template)</param>
        /// <returns>DrawingImage Instanz oder NULL</returns>
        public DrawingImage? Convert(DataTemplate? Template) => (DrawingImage?)Convert(Template, null);

        object? IValueConverter.Convert(object? value, Type targetType, object? parameter, System.Globalization.CultureInfo culture) => Convert(value, parameter);
        private object? Convert(object? value, object? parameter)
        {

            if (value == null) return null;
            try
            {
                UIElement? visual;
                // LoadContent builds a new element tree from the template; a template whose root
                // is not a UIElement gives null here.
                if (value is DataTemplate dataTemplate) visual = dataTemplate.LoadContent() as UIElement;
                else visual = value as UIElement;
                int size = 32;
                // GrayScale applies a GreyscaleEffect and keeps the default of 32. Otherwise a
                // numeric parameter sets the square size, so "48" gives a 48x48 image, and a
                // non-number such as "abc" falls back to 32 after TryParse has set size to zero.
                if(parameter?.ToString() == "GrayScale" && visual != null) visual.Effect = new GreyscaleEffect();
                else if(parameter == null || !int.TryParse(parameter.ToString(), out size)) size = 32;
                return CaptureVisual(visual, size, size, 0);
            }
            catch (Exception)
            {
                return null;
            }
        }


        object? IValueConverter.ConvertBack(object? value, Type targetType, object? parameter, System.Globalization.CultureInfo culture) => throw new Exception("Eine Rückumwandlung ist nicht möglich");

        /// <summary>Rendert ein UIElement als Bild für die Darstellung.</summary>
        /// <param name="target">Das zu rendernde UIElement</param>
        /// <returns>DrawingImage</returns>
        public static DrawingImage? CaptureVisual(UIElement? target, double Width, double Height, double Margin)
        {
            if (target == null) return null;
            try
            {
                Canvas canvas = new Canvas();
                Border canvasControl = new Border();
                canvas.Height = Height;
                canvas.Width = Width;
                canvasControl.Height = canvas.Height;
                canvasControl.Width = canvas.Width;
                canvasControl.Background = Brushes.Transparent;
                canvasControl.Padding = new Thickness(Margin);
                // An element can have only one visual parent, so it is taken out of a Border,
                // ContentControl or Panel before it becomes the new Border's child; afterwards it
                // no longer appears in its original place.
                DependencyObject parent = VisualTreeHelper.GetParent(target);
                if (parent != null)
                {
                    if (parent is Border parentBorder) parentBorder.Child = null;
                    else if (parent is ContentControl parentCon) parentCon.Content = null;
                    if (parent is Panel parentPanel) parentPanel.Children.Remove(target);
                }
                canvasControl.Child = target;
                canvas.Children.Add(canvasControl);

                // Measure and Arrange run layout by hand because the canvas is never shown; sizes
                // are truncated to whole pixels, so 32.7 becomes 32.
                canvas.Measure(new Size((int)canvas.Width, (int)canvas.Height));
                canvas.Arrange(new Rect(new Size((int)canvas.Width, (int)canvas.Height)));
                canvas.UpdateLayout();

                Rect bounds = VisualTreeHelper.GetDescendantBounds(canvasControl);
                DrawingVisual dv = new DrawingVisual();
                // The VisualBrush paints the Border into a rectangle at the origin sized to its
                // descendant bounds, so the image size follows the rendered content rather than
                // Width and Height.
                using (DrawingContext dc = dv.RenderOpen()) dc.DrawRectangle(new VisualBrush(canvasControl), null, new(new(), bounds.Size));

                DrawingImage bitmap = new() { Drawing = dv.Drawing };
                // Freezing makes the image read-only and usable from other threads.
                if (bitmap.CanFreeze) bitmap.Freeze();
                return bitmap;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
