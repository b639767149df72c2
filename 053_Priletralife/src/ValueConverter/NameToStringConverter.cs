/*
 * Formats a NameType as text, leaving the formatting itself to NameType.ToString(format). The
 * NameType.NameFormat is chosen by matching the converter parameter case-insensitively against the
 * enum's member names. The way back is not supported.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
    /// <summary>
    /// Liefert aus einem NameType-Objekt anhand des ConverterParameters einen Wert zurück.
    /// Wenn kein Parameter übergeben wird, dann wird Default ausgeliefert.
    /// Fehlerhafter Type ergibt eine fehlermeldung als return-Wert. Null-Referenz der NameType = String.Empty
    /// </summary>
    [ValueConversion(typeof(NameType), typeof(string))]
    public class NameToStringConverter : IValueConverter
    {
        private static NameToStringConverter _Instance;

        private NameToStringConverter() { }

        public static NameToStringConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new NameToStringConverter();
                }

                return _Instance;
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string result = string.Empty;
            if (value == null)
            {
                return string.Empty;
            }

            // The exact runtime type is compared, so an instance of a class derived from NameType
            // also gets the error text.
            if (value.GetType() != typeof(NameType))
            {
                return "CONVERTING EROOR (DataType)";
            }

            NameType nameValue = (NameType)value;

            // This format is kept when the parameter is null, blank or matches no member name.
            NameType.NameFormat format = NameType.NameFormat.VornameNachname;
            if (parameter != null && !String.IsNullOrWhiteSpace(parameter.ToString()))
            {
                foreach (string o in Enum.GetNames(typeof(NameType.NameFormat)))
                {
                    // Both sides are lowered, so "vornamenachname" and "VORNAMENACHNAME" both
                    // select VornameNachname. Nothing is trimmed, so a parameter with leading or
                    // trailing spaces matches nothing and keeps the default.
                    if (o.ToLower() == parameter.ToString().ToLower())
                    {
                        format = (NameType.NameFormat)Enum.Parse(typeof(NameType.NameFormat), o);
                    }
                }
            }
            return nameValue.ToString(format);

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
