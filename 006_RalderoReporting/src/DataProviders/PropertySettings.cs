/*
 * Derives per-property report settings from attributes on a PropertyInfo and stores them in a
 * static dictionary keyed by that property. GetProvideProperty combines the report flag, the
 * token-ignore flag and the attribute's visibility rule for a given source type.
 */
using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.Versioning;

using Raldero.Infrastructure.Extensions;
using Raldero.Reporting.DataProviders;
using Raldero.Tokens;
using Raldero.Types.Attributes;

namespace Raldero.Reporting.DataProviders
{
  [SupportedOSPlatform("windows")]
  public class PropertySettings
  {
#pragma warning disable IDE1006 // Namensstile
    private static readonly Dictionary<PropertyInfo, PropertySettings> PropertySettingsDictionary = new();
#pragma warning restore IDE1006 // Namensstile


    public bool UseInReport { get; set; }
    public bool IgnoreToken { get; set; }
    public TypeSettings TypeSettings { get; set; }
    public PropertyInfo PropertyInfo { get; set; }
    public bool IsLazyLoading { get; set; }
    public string Description { get; set; }
    public Func<Type, bool> GetTokenListVisible { get; set; }
    /// <summary>
    /// Returns true only when the property is shown in reports, not ignored, and visible for
    /// dataType under the DirectoryVisibilityAttribute rule.
    /// </summary>
    public bool GetProvideProperty(Type dataType) => UseInReport && !IgnoreToken && GetTokenListVisible(dataType);

    public static PropertySettings Get(PropertyInfo Property)
    {
      var dvAtt = (DirectoryVisibilityAttribute)Property.GetCustomAttribute(typeof(DirectoryVisibilityAttribute), false);

      // The settings object, including TypeSettings.Get, is built in full on every call before
      // GetOrAdd receives it.
      return PropertySettingsDictionary.GetOrAdd(Property, new PropertySettings
      {
        PropertyInfo = Property,
        IsLazyLoading = Property.GetCustomAttributes(typeof(LazyLoadingAttribute), false).Any(),
        UseInReport = !Property.GetCustomAttributes(typeof(DontShowInReportAttribute), false).Any(),
        Description = Property.GetCustomAttributes<DescriptionAttribute>(false).FirstOrDefault()?.Description,
        IgnoreToken = Property.GetCustomAttributes<IgnorePropertiesAttribute>(false).Any(x => !x.AllowOverride),
        GetTokenListVisible = SourceType => dvAtt is null ||
                                            !dvAtt.TokenTypes.Any() ||
                                            dvAtt.TokenTypes.Contains(SourceType) == dvAtt.IsVisible,
        TypeSettings = TypeSettings.Get(Property.PropertyType)
      });
    }
  }
}
