/*
 * Turns a ZeitraumType into a WPF Visibility. It asks IsIndefinitePeriodConverter whether the
 * period is empty and passes that bool through ToVisibilityReverse. A null value gives Collapsed,
 * any other type throws InvalidCastException, and converting back is not supported.
 */
using Raldero.Components.Extensions;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Windows;
using System.Windows.Data;

namespace Priletra.life.Converters;

/// <summary>
/// Converts an infinite Zeitraum into a visibility, hiding it if it does not return an undefined value.
/// </summary>
[ValueConversion(typeof(ZeitraumType),typeof(bool))]
public class IndefinitePeriodToVisibilityConverter:IValueConverter
{
    public static IndefinitePeriodToVisibilityConverter Instance = new IndefinitePeriodToVisibilityConverter ();

    public object Convert (object value,Type targetType,object parameter,System.Globalization.CultureInfo culture)
    {
        if (value is ZeitraumType)
            return ((bool)IsIndefinitePeriodConverter.Instance.Convert (value,targetType,parameter,culture)).ToVisibilityReverse ();
        // Null is handled here rather than passed on, because IsIndefinitePeriodConverter throws
        // ArgumentNullException for null.
        if (value==null)
            return Visibility.Collapsed;
        throw new InvalidCastException ();
    }

    public object ConvertBack (object value,Type targetType,object parameter,System.Globalization.CultureInfo culture)
    {
        throw new NotSupportedException ();
    }
}
