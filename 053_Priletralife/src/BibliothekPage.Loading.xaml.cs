/*
 * Resolves, and migrates where needed, the on-disk document folders for a participant and for one
 * of that participant's course records. It also drives the background load that builds the library
 * tree, picks the tree node to show once loading ends, and fills the file grid for that node. A
 * load runs in this order: LoadDataAsyncBegin clears the root tree, LoadDataAsyncPartial attaches
 * each finished library node, and LoadDataAsyncComplete chooses a node and calls FilesGridUpdate.
 * FilesGridUpdate subscribes to the chosen node's updateDirectory event, so a change in that
 * folder refills the grid. GotoPath/GotoFilename, LastDirectory and loadobject are state shared
 * across these steps, and GetPath builds a path string in the same backslash form that
 * _TryGotoFile walks.
 */
using DevExpress.Xpf.Data;
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Containers;
using Priletra.life.data.EntityClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Raldero.Components.Dialogs;
using Raldero.Components.Threading;
using Raldero.Infrastructure;
using Raldero.Types.Enums;
using Raldero.Types.ValueTypes;
using Priletra.life.Lightweight;
using Priletra.life.data.ValueTypeClasses;
using System.Windows.Controls.Primitives;

namespace Priletra.life
{
    /// <summary>
    /// Interaction Logic for BibliothekPage.xaml
    /// </summary>
    public partial class BibliothekPage : BasePage
    {
        #region Layout und Design

