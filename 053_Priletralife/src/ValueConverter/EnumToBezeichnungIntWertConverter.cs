/*
 * Builds the item list for a rights selector as anonymous objects with an int Value and a
 * Description. For AccessLevelPage and AccessLevelTnFilter, the ConverterParameter must be an
 * ObjectDataProvider holding a ChangePageRightsWizard.RightsDataProvider. Its page and assignment
 * IDs, together with the current user's client-admin flag, decide which levels are offered. Any
 * other enum lists all of its values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Priletra.life.Enumerations;
using System.Windows.Data;
using Priletra.life.Identity;
using Priletra.life.Managers.Permissions;

namespace Priletra.life.ValueConverter
{
  [ValueConversion(typeof(Enum), typeof(System.Collections.Generic.IEnumerable<object>))]
  public class EnumToBezeichnungIntWertConverter : IValueConverter
  {
    private EnumToBezeichnungIntWertConverter() { }
      
    private static EnumToBezeichnungIntWertConverter _Instance;
    public static EnumToBezeichnungIntWertConverter Instance
    {
      get
      {
        if (_Instance == null)
          _Instance = new EnumToBezeichnungIntWertConverter();
        return _Instance;
      }
    }

    /// <summary>
    /// Entry-based levels that are removed when the page has no entry rights.
    /// </summary>
    private static readonly AccessLevelPage[] EntryRights = new[] { AccessLevelPage.L01_ReadAccess, AccessLevelPage.L02_WriteAccess, AccessLevelPage.L05_WriteReadAllAccess };

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (value is AccessLevelPage)
      {
        var dataProvider = (ChangePageRightsWizard.RightsDataProvider) ((ObjectDataProvider) parameter).ObjectInstance;

        // Pages with entry rights get every level, sorted by member name. L07 and L04 get
        // entry-based wording, and only client admins see L10_AdminAccess.
        if (dataProvider.Page != null && dataProvider.Page.HasEntryRights)
          return typeof(AccessLevelPage).GetEnumValues().OfType<AccessLevelPage>()
            .OrderBy(x => x.ToString())
            .Where(f => IdentityManager.User.IsClientAdmin || f != AccessLevelPage.L10_AdminAccess)
            .Select(f => new { Value = (int) f, Description = f == AccessLevelPage.L07_WriteAllAccess ? "Alle Einträge bearbeiten" : f == AccessLevelPage.L04_ReadAllAccess ? "Alle Einträge lesen" : f.GetEnumDescription() });
        else
          return typeof(AccessLevelPage).GetEnumValues().OfType<AccessLevelPage>()
            .Where(f => !EntryRights.Contains(f) && (IdentityManager.User.IsClientAdmin || f != AccessLevelPage.L10_AdminAccess))
            .Select(f => new { Value = (int) f, Description = f.GetEnumDescription() });
      }

      if (value is AccessLevelTnFilter)
      {
        var dataProvider = (ChangePageRightsWizard.RightsDataProvider) ((ObjectDataProvider) parameter).ObjectInstance;
        // ShowAdmin is offered only to a client admin editing a single person, meaning PersonID is
        // set and neither GroupID nor ZuständigkeitID is. ShowNMn is hidden whenever a
        // ZuständigkeitID is set. Because && binds tighter than ||, the first clause reads f !=
        // ShowAdmin || (admin && all three ID checks).
        return typeof(AccessLevelTnFilter).GetEnumValues().OfType<AccessLevelTnFilter>()
          .Where(f => (f != AccessLevelTnFilter.ShowAdmin || IdentityManager.User.IsClientAdmin && !dataProvider.GroupID.HasValue && !dataProvider.ZuständigkeitID.HasValue && dataProvider.PersonID.HasValue) && (f != AccessLevelTnFilter.ShowNMn || !dataProvider.ZuständigkeitID.HasValue))
          .Select(f => new { Value = (int)f, Description = f.GetEnumDescription() });
      }

      // (int)f unboxes, so this fallback expects an enum with int as its underlying type;
      // otherwise the cast throws.
      return value.GetType().GetEnumValues().Cast<object>().Select(f => new { Value = (int)f, Description = ((Enum)f).GetEnumDescription() });
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      return Binding.DoNothing;
    }
  }
}
