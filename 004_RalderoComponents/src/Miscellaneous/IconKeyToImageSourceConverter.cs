/*
 * Turns a string icon key into an ImageSource by building the same kind of DataTemplate the
 * template converter uses, then rendering it to an image. The parameter "small" picks a 16x16
 * image rather than 32x32.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using DevExpress.Xpf.Core;
using Microsoft.Win32;
using Priletra.life.Types;

namespace Raldero.Components.Miscellaneous;

[ValueConversion(typeof(string), typeof(ImageSource))]
public class IconKeyToImageSourceConverter : IValueConverter
{
    static IconKeyToImageSourceConverter _Instance;
    public static IconKeyToImageSourceConverter Instance => _Instance ?? (_Instance = new IconKeyToImageSourceConverter());

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is string key)
            return GetIconFromKey(key, parameter is string str && str == "small");

        throw new ArgumentException();
    }
    ImageSource GetIconFromKey(string key, bool UseSmall)
    {
        DataTemplate dataTemplateFromDataSource = IconHelper.BuildIconTemplate(key, UseSmall, false, 24);
        // When no template comes back for the key, null is returned without trying to render it.
        if (dataTemplateFromDataSource == null)
            return null;
        // The same 2.0 thickness on every side is passed whichever size the flag picks.
        return IconHelper.CreateImageFromDataTemplate(dataTemplateFromDataSource, UseSmall ? new Size(16, 16) : new Size(32, 32), new Thickness(2.0));
    }
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
