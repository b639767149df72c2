/*
 * Refreshes command availability by groups of can-execute handlers, and provides file-transfer
 * tools that export the online document tree to disk, import a local folder into a tree node, and
 * copy or move local document folders between two tenant folders of the local store. Each tool
 * asks the user first, then shows a busy indicator. It runs the work through
 * ThreadHelper.BeginAsyncThenDispatcher and reports success or the caught exception in a
 * dispatcher callback. When a target file already exists, copy and move compare the two files by
 * CRC32 and place a differing version under a prefixed or numbered name instead of overwriting the
 * existing one. The helper classes at the end supply the tree root, the current client, the store
 * path and the file-name cleaning from which the tools build their paths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Mail;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.Win32;

using Raldero.Components;
using Raldero.Components.ControlExtensions;
using Raldero.Components.Dialogs;
using Raldero.Components.Nav;
using Raldero.Components.Threading;
using Raldero.Infrastructure.Extensions;
using Raldero.Types;
using Raldero.ai;

using Priletra.connect;

namespace Priletra.life {
	public static partial class MainCommands {
		/// <summary>
		/// Enabled when the command carries a parameter or when the online document cache reports
		/// files. It is re-queried through the DocumentCache group.
		/// </summary>
		private static void OnlineFileCanExecute(object sender, PriletraCommandCanExecuteRoutedEventArgs e) {
			e.CanExecute = e.Parameter != null || OnlineDokumentCache.HasCOFiles;
		}

		/// <summary>
		/// Keeps a command disabled at all times. The All group still raises a refresh for this
		/// handler, so bound controls query it again.
		/// </summary>
		private static void NeverCanExecute(object sender, PriletraCommandCanExecuteRoutedEventArgs e) {
			e.CanExecute = false;
		}

		/// <summary>
		/// Raises a CanExecute re-query for the commands bound to each handler of one group. Groups
		/// nest: All includes IsLoggedIn (which includes PermissionSimulation) and DocumentCache,
		/// and TnChange includes TnvChange. So CustomCommandCanExecute can be signalled twice in
		/// one call. Group values not listed do nothing.
		/// </summary>
		public static void CommandsCanExecuteChanged(CommandGroups Group) {
			switch (Group) {
				// All does not reach TnChange, TnvChange, AuftragChange or MandantChanged, so
				// those groups must be raised on their own.
				case CommandGroups.All:
					CommandsCanExecuteChanged(CommandGroups.IsLoggedIn);
					CommandsCanExecuteChanged(CommandGroups.DocumentCache);
					PriletraCommand.HandlerHasChanged(NeverCanExecute);
					break;

				case CommandGroups.IsLoggedIn:
					PriletraCommand.HandlerHasChanged(AlwaysCanExecute);
					CommandsCanExecuteChanged(CommandGroups.PermissionSimulation);
					PriletraCommand.HandlerHasChanged(LoggedinCanExecute);
					PriletraCommand.HandlerHasChanged(IsSeltaniaSupportCanExecute);
					PriletraCommand.HandlerHasChanged(NeuerMandantCommandCanExecute);
					PriletraCommand.HandlerHasChanged(NeuerAuftragCommandCanExecute);
					break;

				case CommandGroups.TnChange:
					PriletraCommand.HandlerHasChanged(TeilnehmerCommandCanExecute);
					PriletraCommand.HandlerHasChanged(BibliothekCommandCanExecute);
					PriletraCommand.HandlerHasChanged(LocalBibliothekCommandCanExecute);
					PriletraCommand.HandlerHasChanged(CustomCommandCanExecute);

					// A Tn change also changes everything that depends on the Tnv, so that group
					// is refreshed as well.
					CommandsCanExecuteChanged(CommandGroups.TnvChange);
					break;

				case CommandGroups.TnvChange:
					PriletraCommand.HandlerHasChanged(ActiveMassnahmeCommandCanExecute);
					PriletraCommand.HandlerHasChanged(ActiveMassnahmeWithBeendetCommandCanExecute);
					PriletraCommand.HandlerHasChanged(ActiveMassnahmeWithWartetCommandCanExecute);
					PriletraCommand.HandlerHasChanged(MassnahmeCommandCanExecute);
					PriletraCommand.HandlerHasChanged(SendMessageCommandCanExecute);
					PriletraCommand.HandlerHasChanged(CustomCommandCanExecute);
					break;

				case CommandGroups.AuftragChange:
					PriletraCommand.HandlerHasChanged(ActiveAuftragCommandCanExecute);
					PriletraCommand.HandlerHasChanged(BibliothekCommandCanExecute);
					PriletraCommand.HandlerHasChanged(AuftragCommandCanExecute);
					PriletraCommand.HandlerHasChanged(CustomCommandCanExecute);
					PriletraCommand.HandlerHasChanged(AnwesenheitCommandCanExecute);
					break;

				case CommandGroups.PermissionSimulation:
					PriletraCommand.HandlerHasChanged(ReloadOriginalRightsCanExecute);
					PriletraCommand.HandlerHasChanged(SwitchUserRightsCanExecute);
					break;

				case CommandGroups.DocumentCache:
					PriletraCommand.HandlerHasChanged(OnlineFileCanExecute);
					break;

				case CommandGroups.MandantChanged:
					PriletraCommand.HandlerHasChanged(MandantCommandCanExecute);
					PriletraCommand.HandlerHasChanged(NeuerAuftragCommandCanExecute);
					PriletraCommand.HandlerHasChanged(IsAdminWithMandantCanExecute);
					PriletraCommand.HandlerHasChanged(MandantCommandPersonTypeCanExecute);
					PriletraCommand.HandlerHasChanged(CustomCommandCanExecute);
					PriletraCommand.HandlerHasChanged(EPostfachCommandCanExecute);
					break;
			}
		}

		/// <summary>
		/// Writes the current client's online document tree below TargetPath on a worker thread.
		/// Callers await it, so the UI thread stays free while files are written.
		/// </summary>
		private static async Task ExportFiles(String TargetPath) {
			var TargetDir = TargetPath;

			await Task.Run(() => ExportFiles(Dokumentenverwaltung.Root, TargetDir, false));
		}

		/// <summary>
		/// Writes a tree node to disk, recursing into child folders first. Each child folder gets a
		/// subfolder named from its Bezeichnung after AsFilenameName, TrimString with limit 30 and
		/// Trim. The node's own files are written afterwards.
		/// </summary>
		private static void ExportFiles(TreeNode SourceNode, String TargetPath, Boolean AUBescheinigung) {
			foreach (DirectoryEntryDirectory Directory in SourceNode.GetChildDirectorys()) {
				String DestinationPath = Path.Combine(TargetPath, StringExtensions.TrimString(StringExtensions.AsFilenameName(Directory.Bezeichnung), 30).Trim());
				ExportFiles(Directory.TreeNode, DestinationPath, AUBescheinigung);
			}

			// OfType keeps only OnlineDirectoryEntryFile entries, so any other file entry types
			// from GetFileList are not exported.
			foreach (OnlineDirectoryEntryFile File in SourceNode.GetFileList(true).OfType<OnlineDirectoryEntryFile>()) {
				String ext = Path.GetExtension(File.Bezeichnung);
				// The name budget is 220 minus the extension length minus the folder path length.
				// For example, a 60-character folder and ".pdf" leave 156 characters for the base
				// name. The extension is added after trimming, so it stays intact.
				String FileName = Path.Combine(TargetPath, StringExtensions.TrimString(StringExtensions.AsFilenameName(Path.GetFileNameWithoutExtension(File.Bezeichnung)), 220 - ext.Length - TargetPath.Length).Trim() + ext);

				// Folders are created only when a file is written into them, so online folders
				// with no files anywhere below them produce no directory on disk.
				if (!Directory.Exists(TargetPath))
					Directory.CreateDirectory(TargetPath);

				using (MemoryStream Stream = File.ToStream(true, true, true))
				using (FileStream FileStream = new FileStream(FileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete)) {
					Stream.CopyTo(FileStream);
				}
			}
		}

		/// <summary>
		/// Imports a local folder into a tree node recursively. Each subfolder maps to a child
		/// directory that GetOrCreateChildDirectory finds or creates by name, and each file is
		/// streamed into ToDir.CreateFile under its own name. With removeFiles, each local file is
		/// deleted after its upload and each subfolder after its contents, so FromDir itself is
		/// left in place.
		/// </summary>
		private static void CopyFiles(String FromDir, TreeNode ToDir, Boolean removeFiles) {
			foreach (String Dir in Directory.GetDirectories(FromDir)) {
				// GetDirectories returns rooted paths, and Path.Combine returns a rooted second
				// argument unchanged, so fulldir equals Dir.
				String fulldir = Path.Combine(FromDir, Dir);
				CopyFiles(fulldir, ToDir.GetOrCreateChildDirectory(Path.GetFileName(Dir)), removeFiles);
				// Non-recursive Directory.Delete throws if anything remains, so this step relies
				// on the recursive call having emptied the subfolder.
				if (removeFiles) System.IO.Directory.Delete(fulldir);
			}
			foreach (String File in Directory.GetFiles(FromDir)) {
				String fullfile = Path.Combine(FromDir, File);
				// The source stream is closed before the delete below runs. The object returned by
				// CreateFile is disposed when it implements IDisposable.
				using (FileStream Stream = new FileStream(fullfile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
					(ToDir.CreateFile(Stream, Path.GetFileName(File)) as IDisposable)?.Dispose();
				if (removeFiles) System.IO.File.Delete(fullfile);
			}
		}


		/// <summary>
		/// Copies a folder tree into ToDir without overwriting: the whole folder structure first,
		/// then every file. Each target path replaces every occurrence of FromDir in the source
		/// path with ToDir.
		/// </summary>
		private static void CopyFiles(String FromDir, String ToDir) {

			foreach (String dirPath in System.IO.Directory.GetDirectories(FromDir, "*", System.IO.SearchOption.AllDirectories)) {
				if (!System.IO.Directory.Exists(dirPath.Replace(FromDir, ToDir)))
					System.IO.Directory.CreateDirectory(dirPath.Replace(FromDir, ToDir));
			}

			foreach (string newPath in System.IO.Directory.GetFiles(FromDir, "*", System.IO.SearchOption.AllDirectories)) {
				// When the target file exists, CRC32 decides. Equal checksums mean nothing is
				// copied. Different checksums mean the source goes to the target path with every
				// occurrence of ToDir's last folder name prefixed by "QL5_", unless a file already
				// exists there.
				if (System.IO.File.Exists(newPath.Replace(FromDir, ToDir))) {
					Int64 crc1 = MainModule.CRC32.Instance.GetLongCrc32(newPath);
					Int64 crc2 = MainModule.CRC32.Instance.GetLongCrc32(newPath.Replace(FromDir, ToDir));
					if (crc1 != crc2) { 
						// Example: with ToDir ending in "\B\Vorlagen_Online", the file
						// "\B\Vorlagen_Online\a.pdf" becomes "\B\QL5_Vorlagen_Online\a.pdf".
						if (! System.IO.File.Exists(newPath.Replace(FromDir, ToDir).Replace(System.IO.Path.GetFileName(ToDir),"QL5_"+System.IO.Path.GetFileName(ToDir))))
						System.IO.File.Copy(newPath, newPath.Replace(FromDir, ToDir).Replace(System.IO.Path.GetFileName(ToDir), "QL5_" + System.IO.Path.GetFileName(ToDir)));
					}
				} else {
					System.IO.File.Copy(newPath, newPath.Replace(FromDir, ToDir));

				}
			}
		}

		/// <summary>
		/// Moves a folder tree into ToDir, merging it with existing content, and then removes
		/// source folders that end up empty. Paths under ToDir are skipped while moving, which
		/// keeps files in place when ToDir lies inside FromDir.
		/// </summary>
		private static void MoveFiles(String FromDir, String ToDir, Boolean QL5) {

			foreach (String dirPath in Directory.GetDirectories(FromDir, "*", SearchOption.AllDirectories)) {
				if (!Directory.Exists(dirPath.Replace(FromDir, ToDir)) && !dirPath.StartsWith(ToDir))
					Directory.CreateDirectory(dirPath.Replace(FromDir, ToDir));
			}

			foreach (String FullFilePath in Directory.GetFiles(FromDir, "*", SearchOption.AllDirectories)) {
				// A path that starts with ToDir is already part of the target tree, so it is
				// neither moved nor compared.
				if (!FullFilePath.StartsWith(ToDir)) {
					if (File.Exists(FullFilePath.Replace(FromDir, ToDir))) {
						// Both checksums are computed only when a name clash occurs. Equal content
						// leads to deleting the source.
						Int64 crc1 = MainModule.CRC32.Instance.GetLongCrc32(FullFilePath);
						Int64 crc2 = MainModule.CRC32.Instance.GetLongCrc32(FullFilePath.Replace(FromDir, ToDir));
						if (crc1 != crc2) {
							// With QL5, a differing file moves beside the existing one as "QL5_"
							// plus its name. If that name is taken, the source is deleted only
							// when its CRC matches that file; otherwise it stays where it is.
							if (QL5) {
									if (File.Exists(FullFilePath.Replace(FromDir, ToDir).Replace(Path.GetFileName(FullFilePath), "QL5_" + Path.GetFileName(FullFilePath)))) {
										Int64 crc3 = MainModule.CRC32.Instance.GetLongCrc32(FullFilePath.Replace(FromDir, ToDir).Replace(Path.GetFileName(FullFilePath), "QL5_" + Path.GetFileName(FullFilePath)));
										if (crc1 == crc3) {
											File.Delete(FullFilePath);
										}
									} else {
										File.Move(FullFilePath, FullFilePath.Replace(FromDir, ToDir).Replace(Path.GetFileName(FullFilePath), "QL5_" + Path.GetFileName(FullFilePath)));
									}

							} else {
								// Without QL5, the loop searches for a free " Kopie" name. For
								// "a.pdf" it tries "a Kopie.pdf", then "a Kopie1.pdf", "a
								// Kopie2.pdf" and so on. A slot with equal CRC ends the search by
								// deleting the source, and an empty slot receives the move.
								string newFileName = FullFilePath;
								String FileNameWoExt = Path.GetFileNameWithoutExtension(newFileName);
								String FileNameExt = Path.GetExtension(newFileName);
								int i = 0;
								while (true) {

									String FileNameCopyWoExt = FileNameWoExt + " Kopie" + (i == 0 ? "" : i.ToString()) + FileNameExt;
									String FileName = FileNameCopyWoExt;
									String TgtFileName = FullFilePath.Replace(FromDir, ToDir).Replace(Path.GetFileName(FullFilePath), FileNameCopyWoExt);
									if (File.Exists(TgtFileName)) {
										Int64 crc3 = MainModule.CRC32.Instance.GetLongCrc32(newFileName.Replace(FromDir, ToDir).Replace(Path.GetFileName(newFileName), FileName));
										// A slot with different content is skipped by raising the
										// counter. The loop ends only at an equal-content slot or
										// a free name.
										if (crc1 != crc3) {
											i++;
											continue;
										} else {
											File.Delete(FullFilePath);
										}
									} else {
										File.Move(FullFilePath, newFileName.Replace(FromDir, ToDir).Replace(Path.GetFileName(FullFilePath), FileName));
									}
									break;
								}
							}
						} else {
							// The same CRC at the target means the content already arrived, so
							// only the source copy is removed.
							File.Delete(FullFilePath);
						}
					} else {
						File.Move(FullFilePath, FullFilePath.Replace(FromDir, ToDir));
					}
				}
			}

			// Ordering by descending path length deletes nested folders before their parents. Only
			// folders that are now empty are removed, so folders still holding kept files remain.
			foreach (String dirPath in Directory.GetDirectories(FromDir, "*", SearchOption.AllDirectories).OrderByDescending(dir => dir.Length).ToList()) {
				if (!dirPath.StartsWith(ToDir) && !Directory.GetDirectories(dirPath, "*", SearchOption.TopDirectoryOnly).Any() && !Directory.GetFiles(dirPath, "*", SearchOption.TopDirectoryOnly).Any())
					Directory.Delete(dirPath);
			}
			// FromDir itself is removed only when it is empty and ToDir does not lie inside it.
			if (!ToDir.StartsWith(FromDir) && !Directory.GetDirectories(FromDir, "*", SearchOption.TopDirectoryOnly).Any() && !Directory.GetFiles(FromDir, "*", SearchOption.TopDirectoryOnly).Any()) {
				Directory.Delete(FromDir);
			}
		}

		/// <summary>
		/// Transfers the signed-in customer account's local Vorlagen_Online folder to the current
		/// client's folder in the local store. It then handles one Vorlagen_Personen subfolder for
		/// each child of the online "Teilnehmer" folders. A Yes result moves the files with QL5
		/// renaming, and any other result except Cancel copies them.
		/// </summary>
		private static void MoveFilesLocalToOnline() {
			var movedoc = Msg.Show("Hilfsprogramme", "Dokumente übertragen", "Dieses Tool kopiert die lokalen Dokumente von Priletra.life 5/6/7/11 in die Online Dokumentenverwaltung Priletra.life 7. Sollen die Lokalen Dokumente danach erhalten bleiben(Kopieren) oder gelöscht werden(Verschieben)?</br></br>Achtung: die Dokumente können nur richtig zugeordnet werden sollange sich der Name der Teilnehmers nicht geändert hat. Nicht zugeordnete Verzeichnisse bleiben natürlich erhalten.",
			new MsgCustomButtons { MsgButtons = MsgButtons.Cancel, Button1Content = "Verschieben", Button2Content = "Kopieren", Button3Content = "Abbrechen" }, MsgIcons.Question, MsgResult.Yes);
			
			if (movedoc != MsgResult.Cancel) {
				MainWindow.SetBusy("Dokumente werden in die Onlinebibliothek übertragen. Warten Sie, bis der Vorgang beendet ist.");
				ThreadHelper.BeginAsyncThenDispatcher(async delegate (Object Context) {
					try {
						if (movedoc == MsgResult.Yes) {
							// The source folder is keyed by the signed-in user's CustomerName, and
							// the target folder by the client name from the identity manager. Both
							// names are cleaned with ReplaceInvalidChars.
							String Pfad = System.IO.Path.Combine(TgTenantStore.Instance.InboxStore, TgTenantStore.ReplaceInvalidChars(MasterConnector.Current.TenantName), "Vorlagen_Online");
						
							if (Directory.Exists(Pfad)) {
								String Pfad2 = Path.Combine(TgTenantStore.Instance.InboxStore, TgTenantStore.ReplaceInvalidChars(Dokumentenverwaltung.Tenant.Bezeichnung), "Vorlagen_Online");
								MoveFiles(Pfad, Pfad2, true);
							}

							// Person folders are matched by the name of the online child folder. A
							// local folder whose name no longer matches is not touched.
							foreach (var entry in Dokumentenverwaltung.ChildDirectorys.Where(o => o.Bezeichnung == "Teilnehmer")) {
								foreach (var entry2 in entry.ChildDirectorys) {
									String TnPfad = System.IO.Path.Combine(TgTenantStore.Instance.InboxStore, TgTenantStore.ReplaceInvalidChars(MasterConnector.Current.TenantName), "Vorlagen_Online", "Vorlagen_Personen", entry2.Bezeichnung);
									if (Directory.Exists(TnPfad)) {
										String Pfad2 = Path.Combine(TgTenantStore.Instance.InboxStore, TgTenantStore.ReplaceInvalidChars(Dokumentenverwaltung.Tenant.Bezeichnung), "Vorlagen_Online", "Vorlagen_Personen", entry2.Bezeichnung);
										MoveFiles(TnPfad, Pfad2, true);
									}
								}
							}

						} else {
							String Pfad = System.IO.Path.Combine(TgTenantStore.Instance.InboxStore, TgTenantStore.ReplaceInvalidChars(MasterConnector.Current.TenantName), "Vorlagen_Online");

							if (Directory.Exists(Pfad)) {
								String Pfad2 = Path.Combine(TgTenantStore.Instance.InboxStore, TgTenantStore.ReplaceInvalidChars(Dokumentenverwaltung.Tenant.Bezeichnung), "Vorlagen_Online");
								CopyFiles(Pfad, Pfad2);
							}

							foreach (var entry in Dokumentenverwaltung.ChildDirectorys.Where(o => o.Bezeichnung == "Teilnehmer")) {
								foreach (var entry2 in entry.ChildDirectorys) {
									String TnPfad = System.IO.Path.Combine(TgTenantStore.Instance.InboxStore, TgTenantStore.ReplaceInvalidChars(MasterConnector.Current.TenantName), "Vorlagen_Online", "Vorlagen_Personen", entry2.Bezeichnung);
									if (Directory.Exists(TnPfad)) {
										String Pfad2 = Path.Combine(TgTenantStore.Instance.InboxStore, TgTenantStore.ReplaceInvalidChars(Dokumentenverwaltung.Tenant.Bezeichnung), "Vorlagen_Online", "Vorlagen_Personen", entry2.Bezeichnung);
										CopyFiles(TnPfad, Pfad2);
									}
								}
							}
						}

						// Returning the exception instead of throwing hands it to the dispatcher
						// callback, which shows it to the user. Null signals success.
						return null;
					} catch (Exception Exp) {
						return Exp;
					}
				}, (Object Result) => {
					// The busy indicator is cleared before either message, so the result dialog is
					// not covered.
					MainWindow.HideBusy();
					if (Result is Exception) {
						Msg.Show("Hilfsprogramme", "Dokumente übertragen", "Es trat ein Fehler beim Kopieren/Verschieben der Dokumente auf. Die Fehleranalyse könnte bei der Problemlösung helfen. Wenden Sie sich ggfs. an den Support.", MsgButtons.OK, MsgIcons.Error, MsgResult.OK, Result as Exception);
					} else {
						Msg.Show("Hilfsprogramme", "Dokumente übertragen", "Der Vorgang ist abgeschlossen. Überprüfen Sie die Ergebnisse.", MsgButtons.OK, MsgIcons.Information, MsgResult.OK);
					}
				});
			}
		}


		/// <summary>
		/// Follows the same flow as MoveFilesLocalToOnline, but transfers the whole
		/// Vorlagen_Personen folder in one call instead of one call per matched participant folder.
		/// </summary>
		private static void MoveTnDocs() {
			var movedoc = Msg.Show("Hilfsprogramme", "Tn-Dokumente übertragen", "Dieses Tool kopiert die lokalen Teilnehmerdokumente von Priletra.life 5 nach Priletra.life 14. Sollen die Dokumente in Priletra.life 5 danach erhalten bleiben (kopieren) oder gelöscht werden (verschieben)?</br></br>Achtung: Die Dokumente können nur richtig zugeordnet werden, solange sich der Name der Teilnehmer nicht geändert hat. Nicht zugeordnete Verzeichnisse bleiben natürlich erhalten.",
				new MsgCustomButtons { MsgButtons = MsgButtons.Cancel, Button1Content = "Verschieben", Button2Content = "Kopieren", Button3Content = "Abbrechen" }, MsgIcons.Question, MsgResult.Yes);

			if (movedoc != MsgResult.Cancel) {
				MainWindow.SetBusy("Tn-Dokumente werden übertragen. Warten Sie, bis der Vorgang beendet ist.");
				ThreadHelper.BeginAsyncThenDispatcher(async delegate (Object Context) {
					try {
						if (movedoc == MsgResult.Yes)
						{
							String Pfad = System.IO.Path.Combine(TgTenantStore.Instance.InboxStore, TgTenantStore.ReplaceInvalidChars(MasterConnector.Current.TenantName), "Vorlagen_Online", "Vorlagen_Personen");

							if (Directory.Exists(Pfad)) {
								String Pfad2 = Path.Combine(TgTenantStore.Instance.InboxStore, TgTenantStore.ReplaceInvalidChars(Dokumentenverwaltung.Tenant.Bezeichnung), "Vorlagen_Online", "Vorlagen_Personen");
								MoveFiles(Pfad, Pfad2, true);
							}

						}
						else
						{
							String Pfad = System.IO.Path.Combine(TgTenantStore.Instance.InboxStore, TgTenantStore.ReplaceInvalidChars(MasterConnector.Current.TenantName), "Vorlagen_Online", "Vorlagen_Personen");

							if (Directory.Exists(Pfad))
							{
							String Pfad2 = Path.Combine(TgTenantStore.Instance.InboxStore, TgTenantStore.ReplaceInvalidChars(Dokumentenverwaltung.Tenant.Bezeichnung), "Vorlagen_Online", "Vorlagen_Personen");
								CopyFiles(Pfad, Pfad2);
								}

							}

						return null;
					} catch (Exception Exp) {
						return Exp;
					}
				}, (Object Result) => {
					MainWindow.HideBusy();
					if (Result is Exception) {
						Msg.Show("Hilfsprogramme", "Tn-Dokumente übertragen", "Es trat ein Fehler beim Kopieren/Verschieben der Dokumente auf. Die Fehleranalyse könnte bei der Problemlösung helfen. Wenden Sie sich ggfs. an den Support.", MsgButtons.OK, MsgIcons.Error, MsgResult.OK, Result as Exception);
					} else {
						Msg.Show("Hilfsprogramme", "Tn-Dokumente übertragen", "Der Vorgang ist abgeschlossen. Überprüfen Sie die Ergebnisse.", MsgButtons.OK, MsgIcons.Information, MsgResult.OK);
					}
				});
			}
		}


		private static void ImportAccess() {
	}

	private static void CalculateTimespans() {

			// Only an explicit Yes starts the work. CalculateTimespansCore() is called here, and
			// its result is passed as the background work, while the splash screen covers the page
			// until the callback runs.
			if (Msg.Show("Hilfsprogramme", "Tn-Zeiträume berechnen", "Dieses Tool berechnet die Teilnahmezeiträume aller Tn dieses Mandanten neu.<br/>Zur Berechnung werden die einzelnen Maßnahmeabschnitte bzw. die Förderzeiträume herangezogen.<br/><br/>Insbesondere dient diese Funktion der Datenbereinigung, z.B. nach einem Datenimport.<br/><br/>Forfahren?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.OK) == MsgResult.Yes) {
				MainModule.ActivateSplashScreen("Teilnahmezeiträume werden berechnet. Warten Sie, bis der Vorgang beendet ist.", true, true, SplashScreenPosition.CenterPage);
				ThreadHelper.BeginAsyncThenDispatcher(CalculateTimespansCore(), (Object Result) => {
					MainModule.DeactivateSplashScreen();
					if (Result is Exception) {
						Msg.Show("Hilfsprogramme", "Tn-Zeiträume berechnen", "Es trat ein Fehler beim Neuberechnen der Teilnahmezeiträume auf. Die Fehleranalyse könnte bei der Problemlösung helfen. Wenden Sie sich ggfs. an den Support.", MsgButtons.OK, MsgIcons.Error, MsgResult.OK, Result as Exception);
					} else {
						Msg.Show("Hilfsprogramme", "Tn-Zeiträume berechnen", "Die Neuberechnung der Teilnahmezeiträume ist abgeschlossen. Überprüfen Sie die Ergebnisse.", MsgButtons.OK, MsgIcons.Information, MsgResult.OK);
					}
				});
			}
		}

	}

    /// <summary>
    /// The online document management of the current client: the library bound to no category, its
    /// root folder and first-level folders, and the client it belongs to.
    /// </summary>
    internal static class Dokumentenverwaltung
    {
        /// <summary>
        /// Each access constructs a new OnlineDokumentenBibliothek on the database connection
        /// string and returns its root node. A caller that reads Root twice gets two separate root
        /// objects.
        /// </summary>
        public static TreeNode Root => new OnlineDokumentenBibliothek("Dokumentenverwaltung", MainModule.DbConnectionString).DirectoryRootTreeNode;
        /// <summary>
        /// Builds a fresh root on every call, so the list reflects the current database state.
        /// </summary>
        public static List<DirectoryEntryDirectory> ChildDirectorys => Root.GetChildDirectorys();
        /// <summary>
        /// Id and name come from the identity manager at the moment of reading. The name keys the
        /// target folder of the transfer tools.
        /// </summary>
        public static (int ID, string Bezeichnung) Tenant => (Priletra.life.Identity.IdentityManager.ClientId, Priletra.life.Identity.IdentityManager.ClientName);
    }

    /// <summary>
    /// The local document store of this installation (the document management workspace), with one
    /// folder per tenant.
    /// </summary>
    internal sealed class TgTenantStore
    {
        /// <summary>
        /// The single shared instance through which the tools read the store path.
        /// </summary>
        public static TgTenantStore Instance { get; } = new();
        /// <summary>
        /// Read from settings on each access, so a changed workspace setting applies to the next
        /// path that is built.
        /// </summary>
        public string InboxStore => App.Settings.DocManagerWorkspace;

        /// <summary>Characters not allowed in a file name become "_".</summary>
        public static string ReplaceInvalidChars(string Name)
            => new(Name.Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c).ToArray());
    }

    /// <summary>The connection of the signed-in user; its tenant is the customer account.</summary>
    internal sealed class MasterConnector
    {
        public static MasterConnector Current { get; } = new();
        /// <summary>
        /// This is null when no user is signed in. ReplaceInvalidChars then throws on it inside the
        /// tools, and the tools report that as an error.
        /// </summary>
        public string TenantName => Priletra.life.Identity.IdentityManager.User?.CustomerName;
    }
}
