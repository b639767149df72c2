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
