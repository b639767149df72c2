/*
 * Multi-binding converter that looks up the active registration for the int id in the second value
 * through MainModule.TeilnehmerOperations. It does so only when the first value is an
 * AutoLoadPerson; otherwise it yields null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
    public class ActiveRegistrationConverter : IMultiValueConverter
    {
        private static ActiveRegistrationConverter _Instance;

        private ActiveRegistrationConverter()
        {
        }

        public static ActiveRegistrationConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new ActiveRegistrationConverter();
                }
                return _Instance;
            }
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // The person value only gates the lookup; the id is read from the second value, which
            // must be a boxed int.
            if (values != null && values.Length > 1 && values[0] is AutoLoadPerson && values[1] is int)
            {
                return MainModule.TeilnehmerOperations.GetActiveRegistration((int)values[1]);                
            }
            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
