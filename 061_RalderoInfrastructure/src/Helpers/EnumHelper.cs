using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using Raldero.Infrastructure.Attributes;
using Raldero.Types.Attributes;

namespace Raldero.Infrastructure;

/// <summary>
/// Written for this project from its callers (037, 053): names and values of the members of an
/// enum, read from their Display (else Display2), Description and ValidityPeriod attributes.
/// </summary>
public static class EnumHelper<T> where T : struct, Enum
{
    public static IEnumerable<T> GetValues() => Enum.GetValues<T>();

    /// <summary>Display name, else Display2 name, else the member name.</summary>
    public static string GetDisplayName(T Value) => Display(Value)?.GetName() ?? Display2(Value)?.Name ?? Value.ToString();

    /// <summary>Display short name (DisplayAttribute falls back to its name), else Display2 short name or name, else the member name.</summary>
    public static string GetShortName(T Value) =>
        Display(Value)?.GetShortName() ?? Display2(Value)?.ShortName ?? Display2(Value)?.Name ?? Value.ToString();

    public static string GetGroupName(T Value) => Display(Value)?.GetGroupName() ?? Display2(Value)?.GroupName;

    /// <summary>Display description, else Display2 description, else a Description attribute, else null.</summary>
    public static string GetDescription(T Value) =>
        Display(Value)?.GetDescription() ?? Display2(Value)?.Description ?? Field(Value)?.GetCustomAttribute<DescriptionAttribute>(false)?.Description;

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

    /// <summary>The member whose short name is ShortName; throws when none is.</summary>
    public static T GetFromShortName(string ShortName)
    {
        foreach (var Value in GetValues())
            if (GetShortName(Value) == ShortName)
                return Value;
        throw new ArgumentException($"'{ShortName}' is no short name of {typeof(T).Name}.", nameof(ShortName));
    }

    public static T Parse(string Value) => Enum.Parse<T>(Value);

    /// <summary>The member named or numbered by Value; default(T) when Value is neither.</summary>
    public static T TryParse(string Value) => Enum.TryParse<T>(Value, out var Result) ? Result : default;

    public static T? GetValue(int? Value) => Value == null ? null : (T)Enum.ToObject(typeof(T), Value.Value);

    public static int? GetIntValue(T? Value) => Value == null ? null : Convert.ToInt32(Value.Value);

    private static FieldInfo Field(T Value) => typeof(T).GetField(Value.ToString());

    private static DisplayAttribute Display(T Value) => Field(Value)?.GetCustomAttribute<DisplayAttribute>(false);

    private static Display2Attribute Display2(T Value) => Field(Value)?.GetCustomAttribute<Display2Attribute>(false);
}
