using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Raldero.Infrastructure;

namespace Raldero.Components.Miscellaneous
{
    // Written from its callers in Priletra.life (only the forms they call without sort or filter
    // options); the texts come from Raldero.Infrastructure.EnumHelper.

    /// <summary>
    /// Builds this library's EnumMemberInfo list choices from an enum type.
    /// </summary>
    public static class EnumSourceHelperCore
    {
        public static IEnumerable<EnumMemberInfo> GetEnumSource(Type EnumType, bool UseUnderlyingEnumValue = true)
        {
            return EnumHelper.GetEnumSource(EnumType, UseUnderlyingEnumValue).Select(x => new EnumMemberInfo(x.Name, x.Description, x.Id, null)).ToArray();
        }

        /// <summary>
        /// The choices of T less the values in Exclude, in the given order (a combined or other mode keeps the
        /// declared order).
        /// </summary>
        public static IEnumerable<EnumMemberInfo> GetEnumSource<T>(bool UseUnderlyingEnumValue = true, EnumItemsSortModes ItemsSortMode = EnumItemsSortModes.Default, object[] Exclude = null) where T : struct, Enum
        {
            var items = EnumHelper.GetEnumSource(typeof(T), false).Where(x => Exclude == null || !Exclude.Contains(x.Id));
            items = ItemsSortMode switch
            {
                EnumItemsSortModes.ByEnumNameAscending => items.OrderBy(x => x.Id.ToString()),
                EnumItemsSortModes.ByEnumNameDescending => items.OrderByDescending(x => x.Id.ToString()),
                EnumItemsSortModes.ByEnumValueAscending => items.OrderBy(x => x.Id),
                EnumItemsSortModes.ByEnumValueDescending => items.OrderByDescending(x => x.Id),
                EnumItemsSortModes.ByEnumDescriptionAscending => items.OrderBy(x => x.Description),
                EnumItemsSortModes.ByEnumDescriptionDescending => items.OrderByDescending(x => x.Description),
                EnumItemsSortModes.Caption => items.OrderBy(x => x.Name),
                EnumItemsSortModes.DisplayNameDescending => items.OrderByDescending(x => x.Name),
                _ => items
            };
            return items.Select(x => new EnumMemberInfo(x.Name, x.Description, UseUnderlyingEnumValue ? Convert.ChangeType(x.Id, Enum.GetUnderlyingType(typeof(T))) : x.Id, null)).ToArray();
        }

        public static FieldInfo[] GetEnumMembers(Type EnumType)
        {
            return EnumType.GetFields(BindingFlags.Public | BindingFlags.Static);
        }

        public static string GetFieldDisplayName(FieldInfo Field)
        {
            return EnumHelper.GetDisplayName(Field.DeclaringType, (Enum)Field.GetValue(null));
        }
    }
}
