/*
 * Decides whether the current user may view or save a page, see or save all its entries, or which
 * participants' TnvIds a page or command applies to. The type- and instance-based entry points
 * resolve a page name (a ViewPermission's ObjectId, or GetName/GetNameExtern) and a
 * Zuständigkeitsart, then pass both to one of the two AllowPage cores with a level condition. The
 * cores share one order of checks: security switched off, admin and exception lists, pages without
 * responsibilities, the permission cache, the user's current responsibilities for the active order
 * type, and finally the best matching right's level.
 */
#nullable disable
using System.ComponentModel;
using Priletra.Navigator;
using Priletra.life.data.EntityClasses;
using Raldero.Infrastructure.Security;
using Raldero.Types.Enums;

namespace Priletra.life.Managers.Permissions;

public partial class RightsGuard :IPageRightsManager, INotifyPropertyChanged
{
    /// <summary>
    /// Returns the TnvIds for a page command; every shortcut below returns all distinct non-null
    /// TnvIds of the given participants before any cache lookup.
    /// </summary>
    public IEnumerable<int> get_GetTvIDsWhoCanExecuteCommand(string Pagename, string? Commandname,
        IEnumerable<TnZuständigkeitModel> teilnehmer, PageRightZuständigkeitart Zuständigkeitart)
    {

        if (MainModule.ActMandant is not null && !App.ClientDbSettings.EnableSecurity)
            return teilnehmer.Where(x => x.TnvId.HasValue).Select(x => x.TnvId.Value).Distinct().ToArray();
        if (User.IsGlobalAdmin || Aussnahmen.Contains(Pagename))
            return teilnehmer.Where(x => x.TnvId.HasValue).Select(x => x.TnvId.Value).Distinct().ToArray();
        if (User.IsClientAdmin && AdminRestrictedPages.Contains(Pagename) is false)
            return teilnehmer.Where(x => x.TnvId.HasValue).Select(x => x.TnvId.Value).Distinct().ToArray();
        // Only the text before the first '|' is the command; a name without '|' stays unchanged.
        Commandname = Commandname.Split('|')[0];
        var cache = GetPagePermissions(Pagename);
        string key;
        if (Pagename.StartsWith("PostfachPage")) //SendPost
        {
            // Postfach pages carry two command names separated by ';'. Pages ending in "[Mail]"
            // use the second, others the first, so "A;B" on "PostfachPage[Mail]" gives key
            // "PostfachPage[Mail]#B".
            string[] pcmdname = Commandname.Split(';'); //0= Empfänger,1=Mail
            key = Pagename + "#" + (Pagename.EndsWith("[Mail]") ? pcmdname[1] : pcmdname[0]);
        }
        else key = Pagename + "#" + Commandname;

        // The lookup key is "Pagename#Commandname", unlike the view check below, which looks up
        // the bare page name.
        if (cache.ContainsKey(key))
        {
            var Rights = cache[key].Rights.ToList();
            // The added Level 10 entry passes the Level >= 10 filter below, so whenever this
            // branch is reached the condition holds and all participants' TnvIds are added.
            Rights.Add(new AccessRights { Level = 10 }); //10 für Innendienstler erlauben
            
            List<int> tvids = [];
            var mitzk = get_aktZuständigkeiten(Zuständigkeitart,  teilnehmer);
            var alleAktuellenZStTnv = teilnehmer.Where(x => x.TnvId.HasValue)
                .Select(x => x.TnvId.Value)
                .ToArray();

            if (Rights
                .Where(x => x.Level >= 10)
                .OrderBy(c => SortRights(c))
                .ThenByDescending(c => c.Level)
                .TakeWhile(x => x.Level >= 10)
                .Any())
            {
                tvids.AddRange(alleAktuellenZStTnv);
            }

            // TnvIds from the current responsibilities are distinct among themselves but are
            // appended after the full list, so one id can appear twice in the result.
            return [.. tvids, .. mitzk.Where(z => z.TnvId.HasValue).Select(z => z.TnvId!.Value).Distinct().ToArray()];
        }

        // Without a cache entry for the key, all TnvIds are returned, without removing duplicates.
        return teilnehmer.Where(x => x.TnvId.HasValue).Select(x => x.TnvId.Value).ToArray();
    }

