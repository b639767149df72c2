using System;
using System.Linq;
using Raldero.Types.Attributes;

namespace Priletra.life.data.EnhancedProperties;

/// <summary>
/// The enum lookups TnEnhancedProperties calls on EnumHelper (GetValues, GetDisplayName), which
/// Raldero.Infrastructure.EnumHelper does not hold. The display name is the Display2 name of the
/// member, else the member name.
/// </summary>
internal static class EnumHelper
{
    public static object[] GetValues(Type EnumType)
    {
        return Enum.GetValues(EnumType).Cast<object>().ToArray();
    }

    public static string GetDisplayName(Type EnumType, Enum Value)
    {
        var field = EnumType.GetField(Value.ToString());
        var display = field?.GetCustomAttributes(typeof(Display2Attribute), false).OfType<Display2Attribute>().FirstOrDefault();
        return display?.Name ?? Value.ToString();
    }
}
