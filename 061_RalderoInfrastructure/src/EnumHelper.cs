using System.Reflection;

namespace Raldero.Infrastructure;

/// <summary>
/// Reads attributes placed on enum members.
/// </summary>
public static class EnumHelper
{
    /// <summary>
    /// The first attribute of type T on the member of EnumValue, or null when it has none.
    /// </summary>
    public static T GetAttribute<T>(Enum EnumValue) where T : Attribute
    {
        return GetAttributes<T>(EnumValue).FirstOrDefault();
    }

    /// <summary>
    /// All attributes of type T on the member of EnumValue; empty for a value that is no named
    /// member.
    /// </summary>
    public static T[] GetAttributes<T>(Enum EnumValue) where T : Attribute
    {
        var Field = EnumValue.GetType().GetField(EnumValue.ToString());
        return Field == null ? Array.Empty<T>() : Field.GetCustomAttributes<T>(false).ToArray();
    }
}