    public IEnumerable<int> get_GetTvIDsWhoCanExecuteCommand(BasePageCore Page, string Commandname,
        IEnumerable<TnZuständigkeitModel> teilnehmer, PageRightZuständigkeitart Zuständigkeitart)
    {

        // This shortcut skips Distinct, unlike the string overload it otherwise delegates to.
        if (MainModule.ActMandant is not null && !App.ClientDbSettings.EnableSecurity)
            return teilnehmer.Where(x => x.TnvId.HasValue).Select(x => x.TnvId.Value).ToArray();
        var Pagename = GetName(Page); //Name der Page
        return get_GetTvIDsWhoCanExecuteCommand(Pagename, Commandname, teilnehmer, Zuständigkeitart);
    }
    /// <summary>
    /// Same scheme as the command variant, but the lookup key is the bare page name and the
    /// threshold is 5; a missing cache entry returns the distinct ids.
    /// </summary>
    public IEnumerable<int> get_GetTvIDsWhoCanViewPage(string Pagename, TnZuständigkeitModel[] teilnehmer, PageRightZuständigkeitart Zuständigkeitart)
    {
        var tvids = teilnehmer.Where(x => x.TnvId.HasValue).Select(x => x.TnvId.Value).Distinct().ToArray();

        if (MainModule.ActMandant is not null && !App.ClientDbSettings.EnableSecurity)
            return tvids;

        //User habens dürfen alles sehen!
        if (User.IsGlobalAdmin || Aussnahmen.Contains(Pagename))
            return tvids;
        if (User.IsClientAdmin && AdminRestrictedPages.Contains(Pagename) is false)
            return tvids;

        var cache = GetPagePermissions(Pagename);
        if (!cache.ContainsKey(Pagename))
            return tvids;


        var Rights = cache[Pagename].Rights.ToList();
        // Level 5 meets the view threshold, so the filter below finds at least this entry and all
        // TnvIds are added.
        Rights.Add(new AccessRights { Level = 5 });

       
       List<int> tvids2 = [];
       var mitzk = get_aktZuständigkeiten(Zuständigkeitart,  teilnehmer);
       var alleAktuellenZStTnv = teilnehmer.Where(x => x.TnvId.HasValue)
            .Select(x => x.TnvId.Value)
            .ToArray();
            if (Rights
                .Where(x => x.Level >= 5)
                .OrderBy(c => SortRights(c))
                .ThenByDescending(c => c.Level)
                .TakeWhile(x => x.Level >= 5)
                .Any())
            {
                tvids2.AddRange(alleAktuellenZStTnv);
            }
            return [.. tvids2, .. get_aktZuständigkeiten(Zuständigkeitart, teilnehmer).Where(z => z.TnvId.HasValue).Select(z => z.TnvId!.Value).Distinct().ToArray()];
        
    }



    /// <summary>
    /// Returns true as soon as a check grants access; Bedingung is applied only when a right exists
    /// for the active order type.
    /// </summary>
    private bool AllowPage(BasePageCore Page, Func<int, bool> Bedingung)
    {
        
        if (MainModule.ActMandant is not null && !App.ClientDbSettings.EnableSecurity)
            return true;


        // A ViewPermission attribute on the page type overrides the derived page name.
        var Pagename = GetViewPermission(Page.GetType()) is ViewPermission perm ? perm.ObjectId : GetName(Page); //Name der Page

        //User habens dürfen alles sehen!
        if (User.IsGlobalAdmin || Aussnahmen.Contains(Pagename))
            return true;
        if (User.IsClientAdmin && AdminRestrictedPages.Contains(Pagename) is false)
            return true;

        // Without a ViewPermission the page is cast to BasePage, so other BasePageCore types throw
        // here.
        var Zuständigkeitart = GetViewPermission(Page.GetType()) is ViewPermission perm2 ? perm2.Zuständigkeitsart : ((BasePage)Page).get_Zuständigkeitart(false);

        if (Zuständigkeitart == PageRightZuständigkeitart.None && SeitenOhneZuständigkeiten.Contains(Pagename))
        {
            return true;
        }

        // For Kartenherstellung the order type comes from AuftragContainer, otherwise from the
        // current context.
        var aktAuftragsTypID = Zuständigkeitart == PageRightZuständigkeitart.Kartenherstellung ? AuftragContainer.AktivAuftragTypID :  get_aktAuftragsTypID(null);

        Dictionary<string, PermissionItem> cache = GetPagePermissions(Pagename);
        // Pages with no permission entry in the cache are allowed.
        if (!cache.ContainsKey(Pagename))
            return true;

        // If the user holds any current responsibility for the active order type, only the
        // StandartBlockedRights list can deny access, whatever the stored levels are.
        if ((get_aktZuständigkeiten2(Zuständigkeitart, null, null, null) ?? []).Where(x => x.Item2 == aktAuftragsTypID).Any())
        {
            return (StandartBlockedRights.Contains(Pagename) is false);
            
        }

        var complexAccessRights = cache[Pagename]?.Rights;
        // Picks the right for the active order type ranked lowest by SortRights, and among equal
        // ranks the highest Level. With levels 5 and 12 at equal rank, 12 is chosen, so a save
        // check (>= 12) passes.
        var first = (complexAccessRights ?? new AccessRights[] {})
            .Where(c => c.AuftragstypID == aktAuftragsTypID)
            .OrderBy(c => SortRights(c))
            .ThenByDescending(c => c.Level)
            .FirstOrDefault();

        // No matching right means allowed unless the page is in StandartBlockedRights.
        return (first is null && (StandartBlockedRights.Contains(Pagename) is false))
            || (first is not null && Bedingung.Invoke(first.Level));
    }

