using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
    public partial class ActiveRegistrationStufeConverter : IMultiValueConverter
    {
        /// <summary>
        /// Lazy singleton without locking; meant for use from the UI thread.
        /// </summary>
        private static ActiveRegistrationStufeConverter _Instance;

        private ActiveRegistrationStufeConverter()
        {
        }

        public static ActiveRegistrationStufeConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new ActiveRegistrationStufeConverter();
                }
                return _Instance;
            }
        }

        /// <summary>
        /// The current stage (the last one with status 0) of the active registration for the id in
        /// the second binding value, as ActiveRegistrationConverter finds it; null until both
        /// bindings carry the expected types.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values != null && values.Length > 1 && values[0] is AutoLoadPerson && values[1] is int)
            {
                return MainModule.TeilnehmerOperations.GetActiveRegistration((int)values[1])?.Qualifizierungsstufen?.LastOrDefault(x => x.Status == 0);
            }
            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
