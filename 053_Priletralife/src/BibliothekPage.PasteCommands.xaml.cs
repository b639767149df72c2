/*
 * Handles the library page's paste, delete and document-version commands. PasteCommandExecuted
 * runs on the UI thread. It picks a busy message, creates one reusable BackgroundWorker, reads the
 * Windows clipboard only when no in-page source is pending, and starts the worker with the target
 * node. Paste copies or moves entries on the worker thread, and PasteEnd clears the busy state and
 * refreshes the grid. FilesToCopy, FilesToCut, DirectoryToCopy, DirectoryToCut, DropList and
 * ClipFileList are shared page state, checked in that order. MoveFiles merges folder trees on disk
 * by CRC.
 */
#region NameSpaces

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using seltania.controlsWPF;
using Raldero.Components.Dialogs;
using Raldero.Components.Shell;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;

#endregion

namespace Priletra.life
{
    public partial class BibliothekPage : BasePage
    {
        #region ProtectedMethods

        /// <summary>
        /// CutDirectoryCommand executable
        /// </summary>
        private void CutDirectoryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Cutting a directory needs several things at once. Page-level rights for both
            // FileOpenCommand and DeleteFilesCommand, both permissions on the current node's
            // library, a writable node, and a node that is not a direct child of RootTree. The
            // null-conditional test ends the chain before the later plain ViewModel and
            // CurrentTreeNode reads when either is null.
            e.CanExecute = (Priletra.Navigator.PageFrame.Manager.RightManager.AllowCommand(this, FileOpenCommand) && Priletra.Navigator.PageFrame.Manager.RightManager.AllowCommand(this, DeleteFilesCommand)) && (ViewModel?.CurrentTreeNode?.Bibliothek != null && ViewModel.CurrentTreeNode.Bibliothek.AllowFileOpenCommand && ViewModel.CurrentTreeNode.Bibliothek.AllowDeleteFilesCommand && !ViewModel.CurrentTreeNode.IsReadOnly) && !(ViewModel.RootTree.Children.Contains(ViewModel.CurrentTreeNode));
        }

        #region File

