/*
 * Converts text into a ZeitraumType period, or into one part of it chosen by the converter
 * parameter, and a whole period back into text. The parameters "von" and "bis" give the start or
 * end DateTime?. The parameters "von_zeit" and "bis_zeit" give that end's time of day on today's
 * date. Any other parameter gives the full period, and all parsing is done by
 * ZeitraumType.ParseString.
 */
namespace Priletra.life.ValueConverter;

using Priletra.life.data.ValueTypeClasses;

using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

[ValueConversion(typeof(string), typeof(ZeitraumType))]
public class StringToZeitraumConverter : IValueConverter
{
    public static StringToZeitraumConverter _Instance;

    public static StringToZeitraumConverter Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new StringToZeitraumConverter();
            }

            return _Instance;
        }
    }

    private StringToZeitraumConverter() {}

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value == null || !(value is string) || string.IsNullOrWhiteSpace((string)value))
        {
            // Blank or non-string input gives an empty period, even when a parameter asks for a
            // part.
            return new ZeitraumType();
        }

        if (parameter is string)
        {
            // Parameters are trimmed and lowercased first, so " Von " also selects the start.
            if (((string)parameter).Trim().ToLower() == "von")
            {
                return ZeitraumType.ParseString(value.ToString()).Von;
            }
            else if (((string)parameter).Trim().ToLower() == "bis")
            {
                return ZeitraumType.ParseString(value.ToString()).Bis;
            }
            else if (((string)parameter).Trim().ToLower() == "von_zeit")
            {
                DateTime? VonDatumZeit = ZeitraumType.ParseString(value.ToString()).Von;
                if (VonDatumZeit.HasValue)
                {
                    DateTime onlyDateForTimeSelection = DateTime.Now.Date;
                    // Only the time of day is kept and placed on today's date; for example, a
                    // start at 14:30 gives today at 14:30. A missing start gives null.
                    return onlyDateForTimeSelection.AddTicks(VonDatumZeit.Value.TimeOfDay.Ticks);
                }

                return null;
            }
            else if (((string)parameter).Trim().ToLower() == "bis_zeit")
            {
                DateTime? BisDatumZeit = ZeitraumType.ParseString(value.ToString()).Bis;
                if (BisDatumZeit.HasValue)
                {
                    DateTime onlyDateForTimeSelection = DateTime.Now.Date;
                    return onlyDateForTimeSelection.AddTicks(BisDatumZeit.Value.TimeOfDay.Ticks);
                }

                return null;
            }
        }
        return ZeitraumType.ParseString(value.ToString());
    }

    public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
    {
        // A period with neither a start nor an end gives null instead of text.
        if (value == null || !(value is ZeitraumType) || (((ZeitraumType)value).Von.HasValue == false && ((ZeitraumType)value).Bis.HasValue == false))
        {
            return null;
        }

        if ((parameter is string) && (new string[] { "von", "bis", "von_zeit", "bis_zeit" }).Contains(((string)parameter).Trim().ToLower()))
        {
            // A part value cannot be turned back into a full period, so the part parameters throw
            // rather than return a result.
            throw new NotSupportedException();
        }
        else
        {
            return ((ZeitraumType)value).ToString(true);
        }
    }
}
