/*
 * Works out the current user's permission entries for a page or command and answers rights
 * questions from them. GetPagePermissions is the central path: it first looks in Cache, and on a
 * miss it loads group memberships, order types and valid access rights from the database, fills
 * Cache through ToCache, may create library page objects, and then reads Cache again. It also
 * refreshes the shared GruppenIDs and AuftragstypenDict. AllowChangeRights calls
 * GetPagePermissions before it reads GruppenIDs. AllowTnChangeRights reads GruppenIDs as they were
 * last set. CheckObjects passes a page and its view permissions to CheckObjectsCore.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Infrastructure;
using Priletra.life.Managers.Permissions;
using Priletra.life.Types;
using Priletra.Navigator;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Security;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life.Managers.Permissions
{
    public partial class RightsGuard : IPageRightsManager, INotifyPropertyChanged
    {
        public Dictionary<String, PermissionItem> GetPagePermissions(String PageName)
        {
            // Drops everything from the first '[' on, so "BibliothekPage[Docs]" becomes
            // "BibliothekPage" and a name without '[' stays unchanged; a null PageName throws
            // here.
            String normalizedPageName = PageName.Split('[')[0];
            ViewPermission viewPermission = PermissionManager.GetViewPermission(normalizedPageName);
            // Stays "NOTSET" when the page has no view permission, and the database queries below
            // then test that literal as the second name prefix.
            String classicPageName = "NOTSET";
            if (viewPermission != null) classicPageName = viewPermission.ClassicPageName;
            // Picks the matching mode used below: when it is non-null, keys and object names are
            // matched by containing this id; when it is null, they are matched by name prefix.
            String viewPermissionObjectId = viewPermission?.ObjectId;


            // Ermittle CacheItems
            var tmpCacheItems = Cache
            .Where(x =>
                viewPermissionObjectId != null
                    ? x.Key.Contains(viewPermissionObjectId)
                    : x.Key.StartsWith(PageName.StartsWith("BibliothekPage[") ? PageName : normalizedPageName))
            .ToArray();

            var pagePermissions = new Dictionary<string, PermissionItem>();

            // The cache lookup above uses the full name as the prefix for library pages, so one
            // library's entries are not mixed with another library's; other pages use the
            // normalized name. The database is only queried when no matching key is cached.
            if (!tmpCacheItems.Any())
            {
                Log.Debug("LOAD PERMISSIONS FOR " + PageName + " CLASSICNAME " + classicPageName);

                // The context is disposed at the end of this block, so every query result is
                // materialized inside it.
                using (var modelDataContext = ConnectionManager.NewDataContext("GetPagePermissions"))
                {
                    // The validity window of the rights is compared against the database server's
                    // clock, not the local one.
                    DateTime CurrentTime = modelDataContext.ServerTime;
                    //----------------------------------------------------
                    // Ermittle Dynamische Gruppen des Nutzers
                    //----------------------------------------------------

                    var dynGruppen = modelDataContext.TeilnehmerfilterReg
                        .Where(g => g.PersonID == this.User.UserId && 
                            g.Kategorie.TechDaten.Geloescht == false && 
                            g.Kategorie.IstDynamischerFilter == false)
                        .Select(g => new { g.KategorieID, g.ID });

                    // Merges the user's non-deleted, non-dynamic filter memberships with the
                    // dynamic groups that DynGruppen returns for the user, without duplicates.
                    // ToArray runs the database query before it is concatenated with the in-memory
                    // sequence.
                    this.GruppenIDs = dynGruppen.ToArray().Select(x=>x.KategorieID)
                        .Concat(DynGruppen.GetGruppenByIDs(( this.User.UserId ), null,true,Raldero.Types.Enums.GruppenArt.Dynamisch).Select(x=>x.ID))
                        .Distinct().ToArray();

                    //----------------------------------------------------
                    // Ermittle Typen der Auftraege Projekte
                    //----------------------------------------------------

                    var typDaten = modelDataContext.Auftraege
                        .Where(a => a.TechDaten.Geloescht == false && a.Mandant.TechDaten.Geloescht == false && a.TypID != null)
                        .Select(a => new { a.ID, a.TypID });

                    // Materialized before the lock so that the database is not queried while
                    // AuftragstypenDict is held.
                    var typDatenArr = typDaten.ToArray();

                    // The map of order ID to type ID is cleared and rebuilt under the lock. The
                    // cast is valid because only orders with a non-null TypID were selected.
                    lock (AuftragstypenDict)
                    {
                        AuftragstypenDict.Clear();
                        foreach (var typDatum in typDatenArr)
                            AuftragstypenDict.Add(typDatum.ID, (int)typDatum.TypID);
                    }
                    

                    //----------------------------------------------------
                    //Ermittle AccessRights zum PageName
                    //----------------------------------------------------
                    
                    var rights = modelDataContext.AccessRights.AsNoTracking().Where(r =>
                        (r.TechDaten.Geloescht == false) &&
                        (r.Zeitraum.Von == null || r.Zeitraum.Von < CurrentTime) &&
                        (r.Zeitraum.Bis == null || r.Zeitraum.Bis > CurrentTime) &&
                        (r.Object.Objecttype == (int)ObjectTypen.Page || 
                             r.Object.Objecttype == (int)ObjectTypen.Command) && (
                        viewPermissionObjectId != null
                            ? r.Object.Objectname.Contains(viewPermissionObjectId)
                            : r.Object.Objectname.StartsWith(normalizedPageName) ||
                              r.Object.Objectname.StartsWith(classicPageName))).Select(x => new
                              {
                                  ObjectName = x.Object.Objectname,
                                  Rights = x
                              }).ToArray();

                    //------------------------------------------------
                    // Lade Objekte aller Berechtigungen
                    //------------------------------------------------
                    // Nun ordnen wir die Rechte nach ihrem Schlüssel bzw. Namen.
                    var groups = rights.GroupBy(x => x.ObjectName, x => x.Rights);

                    // Wenn Rechte vorhanden sind, speichere Sie in den Cache. Dann werden Sie benutzt.
                    if (groups.Any())
                    {
                        // Each object name gets one cache entry that holds all of its valid
                        // rights. The ObjectID is taken from the first right, because every right
                        // in a group points to the same object name.
                        foreach (var group in groups)
                        {
                            ToCache(group.Key, new PermissionItem(group.First().ObjectID, DateTime.Now, group.ToArray(), viewPermission));
                        }
                    }
                    // Nun muss noch bei den Rechten die über die Objekte noch nicht hinzugefügt wurden gesucht werden
                    else
                    {
                        // Runs only when no matching right was found at all. In that case each
                        // matching page or command object is cached with an empty rights array, so
                        // the page is known but grants nothing.
                        var permissions =
                            modelDataContext.Objects.AsNoTracking().Where(o => (o.Objecttype == (int)ObjectTypen.Page || o.Objecttype == (int)ObjectTypen.Command) && (
                        viewPermissionObjectId != null
                            ? o.Objectname.Contains(viewPermissionObjectId)
                            : o.Objectname.StartsWith(normalizedPageName) ||
                            o.Objectname.StartsWith(classicPageName))).ToArray();
                        foreach (var permission in permissions)
                        {
                            ToCache(permission.Objectname,
                                new PermissionItem(permission.ID, DateTime.Now, new AccessRights[] { }, viewPermission));
                        }
                    }

                    // IM FALLE VON BIBLIOTHEKSSEITEN
                    if (PageName.StartsWith("BibliothekPage["))
                    {
                        // A library page gets its own object row plus one command row per document
                        // command, created the first time any user opens it.
                        var existingPage = modelDataContext.Objects.AsNoTracking().Where(o => o.Objectname == PageName).Any();
                        if (!existingPage)
                        {
                            // For "BibliothekPage[Docs]" this yields "[Docs]", and the next line
                            // strips the first and last character to give "Docs"; this relies on
                            // the name ending with ']'.
                            var name = PageName.Substring(PageName.IndexOf("[", StringComparison.Ordinal));
                            name = name.Substring(1, name.Length - 2);
                            modelDataContext.Objects.Add(new Objects()
                            {
                                Objectname = PageName,
                                Objecttype = (int)ObjectTypen.Page,
                                Displayname = "Bibliothek: " + name,
                                IsStandard = false,
                                Description = "Dieser Programmbereich entspricht einer Online-Dokumentenbibliothek"
                            });
                            // An dieser Stelle wird für die einzelnen Dokumentenrechte
                            // je ein eintrag in die Tabelle eingefügt
                            foreach (var docCommand in DokumentCommands)
                            {
                                // Each DokumentCommands entry supplies the suffix after '#'
                                // (First), the display name (Second) and the description (Third),
                                // e.g. "BibliothekPage[Docs]#" followed by First.
                                modelDataContext.Objects.Add(new Objects()
                                {
                                    Objectname = PageName + "#" + docCommand.First,
                                    Objecttype = (int)ObjectTypen.Command,
                                    Displayname = docCommand.Second,
                                    IsStandard = false,
                                    Description = docCommand.Third
                                });
                            }
                            // All new rows are saved together. They are not added to Cache during
                            // this call.
                            modelDataContext.SaveChanges();
                        }
                    }
                }
                // Reads Cache again after the load. Without a view permission this lookup uses the
                // full PageName as the prefix, not the normalized name used in the first lookup.
                tmpCacheItems = Cache.Where(x =>
                        viewPermissionObjectId != null
                            ? x.Key.Contains(viewPermissionObjectId)
                            : x.Key.StartsWith(PageName)).ToArray();
            }

            // Each key is resolved through FromCache, and only non-null results are returned,
            // keyed by object name.
            foreach (var obj in tmpCacheItems)
            {
                PermissionItem retVal = null;
                FromCache(ref retVal, obj.Key, null);
                if (retVal != null)
                {
                    pagePermissions.Add(obj.Key, retVal);
                }
            }

            return pagePermissions;
        }


        /// <summary>
        /// Clears the Gecached slot only while it still holds this exact page instance, so a newer
        /// page stored under the same name is kept. The key itself stays, with a null value.
        /// </summary>
        public void RemovePageFromCache(BasePage page)
        {
            var lookup = GetName(page);
            if (Gecached.ContainsKey(lookup) && Gecached[lookup] == page)
            {
                Gecached[lookup] = null;
            }
        }

        //Achtung diese WPF-Methode ist nicht threadsave
        public bool AllowTnChangeRights()
        {
            // With an active mandant and security switched off, the right is granted without a
            // database check.
            if (MainModule.ActMandant != null && !App.ClientDbSettings.EnableSecurity)
                return true;
            if (User.IsClientAdmin)
                return true;

            // Without an active mandant this is 0, so rights tied to a specific mandant match only
            // if that ID equals 0.
            var MandantenID = MainModule.ActMandant?.ID ?? 0;

            var time = DateTime.Now;

            using (var modelDataContext = ConnectionManager.NewDataContext("AllowTnChangeRights"))
            {
                //Ermittle passende AccessRights
                var rights = modelDataContext.AccessRights.Where(c =>
                    c.TechDaten.Geloescht == false &&
                    (c.TeilnehmerfilterID == null || GruppenIDs.Contains((int)c.TeilnehmerfilterID)) &&
                    (c.MandantID == null || c.MandantID == MandantenID) &&
                    (c.ZuständigkeitID == null) &&
                    (c.PersonID == null || c.PersonID == this.User.UserId) &&
                    (c.Zeitraum.Von == null || c.Zeitraum.Von <= time) &&
                    (c.Zeitraum.Bis == null || c.Zeitraum.Bis >= time) &&
                    (c.Object.Objecttype == (int)ObjectTypen.Command) &&
                    (c.Object.Objectname == "Teilnehmer")).ToArray()
                        .OrderBy(k => SortRights(k));

                // The right that SortRights puts first decides alone. If there is none, the
                // null-conditional yields null and the comparison is false.
                return (rights.FirstOrDefault()?.Level >= (int)AccessLevelCommand.ExecuteAccess);
            }
        }


        /// <summary>
        /// Whether the participant TnID may be opened (link navigation): with security off or as
        /// admin always, otherwise only when one of the user's responsibilities names that person.
        /// </summary>
        public bool AllowOpenTn(int TnID)
        {
            if (MainModule.ActMandant != null && !App.ClientDbSettings.EnableSecurity) return true;
            if (User.IsGlobalAdmin || User.IsClientAdmin) return true;
            // Refreshes Zuständigkeiten before checking; a null list makes the expression compare
            // null with true, which gives false.
            ZuständigkeitenUpdate();
            return Zuständigkeiten?.Any(z => z.LinkArt == PageRightLinkArt.tnID && z.LinkID == TnID ||
                                              z.LinkArt == PageRightLinkArt.persID && z.PersonenIDs.Contains(TnID)) == true;
        }

        public bool AllowChangeRights(String Pagename, Raldero.Types.Enums.PageRightZuständigkeitart? OverrideZuständigkeitart = null)
        {
            // Unlike the other checks, switched-off security denies here, and so does a missing
            // mandant on the next line.
            if (MainModule.ActMandant != null && !App.ClientDbSettings.EnableSecurity)
                return false;

            if (MainModule.ActMandant == null) return false;
            
            // SecurityOverride GlobalAdmins
            if (User.IsGlobalAdmin) return true;

            // SecurityOverride ClientAdmins except ClientRestrictedPages
            if (User.IsClientAdmin && !AdminRestrictedPages.Contains(Pagename)) 
                return true;

            // The listed exceptions are checked only after the admin shortcuts, so global admins
            // and unrestricted client admins still pass.
            if (Aussnahmen.Contains(Pagename))
                return false;

            // Besides loading the page's rights, this refreshes GruppenIDs on a cache miss, and
            // the filter below reads them.
            var pagePermission = GetPagePermissions(Pagename);

            // An entry must exist under exactly this name; a cached command or sub-object with a
            // longer name does not count.
            if (!pagePermission.ContainsKey(Pagename)) 
                return false;

            // "Foo[x]" gives "Foo"; this type name is used for the reflection lookup below.
            var pagetype = Pagename.Contains("[") ? Pagename.Substring(0, Pagename.IndexOf("[")) : Pagename;

            // Without an override, the type Priletra.life.<pagetype> must exist and expose a
            // public static get_Zuständigkeitart(string, bool). Otherwise Type.GetType returns
            // null and the call throws.
            var Zuständigkeitart = OverrideZuständigkeitart == null
                ? (Raldero.Types.Enums.PageRightZuständigkeitart)Type.GetType("Priletra.life." + pagetype).GetMethod("get_Zuständigkeitart",
                        BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy)
                    .Invoke(null, new object[] { Pagename, true })
                : OverrideZuständigkeitart.Value;

            // Mandant-based pages take the active order's type from AuftragContainer; all others
            // ask get_aktAuftragsTypID.
            var aktAuftragsTypID = Zuständigkeitart == Raldero.Types.Enums.PageRightZuständigkeitart.Mandanten
                ? AuftragContainer.AktivAuftragTypID
                : get_aktAuftragsTypID(null);

            // Ermittle Rechte
            var rights = pagePermission[Pagename].Rights.Where(d =>
                    ((d.MandantID == null || (d.MandantID != null && d.MandantID == MainModule.ActMandant.ID)) &&
                     (d.TeilnehmerfilterID == null || GruppenIDs.Contains((int)d.TeilnehmerfilterID))) &&

                        (d.PersonID == null || d.PersonID == (int?)User.UserId) &&
                        (d.ZuständigkeitID != null
                            // A right keeps its order type itself (AuftragstypID, as SecurityManager reads it); for order-type pages it must be open or the active one.
                            ? (Zuständigkeitart != Raldero.Types.Enums.PageRightZuständigkeitart.Auftragstyp || d.AuftragstypID == null || d.AuftragstypID == aktAuftragsTypID)
                            : true)).OrderBy(k => SortRights(k)).ThenByDescending(c => c.Level);

            // Rights with no ZuständigkeitID pass the last filter unchanged. Rights are ordered by
            // SortRights and then by highest Level, and the first one must reach admin access
            // level.
            return rights.FirstOrDefault()?.Level >= (int)AccessLevelPage.L10_AdminAccess;
        }


        /// <summary>
        /// Types registered in PermissionManager.ViewPermissions are checked with their own view
        /// permission and with CommandBindingsChanged forced to false. Then every view permission
        /// supplied by the DataContext is checked as well, with the caller's flag.
        /// </summary>
        public void CheckObjects(BasePageCore Page, String PageName, bool CommandBindingsChanged = false)
        {
            Type objtype = Page.GetType();
            // Gesonderte Berarbeitung von Seiten mit Viewpermission
            if (PermissionManager.ViewPermissions.ContainsKey(objtype))
            {
                CheckObjectsCore(Page, PageName, this.GetViewPermission(objtype), false);
            }
            else
            {
                CheckObjectsCore(Page, PageName, null, CommandBindingsChanged);
            }

            // Wenn DataContext Objekt ISupportViewPermission implementiert hat 
            if (Page.DataContext is ISupportViewPermission supportViewPermission && supportViewPermission.ViewPermissions != null)
            {
                foreach (ViewPermission viewPermission in supportViewPermission.ViewPermissions)
                {
                    CheckObjectsCore(Page, PageName, viewPermission, CommandBindingsChanged);
                }
            }

        }
    }
}
