/*
 * Handles the main window's commands. It logs each executed command with its parameters and
 * narrows CanExecute in two ways: by the licensed modules a command requires and by the current
 * user's rights. It also holds the handlers that open pages, copy page links and end online
 * document editing. The license check and the rights check share LicenseResultList, a per-command
 * cache of the LicenseData attribute and the command name; whichever check meets a command first
 * adds its entry. CheckRights compares rights timestamps with lastchange and, when it finds newer
 * entries, raises CanExecuteChanged for all command groups so both checks run again.
 */
using QS.Types;
using Priletra.connect.Managers;
using Priletra.connect.ProcessHelper;
using Priletra.connect.TeilnehmerHelper;
using Priletra.emaw.Core;
using Priletra.life.Aw;
using Priletra.life.Content.BBB;
using Priletra.life.Content.BildPublish;
using Priletra.life.Content.BPaG;
using Priletra.life.Content.Consult;
using Priletra.life.Content.Dashboard;
using Priletra.life.Content.Doku;
using Priletra.life.Content.Doku.Markierungen;
using Priletra.life.Content.Doku.Praktika.Views;
using Priletra.life.Content.Foerderung;
using Priletra.life.Content.Orga.Aufgaben;
using Priletra.life.Content.Orga.Ressourcen;
using Priletra.life.Content.Personen.WeitereInfos.Views;
using Priletra.life.Content.Stammdaten;
using Priletra.life.Content.Support;
using Priletra.life.Content.Uebergaben;
using Priletra.life.Contracts;
using Priletra.life.Contracts.TnFilter;
using Priletra.life.data.EntityClasses;
using Priletra.life.Infrastructure;
using Priletra.life.Infrastructure.Events;
using static Priletra.life.Licensing;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;
using Priletra.life.Managers.Statusverfolgung;
using Priletra.life.Navigation;
using Priletra.life.Printing;
using Priletra.life.Types;
using Priletra.life.Types.Entities;
using Priletra.life.Types.Web;
using Priletra.life.UI.Components.RecordView;
using Priletra.life.UI.Others;
using Priletra.Navigator;
using Raldero.Components.Dialogs;
using Raldero.Components.MsgBoxes;
using Raldero.Components.RichEdit;
using Raldero.Components.Utilities;
using Raldero.Types.Enums;
using System.Collections;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using User = Priletra.life.data.EntityClasses.User;

namespace Priletra.life;

