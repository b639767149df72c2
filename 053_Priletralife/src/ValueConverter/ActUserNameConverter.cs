/*
 * Binding converter that ignores its input and always yields the full name of MainModule.ActUser.
 * One lazily created instance is shared through Instance.
 */
using System;
using Priletra.life.Configurator.Models;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
    [ValueConversion(typeof(object), typeof(string))]
    public class ActUserNameConverter : IValueConverter
    {
        private static ActUserNameConverter _Instance;

        private ActUserNameConverter()
        {
        }

        public static ActUserNameConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new ActUserNameConverter();
                }
                return _Instance;
            }
        }

        [ProvidedMemberCalledByXaml]
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => MainModule.ActUser.FullName;

        /// <summary>
        /// Writing back is ignored through Binding.DoNothing.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;
    }
}