    internal bool AllowPage(string PermissionIdentifier, Func<int, bool> Bedingung, PageRightZuständigkeitart Zuständigkeitart)
    {
        // Unlike the page overload, no active Mandant denies access here before the security
        // switch is checked.
        if (MainModule.ActMandant is null)
            return false;
        if (!App.ClientDbSettings.EnableSecurity)
            return true;

        //User habens dürfen alles sehen!
        if (User.IsGlobalAdmin || Aussnahmen.Contains(PermissionIdentifier))
            return true;
        if (User.IsClientAdmin && AdminRestrictedPages.Contains(PermissionIdentifier) is false)
            return true;

        if (Zuständigkeitart == PageRightZuständigkeitart.None && SeitenOhneZuständigkeiten.Contains(PermissionIdentifier))
        {
            return true;
        }

        var cache = GetPagePermissions(PermissionIdentifier);
        var permissionItem = GetPagePermission(cache, PermissionIdentifier);

        // An identifier without a permission item is allowed.
        if (permissionItem == null) return true;

        var aktAuftragsTypID = Zuständigkeitart == PageRightZuständigkeitart.Kartenherstellung ? AuftragContainer.AktivAuftragTypID : get_aktAuftragsTypID();
        // Here a null result from get_aktZuständigkeiten2 throws, since there is no fallback to an
        // empty list.
        if (get_aktZuständigkeiten2(Zuständigkeitart, null, null, null).Where(x => x.Item2 == aktAuftragsTypID).Any())
        {
            return (StandartBlockedRights.Contains(PermissionIdentifier) is false);

        }

        var first = permissionItem.Rights
            .Where(c => c.AuftragstypID == aktAuftragsTypID)
            .OrderBy(c => SortRights(c))
            .ThenByDescending(c => c.Level)
            .FirstOrDefault();

        return (first is null && (StandartBlockedRights.Contains(PermissionIdentifier) is false))
            || (first is not null && Bedingung.Invoke(first.Level));
    }
    public bool AllowSavePage(BasePageCore Page)
    {
        // Saving needs level 12 or higher.
        return AllowPage(Page, x => x >= 12);
    }

    public bool AllowSavePage<TPage>() where TPage : BasePageCore
    {
        return AllowSavePage(typeof(TPage), []);
    }
    public bool AllowSavePage(Type Pagetype)
    {
        return AllowSavePage(Pagetype, []);
    }
    
    /// <summary>
    /// An explicit Zuständigkeitart is used only when the type has no ViewPermission; otherwise the
    /// page type's public static get_Zuständigkeitart, possibly inherited, is called with
    /// (Pagename, true) and must exist.
    /// </summary>
    public bool AllowSavePage(Type Pagetype, object[] Params, PageRightZuständigkeitart? Zuständigkeitart = null)
    {
        var viewpermission = GetViewPermission(Pagetype, Params);
        var Pagename = viewpermission is ViewPermission perm ? perm.ObjectId : GetNameExtern(Pagetype, Params);
        var zustart = viewpermission is ViewPermission perm2
            ? perm2.Zuständigkeitsart
            : (Zuständigkeitart ?? (PageRightZuständigkeitart)Pagetype.GetMethod("get_Zuständigkeitart",  
                System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static    | System.Reflection.BindingFlags.FlattenHierarchy)
            .Invoke(null, [Pagename, true]));
      
        return AllowSavePage(Pagename, zustart);
    }

    
    public bool AllowSavePage(string Pagename, PageRightZuständigkeitart Zuständigkeitart)
    {
        return AllowPage(Pagename, x => x >= 12, Zuständigkeitart);
    }