/// <summary>
/// Stellt die Kommandos der MainWindow bereit.
/// </summary>
public static partial class MainCommands
{
    #region Events
    /// <summary>
    /// Loggt die Ausführung eines Command.
    /// </summary>
    /// <param name="sender">Der auslösende Sender.</param>
    /// <param name="e">Die auslösenden Argumente.</param>
    public static void LogCommand(object sender, PriletraCommandExecutedEventArgs e)
    {
        // The wait cursor is set at once, and its reset is queued at SystemIdle priority. The
        // cursor therefore stays visible until the dispatcher has worked through everything of
        // higher priority that the command queued.
        Mouse.OverrideCursor = Cursors.Wait;
        Application.Current.Dispatcher.BeginInvoke(new Action(() => Mouse.OverrideCursor = null), DispatcherPriority.SystemIdle);
        // The cast expects every logged command to be a PriletraCommand; any other ICommand throws
        // InvalidCastException here.
        var command = (PriletraCommand)e.Command!;
        string commandtext;
        if (!string.IsNullOrWhiteSpace(command.Name))
        {
            // Only the text before the first '|' is logged, e.g. a Name of "Stammdaten|Extra" logs
            // as "Stammdaten".
            commandtext = command.Name.Split('|')[0];
        }
        else
        {
            // First throws InvalidOperationException if InstanceList holds no match for ==; the
            // "unknown command" text is used only when the matched entry's Name is null.
            commandtext = PriletraCommand.InstanceList.First(x => x == e.Command)?.Name ?? "unknown command";
        }
        // A leading '#' is dropped from the logged name, e.g. "#Refresh" becomes "Refresh".
        if (commandtext.StartsWith("#"))
        {
            commandtext = commandtext[1..];
        }
        // Text zusammenbauen
        if (e.Parameter != null)
        {
            // A non-enumerable parameter, or an enumerable with at least one item, is written out;
            // an empty enumerable falls through to "(ohne Parameter)". A string counts as
            // IEnumerable, so "abc" logs as "(a,b,c)" and "" logs as "(ohne Parameter)".
            if (e.Parameter is not IEnumerable enumerable || enumerable.GetEnumerator().MoveNext())
            {
                var parameter = "(";

                if (e.Parameter is IEnumerable list)
                {
                    foreach (var item in list)
                    {
                        parameter += (item == null ? "Nothing" : item.ToString()) + ",";
                    }
                    // Replaces the trailing comma with ")". For example, the items 1 and null give
                    // "(1,Nothing)". The comma always exists because the check above guarantees at
                    // least one item.
                    parameter = parameter[..^1] + ")";
                }
                else
                {
                    // This assignment overwrites the "(" set above, so a scalar is appended
                    // without parentheses: parameter 5 on command "Stammdaten" logs "Stammdaten5".
                    parameter = e.Parameter == null ? "Nothing" : e.Parameter.ToString();
                }
                Log.Info($"MainWindow - Command: {commandtext}{parameter}");
                return;
            }
        }
        Log.Info($"MainWindow - Command: {commandtext}(ohne Parameter)");
    }

