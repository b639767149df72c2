/*
 * Turns an address into multi-line text for display. For an AdressenType or an AdresseDataModel,
 * Convert appends the street, delivery addition, PO box and a postcode/town line, each followed by
 * a newline and each skipped when empty, and then strips the outer line breaks. Any other value,
 * including null, yields null. ConvertBack returns Binding.DoNothing, so the binding never writes
 * back.
 */
using Priletra.life.Contracts;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.ValueConverter
{
    [System.Windows.Data.ValueConversion(typeof(AdressenType), typeof(string))]
    public class AnschriftToStringConverter : System.Windows.Data.IValueConverter
    {
        // Singleton
        private static AnschriftToStringConverter? _Instance;

        public AnschriftToStringConverter()
        {
        }

        public static AnschriftToStringConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new AnschriftToStringConverter();
                }
                return _Instance;
            }
        }

        public object? Convert(object value, System.Type targetType, object? parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            if (value is AdressenType)
            {
                var adresse = (AdressenType)value;
                var retVal = string.Empty;

                if (!string.IsNullOrEmpty(adresse.Strasse))
                {
                    retVal += adresse.Strasse + System.Environment.NewLine;
                }
                if (!string.IsNullOrEmpty(adresse.Zustellzusatz))
                {
                    retVal += adresse.Zustellzusatz + System.Environment.NewLine;
                }

                if (!string.IsNullOrEmpty(adresse.Postfach))
                {
                    retVal += adresse.Postfach + System.Environment.NewLine;
                }
                // The single | evaluates both checks, and the line is written when either postcode
                // or town is set. Trim drops the joining space when one of them is missing, so Plz
                // "12345" with an empty Ort gives "12345".
                if (!string.IsNullOrEmpty(adresse.Plz) | !string.IsNullOrEmpty(adresse.Ort))
                {
                    retVal += (adresse.Plz + " " + adresse.Ort).Trim() + System.Environment.NewLine;
                }
                // Trimming the newline characters removes the last line's trailing break. Street
                // "Hauptstr. 1" plus postcode "12345" returns two lines joined by one newline, and
                // an address with every field empty returns an empty string.
                return retVal.Trim(System.Environment.NewLine.ToCharArray());
            }

            // Same layout and skipping rules as the AdressenType branch, read from Strasse_HausNr
            // and the Anschrift-prefixed properties of the model.
            if (value is AdresseDataModel)
            {
                var kontakt = (AdresseDataModel)value;
                var retVal = string.Empty;
                if (!string.IsNullOrEmpty(kontakt.Strasse_HausNr))
                {
                    retVal += kontakt.Strasse_HausNr + System.Environment.NewLine;
                }

                if (!string.IsNullOrEmpty(kontakt.AnschriftZustellzusatz))
                {
                    retVal += kontakt.AnschriftZustellzusatz + System.Environment.NewLine;
                }
                if (!string.IsNullOrEmpty(kontakt.AnschriftPostfach))
                {
                    retVal += kontakt.AnschriftPostfach + System.Environment.NewLine;
                }
                if (!string.IsNullOrEmpty(kontakt.AnschriftPlz) | !string.IsNullOrEmpty(kontakt.AnschriftOrt))
                {
                    retVal += (kontakt.AnschriftPlz + " " + kontakt.AnschriftOrt).Trim() + System.Environment.NewLine;
                }
                return retVal.Trim(System.Environment.NewLine.ToCharArray());
            }
            return null;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) => System.Windows.Data.Binding.DoNothing;
    }
}
