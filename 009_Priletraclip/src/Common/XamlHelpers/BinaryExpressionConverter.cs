/*
 * Compares the first two bound values with object.Equals and returns the result as a boolean for a
 * multi-binding.
 */
using System;
using System.Windows.Data;

namespace Priletra.clip.Common.XamlHelpers
{
    public class BinaryExpressionConverter : IMultiValueConverter
    {

        /// <summary>
        /// ViaType compares the values' types, with a Type value standing for itself, and ViaString
        /// compares their ToString results; ViaType wins when both are set.
        /// </summary>
        public bool ViaType { get; set; } = false;
        public bool ViaString { get; set; } = false;

        public BinaryExpressionEnum CompareType { get; set; } = BinaryExpressionEnum.Equals;

        public enum BinaryExpressionEnum
        {
            Equals,
        }

        private static Func<object?, object?, bool> GetFunc(BinaryExpressionEnum enumValue)
        {
            return (enumValue switch
            {
                BinaryExpressionEnum.Equals => (Func<object?, object?, bool>)object.Equals,
                _ => throw new NotImplementedException(),
            });
        }

        private static Type? GetType(object? obj) => obj is Type type ? type : obj?.GetType();


        public object Convert(object?[] values, Type targetType, object? parameter,
            System.Globalization.CultureInfo culture)
        {

            // Fewer than two values give false, and extra values are ignored. Example: 5 and "5"
            // give false directly, true with ViaString, and false with ViaType (Int32 against
            // String).
            if (values.Length < 2) return false;


            return ViaType ? GetFunc(CompareType)(GetType(values[0]), GetType(values[1]))
                : ViaString ? GetFunc(CompareType)(values[0]?.ToString(), values[1]?.ToString())
                : GetFunc(CompareType)(values[0], values[1]);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object? parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }
}