    /// <summary>
    /// Wird aufgerufen, wenn auf ein Command geprüft wird.
    /// </summary>
    /// <param name="sender">Der auslösende Sender.</param>
    /// <param name="e">Die auslösenden Argumente.</param>
    public static void CheckLicenseCanExecute(object sender, PriletraCommandCanExecuteRoutedEventArgs e)
    {
        // Another handler has already refused the command; this check can only turn CanExecute
        // off, never on.
        if (!e.CanExecute)
        {
            return;
        }

        LicenseData? license;
        // The cache is keyed by command instance, so the attribute is read by reflection once per
        // command, and CheckRightsCanExecute reuses the entry.
        if (LicenseResultList.TryGetValue(e.Command, out Tuple<LicenseData, string>? value))
        {
            license = value.Item1;
        }
        else
        {
            // The attribute is read without inherited lookup. A command class without it caches a
            // null LicenseData (the ! only silences the compiler), so later lookups also return
            // null and skip the license gate.
            license = e.Command.GetType().GetCustomAttribute(typeof(LicenseData), false) as LicenseData;
            LicenseResultList.Add(e.Command, new Tuple<LicenseData, string>(license!, e.Command.Name));
        }

        // Commands without a LicenseData attribute are not license-gated, even when no user is
        // logged in.
        if (license == null)
        {
            return;
        }
        // A license-gated command is disabled while no user is logged in.
        if (MainModule.ActUser is null)
        {
            e.CanExecute = false;
            return;
        }
        // NeededModule is an any-of list: one licensed module is enough, and a list with none
        // licensed (or an empty list) disables the command.
        if (license.NeededModule != null)
        {
            if (!license.NeededModule.Where(m => Licensing.IsLicensed(m)).Any())
            {
                e.CanExecute = false;
                return;
            }
        }

        // This branch covers the participant context: Teilnehmer mode with no active person or an
        // active Teilnehmer, or Maßnahmen mode with no active person or an active Fall.
        // TnNeededModule is checked first: one licensed entry enables the command and skips all
        // staff checks. If no Tn module is licensed, the command is disabled only when
        // MaNeededModule is non-empty; otherwise it stays enabled.
        if (TeilnehmerFilter.TnFilterListe.CurrentPersonType == PersonenFilterMode.Teilnehmer && (!MainModule.TeilnehmerOperations.HasActive || MainModule.TeilnehmerOperations.GetActive().IsTeilnehmer) || TeilnehmerFilter.TnFilterListe.CurrentPersonType == PersonenFilterMode.Massnahmen && (!MainModule.TeilnehmerOperations.HasActive || MainModule.TeilnehmerOperations.GetActive().IsFall))
        {
            if (license.TnNeededModule != null && license.TnNeededModule.Any())
            {
                if (license.TnNeededModule.Where(m => Licensing.IsLicensed(m)).Any())
                {
                    return;
                }
                else if (license.MaNeededModule != null && license.MaNeededModule.Any())
                {
                    e.CanExecute = false;
                    return;
                }
            }
            else if (license.MaNeededModule != null && license.MaNeededModule.Any())
            {
                e.CanExecute = false;
                return;
            }
        }
        else
        {
            // This mirrors the participant rules for Personal mode with no active person or an
            // active Mitarbeiter. MaNeededModule decides first, and a command that lists only Tn
            // modules is disabled here.
            if (TeilnehmerFilter.TnFilterListe.CurrentPersonType == PersonenFilterMode.Personal && (!MainModule.TeilnehmerOperations.HasActive || MainModule.TeilnehmerOperations.GetActive().IsMitarbeiter))
            {
                if (license.MaNeededModule != null && license.MaNeededModule.Any())
                {
                    if (license.MaNeededModule.Where(m => Licensing.IsLicensed(m)).Any())
                    {
                        return;
                    }
                    else if (license.TnNeededModule != null && license.TnNeededModule.Any())
                    {
                        e.CanExecute = false;
                        return;
                    }
                }
                else if (license.TnNeededModule != null && license.TnNeededModule.Any())
                {
                    e.CanExecute = false;
                    return;
                }
            }
            // The Mitglied rule stands apart: a non-empty MglNeededModule with no licensed entry
            // disables the command, and a null or empty list adds no restriction. Other mode and
            // person combinations reach the end unchanged.
            if (TeilnehmerFilter.TnFilterListe.CurrentPersonType == PersonenFilterMode.Mitglied && (!MainModule.TeilnehmerOperations.HasActive || MainModule.TeilnehmerOperations.GetActive().IsMitglied))
            {
                if (license.MglNeededModule != null && license.MglNeededModule.Any())
                {
                    if (!license.MglNeededModule.Where(m => Licensing.IsLicensed(m)).Any())
                    {
                        e.CanExecute = false;
                        return;
                    }
                }
            }

        }
    }

    /// <summary>
    /// Wird aufgerufen, wenn auf ein Command geprüft wird.
    /// </summary>
    /// <param name="sender">Der auslösende Sender.</param>
    /// <param name="e">Die auslösenden Argumente.</param>
    public static void CheckRightsCanExecute(object sender, PriletraCommandCanExecuteRoutedEventArgs e)
    {
        // The rights check also only narrows a CanExecute that is still true.
        if (!e.CanExecute)
        {
            return;
        }

        string? @cmd;
        // Item2 holds the command name recorded when the cache entry was created, whether that was
        // here or in CheckLicenseCanExecute.
        if (LicenseResultList.TryGetValue(e.Command, out Tuple<LicenseData, string>? value))
        {
            cmd = value.Item2;
        }
        else
        {
            // This fills the shared cache exactly as the license check does, so the later check
            // finds the entry and Add does not meet a duplicate key.
            var license = e.Command.GetType().GetCustomAttribute(typeof(LicenseData), false) as LicenseData;
            LicenseResultList.Add(e.Command, new Tuple<LicenseData, string>(license!, e.Command.Name));
            cmd = e.Command.Name;
        }

        // Without a RightsGuard as the page manager's right manager, no rights are checked and
        // CanExecute stays as it came in.
        var rm = MainWindow.PageManager.RightManager as RightsGuard;

        if (rm != null)
        {
            // Commands in WithParameter are checked per parameter value under the key
            // "Name:Value", e.g. "Statistik:Herkunftsstatistik"; a null parameter yields "Name:".
            // All other commands are checked by name alone, always against page "MainWindow" and
            // zuständigkeit Standard.
            e.CanExecute = WithParameter.Contains(e.Command) ? rm.AllowCommand("MainWindow", cmd + ":" + e.Parameter?.ToString(), PageRightZuständigkeitart.Standard) : rm.AllowCommand("MainWindow", cmd, PageRightZuständigkeitart.Standard);
        }
    }
    #endregion

