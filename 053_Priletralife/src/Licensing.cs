/*
 * Fetches the application's module licence from a licence server, keeps the licensed modules in a
 * shared static list, and derives online-library storage quotas and usage from that list and the
 * database. GetLicense fills LicensedModules. OnlineLibrarySize, the user-count helpers and
 * IsLicensed read that list afterwards, so they see no modules until GetLicense has succeeded.
 * MandantOnlineLibrarySize and PostfachSize add configured allocations to the licensed megabytes,
 * and CheckSpaceAvailable compares them with the cached usage figures. Usage comes from the
 * attribute-built query classes, which collect document sizes per category and deduplicate them
 * before summing.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using DevExpress.Mvvm;
using Raldero.Components;
using Raldero.Components.Dialogs;
using Raldero.Components.Miscellaneous;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using System.Text.Json.Serialization;
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.Attributes;
using Raldero.connect.core.DataModels;
using Ql.Performance;
using NLog;
using Priletra.life.data;
using Priletra.life.data;
using Priletra.common;
namespace Priletra.life;

public static class Licensing
{

    /// <summary>
    /// GetLicense matches members to the server's module names by their identifier text, ignoring
    /// case, so renaming a member changes which server module it licenses. IsLicensed compares the
    /// enum values, which are not in declaration order.
    /// </summary>
    public enum Modules
    {
        [Display(Name = "Priletra.fact", ShortName = "fact", Description = "Das Dokumentationsmodul von Priletra.life.")]
        fact = 0,
        [Display(Name = "Priletra.base", ShortName = "base", Description = "Das Basismodul von Priletra.life.")]
        @base = 2,
        [Display(Name = "Priletra.cash", ShortName = "cash", Description = "Das Finanzmodul von Priletra.life.")]
        cash = 1,
        [Display(Name = "Priletra.note", ShortName = "note", Description = "Das berichtsheftmodul von Priletra.life.")]
        note = 7,
        [Display(Name = "Priletra.drive", ShortName = "drive", Description = "Enthält Funktionalitäten, die speziell für Priletra.drive entwickelt wurden.")]
        drive = 10,
        [Display(Name = "EMAW-Schnittstelle", ShortName = "EMAW", Description = "Die Schnittstelle zur elektronischen Maßnahmeabwicklung der BA.")]
        emaw = 3,
        [Display(Name = "Jobportal-Schnittstelle", ShortName = "JNW", Description = "Schnittstellen zu Jobportalen.")]
        jnw = 4,
        [Display(Name = "Seltania CRM", ShortName = "seltania", Description = "")]
        seltania = 5,
        [Display(Name = "Priletra.ac", ShortName = "ac", Description = "nicht mehr verwenden!")]
        ac = 6,
        [Display(Name = "Priletra.club", ShortName = "club", Description = "Enthält Funktionalitäten, die speziell für Verein entwickelt wurden.")]
        club = 8,
        [Display(Name = "VelnoNix", ShortName = "VelnoNix", Description = "Enthält Funktionalitäten, die speziell für VelnoNix entwickelt wurden.")]
        velnonix = 9,
        [Display(Name = "Priletra.camp", ShortName = "Camp", Description = "Die Lernplattform von Priletra.life.")]
        Camp = 11,
        [Display(Name = "Priletra.class", ShortName = "Class", Description = "Der virtuelle Klassenraum von Priletra.life.")]
        Class = 12,
        [Display(Name = "Priletra.ai", ShortName = "ai", Description = "KI-Funktionen über Priletra.AiServer.")]
        ai = 13,
    }

    /// <summary>
    /// Holds the server's status message from the last GetLicense call that returned no licence; a
    /// successful call does not reset it.
    /// </summary>
    public static string NoLicenseReason;

    /// <summary>
    /// Rebuilt by each successful GetLicense, with at most one entry per Modules value; being
    /// observable, bindings see the Clear and each Add as separate changes.
    /// </summary>
    public static readonly ObservableCollection<LicenseInfoModuleExtended> LicensedModules = [];

    /// <summary>
    /// Linear scan on every call; an empty list makes every module unlicensed.
    /// </summary>
    public static bool IsLicensed(Modules WantedModule) => LicensedModules.Where(l => l.Value == WantedModule).Any();

    /// <summary>
    /// Returns true and refreshes LicensedModules when the server grants a licence, and false when
    /// it answers without one. A server error loops through a dialog that can retry, open the local
    /// settings, or end the application.
    /// </summary>
    public static async Task<bool> GetLicense()
    {
        // The special data client is disposed when the method returns, after all retries.
        using var SpecialClient = Identity.IdentityManager.GetSpecialDataClient();

        LicenseInfo Res;
        // Each pass asks the server again; only a reply without IsError leaves the loop through
        // the break.
        while (true)
        {
            // Sends the product name and the running version; the reply decides both the error
            // path and, through Status, whether a licence exists.
            Res = await SpecialClient.GetLicenseInfoAsync("Priletra.life", App.Info.Version.ToString());
            if (Res.IsError)
            {
                // Button1 is the settings button, Button2 retry and Button3 end. Any result other
                // than Button1 or Button2 goes to the shutdown call below.
                var Erg = Msg.Show("Lizenzierungsfehler", "Fehler beim Ermitteln der Lizenzierung", "Der Lizenzserver konnte nicht erreicht werden. Es wurde folgender Fehler gemeldet:<br/>" + Res.ErrorMessage + "<br/><br/>Entweder ist der Server vorübergehend nicht erreichbar oder ein Netzwerkgerät verhindern den Zugriff darauf (Firewall oder Proxyserver).<br/>Kontaktieren Sie ggfs. Ihren Administrator", new MsgCustomButtons() { Button1Content = "Einstellungen", Button2Content = "Wiederholen", Button3Content = "Beenden", MsgButtons = MsgButtons.Custom }, MsgIcons.Error, MsgResult.None, Res.Exception);
                if (Erg == MsgResult.Button2)
                {
                    continue;
                }
                else if (Erg == MsgResult.Button1
                    && Application.Current.MainWindow is MainWindow
                    && Application.Current.MainWindow.Visibility == Visibility.Visible)
                {
                    // Used when the main window is already shown: the options page opens as a
                    // select dialog, and only a confirmed dialog reloads settings and retries.
                    // Because this branch already matched, a cancelled dialog skips the
                    // standalone-window branch and falls to shutdown.
                    if (Dialog.ShowSelectDialog(typeof(OptionenPage), "Lokale Einstellungen", false))
                    {
                        MainModule.LoadSettings();
                        continue;
                    }

                }
                else if (Erg == MsgResult.Button1
                    && (new WindowForPages(typeof(OptionenPage), [], "Lokale Einstellungen") { Titelzusatz = "" }.ShowDialog(false) ?? false))
                {
                    // Reached when the main window is not the visible MainWindow: the options page
                    // runs in its own WindowForPages, and a null dialog result counts as cancel.
                    MainModule.LoadSettings();
                    continue;
                }

                // Reached for the end button and for a cancelled settings dialog.
                App.ShutdownApplication(true, false);
            }
            else
            {
                break;
            }
        }
        // Status separates a granted licence from a refusal; both arrive as replies without
        // IsError.
        if (Res.Status)
        {
            // Clearing first makes modules dropped by the server disappear; the list is briefly
            // empty while it is refilled.
            LicensedModules.Clear();

            // Verwende direkt die Liste aus der Enum
            var enumModuleNames = EnumSourceHelperCore.GetEnumMembers(typeof(Modules)).Select(field => new Tuple<string, string>(field.Name, EnumSourceHelperCore.GetFieldDisplayName(field))).ToArray();

            // Server entries whose name matches no enum member are skipped, so a module unknown to
            // this build grants nothing.
            foreach (var item in Res.Modules) 
            {
                // Example: a server name BASE or Base selects the member base. A null item or null
                // module name yields no match.
                var matchingEnumModule = enumModuleNames.FirstOrDefault(x => x.Item1.Equals(item?.Modulename, StringComparison.OrdinalIgnoreCase));

                // TryParse turns the matched member name back into the enum value stored in Value.
                if (matchingEnumModule != null && Enum.TryParse<Modules>(matchingEnumModule.Item1, out var module))
                {
                    // Prüfe auf Duplikate, um sicherzustellen, dass LicensedModules Keys eindeutig bleiben
                    if (!LicensedModules.Any(x => x.Value == module))
                    {
                        // Later server entries for a module already added are dropped, so the
                        // first one wins; As<> yields the extended type whose DisplayName and
                        // Value are filled from the enum.
                        var extendedModule = item.As<LicenseInfoModuleExtended>();
                        extendedModule.DisplayName = matchingEnumModule.Item2; // Item2 hat den Anzeigenamen
                        extendedModule.Value = module; // Item1 hat den Enum-Namen

                        LicensedModules.Add(extendedModule);
                    }
                }
            }
            // Runs only after the list is complete, so the check and the LicenseChanged receivers
            // see the new module set.
            LicensingCheckupType.CheckLicense();
            // Sent through the DevExpress messenger; a receiver that calls IsLicensed gets the
            // refreshed list.
            Messenger.Default.Send(new GenericMessage(null, GenericMessageTypes.LicenseChanged, null));
            // A status message starting with [WARN] still counts as licensed. The six-character
            // prefix is cut off before display, so "[WARN]Text" shows as "Text".
            if (Res.StatusMessage?.StartsWith("[WARN]") ?? false)
            {
                Log.Info("Lizenzwarnung: " + Res.StatusMessage);
                Msg.Show("Lizenzierung", "Lizenzwarnung", Res.StatusMessage[6..]);
            }
            return true;
        }
        else
        {
            // LicensedModules is left as it was, so modules from an earlier successful call stay
            // visible to IsLicensed.
            NoLicenseReason = Res.StatusMessage;
            return false;
        }
    }

    /// <summary>
    /// Sums megabytes over LicensedModules according to each module's Berechnungsgrundlage and
    /// returns bytes. With Mandant true, only bases 0 and 2 count, sized for the current client.
    /// With Mandant false, every base counts. Bases 0 and 2 then add only the part of their minimum
    /// that all clients together leave unused, and nothing at all when there is a single client.
    /// </summary>
    public static System.Int64 OnlineLibrarySize(bool Mandant)
    {
        // Each call opens its own data context and runs one count query for every base-0 or base-2
        // module.
        using var Oracle = ConnectionManager.NewDataContext("OnlineLibrarySize");

        double Ergebnis = 0;

        // True when exactly one undeleted client exists; that single client then carries the whole
        // licensed minimum.
        var count = Oracle.Mandanten.Count(x => x.TechDaten.Geloescht == false) == 1;

        foreach (var item in LicensedModules)
        {
            // With Mandant true, bases 1, 3 and 4 are skipped here, so they only enter
            // PostfachSize through the Mandant false call.
            if ((Mandant && new[] { 0, 2 }.Contains(item.Berechnungsgrundlage)) || !Mandant)
            {
                // Bases outside 0 to 4 have no case and add nothing.
                switch (item.Berechnungsgrundlage)
                {
                    // Base 0 counts active participations (Status 0) whose participant, order and
                    // client are undeleted.
                    case 0: //FactLizenzen

                        if (count)
                        {

                            // With a single client, the client side already holds the full
                            // minimum, so the postbox side adds nothing for this module.
                            if (Mandant == false)
                            {
                                continue;
                            }

                            // Example: 5 MB per licence, minimum 100 and 60 active participations
                            // for the client give 5 * max(100, 60) = 500 MB.
                            Ergebnis = Ergebnis +
                            (((double)item.SpeicherplatzMB)
                            * Math.Max((double)item.MinBerechnungsgrundlage,
                            (double)Oracle.Teilnahmeverlauf
                            .Where(t => t.TechDaten.Geloescht == false && t.Teilnehmer.TechDaten.Geloescht == false && t.Auftrag.TechDaten.Geloescht == false && t.Auftrag.Mandant.TechDaten.Geloescht == false && t.Auftrag.MandantenID == Identity.IdentityManager.ClientId && t.Status == 0).Count()));//Status==0 Bedeutet Teilnehmer Aktiv
                        }
                        else if (Mandant)
                        {
                            // With several clients, each client gets its own active count with no
                            // minimum: 5 MB * 30 = 150 MB.
                            Ergebnis = Ergebnis +
                            (((double)item.SpeicherplatzMB)
                            * Oracle.Teilnahmeverlauf
                            .Where(t => t.TechDaten.Geloescht == false && t.Teilnehmer.TechDaten.Geloescht == false && t.Auftrag.TechDaten.Geloescht == false && t.Auftrag.Mandant.TechDaten.Geloescht == false && t.Auftrag.MandantenID == Identity.IdentityManager.ClientId && t.Status == 0).Count());//Status==0 Bedeutet Teilnehmer Aktiv
                        }
                        else
                        {
                            // Counts active participations of all clients together.
                            var Wert = Oracle.Teilnahmeverlauf
                            .Where(t => t.TechDaten.Geloescht == false && t.Teilnehmer.TechDaten.Geloescht == false && t.Auftrag.TechDaten.Geloescht == false && t.Auftrag.Mandant.TechDaten.Geloescht == false && t.Status == 0).Count();

                            // Only the shortfall to the minimum is added: minimum 100, 60 active
                            // across clients and 5 MB give 5 * 40 = 200 MB. At 100 or more active
                            // participations nothing is added.
                            if (Wert < item.MinBerechnungsgrundlage)
                            {
                                Ergebnis += item.SpeicherplatzMB * (item.MinBerechnungsgrundlage - Wert);
                            }
                        }
                        break;
                    // Base 1 is a fixed quantity: minimum times rate, for example 10 * 20 MB = 200
                    // MB.
                    case 1: //Sockelkosten
                        Ergebnis = Ergebnis + (item.MinBerechnungsgrundlage * item.SpeicherplatzMB);
                        break;
                    // Base 2 follows the base-0 rules with employees joined to their active
                    // participations; an employee with several active rows counts once per row.
                    case 2: //Memberlizenzen

                        if (count)
                        {
                            if (!Mandant)
                            {
                                continue;
                            }

                            // Single client: rate times the larger of the minimum and the client's
                            // employee count.
                            Ergebnis = Ergebnis
                                + item.SpeicherplatzMB
                                * Math.Max(item.MinBerechnungsgrundlage, Oracle.Mitarbeiter
                                    .Join(Oracle.Teilnahmeverlauf, t => t.ID, tv => tv.TeilnehmerID, (t, tv) => new { t, tv })
                                    .Where(x => x.t.TechDaten.Geloescht == false && x.t.Mandant.TechDaten.Geloescht == false && x.t.MandantID == Identity.IdentityManager.ClientId && x.tv.Status == 0)
                                    .Select(x => x.t).Count()); //Status==0 Bedeutet Teilnehmer Aktiv
                        }
                        else if (Mandant)
                        {
                            Ergebnis = Ergebnis
                                + (item.SpeicherplatzMB
                                * Oracle.Mitarbeiter
                                    .Join(Oracle.Teilnahmeverlauf, t => t.ID, tv => tv.TeilnehmerID, (t, tv) => new { t, tv })
                                    .Where(x => x.t.TechDaten.Geloescht == false && x.t.Mandant.TechDaten.Geloescht == false && x.t.MandantID == Identity.IdentityManager.ClientId && x.tv.Status == 0)
                                    .Select(x => x.t).Count());//Status==0 Bedeutet Teilnehmer Aktiv
                        }
                        else
                        {
                            // Active employee rows of all clients; only the shortfall to the
                            // minimum is added below.
                            var Wert = Oracle.Mitarbeiter
                                .Join(Oracle.Teilnahmeverlauf, t => t.ID, tv => tv.TeilnehmerID, (t, tv) => new { t, tv })
                                .Where(x => x.t.TechDaten.Geloescht == false && x.t.Mandant.TechDaten.Geloescht == false && x.tv.Status == 0)
                                .Select(x => x.t).Count();//Status==0 Bedeutet Teilnehmer Aktiv

                            if (Wert < item.MinBerechnungsgrundlage)
                            {
                                Ergebnis += item.SpeicherplatzMB * (item.MinBerechnungsgrundlage - Wert);
                            }
                        }
                        break;
                    // Base 3 is per user: the minimum is the licensed user count that
                    // GetMaxUserCount also sums.
                    case 3: //Usergebunden
                        Ergebnis += (double)item.SpeicherplatzMB * item.MinBerechnungsgrundlage;
                        break;
                    // Base 4 adds the module's megabytes once, independent of any count.
                    case 4: //Statisch
                        Ergebnis += (double)item.SpeicherplatzMB;
                        break;
                }

            }
        }

        // Converts megabytes to bytes: 1000 * 1000 * 1.048576 is 1,048,576, so 2 MB becomes
        // 2,097,152 bytes, rounded to a whole byte.
        return (long)Math.Round(Ergebnis * 1000 * 1000 * 1.048576);

    }

    /// <summary>
    /// Each per-user minimum is rounded half-to-even before summing: 2.4 and 3.6 give 2 + 4 = 6,
    /// and 2.5 alone gives 2.
    /// </summary>
    public static int GetMaxUserCount() => UserLicensedModules().Sum(x => (int)Math.Round(x.MinBerechnungsgrundlage));
    /// <summary>
    /// Modules with Berechnungsgrundlage 3, the per-user base; a new array on every call.
    /// </summary>
    public static LicenseInfoModuleExtended[] UserLicensedModules() => LicensedModules.Where(x => x.Berechnungsgrundlage == 3).ToArray();
    public static bool HasUserLicensedModules() => UserLicensedModules().Any();
    /// <summary>
    /// Needs a positive summed count, so a per-user module with minimum 0 makes
    /// HasUserLicensedModules true but this false.
    /// </summary>
    public static bool IsUserDependendLicensed() => GetMaxUserCount() > 0;

    /// <summary>
    /// Client quota in bytes: the client's LIBMaxSize plus its licensed module space minus
    /// LIBSharedSize. It is recomputed at most every five seconds, so reads at 0 s and 4 s share
    /// one result and a read at 6 s runs the OnlineLibrarySize(true) queries again.
    /// </summary>
    public static System.Int64 MandantOnlineLibrarySize
    {
        get
        {
            if (MandantOnlineLibrarySizeLastCheck == null || (DateTime.Now - MandantOnlineLibrarySizeLastCheck.Value).TotalSeconds > 5)
            {
                MandantOnlineLibrarySizeLastCheck = DateTime.Now;
                MandantOnlineLibrarySizeLastCache = App.ClientDbSettings.LIBMaxSize + OnlineLibrarySize(true) - App.ClientDbSettings.LIBSharedSize;
            }
            return MandantOnlineLibrarySizeLastCache;
        }
    }

    /// <summary>
    /// Postbox quota in bytes: all licensed space minus the LIBMaxSize values of every other
    /// undeleted client, plus their LIBSharedSize values, plus this client's shared size when
    /// ActMandant is set. It is not cached, and each read opens a context and queries.
    /// </summary>
    public static System.Int64 PostfachSize
    {
        get
        {
            using (var Oracle = ConnectionManager.NewDataContext("PostfachSize"))
            {
                // Both size helpers run their config queries on this context instead of opening
                // their own.
                return OnlineLibrarySize(false) - get_AllocatedSpace(Oracle) + get_SharedSpace(Oracle) + (MainModule.ActMandant != null ? App.ClientDbSettings.LIBSharedSize : 0);
            }
        }
    }

    /// <summary>
    /// Last MandantOnlineLibrarySize result; used only after MandantOnlineLibrarySizeLastCheck has
    /// been set.
    /// </summary>
    private static System.Int64 MandantOnlineLibrarySizeLastCache;
    /// <summary>
    /// Null until the first read, which forces an immediate computation.
    /// </summary>
    private static System.DateTime? MandantOnlineLibrarySizeLastCheck;
    // Cache-Konfiguration
    private static readonly int UsedSpaceCacheTime = 120000; // 120 Sekunden
    /// <summary>
    /// Stops a second background refresh from starting while one runs; the task clears it in its
    /// finally block.
    /// </summary>
    private static bool _UpdatingUsedSpace = false;
    /// <summary>
    /// Time the next background refresh is due; the null check on _UsedSpace forces the first load
    /// whatever this holds.
    /// </summary>
    private static DateTime _UsedSpaceNextTime = DateTime.Now.Date;
    /// <summary>
    /// Null means never loaded, and the getter then computes on the calling thread.
    /// </summary>
    private static Int64? _UsedSpace;
    /// <summary>
    /// Client whose usage _UsedSpace holds; a different current client forces a reload on the
    /// calling thread.
    /// </summary>
    private static int _UsedSpaceLastID;

    /// <summary>
    /// Bytes used by the current client's library, cached for 120 s. A first read or a client
    /// switch computes at once. After expiry, the old value is returned immediately while a
    /// background task recomputes, so callers can see a value one refresh old.
    /// </summary>
    public static System.Int64 UsedSpace
    {
        get
        {
            if (_UsedSpace == null || _UsedSpaceLastID != Identity.IdentityManager.ClientId)
            {
                _UsedSpaceLastID = Identity.IdentityManager.ClientId;
                // With LibrarySkipCheckingMemoryUsage set, usage is 0 and no query runs.
                _UsedSpace = App.DbSettings.LibrarySkipCheckingMemoryUsage ? 0 : UsedSpaceClass.GetUsedSpaceSafe(_UsedSpaceLastID);
                _UsedSpaceNextTime = DateTime.Now.AddMilliseconds(UsedSpaceCacheTime);
            }
            else if ((_UsedSpaceNextTime < DateTime.Now) && !_UpdatingUsedSpace)
            {
                _UpdatingUsedSpace = true;
                // The refresh runs on the thread pool; its result becomes visible only to a later
                // read.
                Task.Run(() =>
                {
                    try
                    {
                        // Reads the client id again inside the task, so the refreshed value
                        // belongs to whichever client is current when the task runs.
                        _UsedSpaceLastID = Identity.IdentityManager.ClientId;
                        _UsedSpace = App.DbSettings.LibrarySkipCheckingMemoryUsage ? 0 : UsedSpaceClass.GetUsedSpaceSafe(_UsedSpaceLastID);
                        _UsedSpaceNextTime = DateTime.Now.AddMilliseconds(UsedSpaceCacheTime);
                    }
                    catch (System.Threading.Tasks.TaskCanceledException)
                    {
                    }
                    finally
                    {
                        // Always cleared, so a refresh that ends in an exception still lets the
                        // next expired read start another.
                        _UpdatingUsedSpace = false;
                    }
                });
            }
            // Yields 0 only while no value has been loaded.
            return _UsedSpace ?? 0;
        }
    }

    /// <summary>
    /// Same scheme as the client fields above, but for categories without a client and with no
    /// client key.
    /// </summary>
    private static DateTime _UsedSpaceGlobalNextTime = DateTime.Now.Date;
    private static bool _UpdatingUsedGlobalSpace = false;
    private static Int64? _UsedSpaceGlobal;

    /// <summary>
    /// Usage of categories whose MandantenId is NULL, cached for 120 s like UsedSpace. Only the
    /// first read computes on the calling thread.
    /// </summary>
    public static System.Int64 UsedSpaceGlobal
    {
        get
        {
            if (_UsedSpaceGlobal == null)
            {
                _UsedSpaceGlobal = App.DbSettings.LibrarySkipCheckingMemoryUsage ? 0 : UsedSpaceClass.GetUsedSpaceSafe((int?)null);
                _UsedSpaceGlobalNextTime = DateTime.Now.AddMilliseconds(UsedSpaceCacheTime);
            }
            else if (!_UpdatingUsedGlobalSpace && (_UsedSpaceGlobalNextTime < DateTime.Now))
            {
                _UpdatingUsedGlobalSpace = true;
                Task.Run(() =>
                {
                    try
                    {
                        _UsedSpaceGlobal = App.DbSettings.LibrarySkipCheckingMemoryUsage ? 0 : UsedSpaceClass.GetUsedSpaceSafe((int?)null);
                        _UsedSpaceGlobalNextTime = DateTime.Now.AddMilliseconds(UsedSpaceCacheTime);
                    }
                    catch (System.Threading.Tasks.TaskCanceledException)
                    {
                    }
                    finally
                    {
                        _UpdatingUsedGlobalSpace = false;
                    }
                });
            }
            return _UsedSpaceGlobal ?? 0;
        }
    }

    /// <summary>
    /// Goes negative once usage exceeds the quota; both parts are cached separately, so the
    /// difference can combine values of different ages.
    /// </summary>
    public static System.Int64 FreeSpaceAvailable => MandantOnlineLibrarySize - UsedSpace;

    /// <summary>
    /// Sum of the LIBMaxSize config values of all other undeleted clients.
    /// </summary>
    public static System.Int64 get_AllocatedSpace(QlDataContext context = null) => GetSizeValue(context, "LIBMaxSize");

    /// <summary>
    /// Sum of the LIBSharedSize config values of all other undeleted clients.
    /// </summary>
    public static System.Int64 get_SharedSpace(QlDataContext context = null) => GetSizeValue(context, "LIBSharedSize");

    /// <summary>
    /// Joins undeleted clients to their config rows named paramName, leaving out the current
    /// client, and sums the values. Two other clients with 500 and 300 give 800, and none give 0. A
    /// value that is not a whole number makes long.Parse throw.
    /// </summary>
    private static System.Int64 GetSizeValue(QlDataContext context, string paramName)
    {
        // Without a caller context, a new one is opened here.
        context ??= ConnectionManager.NewDataContext("GetSizeValue");

        var Werte = (from m in context.FirmenBase.OfType<Priletra.life.data.EntityClasses.Mandanten>()
                     join c in context.Config.OfType<Priletra.life.data.EntityClasses.Config>() on m.ID equals c.MandantID
                     where m.TechDaten.Geloescht == false && c.Name == paramName && m.ID != Identity.IdentityManager.ClientId
                     select c.Value).ToArray();

        // Config values are stored as text and parsed one by one.
        return Werte.Select(long.Parse).Sum();
    }


    /// <summary>
    /// Returns the distinct metadata ids that the used-space sub-queries find, instead of their
    /// summed size. The three WITHSUB sources are the ones UsedSpaceClass uses, and FROM reads the
    /// #REPLACE2# placeholder under alias D.
    /// </summary>
    [DISTINCT]
    [WITHSUB(typeof(UsedSpaceBezID), "BezIDs")]
    [WITHSUB(typeof(UsedSpaceLinkArt), "LinkArts")]
    [WITHSUB(typeof(UsedSpaceRest), "RestIDs")]
    [FROM(" #REPLACE2# ", "D")]
    public class MetaIDClass : Priletra.life.data.LoadClassBase
    {
        /// <summary>
        /// Mapped from the MetaID column that the sub-query rows expose.
        /// </summary>
        [COLUMN("MetaID")]
        public int ID { get; set; }

        public static IEnumerable<int> Load(QlDataContext db, int MandantID)
        {
            return Load<MetaIDClass>(db, IDListen:
                [Raldero.Types.Attributes.PayAttribute.BezLibs, Raldero.Types.Attributes.PayAttribute.LinkArtLibs, Raldero.Types.Attributes.PayAttribute.RestLibs],
                Replaces: [$"Dokumentkategorien.MandantenId = {MandantID}", Raldero.Types.Attributes.PayAttribute.LibSQLConditions]).Select(x => x.ID);
        }

        /// <summary>
        /// Same result, run through QlDataContext.ExecuteFunction with the arguments packed into a
        /// tuple.
        /// </summary>
        public static IEnumerable<int> LoadSafe(QlDataContext db, int MandantID)
        {
            return QlDataContext.ExecuteFunction((db, MandantID), x => Load(x.db, x.MandantID));
        }

        /// <summary>
        /// Unlike Load, also takes categories without a client and uses
        /// PayAttribute.AllLibSQLConditions.
        /// </summary>
        public static IEnumerable<int> LoadAll(QlDataContext db, int MandantID)
        {
            return Load<MetaIDClass>(db, IDListen:
                [Raldero.Types.Attributes.PayAttribute.BezLibs, Raldero.Types.Attributes.PayAttribute.LinkArtLibs, Raldero.Types.Attributes.PayAttribute.RestLibs],
                Replaces: [$"Dokumentkategorien.MandantenId Is NULL OR Dokumentkategorien.MandantenId = {MandantID}", Raldero.Types.Attributes.PayAttribute.AllLibSQLConditions]).Select(x => x.ID);
        }

        public static IEnumerable<int> LoadAllSafe(QlDataContext db, int MandantID)
        {
            return QlDataContext.ExecuteFunction((db, MandantID), x => LoadAll(x.db, x.MandantID));
        }
    }

    [FROM(Priletra.life.data.LIB.DokumentPfade)]
    [JOIN(Priletra.life.data.LIB.DokumentPfade, Priletra.life.data.LIB.Dokumentkategorien, "DokumentPfade.DokumentkategorienId = Dokumentkategorien.ID")]
    [WHERE(Priletra.life.data.LIB.Dokumentkategorien, "KategorieArt IN ", " (SELECT ID FROM @IDList1) ", " AND ", " #REPLACE1# ", " AND ", Priletra.life.data.LIB.Dokumentkategorien, "TechDatenGeloescht", " = 0 ", " AND ", Priletra.life.data.LIB.DokumentPfade, "TechDatenGeloescht", " = 0 ", " AND ", Priletra.life.data.LIB.DokumentPfade, "Bezeichnung LIKE '[[]intern]%_%(%'", " AND ", Priletra.life.data.LIB.DokumentPfade, "L > 1")]
    public class UsedSpaceBezIDSubQuery : Priletra.life.data.LoadClassBase
    {
        /// <summary>
        /// Takes the text after the first '_' and ends it at the first '\' if that lies between '_'
        /// and '(', otherwise at the first '('. For "[intern]x_42(a)", '_' is at 10 and '(' at 13,
        /// so characters 11 and 12 give 42. The length becomes 0 when '(' does not come at least
        /// two places after '_'.
        /// </summary>
        [COLUMN("convert(int, SUBSTRING(LEFT(DokumentPfade.Bezeichnung, CHARINDEX('(', DokumentPfade.Bezeichnung)), CHARINDEX('_', DokumentPfade.Bezeichnung)+1, CASE WHEN CHARINDEX('(', DokumentPfade.Bezeichnung) > CHARINDEX('\\', DokumentPfade.Bezeichnung) AND CHARINDEX('\\', DokumentPfade.Bezeichnung) > CHARINDEX('_', DokumentPfade.Bezeichnung)+1 THEN CHARINDEX('\\', DokumentPfade.Bezeichnung)-CHARINDEX('_', DokumentPfade.Bezeichnung)-1 WHEN CHARINDEX('(', DokumentPfade.Bezeichnung) > CHARINDEX('_', DokumentPfade.Bezeichnung)+1 THEN CHARINDEX('(', DokumentPfade.Bezeichnung)-CHARINDEX('_', DokumentPfade.Bezeichnung)-1 ELSE 0 END))")]
        public int BezID { get; set; }

        [COLUMN(Priletra.life.data.LIB.DokumentPfade, "ID")]
        public int ID { get; set; }

        [COLUMN(Priletra.life.data.LIB.DokumentPfade, "L")]
        public int L { get; set; }

        [COLUMN(Priletra.life.data.LIB.DokumentPfade, "R")]
        public int R { get; set; }

        [COLUMN(Priletra.life.data.LIB.DokumentPfade, "DokumentkategorienId")]
        public int DokumentkategorienId { get; set; }
    }

    /// <summary>
    /// Metadata rows of undeleted documents whose path lies inside a parent path from the BezID
    /// sub-query of the same category (Parent.L &lt;= L and Parent.R &gt;= R). A document under
    /// several such parents yields one row per parent.
    /// </summary>
    [FROM(Priletra.life.data.LIB.DokumenteMeta)]
    [JOIN(Priletra.life.data.LIB.DokumenteMeta, Priletra.life.data.LIB.Dokumente, "DokumenteMeta.DokumentID = Dokumente.ID")]
    [JOIN(Priletra.life.data.LIB.Dokumente, Priletra.life.data.LIB.DokumentPfade, "Dokumente.PfadId = DokumentPfade.ID")]
    [JOIN(Priletra.life.data.LIB.DokumentPfade, Priletra.life.data.LIB.Dokumentkategorien, "DokumentPfade.DokumentkategorienId = Dokumentkategorien.ID")]
    [JOIN(Priletra.life.data.LIB.Dokumentkategorien, typeof(UsedSpaceBezIDSubQuery), "Parent", "Parent.DokumentkategorienId = DokumentPfade.DokumentkategorienId AND Parent.L <= DokumentPfade.L AND Parent.R >= DokumentPfade.R")]
    [WHERE(Priletra.life.data.LIB.DokumenteMeta, "TechDatenGeloescht", " = 0 ", " AND ", Priletra.life.data.LIB.DokumentPfade, "TechDatenGeloescht", " = 0 ", " AND ", Priletra.life.data.LIB.Dokumente, "TechDatenGeloescht", " = 0 ")]
    public class UsedSpaceBezID : Priletra.life.data.LoadClassBase
    {

        [COLUMN(Priletra.life.data.LIB.DokumenteMeta, "Groesse")]
        public long Groesse { get; set; }

        [COLUMN(Priletra.life.data.LIB.Dokumentkategorien, "KategorieArt")]
        public int KategorieArt { get; set; }

        [COLUMN(Priletra.life.data.LIB.DokumenteMeta, "ID")]
        public int MetaID { get; set; }

        /// <summary>
        /// Comes from the enclosing parent path, not from the document's own path.
        /// </summary>
        [COLUMN("Parent.BezID")]
        public int BezID { get; set; }
    }

    [FROM(Priletra.life.data.LIB.DokumenteMeta)]
    [JOIN(Priletra.life.data.LIB.DokumenteMeta, Priletra.life.data.LIB.Dokumente, "DokumenteMeta.DokumentID = Dokumente.ID")]
    [JOIN(Priletra.life.data.LIB.Dokumente, Priletra.life.data.LIB.DokumentPfade, "Dokumente.PfadId = DokumentPfade.ID")]
    [JOIN(Priletra.life.data.LIB.DokumentPfade, Priletra.life.data.LIB.Dokumentkategorien, "DokumentPfade.DokumentkategorienId = Dokumentkategorien.ID")]
    [JOIN(Priletra.life.data.LIB.Dokumentkategorien, Priletra.life.data.LIB.DokumentPfade, "Parent", "Dokumentkategorien.ID = Parent.DokumentkategorienId AND Parent.TechDatenGeloescht = 0  AND Parent.L <= DokumentPfade.L AND Parent.R >= DokumentPfade.R AND NOT Parent.LinkArt IS NULL")]
    [WHERE(Priletra.life.data.LIB.Dokumentkategorien, "KategorieArt IN ", " (SELECT ID FROM @IDList2) ", " AND ", " #REPLACE1# ", " AND ", Priletra.life.data.LIB.Dokumentkategorien, "TechDatenGeloescht", " = 0 ", " AND ", Priletra.life.data.LIB.DokumenteMeta, "TechDatenGeloescht", " = 0 ", " AND ", Priletra.life.data.LIB.DokumentPfade, "TechDatenGeloescht", " = 0 ", " AND ", Priletra.life.data.LIB.Dokumente, "TechDatenGeloescht", " = 0 ")]
    public class UsedSpaceLinkArt : Priletra.life.data.LoadClassBase
    {
        [COLUMN(Priletra.life.data.LIB.DokumenteMeta, "Groesse")]
        public long Groesse { get; set; }

        [COLUMN(Priletra.life.data.LIB.Dokumentkategorien, "KategorieArt")]
        public int KategorieArt { get; set; }

        [COLUMN(Priletra.life.data.LIB.DokumenteMeta, "ID")]
        public int MetaID { get; set; }

        [COLUMN("Parent.LinkArt")]
        public int LinkArt { get; set; }
    }

    [FROM(Priletra.life.data.LIB.DokumenteMeta)]
    [JOIN(Priletra.life.data.LIB.DokumenteMeta, Priletra.life.data.LIB.Dokumente, "DokumenteMeta.DokumentID = Dokumente.ID")]
    [JOIN(Priletra.life.data.LIB.Dokumente, Priletra.life.data.LIB.DokumentPfade, "Dokumente.PfadId = DokumentPfade.ID")]
    [JOIN(Priletra.life.data.LIB.DokumentPfade, Priletra.life.data.LIB.Dokumentkategorien, "DokumentPfade.DokumentkategorienId = Dokumentkategorien.ID")]
    [WHERE(Priletra.life.data.LIB.Dokumentkategorien, "KategorieArt IN ", " (SELECT ID FROM @IDList3) ", " AND ", " #REPLACE1# ", " AND ", Priletra.life.data.LIB.Dokumentkategorien, "TechDatenGeloescht", " = 0 ", " AND ", Priletra.life.data.LIB.DokumenteMeta, "TechDatenGeloescht", " = 0 ", " AND ", Priletra.life.data.LIB.DokumentPfade, "TechDatenGeloescht", " = 0 ", " AND ", Priletra.life.data.LIB.Dokumente, "TechDatenGeloescht", " = 0 ")]
    public class UsedSpaceRest : Priletra.life.data.LoadClassBase
    {

        [COLUMN(Priletra.life.data.LIB.DokumenteMeta, "Groesse")]
        public long Groesse { get; set; }

        [COLUMN(Priletra.life.data.LIB.Dokumentkategorien, "KategorieArt")]
        public int KategorieArt { get; set; }

        [COLUMN(Priletra.life.data.LIB.DokumenteMeta, "ID")]
        public int MetaID { get; set; }

        [COLUMN(Priletra.life.data.LIB.Dokumente, "ID")]
        public int DokumentID { get; set; }

        [COLUMN(Priletra.life.data.LIB.Dokumente, "LinkID")]
        public int LinkID { get; set; }
    }

    /// <summary>
    /// Groups the rows by MetaID and Groesse, so a metadata row found by several sub-queries or
    /// under several parents counts once.
    /// </summary>
    [FROM(" #REPLACE2# ", "D")]
    [GROUPBY("MetaID, Groesse")]
    public class UsedSpaceGroupFilter : Priletra.life.data.LoadClassBase
    {
        public long Groesse { get; set; }
    }

    /// <summary>
    /// Sums the deduplicated sizes from UsedSpaceGroupFilter into a single total.
    /// </summary>
    [FROM(typeof(UsedSpaceGroupFilter), "D")]
    [WITHSUB(typeof(UsedSpaceBezID), "BezIDs")]
    [WITHSUB(typeof(UsedSpaceLinkArt), "LinkArts")]
    [WITHSUB(typeof(UsedSpaceRest), "RestIDs")]
    public class UsedSpaceClass : Priletra.life.data.LoadClassBase
    {
        /// <summary>
        /// The bigint conversion keeps the sum in 64-bit arithmetic, and COALESCE gives 0 instead
        /// of NULL when no document matches.
        /// </summary>
        [COLUMN("COALESCE(SUM(convert(bigint, Groesse)), 0)")]
        public long Groesse { get; set; }

        /// <summary>
        /// Null measures categories without a client, which the context label calls Global;
        /// otherwise it measures that client's categories. Opens and disposes its own context.
        /// </summary>
        public static long GetUsedSpace(int? MandantID)
        {
            using (var db = ConnectionManager.NewDataContext("Speicherplatzberechnung Verbrauch:[" + (MandantID == null ? "Global" : "Mandant") + "]"))
            {
                return Load<UsedSpaceClass>(db, IDListen:
                    [Raldero.Types.Attributes.PayAttribute.BezLibs, Raldero.Types.Attributes.PayAttribute.LinkArtLibs, Raldero.Types.Attributes.PayAttribute.RestLibs],
                    Replaces: [MandantID == null ? $"Dokumentkategorien.MandantenId Is NULL" : $"Dokumentkategorien.MandantenId = {MandantID}", Raldero.Types.Attributes.PayAttribute.LibSQLConditions]).First().Groesse;
            }
        }

        /// <summary>
        /// Used by UsedSpace and UsedSpaceGlobal; passes the id through
        /// QlDataContext.ExecuteFunction.
        /// </summary>
        public static long GetUsedSpaceSafe(int? MandantID)
        {
            return QlDataContext.ExecuteFunction<int?, Int64>(MandantID, x => GetUsedSpace(x));
        }

        /// <summary>
        /// Measures categories without a client plus those of every undeleted FirmenBase row, on
        /// the caller's context, which this method does not dispose.
        /// </summary>
        public static long GetUsedSpace(QlDataContext db)
        {
            return Load<UsedSpaceClass>(db, IDListen:
                [Raldero.Types.Attributes.PayAttribute.BezLibs, Raldero.Types.Attributes.PayAttribute.LinkArtLibs, Raldero.Types.Attributes.PayAttribute.RestLibs],
                Replaces: ["Dokumentkategorien.MandantenId Is NULL OR Dokumentkategorien.MandantenId IN (SELECT ID FROM QBASE.FirmenBase WHERE TechDatenGeloescht=0)", Raldero.Types.Attributes.PayAttribute.LibSQLConditions]).First().Groesse;
        }

        public static long GetUsedSpaceSafe(QlDataContext db)
        {
            return QlDataContext.ExecuteFunction<QlDataContext, Int64>(db, x => GetUsedSpace(x));
        }
    }

    /// <summary>
    /// For a contract, returns the licensed space in bytes as Item1 and the space used across its
    /// databases as Item2. Only undeleted databases flagged IstQL6 are opened, and each is counted,
    /// measured and disposed in turn.
    /// </summary>
    public static Tuple<System.Int64, System.Int64> GetLicenseSpace(Priletra.life.data.EntityClasses.Verträge Vertrag)
    {
        var List = Vertrag.PriletraDatenbanken
            .Where(db => db.IstQL6 && !db.TechDaten.Geloescht)
            .Select(db => ConnectionManager.NewDataContext("GetLicenseSpace", DatenbankenPage.GetConnectionString(db))).ToList();

        System.Int64 merk = 0;
        System.Int64 Used = 0;
        int TeilnahmeCounter = 0;
        int TeilnehmerCounter = 0;
        int BenutzerCounter = 0;
        // These flags look only at undeleted conditions and decide which counts are queried at
        // all.
        var TN = Vertrag.PriletraBedingungen.Any(b => !b.TechDaten.Geloescht && b.IstTnBedingung);
        var MA = Vertrag.PriletraBedingungen.Any(b => !b.TechDaten.Geloescht && b.IstMitarbeiterBedingung);
        var Bn = Vertrag.PriletraBedingungen.Any(b => !b.TechDaten.Geloescht && b.IstBenutzerBedingung);

        foreach (var db in List)
        {
            if (TN)
            {
                // Counters add up over all contract databases, so the licence covers their
                // combined active participations.
                TeilnahmeCounter += db.Teilnehmer.Join(db.Teilnahmeverlauf, t => t.ID, t => t.TeilnehmerID, (tn, t) => new { tn, t })
                              .Where(t => t.t.TechDaten.Geloescht == false && t.tn.TechDaten.Geloescht == false && t.t.Auftrag.TechDaten.Geloescht == false && t.t.Auftrag.Mandant.TechDaten.Geloescht == false && t.t.Status == 0)
                              .Select(t => t.tn).Count();//Status==0 Bedeutet Teilnehmer Aktiv
            }
            if (MA)
            {
                // Employee rows joined to active participations; an employee with two active rows
                // counts twice.
                TeilnehmerCounter += db.Mitarbeiter
                    .Join(db.Teilnahmeverlauf, t => t.ID, tv => tv.TeilnehmerID, (t, tv) => new { t, tv })
                    .Where(x => x.t.TechDaten.Geloescht == false && x.t.Mandant.TechDaten.Geloescht == false && x.tv.Status == 0)
                    .Select(x => x.t).Count();//Status==0 Bedeutet Teilnehmer Aktiv
            }

            if (Bn)
            {
                BenutzerCounter = 0;
            }

            // Each database contributes the usage of client-less categories and those of its
            // undeleted clients.
            Used += UsedSpaceClass.GetUsedSpaceSafe(db);

            db.Dispose();
        }

        // Each condition adds a term for every flag it has set, so a condition with several flags
        // adds several terms. A participant condition with 10 MB, 50 licences and 80 active
        // participations adds 10 * max(50, 80) = 800 MB.
        foreach (var Bedingung in Vertrag.PriletraBedingungen)
        {
            if (Bedingung.IstTnBedingung)
            {
                merk = merk + (System.Int64)Bedingung.Speicherplatz * System.Math.Max(Bedingung.AnzahlLizenzen ?? 0, TeilnahmeCounter);
            }
            if (Bedingung.IstMitarbeiterBedingung)
            {
                merk = merk + (System.Int64)Bedingung.Speicherplatz * System.Math.Max(Bedingung.AnzahlLizenzen ?? 0, TeilnehmerCounter);
            }
            if (Bedingung.IstBenutzerBedingung)
            {
                merk = merk + (System.Int64)Bedingung.Speicherplatz * System.Math.Max(Bedingung.AnzahlLizenzen ?? 0, BenutzerCounter);
            }
            // Fixed quantity: rate times licences, with no comparison against usage; a missing
            // AnzahlLizenzen counts as 0.
            if (Bedingung.IstStoBedingung)
            {
                merk = merk + (System.Int64)Bedingung.Speicherplatz * (Bedingung.AnzahlLizenzen ?? 0);
            }
            // Adds the condition's megabytes once.
            if (Bedingung.IstAktivBedingung)
            {
                merk = merk + (System.Int64)Bedingung.Speicherplatz;
            }
        }

        // Converts megabytes to bytes at 1,048,576 per MB, so 800 MB becomes 838,860,800 bytes.
        return new Tuple<System.Int64, System.Int64>((System.Int64)Math.Round((decimal)(merk * 1048576)), Used);
    }

    //Speicherplatzkontrolle
    public static bool ShowWarnMessage => App.ClientDbSettings.LIBShowWarn;
    /// <summary>
    /// Shows a warning when usage nears or exceeds the quota, and only when LIBShowWarn is set.
    /// Postbox checks compare global usage with PostfachSize at a fixed 80 % mark. Client checks
    /// compare UsedSpace with MandantOnlineLibrarySize at LIBWarnFactor percent.
    /// </summary>
    public static void CheckSpaceAvailable(bool IsMitarbeiterPostfach)
    {
        if (ShowWarnMessage)
        {
            System.Int64 Used;
            System.Int64 Max;
            if (IsMitarbeiterPostfach)
            {
                Used = UsedSpaceGlobal;
                Max = PostfachSize;
                // With Max 1,000, Used 850 shows the near-limit message, Used 1,100 the exceeded
                // one, and Used 800 nothing.
                if (Max * 0.8 < Used)
                {
                    if (Max < Used)
                    {
                        Msg.ShowThread("Mitarbeiter-Postfachs", "Speicherplatz verbraucht", "Sie haben den diesem Mitarbeiter-Postfach zugewiesenen Speicherplatz überschritten. Geben Sie Speicherplatz frei oder sprechen Sie mit Ihrem Administrator, sodass dieser die zugewiesenen Speicherkapazitäten anpassen kann", MsgButtons.OK, MsgIcons.Warning);
                    }
                    else
                    {
                        Msg.ShowThread("Mitarbeiter-Postfachs", "Speicherplatz bald verbraucht", "Der dem Mitarbeiter-Postfach zugewiesenen Speicherplatz wird demnächst überschritten sein, geben Sie Speicherplatz frei oder sprechen Sie mit Ihrem Administrator das dieser die zugewiesenenen Speicherkapazitäten anpasst", MsgButtons.OK, MsgIcons.Warning);
                    }
                }
            }
            else
            {
                Used = UsedSpace;
                // A factor of 1 or less is taken as a fraction and rewritten as a percentage in
                // the settings object, so 0.9 becomes 90 and later calls leave it. A factor of 1
                // becomes 100, so only the exceeded message can appear, while 0 stays 0 and any
                // usage triggers a warning.
                if (App.ClientDbSettings.LIBWarnFactor <= 1)
                {
                    App.ClientDbSettings.LIBWarnFactor *= 100;
                }
                // With a quota of 1,000,000 bytes and factor 90, the mark is 900,000: usage of
                // 950,000 gives the near-limit message and 1,050,000 the exceeded one.
                if (MandantOnlineLibrarySize * App.ClientDbSettings.LIBWarnFactor / 100 < Used)
                {
                    if (MandantOnlineLibrarySize < Used)
                    {
                        Msg.ShowThread("Online-Dokumentenbibliothek", "Speicherplatz verbraucht", "Sie haben den diesem Mandanten zugewiesenen Speicherplatz überschritten. Geben Sie Speicherplatz frei oder sprechen Sie mit Ihrem Administrator, sodass dieser die zugewiesenen Speicherkapazitäten anpassen kann", MsgButtons.OK, MsgIcons.Warning);
                    }
                    else
                    {
                        Msg.ShowThread("Online-Dokumentenbibliothek", "Speicherplatz bald verbraucht", "Der diesem Mandanten zugewiesenen Speicherplatz wird demnächst überschritten sein, geben Sie Speicherplatz frei oder sprechen Sie mit Ihrem Administrator das dieser die zugewiesenenen Speicherkapazitäten anpasst", MsgButtons.OK, MsgIcons.Warning);
                    }
                }
            }
        }
    }
}
