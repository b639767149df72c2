using System.ComponentModel;

namespace Raldero.Infrastructure.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The text of the member's DescriptionAttribute, or null when it has none.
        /// </summary>
        public static string ToDescription(this Enum Value)
        {
            return EnumHelper.GetAttribute<DescriptionAttribute>(Value)?.Description;
        }

        /// <summary>
        /// The flags value with the given flags removed.
        /// </summary>
        public static T Without<T>(this T Value, T Flags) where T : struct, Enum
        {
            return (T)Enum.ToObject(typeof(T), Convert.ToInt64(Value) & ~Convert.ToInt64(Flags));
        }
    }
}
