/*
 * Records a page and its commands as rows in the Objects table and decides whether the current
 * user may change a page's rights. CheckObjectsCore runs only for a page id not yet in Gecached,
 * or again for the same cached page instance when its command bindings changed. Pages are type 0
 * rows and commands are type 10 rows named "page#command". Missing rows are added and changed
 * display names or descriptions are updated before saving. AllowChangeRights calls CheckObjects
 * before it checks exceptions, admin roles and then the best matching right, which must reach
 * level 30.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.Security;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.Navigator;

namespace Priletra.life.Managers.Permissions
{
  public partial class RightsGuard : IPageRightsManager, INotifyPropertyChanged
  {
    public void CheckObjectsCore(BasePageCore Page, string PageName, ViewPermission ViewPermissions, bool CommandBindingsChanged = false)
    {
      var PageName2 = PageName;
      // True when a permission description is supplied; the page id, names and command list then
      // come from it rather than from the page's own bindings.
      bool have4P = ViewPermissions != null;
      var PageName1 = PageName;
      var ClassicPageNames = Array.Empty<string>();
      if (have4P)
      {
        PageName2 = ViewPermissions.FullQualifiedObjectId;

        // Classic page names widen the later lookup so that command rows stored under those older
        // page prefixes are found as well.
        if (ViewPermissions.Commands != null)
          ClassicPageNames = ViewPermissions.Commands.Where(x => x.ClassicPageName != null).Select(x => x.ClassicPageName).ToArray();

        PageName1 = ViewPermissions.FullQualifiedObjectId;
      }
      // The cached entry is compared by reference, so a rebuild runs only for the same page
      // instance that was cached under this id.
      if ((!Gecached.ContainsKey(PageName2) || (CommandBindingsChanged && Gecached[PageName2] == Page)))
      {
        using (var dataContext = ConnectionManager.NewDataContext("CheckObjectsCore", null))
        {
          var PageDisplayName = have4P ? ViewPermissions.DisplayName : Page.RightsTitle;
          var PageDescription = have4P ? ViewPermissions.Description : Page.RightsDescription;


          // Library pages take their commands from DokumentCommands and always save, whether or
          // not anything changed.
          if (PageName1.StartsWith("BibliothekPage["))
          {
            var bibTitleSection = PageName1.Substring(PageName1.IndexOf("[", StringComparison.Ordinal));
            var bibTitle = bibTitleSection.Substring(1, bibTitleSection.Length - 2);
            // Loads the page row together with all command rows prefixed "page#" in one query, so
            // the lookups below run in memory.
            var oo = dataContext.Objects
              .Where(o => o.Objecttype == 0 && o.Objectname == PageName1 || (o.Objecttype == 10 && o.Objectname.StartsWith(PageName1 + "#"))).ToArray();
            var Object = oo.Where(o => o.Objecttype == 0 && o.Objectname == PageName1).FirstOrDefault();


            if (Object == null)
            {
              // IsStandard is true only when the page id itself contains no '#'.
              dataContext.Objects.Add(new data.EntityClasses.Objects
              {
                Objectname = PageName1,
                Objecttype = 0,
                Displayname = PageDisplayName,
                IsStandard = !PageName1.Contains("#"),
                Description = PageDescription
              });
            }
            else
            {
              // Existing metadata is overwritten only when both values are present, so a missing
              // title or description never blanks a stored one.
              if (PageDisplayName != null && PageDescription != null)
              {
                Object.Displayname = PageDisplayName;
                Object.Description = PageDescription;
              }
            }

            foreach (var element in DokumentCommands)
            {
              // Each DokumentCommands entry supplies the command key (First), display name
              // (Second) and description (Third).
              var Objectname = PageName1 + "#" + element.First;
              var obj = oo.Where(o => o.Objectname == Objectname).FirstOrDefault();
              if (obj == null)
              {
                dataContext.Objects.Add(new data.EntityClasses.Objects
                {
                  Objectname = Objectname,
                  Objecttype = 10,
                  Displayname = element.Second,
                  IsStandard = !PageName1.Contains("#"),
                  Description = element.Third,
                });
              }
              else
              {
                obj.Displayname = element.Second;
                obj.Description = element.Third;
              }
            }

            dataContext.SaveChanges();
          }
          else
          {
            var newObjects = new List<Objects>();


            var save = false;
            // Kept as the table itself, so each use below becomes a new database query.
            var currentObjects = dataContext.Objects;
            var commands = new List<(string, string)>();

            if (have4P)
            {
              // A command of the page's own permissions is its object under the page's id.
              commands.AddRange((ViewPermissions.Commands?.Where(x => !x.IsClassic).ToArray() ?? Array.Empty<CommandPermission>())
                .Select(x => (GetClassicName(x.ObjectId, x), $"{PageName1}#{x.ObjectId}"))
                .ToArray());

              // Classic commands keep their old full object name instead of being placed under the
              // page id.
              commands.AddRange((ViewPermissions.Commands?.Where(x => x.IsClassic).ToArray() ?? Array.Empty<CommandPermission>())
                .Select(x => (GetClassicName(x.ClassicCommandName, x), x.ClassicFullCommandName))
                .ToArray());
            }
            else
            {
              // Without a permission description, commands come from the page's routed command
              // bindings; nameless ones and names starting with '#' are skipped.
              foreach (var binding in Page.CommandBindings.OfType<CommandBinding>().ToArray())
              {
                if (!(binding.Command is RoutedCommand routedCommand))
                  continue;
                if (string.IsNullOrWhiteSpace(routedCommand.Name) || routedCommand.Name.StartsWith("#")) continue;
                commands.Add((routedCommand.Name, GetName(Page, routedCommand)));
              }
            }


            // Fetches the page row and all candidate command rows in a single query, whether they
            // are under the page prefix or under a classic page prefix.
            var objectCache = currentObjects.Where(o => o.Objecttype == 0 && o.Objectname == PageName1 ||
                                                        o.Objecttype == 10 && (o.Objectname.StartsWith(PageName1 + "#") ||
                                                                               ClassicPageNames.Length > 0 && ClassicPageNames.Any(x => o.Objectname.StartsWith(x + "#")))).ToArray();
            var Object = objectCache.FirstOrDefault(o => o.Objecttype == 0 && o.Objectname == PageName1);
            if (Object == null)
            {
              var standartDefinition = have4P && ViewPermissions.ClassicPageName != null;
              var o = new data.EntityClasses.Objects
              {
                Objectname = PageName1,
                Objecttype = 0,
                IsStandard = true
              };
              // A new page row is queued only when both title and description are known; otherwise
              // only its commands may be created.
              if (PageDisplayName != null && PageDescription != null)
              {
                o.Displayname = PageDisplayName;
                o.Description = PageDescription;
                newObjects.Add(o);
              }
              // A page that replaces a classic page starts with copies of the classic page's
              // rights whose period has no end date.
              if (standartDefinition)
              {
                foreach (var ar in dataContext.AccessRights.AsNoTracking().Where(x => x.Object.Objecttype == 0 && x.Object.Objectname == ViewPermissions.ClassicPageName && x.Zeitraum.Bis == null).ToArray())
                {
                  o.AccessRights.Add(new AccessRights
                  {
                    AuftragstypID = ar.AuftragstypID,
                    Level = ar.Level,
                    MandantID = ar.MandantID,
                    ObjectID = ar.ObjectID,
                    PersonID = ar.PersonID,
                    TeilnehmerfilterID = ar.TeilnehmerfilterID,
                    ZuständigkeitID = ar.ZuständigkeitID,
                    Zeitraum = new ZeitraumType(ar.Zeitraum),
                    TechDaten = new TechDatenType(ar.TechDaten),
                  });
                }
              }

              foreach (var command in commands)
              {
                var exists = objectCache.Where(co => co.Objecttype == 10 && co.Objectname == command.Item2).Any();

                // A command is described only when its encoded name splits into exactly three
                // parts, name|display|description; a plain routed command name such as "Save"
                // yields one part and creates no row.
                var cp = command.Item1.Split('|');
                var describe = cp.Length == 3;
                if (!exists)
                {
                  if (describe)
                  {
                    var co = new data.EntityClasses.Objects
                    {
                      Objectname = command.Item2,
                      Objecttype = 10,
                      IsStandard = true,
                      Displayname = cp[1],
                      Description = cp[2]
                    };
                    newObjects.Add(co);
                  }
                }
              }
            }
            else
            {
              // Sets save only on a real difference, so an unchanged page causes no database
              // write.
              if (PageDisplayName != null && PageDescription != null)
              {
                if (Object.Displayname != PageDisplayName || Object.Description != PageDescription)
                {
                  Object.Displayname = PageDisplayName;
                  Object.Description = PageDescription;
                  save = true;
                }
              }

              foreach (var command in commands)
              {
                var co = objectCache.Where(co => co.Objecttype == 10 && co.Objectname == command.Item2).FirstOrDefault();
                var cp = command.Item1.Split('|');
                var describe = cp.Length == 3;
                if (co == null)
                {
                  if (describe)
                  {
                    var c = new data.EntityClasses.Objects
                    {
                      Objectname = command.Item2,
                      Objecttype = 10,
                      IsStandard = true,
                      Displayname = cp[1],
                      Description = cp[2]
                    };
                    newObjects.Add(c);
                  }
                }
                else
                {
                  if (describe)
                  {
                    // An update needs three parts as well; commands without a description leave
                    // their stored row untouched.
                    if (co.Displayname != cp[1] ||
                        co.Description != cp[2])
                    {
                      co.Displayname = cp[1];
                      co.Description = cp[2];
                      save = true;
                    }
                  }
                }
              }

            }

            // The name list is evaluated lazily when the database query below runs.
            var newObjectNames = newObjects.Select(x => x.Objectname);
            foreach (var o in currentObjects.Where(x => newObjectNames.Contains(x.Objectname)).ToArray())
              newObjects.Remove(o);

            foreach (var o in newObjects)
              dataContext.Objects.Add(o);


            // Saves only when something was updated or queued, so repeated checks of an unchanged
            // page need no write.
            if (save || newObjects.Any())
              dataContext.SaveChanges();
          }
        }
      }

      // Adding only when the key is absent lets the rebuild path run without a duplicate-key
      // error; a page that is not a BasePage is stored as null.
      if (!Gecached.ContainsKey(PageName2))
        Gecached.Add(PageName2, Page as BasePage);
    }

    /// <summary>
    /// Encodes a command as "name|display|description"; for example "Print", "Drucken", "Druckt"
    /// gives "Print|Drucken|Druckt", which splits into the three parts the callers require. A null
    /// display name gives an empty middle part, which still counts as three parts.
    /// </summary>
    static string GetClassicName(string Name , CommandPermission x)
    {
      return $"{Name}|{x.DisplayName}|{x.Description}";
    }


    public bool AllowChangeRights(BasePageCore Page)
    {
      // With an active client, rights cannot be changed unless the client database enables
      // security.
      if (MainModule.ActMandant != null && !App.ClientDbSettings.EnableSecurity)
        return false;
      var PageName = GetName(Page, null);

      // Ensures the page's rows exist before its permissions are read.
      CheckObjects(Page, PageName, false);

      if (Aussnahmen.Contains(PageName))
        return false;
      if (User.IsGlobalAdmin)
        return true;
      // Client admins are refused only for pages in AdminRestrictedPages.
      if (User.IsClientAdmin && !AdminRestrictedPages.Contains(PageName))
        return true;

      var dict = GetPagePermissions(PageName);
      if (!dict.ContainsKey(PageName))
        return false;

      // The cast throws if the page is not a BasePage; the responsibility kind decides whether the
      // order type comes from the active order or from the current selection.
      var Zuständigkeitart = ((BasePage)Page).Zuständigkeitart;
      var AuftragsTypID = Zuständigkeitart == PageRightZuständigkeitart.Auftragsart
        ? AuftragContainer.AktivAuftragTypID
        : get_aktAuftragsTypID();
      // A right applies only if every field it sets matches the current context; null fields match
      // anything. Among matching rights, the one with the lowest SortRights value wins, and ties
      // go to the highest level. For example, with equal sort values and levels 20 and 40, the
      // level 40 right decides and returns true.
      var RellevantRight = dict[PageName].Rights.Where(c =>
        (c.ZuständigkeitID == null ||
         get_aktZuständigkeiten(c.MandantID == null, Zuständigkeitart).Contains(c.ZuständigkeitID.Value)) &&
        (c.TeilnehmerfilterID == null || GruppenIDs.Contains(c.TeilnehmerfilterID.Value)) &&
        (c.AuftragstypID == null || AuftragsTypID == c.AuftragstypID) &&
        (c.MandantID == null || c.MandantID == IdentityManager.ClientId) &&
        (c.PersonID == null || c.PersonID == User.UserId) &&
        (c.Zeitraum.Von == null || c.Zeitraum.Von <= DateTime.Now) &&
        (c.Zeitraum.Bis == null || c.Zeitraum.Bis >= DateTime.Now)
      ).OrderBy(c => SortRights(c)).ThenByDescending(c => c.Level).FirstOrDefault();

      if (RellevantRight != null)
      {
        // A level of 30 or higher grants the change; a lower level, or no matching right at all,
        // denies it.
        return RellevantRight.Level >= 30;
      }

      return false;
    }

  }
}
