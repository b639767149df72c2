/*
 * Decides whether the current user may run a command on a page, and keeps shared data in the
 * process-wide MemoryCache with a sliding expiration. AllowCommand first tries quick exits:
 * security switched off, no active client, admins, listed exception pages and pages without
 * responsibilities. Otherwise it builds a right name from the page and command and looks it up in
 * the page's permissions. It then filters the stored rights by responsibility, group, order type,
 * person and time window. Setting User refreshes command availability and raises change
 * notifications for the dependent substitution properties. The static constructor sets up the
 * cache before any instance or static member is used.
 */
using System.ComponentModel;
using System.Linq;
using System.Runtime.Caching;
using System.Runtime.CompilerServices;
using System.Windows;
using seltania.controlsWPF;
using Priletra.emaw.Core;
using Priletra.Navigator;
using Priletra.life._4_Commands.ContextMenu;
using Priletra.life.data.EntityClasses;
using Raldero.connect.core;
using Raldero.connect.core.Identity;
using Raldero.connect.infrastructure.Backstage.ExtendedOptions;
using Raldero.connect.infrastructure.Backstage.ExtendedOptions.Rights;
using Raldero.Types.Enums;
using Priletra.ai.Desktop;
using Priletra.bamf.inge;
using Priletra.life.common.Relations;
using Priletra.life.Identity;

namespace Priletra.life.Managers.Permissions;

public partial class RightsGuard : IPageRightsManager, INotifyPropertyChanged
{
    /// <summary>
    /// ToDictionary throws if Aussnahmen contains the same name twice.
    /// </summary>
    private readonly Dictionary<string, BasePage> Gecached = Aussnahmen
        .ToDictionary(a => a, a => (BasePage)null);
    private readonly string[] CommandNamesWithoutPermissions = new[] { "Emaw_SEND", "Copy", "Cut", "Paste" };

    private readonly object LockObject = new();
    /// <summary>
    /// Rights with a TeilnehmerfilterID match only if that ID is in this list, so with the empty
    /// default no filtered right applies.
    /// </summary>
    internal IEnumerable<int> GruppenIDs = [];
    private readonly Dictionary<int, int> AuftragstypenDict = [];

    public RightsGuard(QlUser? user)
    {
        User = user;
    }

    private QlUser? _User;

    /// <inheritdoc />
    public QlUser? User
    {
        get => _User;
        // Notifications are raised on every assignment, but commands are re-evaluated only when
        // the user actually changes.
        set
        {
            if (_User != value)
            {
                _User = value;
                MainCommands.CommandsCanExecuteChanged(CommandGroups.PermissionSimulation);
            }
            Changed();
            Changed(nameof(Vertretung));
            Changed(nameof(SubstitutionUserList));
            Changed(nameof(VertretungPostfach));
        }
    }

    #region Caching
    /// <summary>
    /// When Cache is null, Data keeps its incoming value; on a miss the callback's non-null result
    /// is stored for the next caller.
    /// </summary>
    private static void FromCache<T>(ref T Data, string CacheKey, Func<T>? DefaultValueCallback = null)
    {
        if (Cache == null) return;
        Data = (T)Cache.Get(CacheKey);
        if (Data == null && DefaultValueCallback != null)
        {
            Data = DefaultValueCallback.Invoke();
            if (Data != null) ToCache(CacheKey, Data);
        }
    }
    private static void ToCache<T>(string CacheKey, T Data)
    {
        // A CacheTimeSec of 0 disables storing, so FromCache calls the callback every time.
        if (CacheTimeSec == 0) return;
        CacheItem policy = new(CacheKey, Data);
        Cache.Set(policy, CachePolicy);
    }
    private static void CacheItemRemoved(CacheEntryRemovedArguments arguments)
    {
        Log.Debug($"CACHE-removed: {arguments.CacheItem.Key}, because: {arguments.RemovedReason}");
    }
    private static void InitializeCache()
    {
        Cache = MemoryCache.Default;
        // With CacheTimeSec = 300, an entry is dropped after five minutes without being read.
        CachePolicy = new()
        {
            Priority = CacheItemPriority.Default,
            SlidingExpiration = new(0, 0, CacheTimeSec),
            RemovedCallback = CacheItemRemoved,
        };
    }
    public static void ClearCache()
    {
        // Keys are copied into a list first, so removing entries does not disturb the enumeration.
        if (Cache == null) return;
        // Removes every entry from the shared default cache, not only the ones stored here.
        foreach (var Key in Cache.Select(Entry => Entry.Key).ToList())
            Cache.Remove(Key);
    }
    #endregion