    /// <summary>
    /// Client admins return at once. For other users, any MainWindow right created or deleted after
    /// lastchange moves lastchange forward and forces every command to re-query CanExecute.
    /// Example: lastchange 10:00 and a right deleted at 10:05 trigger a refresh, and an immediate
    /// second call with no newer change does nothing.
    /// </summary>
    public static void CheckRights()
    {
        if (MainModule.ActUser?.IsClientAdmin == true)
        {
            return; // Admin
        }
        // The ! suppresses only the nullable warning; the as-cast can still yield null, which the
        // check below handles.
        var rm = (MainWindow.PageManager.RightManager as RightsGuard)!;
        if (rm != null)
        {
            if (rm.GetPagePermissions("MainWindow").Any(x => x.Value.Rights.Any(y => y.TechDaten.ErstelltDatum > lastchange || (y.TechDaten.GeloeschtDatum.HasValue && y.TechDaten.GeloeschtDatum.Value > lastchange))))
            {
                // lastchange moves forward before the refresh, so the same changes do not trigger
                // again on the next call.
                lastchange = DateTime.Now;
                MainCommands.CommandsCanExecuteChanged(CommandGroups.All);
            }
        }
    }

    /// <summary>
    /// Maps the parameter text to a mailbox view of page type T. "emawmn" is the only case that
    /// leaves the switch, and it needs an Auftrag. Any unknown text opens PostfachPage with
    /// argument true instead of T.
    /// </summary>
    private static void OpenEmaw<T>(string Parameter)
        where T : PostfachPageBase
    {
        switch (Parameter)
        {
            case "archiv":
                MainWindow.PageManager.OpenPage(typeof(T), new object[] {EmawPostfachPagetyp.Archiv}, PostfachPageBase.GetTitle(EmawPostfachPagetyp.Archiv));
                return;
            case "emawtn":
                MainWindow.PageManager.OpenPage(typeof(T), new object[] {EmawPostfachPagetyp.EmawTN}, PostfachPageBase.GetTitle(EmawPostfachPagetyp.EmawTN));
                return;
            case "emawmn":
                break;
            case "emaw":
                MainWindow.PageManager.OpenPage(typeof(T), new object[] {EmawPostfachPagetyp.Emaw}, PostfachPageBase.GetTitle(EmawPostfachPagetyp.Emaw));
                return;
            case "error":
                // "error" passes two constructor arguments (the Emaw view plus
                // Postfachtyp.Fehler), and the title is built from the same pair.
                MainWindow.PageManager.OpenPage(typeof(T), new object[] {EmawPostfachPagetyp.Emaw, Postfachtyp.Fehler}, PostfachPageBase.GetTitle(EmawPostfachPagetyp.Emaw, Postfachtyp.Fehler));
                return;

            default:
                MainWindow.PageManager.OpenPage(typeof(PostfachPage), new object[] {true}, "EMAW-Postfach");
                return;
        }

        // Reached only for "emawmn". A loaded Auftrag is used directly; otherwise the user picks
        // one, it is loaded, and only then does the page open.
        if (AuftragContainer.HasAuftrag)
        {
            MainWindow.PageManager.OpenPage(typeof(T), new object[] {EmawPostfachPagetyp.Auftrag}, PostfachPageBase.GetTitle(EmawPostfachPagetyp.Auftrag));
        }
        else
        {
            Dialog.ShowSelectDialog<Auftraege>(typeof(AuftraegePage), "Auftrag auswählen", delegate(Auftraege ChoosenAuftrag)
            {
                // The page opens inside the load callback, so it never opens before the chosen
                // Auftrag has been loaded.
                AuftragContainer.LoadAuftragThenAction(ChoosenAuftrag.ID, delegate { MainWindow.PageManager.OpenPage(typeof(T), new object[] {EmawPostfachPagetyp.Auftrag}, PostfachPageBase.GetTitle(EmawPostfachPagetyp.Auftrag)); });
            }, new object[] { false });
        }
    }

