/*
 * Handlers for the library page's routed commands on directories and files: each CanExecute
 * handler gates its command from the page's read-only flag, RightManager permissions, the
 * library's Allow flags and the current selection, and the matching Executed handler acts on the
 * view model's current tree node or current item. Create, rename and delete loop on input and
 * message dialogs until the user confirms, cancels or aborts, and names are compared and stored in
 * their AsFilenameName form. The copy and cut handlers share the page fields FilesToCopy,
 * DirectoryToCopy, FilesToCut and DirectoryToCut: each one fills its own field, puts the flattened
 * entries on the clipboard and clears the other kind, so only the latest copy or cut is recorded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using seltania.controlsWPF;
using Raldero.Components.Converters;
using Raldero.Components.Core;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Extensions;
using Ql.ObjectConverter;

// ncrunch: no coverage start
namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for BibliothekPage.xaml
    /// </summary>
    public partial class BibliothekPage
    {
        #region Command Handler

        private void CreateDirectoryExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // focus path node of the tree or the parent directory node
            TreeNode treeNode;
            // The "DIRTREE" parameter means the command came from the directory tree, so the new
            // folder goes under the tree's current node. Otherwise a real subdirectory selected in
            // the file list (not the parent-navigation entry) is used, and anything else falls
            // back to the current tree node.
            if (e.Parameter != null && e.Parameter.ToString() == "DIRTREE") treeNode = ViewModel?.CurrentTreeNode;
            else if (ViewModel?.CurrentItem != null && ViewModel.CurrentItem is DirectoryEntryDirectory && ((DirectoryEntryDirectory)ViewModel.CurrentItem).Bibliothek != null && ((DirectoryEntryDirectory)ViewModel.CurrentItem).IsParentNavigationPath == false) treeNode = ((DirectoryEntryDirectory)ViewModel.CurrentItem).TreeNode;
            else treeNode = ViewModel?.CurrentTreeNode;

            // Passed by ref to the input dialog and kept across loop passes, so after a Retry the
            // dialog shows the text the user typed before.
            string directoryName = string.Empty;

            // Each pass shows the dialog once. Only Retry answers reach continue; cancelling, a
            // blank name, a successful create or Ignore in the error dialog all fall through to
            // the break below.
            do
            {
                try
                {
                    if (seltania.controlsWPF.Input.Show("Neues Verzeichnis", "Geben Sie einen Namen für das neue Verzeichnis ein:", ref directoryName))
                    {
                        // A blank or whitespace-only name ends the command without a message, the
                        // same as cancelling.
                        if (!string.IsNullOrWhiteSpace(directoryName))
                        {
                            TreeNode node = treeNode;

                            // Duplicates are checked against the AsFilenameName form, the same
                            // form that is passed to CreateDirectory, so two inputs that normalise
                            // to the same name count as one.
                            if (treeNode.GetChildDirectoryIfExist(directoryName.AsFilenameName(), false) == null)
                            {
                                var newNode = node.CreateDirectory(directoryName.AsFilenameName(), treeNode.LinkID);

                                // A null result is turned into an exception so that it reaches the
                                // same Abort/Retry/Ignore dialog as any other failure.
                                if (newNode == null) throw new Exception("Das Verzeichnis \"" + directoryName.AsFilenameName() + "\" kann nicht erstellt werden.");

                                // Selects the new directory in the view model.
                                ViewModel.SetCurrentTreeNode(newNode);
                            }
                            else
                            {
                                if (Raldero.Components.Dialogs.Msg.Show("Eingabefehler", "Verzeichnis existiert bereits", "Die Verzeichnisnamen in einem Verzeichnis müssen eindeutig sein. Korrigieren Sie den Namen und versuchen Sie es erneut.", MsgButtons.RetryCancel) == MsgResult.Retry) continue;
                            }
                        }
                    }
                }

                catch (Exception ex)
                {
                    // Ignore is the default answer and matches no case, so it leaves the switch
                    // and reaches the break, ending the command just as Abort does.
                    switch (Raldero.Components.Dialogs.Msg.Show(Priletra.life.Resources.Strings.TopError, "Fehler beim Verzeichnis erstellen", "Es ist ein Fehler beim Erstellen des Verzeichnisses aufgetreten. Der folgende Fehlertext gibt evtl. Aufschluss über die Fehlerursache:", MsgButtons.AbortRetryIgnore, MsgIcons.Exclamation, MsgResult.Ignore, ex))
                    {
                        case MsgResult.Abort: return;
                        case MsgResult.Retry: continue;
                    }
                }

                break;
            }
            while (true);
        }

        private void CreateDirectoryCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The rights check uses AddFilesCommand, so creating directories follows the add-files
            // permission. Because && binds tighter than ||, the command is enabled when either the
            // selected directory item qualifies or the current tree node does.
            if (!IsReadOnly && Priletra.Navigator.PageFrame.Manager.RightManager.AllowCommand(this, AddFilesCommand))
                e.CanExecute = ViewModel?.CurrentItem != null && ViewModel.CurrentItem is DirectoryEntryDirectory && !ViewModel.CurrentItem.IsReadOnly && ((DirectoryEntryDirectory)ViewModel.CurrentItem).Bibliothek != null && ((DirectoryEntryDirectory)ViewModel.CurrentItem).Bibliothek.AllowAddFilesCommand && ((DirectoryEntryDirectory)ViewModel.CurrentItem).IsParentNavigationPath == false || ViewModel?.CurrentTreeNode?.Bibliothek != null && ViewModel.CurrentTreeNode.Bibliothek.AllowAddFilesCommand && !ViewModel.CurrentTreeNode.IsReadOnly;
            else
                e.CanExecute = false;
        }

        private void RenameDirectoryExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The input dialog is pre-filled with the node's current title.
            string directoryName = "";
            // Keeps the original title so that confirming the dialog without a change ends the
            // loop without renaming.
            string norm = "";

            // focus path node of the tree or the parent directory node
            TreeNode treeNode;
            // The same target choice as in CreateDirectoryExecuted.
            if (e.Parameter != null && e.Parameter.ToString() == "DIRTREE") treeNode = ViewModel?.CurrentTreeNode;
            else if (ViewModel?.CurrentItem != null && ViewModel.CurrentItem is DirectoryEntryDirectory && ((DirectoryEntryDirectory)ViewModel.CurrentItem).Bibliothek != null && ((DirectoryEntryDirectory)ViewModel.CurrentItem).IsParentNavigationPath == false) treeNode = ((DirectoryEntryDirectory)ViewModel.CurrentItem).TreeNode;
            else treeNode = ViewModel?.CurrentTreeNode;

            directoryName = treeNode.Title;
            norm = directoryName;

            // The loop repeats only when the user presses Retry after a name clash; OK with a new
            // unique name, OK with the unchanged name, or Cancel all leave it.
            while (seltania.controlsWPF.Input.Show("Verzeichnis umbennenen", "Geben Sie die neue Bezeichnung ein:", ref directoryName))
            {
                if (directoryName != norm)
                {
                    // This lookup goes through GetChildDirectoryIfExist on the parent of the node
                    // being renamed, using the AsFilenameName form of the new name.
                    if (treeNode.ToDirectoryEntry().ParentTreeNode.GetChildDirectoryIfExist(directoryName.AsFilenameName(), false) == null)
                    {
                        // The title is stored in its AsFilenameName form, so it can differ from
                        // the text typed; an input such as "A/B" would be saved as its normalised
                        // form.
                        treeNode.Title = directoryName.AsFilenameName();
                        break;
                    }

                    if (Raldero.Components.Dialogs.Msg.Show("Eingabefehler", "Verzeichnis existiert bereits", "Die Verzeichnisnamen in einem Verzeichnis müssen eindeutig sein. Korrigieren Sie den Namen und versuchen Sie es erneut.", MsgButtons.RetryCancel) == MsgResult.Retry) continue;
                }

                break;
            }
        }


        private void RenameDirectoryCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Nodes that are direct children of RootTree (the library roots) cannot be renamed;
            // the RightManager check uses RenameFileCommand and the library's
            // AllowRenameFileCommand flag.
            e.CanExecute = IsReadOnly == false && Priletra.Navigator.PageFrame.Manager.RightManager.AllowCommand(this, RenameFileCommand) && ViewModel?.CurrentTreeNode?.Bibliothek != null && ViewModel.CurrentTreeNode.Bibliothek.AllowRenameFileCommand && ViewModel.CurrentTreeNode.IsReadOnly == false && ViewModel.RootTree.Children.Contains(ViewModel.CurrentTreeNode) == false;
        }

        private void DeleteDirectoryExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            TreeNode treeNode;

            // Unlike create and rename, no "DIRTREE" parameter is checked here: a selected
            // subdirectory in the file list wins, otherwise the current tree node is deleted.
            if (ViewModel?.CurrentItem != null && ViewModel.CurrentItem is DirectoryEntryDirectory && ((DirectoryEntryDirectory)ViewModel.CurrentItem).Bibliothek != null && ((DirectoryEntryDirectory)ViewModel.CurrentItem).IsParentNavigationPath == false) treeNode = ((DirectoryEntryDirectory)ViewModel.CurrentItem).TreeNode;
            else treeNode = ViewModel.CurrentTreeNode;

            do
            {
                try
                {
                    // RootTree.Children[0] is the library's main directory; it is refused with the
                    // message below instead of being deleted. A null node passes neither test and
                    // only clears the busy state.
                    if (treeNode != null && treeNode != ViewModel.RootTree.Children[0])
                    {
                        TreeNode n = treeNode;
                        // The confirmation defaults to No; the text warns that deletion fails
                        // while files remain in the directories.
                        if (Raldero.Components.Dialogs.Msg.Show("Verzeichnis löschen", "Verzeichnis löschen?", $"Möchten Sie das Verzeichnis \"{n.Title}\" wirklich löschen?<br/><br/>Hinweis:<br/>Das Löschen schlägt fehl, wenn sich Dateien in den zu löschenden Verzeichnissen befinden.", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
                        {
                            // The view model is told about the deletion only when Delete returns
                            // true.
                            if (n.Delete())
                            {
                                ViewModel.OnDirectoryDeleted(n);
                            }
                        }
                    }
                    else if (treeNode == ViewModel.RootTree.Children[0])
                    {
                        Raldero.Components.Dialogs.Msg.Show(Priletra.life.Resources.Strings.TopError, "Fehler beim Löschen", "Das Hauptverzeichnis einer Bibliothek kann nicht gelöscht werden.");
                    }

                    // Reached after a deletion, a refusal or the user saying No, before the loop
                    // ends.
                    ViewModel.ClearBusy();
                    break;
                }
                catch (Exception ex)
                {
                    // The default answer here is Ignore, but only Abort leaves the command; Retry,
                    // Ignore and any other result hit continue and run the deletion again.
                    switch (Raldero.Components.Dialogs.Msg.Show(Priletra.life.Resources.Strings.TopError, "Fehler beim Löschen", "Es ist ein Fehler beim Löschen des Verzeichnisses aufgetreten. Der folgende Fehlertext gibt evtl. Aufschluss über die Fehlerursache:", MsgButtons.AbortRetryIgnore, MsgIcons.Exclamation, MsgResult.Ignore, ex))
                    {
                        case MsgResult.Abort: return;
                        case MsgResult.Retry:
                        default: continue;
                    }
                }
                break;
            }
            while (true);
        }

        private void DeleteDirectoryCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Same gate as renaming a directory, but with DeleteFilesCommand rights and the
            // library's AllowDeleteFilesCommand flag.
            e.CanExecute = IsReadOnly == false && Priletra.Navigator.PageFrame.Manager.RightManager.AllowCommand(this, DeleteFilesCommand) && ViewModel?.CurrentTreeNode?.Bibliothek != null && ViewModel.CurrentTreeNode.Bibliothek.AllowDeleteFilesCommand && ViewModel.CurrentTreeNode.IsReadOnly == false && ViewModel.RootTree.Children.Contains(ViewModel.CurrentTreeNode) == false;
        }

        private void ExtractCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            StartExtractFiles();
        }

        private void ExtractCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // With a null ViewModel the whole chain yields null, and null > 0 is false, so the
            // command is disabled. Otherwise it needs at least one selected item that is not the
            // parent-navigation entry.
            e.CanExecute = ViewModel?.SelectedItems.Where(x => x.IsParentNavigationPath == false).Count() > 0;
        }

        private void FakeFileOpenCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        /// <summary>
        /// Always true here; FileOpenCommandCanExecute and FileMailCommandCanExecute query this
        /// command, so its CanExecute result feeds into their gates.
        /// </summary>
        private void FakeFileOpenCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void FileOpenCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The "MULTIDOC" parameter opens the file chosen by the view model's multi-document ID
            // in read mode; any other parameter opens the current selection through FileOpenDo.
            if (e.Parameter != null && e.Parameter.ToString() == "MULTIDOC") OpenMultiDocFile(false);
            else FileOpenDo(null);
        }

        private void FileOpenCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // A modal page only needs a current item. A multiple selection must contain no
            // directories, while a single item may be a directory (to navigate into it) or a file
            // passing the FakeFileOpenCommand check.
            if (IsModal) e.CanExecute = ViewModel?.CurrentItem != null;
            else if (ViewModel?.SelectedItems != null && ViewModel.SelectedItems.Any())
            {
                if (ViewModel.SelectedItems.Count > 1)
                    e.CanExecute = !FileList.SelectedItems.OfType<DirectoryEntryDirectory>().Any() && FakeFileOpenCommand.CanExecute(e.Parameter, this);
                else e.CanExecute = ViewModel?.CurrentItem != null && (ViewModel.CurrentItem is DirectoryEntryDirectory || FakeFileOpenCommand.CanExecute(e.Parameter, this));
            }
            else e.CanExecute = ViewModel?.CurrentItem != null && (ViewModel.CurrentItem is DirectoryEntryDirectory || FakeFileOpenCommand.CanExecute(e.Parameter, this));
        }

        private void OpenMultiDocFile(bool Edit)
        {
            // The multi-document file is looked up in the internal library of kind DokVorlagenBib,
            // not in the library shown on this page.
            InterneDokumentenBibliothek b = new InterneDokumentenBibliothek(Raldero.Types.Enums.InterneBibliotheksarten.DokVorlagenBib);
            int? id = ViewModel.GetMultiDocID();
            // A missing ID or a file that cannot be found ends the call silently.
            if (id != null)
            {
                OnlineDirectoryEntryFile file = b.GetFileByID(id.Value);
                if (file != null)
                {
                    if (Edit) file.Edit();
                    else file.Open();
                }
            }
        }

        private void FileEditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter != null && e.Parameter.ToString() == "MULTIDOC") OpenMultiDocFile(true);
            else FileEditDo();
        }

        private void FileEditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled only on a writable page whose selection holds at least one entry, no
            // directories, and at least one file that is not read-only.
            e.CanExecute = IsReadOnly == false && FileList?.SelectedItems != null && FileList.SelectedItems.OfType<DirectoryEntry>().Any() && !FileList.SelectedItems.OfType<DirectoryEntryDirectory>().Any() && FileList.SelectedItems.OfType<DirectoryEntryFile>().Any(x => x.IsReadOnly == false);
        }

        private void FilePrintCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            FilePrintDo(null);
        }

        private void FilePrintCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Needs at least one row left after the grid's filter; no selection is required, but a
            // selected directory disables printing.
            if (FileList.GetFilteredRows().Any())
                e.CanExecute = !FileList.SelectedItems.OfType<DirectoryEntryDirectory>().Any();
            else
                e.CanExecute = false;
        }

        private void FileMailCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The comparison ignores case, so "pdf" and "PDF" both request the PDF variant.
            FileMailDo((e.Parameter != null && e.Parameter.ToString().ToUpper() == "PDF"));
        }

        private void FileMailCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Needs a selection with no directories, FileOpenCommand rights and some entry from a
            // library that allows opening. For the PDF variant at least one selected entry must
            // also have a .doc, .docx or .docm extension, compared in lower case; for example
            // selecting "a.txt" and "b.DOCX" gives ".docx" and enables it.
            e.CanExecute = FileList?.SelectedItems != null && FileList.SelectedItems.Count > 0 && Priletra.Navigator.PageFrame.Manager.RightManager.AllowCommand(this, FileOpenCommand) && !FileList.SelectedItems.OfType<DirectoryEntryDirectory>().Any() && FileList.SelectedItems.OfType<DirectoryEntry>().Any(x => x.Bibliothek != null && x.Bibliothek.AllowFileOpenCommand && (e.Parameter == null || e.Parameter.ToString().ToUpper() != "PDF" || FileList.SelectedItems.OfType<DirectoryEntry>().Any(x => new object[] { ".doc", ".docx", ".docm" }.Contains(System.IO.Path.GetExtension(x.Bezeichnung).ToLower()))));
        }

        private void AddFilesCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            AddFilesDo();
        }

        private void AddFilesCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Only the page and tree node read-only flags and the presence of a library are
            // checked; there is no RightManager call here.
            e.CanExecute = IsReadOnly == false && ViewModel?.CurrentTreeNode?.Bibliothek != null && ViewModel.CurrentTreeNode.IsReadOnly == false;
        }

        private void GotoCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Used from search results: the file's catalogue ID, catalogue name, full path and
            // file name are passed so that a new library page can open at the file's location.
            OnlineDirectoryEntryFile file = (OnlineDirectoryEntryFile)ViewModel.CurrentItem;

            MainModule.NavigateTo(typeof(BibliothekPage), new object[] { file._KatID, file._KatBez, file.FullPath, file.Bezeichnung }, "Bibliothek: " + file._KatBez);
        }

        private void GotoCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled only while the view model is showing search results.
            e.CanExecute = ViewModel?.CurrentItem != null && ViewModel.IsSearch;
        }

        private void RenameFileExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            string fileName;
            DirectoryEntry item = ViewModel.CurrentItem;
            // The dialog starts with the current file name.
            fileName = item.Bezeichnung;

            while (seltania.controlsWPF.Input.Show("Datei umbennenen", "Geben Sie die neue Bezeichnung ein:", ref fileName))
            {
                // Old and new names are compared after AsFilenameName and Trim, so an input that
                // differs only by surrounding spaces counts as unchanged and ends the loop without
                // renaming; a null result does the same.
                if (fileName != null && fileName.AsFilenameName().Trim() != item.Bezeichnung.AsFilenameName().Trim())
                {
                    // Uniqueness is checked among the files of the entry's parent node, using the
                    // normalised name.
                    if (item.ParentTreeNode.GetFile(fileName.AsFilenameName(), false) == null)
                    {
                        // The stored name is the AsFilenameName form without Trim.
                        item.Bezeichnung = fileName.AsFilenameName();
                        break;
                    }

                    if (Raldero.Components.Dialogs.Msg.Show("Eingabefehler", "Dateiname existiert bereits", "Die Dateinamen in einem Verzeichnis müssen eindeutig sein. Korrigieren Sie den Namen und versuchen Sie es erneut.", MsgButtons.RetryCancel) == MsgResult.Retry) continue;
                }

                break;
            }
        }

        private void RenameFileCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = IsReadOnly == false && ViewModel?.CurrentItem != null && ViewModel.CurrentItem != null && ViewModel.CurrentItem.IsReadOnly == false;
        }

        private void CopyFileCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // AddFirst inserts at the head, so FilesToCopy holds the selected entries in reverse
            // selection order.
            FilesToCopy.Clear();
            foreach (DirectoryEntry entry in FileList.SelectedItems.OfType<DirectoryEntry>())
            {
                FilesToCopy.AddFirst(entry);
            }

            // FlattenTree expands the chosen entries relative to the current tree node into the
            // list of entries handed to the clipboard.
            DirectoryEntry[] files = FlattenTree(FilesToCopy.ToList(), ViewModel.CurrentTreeNode).ToArray();

            Raldero.Components.Shell.VirtualFileDataObject data = new Raldero.Components.Shell.VirtualFileDataObject(null, null);
            // The array is cast to the descriptor sequence that VirtualFileDataObject expects, so
            // the shell clipboard receives each entry as a virtual file.
            data.SetData((IEnumerable<Raldero.Components.Shell.VirtualFileDataObject.IFileDescriptor>)files);
            System.Windows.Clipboard.SetDataObject(data);

            // Clears the directory copy and every cut field, so a later paste sees only this file
            // copy.
            DirectoryToCopy = null;
            FilesToCut.Clear();
            DirectoryToCut = null;
        }

        private void CopyDirectoryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // A directory copy replaces any earlier file copy; the target is chosen the same way
            // as in CreateDirectoryExecuted.
            FilesToCopy.Clear();

            // focus path node of the tree or the parent directory node
            if (e.Parameter != null && e.Parameter.ToString() == "DIRTREE") DirectoryToCopy = ViewModel?.CurrentTreeNode;
            else if (ViewModel?.CurrentItem != null && ViewModel.CurrentItem is DirectoryEntryDirectory && ((DirectoryEntryDirectory)ViewModel.CurrentItem).Bibliothek != null && ((DirectoryEntryDirectory)ViewModel.CurrentItem).IsParentNavigationPath == false) DirectoryToCopy = ((DirectoryEntryDirectory)ViewModel.CurrentItem).TreeNode;
            else DirectoryToCopy = ViewModel?.CurrentTreeNode;

            // The directory is turned into its DirectoryEntry and flattened like a file selection.
            DirectoryEntry[] files = FlattenTree(new List<DirectoryEntry>() { DirectoryToCopy.ToDirectoryEntry() }, ViewModel.CurrentTreeNode).ToArray();

            Raldero.Components.Shell.VirtualFileDataObject data = new Raldero.Components.Shell.VirtualFileDataObject(null, null);
            data.SetData((IEnumerable<Raldero.Components.Shell.VirtualFileDataObject.IFileDescriptor>)files);
            System.Windows.Clipboard.SetDataObject(data);

            // DirectoryToCopy stays set, while both cut fields are cleared.
            FilesToCut.Clear();
            DirectoryToCut = null;
        }

        private void CopyFileCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The result of Any is compared with true so that a null ViewModel or SelectedItems
            // disables the command; at least one selected non-navigation item from a library that
            // allows opening is needed.
            e.CanExecute = Priletra.Navigator.PageFrame.Manager.RightManager.AllowCommand(this, FileOpenCommand) && ViewModel?.SelectedItems?.Any(x => x.IsParentNavigationPath == false && x.Bibliothek != null && x.Bibliothek.AllowFileOpenCommand) == true;
        }

        private void CopyDirectoryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Library roots directly under RootTree cannot be copied as a directory.
            e.CanExecute = Priletra.Navigator.PageFrame.Manager.RightManager.AllowCommand(this, FileOpenCommand) && ViewModel?.CurrentTreeNode?.Bibliothek != null && ViewModel.CurrentTreeNode.Bibliothek.AllowFileOpenCommand && ViewModel.RootTree.Children.Contains(ViewModel.CurrentTreeNode) == false;
        }

        private void CutFileCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            FilesToCut.Clear();
            foreach (DirectoryEntry entry in FileList.SelectedItems.OfType<DirectoryEntry>())
            {
                // Read-only entries are skipped; if every selected entry is read-only, the list
                // stays empty and an empty data object still replaces the clipboard content.
                if (entry.IsReadOnly == false) FilesToCut.AddFirst(entry);
            }

            DirectoryEntry[] files = FlattenTree(FilesToCut.ToList(), ViewModel.CurrentTreeNode).ToArray();

            Raldero.Components.Shell.VirtualFileDataObject data = new Raldero.Components.Shell.VirtualFileDataObject(null, null);
            data.SetData((IEnumerable<Raldero.Components.Shell.VirtualFileDataObject.IFileDescriptor>)files);
            System.Windows.Clipboard.SetDataObject(data);

            // Clears the directory cut and the copy fields, so only this file cut stays recorded.
            DirectoryToCut = null;
            FilesToCopy.Clear();
            DirectoryToCopy = null;
        }

        private void CutDirectoryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            FilesToCut.Clear();

            // focus path node of the tree or the parent directory node
            if (e.Parameter != null && e.Parameter.ToString() == "DIRTREE") DirectoryToCut = ViewModel?.CurrentTreeNode;
            else if (ViewModel?.CurrentItem != null && ViewModel.CurrentItem is DirectoryEntryDirectory && ((DirectoryEntryDirectory)ViewModel.CurrentItem).Bibliothek != null && ((DirectoryEntryDirectory)ViewModel.CurrentItem).IsParentNavigationPath == false) DirectoryToCut = ((DirectoryEntryDirectory)ViewModel.CurrentItem).TreeNode;
            else DirectoryToCut = ViewModel?.CurrentTreeNode;

            // Flattened the same way as in CopyDirectoryCommandExecuted.
            DirectoryEntry[] files = FlattenTree(new List<DirectoryEntry>() { DirectoryToCut.ToDirectoryEntry() }, ViewModel.CurrentTreeNode).ToArray();

            Raldero.Components.Shell.VirtualFileDataObject data = new Raldero.Components.Shell.VirtualFileDataObject(null, null);
            data.SetData((IEnumerable<Raldero.Components.Shell.VirtualFileDataObject.IFileDescriptor>)files);
            System.Windows.Clipboard.SetDataObject(data);

            // DirectoryToCut stays set, while both copy fields are cleared.
            FilesToCopy.Clear();
            DirectoryToCopy = null;
        }

        private void CutFileCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Cutting needs both delete and open permission, from the library flags as well as
            // from RightManager, plus at least one selected writable item that is not the
            // parent-navigation entry.
            e.CanExecute = IsReadOnly == false && ViewModel?.CurrentTreeNode?.Bibliothek != null && ViewModel.CurrentTreeNode.IsReadOnly == false && ViewModel.CurrentTreeNode.Bibliothek.AllowDeleteFilesCommand && ViewModel.CurrentTreeNode.Bibliothek.AllowFileOpenCommand && Priletra.Navigator.PageFrame.Manager.RightManager.AllowCommand(this, FileOpenCommand) && Priletra.Navigator.PageFrame.Manager.RightManager.AllowCommand(this, DeleteFilesCommand) && ViewModel?.SelectedItems?.Any(x => x.IsParentNavigationPath == false && x.IsReadOnly == false) == true;
        }
        #endregion
    }
}
// ncrunch: no coverage end