    /// <inheritdoc />
    public bool AllowCommand(string Pagename, string CommandName, PageRightZuständigkeitart Zuständigkeitart = PageRightZuständigkeitart.Kein, int TnID = 0, int TvID = 0, int? AuftragsID = null, int? AuftragsTypID = null) 
    {
        // When security is disabled for the active client, every command is allowed.
        if (MainModule.ActMandant != null && !App.ClientDbSettings.EnableSecurity) return true;
        if (MainModule.ActMandant == null) return false;
        // Without a login the client ID is 0, so client-bound rights only match a stored MandantID
        // of 0.
        int ActMandantID = IdentityManager.IsLoggedIn ? IdentityManager.ClientId : 0;


        if (User.IsGlobalAdmin || Aussnahmen.Contains(Pagename)) return true;
        if (User.IsClientAdmin && !AdminRestrictedPages.Contains(Pagename)) return true;
        if (Zuständigkeitart == PageRightZuständigkeitart.Kein && SeitenOhneZuständigkeiten.Contains(Pagename)) return true;
        // Only the text before the first '|' counts: "Save|x" becomes "Save".
        CommandName = CommandName.Split('|').First();
        var cache = GetPagePermissions(Pagename);
        string RightBez;
        if (Pagename.StartsWith("PostfachPage"))
        {
            var parts = CommandName.Split(';');
            // Mailbox commands hold two names separated by ';'. "PostfachPage[Mail]" with
            // "Open;Send" gives "PostfachPage[Mail]#Send", and a command without ';' throws here.
            RightBez = Pagename + "#" + (Pagename.EndsWith("[Mail]") ? parts[1] : parts[0]);
        }
        else
        {
            // "Orders" with "Save" or "#Save" both give "Orders#Save".
            RightBez = Pagename + (CommandName.StartsWith("#") ? "" : "#") + CommandName;
        }

        // A right with no stored entry is allowed unless it is on the default-blocked list.
        if (!cache.ContainsKey(RightBez)) return !StandartBlockedRights.Contains(RightBez);
        var aktAuftragsTypID = AuftragsTypID ?? get_aktAuftragsTypID(AuftragsID ?? 0);
        // True when at least one current responsibility has no matching right. If there are no
        // responsibilities, or every one is covered, control falls through to the default result
        // below.
        if (!get_aktZuständigkeiten2(Zuständigkeitart, TnID, TvID, AuftragsID).Where(z => !cache[RightBez].Rights.Where(c => ((c.ZuständigkeitID == null && (c.MandantID == null || c.MandantID == ActMandantID)) || (c.ZuständigkeitID == z.Item1 && c.MandantID != null && c.MandantID == ActMandantID) || (c.MandantID == null && z.Item2 != null && c.ZuständigkeitID == z.Item2))
                                                            && (c.TeilnehmerfilterID == null || GruppenIDs.Contains(c.TeilnehmerfilterID.Value))
                                                            && (c.AuftragstypID == null || (aktAuftragsTypID == 0 && c.AuftragstypID == null) || aktAuftragsTypID == c.AuftragstypID)
                                                            && (c.PersonID == null || c.PersonID == User.UserId)
                                                            && (c.Zeitraum.Von == null || (c.Zeitraum.Von <= DateTime.Now))
                                                            && (c.Zeitraum.Bis == null || (c.Zeitraum.Bis >= DateTime.Now)))
                                                            .Any()).Any())
        {
            // Keeps the rights whose every set condition holds, orders them by SortRights, then by
            // highest Level, and takes the first.
            var right = cache[RightBez].Rights
                                       .Where(c => !((c.ZuständigkeitID != null && !get_aktZuständigkeiten(c.MandantID == null, Zuständigkeitart, TnID, TvID, AuftragsID).Contains(c.ZuständigkeitID.Value))
                                                  || (c.TeilnehmerfilterID != null && !GruppenIDs.Contains(c.TeilnehmerfilterID.Value))
                                                  || (c.AuftragstypID != null && aktAuftragsTypID != c.AuftragstypID)
                                                  || (c.MandantID != null && c.MandantID != ActMandantID)
                                                  || (c.PersonID != null && c.PersonID != User.UserId)
                                                  || (c.Zeitraum.Von != null && (c.Zeitraum.Von > DateTime.Now))
                                                  || (c.Zeitraum.Bis != null && (c.Zeitraum.Bis < DateTime.Now))))
                                       .OrderBy(c => SortRights(c)).ThenByDescending(c => c.Level)
                                       .FirstOrDefault();
            // Without a matching right the default applies; otherwise only level 10 allows, so a
            // best right of level 5 denies.
            return right == null && !StandartBlockedRights.Contains(RightBez) || right != null && right.Level == 10;
        }
        return !StandartBlockedRights.Contains(RightBez);
    }

    public PermissionItem? GetPagePermission(Dictionary<string, PermissionItem> permissions, string PageName)
    {
      // The exact page key wins; otherwise the entry whose view permission targets the page and
      // has the greatest ObjectId is returned, or null.
      if (permissions.TryGetValue(PageName, out var pp)) { return pp; }
      else
      {
        return permissions.Where(x => x.Value.ViewPermission != null && x.Value.ViewPermission.ObjectId == PageName).Select(x => x.Value).OrderByDescending(x => x.ObjectId).FirstOrDefault();
      }
    }
    #region PermissionAdmin
    static RightsGuard() => InitializeCache();
    #endregion
  }