        /// <summary>
        /// Paste
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Paste(object sender, DoWorkEventArgs e)
        {
            // The argument is the node that PasteCommandExecuted passed to RunWorkerAsync.
            TreeNode TargetTreeNode = (TreeNode)e.Argument;

            // Only the first pending source is pasted, in the order copy list, cut list, directory
            // copy, directory cut, external files. The others stay pending for a later paste.
            if (FilesToCopy.Count > 0)
            {
                // If any copied directory's node IsParentOf the target, the whole batch is skipped
                // without a message. The copy list is never cleared in this branch, so the same
                // entries can be pasted again.
                if (!FilesToCopy.Any(x => x.IsDirectory && ((DirectoryEntryDirectory)x).TreeNode.IsParentOf(TargetTreeNode)))
                {
                    // ToArray takes a snapshot, so changes to FilesToCopy while items are being
                    // copied do not break the loop.
                    foreach (DirectoryEntry item in FilesToCopy.ToArray())
                    {
                        // again records whether the target already holds an entry of the same
                        // name. Files are looked up only among files and directories only among
                        // child directories.
                        bool again = false;
                        if (item.IsFile)
                        {
                            again = TargetTreeNode.GetFile(item.Bezeichnung, false) != null;
                        }
                        else
                        {
                            again = TargetTreeNode.GetChildDirectoryIfExist(item.Bezeichnung, false) != null;
                        }
                        // Any exception while naming or copying one item is swallowed. The
                        // remaining items are still copied, and the failed one is silently left
                        // out.
                        try
                        {
                            String AddString = item.Bezeichnung;
                            if (again)
                            {
                                if (item.IsFile)
                                {
                                    // The extension starts at the last dot. Example: 'Bericht.pdf'
                                    // splits into 'Bericht' and 'pdf', and 'a.tar.gz' into 'a.tar'
                                    // and 'gz'. A name without a dot keeps the whole name and an
                                    // empty extension, so no dot is added back.
                                    int dotIdx = AddString.LastIndexOf('.');
                                    bool hasExt = dotIdx != -1;
                                    string dName = hasExt ? AddString.Substring(0, dotIdx) : AddString;
                                    string ext = hasExt ? AddString.Substring(dotIdx + 1) : string.Empty;

                                    // Numbering starts at 2 and climbs until the target has no
                                    // file of that name. Example: with 'Bericht.pdf' and 'Bericht
                                    // - 2.pdf' present, the copy becomes 'Bericht - 3.pdf'.
                                    int nr = 2;
                                    while (TargetTreeNode.GetFile($"{dName} - {nr}{(hasExt ? "." : string.Empty)}{ext}", false) != null) nr++;
                                    AddString = $"{dName} - {nr}{(hasExt ? "." : string.Empty)}{ext}";
                                }
                                else
                                {
                                    // Directory names get no extension split. Example: if
                                    // 'Vorlagen' exists, the copy becomes 'Vorlagen - 2', or the
                                    // next free number.
                                    string dName = AddString;

                                    int nr = 2;
                                    while (TargetTreeNode.GetChildDirectoryIfExist($"{dName} - {nr}", false) != null) nr++;
                                    AddString = $"{dName} - {nr}";
                                }
                            }
                            // Without a name clash AddString is still the original name, so the
                            // copy keeps it.
                            item.Copy(TargetTreeNode, NewFilename: AddString);
                        }
                        catch (Exception)
                        {
                            //ignored
                        }
                    }
                }
            }
            else if (FilesToCut.Count > 0)
            {
                // Same subtree guard as for copies. When it trips, nothing is moved, and both
                // FilesToCut and the clipboard stay as they were.
                if (!FilesToCut.Any(x => x.IsDirectory && ((DirectoryEntryDirectory)x).TreeNode.IsParentOf(TargetTreeNode)))
                {
                    foreach (DirectoryEntry item in FilesToCut.ToArray())
                    {
                        // Items already in the target, and a directory whose own node is the
                        // target, are skipped rather than moved onto themselves.
                        if (item.ParentTreeNode != TargetTreeNode && !(item is DirectoryEntryDirectory && ((DirectoryEntryDirectory)item).TreeNode == TargetTreeNode))
                        {
                            bool again = false;
                            if (item.IsFile)
                            {
                                again = TargetTreeNode.GetFile(item.Bezeichnung, false) != null;
                            }
                            else
                            {
                                again = TargetTreeNode.GetChildDirectoryIfExist(item.Bezeichnung, false) != null;
                            }
                            String AddString = item.Bezeichnung;
                            if (again)
                            {
                                if (item.IsFile)
                                {
                                    int dotIdx = AddString.LastIndexOf('.');
                                    bool hasExt = dotIdx != -1;
                                    string dName = hasExt ? AddString.Substring(0, dotIdx) : AddString;
                                    string ext = hasExt ? AddString.Substring(dotIdx + 1) : string.Empty;

                                    int nr = 2;
                                    while (TargetTreeNode.GetFile($"{dName} - {nr}{(hasExt ? "." : string.Empty)}{ext}", false) != null) nr++;
                                    AddString = $"{dName} - {nr}{(hasExt ? "." : string.Empty)}{ext}";
                                }
                                else
                                {
                                    string dName = AddString;

                                    int nr = 2;
                                    while (TargetTreeNode.GetChildDirectoryIfExist($"{dName} - {nr}", false) != null) nr++;
                                    AddString = $"{dName} - {nr}";
                                }
                            }
                            // Unlike the copy branch, this call has no try block. An exception
                            // leaves the DoWork handler, and BackgroundWorker hands it to
                            // RunWorkerCompleted. PasteEnd still runs, the remaining items stay
                            // where they are, and FilesToCut is not cleared.
                            item.Move(TargetTreeNode, AddString);
                        }
                    }
                    // A cut is one-shot: the list is emptied after the moves, so a second paste
                    // does not try to move the same entries again.
                    FilesToCut.Clear();
                    // The WPF clipboard has to be used from an STA thread, so clearing it is
                    // marshalled to the UI thread. Invoke waits until the clear has run.
                    Application.Current.Dispatcher.Invoke(() => System.Windows.Clipboard.Clear());
                }
            }
            else if (DirectoryToCopy != null)
            {
                if (!DirectoryToCopy.IsParentOf(TargetTreeNode))
                {
                    // Here the counter starts at 1 and is raised before the first retry, so the
                    // first clash already gives 'Title - 2'. Example: with 'Projekt' and 'Projekt
                    // - 2' present, the copy is named 'Projekt - 3'.
                    String AddString = DirectoryToCopy.Title;
                    int nr = 1;
                    while (TargetTreeNode.GetChildDirectoryIfExist(AddString, false) != null)
                    {
                        nr++;
                        AddString = DirectoryToCopy.Title + " - " + nr;
                    }

                    // Copy returns the new directory, and the free name goes onto its Bezeichnung.
                    // DirectoryToCopy stays set, so it can be pasted again.
                    DirectoryToCopy.Copy(TargetTreeNode).Bezeichnung = AddString;
                }
            }
            else if (DirectoryToCut != null)
            {
                if (!DirectoryToCut.IsParentOf(TargetTreeNode))
                {
                    // Same naming rule as the directory copy, based on Title.
                    String AddString = DirectoryToCut.Title;
                    int nr = 1;
                    while (TargetTreeNode.GetChildDirectoryIfExist(AddString, false) != null)
                    {
                        nr++;
                        AddString = DirectoryToCut.Title + " - " + nr;
                    }

                    // The title is changed before Move, so the directory arrives under the free
                    // name. Afterwards DirectoryToCut is cleared and the clipboard emptied, which
                    // makes the cut one-shot.
                    DirectoryToCut.Title = AddString;
                    DirectoryToCut.Move(TargetTreeNode);
                    DirectoryToCut = null;
                    Application.Current.Dispatcher.Invoke(() => System.Windows.Clipboard.Clear());
                }
            }
            else
            {
                // These are files from the Windows clipboard. A file drop list takes precedence
                // over the virtual file list when both are set.
                if (DropList != null)
                {
                    ImportFiles(DropList.ToArray(), TargetTreeNode, true);
                }
                else if (ClipFileList != null)
                {
                    ImportFiles(ClipFileList, TargetTreeNode);
                }
            }
        }

