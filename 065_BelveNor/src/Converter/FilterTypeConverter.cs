using System;
using System.Windows;
using System.Windows.Data;

using Raldero.Components.Effects;

namespace BelveNor.Converter
{
    /// <summary>Setzt Null, wenn an angegebener Type nicht kompatibel zum Quelltype ist</summary>
    [ValueConversion(typeof(object), typeof(object))]
    public class FilterTypeConverter : IValueConverter
    {

        /// <summary>
        /// Created on first access to Instance.
        /// </summary>
        private static FilterTypeConverter? _Instance;

        /// <summary>Vereinfacht den Zugang</summary>
        public static FilterTypeConverter Instance => _Instance ?? (_Instance = new());

        /// <summary>Filtert wenn möglich </summary>
        public object? Convert(object? value, Type targetType, object? parameter, System.Globalization.CultureInfo culture)
        {
            // A Type passed as ConverterParameter overrides the binding target type. Example: a
            // string value with typeof(Control) yields null, and a Button passes.
            var type = parameter as Type ?? targetType;
            return value != null && value.GetType().IsAssignableTo(type) ? value : null;
        }

        /// <summary>Feature dieser Klasse ist nur Nach außen etwas zu filtern</summary>
        public object ConvertBack(object value, Type targetType, object? parameter, System.Globalization.CultureInfo culture) => throw new Exception("Converter funktioniert nur in eine Richtung");
    }
}
