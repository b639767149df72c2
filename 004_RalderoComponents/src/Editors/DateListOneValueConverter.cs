/*
 * Converts between a single DateTime and a one-element date list for bindings that expect a list.
 * A non-DateTime value gives an empty list. Converting back returns the first element, or null for
 * an empty list or any other type.
 */
using System;
using System.Windows.Data;
using System.Collections.Generic;
using System.Globalization;

namespace Raldero.Components.Editors;

public class DateListOneValueConverter : IValueConverter
{
    private static DateListOneValueConverter _Instance;
    /// <summary>
    /// Created on first access and then reused.
    /// </summary>
    public static DateListOneValueConverter Instance => _Instance ?? (_Instance = new DateListOneValueConverter());

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is DateTime)
        {
            var Item = (DateTime)value;
            return new List<DateTime> { Item };
        }
        return new List<DateTime>();
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is IList<DateTime> DateList && DateList.Count > 0)
        {
            return DateList[0];
        }
        return null;
    }
}