        /// <summary>
        /// PasteRep
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PasteRep(object sender, ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// PasteEnd
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PasteEnd(object sender, RunWorkerCompletedEventArgs e)
        {
            // RunWorkerAsync was called on the UI thread through the dispatcher, so this handler
            // runs there and can update the view model and grid. It also runs when Paste ended
            // with an exception.
            ViewModel.ClearBusy();
            FilesGridUpdate();
        }

        /// <summary>
        /// PasteCommand executed
        /// </summary>
        private void PasteCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The busy text is picked in the same priority order that Paste uses.
            if (FilesToCopy.Count > 0)
            {
                ViewModel.SetBusy(@"Dateien/Verzeichnisse kopieren...");
            }
            else if (FilesToCut.Count > 0)
            {
                ViewModel.SetBusy(@"Dateien/Verzeichnisse verschieben...");
            }
            else if (DirectoryToCopy != null)
            {
                ViewModel.SetBusy(@"Verzeichnis kopieren...");
            }
            else if (DirectoryToCut != null)
            {
                ViewModel.SetBusy(@"Verzeichnis verschieben...");
            }
            else
            {
                ViewModel.SetBusy(@"Dateien aus der Zwischenablage einfügen...");
            }
            // The worker is created once and kept. Attaching the handlers only here stops them
            // from being added again on every paste.
            if (PasteBackgroundWorker == null)
            {
                PasteBackgroundWorker = new BackgroundWorker()
                {
                    WorkerReportsProgress = true
                };
                PasteBackgroundWorker.DoWork += Paste;
                PasteBackgroundWorker.ProgressChanged += PasteRep;
                PasteBackgroundWorker.RunWorkerCompleted += PasteEnd;
            }
            // While a paste is still running, nothing more happens. The running paste's PasteEnd
            // later clears the busy state set above.
            if (!PasteBackgroundWorker.IsBusy)
            {
                // The Windows clipboard is read only when no in-page source is pending, so a
                // pending in-page cut or copy wins over clipboard contents.
                if (FilesToCut == null || !FilesToCut.Any())
                {
                    if (FilesToCopy == null || !FilesToCopy.Any())
                    {
                        if (DirectoryToCut == null && DirectoryToCopy == null)
                        {
                            if (System.Windows.Clipboard.ContainsFileDropList())
                            {
                                // Real file paths on the clipboard become DropList. ClipFileList
                                // is not touched in this branch, and Paste prefers DropList in any
                                // case.
                                DropList = System.Windows.Clipboard.GetFileDropList().OfType<string>().ToList();
                            }
                            else
                            {
                                // Without a drop list, DropList is cleared and virtual files are
                                // read through VirtualFileDataObject. A failure there leaves
                                // ClipFileList null, so the paste finds nothing to import from it.
                                DropList = null;
                                try
                                {
                                    if (ClipboardExtensions.IsFile())
                                    {
                                        ClipFileList = VirtualFileDataObject.GetFiles(System.Windows.Clipboard.GetDataObject()).ToList();
                                    }
                                }
                                catch (Exception)
                                {
                                    ClipFileList = null;
                                }
                            }
                        }
                    }
                }
                // The worker starts only when some source has content; otherwise the busy state is
                // dropped at once.
                if ((DropList != null && DropList.Any()) || (ClipFileList != null && ClipFileList.Any()) ||
                    (FilesToCut != null && FilesToCut.Any()) || (FilesToCopy != null && FilesToCopy.Any()) ||
                    DirectoryToCut != null || DirectoryToCopy != null)
                {
                    TreeNode tmpCurrentPathItem;
                    // A TreeNode parameter names the target; any other parameter, or none, means
                    // the current node.
                    if (e.Parameter != null && e.Parameter is TreeNode)
                    {
                        tmpCurrentPathItem = (TreeNode)e.Parameter;
                    }
                    else
                    {
                        tmpCurrentPathItem = ViewModel.CurrentTreeNode;
                    }
                    // The start is queued on the dispatcher, so RunWorkerAsync runs after this
                    // handler returns, with the target captured in tmpCurrentPathItem.
                    Dispatcher.BeginInvoke((Action)(() =>
                    {
                        PasteBackgroundWorker.RunWorkerAsync(tmpCurrentPathItem);
                    }));
                }
                else
                {
                    ViewModel.ClearBusy();
                }
            }
        }

