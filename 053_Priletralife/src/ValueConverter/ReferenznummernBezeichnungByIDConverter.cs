/*
 * Resolves a reference number type ID to its Bezeichnung. It searches the Referenznummerarten held
 * by a CollectionViewSource that is passed as the converter parameter. The way back leaves the
 * source unchanged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.ValueConverter
{
    [ValueConversion(typeof(int), typeof(string))]
    public class ReferenznummernBezeichnungByIDConverter : IValueConverter
    {
        private static ReferenznummernBezeichnungByIDConverter _Instance;

        private ReferenznummernBezeichnungByIDConverter() { }

        public static ReferenznummernBezeichnungByIDConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new ReferenznummernBezeichnungByIDConverter();
                }

                return _Instance;
            }
        }
        /// <summary>
        /// Konvertiert einen Int-Wert (Referenz) in einen lesbaren String.
        /// </summary>
        /// <param name="value">Die maßgebliche ID der Bezeichnung, respektive vom Typ Referenznummerarten.</param>
        /// <param name="targetType">The type of binding target property.</param>
        /// <param name="parameter">CollectionViewSource für Referenznummerarten</param>
        /// <param name="culture"></param>
        /// <returns>Referenznummerarten</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Every failed check yields an empty string. That covers a null, DBNull or non-int
            // value, a parameter that is not a CollectionViewSource, and one whose Source is not
            // set yet.
            if (value == null || value == DBNull.Value || !(value is int)
                || !(parameter is CollectionViewSource) || ((CollectionViewSource)parameter).Source == null)
            {
                return "";
            }

            // Source must hold Referenznummerarten, otherwise the cast throws
            // InvalidCastException. An unknown ID returns null rather than an empty string, and
            // the first match is used if IDs repeat.
            return ((IEnumerable<Referenznummerarten>)((CollectionViewSource)parameter).Source).Where(r => r.ID == (int)value).Select(r => r.Bezeichnung).FirstOrDefault();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Windows.Data.Binding.DoNothing;
        }

    }
}
