/*
 * Turns a bound value into a bool for WPF bindings: true for the integer 0, or for an RV_Träger
 * value for which EnumFunctions.GetEnumAttribute returns an IsInLbrSchemaAttributeAttribute,
 * otherwise false; converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Priletra.life.Content.Doku.Leistungserfassung;
using Priletra.life.Enumerations;

namespace Priletra.life
{
    public class IsValidRvTrägerConverter : IValueConverter
    {
        static IsValidRvTrägerConverter _Instance;

        public static IsValidRvTrägerConverter Instance
        {
            get
            {
                // Created on first access and reused afterwards, so bindings share one converter.
                return _Instance ?? (_Instance = new IsValidRvTrägerConverter());
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // && binds tighter than ||, so a boxed int 5 gives false: it is not 0 and not an
            // RV_Träger.
            return value is int && (int)value == 0 ||
                   value is LbrSendViewModel.RV_Träger a &&
                   EnumFunctions.GetEnumAttribute<IsInLbrSchemaAttributeAttribute>(a) != null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
