/*
 * Converter that turns an address into a display name. For a company address it tries, in order:
 * the company name, the contact name as surname first, then the company name and the contact name
 * of the linked Firma, stopping at the first text that is not blank. A person address gives its
 * name as surname first. Null, other types and a person without a name give an empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.ValueConverter
{
    [ValueConversion(typeof(AdressenBase), typeof(string))]
    public class AdressenNameToStringConverter : IValueConverter
    {
        private static AdressenNameToStringConverter _Instance;

        public AdressenNameToStringConverter()
        {
        }

        public static AdressenNameToStringConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new AdressenNameToStringConverter();
                }
                return _Instance;
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return string.Empty;

            if (value is FirmenAdressen firmenAdresse)
            {
                string name = firmenAdresse.Firmenname.ToString(" ");
                if (String.IsNullOrWhiteSpace(name))
                    name = firmenAdresse.Name.ToString(NameType.NameFormat.NachnameVorname);

                // The Firma fallback runs only when Firma and its Firmenname exist, and a result
                // that is still blank is returned as it is.
                if (String.IsNullOrWhiteSpace(name))
                    if (firmenAdresse.Firma?.Firmenname != null)
                    {
                        name = firmenAdresse.Firma.Firmenname.ToString(" ");
                        if (String.IsNullOrWhiteSpace(name))
                            name = firmenAdresse.Firma.Name.ToString(NameType.NameFormat.NachnameVorname);
                    }

                return name;
            }

            if (value is PersonenAdressen persAdresse)
                if (persAdresse.Name != null)
                {
                    return persAdresse.Name.ToString(NameType.NameFormat.NachnameVorname);
                }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;
    }
}