        /// <summary>
        /// PasteCommand executable
        /// </summary>
        private void PasteCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Paste is blocked outright when the page is read-only or the add-files right is
            // missing.
            if (!IsReadOnly && Priletra.Navigator.PageFrame.Manager.RightManager.AllowCommand(this, AddFilesCommand))
            {
                if (e.Parameter != null && e.Parameter is TreeNode)
                {
                    // For an explicit target node, only that node's library permission, its
                    // read-only state and the title '[ .. ]' decide. Pending content is not
                    // checked on this path.
                    e.CanExecute = ((TreeNode)e.Parameter).Bibliothek != null &&
                        ((TreeNode)e.Parameter).Bibliothek.AllowAddFilesCommand &&
                        !((TreeNode)e.Parameter).IsReadOnly && ((TreeNode)e.Parameter).Title != "[ .. ]";
                }
                else
                {
                    // Without a parameter, something must be pending. That means an in-page
                    // source, a file drop list, or FileGroupDescriptor data, which is the
                    // clipboard format for virtual files.
                    if (FilesToCopy.Count > 0 || FilesToCut.Count > 0 ||
                        DirectoryToCopy != null || DirectoryToCut != null ||
                        System.Windows.Clipboard.ContainsFileDropList() || System.Windows.Clipboard.ContainsData(@"FileGroupDescriptor"))
                    {
                        //normal
                        e.CanExecute = ViewModel?.CurrentTreeNode?.Bibliothek !=
                            null &&
                            ViewModel.CurrentTreeNode.Bibliothek.AllowAddFilesCommand &&
                            !ViewModel.CurrentTreeNode.IsReadOnly;
                        // If the current node refuses, the command can still be enabled when it
                        // was not raised from a grid row or from the page itself. It then depends
                        // only on the current item being a directory entry that has a library and
                        // is not the parent navigation entry.
                        if (!e.CanExecute)
                        {
                            if (!(e.OriginalSource is RowControl) && !(e.OriginalSource is BibliothekPage))
                            {
                                //no outside rowControl and no outside in BibliotheckPage
                                e.CanExecute = ViewModel?.CurrentItem != null &&
                                    ViewModel.CurrentItem is DirectoryEntryDirectory &&
                                    ((DirectoryEntryDirectory)ViewModel.CurrentItem).Bibliothek !=
                                    null && !((DirectoryEntryDirectory)ViewModel.CurrentItem).IsParentNavigationPath;
                            }
                        }
                    }
                    else
                        e.CanExecute = false;
                }
            }
            else
                e.CanExecute = false;
        }

        /// <summary>
        /// DeleteFilesCommand executed
        /// </summary>
        private void DeleteFilesCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The deletion itself happens in DeleteFilesDo.
            DeleteFilesDo();
        }

        /// <summary>
        /// DeleteFilesCommand executable
        /// </summary>
        private void DeleteFilesCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled when at least one selected entry is neither the parent navigation entry nor
            // read-only, even if other selected entries are.
            e.CanExecute = !IsReadOnly && FileList.SelectedItems != null &&
                FileList.SelectedItems.OfType<DirectoryEntry>().Any(x => !x.IsParentNavigationPath && !x.IsReadOnly);
        }

        #endregion File

        #region Meta

        /// <summary>
        /// MetaFileOpenCommand executed
        /// </summary>
        private void MetaFileOpenCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Each selected version is opened in turn, working from a snapshot of the selection.
            foreach (DokumenteMeta item in Properties.SelectedMetaList.ToArray())
            {
                FileOpenDo(item);
            }
        }

        /// <summary>
        /// MetaFileOpenCommand executable
        /// </summary>
        private void MetaFileOpenCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = Properties.SelectedMetaList.Count > 0;
        }

        /// <summary>
        /// MetaFilePrintCommand executed
        /// </summary>
        private void MetaFilePrintCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            foreach (DokumenteMeta item in Properties.SelectedMetaList.ToArray())
            {
                FilePrintDo(item);
            }
        }

        /// <summary>
        /// MetaFilePrintCommand executable
        /// </summary>
        private void MetaFilePrintCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = Properties.SelectedMetaList.Count > 0;
        }

        /// <summary>
        /// MetaFileMailCommand executed
        /// </summary>
        private void MetaFileMailCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            foreach (DokumenteMeta item in Properties.SelectedMetaList.ToArray())
            {
                // Passes true only when the parameter's text is 'PDF' in any letter case; a null
                // parameter gives false.
                FileMailDo(e.Parameter?.ToString().ToUpper() == "PDF", item);
            }
        }

        /// <summary>
        /// MetaFileMailCommand executable
        /// </summary>
        private void MetaFileMailCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = Properties.SelectedMetaList.Count > 0;
        }

        /// <summary>
        /// MetaFileReplayCommand executed
        /// </summary>
        private void MetaFileReplayCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The selected version is handed to SetLastMeta on the current file. The parent node
            // is then refreshed, and the file is selected again so the view shows the refreshed
            // state.
            DokumenteMeta lastMeta = Properties.SelectedMeta;
            var newLast = (OnlineDirectoryEntryFile)ViewModel.CurrentItem;
            newLast.SetLastMeta(lastMeta);
            newLast.ParentTreeNode.update();
            ViewModel.SetCurrentItem(newLast);
        }

        /// <summary>
        /// MetaFileReplayCommand executable
        /// </summary>
        private void MetaFileReplayCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Requires a writable page and a writable current item. It also needs the page-level
            // open-version and edit rights, and the same two permissions on the item's library.
            if (ViewModel.CurrentItem != null && !IsReadOnly &&
                Priletra.Navigator.PageFrame.Manager.RightManager.AllowCommand(this, MetaFileOpenCommand) &&
                    Priletra.Navigator.PageFrame.Manager.RightManager.AllowCommand(this, FileEditCommand))
            {
                e.CanExecute = Properties.SelectedMeta != null && !ViewModel.CurrentItem.IsReadOnly &&
                    ViewModel.CurrentItem?.Bibliothek != null &&
                    ViewModel.CurrentItem.Bibliothek.AllowMetaFileOpenCommand &&
                    ViewModel.CurrentItem.Bibliothek.AllowFileEditCommand;
            }
            else
                e.CanExecute = false;
        }

        /// <summary>
        /// AddMetaFilesCommand executed
        /// </summary>
        private void AddMetaFilesCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The version tag goes before the extension, or at the end of a name without a dot.
            // Example: 'Plan.docx' with version 3 gives 'Plan_Version3.docx', and 'Plan' gives
            // 'Plan_Version3'. Only SelectedMeta is used, even when several versions are selected.
            var currentItem = (OnlineDirectoryEntryFile)ViewModel.CurrentItem;
            var idx = currentItem.File.Bezeichnung.LastIndexOf('.');
            if (idx == -1) idx = currentItem.File.Bezeichnung.Length;

            DokumenteMeta selectedMeta = Properties.SelectedMeta;
            var newName = currentItem.File.Bezeichnung.Substring(0, idx) + "_Version" +
                         selectedMeta.Version + currentItem.File.Bezeichnung.Substring(idx, currentItem.File.Bezeichnung.Length - idx);

            // An existing file of that name is never overwritten. The user gets a warning and
            // nothing is created.
            if (currentItem.ParentTreeNode.GetFile(newName, false) == null)
            {
                // The new file gets the content stream of the selected version and keeps the
                // source file's document type.
                currentItem.ParentTreeNode.CreateFile(currentItem.GetStream(selectedMeta), newName, null, currentItem.File.DokumententypId);
                currentItem.ParentTreeNode.update();
                ViewModel.SetCurrentItem(currentItem);
                Msg.Show("Dokument erstellen", "Erfolgreich",
                "Die Datei '" + newName + "' wurde im derzeitigen Verzeichnis angelegt.");
            }
            else
            {
                Msg.Show("Dokument erstellen", "Dateiname bereits vorhanden", "Der Dateiname '" +
                newName + "' ist bereits vorhanden." +
                "<br/><br/>Der Vorgang wird abgebrochen.", icon: MsgIcons.Warning);
            }
        }

        /// <summary>
        /// AddMetaFilesCommand executable
        /// </summary>
        private void AddMetaFilesCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (!IsReadOnly &&
                ViewModel?.CurrentItem?.Bibliothek != null
                && !ViewModel.CurrentItem.IsReadOnly
                && ViewModel.CurrentItem.Bibliothek.AllowMetaFileOpenCommand
                && ViewModel.CurrentItem.Bibliothek.AllowMetaFileReplayCommand
                && ViewModel.CurrentItem.Bibliothek.AllowAddFilesCommand
                && Priletra.Navigator.PageFrame.Manager.RightManager.AllowCommand(this, MetaFileOpenCommand)
                && Priletra.Navigator.PageFrame.Manager.RightManager.AllowCommand(this, MetaFileReplayCommand)
                && Priletra.Navigator.PageFrame.Manager.RightManager.AllowCommand(this, AddFilesCommand)
                )
            {
                e.CanExecute = Properties.SelectedMetaList.Count > 0;
            }
            else
                e.CanExecute = false;
        }

        /// <summary>
        /// DeleteMetaFilesCommand executed
        /// </summary>
        private void DeleteMetaFilesCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Versions are soft-deleted: each one is marked deleted with the user's acronym and
            // the current time. One SaveChanges stores all the marks together after the loop.
            // Single throws when the ID matches no row or several rows, which aborts before
            // anything is saved.
            using (QlDataContext dc = ConnectionManager.NewDataContext())
            {
                foreach (var metaToDelete in Properties.SelectedMetaList.ToArray())
                {
                    int metaID = metaToDelete.ID;
                    var meta = dc.DokumenteMeta.Where(metas => metas.ID == metaID).Single();
                    meta.TechDaten.Geloescht = true;
                    meta.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
                    meta.TechDaten.GeloeschtDatum = DateTime.Now;
                }
                dc.SaveChanges();
            }

            // The current item is held before the refresh and selected again afterwards.
            var temp = ViewModel.CurrentItem;
            ViewModel.CurrentItem.ParentTreeNode.update();
            ViewModel.SetCurrentItem(temp);
        }

        /// <summary>
        /// DeleteMetaFilesCommand executable
        /// </summary>
        private void DeleteMetaFilesCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // At least one version must stay undeleted. Example: with three live versions in the
            // list, selecting two enables delete, and selecting all three disables it.
            e.CanExecute = !IsReadOnly &&
                (ViewModel?.CurrentItem != null && ViewModel.CurrentItem.IsFile &&
                !((DirectoryEntryFile)ViewModel.CurrentItem).IsReadOnly && ViewModel.CurrentItem is OnlineDirectoryEntryFile &&
                Properties.SelectedMetaList.Count > 0 &&
                ((IEnumerable<DokumenteMeta>)(Properties.metaList).ItemsSource).Where(x => !x.TechDaten.Geloescht).Count() >
                    Properties.SelectedMetaList.Count);
        }

        /// <summary>
        /// Execute show details
        /// </summary>
        private void ShowDetailsCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            DocumentWindow.Show();
        }

        /// <summary>
        /// Can execute show details
        /// </summary>
        private void ShowDetailsCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Details are offered only for OnlineDirectoryEntryFile items.
            e.CanExecute = ViewModel?.CurrentItem != null && ViewModel.CurrentItem.IsFile &&
                ViewModel.CurrentItem is OnlineDirectoryEntryFile;
        }

        private void DocumentWindow_OkButtonClicked(object sender, EditDialogWindow e)
        {
            DocumentWindow.Close();
        }

        #endregion

        #endregion ProtectedMethods

        #region PrivateMethods

        /// <summary>
        /// Verschiebt dateien per CRC-Prüfung
        /// </summary>
        /// <param name="fromDir"></param>
        /// <param name="ToDir"></param>
        private void MoveFiles(String fromDir, String ToDir)
        {
            // The folder structure is mirrored first, so every file below already has a target
            // directory when it is moved. Target paths are formed by replacing fromDir with ToDir
            // in the source path.
            foreach (string dirPath in Directory.GetDirectories(fromDir, "*",
                SearchOption.AllDirectories))
            {
                if (!Directory.Exists((dirPath).Replace(fromDir, ToDir)))
                {
                    Directory.CreateDirectory(dirPath.Replace(fromDir, ToDir));
                }
            }

            foreach (string filePath in Directory.GetFiles(fromDir, "*",
                SearchOption.AllDirectories))
            {
                // A name clash is settled by CRC. Equal content means the source is a duplicate,
                // and it is deleted.
                if (File.Exists(filePath.Replace(fromDir, ToDir)))
                {
                    long crcSource = MainModule.CRC32.Instance.GetLongCrc32(filePath);
                    long crcTarget = MainModule.CRC32.Instance.GetLongCrc32(filePath.Replace(fromDir, ToDir));

                    // When the content differs, the source is moved to the target as 'QL5_' plus
                    // its name. If that name is already taken, the source is deleted when its CRC
                    // matches that file, and otherwise left in place. Example: an a.txt that
                    // differs from the target's a.txt becomes QL5_a.txt. A third, different a.txt
                    // on a later run stays in the source.
                    if (crcSource != crcTarget)
                    {
                        if (File.Exists(filePath.Replace(fromDir, ToDir).Replace(Path.GetFileName(filePath), "QL5_" + Path.GetFileName(filePath))))
                        {
                            if (crcSource == MainModule.CRC32.Instance.GetLongCrc32(filePath.Replace(fromDir, ToDir).Replace(Path.GetFileName(filePath), "QL5_" + Path.GetFileName(filePath))))
                            {
                                File.Delete(filePath);
                            }
                        }
                        else
                        {
                            File.Move(filePath, filePath.Replace(fromDir, ToDir).Replace(Path.GetFileName(filePath), "QL5_" + Path.GetFileName(filePath)));
                        }
                    }
                    else
                    {
                        File.Delete(filePath);
                    }
                }
                else
                {
                    File.Move(filePath, filePath.Replace(fromDir, ToDir));
                }
            }

            // Empty directories are removed deepest first, ordered by path length, so a parent
            // emptied by deleting its children is caught in the same pass. Directories still
            // holding a left-over file survive.
            foreach (string dirPath in Directory.GetDirectories(fromDir, "*", SearchOption.AllDirectories).OrderByDescending(dir => dir.Length).ToList())
            {
                if (!Directory.GetDirectories(dirPath, "*", SearchOption.TopDirectoryOnly).Any() && !Directory.GetFiles(dirPath, "*", SearchOption.TopDirectoryOnly).Any())
                {
                    Directory.Delete(dirPath);
                }
            }

            // The root is removed only when everything below it was moved or deleted.
            if (!Directory.GetDirectories(fromDir, "*", SearchOption.TopDirectoryOnly).Any() && !Directory.GetFiles(fromDir, "*", SearchOption.TopDirectoryOnly).Any())
            {
                Directory.Delete(fromDir);
            }
        }

        #endregion PrivateMethods
    }
}
