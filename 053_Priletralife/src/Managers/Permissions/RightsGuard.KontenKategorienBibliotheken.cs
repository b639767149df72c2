/*
 * Works out, per logged-in user and client, which bank accounts, contact categories and libraries
 * they may see or change, and answers access questions from those results. Each of the three
 * private lists is computed under the shared SyncObject lock and cached. It is reloaded when it is
 * missing, older than CacheTimeSec seconds, or was loaded for a different ClientId. The public
 * checks only read these lists, and the reset methods move a load timestamp into the past so that
 * the next read reloads. Admins get every account and library at full level but an empty contact
 * category list, which the checks treat as unrestricted.
 */
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Security;
using System.Windows;
using System.Windows.Forms;
using Raldero.connect.core.Identity;
using Raldero.Infrastructure;
using Priletra.Navigator;
using Priletra.life.Core;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Reporting;
using Priletra.life.WPF.Converters;
using Microsoft.EntityFrameworkCore;
using Microsoft.Win32;

namespace Priletra.life.Managers.Permissions;

public partial class RightsGuard : IPageRightsManager, INotifyPropertyChanged
{
    /// <summary>
    /// The comparisons rely on the order of the AccessLevelKonten values, since a higher level
    /// includes the lower ones; ToArray gives each caller its own snapshot of the cached list.
    /// </summary>
    public IEnumerable<int> KontenWithPublicEntryVisibility => Konten.Where(x => x.Item2 >= AccessLevelKonten.ShowPublicEntries).Select(x => x.Item1).ToArray();
    public IEnumerable<int> KontenWithPrivateEntryVisibility => Konten.Where(x => x.Item2 >= AccessLevelKonten.ShowAllEntries).Select(x => x.Item1).ToArray();

    /// <summary>
    /// Unknown account IDs give false, because only accounts listed in Konten can match.
    /// </summary>
    public bool PublicKontoEntriesVisible(int ID) => Konten.Any(x => x.Item1 == ID && x.Item2 >= AccessLevelKonten.ShowPublicEntries);
    public bool PrivateKontoEntriesVisible(int ID) => Konten.Any(x => x.Item1 == ID && x.Item2 >= AccessLevelKonten.ShowAllEntries);


    /// <summary>
    /// Cached pairs of account ID and access level for the current client; non-admins get only
    /// accounts that appear in their resolved permissions.
    /// </summary>
    IEnumerable<WritableTuple<int, AccessLevelKonten>> Konten
    {
        get
        {
            lock(SyncObject)
            {
                if (!IdentityManager.IsLoggedIn)
                    return [];
                var ClientId = IdentityManager.ClientId;
                var now = DateTime.Now;
                var difference = now - _LastKontoload;
                // Expiry uses a strict greater-than, so with CacheTimeSec of 60 a load made
                // exactly 60 seconds ago is still reused.
                var isUpdateNeeded = difference.TotalSeconds > CacheTimeSec;
                
                if (_Konten == null  || isUpdateNeeded || _LastloadMandantIDKonto != ClientId)
                {
                    using var dbContext = ConnectionManager.NewDataContext("Konten");

                    // The admin shortcut skips the permission lookup and grants ShowAllEntries on
                    // every non-deleted account of the client.
                    if (MainModule.ActMandant != null && (User.IsGlobalAdmin || User.IsClientAdmin))
                    {
                        _Konten = dbContext.Bankverbindungen.Where(k => k.TechDaten.Geloescht == false && k.FirmaID != null && k.FirmaID == ClientId).Select(k => k.ID).ToArray()
                            .Select(x => new WritableTuple<int, AccessLevelKonten>(x, AccessLevelKonten.ShowAllEntries)).ToArray();
                        
                        _LastKontoload = now;
                        _LastloadMandantIDKonto = ClientId;
                        return _Konten;
                    }


                    // Without an active mandant the previous result (or an empty list) is returned and the timestamps
                    // stay unchanged, so the next call tries to load again.
                    if (MainModule.ActMandant is not { } actMandant)
                        return _Konten ?? Array.Empty<WritableTuple<int, AccessLevelKonten>>();
                    // From here the timestamps are set before the database work starts.
                    _LastKontoload = now;
                    _LastloadMandantIDKonto = ClientId;

                    var konten =
                        dbContext.Bankverbindungen.Where(k => k.TechDaten.Geloescht == false && k.FirmaID != null && k.FirmaID == ClientId);

                    // Each account ID is turned into a string here, because permission objects are
                    // matched by that string in Objectname.
                    var BankKonten = konten.Select(k => new
                    {
                        Id = k.ID,
                        Bezeichnung = k.Bezeichnung
                    }).ToArray().Select(ko => new WritableTuple<string, string>
                    { Item1 = ko.Id.ToString(), Item2 = ko.Bezeichnung }).ToArray();

                    // AsNoTracking loads the existing type-40 objects only for lookup, so the
                    // later SaveChanges writes only the objects added in the loop.
                    var permModels = dbContext.Objects.AsNoTracking().Where(o => o.Objecttype == 40).ToArray();


                    foreach (var k in BankKonten)
                    {
                        var dbModel = permModels.Where(o => o.Objectname == k.Item1).FirstOrDefault();

                        // An account without a type-40 permission object gets one, named by its ID
                        // and shown with its Bezeichnung, so that rights can be assigned to it.
                        if (dbModel == null)
                        {
                            dbModel = new Objects()
                            {
                                Objectname = k.Item1,
                                Objecttype = 40,
                                Displayname = k.Item2,
                                IsStandard = false
                            };
                            
                            dbContext.Objects.Add(dbModel);
                        }
                    }

                    dbContext.SaveChanges();
                    var localFirmenId = actMandant.ID;


                    // The permission lookup runs after SaveChanges, so the newly added objects are
                    // already stored.
                    var permissions = GetPermissions(dbContext, x => x.Objecttype == 40);

                    // Per object name, the highest level across all permission lists wins, and an
                    // empty list counts as 0. Example: lists with levels [10, 20] and [] give 20
                    // and 0, so Right is 20. Objects below 10, with blank names, or for accounts
                    // not in this client's list are dropped.
                    _Konten = permissions.GroupBy(k => k.ObjectName, k => k.Permissions)
                        .Select(k => new
                        {
                            Objectname = k.Key,
                            Right = k.Max(k1 => (AccessLevelKonten)k1.Select(k2 => k2.Level).DefaultIfEmpty(0).Max()),
                        }).Where(flö => (int)flö.Right >= 10 && !String.IsNullOrWhiteSpace(flö.Objectname) &&
                                       BankKonten.Any(k => k.Item1 == flö.Objectname))
                        .Select(flö => new WritableTuple<int, AccessLevelKonten>
                        {
                            Item1 = int.Parse(flö.Objectname),
                            Item2 = flö.Right
                        }).ToArray();
                }
                return _Konten;
            }
        }
    }