        /// <summary>
        /// Returns the course folder path nested inside the participant folder, renaming any folder
        /// found under an older naming scheme into that path. Returns null if any input or any
        /// needed property (participant ID or name, course ID, Auftrag display name) is missing, or
        /// if tnpath cannot be created. Only the CreateDirectory of tnpath is guarded, so an
        /// exception from a later Move or CreateDirectory reaches the caller.
        /// </summary>
        public static string? GetTvFullPath(PersonenBase? Teilnehmer, Teilnahmeverlauf? Verlauf, string? tnpath)
        {
            var tnid = Teilnehmer?.ID;
            var tnname = Teilnehmer?.Name;
            var tvid = Verlauf?.ID;
            var auftname = Verlauf?.Auftrag?.Anzeigename;
            if (string.IsNullOrWhiteSpace(tnpath) || tnid == null || tnname == null || tvid == null || auftname == null)
                return null;

            if (!Directory.Exists(tnpath))
            {
                try
                {
                    Directory.CreateDirectory(tnpath);
                }
                catch (Exception)
                {
                    return null;
                }
            }
            var tnnameold = tnname.ToString();
            var tnnamenew = tnname.ToString(NameType.NameFormat.NachnameVorname);
            // Example with participant ID 7 and course ID 42: oldTvid is " (0007,0042)", tnidnew
            // is " [#0007]" and tvNew is " [#0042]", so tvpath becomes tnpath\<Nachname Vorname>
            // [#0007]\<Auftrag> [#0042], with each folder name passed through AsFilenameName.
            var oldTvid = " (" + tnid.Value.ToString("0000") + "," + tvid.Value.ToString("0000") + ")";
            var auftnameold = " [" + auftname + "]";
            var tnidnew = " [#" + tnid.Value.ToString("0000") + "]";
            var tvNew = " [#" + tvid.Value.ToString("0000") + "]";

            // Three older candidate locations sit directly under tnpath: the old combined name
            // with Auftrag and both IDs, and the new-style name with the course tag. The target
            // tvpath sits one level down, inside the participant folder.
            var tnpathnameoldVid = Path.Combine(tnpath, (tnnameold + auftnameold + oldTvid).AsFilenameName());
            var tnpathnamenew = Path.Combine(tnpath, (tnnamenew + tnidnew).AsFilenameName());
            var tnpathnamenewVid = Path.Combine(tnpath, (tnnamenew + tvNew).AsFilenameName());
            var tvpath = Path.Combine(tnpathnamenew, auftname.AsFilenameName() + tvNew);

            // When the participant folder already exists, the migration runs only if the course
            // folder is missing inside it, so once the new layout is in place repeated calls leave
            // the disk unchanged.
            if (Directory.Exists(tnpathnamenew))
            {
                if (!Directory.Exists(tvpath))
                {
                    // Matches any subfolder whose name ends with the course tag, whatever text
                    // comes before it, so the first such folder found is renamed to the current
                    // Auftrag name. EnumerateDirectories yields paths that already begin with
                    // tnpathnamenew, so when that path is rooted, Path.Combine returns the entry
                    // unchanged.
                    var taVerlaufDir = Directory.EnumerateDirectories(tnpathnamenew).Where(dir => dir.EndsWith(tvNew)).FirstOrDefault();
                    if (taVerlaufDir != null)
                    {
                        //Rename new format
                        taVerlaufDir = Path.Combine(tnpathnamenew, taVerlaufDir);
                        Directory.Move(taVerlaufDir, tvpath);
                    }
                    else if (Directory.Exists(tnpathnamenewVid))
                    {
                        //Rename new format (old Vid Directory before version 16.5)
                        Directory.Move(tnpathnamenewVid, tvpath);
                    }
                    else if (Directory.Exists(tnpathnameoldVid))
                    {
                        //Rename new format (very old Vid Directory before version 16.4)
                        Directory.Move(tnpathnameoldVid, tvpath);
                    }
                    else
                    {
                        // The old-format search runs over tnpath, not the participant folder, and
                        // moves the match down one level into tvpath.
                        taVerlaufDir = Directory.EnumerateDirectories(tnpath).Where(dir => dir.EndsWith(oldTvid)).FirstOrDefault();
                        if (taVerlaufDir != null)
                        {
                            //Rename old format
                            taVerlaufDir = Path.Combine(tnpath, taVerlaufDir);
                            Directory.Move(taVerlaufDir, tvpath);
                        }
                        else
                        {
                            //Create new format
                            Directory.CreateDirectory(tvpath);
                        }
                    }

                }
            }
            else if (Directory.Exists(tnpathnamenewVid))
            {
                //Create Structure
                Directory.CreateDirectory(tnpathnamenew);
                //Rename new format (old Vid Directory before version 16.5)
                Directory.Move(tnpathnamenewVid, tvpath);
            }
            else
            {
                //Rename old format
                //Create Structure
                Directory.CreateDirectory(tnpathnamenew);

                // The same suffix search as in the branch above, taken when neither the new
                // participant folder nor the new-style course folder exists.
                var taVerlaufDir = Directory.EnumerateDirectories(tnpath).Where(dir => dir.EndsWith(oldTvid)).FirstOrDefault();
                if (taVerlaufDir != null)
                {
                    //Rename old format
                    taVerlaufDir = Path.Combine(tnpath, taVerlaufDir);
                    Directory.Move(taVerlaufDir, tvpath);
                }
                else
                {
                    //Create new format
                    Directory.CreateDirectory(tvpath);
                }

            }

            // Every path that returns here yields the new-format location, which exists at this
            // point either through a move or through a create.
            return tvpath;
        }

