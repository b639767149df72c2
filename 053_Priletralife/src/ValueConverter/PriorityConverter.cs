/*
 * Picks the first usable name from the values of a multi-binding, walking them in binding order.
 * The way back returns null.
 */
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
    /// <summary>
    /// Erzeugt einen String nach einfachr Wichtigkeit.
    /// Wichtigstes Element ist ein Firmenname. Dann Nachname (bzw. voll formatierter Name)
    /// </summary>
    public class PriorityConverter : IMultiValueConverter
    {
        private static PriorityConverter _Instance;
        private PriorityConverter()
        {
        }

        public static PriorityConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new PriorityConverter();
                }

                return _Instance;
            }
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // The first value that qualifies wins, so which name is preferred depends on the order
            // of the bindings, not on the type.
            foreach (var val in values)
            {
                if (val != null)
                {
                    // A company name with an empty Name1 is skipped, so the values {company with
                    // Name1 "", NameType n} return the text of n. A NameType becomes text through
                    // string concatenation, which calls its ToString.
                    if (val is FirmennameType && !string.IsNullOrEmpty(((FirmennameType)val).Name1))
                        return ((FirmennameType)val).Name1;
                    else if (val is NameType)
                        return (NameType)val + "";
                }
            }

            // All values are null or none qualifies.
            return string.Empty;
        }


        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }

    }
}
