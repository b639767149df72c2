/*
 * Shows a BAMF approval status as text. Null or DBNull become "Keine Zulassung beantragt"; any
 * other value is read as a boxed int, cast to BamfZulassungsstatus and described through
 * EnumToDiscriptionAttributeConverter.
 */
using System.Windows.Data;
using seltania.controlsWPF.ValueConverter;
using Raldero.Types.Enums;

namespace Priletra.life.ValueConverter {
    [ValueConversion(typeof(BamfZulassungsstatus), typeof(string))]
    public class BamfZulassungstatusConverter : IValueConverter {
        private static BamfZulassungstatusConverter? _Instance;

        private BamfZulassungstatusConverter() {
        }

        public static BamfZulassungstatusConverter Instance =>
            _Instance ??= new BamfZulassungstatusConverter();

        public object? Convert( object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture ) {
            if( value is null or System.DBNull ) {
                return "Keine Zulassung beantragt";
            }

            // Unboxing needs a boxed int, so a boxed long or a string throws InvalidCastException
            // here.
            var status = (BamfZulassungsstatus)(int)value;
            return EnumToDiscriptionAttributeConverter.Instance.Convert(status, typeof(string), typeof(BamfZulassungsstatus), null).ToString();
        }

        /// <summary>
        /// Maps back to a bool, not to the enum: "Erstbescheinigung" gives true, "N/A", null or
        /// DBNull give null, and any other string gives false.
        /// </summary>
        public object ConvertBack( object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture ) {
            if( value == null || value is System.DBNull || (string)value == "N/A" ) {
                return null;
            } else if( (string)value == "Erstbescheinigung" ) {
                return true;
            } else {
                return false;
            }
        }
    }
}
