/*
 * Code-behind for a document library page. Files and folders dropped onto a tree of directory
 * nodes are imported into that node, and the user is asked about name clashes, locked files and
 * file types that are not allowed. Selected entries are exported to disk through a save-file
 * dialog or a folder dialog. The page also mirrors tree expansion and right-click targets into the
 * view model, links a job-specific library to the current job, and checks command rights. The
 * handlers share state through ViewModel (busy indicator, current tree node, selection), Verlauf
 * and Bibliotheken.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.IO;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI;
using DevExpress.Utils.Extensions;
using DevExpress.Xpo;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Raldero.Components.Dialogs;
using Raldero.Components.Shell;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;
using Priletra.life.Context;
using Priletra.life.data.EntityClasses;
using Priletra.life.Extensions;
using Priletra.life.FunctionTypes;
using Priletra.life.Identity;
using Priletra.life.Images;
using Priletra.life.Infrastructure;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;
using Priletra.life.Marks;
using Priletra.life.Models;
using Priletra.life.Resources;
using Priletra.life.Services;
using static Priletra.life.Settings;
using Priletra.life.ViewModels;
using Priletra.life.ViewModels.Authors;
using Priletra.life.ViewModels.Emaw;
using Priletra.life.ViewModels.Emaw.Rechtsdokumente;
using Priletra.life.Windows;

namespace Priletra.life {
public partial class BibliothekPage : BasePage {


        /// <summary>
        /// Copies local paths into Directory recursively. A folder is mirrored with
        /// GetOrCreateChildDirectory and its contents go through this same method. CheckType is
        /// passed by value, so answering "No" to the type warning silences it only for the rest of
        /// this call and the calls it makes afterwards. A Cancel returns only from the current
        /// level, and an enclosing call for a parent folder then goes on with its next item.
        /// </summary>
        private void ImportFiles(string[] FileList, TreeNode Directory, bool CheckType = true)
        {
            foreach (var item in FileList)
            {
                if (System.IO.Directory.Exists(item))
                {
                    var NewDir = new System.IO.DirectoryInfo(item);

                    var NewDirectory = Directory.GetOrCreateChildDirectory(NewDir.Name);
                    // Subfolders are queued before files, so nested folders are handled before the
                    // files that sit beside them.
                    var NewFileList = new List<string>();

                    foreach (var SubDir in NewDir.GetDirectories())
                        NewFileList.Add(SubDir.FullName);
                    foreach (var SubFile in NewDir.GetFiles())
                        NewFileList.Add(SubFile.FullName);

                    ImportFiles(NewFileList.ToArray(), NewDirectory, CheckType);
                }
                else if (System.IO.File.Exists(item))
                {
                    int i = 0;
                    var FileName = Path.GetFileName( item );
                    var FileNameMask = FileName + " {0}";
                    MsgResult DialogResult = MsgResult.None;

                    // The extension is trimmed and lower-cased before the lookup, so "Scan.PDF" is
                    // checked as ".pdf". Keys therefore only match when they are lower-case and
                    // include the dot.
                    if (AllowedExtensions.ContainsKey(Path.GetExtension(item).Trim().ToLower()))
                    {
                        // The loop runs again only while DialogResult is Retry, and only the "No"
                        // answer below sets Retry. Every other outcome leaves after one pass.
                        do
                        {
                            var FileEntry = Directory.GetFile(FileName);

                            // No entry with this name exists yet, so a new one is created. The
                            // sharing flags let the file be read even while another program holds
                            // it open for writing or deletion.
                            if (FileEntry == null)
                            {
                                try
                                {
                                    using (FileStream fs = new FileStream(item, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete))
                                    {
                                        Directory.CreateFile(fs, FileName);
                                        fs.Close();
                                        
                                        // Breaking out here leaves DialogResult at None, so the
                                        // item counts as done and the next path follows.
                                        break;
                                    }
                                }
                                catch (IOException ex)
                                {
                                    // The busy indicator is hidden while the modal message is
                                    // shown and resumed afterwards. The continue jumps to the
                                    // while test, and since OK or Cancel is never Retry the loop
                                    // ends. OK moves on to the next path, and Cancel ends this
                                    // call through the check below.
                                    ViewModel.ClearBusy();
                                    DialogResult = Msg.Show("Dokumente", "Dateizugriff gesperrt",
                                        "Fehler beim Hochladen der Datei:<br/>" + item + "<br/><br/>" +
                                        "Auf die Datei kann nicht zugegriffen werden. Wahrscheinlich ist sie von einem anderen Programm geöffnet." +
                                        "<br/>" +
                                        "Schließen Sie die Datei und führen Sie den Vorgang erneut aus.",
                                        MsgButtons.OKCancel, MsgIcons.Warning, MsgResult.Cancel, ex);
                                    ViewModel.ResumeBusy();
                                    continue;
                                }
                                catch (Exception ex)
                                {
                                    // Any other failure is handled the same way, with the
                                    // exception message shown to the user.
                                    ViewModel.ClearBusy();
                                    DialogResult = Msg.Show("Dokumente", "Unerwarteter Fehler",
                                        "Fehler beim Hochladen der Datei:<br/>" + item + "<br/><br/>" + ex.Message,
                                        MsgButtons.OKCancel, MsgIcons.Warning, MsgResult.Cancel, ex);
                                    ViewModel.ResumeBusy();
                                    continue;
                                }
                            }

                            // This point is reached only when an entry with the name already
                            // exists. The user chooses between overwriting, a numbered name, or
                            // stopping.
                            ViewModel.ClearBusy();
                            DialogResult = Msg.Show("Dokumente", "Datei bereits vorhanden",
                                "Es existiert bereits eine Datei mit dem Namen<br/>" + Path.GetFileName(FileName) + ".<br/><br/>" +
                                "Soll die Datei überschrieben werden?<br/>" +
                                "Wenn nicht, wird dem Dateinamen eine laufende Nummer angehängt.",
                                MsgButtons.YesNoCancel, MsgIcons.Question, MsgResult.None);

                            switch (DialogResult)
                            {
                                case MsgResult.Yes:
                                    using (FileStream fs = new FileStream(item, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete))
                                    {
                                        // On Yes, the existing entry's content is replaced from
                                        // the local file. This break leaves the switch, and
                                        // DialogResult None then ends the loop.
                                        FileEntry.FillWithStream(fs);
                                        fs.Close();
                                        DialogResult = MsgResult.None;
                                        ViewModel.ResumeBusy();
                                        break;
                                    }
                                case MsgResult.No:
                                    // The counter is appended after the full name, which still has
                                    // its extension, and then the extension is added again. So
                                    // "Bericht.pdf" becomes "Bericht.pdf (1).pdf", and then
                                    // "Bericht.pdf (2).pdf" if that also exists, because the mask
                                    // keeps the original name.
                                    i++;
                                    FileName = string.Format(FileNameMask, $"({i})") + Path.GetExtension(item);
                                    DialogResult = MsgResult.Retry;
                                    ViewModel.ResumeBusy();
                                    break;
                                case MsgResult.Cancel:
                                    // Cancel leaves the busy indicator cleared, and the check
                                    // below returns without calling ResumeBusy.
                                    DialogResult = MsgResult.Cancel;
                                    break;
                            }

                        } while (DialogResult == MsgResult.Retry);

                        // Abort leaves the foreach and skips the remaining paths at this level.
                        if (DialogResult == MsgResult.Abort)
                        {
                            break;
                        }

                        if (DialogResult == MsgResult.Cancel)
                        {
                            return;
                        }

                    }
                    else
                    {
                        // When CheckType is false, disallowed files are skipped without any
                        // message.
                        if (CheckType)
                        {
                            ViewModel.ClearBusy();

                            switch (Msg.Show("Dokumente", "Dateityp nicht erlaubt",
                                "Fehler beim Hochladen der Datei<br/>" + item + "<br/><br/>" +
                                "Es handelt nicht um keinen freigegebenen Dateitypen.<br/><br/>" +
                                "Soll diese Meldung bei weiteren Dateien erneut angezeigt werden?",
                                MsgButtons.YesNoCancel, MsgIcons.Question, MsgResult.None))
                            {
                                // Yes keeps the warning on for later files, No turns it off for
                                // this call, and Cancel stops this call.
                                case MsgResult.Yes:
                                    ViewModel.ResumeBusy();
                                    break;
                                case MsgResult.No:
                                    ViewModel.ResumeBusy();
                                    CheckType = false;
                                    break;
                                case MsgResult.Cancel:
                                    return;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Acts only when the drop lands on an element whose DataContext is a TreeNode, and that
        /// node becomes the target directory.
        /// </summary>
        private void TreeDrop(object Sender, DragEventArgs e)
        {
            if (e.OriginalSource is FrameworkElement && ((FrameworkElement)e.OriginalSource).DataContext != null && ((FrameworkElement)e.OriginalSource).DataContext is TreeNode)
            {
                var Object = (TreeNode)((FrameworkElement)e.OriginalSource).DataContext;

                // A payload of int[] ends the handler here without importing anything.
                if (e.Data.GetDataPresent(typeof(int[])))
                {
                    return;
                }
                else if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    // FileDrop carries full local paths, for example from Explorer.
                    string[] FileList = (string[])e.Data.GetData(DataFormats.FileDrop);

                    StartImport(FileList, Object);
                }
                else
                {
                    // Any other payload is treated as shell virtual files that have no path on
                    // disk. A failure while reading them counts as "no files", so the drop is
                    // ignored.
                    IEnumerable<Raldero.Components.Shell.VirtualFileDataObject.FileData> Files = null;

                    try
                    {
                        if (e.Data.IsFile())
                        {
                            Files = Raldero.Components.Shell.VirtualFileDataObject.GetFiles(e.Data);
                        }
                    }
                    catch (Exception)
                    {
                        Files = null;
                    }

                    if (Files != null && Files.Any())
                    {
                        StartImport(Files, Object);
                    }
                }
            }
        }
        /// <summary>
        /// The effect set here decides the cursor and whether a drop is accepted. Internal payloads
        /// (DirectoryEntry[], int[]) show as a move, and external files show as a copy.
        /// "FileGroupDescriptor" is the shell clipboard format that describes virtual files,
        /// matching the last branch in TreeDrop. Anything not over a TreeNode gets None.
        /// </summary>
        private void TreeDragOver(object sender, DragEventArgs e)
        {
            if (e.OriginalSource is FrameworkElement && ((FrameworkElement)e.OriginalSource).DataContext != null && ((FrameworkElement)e.OriginalSource).DataContext is TreeNode)
            {
                if (e.Data.GetDataPresent(typeof(DirectoryEntry[])))
                {
                    e.Effects = DragDropEffects.Move;
                }
                else if (e.Data.GetDataPresent(typeof(int[])))
                {
                    e.Effects = DragDropEffects.Move;
                }
                else if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    e.Effects = DragDropEffects.Copy;
                }
                else if (e.Data.GetDataPresent("FileGroupDescriptor"))
                {
                    e.Effects = DragDropEffects.Copy;
                }
                else
                {
                    e.Effects = DragDropEffects.None;
                }
            }
            else
                e.Effects = DragDropEffects.None;
        }


        /// <summary>
        /// Records the right-clicked node as CurrentTreeNode, so context-menu commands act on that
        /// node rather than on the one selected before.
        /// </summary>
        private void TreeItemMouseRightButtonDown(object Sender, MouseButtonEventArgs E)
        {
            if (E.OriginalSource is FrameworkElement && ((FrameworkElement)E.OriginalSource).DataContext != null
                && ((FrameworkElement)E.OriginalSource).DataContext is TreeNode)
            {
                var Item = (TreeNode)((FrameworkElement)E.OriginalSource).DataContext;

                ViewModel.CurrentTreeNode = Item;
            }
        }

        /// <summary>
        /// Mirrors the grid's expand state into the TreeNode. The cast expects every row to be a
        /// TreeNode.
        /// </summary>
        private void Tree_NodeCollapsing(object sender, TreeListNodeAllowEventArgs e)
        {
            ((TreeNode)e.Row).IsExpanded = false;
        }
        
        private void Tree_NodeExpanding(object sender, TreeListNodeAllowEventArgs e)
        {
            ((TreeNode)e.Row).IsExpanded = true;
        }



        /// <summary>
        /// A selection of exactly one file and no folder opens a save dialog for a single name. Any
        /// other mix, including several files or an empty selection, opens the folder dialog, and
        /// with an empty selection ExtractFiles writes nothing.
        /// </summary>
        private void StartExtractFiles()
        {
            var SelectedFilesCount = ViewModel.SelectedItems.OfType<DirectoryEntryFile>().Count();
            if (ViewModel.SelectedItems.OfType<DirectoryEntryDirectory>().Count() == 0
                && SelectedFilesCount == 1)
                StartExtractFilesByFileDialog(ViewModel.SelectedItems.OfType<DirectoryEntryFile>().First());
            else
                StartExtractFilesByFolderDialog(ViewModel.SelectedItems.ToArray());
        }
        /// <summary>
        /// Async void handler. The busy text is set only after the user confirms, and the finally
        /// block clears it whether saving succeeds or throws. DefaultExt is taken from the derived
        /// file name, so AddExtension can restore it if the user deletes it from the name.
        /// </summary>
        private async void StartExtractFilesByFileDialog(DirectoryEntryFile FileEntry)
        {
            var Dialog = new Microsoft.Win32.SaveFileDialog()
            {
                CheckPathExists = true,
                FileName = FileEntry.Bezeichnung.AsFilenameName(),
                Filter = "Alle Dateien|*.*",
                OverwritePrompt = true,
                Title = "Datei extern ablegen unter",
                AddExtension = true,
                DefaultExt = Path.GetExtension(FileEntry.Bezeichnung.AsFilenameName())
            };

            if (Dialog.ShowDialog() == true)
            {
                ViewModel.SetBusy("Datei wird kopiert...");
                try
                {
                    await FileEntry.SaveAsAsync(Dialog.FileName);
                }
                catch
                {
                    throw;
                }
                finally
                {
                    ViewModel.ClearBusy();
                }
            }
        }
        /// <summary>
        /// ResultPath is read only after the folder dialog was confirmed, and the same finally
        /// pattern clears the busy state.
        /// </summary>
        private async void StartExtractFilesByFolderDialog(IEnumerable<DirectoryEntry> FileEntries)
        {
            var Dialog = ViewModel.FolderBrowserDialogService;
            if (Dialog.ShowDialog() == true)
            {
                ViewModel.SetBusy("Dateien werden kopiert...");
                try
                {
                    await ExtractFiles(FileEntries, Dialog.ResultPath);
                }
                catch
                {
                    throw;
                }
                finally
                {
                    ViewModel.ClearBusy();
                }
            }
        }
        /// <summary>
        /// Writes entries below FullPath one after another, awaiting each before the next. Files
        /// are saved under their converted name, and directories become subfolders that are
        /// processed recursively.
        /// </summary>
        private async Task ExtractFiles(IEnumerable<DirectoryEntry> FileEntries, string FullPath)
        {
            foreach (var FileEntry in FileEntries)
            {
                if (FileEntry is DirectoryEntryFile)
                {
                    var DestinationPath = Path.Combine(FullPath, FileEntry.Bezeichnung.AsFilenameName());
                    await ((DirectoryEntryFile)FileEntry).SaveAsAsync(DestinationPath);
                }
                else if (FileEntry is DirectoryEntryDirectory)
                {
                    var Directory = (DirectoryEntryDirectory)FileEntry;

                    // Parent-navigation entries are excluded, otherwise the recursion would walk
                    // back up the tree.
                    var Entries = Directory.GetFileList().Where(x => x.IsParentNavigationPath == false).ToArray();

                    // Folder names come from AsVariableName while file names come from
                    // AsFilenameName. An existing folder on disk is reused, and files inside it
                    // are written through SaveAsAsync.
                    var NextPath = Path.Combine(FullPath, Directory.Bezeichnung.AsVariableName(false, false, true));
                    if (System.IO.Directory.Exists(NextPath) == false)
                        System.IO.Directory.CreateDirectory(NextPath);

                    await ExtractFiles(Entries, NextPath);
                }
            }
        }


        /// <summary>
        /// Missing arguments are taken from Verlauf, and if there is still no id nothing happens.
        /// The first library of the EigeneDateien category is reused and pointed at the job, or one
        /// is created when none exists.
        /// </summary>
        internal void AddAuftragBibliothek(int? AuftragId = null, string AuftragName = null)
        {
            if (AuftragId == null)
                AuftragId = Verlauf?.AuftragID;

            if (AuftragName == null)
                AuftragName = Verlauf?.Auftrag?.Anzeigename;

            if (AuftragId != null)
            {
                var DocCategory = GetOrCreateInterneKategorie(InterneBibliotheksarten.EigeneDateien);

                var Auftragsbibliotheken = Bibliotheken.OfType<OnlineDokumentenBibliothek>().FirstOrDefault(x => x.KategorieID == DocCategory.ID);

                if (Auftragsbibliotheken != null)
                {
                    // The root is reset only when it is linked to a different job. For example,
                    // root LinkID 12 with AuftragId 15 is re-rooted to 15, while a matching id
                    // leaves it untouched.
                    if (Auftragsbibliotheken.DirectoryRootTreeNode.LinkID != AuftragId)
                    {
                        Auftragsbibliotheken.SetRootDirectory(AuftragId.Value, AuftragName);
                    }
                }
                else
                {
                    // A new library is named after the category ID, so ID 7 gives "Bibliothek:
                    // #7", and it is appended at the end of Bibliotheken.
                    Auftragsbibliotheken = new Priletra.life.OnlineDokumentenBibliothek($"Bibliothek: #{DocCategory.ID}", MainModule.DbConnectionString, DocCategory.ID, DocCategory.Bezeichnung, InterneBibliotheksarten.EigeneDateien, IdentityManager.ClientId);
                    Auftragsbibliotheken.SetRootDirectory(AuftragId.Value, AuftragName);
                    Bibliotheken.AddLast(Auftragsbibliotheken);
                }
            }
        }
        



        /// <summary>
        /// Both event signatures forward to the parameterless EverFocusGrid, so focus changes and
        /// routed events share one handling path.
        /// </summary>
        private void EverFocusGrid(object sender, KeyboardFocusChangedEventArgs e)
        {
            EverFocusGrid();
        }
        private void EverFocusGrid(object sender, RoutedEventArgs e)
        {
            EverFocusGrid();
        }


        /// <summary>
        /// The list scrolls only if the view model ends up with a current item. Nothing happens
        /// when ViewModel or FileList is null.
        /// </summary>
        private void SelectAndShowEntry(DirectoryEntry entry)
        {
            ViewModel?.SetCurrentItem(entry);
            if (ViewModel?.CurrentItem != null)
            {
                FileList?.View?.ScrollIntoView(ViewModel.CurrentItem);
            }
        }

        /// <summary>
        /// Clears the search by setting an empty string rather than null.
        /// </summary>
        private void ResetSearch()
        {
            if (ViewModel != null)
                ViewModel.SearchFile = string.Empty;
        }

        /// <summary>
        /// Rights are looked up by a key made of the runtime type name plus a bracketed scope, such
        /// as "BibliothekPage[Teilnehmer]", together with the command name. This check also passes
        /// the participant, history, job and job type IDs, so Verlauf, its TeilnehmerID and its
        /// Auftrag must be set. TeilnehmerID.Value throws InvalidOperationException when it is
        /// null.
        /// </summary>
        private bool GetTeilnahmeverlaufRight(RoutedCommand Command, bool PageRight)
        {
            return MainModule.RightManager().AllowCommand(GetType().Name + "[Teilnehmer]", Command.Name, Raldero.Types.Enums.PageRightZuständigkeitart.Worker, Verlauf.TeilnehmerID.Value, Verlauf.ID, Verlauf.AuftragID, Verlauf.Auftrag.TypID);
        }

        private bool GetTeilnehmerRight(RoutedCommand Command, bool PageRight)
        {
            return MainModule.RightManager().AllowCommand(GetType().Name + "[Teilnehmer]", Command.Name, Raldero.Types.Enums.PageRightZuständigkeitart.Worker);
        }

        /// <summary>
        /// The scope is the library ID, for example ID 12 gives "BibliothekPage[#12]", checked
        /// independently of any assignment.
        /// </summary>
        private bool GetBibliothekRight(int ID, RoutedCommand Command, bool PageRight)
        {
            return MainModule.RightManager().AllowCommand(GetType().Name + $"[#{ID}]", Command.Name, Raldero.Types.Enums.PageRightZuständigkeitart.Independent);
        }

        /// <summary>
        /// PageRight is evaluated first, and when it is false the right manager is not asked at
        /// all.
        /// </summary>
        private bool GetLokalPageRight(RoutedCommand Command, bool PageRight)
        {
            return PageRight && MainModule.RightManager().AllowCommand(GetType().Name + "[Lokal]", Command.Name, Raldero.Types.Enums.PageRightZuständigkeitart.Independent);
        }

        private bool GetTeilnehmerPageRight(RoutedCommand Command, bool PageRight)
        {
            return PageRight && MainModule.RightManager().AllowCommand(GetType().Name + "[Teilnehmer]", Command.Name, Raldero.Types.Enums.PageRightZuständigkeitart.Worker);
        }

    }

}