        /// <summary>
        /// Returns the participant folder under App.Settings.DocPathTn, migrating an older folder
        /// name if one is found. Returns null only when that setting is blank. The root folder is
        /// created when it is missing, and any exception from creating or moving folders reaches
        /// the caller.
        /// </summary>
        public static string? GetTnFullPath(PersonenBase Teilnehmer)
        {
            string? tnpath = null;
            var tnpath_root = App.Settings.DocPathTn;
            if (!string.IsNullOrWhiteSpace(tnpath_root))
            {
                var tnnameold = Teilnehmer.Name.ToString();
                var tnnamenew = Teilnehmer.Name.ToString(NameType.NameFormat.NachnameVorname);
                // Example with ID 7: tnidold is " (0007)" and tnidnew is " [#0007]", and the
                // target is "<Nachname Vorname> [#0007]".
                var tnidold = " (" + Teilnehmer.ID.ToString("0000") + ")";
                var tnidnew = " [#" + Teilnehmer.ID.ToString("0000") + "]";

                if (!Directory.Exists(tnpath_root))
                    Directory.CreateDirectory(tnpath_root);

                var tnpathnameold = Path.Combine(tnpath_root, (tnnameold + tnidold).AsFilenameName());
                tnpath = Path.Combine(tnpath_root, (tnnamenew + tnidnew).AsFilenameName());
                if (!Directory.Exists(tnpath))
                {
                    if (Directory.Exists(tnpathnameold))
                    {
                        //Rename old format
                        Directory.Move(tnpathnameold, tnpath);
                    }
                    else
                    {
                        // Catches a folder that already carries the new ID tag but has a different
                        // name part in front of it, and renames it to the current name.
                        var taVerlaufDir = Directory.EnumerateDirectories(tnpath_root).Where(dir => dir.EndsWith(tnidnew)).FirstOrDefault();
                        if (taVerlaufDir != null)
                        {
                            //Rename new format (old Vid Directory before version 16.5)
                            taVerlaufDir = Path.Combine(tnpath_root, taVerlaufDir);
                            Directory.Move(taVerlaufDir, tnpath);
                        }
                        else
                        {
                            // Old-format match by the " (0007)" suffix. Entries whose path
                            // contains ", " are skipped.
                            taVerlaufDir = Directory.EnumerateDirectories(tnpath_root).Where(dir => dir.EndsWith(tnidold) && !dir.Contains(", ")).FirstOrDefault();
                            if (taVerlaufDir != null)
                            {
                                //Rename old format
                                taVerlaufDir = Path.Combine(tnpath_root, taVerlaufDir);
                                Directory.Move(taVerlaufDir, tnpath);
                            }
                            else
                            {
                                //Create new format
                                Directory.CreateDirectory(tnpath);
                            }
                        }

                    }
                }
            }
            return tnpath;
        }




        #endregion Layout und Design

        #region Worker

        /// <summary>
        /// Called once for each library node that finishes loading. It decides whether the node
        /// starts expanded and attaches it to the root tree, either directly or under its pseudo
        /// parent.
        /// </summary>
        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            if (PartialLoadedData != null)
            {
                var item = (TreeNode)PartialLoadedData;
                // A node is expanded when there are fewer than two libraries, or when its child
                // count is at most max(2, ceil(30 / library count)). With 4 libraries the limit is
                // ceil(7.5) = 8 children; with 20 libraries it is ceil(1.5) = 2.
                if (Bibliotheken.Count < 2 ||
                    (item.Children.Count <= Math.Max(2, Math.Ceiling((double)30 / (double)Bibliotheken.Count))))
                    item.IsExpanded = true;

                var parent = item.Bibliothek.PseudoParentreenode;

                if (parent != null)
                {
                    // The first time a pseudo parent enters the root tree in a load, its Items are
                    // cleared so that children from an earlier load are dropped. Later siblings
                    // are only appended.
                    if (!ViewModel.RootTree.Items.Contains(parent))
                    {
                        parent.Items.Clear();
                        parent.Add(item);
                        ViewModel.RootTree.Add(parent);
                    }
                    else
                    {
                        parent.Add(item);
                    }
                }
                else
                {
                    ViewModel.RootTree.Add(item);
                }
            }
        }

        /// <summary>
        /// Depth-first, pre-order search that returns the first match. Online nodes match by ID and
        /// local nodes by Path; an online node never matches a local one. A null tree yields null.
        /// </summary>
        private TreeNode? FindNode(IEnumerable<TreeNode> tree, TreeNode node)
        {
            if (tree != null)
            {
                foreach (var item in tree)
                {
                    if (item.IsOnlineTreeNode && node.IsOnlineTreeNode &&
                        item.ID == node.ID)
                    {
                        return item;
                    }
                    else if (item.IsLocalTreeNode && node.IsLocalTreeNode &&
                        item.Path == node.Path)
                    {
                        return item;
                    }
                    var result = FindNode(item.Items, node);
                    if (result != null) return result;
                }
            }
            return null;
        }

