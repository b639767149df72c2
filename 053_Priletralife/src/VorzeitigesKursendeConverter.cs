/*
 * Turns a stored reason code for an early course end into the description of the matching enum
 * member for display. Conversion is one-way, since ConvertBack yields null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Raldero.bamf.inge;
using Priletra.life.Enumerations;

namespace Priletra.life
{
    public class VorzeitigesKursendeConverter : IValueConverter
    {
        public static readonly VorzeitigesKursendeConverter Instance = new VorzeitigesKursendeConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                int Grund;
                // Takes an int as is, or any value whose text parses as one; anything else gives
                // null. The enum cast does not check that the number is a defined member.
                if (value is int Zahl)
                    Grund = Zahl;
                else if (!int.TryParse(value.ToString(), out Grund))
                    return null;

                return EnumFunctions.GetEnumDescription((BamfGründeVorzeitigesKursende)Grund, true);
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
