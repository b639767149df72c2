/*
 * Turns a WPF UIElement, or the root element built from a DataTemplate, into a frozen DrawingImage
 * for use as an image source in bindings. The explicit IValueConverter.Convert picks the element
 * and calls CaptureVisual at a fixed 32 by 32 size with no margin. ConvertBack is not supported.
 * CaptureVisual detaches the element from its visual parent and hosts it in a transparent Border
 * on an offscreen Canvas. It then forces layout and paints the Border through a VisualBrush into a
 * DrawingVisual, whose drawing backs the image.
 */
#region Using

using System;

using System.Collections.Generic;

using System.Globalization;


using System.Text;

using System.Windows;

using System.Windows.Controls;

using System.Windows.Data;

using System.Windows.Media;

using System.Windows.Media.Imaging;

#endregion



namespace Raldero.Infrastructure.Converters
{
    [ValueConversion(typeof(object), typeof(BitmapSource))]

    public class UiElementToDrawingImageConverter : IValueConverter
    {

        /// <summary>
        /// Stays null until Instance is first read, then holds the one shared converter.
        /// </summary>
        private static UiElementToDrawingImageConverter _Instance = null;



        /// <summary>
        /// Because the constructor is private, code outside the class can only get a converter
        /// through Instance.
        /// </summary>
        private UiElementToDrawingImageConverter() { }



        public static UiElementToDrawingImageConverter Instance
        {

            get

            {

                if (_Instance == null)

                {

                    _Instance = new UiElementToDrawingImageConverter();

                }

                return _Instance;

            }

        }

        #region IValueConverter Members



        private object IValueConverter_Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            UIElement content = null;
            // LoadContent builds a fresh element tree on each conversion. If the template's root
            // is not a UIElement, content becomes null and the result is null.
            if (value is DataTemplate)
            {
                content = ((DataTemplate)value).LoadContent() as UIElement;
            }
            else
            {
                content = value as UIElement;
            }
            // Any other value that is not a UIElement also reaches CaptureVisual as null and
            // returns null.
            return CaptureVisual(content, 32, 32, new Thickness(0));

        }
        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return IValueConverter_Convert(value, targetType, parameter, culture);
        }

        private object IValueConverter_ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return IValueConverter_ConvertBack(value, targetType, parameter, culture);
        }

        #endregion

        public static DrawingImage CaptureVisual(UIElement target, double Width, double Height, Thickness Margin)
        {
            if (target == null)
            {
                return null;
            }

            var surface = new Canvas();

            var firstChild = new Border();

            surface.Height = Height;

            surface.Width = Width;

            firstChild.Height = surface.Height;

            firstChild.Width = surface.Width;

            firstChild.Background = Brushes.Transparent;

            firstChild.Padding = Margin;

            // An element can have only one visual parent, so it is removed from its current parent
            // before it becomes the Border's child.
            dynamic vParent = VisualTreeHelper.GetParent(target);



            if (vParent != null)

            {

                if (vParent is Border)

                {

                    ((Border)vParent).Child = null;

                }

                else if (vParent is ContentControl)

                {

                    ((ContentControl)vParent).Content = null;

                }

                else if (vParent is ContentPresenter)

                {

                    // For a ContentPresenter, the element's logical ContentControl parent is
                    // cleared if there is one. Otherwise the presenter's own Content is cleared.
                    var vOwner = LogicalTreeHelper.GetParent(target) as ContentControl;

                    if (vOwner != null)

                    {

                        vOwner.Content = null;

                    }

                    else

                    {

                        ((ContentPresenter)vParent).Content = null;

                    }

                }

                else if (vParent is Panel)

                {

                    ((Panel)vParent).Children.Remove(target);

                }

            }



            firstChild.Child = target;



            surface.Children.Add(firstChild);



            // Convert.ToInt32 rounds the size to whole units, so 32.6 becomes 33. Measure, Arrange
            // and UpdateLayout then lay out the tree, which is not hosted in a window.
            surface.Measure(new Size(Convert.ToInt32(surface.Width), Convert.ToInt32(surface.Height)));

            surface.Arrange(new Rect(new Size(Convert.ToInt32(surface.Width), Convert.ToInt32(surface.Height))));

            surface.UpdateLayout();



            // The Border's descendant bounds set the size of the rectangle drawn at the origin.
            // Content that fills a 32 by 32 Border gives a 32 by 32 image.
            var bounds = VisualTreeHelper.GetDescendantBounds(firstChild);

            var dvImage = new DrawingVisual();

            using (DrawingContext vDrawingContext = dvImage.RenderOpen())

            {

                var vBrush = new VisualBrush(firstChild);

                vDrawingContext.DrawRectangle(vBrush, null, new Rect(new System.Windows.Point(), bounds.Size));

            }
            dynamic vImageSource = new DrawingImage { Drawing = dvImage.Drawing };



            // Freeze throws when CanFreeze is false, so it is only called after this check.
            if (vImageSource.CanFreeze)

            {

                vImageSource.Freeze();

            }

            return vImageSource;
        }

    }

}
