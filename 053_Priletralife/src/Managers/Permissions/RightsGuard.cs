/*
 * Decides whether the current user may run a command on a page, based on the active client, the
 * user's admin flags and the permission rules stored per page. The three evaluating overloads run
 * the same order: with a client and security disabled everything is allowed, without a client
 * everything is denied, global admins and exception pages pass, client admins pass outside the
 * restricted pages, and pages without responsibilities pass. Only then are the rules for the
 * page#command key evaluated. A coverage check over the current responsibilities comes first;
 * otherwise one best-matching rule decides, and only level 10 grants. Keys without rules fall back
 * to StandartBlockedRights, and the type-based overloads resolve names by reflection and end in
 * the string overload.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.Caching;
using System.Windows.Input;
using seltania.controlsWPF;
using Raldero.connect.core.Identity;
using Raldero.Infrastructure;
using Priletra.bamf.inge;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.life.Types;
using Priletra.life.Types.Models;
using Priletra.Navigator;
using BPC = Priletra.Navigator.BasePageCore;
using Raldero.Types.Enums;

namespace Priletra.life.Managers.Permissions
{
    public partial class RightsGuard : IPageRightsManager, INotifyPropertyChanged
    {
        public static int CacheTimeSec = 3;

        static System.Runtime.Caching.MemoryCache Cache;
        static CacheItemPolicy CachePolicy;
        public static IEnumerable<Triple<string, string, string>> DokumentCommands;

        /// <summary>
        /// Page names allowed for any user once a client is active, checked right after the global
        /// admin test.
        /// </summary>
        private static readonly List<string> Aussnahmen = [];
        /// <summary>
        /// Page names allowed without rule evaluation, but only when the page's responsibility kind
        /// is Keine; a listed page with another kind is still evaluated.
        /// </summary>
        private static readonly List<string> SeitenOhneZuständigkeiten = ["WelcomePage", "TeilnehmerPage.KalenderView", "TeilnehmerPage.AuswertungView", "TeilnehmerPage.GruppenPivotView", "TeilnehmerPage.TnVertretungView", "TeilnehmerPage.RaumView" ];

        /// <summary>
        /// Right keys (page#command) that are denied when no rule decides for them; every default
        /// outcome in AllowCommand negates a lookup in this list.
        /// </summary>
        [Obsolete("DefaultPermissions im PermissionManager verwenden. Siehe PermissionManager.GetDefaultPermissions")]
        internal static IEnumerable<string> StandartBlockedRights;
        /// <summary>
        /// Page names for which client admins get no blanket allow and go through the normal rule
        /// evaluation instead.
        /// </summary>
        internal static IEnumerable<string> AdminRestrictedPages;

        DateTime _LastSubstitutionUserTime;
        int _LastSubstitutionUserId;
        int _LastSubstitutionUserClientId;
        bool _Vertretung;
        ObservableCollection<QlUser> _SubstitutionUser;

        DateTime lastZuständigkeitenload;
        DateTime lastZuständigkeitenloadServer;
        int lastZuständigkeitenloadUserID;
        int lastZuständigkeitenloadMandantID;

        int? _LastloadMandantIDKonto;
        DateTime _LastKontoload;
        IEnumerable<WritableTuple<int, AccessLevelKonten>> _Konten;

        int? _LastloadMandantIDKontakt;
        DateTime _LastKontaktKategorienload;
        IEnumerable<WritableTuple<int, AccessLevelKontakt>> _KontaktKategorien;

        int? _LastloadMandantIDLib;
        DateTime _LastBibliothekenload;
        static readonly System.Threading.Lock SyncObject = new();
        IEnumerable<WritableTuple<int, AccessLevelPage>> _Bibliotheken;

        DateTime lastTnFilterZuständigkeitenload;
        int?[] TnFilterZuständigkeiten;

        /// <summary>
        /// Checks a routed command on a live page instance; the right key comes from GetName(Page,
        /// Command) and the responsibilities from the current context.
        /// </summary>
        public bool AllowCommand(BPC Page, RoutedCommand Command)
        {
            // Globale Ausnahmen für angemeldete Nutzer testen
            if (MainModule.ActMandant != null && !App.ClientDbSettings.EnableSecurity) return true;
            if (MainModule.ActMandant == null) return false; // bei angemeldeten Nutzern muss es einen Mandanten geben

            // Client-bound rules only match when their MandantID equals this value; rules with
            // MandantID null match for any client.
            var ActMandantID = IdentityManager.IsLoggedIn ? IdentityManager.ClientId : 0;


            var Pagename = GetName(Page);
            if (User.IsGlobalAdmin || Aussnahmen.Contains(Pagename)) return true;

            if (User.IsClientAdmin && !AdminRestrictedPages.Contains(Pagename)) return true; // Wenn der User ClientAdmin ist, dann alles erlauben außer die AdminRestricted Pages

            var Zuständigkeitart = Page.Zuständigkeitart;
            if (Zuständigkeitart == PageRightZuständigkeitart.Keine && SeitenOhneZuständigkeiten.Contains(Pagename)) return true; // Seiten ohne Zuständigkeiten

            // For order pages the order type comes from the active order container, other pages
            // ask get_aktAuftragsTypID; a rule with an AuftragstypID applies only when it equals
            // this value.
            var aktAuftragsTypID = Zuständigkeitart == PageRightZuständigkeitart.Auftrag ? AuftragContainer.AktivAuftragTypID : get_aktAuftragsTypID();

            var cache = GetPagePermissions(Pagename); // alle berücksichtigten Rechte
            string RightBez = GetName(Page, Command); // aktuell abgefragtes Recht

            // GetPagePermissions maps each right key of the page to its rules; those rules are
            // filtered on every call, because client, groups, person and current time all take
            // part.
            if (cache.ContainsKey(RightBez))
            {
                // Looks for a current responsibility z that no rule covers. A rule covers z when
                // it has no responsibility and belongs to no or this client, names z.Item1 for
                // this client, or is client-independent and names a non-null z.Item2; group
                // filter, order type, person and validity window must match too. If nothing is
                // uncovered, also when the context yields no responsibilities, the default from
                // StandartBlockedRights is returned and rule levels are not consulted.
                if (!get_aktZuständigkeiten2(Zuständigkeitart).Where(z =>
                    !cache[RightBez].Rights.Where(c =>
                        ((c.ZuständigkeitID == null && (c.MandantID == null || c.MandantID == ActMandantID)) ||
                            (c.ZuständigkeitID == z.Item1 && c.MandantID == ActMandantID) ||
                            (c.MandantID == null && z.Item2 != null && c.ZuständigkeitID == z.Item2)) &&
                        (c.TeilnehmerfilterID == null || GruppenIDs.Contains((int)c.TeilnehmerfilterID)) &&
                        (c.AuftragstypID == null ||  aktAuftragsTypID == c.AuftragstypID) && 
                        (c.PersonID == null || c.PersonID == User.UserId) &&
                        (c.Zeitraum.Von == null || c.Zeitraum.Von <= DateTime.Now) && (c.Zeitraum.Bis == null || c.Zeitraum.Bis >= DateTime.Now)).Any()
                ).Any())
                    return !StandartBlockedRights.Contains(RightBez);

                // At least one responsibility is uncovered, so one rule decides. The first
                // argument to get_aktZuständigkeiten says whether the rule is client-independent.
                // A rule counts only while DateTime.Now lies between Von and Bis, a null bound
                // being open; the lowest SortRights key wins and ties go to the highest Level.
                var Permission = cache[RightBez].Rights.Where(c =>
                    (c.ZuständigkeitID == null || get_aktZuständigkeiten(c.MandantID == null, Zuständigkeitart).Contains((int)c.ZuständigkeitID)) &&
                    (c.TeilnehmerfilterID == null || GruppenIDs.Contains((int)c.TeilnehmerfilterID)) &&
                    (c.AuftragstypID == null || aktAuftragsTypID == c.AuftragstypID) &&
                    (c.MandantID == null || c.MandantID == ActMandantID) &&
                    (c.PersonID == null || c.PersonID == User.UserId) &&
                    (c.Zeitraum.Von == null || c.Zeitraum.Von <= DateTime.Now) && (c.Zeitraum.Bis == null || c.Zeitraum.Bis >= DateTime.Now)
                ).OrderBy(c => SortRights(c)).ThenByDescending(c => c.Level).FirstOrDefault();

                // Only level 10 grants. Example: two matching rules with equal SortRights keys and
                // levels 10 and 0 put 10 first, so the command is allowed; if SortRights ranks the
                // level-0 rule earlier, it is denied.
                return Permission == null && !StandartBlockedRights.Contains(RightBez) || Permission != null && Permission.Level == 10;
            }

            // A key without any configured rule is allowed unless it is listed in
            // StandartBlockedRights.
            return !StandartBlockedRights.Contains(RightBez);
        }

        /// <summary>
        /// Same evaluation, but the participant (TnID), TvID and order are passed on to both
        /// responsibility lookups.
        /// </summary>
        public bool AllowCommand(BPC Page, RoutedCommand Command, int TnID, int TvID, int? AuftragsID, int? AuftragsTypID)
        {
            // Globale Ausnahmen für angemeldete Nutzer testen
            if (MainModule.ActMandant != null && !App.ClientDbSettings.EnableSecurity) return true;
            if (MainModule.ActMandant == null) return false; // bei angemeldeten Nutzern muss es einen Mandanten geben

            var ActMandantID = IdentityManager.IsLoggedIn ? IdentityManager.ClientId : 0;


            var Pagename = GetName(Page);
            if (User.IsGlobalAdmin || Aussnahmen.Contains(Pagename)) return true;

            if (User.IsClientAdmin && !AdminRestrictedPages.Contains(Pagename)) return true; // Wenn der User ClientAdmin ist, dann alles erlauben außer die AdminRestricted Pages

            var Zuständigkeitart = Page.Zuständigkeitart;
            if (Zuständigkeitart == PageRightZuständigkeitart.Keine && SeitenOhneZuständigkeiten.Contains(Pagename)) return true; // Seiten ohne Zuständigkeiten

            // An explicit order type wins; otherwise it is looked up from AuftragsID, with 0
            // passed when there is no order.
            var aktAuftragsTypID = AuftragsTypID ?? get_aktAuftragsTypID(AuftragsID ?? 0);

            var cache = GetPagePermissions(Pagename); // alle berücksichtigten Rechte
            string RightBez = GetName(Page, Command); // aktuell abgefragtes Recht

            if (cache.ContainsKey(RightBez))
            {
                // The order type test here accepts a rule without order type or one equal to
                // aktAuftragsTypID, the same outcome as in the first overload; the rest mirrors
                // the coverage check there.
                if (!get_aktZuständigkeiten2(Zuständigkeitart, TnID, TvID, AuftragsID).Where(z =>
                    !cache[RightBez].Rights.Where(c =>
                        ((c.ZuständigkeitID == null && (c.MandantID == null || c.MandantID == ActMandantID)) ||
                            (c.ZuständigkeitID == z.Item1 && c.MandantID == ActMandantID) ||
                            (c.MandantID == null && z.Item2 != null && c.ZuständigkeitID == z.Item2)) &&
                        (c.TeilnehmerfilterID == null || GruppenIDs.Contains((int)c.TeilnehmerfilterID)) &&
                        ((c.AuftragstypID == null || aktAuftragsTypID == 0 && c.AuftragstypID == null) || aktAuftragsTypID == c.AuftragstypID) &&
                        (c.PersonID == null || c.PersonID == User.UserId) &&
                        (c.Zeitraum.Von == null || c.Zeitraum.Von <= DateTime.Now) && (c.Zeitraum.Bis == null || c.Zeitraum.Bis >= DateTime.Now)).Any()
                ).Any())
                    return !StandartBlockedRights.Contains(RightBez);

                // Picks the deciding rule as in the first overload, with responsibilities resolved
                // for the given participant and order.
                var Permission = cache[RightBez].Rights.Where(c =>
                    (c.ZuständigkeitID == null || get_aktZuständigkeiten(c.MandantID == null, Zuständigkeitart, TnID, TvID, AuftragsID).Contains((int)c.ZuständigkeitID)) &&
                    (c.TeilnehmerfilterID == null || GruppenIDs.Contains((int)c.TeilnehmerfilterID)) &&
                    ((c.AuftragstypID == null || aktAuftragsTypID == 0 && c.AuftragstypID == null) || aktAuftragsTypID == c.AuftragstypID) &&
                    (c.MandantID == null || c.MandantID == ActMandantID) &&
                    (c.PersonID == null || c.PersonID == User.UserId) &&
                    (c.Zeitraum.Von == null || c.Zeitraum.Von <= DateTime.Now) && (c.Zeitraum.Bis == null || c.Zeitraum.Bis >= DateTime.Now)
                ).OrderBy(c => SortRights(c)).ThenByDescending(c => c.Level).FirstOrDefault();

                return Permission == null && !StandartBlockedRights.Contains(RightBez) || Permission != null && Permission.Level == 10;
            }

            return !StandartBlockedRights.Contains(RightBez);
        }

        /// <summary>
        /// TPage's type goes to the reflection-based overload with an empty parameter array.
        /// </summary>
        public bool AllowCommand<TPage>(string CommandName)  where TPage : BasePageCore
        {
            return AllowCommand(typeof(TPage), CommandName);
        }

        public bool AllowCommand(Type Pagetype, string CommandName)
        {
            return AllowCommand(Pagetype, CommandName, []);
        }

        /// <summary>
        /// Resolves the page name with GetNameExtern and the responsibility kind by invoking a
        /// public static get_Zuständigkeitart on the type or one of its bases, then delegates to
        /// the string overload.
        /// </summary>
        public bool AllowCommand(Type Pagetype, string CommandName, object[] Params)
        {
            var Pagename = GetNameExtern(Pagetype, Params);

            // Library pages pass a third argument, "Dokumente", to the responsibility lookup.
            var isDokument = Pagetype == typeof(BibliothekPage);

            var Method = Pagetype.GetMethod("get_Zuständigkeitart", BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy);

            // Without such a method the command is denied outright, before any admin or exception
            // check. The invoked method must accept exactly the two or three arguments given, and
            // its result is cast to PageRightZuständigkeitart.
            return Method != null ? AllowCommand(Pagename, CommandName, (PageRightZuständigkeitart)Method.Invoke(null, isDokument ? [Pagename, true, "Dokumente"] : [Pagename, true])) : false;
        }

        /// <summary>
        /// Evaluates by names only, without a page instance; responsibilities and order type come
        /// from the current context.
        /// </summary>
        public bool AllowCommand(string Pagename, string CommandName, PageRightZuständigkeitart Zuständigkeitart)
        {
            #region Globale Ausnahmen für angemeldete Nutzer testen
            if (MainModule.ActMandant != null && !App.ClientDbSettings.EnableSecurity) return true;
            if (MainModule.ActMandant == null) return false; // bei angemeldeten Nutzern muss es einen Mandanten geben

            var ActMandantID = IdentityManager.IsLoggedIn ? IdentityManager.ClientId : 0;
            #endregion
            
            if (User.IsGlobalAdmin || Aussnahmen.Contains(Pagename)) return true;

            if (User.IsClientAdmin && !AdminRestrictedPages.Contains(Pagename)) return true; // Wenn der User ClientAdmin ist, dann alles erlauben außer die AdminRestricted Pages

            if (Zuständigkeitart == PageRightZuständigkeitart.Keine && SeitenOhneZuständigkeiten.Contains(Pagename)) return true; // Seiten ohne Zuständigkeiten

            // Only the part before the first '|' counts; a name without '|' stays whole.
            CommandName = CommandName.Split('|')[0];

            var cache = GetPagePermissions(Pagename); // alle berücksichtigten Rechte
            // Example: page "KontoPage" with "Save|x" gives "KontoPage#Save", and "#Save" gives
            // the same key because an existing leading '#' is kept. For mailbox pages the name is
            // split on ';': "A;B" gives "PostfachPage[Mail]#B" for a page ending in [Mail] and
            // "PostfachPage#A" otherwise, so a [Mail] page needs a ';' in the name or the [1]
            // index throws.
            string RightBez = (Pagename.StartsWith("PostfachPage")) ? // Für das Postfach entsprechend des PageName ein anderes CommandName greifen
                Pagename + "#" + (Pagename.EndsWith("[Mail]") ? CommandName.Split(';')[1] : CommandName.Split(';')[0]) // Wenn Pagename auf [Mail] endet dann normaler CommandName sonst der aus der Screenkonfiguration
                : Pagename + (CommandName.StartsWith("#") ? "" : "#") + CommandName; // aktuell abgefragtes Recht

            if (cache.ContainsKey(RightBez))
            {
                // Computed only when the key has rules, so keys without rules never query the
                // order type.
                var aktAuftragsTypID = Zuständigkeitart == PageRightZuständigkeitart.Auftrag ? AuftragContainer.AktivAuftragTypID : get_aktAuftragsTypID();

                // Same coverage check as in the first overload, using the current context's
                // responsibilities.
                if (!get_aktZuständigkeiten2(Zuständigkeitart).Where(z =>
                    !cache[RightBez].Rights.Where(c =>
                        ((c.ZuständigkeitID == null && (c.MandantID == null || c.MandantID == ActMandantID)) ||
                            (c.ZuständigkeitID == z.Item1 && c.MandantID == ActMandantID) ||
                            (c.MandantID == null && z.Item2 != null && c.ZuständigkeitID == z.Item2)) &&
                        (c.TeilnehmerfilterID == null || GruppenIDs.Contains((int)c.TeilnehmerfilterID)) &&
                        (c.AuftragstypID == null || aktAuftragsTypID == c.AuftragstypID) &&
                        (c.PersonID == null || c.PersonID == User.UserId) &&
                        (c.Zeitraum.Von == null || c.Zeitraum.Von <= DateTime.Now) && (c.Zeitraum.Bis == null || c.Zeitraum.Bis >= DateTime.Now)).Any()
                ).Any())
                    return !StandartBlockedRights.Contains(RightBez);

                var Permission = cache[RightBez].Rights.Where(c => 
                        (c.ZuständigkeitID == null || get_aktZuständigkeiten(c.MandantID == null, Zuständigkeitart).Contains((int)c.ZuständigkeitID)) &&
                        (c.TeilnehmerfilterID == null || GruppenIDs.Contains((int)c.TeilnehmerfilterID)) &&
                        (c.AuftragstypID == null || aktAuftragsTypID == c.AuftragstypID) &&
                        (c.MandantID == null || c.MandantID == ActMandantID) &&
                        (c.PersonID == null || c.PersonID == User.UserId) &&
                        (c.Zeitraum.Von == null || c.Zeitraum.Von <= DateTime.Now) && (c.Zeitraum.Bis == null || c.Zeitraum.Bis >= DateTime.Now)
                    ).OrderBy(c => SortRights(c)).ThenByDescending(c => c.Level).FirstOrDefault();

                // Only level 10 grants; with no deciding rule the StandartBlockedRights default
                // applies.
                return Permission == null && !StandartBlockedRights.Contains(RightBez) || Permission != null && Permission.Level == 10;
            }

            return !StandartBlockedRights.Contains(RightBez);
        }
    }
}
