/*
 * Reports whether a ZeitraumType is empty by returning its IsEmpty as a boxed bool. Null throws
 * ArgumentNullException, any other type throws InvalidCastException, and ConvertBack is
 * unsupported. The static Instance lets code call it directly, as
 * IndefinitePeriodToVisibilityConverter does.
 */
using System;
using System.Windows;
using System.Windows.Data;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Converters;

/// <summary>
/// Converts an infinite Zeitraum into an isInfinite bool.
/// </summary>
[ValueConversion(typeof(ZeitraumType),typeof(bool))]
public class IsIndefinitePeriodConverter:IValueConverter
{
    public static IsIndefinitePeriodConverter Instance = new IsIndefinitePeriodConverter ();

    public object Convert (object value,Type targetType,object parameter,System.Globalization.CultureInfo culture)
    {
        if (value is ZeitraumType zr)
            return zr.IsEmpty;
        if (value==null)
            throw new ArgumentNullException ();
        throw new InvalidCastException ();
    }

    public object ConvertBack (object value,Type targetType,object parameter,System.Globalization.CultureInfo culture)
    {
        throw new NotSupportedException ();
    }
}