    public bool AllowViewPage<TPage>() where TPage : BasePageCore
    {
        return AllowViewPage(typeof(TPage), []);
    }
 
    public bool AllowViewPage(Type Pagetype)
    {
        return AllowViewPage(Pagetype, []);
    }

    public bool AllowViewPage(BasePageCore Page)
    {
        // Viewing needs level 5 or higher.
        return AllowPage(Page, x => x >= 5);
    }

    public bool AllowViewPage(Type Pagetype, object[] Params, string? PageTitle = null)
    {
        var viewpermission = GetViewPermission(Pagetype, Params);
        var Pagename = viewpermission is ViewPermission perm ? perm.ObjectId : GetNameExtern(Pagetype, Params);
        var zustart = viewpermission is ViewPermission perm2
            ? perm2.Zuständigkeitsart
            : PageRightZuständigkeitart.None;

        if (viewpermission is null)
        {
            // Only two- and three-parameter forms of get_Zuständigkeitart are called, the third
            // receiving PageTitle; any other form leaves the Zuständigkeitsart as None. A missing
            // method throws at the parameter lookup.
            var method = Pagetype.GetMethod("get_Zuständigkeitart",  
                System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static    | System.Reflection.BindingFlags.FlattenHierarchy);
            var parameterCount = method!.GetParameters().Length;
            if (parameterCount == 2)
            {
                zustart = (PageRightZuständigkeitart)method.Invoke(null, [Pagename, true]);
            }
            else if (parameterCount == 3)
            {
                zustart = (PageRightZuständigkeitart)method.Invoke(null, [Pagename, true, PageTitle]);
            }

            
        }
        return AllowViewPage(Pagename, zustart);
    }


    public bool AllowViewPage(string Pagename, PageRightZuständigkeitart Zuständigkeitart)
    {
        return AllowPage(Pagename, x => x >= 5, Zuständigkeitart);
    }





    /// <summary>
    /// darf alle Eintragungen sehen wenn er voll angeschlossener Mitarbeiter ist
    /// (Innendienst)
    /// </summary>
    public bool AllowViewAllEntries(BasePage Page)
    {

        // Exactly level 10 or any level from 15 up: 10 and 15 pass, 12 does not.
        return AllowPage(Page, x => x == 10 || x >= 15);

    }


    public bool AllowViewAllEntries(Type Pagetype, object[] Params)
    {
        var viewpermission = GetViewPermission(Pagetype, Params);
        var Pagename = viewpermission is ViewPermission perm ? perm.ObjectId : GetNameExtern(Pagetype, Params);
        // The Zuständigkeitsart comes from the ViewPermission or, failing that, from the type's
        // static get_Zuständigkeitart called with (Pagename, true).
        var zustart = viewpermission is ViewPermission perm2
            ? perm2.Zuständigkeitsart
            : (PageRightZuständigkeitart) Pagetype.GetMethod("get_Zuständigkeitart",  
                System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static    | System.Reflection.BindingFlags.FlattenHierarchy)
            .Invoke(null, [Pagename, true]);
      
        return AllowViewAllEntries(Pagename, zustart);
    }
    public bool AllowViewAllEntries(string Pagename, PageRightZuständigkeitart Zuständigkeitart)
    {
        return AllowPage(Pagename, x => x == 10 || x >= 15, Zuständigkeitart);
    }


    public bool AllowSaveAllEntries(BasePage Page)
    {
      
        // Saving all entries needs level 20 or higher, the highest threshold in this file.
        return AllowPage(Page, x => x >= 20);
    }

    public bool AllowSaveAllEntries(Type Pagetype, object[] Params)
    {
        var viewpermission = GetViewPermission(Pagetype, Params);
        var Pagename = viewpermission is ViewPermission perm ? perm.ObjectId : GetNameExtern(Pagetype, Params);
        var zustart = viewpermission is ViewPermission perm2
            ? perm2.Zuständigkeitsart
            : (PageRightZuständigkeitart) Pagetype.GetMethod("get_Zuständigkeitart",  
                System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static    | System.Reflection.BindingFlags.FlattenHierarchy)
            .Invoke(null, [Pagename, true]);
      
        return AllowSaveAllEntries(Pagename, zustart);
    }
    public bool AllowSaveAllEntries(string Pagename, PageRightZuständigkeitart Zuständigkeitart)
    {
        return AllowPage(Pagename, x => x >= 20, Zuständigkeitart);
    }



}
