using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using Raldero.Types.Attributes;
using EnumMemberInfo = DevExpress.Mvvm.EnumMemberInfo;

namespace Raldero.Infrastructure;

/// <summary>
/// Reads attributes placed on enum members.
/// </summary>
public static class EnumHelper
{
    /// <summary>
    /// The values of EnumType as boxed enum values, in value order; a value that several member
    /// names share (aliases) comes once.
    /// </summary>
    public static object[] GetValues(Type EnumType)
    {
        return Enum.GetValues(EnumType).Cast<object>().Distinct().ToArray();
    }

    /// <summary>
    /// Display name, else Display2 name, else the member name.
    /// </summary>
    public static string GetDisplayName(Type EnumType, Enum Value)
    {
        var Field = MemberOf(EnumType, Value);
        return Field?.GetCustomAttribute<DisplayAttribute>(false)?.GetName()
            ?? Field?.GetCustomAttribute<Display2Attribute>(false)?.Name
            ?? Field?.Name ?? Value.ToString();
    }

    // the member of that value; of aliases the first declared (Enum.ToString may name any of them)
    static FieldInfo MemberOf(Type EnumType, Enum Value) =>
        EnumType.GetFields(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(f => Equals(f.GetValue(null), Value));

    /// <summary>
    /// One item per value of EnumType: its display name, its Display, Display2 or Description
    /// text, and as Id the enum value itself or, with UseUnderlyingEnumValue, its number.
    /// </summary>
    public static IEnumerable<EnumMemberInfo> GetEnumSource(Type EnumType, bool UseUnderlyingEnumValue = true)
    {
        return GetValues(EnumType).Cast<Enum>().Select(Value => new EnumMemberInfo(
            GetDisplayName(EnumType, Value),
            GetAttribute<DisplayAttribute>(Value)?.GetDescription() ?? GetAttribute<Display2Attribute>(Value)?.Description ?? GetAttribute<DescriptionAttribute>(Value)?.Description,
            UseUnderlyingEnumValue ? Convert.ChangeType(Value, Enum.GetUnderlyingType(EnumType)) : Value,
            null)).ToArray();
    }

    /// <summary>
    /// The first attribute of type T on the member of EnumValue, or null when it has none.
    /// </summary>
    public static T GetAttribute<T>(this Enum EnumValue) where T : Attribute
    {
        return GetAttributes<T>(EnumValue).FirstOrDefault();
    }

    /// <summary>
    /// All attributes of type T on the member of EnumValue; empty for a value that is no named
    /// member.
    /// </summary>
    public static T[] GetAttributes<T>(this Enum EnumValue) where T : Attribute
    {
        var Field = MemberOf(EnumValue.GetType(), EnumValue);
        return Field == null ? Array.Empty<T>() : Field.GetCustomAttributes<T>(false).ToArray();
    }
}