    /// <summary>
    /// The rights in force now (not deleted, within their period) of the permission objects that
    /// match, for this user, one of his groups or everyone, in this client or in all clients;
    /// one entry per object, with an empty list where no right applies.
    /// </summary>
    IEnumerable<PermissionAccessModel> GetPermissions(QlDataContext dbContext, Expression<Func<Objects, bool>> objectFilter)
        => SecurityManager.GetPermissions(dbContext, objectFilter, User?.UserId, IdentityManager.ClientId, GruppenIDs.ToArray());

    /// <summary>
    /// Contact categories with a right (objects of type Kontakt named by the category ID). Lower
    /// levels give more access; across several rows the one with the most access wins. Admins and
    /// categories without a right are not listed, so they stay writeable.
    /// </summary>
    IEnumerable<WritableTuple<int, AccessLevelKontakt>> KontaktKategorien
    {
        get
        {
            lock (SyncObject)
            {
                if (!IdentityManager.IsLoggedIn)
                    return [];
                var ClientId = IdentityManager.ClientId;
                // A client switch forces a reload even when the cache has not expired yet.
                if (_KontaktKategorien == null || (DateTime.Now - _LastKontaktKategorienload).TotalSeconds > CacheTimeSec || _LastloadMandantIDKontakt != ClientId)
                {
                    // Without an active mandant the old result, or an empty list, is returned, and
                    // the timestamps stay as they are, so the next read tries again.
                    if (MainModule.ActMandant == null)
                        return _KontaktKategorien ?? [];
                    _LastKontaktKategorienload = DateTime.Now;
                    _LastloadMandantIDKontakt = ClientId;
                    // Admins are cached as an empty list, which the category checks below treat as
                    // having no restriction.
                    if (User.IsGlobalAdmin || User.IsClientAdmin)
                        return _KontaktKategorien = [];
                    using var dbContext = ConnectionManager.NewDataContext("KontaktKategorien");
                    _KontaktKategorien = SecurityManager.GetKontaktKategorien(dbContext, User?.UserId, ClientId, GruppenIDs.ToArray());
                }
                return _KontaktKategorien;
            }
        }
    }