        /// <summary>
        /// Runs after the background load ends, whether it succeeded, failed or was cancelled.
        /// Retry is the only path that returns false; Abort closes the page and still returns true.
        /// </summary>
        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object? Argument, object? LoadedData, Exception? Exception, bool Canceled)
        {
            ViewModel.ClearBusy();
            Log.Info("BibliothekPage::LoadDataAsyncComplete() - START");
            if (Exception != null)
            {
                switch (Msg.Show(Priletra.life.Resources.Strings.TopError, Priletra.life.Resources.Strings.TopFehlerLaden,
                    $"Es ist ein Fehler beim Abrufen der Daten aufgetreten.",
                    MsgButtons.AbortRetry, MsgIcons.Exclamation, MsgResult.Abort, Exception))
                {
                    case MsgResult.Abort:
                        ClosePage(true);
                        break;
                    case MsgResult.Retry:
                        return false;
                }
            }
            else
            {
                if (!Canceled)
                {
                    TreeNode? tn = null;
                    // AfterLoadAction takes the place of the whole node selection, so neither
                    // SetCurrentTreeNode nor FilesGridUpdate runs in that case.
                    if (AfterLoadAction != null)
                        AfterLoadAction.Invoke();
                    else
                    {
                        if (GotoPath != null)
                            tn = _TryGotoFile(GotoPath, GotoFilename);
                        else if (LastDirectory != null)
                        {
                            // The tree was rebuilt by this load, so the previous node is looked up
                            // again by ID or Path to find its counterpart among the new nodes.
                            tn = FindNode(ViewModel?.RootTree?.Children, LastDirectory);
                        }

                        // Fallback when neither the requested path nor the previous folder is
                        // found: select the last top-level node, if there is one.
                        if (tn == null && ViewModel?.RootTree?.Children?.Any() == true)
                            tn = ViewModel.RootTree.Children.Last();

                        ViewModel?.SetCurrentTreeNode(tn);

                        FilesGridUpdate();
                    }
                }
            }
            Log.Info("BibliothekPage::LoadDataAsyncComplete() - END");
            return true;
        }
        /// <summary>
        /// If the page has not finished loading, the target is stored and LoadDataAsyncComplete
        /// navigates to it later.
        /// </summary>
        public void TryGotoFile(string GotoPath, string? File)
        {
            if (IsLoadedComplete) _TryGotoFile(GotoPath, File);
            else
            {
                this.GotoPath = GotoPath;
                this.GotoFilename = File;
            }
        }
        /// <summary>
        /// Walks the tree one path segment at a time, matching each segment to a child's
        /// internTitle. When a file is given, only children that contain that file at some depth
        /// (HasFileRecusive) can match.
        /// </summary>
        private TreeNode? _TryGotoFile(string GotoPath, string? File)
        {
            // GotoFilename stays set after this method returns, so FilesGridUpdateEnd can select
            // the file once the grid is filled.
            GotoFilename = File;
            var tn = ViewModel.RootTree;
            foreach (var Path in GotoPath.Split('\\'))
            {
                // An empty segment stops the walk. For example "A\B\", as built by GetPath, splits
                // into "A", "B" and "", so the walk ends at B.
                if (tn == null || string.IsNullOrWhiteSpace(Path))
                    break;
                tn = tn.Children.FirstOrDefault(x => x.internTitle == Path && (GotoFilename == null || x.HasFileRecusive(GotoFilename)));
                if (tn != null) tn.IsExpanded = true;
            }
            // If a segment has no match, tn is null and the current node is left as it was. Nodes
            // expanded along the way stay expanded.
            if (tn != null)
                ViewModel.CurrentTreeNode = tn;
            this.GotoPath = null;
            return tn;
        }

        /// <summary>
        /// Builds a backslash path from the selected file's folder, or from the current node when
        /// no file is selected, by prepending titles up to the first node with a blank title. A
        /// node B under A under the root gives "A\B\".
        /// </summary>
        public string GetPath()
        {
            string path = string.Empty;
            TreeNode? x = null;
            if (ViewModel?.CurrentItem != null)
            {
                x = ViewModel.CurrentItem.ParentTreeNode;
            }
            else
            {
                x = ViewModel?.CurrentTreeNode;
            }
            while (x != null && !string.IsNullOrWhiteSpace(x.internTitle))
            {
                path = x.internTitle + @"\" + path;
                x = x.Parent;
            }
            return path;
        }

        /// <summary>
        /// Prepares a load: shows the busy state and empties the root tree, which
        /// LoadDataAsyncPartial then fills.
        /// </summary>
        protected override bool LoadDataAsyncBegin(object? Argument)
        {
            ViewModel.SetBusy("Dokumente werden abgerufen...");
            ViewModel.RootTree.Clear();
            Log.Info("BibliothekPage::LoadDataAsyncBegin()");

            // For the internal master-record categories the single library is rooted at a folder
            // named after the active Auftrag or current contact. If that record is missing, the
            // page closes and the load does not start.
            if (KategorieArt != null)
            {
                switch (KategorieArt.Value)
                {
                    case InterneBibliotheksarten.Stammsatz_auftragKategorie:
                        var auftrag = AuftragContainer.AktivAuftrag;
                        if (auftrag != null) SetRootDirectory(auftrag.ID, $"[intern] Aufträge_{auftrag.ID}(Auftragsstammakte [{auftrag.Anzeigename}])");
                        else { ClosePage(true); return false; }
                        break;
                    case InterneBibliotheksarten.Stammsatz_kontaktdatenbank:
                        if (CurrentContact != null) SetRootDirectory(CurrentContact.ID, $"[intern] Kontakte_{CurrentContact.ID}(Stammakte [{CurrentContact.Anzeigename}])");
                        else { ClosePage(true); return false; }
                        break;
                }
            }
            Cancel = false;
            return true;
        }

        /// <summary>
        /// Skips a reload when the document folders that apply would not change. A forced refresh
        /// in search mode reruns the search instead of reloading.
        /// </summary>
        public override bool RefreshData(object? Argument = null, bool ForceRefresh = false)
        {
            if (ViewModel.IsSearch && ForceRefresh)
            {
                ViewModel.DoSearch.StartWith(ViewModel.Search);
                return true;
            }
            else if (!ForceRefresh && !Init && lokal && !IsActualTeilnehmer)
            {
                var teilnehmer = TnData?.Data;
                // The registration is considered only when the data is a participant or a case.
                var activeRegistration = (teilnehmer != null && ((TnData?.IsTeilnehmer == true) || (TnData?.IsFall == true))) ? TnData?.ActiveRegistration : null;
                // Since && binds tighter than ||, this reads: the registration is gone while an
                // Auftrag was remembered, or a registration exists and its Auftrag is new or
                // different from the remembered one.
                if ((teilnehmer == null || activeRegistration == null) && lastAuftragID != null || teilnehmer != null && activeRegistration != null && (lastAuftragID == null || lastAuftragID != activeRegistration.AuftragID))
                {
                    using (var db = ConnectionManager.NewDataContext())
                    {
                        var templatePath = App.Settings.DocPathTemplates;
                        var otherPath = App.Settings.DocPathOther;
                        // The effective folders for the previous Auftrag start from App.Settings,
                        // and are overridden field by field by its configuration only when
                        // UseOwnDocPath is set and the value is not blank.
                        if (lastAuftragID != null)
                        {
                            var lastdirs = db.AuftraegeKonfig.Where(ak => ak.AuftragID == lastAuftragID && ak.UseOwnDocPath).Select(ak => new { ak.DocPathOther, ak.DocPathTemplates }).FirstOrDefault();
                            if (lastdirs != null)
                            {
                                if (!string.IsNullOrWhiteSpace(lastdirs.DocPathTemplates))
                                    templatePath = lastdirs.DocPathTemplates;
                                if (!string.IsNullOrWhiteSpace(lastdirs.DocPathOther))
                                    otherPath = lastdirs.DocPathOther;
                            }
                        }
                        var newAuftragID = activeRegistration?.AuftragID;
                        var newTemplatePath = App.Settings.DocPathTemplates;
                        var newOtherPath = App.Settings.DocPathOther;
                        if (newAuftragID != null)
                        {
                            var newdirs = db.AuftraegeKonfig.Where(ak => ak.AuftragID == newAuftragID && ak.UseOwnDocPath).Select(ak => new { ak.DocPathOther, ak.DocPathTemplates }).FirstOrDefault();
                            if (newdirs != null)
                            {
                                if (!string.IsNullOrWhiteSpace(newdirs.DocPathTemplates))
                                    newTemplatePath = newdirs.DocPathTemplates;
                                if (!string.IsNullOrWhiteSpace(newdirs.DocPathOther))
                                    newOtherPath = newdirs.DocPathOther;
                            }
                        }
                        // If the old and new template and other folders are the same, the tree
                        // content would be identical, so the reload is skipped.
                        if (templatePath == newTemplatePath && otherPath == newOtherPath)
                            return true;
                    }
                }
                else if ((teilnehmer == null || activeRegistration == null) && lastAuftragID == null || teilnehmer != null && activeRegistration != null)
                    return true;
            }
            return base.RefreshData(Argument, ForceRefresh);
        }

        /// <summary>
        /// Acts only when exactly one library is loaded, and does nothing otherwise. Setting Init
        /// makes later RefreshData calls fall through to the base reload.
        /// </summary>
        public void SetRootDirectory(int LinkID, string Directoryname)
        {
            if (Bibliotheken.Count == 1)
            {
                Bibliotheken.First!.Value.SetRootDirectory(LinkID, Directoryname);
                this.Init = true;
                ViewModel.SetCurrentTreeNode(Bibliotheken.First!.Value.DirectoryRootTreeNode);
            }
        }

        /// <summary>
        /// Whatever busy content was showing before is saved and put back afterwards, so an ongoing
        /// busy indicator survives the save. Retry repeats the loop, Ignore reports success and
        /// Abort reports failure.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            object? busy;
            while (true)
            {
                busy = null;
                if (ViewModel.IsBusy)
                    busy = ViewModel.BusyContent;
                ViewModel.SetBusy(Priletra.life.Resources.Strings.BusySaveData);

                try
                {
                    if (busy == null)
                        ViewModel.ClearBusy();
                    else
                        ViewModel.SetBusy(busy);
                    return true;
                }
                catch (Exception ex)
                {
                    if (busy == null)
                        ViewModel.ClearBusy();
                    else
                        ViewModel.SetBusy(busy);

                    switch (Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte, Priletra.life.Resources.Strings.SaveErrorMessageTitle, Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.AbortRetryIgnore, MsgIcons.Exclamation, MsgResult.Abort, ex))
                    {
                        case MsgResult.Ignore:
                            return true;
                        case MsgResult.Abort:
                            return false;
                        case MsgResult.Retry:
                            continue;
                    }
                }
            }
        }

        #region Liste

        /// <summary>
        /// Adds one file on the UI thread. The Parameter must be the current loadobject, so files
        /// that arrive from a superseded listing are dropped.
        /// </summary>
        private void FilesGridUpdateAdd(DirectoryEntry file, object Parameter)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                if (loadobject == Parameter)
                {
                    lock (ViewModel.Directory)
                    {
                        // In read-only mode each entry is flagged before it is added, so the grid
                        // never shows an editable entry.
                        if (IsReadOnly) file.IsReadOnly = true;

                        ViewModel.Directory.Add(file);
                    }
                }
            }));
        }
        /// <summary>
        /// Finishes a listing run, again only for the current loadobject. Cancelling empties the
        /// grid and stops listening to the folder, so later changes to it no longer refresh the
        /// grid.
        /// </summary>
        private void FilesGridUpdateEnd(bool canceled, object? Parameter)
        {
            Log.Info("BibliothekPage::FilesGridUpdateEnd() - START");
            if (loadobject == Parameter)
            {
                if (canceled)
                {
                    ViewModel.Directory.Clear();
                    if (LastDirectory != null)
                    {
                        LastDirectory.updateDirectory -= new TreeNode.updateDirectoryEventHandler(UpdateFileList);
                    }
                    LastDirectory = null;
                }
                else
                {
                    // Selects the file requested through _TryGotoFile, but only when the user has
                    // not already selected an item. The request is then cleared so it is used only
                    // once.
                    if (GotoFilename != null)
                    {
                        if (ViewModel.CurrentItem == null)
                        {
                            selectFile.StartWith(ViewModel.Directory.FirstOrDefault(x => x.Bezeichnung == GotoFilename));
                        }
                        GotoFilename = null;
                    }
                    ViewModel.ClearBusy();
                }
            }
            Log.Info("BibliothekPage::FilesGridUpdateEnd() - END");
        }
        private void UpdateFileList(object? sender, EventArgs e)
        {
            FilesGridUpdate();
        }
        /// <summary>
        /// Fills the grid with the files of the current tree node. Returns false when file
        /// operations are running or the user aborts after an error, and true otherwise. It can run
        /// off the UI thread, so every ViewModel change goes through Dispatcher.Invoke.
        /// </summary>
        internal bool FilesGridUpdate()
        {
            Log.Info("BibliothekPage::FilesGridUpdate() - START");
            while (true)
            {
                if (FileOperationsBw != null && FileOperationsBw.IsBusy)
                {
                    Log.Info("BibliothekPage::FilesGridUpdate() - END");
                    return false;
                }
                Dispatcher.Invoke(new Action(() =>
                {
                    ViewModel.SetBusy("Dateien werden abgerufen...");
                }));
                try
                {
                    // wir zeigen immer die untersten Ebene im TreeView an:
                    TreeNode? currentDirectory = null;
                    if (ViewModel != null && ViewModel.IsSearch)
                    {
                        // In search mode the first top-level node holds the results, with the
                        // current node as a fallback when there are none.
                        currentDirectory = ViewModel.RootTree.Children.FirstOrDefault() ?? ViewModel.CurrentTreeNode;
                    }
                    else
                    {
                        currentDirectory = ViewModel?.CurrentTreeNode;
                    }
                    if (currentDirectory != null)
                    {
                        // The handler is removed from the old node before it is added to the new
                        // one. Delegates compare by target and method, so the new delegate
                        // instance removes the earlier one; without this, each call would add one
                        // more handler and one change would refresh the grid several times.
                        if (LastDirectory != null)
                        {
                            LastDirectory.updateDirectory -= new TreeNode.updateDirectoryEventHandler(UpdateFileList);
                        }
                        LastDirectory = currentDirectory;
                        {
                            if (LastDirectory != null)
                                LastDirectory.updateDirectory += new TreeNode.updateDirectoryEventHandler(UpdateFileList);
                        }

                        Dispatcher.Invoke(new Action(() =>
                        {
                            // The lock matches the one in FilesGridUpdateAdd, so the two never add
                            // entries to the collection at the same time.
                            lock (ViewModel.Directory)
                            {
                                if (IsReadOnly)
                                {
                                    foreach (var file in currentDirectory.GetFileList())
                                    {
                                        file.IsReadOnly = true;
                                        ViewModel.Directory.Add(file);
                                    }
                                }
                                else
                                {
                                    foreach (var file in currentDirectory.GetFileList()) ViewModel.Directory.Add(file);
                                }
                            }
                            // When a folder holds exactly one file, it is selected automatically.
                            if (ViewModel.Directory.Count == 1) ViewModel.CurrentItem = ViewModel.Directory[0];
                        }));
                    }
                    else
                    {
                        Dispatcher.Invoke(new Action(() =>
                        {
                            ViewModel?.Directory?.Clear();
                            ViewModel.ClearBusy();
                        }));
                    }
                    Log.Info("BibliothekPage::FilesGridUpdate() - END");
                    return true;
                }
                catch (Exception ex)
                {
                    Dispatcher.Invoke(new Action(() =>
                    {
                        ViewModel.ClearBusy();
                    }));
                    // ShowThreadWait is used because this method may run off the UI thread. Retry
                    // repeats the whole listing, Ignore returns true and Abort returns false.
                    switch (Msg.ShowThreadWait(Priletra.life.Resources.Strings.TopError, Priletra.life.Resources.Strings.TopFehlerLaden, "Es ist ein Fehler beim Abrufen der Dateiliste aufgetreten. Der folgende Fehlertext gibt evtl. Aufschluss über die Fehlerursache:",
                        MsgButtons.AbortRetryIgnore, MsgIcons.Exclamation, MsgResult.Abort, ex))
                    {
                        case MsgResult.Ignore:
                            return true;
                        case MsgResult.Abort:
                            return false;
                        case MsgResult.Retry:
                            continue;
                    }
                }
            }
        }
        #endregion
        #endregion
    }
}
