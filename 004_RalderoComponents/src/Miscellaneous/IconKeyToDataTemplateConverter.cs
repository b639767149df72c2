/*
 * Turns a string icon key from a WPF binding into a DataTemplate built by IconHelper. The
 * converter parameter "small" chooses the small variant, and conversion runs one way only.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using DevExpress.Xpf.Core;
using Microsoft.Win32;
using Priletra.life.Types;

namespace Raldero.Components.Miscellaneous;

[ValueConversion(typeof(string), typeof(DataTemplate))]
public class IconKeyToDataTemplateConverter : IValueConverter
{
    static IconKeyToDataTemplateConverter _Instance;
    public static IconKeyToDataTemplateConverter Instance => _Instance ?? (_Instance = new IconKeyToDataTemplateConverter());

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Any parameter other than the exact string "small", including null, gives the non-small
        // icon.
        if (value is string key)
            return GetIconFromKey(key, parameter is string str && str == "small");

        // Non-string values, null included, throw instead of yielding an empty template.
        throw new ArgumentException();
    }
    DataTemplate GetIconFromKey(string key, bool UseSmall)
    {
        return IconHelper.BuildIconTemplate(key, UseSmall, false, 24);
    }
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
