using System;
using System.Globalization;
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

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
