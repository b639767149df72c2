/*
 * Builds a caption for a PriletraVerträgeBedingungen entry from its Modul and, when a validity
 * period is set, the period's own text. Null or any other type gives null, and converting back
 * leaves the source unchanged.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
    [ValueConversion(typeof(PriletraVerträgeBedingungen), typeof(string))]
    public class PriletraBedingungToCaptionConverter : IValueConverter
    {
        private static PriletraBedingungToCaptionConverter _Instance;
        private PriletraBedingungToCaptionConverter()
        {
        }

        public static PriletraBedingungToCaptionConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new PriletraBedingungToCaptionConverter();
                }

                return _Instance;
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string result = null;
            if (value != null && value is PriletraVerträgeBedingungen)
            {
                PriletraVerträgeBedingungen Bedingung = (PriletraVerträgeBedingungen)value;
                // Either end of the period is enough. For example, Modul X with only Von set gives
                // "Modul: X (" followed by the period's ToString text and ")".
                if (Bedingung.Gültigkeitszeitraum.Bis.HasValue || Bedingung.Gültigkeitszeitraum.Von.HasValue)
                {
                    result = "Modul: " + Bedingung.Modul + " (" + Bedingung.Gültigkeitszeitraum.ToString() + ")";
                }
                else
                {
                    // When neither end is set, the period is left out instead of being printed
                    // empty.
                    result = "Modul: " + Bedingung.Modul;
                }
            }
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
