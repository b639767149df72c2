/*
 * Shows an element only for the last non-deleted stage of its registration: that stage gives
 * Visible and every other value gives Collapsed.
 */
namespace Priletra.life.ValueConverter;

using Priletra.life.data.EntityClasses;

using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

[ValueConversion(typeof(Collection<>), typeof(Visibility))]
public class StufeIsLastEntryConverter : IValueConverter
{
    public static readonly StufeIsLastEntryConverter Instance = new StufeIsLastEntryConverter();

    private StufeIsLastEntryConverter()
    {
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // The type check is exact, so null and subclasses of TeilnahmeverlaufsStufen go straight
        // to Collapsed.
        if (value != null && value.GetType() == typeof(TeilnahmeverlaufsStufen))
        {
            TeilnahmeverlaufsStufen stufe = (TeilnahmeverlaufsStufen)value;
            // Both sides are typed object, so == compares references and only the very same
            // instance counts. LastOrDefault follows the order of Qualifizierungsstufen, and when
            // every stage is deleted it gives null, which never matches.
            if (value == stufe.Registrierung.Qualifizierungsstufen.Where(s => s.TechDaten.Geloescht == false).LastOrDefault())
            {
                return Visibility.Visible;
            }
        }

        return Visibility.Collapsed;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return Binding.DoNothing;
    }
}