    /// <summary>
    /// Libraries (document categories of kind 0, page objects "BibliothekPage[#ID]") with the
    /// highest level of their rights; admins get admin access to every library of the client.
    /// </summary>
    IEnumerable<WritableTuple<int, AccessLevelPage>> Bibliotheken
    {
        get
        {
            lock (SyncObject)
            {
                if (!IdentityManager.IsLoggedIn)
                    return [];
                var ClientId = IdentityManager.ClientId;
                if (_Bibliotheken == null || (DateTime.Now - _LastBibliothekenload).TotalSeconds > CacheTimeSec || _LastloadMandantIDLib != ClientId)
                {
                    if (MainModule.ActMandant == null)
                        return _Bibliotheken ?? [];
                    _LastBibliothekenload = DateTime.Now;
                    _LastloadMandantIDLib = ClientId;
                    using var dbContext = ConnectionManager.NewDataContext("Bibliotheken");
                    // For admins every non-deleted document category of kind 0 is listed with
                    // L10_AdminAccess, and no permissions are read.
                    if (User.IsGlobalAdmin || User.IsClientAdmin)
                    {
                        _Bibliotheken = dbContext.Dokumentkategorien.Where(x => x.KategorieArt == 0 && !x.TechDaten.Geloescht).Select(x => x.ID).ToArray()
                            .Select(x => new WritableTuple<int, AccessLevelPage>(x, AccessLevelPage.L10_AdminAccess)).ToArray();
                        return _Bibliotheken;
                    }
                    const string prefix = "BibliothekPage[#";
                    // The ID is cut from the object name. Example: "BibliothekPage[#42]" becomes
                    // "42]" after the prefix and "42" after TrimEnd. Names with no rights or a
                    // non-numeric ID are skipped, and several objects with the same ID are merged
                    // to their highest level.
                    _Bibliotheken = GetPermissions(dbContext, x => x.Objecttype == (int)ObjectTypen.Page && x.Objectname.StartsWith(prefix))
                        .Select(k => new { Id = k.ObjectName.Substring(prefix.Length).TrimEnd(']'), k.Permissions })
                        .Where(k => k.Permissions.Count > 0 && int.TryParse(k.Id, out _))
                        .GroupBy(k => int.Parse(k.Id), k => k.Permissions)
                        .Select(k => new WritableTuple<int, AccessLevelPage>
                        {
                            Item1 = k.Key,
                            Item2 = (AccessLevelPage)k.SelectMany(r => r).Max(r => r.Level)
                        }).ToArray();
                }
                return _Bibliotheken;
            }
        }
    }

    public void ClearKontaktKategorienCache()
    {
        // default(DateTime) makes the age of the cache huge, so the next read of KontaktKategorien
        // reloads.
        _LastKontaktKategorienload = default(DateTime);
    }
    
    /// <summary>
    /// Returns true as soon as one ID has no entry, since an unlisted category is writeable;
    /// otherwise one listed ID with WriteAccess is needed. Example: IDs {3, 5} with only 3 listed
    /// as ReadAccess give true because of 5. An empty ID list gives false.
    /// </summary>
    public bool IsOneKategorieWriteable(IEnumerable<int> IDs)
    {
        if (MainModule.ActMandant == null ||
            User == null)
            return false;

        // KontaktKategorien is read twice here, and each read takes the lock on its own.
        var hasIDs = KontaktKategorien.Select(x => x.Item1).ToList();
        if (IDs.Where(id => !hasIDs.Contains(id)).Any())
            return true;

        return KontaktKategorien.Where(x => IDs.Contains(x.Item1) && x.Item2 == AccessLevelKontakt.WriteAccess).Any();
    }

    /// <summary>
    /// Only a listed entry with ReadAccess or NoAccess makes a category readonly, so unknown IDs,
    /// and every ID for admins, are writeable.
    /// </summary>
    public bool IsKategorieReadonly(int ID)
    {
        if (MainModule.ActMandant == null ||
            User == null)
            return true;

        return KontaktKategorien.Where(x => x.Item1 == ID && (x.Item2 == AccessLevelKontakt.ReadAccess || x.Item2 == AccessLevelKontakt.NoAccess)).Any();
    }

    /// <summary>
    /// For admins this is empty, because their cached category list is empty.
    /// </summary>
    public IEnumerable<int> GetKategorieIDs()
    {
        if (MainModule.ActMandant == null ||
            User == null)
            return [];

        return KontaktKategorien.Select(x => x.Item1).Distinct();
    }

    public void UpdateBibliotheken()
    {
        // Moving the timestamp back by two cache periods makes the next read of Bibliotheken find
        // the cache expired.
        _LastBibliothekenload = DateTime.Now.AddSeconds(-2 * CacheTimeSec);
    }

    public bool IsBibliothekReadonly(int ID)
    {
        if (MainModule.ActMandant == null ||
            User == null)
            return true;

        // A library is readonly unless an entry for it has at least WriteAccess; unknown IDs are
        // readonly.
        return !Bibliotheken.Where(x => x.Item1 == ID && x.Item2 >= AccessLevelPage.L02_WriteAccess).Any();
    }
    
    public IEnumerable<int> GetBibliothekIDs()
    {
        if (MainModule.ActMandant == null ||
            User == null)
            return [];

        // Admins get every library ID of kind 0, and other users get only the libraries with at
        // least one right.
        return Bibliotheken.Select(x => x.Item1).Distinct();
    }

    /// <summary>
    /// CallerMemberName fills in the name of the calling property when no name is given.
    /// </summary>
    public void Changed([System.Runtime.CompilerServices.CallerMemberName] string propertyname = null)
    {
        this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyname));
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    public void ReloadZuständigkeiten()
    {
        // Moves the timestamp back by one cache period so that the cached data counts as aged.
        lastTnFilterZuständigkeitenload = DateTime.Now.AddSeconds(-CacheTimeSec);
    }
}