    private static void NavigateLinkCopy(BasePage page, bool Alg = false)
    {
        // Alg selects the page's CreateRelLink instead of its CreateLink.
        string CreateLink = Alg ? page.CreateRelLink : page.CreateLink;

        // The clipboard gets two formats: plain text for any application, and a "QL_Link" object
        // carrying title and link that a paste target can ask for by that format name.
        DataObject dataObject = new DataObject();
        dataObject.SetData(DataFormats.Text, CreateLink);
        dataObject.SetData("QL_Link", new AdvancedRichEditControl.QLLink()
        {
            Titel = page.Title,
            Link = CreateLink
        });
        // This replaces the current clipboard contents. The single-argument overload does not ask
        // the system to keep the data after the application exits.
        System.Windows.Clipboard.SetDataObject(dataObject);
    }

    /// <summary>
    /// Wird ausgelöst, wenn das Command RefreshCanExecute ausgeführt wurde, und aktualisiert die Ausführbarkeit aller Commands sowie das Ribbon.
    /// </summary>
    private static void RefreshCanExecuteCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        // All commands re-query CanExecute before the ribbon is rebuilt, so the rebuilt ribbon
        // reflects the fresh enabled states.
        MainCommands.CommandsCanExecuteChanged(CommandGroups.All);
        MainWindow.ReinitializeRibbon(true);
    }

    /// <summary>
    /// Wird ausgelöst, wenn das Command OnlineFileOpen ausgeführt wurde.
    /// </summary>
    private static void OnlineFileOpenCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        // The parameter must be a FileCache; a null or other parameter throws here.
        var file = (OnlineDokumentCache.FileCache)e.Parameter!;
        Log.Info($"OnlineLib: Öffne Datei in Bearbeitung: DokumentID:{file.FileID} Dateiname:{file.Filename}");
        // Open needs a ref flag; the value it sets is not used afterwards.
        var isdummy = false;
        file.Open(ref isdummy);
    }

    /// <summary>
    /// Wird ausgelöst, wenn das Command OnlineFileUndo ausgeführt wurde.
    /// </summary>
    private static void OnlineFileUndoCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        // Without a FileCache parameter, every checked-out file is undone. The confirmation
        // appears only if at least one file changed: with 3 files and 1 changed, it names 3 files
        // and 1 changed file, and with none changed all are undone silently.
        if (e.Parameter is not OnlineDokumentCache.FileCache file)
        {
            var onlinefiles = OnlineDokumentCache.GetCOFiles;
            var anz = onlinefiles.Count(f => f.IsChanged);
            if (anz == 0 || Msg.Show(Resources.Strings.MainWindow_OnlineFileUndoCommandExecuted_Dokumentverwaltung, "Bearbeitung abbrechen", $"Möchten Sie die Bearbeitung von allen {onlinefiles.Length} Dateien abbrechen?<br/><br/>Alle etwaigen Änderungen an den {anz} veränderten Dateien gehen hierbei verloren.", MsgButtons.YesNo, MsgIcons.Question) == MsgResult.Yes)
            {
                // Dispatcher processing is suspended until the using block ends, so no queued UI
                // work runs between the individual undos.
                using (Dispatcher.CurrentDispatcher.DisableProcessing())
                {
                    foreach (var f in onlinefiles)
                    {
                        Log.Info($"OnlineLib: Abbruch Datei in Bearbeitung: DokumentID:{f.FileID} Dateiname:{f.Filename}");
                        f.Undo();
                    }
                }
            }
        }
        else if (!file.IsChanged || Msg.Show(Resources.Strings.MainWindow_OnlineFileUndoCommandExecuted_Dokumentverwaltung, "Bearbeitung abbrechen", "Möchten Sie die Bearbeitung der Datei<br/><br/>" + file.Filename + "<br/><br/>abbrechen?<br/><br/>Alle etwaigen Änderungen an der Datei gehen hierbei verloren.", MsgButtons.YesNo, MsgIcons.Question) == MsgResult.Yes)
        {
            // A single unchanged file is undone without asking; a changed one only after the user
            // answers Yes.
            Log.Info($"OnlineLib: Abbruch Datei in Bearbeitung: DokumentID:{file.FileID} Dateiname:{file.Filename}");
            file.Undo();
        }
    }

    /// <summary>
    /// Wird ausgelöst, wenn das Command OnlineFileCheckIn ausgeführt wurde.
    /// </summary>
    private static void OnlineFileCheckInCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        // For all checked-out files, the confirmation appears only if any file changed. Its text
        // names the file when exactly one is checked out and otherwise gives the count. Each file
        // is then checked in or undone on its own.
        if (e.Parameter is not OnlineDokumentCache.FileCache file)
        {
            var onlinefiles = OnlineDokumentCache.GetCOFiles;
            if (onlinefiles.Count(f => f.IsChanged) == 0 || Msg.Show(Resources.Strings.MainWindow_OnlineFileUndoCommandExecuted_Dokumentverwaltung, "Bearbeitung abschließen", $"Möchten Sie die Bearbeitung {(onlinefiles.Length == 1 ? "der Datei " + onlinefiles.First().Filename : $"der {onlinefiles.Length} Dateien")} abschließen?<br/><br/>Dabei wird die aktuelle Version der Dokumente so gespeichert, dass sie auch anderen Benutzern zur Verfügung steht.", MsgButtons.YesNo, MsgIcons.Question) == MsgResult.Yes)
            {
                foreach (var f in onlinefiles)
                {
                    // Update runs before IsChanged is read, so each decision uses the state after
                    // the refresh. Files that are unchanged or missing locally are undone, which
                    // also releases them.
                    f.Update();
                    if (f.IsChanged && File.Exists(f.FullPath))
                    {
                        Log.Info($"OnlineLib: Speicher Datei in Bearbeitung: DokumentID:{f.FileID} Dateiname:{f.Filename}");
                        f.CheckIn();
                    }
                    else
                    {
                        Log.Info($"OnlineLib: Abbruch Datei in Bearbeitung: DokumentID:{f.FileID} Dateiname:{f.Filename} - keine Änderung!");
                        f.Undo();
                    }
                }
            }
        }
        else
        {
            // A single file is checked in only if its local copy exists and it is changed or its
            // Version is -1; otherwise it falls through to Undo.
            file.Update();
            if (File.Exists(file.FullPath))
            {
                if (file.IsChanged || file.Version == -1)
                {
                    Log.Info($"OnlineLib: Speicher Datei in Bearbeitung: DokumentID:{file.FileID} Dateiname:{file.Filename}");
                    file.CheckIn();
                    return;
                }
            }
            // Reached when the local file is missing, or when it is unchanged and its Version is
            // not -1.
            Log.Info($"OnlineLib: Abbruch Datei in Bearbeitung: DokumentID:{file.FileID} Dateiname:{file.Filename} - keine Änderung!");
            file.Undo();
        }
    }

    #region StandardModule

    /// <summary>
    /// Wird ausgelöst, wenn das Command Stammdaten ausgeführt wurde.
    /// </summary>
    private static void StammdatenCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        // OpenPage takes the page type, the constructor arguments (here an empty collection
        // expression) and the tab title. Most handlers in this region differ only in these three
        // values.
        MainWindow.PageManager.OpenPage(typeof(SdPersonPage), [], SdPersonPage.GetTitel([]));
    }
    /// <summary>
    /// Wird ausgelöst, wenn das Command WeitereInfos ausgeführt wurde.
    /// </summary>
    private static void WeitereInfosCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        MainWindow.PageManager.OpenPage(typeof(TeilnehmerWeitereInfosPage), [], TeilnehmerWeitereInfosPage.GetTitel());
    }
    /// <summary>
    /// Wird ausgelöst, wenn das Command Ressourcenzuweisung ausgeführt wurde.
    /// </summary>
    private static void RessourcenZuweisungCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        // This handler goes through NavigationProvider instead of PageManager and passes a booking
        // parameter that selects the measures calendar mode.
        NavigationProvider.NavigateToPage<ResourceBookingPage>("Ressourcen-Buchungen", Params: [new BookingViewParameter(ResourceBookingPageMode.MassnahmenCalendar)]);
    }
    /// <summary>
    /// Wird ausgelöst, wenn das Command AnwesenheitTN ausgeführt wurde.
    /// </summary>
    private static void AnwesenheitTnCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        MainWindow.PageManager.OpenPage(typeof(TeilnehmerAnwesenheit), [], TeilnehmerAnwesenheit.GetTitel([]));
    }
    /// <summary>
    /// Wird ausgelöst, wenn das Command Maßnahmeeinstiegsliste ausgeführt wurde.
    /// </summary>
    private static void MaßnahmeeinstiegslisteCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        // The Einstieg and Ausstieg handlers share one page type; the PageModes argument and the
        // matching title are the only difference.
        MainWindow.PageManager.OpenPage(typeof(MaßnahmeEinstiegAusstiegPage), [MaßnahmeEinstiegAusstiegPage.PageModes.Einstieg], MaßnahmeEinstiegAusstiegPage.GetTitel(MaßnahmeEinstiegAusstiegPage.PageModes.Einstieg));
    }
    /// <summary>
    /// Wird ausgelöst, wenn das Command Maßnahmeausstiegsliste ausgeführt wurde.
    /// </summary>
    private static void MaßnahmeausstiegslisteCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        MainWindow.PageManager.OpenPage(typeof(MaßnahmeEinstiegAusstiegPage), [MaßnahmeEinstiegAusstiegPage.PageModes.Ausstieg], MaßnahmeEinstiegAusstiegPage.GetTitel(MaßnahmeEinstiegAusstiegPage.PageModes.Ausstieg));
    }
    /// <summary>
    /// Wird ausgelöst, wenn das Command TeilnehmerListe ausgeführt wurde.
    /// </summary>
    private static void TeilnehmerListeCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        MainWindow.PageManager.OpenPage(typeof(TeilnehmerListen), [], TeilnehmerListen.GetTitel([]));
    }
    /// <summary>
    /// Wird ausgelöst, wenn das Command PraktikaListe ausgeführt wurde.
    /// </summary>
    private static void PraktikaListeCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        // This page gets a fixed title string instead of one from a title method.
        MainWindow.PageManager.OpenPage(typeof(TätigkeitenOverviewPage), [], "Übersicht: Praktische Tätigkeiten");
    }
    /// <summary>
    /// Wird ausgelöst, wenn das Command KategorieOverview ausgeführt wurde.
    /// </summary>
    private static void KategorieOverviewCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        MainWindow.PageManager.OpenPage(typeof(LabelingSummaryPage), [], LabelingSummaryPage.GetTitel());
    }
    /// <summary>
    /// Wird ausgelöst, wenn das Command HandlungsbedarfOverview ausgeführt wurde.
    /// </summary>
    private static void HandlungsbedarfOverviewCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        // AufgabenPage opens in Tn mode under the fixed title "Handlungsbedarfe".
        MainWindow.PageManager.OpenPage(typeof(AufgabenPage), [AufgabenPageModes.Tn], "Handlungsbedarfe");
    }
    /// <summary>
    /// Wird ausgelöst, wenn das Command ChangesOverview ausgeführt wurde.
    /// </summary>
    private static void ChangesOverviewCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        MainWindow.PageManager.OpenPage(typeof(ChangesOverviewPage), [], ChangesOverviewPage.GetTitle([]));
    }
    /// <summary>
    /// Wird ausgelöst, wenn das Command TeilnehmerZahlen ausgeführt wurde.
    /// </summary>
    private static void TeilnehmerZahlenCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        MainWindow.PageManager.OpenPage(typeof(TeilnehmerZahlenPage), [], TeilnehmerZahlenPage.getTitle([]));
    }
    /// <summary>
    /// Wird ausgelöst, wenn das Command Verlaufsbeobachtung ausgeführt wurde.
    /// </summary>
    private static void VerlaufsbeobachtungCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        // The parameter text selects the observation type; any other text throws
        // ArgumentException, and a null parameter throws NullReferenceException from ToString.
        switch (e.Parameter.ToString())
        {
            case "Verlaufsbeobachtung BvB":
                MainWindow.PageManager.OpenPage(typeof(VerlaufsbeobachtungPage), [VerlaufsbeobachtungPage.Beobachtungen.VerlaufsbeobachtungBVB], VerlaufsbeobachtungPage.getTitle(VerlaufsbeobachtungPage.Beobachtungen.VerlaufsbeobachtungBVB));
                break;
            case "Verlaufsbeobachtung abH":
                MainWindow.PageManager.OpenPage(typeof(VerlaufsbeobachtungPage), [VerlaufsbeobachtungPage.Beobachtungen.VerlaufsbeobachtungABH], VerlaufsbeobachtungPage.getTitle(VerlaufsbeobachtungPage.Beobachtungen.VerlaufsbeobachtungABH));
                break;
            case "Verlaufsbeobachtung allgemein":
                MainWindow.PageManager.OpenPage(typeof(VerlaufsbeobachtungPage), [VerlaufsbeobachtungPage.Beobachtungen.Verlaufsbeobachtung], VerlaufsbeobachtungPage.getTitle(VerlaufsbeobachtungPage.Beobachtungen.Verlaufsbeobachtung));
                break;

            default:
                throw new ArgumentException($"The mode {e.Parameter} is not supported by the VerlaufsbeobachtungsPage-Class");
        }
    }
    /// <summary>
    /// Wird ausgelöst, wenn das Command Vermittlungserfolg ausgeführt wurde.
    /// </summary>
    private static void VermittlungserfolgCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        // Vermittlungserfolg and Beendigungsbilanz open the same StatistikPage type with different
        // Statistiken values.
        MainWindow.PageManager.OpenPage(typeof(StatistikPage), [StatistikPage.Statistiken.Vermittlungserfolg], StatistikPage.getTitle(StatistikPage.Statistiken.Vermittlungserfolg));
    }
    /// <summary>
    /// Wird ausgelöst, wenn das Command Beendigungsbilanz ausgeführt wurde.
    /// </summary>
    private static void BeendigungsbilanzCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        MainWindow.PageManager.OpenPage(typeof(StatistikPage), [StatistikPage.Statistiken.Beendigungsbilanz], StatistikPage.getTitle(StatistikPage.Statistiken.Beendigungsbilanz));
    }
    /// <summary>
    /// Wird ausgelöst, wenn das Command Statistik ausgeführt wurde.
    /// </summary>
    private static void StatistikCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        // Only "Herkunftsstatistik" opens a page; any other non-null parameter is ignored without
        // feedback.
        if (e.Parameter.ToString() == "Herkunftsstatistik")
        {
            MainWindow.PageManager.OpenPage(typeof(StatistikMapPage), [StatistikMapPage.Statistiken.Herkunftsstatistik], StatistikMapPage.getTitle(StatistikMapPage.Statistiken.Herkunftsstatistik));
        }
    }
    #endregion
}
