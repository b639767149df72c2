/*
 * Follows a Windows Installer verbose log while msiexec still writes it, turning selected lines
 * into InstallLogEntry values with German text and a percentage. MonitorAsync waits for the file
 * and passes each complete line to ProcessLine, which checks error lines first, then "Doing
 * action" lines, then the engine's termination line. Action lines drive a state machine over
 * CurrentPhase (Prep, Removal, Install): ClassifyAction picks the kind, the tables give targets
 * and texts, and the fields carry state between lines. The constructor deletes any existing log,
 * so the parser must exist before the installer starts writing.
 */
using Priletra.Setup.Helper.MSI.Enums;
using Priletra.Setup.Helper.MSI.Models;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Threading.Tasks;

namespace Priletra.Setup.Helper.MSI
{
    /// <summary>
    /// Parses a verbose Windows Installer log while the installation is still
    /// running and turns it into user-friendly progress.
    /// </summary>
    public sealed class MsiLogParser
    {
        /// <summary>
        /// Fixed at construction; MonitorAsync tails this path and stops early if the file
        /// disappears.
        /// </summary>
        private readonly string LogPath;
        /// <summary>
        /// How long MonitorAsync waits for the log to appear before returning without reporting
        /// anything; 30 seconds when the caller passes null.
        /// </summary>
        private readonly TimeSpan StartTimeout;

        // --- Patterns ----------------------------------------------------------

