using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using Raldero.Infrastructure.Attributes;

namespace Raldero.Infrastructure;

/// <summary>
/// Written for this project from its callers (037, 053): names and values of the members of an
/// enum, read from their Display, Description and ValidityPeriod attributes.
/// </summary>
public static class EnumHelper<T> where T : struct, Enum
{
    public static IEnumerable<T> GetValues() => Enum.GetValues<T>();

    /// <summary>Display name, else the member name.</summary>
    public static string GetDisplayName(T Value) => Display(Value)?.GetName() ?? Value.ToString();

    /// <summary>Display short name (DisplayAttribute falls back to its name), else the member name.</summary>
    public static string GetShortName(T Value) => Display(Value)?.GetShortName() ?? Value.ToString();

    public static string GetGroupName(T Value) => Display(Value)?.GetGroupName();

    /// <summary>Display description, else a Description attribute, else null.</summary>
    public static string GetDescription(T Value) =>
        Display(Value)?.GetDescription() ?? Field(Value)?.GetCustomAttribute<DescriptionAttribute>(false)?.Description;

    public static bool GetIsValidInPeriod(DateTime? ValidationDate, T Value, bool IsTest) =>
        ValidityPeriodAttribute.IsValid(ValidationDate, Value, IsTest);

    /// <summary>The member whose display name or member name is Name; throws when none is.</summary>
    public static T GetFromName(string Name)
    {
        foreach (var Value in GetValues())
            if (GetDisplayName(Value) == Name || Value.ToString() == Name)
                return Value;
        throw new ArgumentException($"'{Name}' is no member of {typeof(T).Name}.", nameof(Name));
    }

    public static T Parse(string Value) => Enum.Parse<T>(Value);

    public static T? GetValue(int? Value) => Value == null ? null : (T)Enum.ToObject(typeof(T), Value.Value);

    public static int? GetIntValue(T? Value) => Value == null ? null : Convert.ToInt32(Value.Value);

    private static FieldInfo Field(T Value) => typeof(T).GetField(Value.ToString());

    private static DisplayAttribute Display(T Value) => Field(Value)?.GetCustomAttribute<DisplayAttribute>(false);
}
