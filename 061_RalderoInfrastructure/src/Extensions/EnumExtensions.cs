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
    }
}