        /// <summary>"Doing action: InstallFiles..."</summary>
        private static readonly Regex ActionRegEx = new Regex(@"Doing action:\s+(?<name>[^\r\n.]+)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>"MainEngineThread is returning 0"</summary>
        private static readonly Regex TerminationRegEx = new Regex(@"MainEngineThread is returning (?<code>\d+)", RegexOptions.Compiled);

        /// <summary>
        /// Windows Installer error lines: "Installation failed", "Return value 16xx",
        /// "Fehlerstatus der Installation: 16xx" or "Return value 3".
        /// </summary>
        private static readonly Regex ErrorRegEx = new Regex(@"(Installation failed|Return value (?<code>16(0[1-9]|1[0-9]|2[0-9]|3[0-9]|40))|Fehlerstatus der Installation:\s*(?<code>16(0[1-9]|1[0-9]|2[0-9]|3[0-9]|40))|Return value 3)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>"=== Verbose logging stopped ..." marks the true end of the log.</summary>
        private static readonly Regex LoggingStoppedRegEx = new Regex(@"^=== Verbose logging stopped", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        // --- Live state --------------------------------------------------------
        private Phase CurrentPhase;
        /// <summary>
        /// A log can name the same prep action more than once; Add returning false makes the repeat
        /// fall through and yield no entry instead of a second Progress entry.
        /// </summary>
        private readonly HashSet<string> SeenPrep = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Set only when a removal action shows up during Prep; it moves the install band base from
        /// 30 to 50 so removal can use 10..50 first.
        /// </summary>
        private bool AnyRemovalSeen = false;
        /// <summary>
        /// Value attached to every entry. None of these fields is reset, so one instance serves one
        /// installation run.
        /// </summary>
        private int CurrentProgress = 0;

        // --- Lookup tables ----------------------------------------------------

        private readonly Dictionary<string, string> PhaseDescriptions = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            // Preparation
            ["CostInitialize"] = "Installation wird vorbereitet...",
            ["FileCost"] = "Benötigter Speicherplatz wird ermittelt...",
            ["CostFinalize"] = "Speicherplatzprüfung wird abgeschlossen...",

            // Source resolution
            ["ResolveSource"] = "Installationsquelle wird ermittelt...",

            // Final phase — install
            ["InstallValidate"] = "Installationsparameter werden überprüft...",
            ["InstallInitialize"] = "Installation wird gestartet...",
            ["ProcessComponents"] = "Komponenten werden verarbeitet...",
            ["InstallFiles"] = "Programmdateien werden kopiert...",
            ["WriteRegistryValues"] = "Systemeinträge werden aktualisiert...",
            ["InstallServices"] = "Dienste werden installiert...",
            ["StartServices"] = "Dienste werden gestartet...",
            ["CreateShortcuts"] = "Verknüpfungen werden erstellt...",
            ["RegisterUser"] = "Benutzer wird registriert...",
            ["RegisterProduct"] = "Produkt wird registriert...",
            ["PublishFeatures"] = "Funktionen werden verfügbar gemacht...",
            ["PublishProduct"] = "Produkt wird im System verfügbar gemacht...",
            ["InstallFinalize"] = "Installation wird abgeschlossen...",
        };

        /// <summary>Prep-phase progress per action.</summary>
        private readonly Dictionary<string, int> PrepPct = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
        {
            ["CostInitialize"] = 2,
            ["FileCost"] = 5,
            ["CostFinalize"] = 8,
            ["InstallValidate"] = 10,
        };

        /// <summary>Final-phase offset over the install progress band.</summary>
        private readonly Dictionary<string, int> InstallOffset = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
        {
            ["InstallInitialize"] = 0,
            ["ProcessComponents"] = 5,
            ["InstallFiles"] = 15,
            ["WriteRegistryValues"] = 22,
            ["InstallServices"] = 26,
            ["StartServices"] = 28,
            ["CreateShortcuts"] = 30,
            ["RegisterUser"] = 32,
            ["RegisterProduct"] = 35,
            ["PublishFeatures"] = 38,
            ["PublishProduct"] = 42,
            ["InstallFinalize"] = 47,
        };

        // --- MSI exit codes / known Return-value meanings ------------------------

        internal static readonly Dictionary<int, string> ExitCodeMessages = new Dictionary<int, string>()
        {
            [0] = "Die Installation wurde erfolgreich abgeschlossen",
            [1601] = "Installationsdienst konnte nicht aufgerufen werden",
            [1602] = "Installation durch Benutzer abgebrochen",
            [1603] = "Allgemeiner schwerwiegender Fehler bei der Installation",
            [1604] = "Installation ausstehend – Starten Sie das System neu",
            [1605] = "Produkt ist nicht installiert",
            [1606] = "Feature nicht vorhanden",
            [1607] = "Komponente nicht vorhanden",
            [1608] = "Unbekannte Eigenschaft",
            [1609] = "Handle ist ungültig",
            [1610] = "Daten fehlen",
            [1611] = "Entfernen des Produkts fehlgeschlagen",
            [1612] = "Installationsquelle konnte nicht gefunden werden",
            [1613] = "Die Installation ist nicht für diese Windows-Version gültig",
            [1614] = "Produkt ist bereits entfernt",
            [1615] = "Tabelle ist ungültig",
            [1616] = "Datenformat ist falsch",
            [1617] = "Daten sind ungültig",
            [1618] = "Eine andere Installation wird gerade ausgeführt",
            [1619] = "Die Installationsdaten konnten nicht geöffnet werden",
            [1620] = "Die Installationsdaten konnten nicht gelesen werden",
            [1621] = "Fehler beim Starten der Windows-Installation",
            [1622] = "Fehler beim Öffnen der Installationsprotokolldatei",
            [1623] = "Ungültiger Sprachcode",
            [1624] = "Ungültige Kommandosyntax",
            [1625] = "Diese Aktion erfordert Administratorrechte",
            [1626] = "Funktion konnte nicht ausgeführt werden",
            [1627] = "Fehler in den benutzerdefinierten Aktionen",
            [1628] = "Skriptbasierte Installation fehlgeschlagen",
            [1629] = "Fehler beim Datensignaturvorgang",
            [1630] = "Ungültige Kommandozeile",
            [1631] = "Fehlende Daten für benutzerdefinierte Aktion",
            [1632] = "Temporäres Verzeichnis konnte nicht verwendet werden",
            [1633] = "Plattform nicht unterstützt",
            [1634] = "Komponente ist nicht aufgerufen worden",
            [1635] = "Fehlerhafte oder beschädigte MSI-Datei",
            [1636] = "Ungültiges Paketformat",
            [1637] = "Fehler beim Validieren des MSI-Pakets",
            [1638] = "Diese Version des Produkts ist bereits installiert",
            [1639] = "Ungültige Befehlszeilenoption",
            [1640] = "Installation im interaktiven Modus erforderlich",
            // Success codes that require a restart.
            [1641] = "Installation erfolgreich – Neustart wird initiiert",
            [3010] = "Installation erfolgreich – Ein Neustart ist erforderlich",
        };

        /// <summary>
        /// Coarse category that ClassifyAction assigns to an action name; ProcessLine combines it
        /// with CurrentPhase to pick a target and a text.
        /// </summary>
        private enum ActionKind
        {
            Other,
            Prep,    // ≤10%
            Removal, // 10..50%
            Install, // 30..47/50..100%
        }

        /// <exception cref="ArgumentNullException">logPath is null.</exception>
        public MsiLogParser(string logPath, TimeSpan? startTimeout = null)
        {
            LogPath = logPath ?? throw new ArgumentNullException(nameof(logPath));
            // Start each run clean: a stale log from a previous run would
            // otherwise be read as the result of this run.
            if (File.Exists(LogPath))
            {
                // Because of this delete, create the parser before msiexec starts with this log
                // path; deleting later would remove the live log.
                File.Delete(LogPath);
            }
            StartTimeout = startTimeout ?? TimeSpan.FromSeconds(30);
        }

        /// <summary>
        /// Tails <see cref="LogPath"/> with FileShare.ReadWrite until MainEngineThread
        /// terminates, then reports the final exit code.
        /// </summary>
        public async Task MonitorAsync(Action<InstallLogEntry> report, CancellationToken ct)
        {
            // Cancellation raised by Task.Delay or ReadAsync is caught below, so cancelling makes
            // MonitorAsync return normally instead of throwing.
            try
            {
                // Wait (up to StartTimeout) for Windows Installer to start writing the log.
                DateTime until = DateTime.UtcNow + StartTimeout;
                // Polls every 200 ms; on timeout or cancellation it returns with no entry
                // reported, so the caller gets silence rather than an error.
                while (!File.Exists(LogPath))
                {
                    if (ct.IsCancellationRequested) return;
                    if (DateTime.UtcNow >= until) return;
                    await Task.Delay(200, ct).ConfigureAwait(false);
                }

                // FileShare.ReadWrite is needed because Windows Installer keeps the file open for
                // writing while it is read here.
                await using FileStream fs = new FileStream(LogPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                using StreamReader sr = new StreamReader(fs, detectEncodingFromByteOrderMarks: true);
                // Holds a partial line between reads, so a line flushed in pieces is handed on
                // only once its newline has arrived.
                StringBuilder pending = new StringBuilder();

                while (!ct.IsCancellationRequested)
                {
                    // Stop if the log file has been deleted.
                    if (!File.Exists(LogPath)) break;

                    string? line = await ReadCompleteLineAsync(sr, pending, ct).ConfigureAwait(false);
                    // Null means no complete line yet; the reader stays at the current end, so
                    // after 250 ms the next read continues with newly written text.
                    if (line == null)
                    {
                        await Task.Delay(250, ct).ConfigureAwait(false);
                        continue;
                    }

                    // "Verbose logging stopped" is the true, final line of the file.
                    if (LoggingStoppedRegEx.IsMatch(line)) break;

                    InstallLogEntry? entry = ProcessLine(line);

                    if (entry != null)
                    {
                        report(entry);

                        // Error entries are reported but do not end the loop; only the final
                        // success or failure entry, the logging-stopped line, deletion of the file
                        // or cancellation ends it.
                        if (entry.Type == InstallLogType.InstallationSuccess
                            || entry.Type == InstallLogType.InstallationFailed)
                        {
                            break;
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // Expected on cancellation.
            }
        }

        /// <summary>Translates one MSI log line into a user-friendly entry (or null if irrelevant).</summary>
        private InstallLogEntry? ProcessLine(string line)
        {
            // 1. Hard failures (reliable fatal indicator inside the log itself).
            Match error = ErrorRegEx.Match(line);
            // Errors are checked before actions, so a matching line never moves progress. Example:
            // "Return value 1603" captures 1603 and gives "Installation fehlgeschlagen –
            // Allgemeiner schwerwiegender Fehler bei der Installation (1603)"; "Return value 3"
            // has no code group and gives the generic text.
            if (error.Success)
            {
                Group codeGroup = error.Groups["code"];
                if (codeGroup.Success && int.TryParse(codeGroup.Value, out int code))
                {
                    return new InstallLogEntry(InstallLogType.Error, DescribeExit(code, success: false), CurrentProgress, code);
                }
                return new InstallLogEntry(InstallLogType.Error, "Installation fehlgeschlagen", CurrentProgress);
            }

            // 2. Action changed → classify by phase + action.
            Match actionMatch = ActionRegEx.Match(line);
            if (actionMatch.Success)
            {
                // The capture stops at the first '.' or line end, so "Doing action: InstallFiles."
                // yields "InstallFiles".
                string action = actionMatch.Groups["name"].Value.Trim();
                ActionKind kind = ClassifyAction(action);

                switch (CurrentPhase)
                {
                    case Phase.Prep:
                        // Entering Removal sets progress to at least 10.
                        if (kind == ActionKind.Removal)
                        {
                            AnyRemovalSeen = true;
                            CurrentPhase = Phase.Removal;
                            IncrementProgress(10);
                            return new InstallLogEntry(InstallLogType.Progress, "Vorherige Version wird entfernt...", CurrentProgress);
                        }
                        // Targets are 2, 5, 8 and 10. InstallValidate gets its own text, while
                        // CostInitialize, FileCost and CostFinalize all report the CostInitialize
                        // text.
                        if (PrepPct.TryGetValue(action, out int prepTarget) && SeenPrep.Add(action))
                        {
                            // Each prep action is counted only once.
                            IncrementProgress(prepTarget);
                            string prepMsg = action.Equals("InstallValidate", StringComparison.OrdinalIgnoreCase)
                                ? PhaseDescriptions["InstallValidate"]
                                : PhaseDescriptions["CostInitialize"];
                            return new InstallLogEntry(InstallLogType.Progress, prepMsg, CurrentProgress);
                        }
                        // InstallInitialize is in InstallOffset, so ClassifyAction returns Install
                        // for it; any other Install action during Prep, such as ResolveSource,
                        // reaches the null below.
                        if (kind == ActionKind.Install && action.Equals("InstallInitialize", StringComparison.OrdinalIgnoreCase))
                        {
                            // Clean install — single linear pass
                            CurrentPhase = Phase.Install;
                            int target = AnyRemovalSeen ? 50 : 30;
                            IncrementProgress(target);
                            return new InstallLogEntry(InstallLogType.Progress, PhaseDescriptions["InstallInitialize"], CurrentProgress);
                        }
                        return null;

                    case Phase.Removal:
                        if (kind == ActionKind.Removal)
                        {
                            // RemoveExistingProducts jumps straight to the top of the removal
                            // band.
                            if (action.Equals("RemoveExistingProducts", StringComparison.OrdinalIgnoreCase))
                            {
                                IncrementProgress(50);
                            }
                            else if (action.Contains("RemoveFiles", StringComparison.OrdinalIgnoreCase)
                                     || action.Contains("RemoveFolders", StringComparison.OrdinalIgnoreCase))
                            {
                                // Example: at 20 a RemoveFiles action targets min(48, 22) = 22;
                                // repeated file actions climb by 2 but stop at 48.
                                IncrementProgress(Math.Min(48, CurrentProgress + 2));
                            }
                            else if (action.Contains("Registry", StringComparison.OrdinalIgnoreCase)
                                     || action.Contains("Shortcuts", StringComparison.OrdinalIgnoreCase)
                                     || action.Contains("Services", StringComparison.OrdinalIgnoreCase)
                                     || action.StartsWith("Delete", StringComparison.OrdinalIgnoreCase))
                            {
                                // Capped lower than file actions: at 44 the target is 45, and from
                                // 45 on min returns 45, which IncrementProgress ignores.
                                IncrementProgress(Math.Min(45, CurrentProgress + 2));
                            }
                            else
                            {
                                IncrementProgress(Math.Min(50, CurrentProgress + 1));
                            }

                            // Keeps every removal-phase entry inside the 10..50 band.
                            CurrentProgress = Clamp(CurrentProgress, 10, 50);

                            string removalMsg = DescribeRemoval(action);

                            return new InstallLogEntry(InstallLogType.Progress, removalMsg, CurrentProgress);
                        }
                        // AnyRemovalSeen is always true in this phase, so the target here is 50,
                        // not 30.
                        if (kind == ActionKind.Install && action.Equals("InstallInitialize", StringComparison.OrdinalIgnoreCase))
                        {
                            // Removal → clean install pass
                            CurrentPhase = Phase.Install;
                            IncrementProgress(50);
                            return new InstallLogEntry(InstallLogType.Progress, PhaseDescriptions["InstallInitialize"], CurrentProgress);
                        }
                        // Other install actions before InstallInitialize report their text at
                        // unchanged progress and leave the phase at Removal.
                        if (kind == ActionKind.Install)
                        {
                            // In-place upgrade install pass
                            return new InstallLogEntry(InstallLogType.Progress, DescribeAction(action), CurrentProgress);
                        }
                        return null;

                    case Phase.Install:
                        // Example: InstallFiles after a removal gives 50 + 15 = 65, on a clean
                        // install 30 + 15 = 45; InstallFinalize reaches 97 or 77, and only the
                        // termination line sets 100.
                        if (kind == ActionKind.Install && InstallOffset.TryGetValue(action, out int offset))
                        {
                            int baseTarget = AnyRemovalSeen ? 50 : 30;
                            IncrementProgress(baseTarget + offset);
                            return new InstallLogEntry(InstallLogType.Progress, DescribeAction(action), CurrentProgress);
                        }
                        // A removal action during install creeps forward by 1, capped at 100.
                        if (kind == ActionKind.Removal)
                        {
                            IncrementProgress(Math.Min(100, CurrentProgress + 1));
                            return new InstallLogEntry(InstallLogType.Progress, DescribeRemoval(action), CurrentProgress);
                        }
                        // Any other action, including ResolveSource, CreateFolders and Other
                        // kinds, still reports a text (mapped or "<name> wird ausgeführt...")
                        // without moving progress.
                        return new InstallLogEntry(InstallLogType.Progress, DescribeAction(action), CurrentProgress);
                }
            }

            // 3. Termination marker → final result.
            Match term = TerminationRegEx.Match(line);
            // Codes 0, 1641 and 3010 count as success and every other code as failure; both
            // outcomes set progress to 100. Example: "MainEngineThread is returning 1618" gives
            // InstallationFailed with the 1618 text.
            if (term.Success && int.TryParse(term.Groups["code"].Value, out int exitCode))
            {
                CurrentProgress = 100;
                bool success = exitCode == 0 || exitCode == 1641 || exitCode == 3010;
                return new InstallLogEntry(success ? InstallLogType.InstallationSuccess : InstallLogType.InstallationFailed,
                    DescribeExit(exitCode, success),
                    100,
                    exitCode);
            }

            return null;
        }

        /// <summary>Classifies an action name for phase tracking and target selection.</summary>
        private ActionKind ClassifyAction(string action)
        {
            if (string.IsNullOrWhiteSpace(action)) return ActionKind.Other;

            // Prep is tested first, so InstallValidate is Prep even though it also has a
            // description.
            if (PrepPct.ContainsKey(action))
                return ActionKind.Prep;

            // Removal phase trigger
            if (action.Equals("RemoveExistingProducts", StringComparison.OrdinalIgnoreCase))
                return ActionKind.Removal;

            // Because of these prefix checks, the Contains list below only matters for names where
            // those words appear after the start.
            if (action.StartsWith("Remove", StringComparison.OrdinalIgnoreCase)) return ActionKind.Removal;
            if (action.StartsWith("Unregister", StringComparison.OrdinalIgnoreCase)) return ActionKind.Removal;
            if (action.StartsWith("Unpublish", StringComparison.OrdinalIgnoreCase)) return ActionKind.Removal;
            if (action.StartsWith("Delete", StringComparison.OrdinalIgnoreCase)) return ActionKind.Removal;
            if (action.StartsWith("StopProcess", StringComparison.OrdinalIgnoreCase)) return ActionKind.Removal;

            string lower = action.ToLowerInvariant();
            if (lower.Contains("removefiles") || lower.Contains("removefolders")
                || lower.Contains("removeregistryvalues") || lower.Contains("removeshortcuts")
                || lower.Contains("removeenvironmentstrings") || lower.Contains("unregistertypelibraries")
                || lower.Contains("unregistercomplus") || lower.Contains("unpublishfeatures")
                || lower.Contains("removeinivalues"))
                return ActionKind.Removal;

            // Final-phase install wave
            if (InstallOffset.ContainsKey(action)
                || action.Equals("ResolveSource", StringComparison.OrdinalIgnoreCase)
                || action.Equals("CreateFolders", StringComparison.OrdinalIgnoreCase))
                return ActionKind.Install;

            return ActionKind.Other;
        }

        /// <summary>Increment progress to target if target exceeds current value.</summary>
        private void IncrementProgress(int target)
        {
            // Targets equal to or below the current value are ignored, so actions arriving out of
            // order never lower the value through this method.
            if (target > CurrentProgress) CurrentProgress = target;
        }

        /// <summary>
        /// Example: Clamp(55, 10, 50) is 50 and Clamp(5, 10, 50) is 10.
        /// </summary>
        private int Clamp(int v, int min, int max) => v < min ? min : (v > max ? max : v);

        /// <summary>Returns the next newline-terminated line, or null while only a partial line is available.</summary>
        private static async Task<string?> ReadCompleteLineAsync(StreamReader sr, StringBuilder pending, CancellationToken ct)
        {
            // Reads one character at a time so it stops exactly at '\n'; TrimEnd drops the '\r' of
            // CRLF endings. At the current end of file ReadAsync returns 0 and the partial text
            // stays in pending for the next call.
            char[] one = new char[1];
            while (await sr.ReadAsync(one.AsMemory(), ct).ConfigureAwait(false) > 0)
            {
                if (one[0] == '\n')
                {
                    string line = pending.ToString().TrimEnd('\r');
                    pending.Clear();
                    return line;
                }
                pending.Append(one[0]);
            }
            return null;
        }

        private string DescribeExit(int code, bool success)
        {
            // Codes missing from the table fall back to a generic text. On failure the prefix and
            // code are added, e.g. 1625 becomes "Installation fehlgeschlagen – Diese Aktion
            // erfordert Administratorrechte (1625)".
            string msg = ExitCodeMessages.GetValueOrDefault(code, "Unbekannter Fehler bei der Installation");
            return success ? msg : $"Installation fehlgeschlagen – {msg} ({code})";
        }

        private string DescribeAction(string action)
        {
            if (PhaseDescriptions.TryGetValue(action, out string found))
            {
                return found;
            }
            else
            {
                // Example: an unmapped "CreateFolders" becomes "CreateFolders wird ausgeführt...".
                return action + " wird ausgeführt...";
            }
        }

        private string DescribeRemoval(string action)
        {
            // Map common removal action names to friendly descriptions
            string lower = action.ToLowerInvariant();
            // Checks run in order and the first hit wins: "RemoveFiles" matches "file",
            // "RemoveShortcuts" matches "shortcut", and "UnregisterTypeLibraries" matches "reg"
            // inside "unregister".
            if (lower.Contains("service")) return "Dienste werden entfernt...";
            if (lower.Contains("file") || lower.Contains("folder")) return "Dateien und Ordner werden entfernt...";
            if (lower.Contains("registry") || lower.Contains("reg")) return "Systemeinträge werden bereinigt...";
            if (lower.Contains("shortcut")) return "Verknüpfungen werden entfernt...";
            return "Vorherige Version wird entfernt...";
        }
    }
}
