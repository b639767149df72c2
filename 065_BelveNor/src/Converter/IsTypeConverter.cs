using System;
using System.Windows;
using System.Windows.Data;

using Raldero.Components.Effects;

namespace BelveNor.Converter
{
    /// <summary>Prüft, ob der Quelltype kompatibel zum angegebenen Type ist</summary>
    public class IsTypeConverter : IValueConverter
    {

        private static IsTypeConverter? _Instance;

        /// <summary>Vereinfacht den Zugang</summary>
        public static IsTypeConverter Instance => _Instance ?? (_Instance = new());

        /// <summary>Prüft den Type des Wertes</summary>
        public object? Convert(object? value, Type targetType, object? parameter, System.Globalization.CultureInfo culture)
        {
            // A Type in ConverterParameter overrides targetType, and null is always false.
            // Example: a Button with typeof(Control) gives true. Without a parameter and with
            // target type bool, a Button gives false.
            var type = parameter as Type ?? targetType;
            return value != null && value.GetType().IsAssignableTo(type);
        }

        /// <summary>Converter funktioniert nur in eine Richtung</summary>
        public object ConvertBack(object value, Type targetType, object? parameter, System.Globalization.CultureInfo culture) => throw new Exception("Converter funktioniert nur in eine Richtung");
    }
}
