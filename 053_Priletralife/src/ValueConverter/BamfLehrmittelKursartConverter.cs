/*
 * Decides whether a teaching material fits a course type, with the material as the first bound
 * value and an int course type as the second; other input gives null. The result is true when the
 * material's InGeKursarten list is empty or contains that type. Otherwise the material is
 * unchecked and the result is false. ConvertBack returns two nulls.
 */
using Raldero.Infrastructure;
using Raldero.Infrastructure.Bamf;
using Priletra.life.data.EntityClasses;
using Priletra.life.ViewModels.Dialogue;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Data;

namespace Priletra.life.ValueConverter {

    public class BamfLehrmittelKursartConverter : IMultiValueConverter {

        private static BamfLehrmittelKursartConverter? _Instance;

        private BamfLehrmittelKursartConverter() {

        }

        public static BamfLehrmittelKursartConverter Instance {

            get {

                if( _Instance == null ) {
                    _Instance = new BamfLehrmittelKursartConverter();
                }

                return _Instance;
            }
        }

        public object Convert( object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            if( values == null || values[0] is not ExtendedLehrmittel || values[1] is not int ) {
                return null;
            }

            var lehrmittel = (ExtendedLehrmittel)values[0];
            var kursart = values[1].ToString();

            // Containment compares whole numbers in the stored list, so type 1 does not match a
            // list holding only "12".
            if (!(string.IsNullOrEmpty(kursart) | string.IsNullOrEmpty(lehrmittel.Lehrmittel.InGeKursarten)) && !Regex.Split(lehrmittel.Lehrmittel.InGeKursarten, @"\D+").Contains(kursart))
            {
                // Example: InGeKursarten "3, 7; 12" splits into 3, 7 and 12, so type 7 passes and
                // type 4 lands here. A checked material is unchecked, so its selection does not
                // outlast a change to a course type it does not list.
                if (lehrmittel.IsChecked)
                {
                    lehrmittel.IsChecked = false;
                }
                return false;
            }

            // A null or empty InGeKursarten list places no restriction and gives true.
            return true;
        }

        public object[] ConvertBack( object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture ) {
            return new object[2];
        }
    }

}
