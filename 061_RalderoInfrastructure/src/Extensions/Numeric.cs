/*
 * Extension helpers that test whether a value or type is numeric, boolean or a date, and that
 * convert a value to double.
 */
using System;

namespace Raldero.Infrastructure.Extensions
{
    public static class Numeric
    {
        public static bool IsNumeric(this object x)
        {
            // A value also counts as numeric when its text parses as an int: the string "42"
            // passes, but "4.2" does not.
            return (x != null) && (IsNumeric(x.GetType()) || int.TryParse(x.ToString(), out _));
        }

        public static double ToDouble(this object x)
        {
            return Convert.ToDouble(x);
        }

        public static bool IsNumeric(Type type)
        {
            return IsNumeric(type, Type.GetTypeCode(type));
        }

        private static bool IsNumeric(Type type, TypeCode typeCode)
        {
            // Decimal is not a primitive, so it is matched separately; IntPtr and UIntPtr are
            // primitive but report TypeCode.Object, so they are excluded.
            return
                typeCode == TypeCode.Decimal ||
                (type.IsPrimitive &&
                 typeCode != TypeCode.Object &&
                 typeCode != TypeCode.Boolean &&
                 typeCode != TypeCode.Char);
        }

        public static bool IsBool(this Type type)
        {
            return IsFromType<Boolean>(type);
        }

        public static bool IsDate(this Type type)
        {
            return IsFromType<DateTime>(type);
        }

        public static bool IsFromType<T>(this Type type)
        {
            // Also matches the nullable form, so typeof(DateTime?) passes IsDate.
            return (type == typeof(T)) || (Nullable.GetUnderlyingType(type) == typeof(T));
        }
    }
}
