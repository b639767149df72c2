/*
 * Lists folder navigators and documents for online tree nodes, runs such listings on one shared
 * BackgroundWorker, and moves folders and files. GetFileList builds directory entries in memory,
 * then loads the non-deleted documents of the given nodes and attaches each one's newest metadata
 * row. GetFilesAsync and GetFilesAsyncEnd share GetFilesAsyncBW and GetFilesAsyncWorkLoad: a
 * request made while the worker is busy is parked and started from the completion handler. Folder
 * moves rewrite nested-set L/R bounds in one SQL statement before the in-memory tree is changed;
 * file moves either update the row in the same database or copy the file to the other library and
 * delete the original.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life;

public partial class OnlineDokumentenBibliothek : DokumentenBibliothek
{
    public override List<DirectoryEntry> GetFileList(IEnumerable<TreeNode> TreeNodes, bool ExcludeDirectoryNavigators = false)
    {
        using var bl = ConnectionManager.NewDataContext($"{ContextPrefix}: GetFileList", dbConnectionString);
        var returnList = new List<DirectoryEntry>();
        foreach (TreeNode TreeNode in TreeNodes)
        {
            // A null node, a non-online node or a node from another library throws
            // ArgumentException, which discards any entries already collected.
            if (TreeNode == null || !TreeNode.IsOnlineTreeNode || TreeNode.Bibliothek != this)
            {
                throw new ArgumentException("The treenodes must be OnlineTreeNodes and be child of this library.");
            }
            // only add the DirectoryNavigator when needed.
            if (!ExcludeDirectoryNavigators && TreeNode.ID != _rootNode.ID)
            {
                // The "[ .. ]" entry points to the parent and is left out for the root node, which
                // has no parent.
                returnList.Add(new DirectoryEntryDirectory(this, TreeNode, TreeNode.Parent, "[ .. ]"));
            }
            // With ExcludeDirectoryNavigators set, neither parent nor child folder entries are
            // added, so the result holds only files.
            if (!ExcludeDirectoryNavigators)
            {
                foreach (var childNode in TreeNode.Children)
                {
                    returnList.Add(new DirectoryEntryDirectory(this, TreeNode, childNode));
                }
            }
        }

        var pathIDs = TreeNodes.Select(x => x.ID).ToList();
        // Documents of all given nodes come back in one list sorted by Bezeichnung, after all
        // folder entries.
        var files = bl.Dokumente
            .AsNoTracking()
            .Include(d => d.Dokumententyp)
            .Where(file => pathIDs.Contains(file.PfadId) && file.TechDaten.Geloescht == false)
            .OrderBy(file => file.Bezeichnung)
            .Select(file => new OnlineDirectoryEntryFile()
            {
                File = file,
                Icon = file.Dokumententyp.Icon,
                Typ = file.Dokumententyp.Bezeichnung
            })
            .ToList();
        var docIds = files.Select(x => x.File.ID).ToList();
        // Keeps one metadata row per document, the one with the highest Version; for example,
        // versions 1, 2 and 3 give version 3.
        var meta = bl.DokumenteMeta
            .AsNoTracking()
            .Where(x => x.TechDaten.Geloescht == false && docIds.Contains(x.DokumentID))
            .GroupBy(x => x.DokumentID)
            .Select(g => g.OrderByDescending(i => i.Version).First())
            .ToArray();
        // Documents without any non-deleted metadata row keep LastMeta unset.
        for (int i = 0; i < meta.Length; i++)
        {
            var m = meta[i];
            files.Single(f => f.File.ID == m.DokumentID).LastMeta = m;
        }
        foreach (var datei in files)
        {
            datei.SetBibliothek(this);
            // Single needs exactly one matching node, so passing the same tree node twice in
            // TreeNodes throws here.
            datei.SetParentTreeNode(TreeNodes.Single(x => x.ID == datei.File.PfadId));
            returnList.Add(datei);
        }
        return returnList;
    }

    public override List<DirectoryEntry> GetFileList(TreeNode TreeNode, bool ExcludeDirectoryNavigators = false)
    {
        return GetFileList(new[] { TreeNode }, ExcludeDirectoryNavigators);
    }

    #region AsyncReadMethods
    // only one thread to read files from db allowed
    public override void GetFilesAsync(TreeNode TreeNode, delHandleFile FileCallback, delHandleFileEnd EndCallBack, bool ExcludeDirectoryNavigators = false, object Parameter = null)
    {
        // The worker is created on first use and reused afterwards, so the three handlers are
        // attached only once.
        if (GetFilesAsyncBW == null)
        {
            GetFilesAsyncBW = new BackgroundWorker();
            GetFilesAsyncBW.WorkerReportsProgress = true;
            GetFilesAsyncBW.WorkerSupportsCancellation = true;
            GetFilesAsyncBW.DoWork += GetFilesAsyncWork;
            GetFilesAsyncBW.RunWorkerCompleted += GetFilesAsyncEnd;
            GetFilesAsyncBW.ProgressChanged += GetFilesAsyncCallback;
        }
        // The same lock is taken in GetFilesAsyncEnd, so parking a request and starting it cannot
        // interleave.
        lock (GetFilesAsyncBW)
        {
            if (GetFilesAsyncBW.IsBusy)
            {
                // let actual task finish and then run new one
                GetFilesAsyncWorkLoad = new object[] { TreeNode, FileCallback, EndCallBack, ExcludeDirectoryNavigators, Parameter };
                // Only the newest parked request is kept, because a later call overwrites
                // GetFilesAsyncWorkLoad before the cancelled run ends.
                GetFilesAsyncBW.CancelAsync();
                return;
            }
            else
            {
                // The argument order of this array is the layout the work handler receives as its
                // argument.
                GetFilesAsyncBW.RunWorkerAsync(new object[] { TreeNode, FileCallback, EndCallBack, ExcludeDirectoryNavigators, Parameter });
            }
        }
    }

    private void GetFilesAsyncCallback(object sender, ProgressChangedEventArgs e)
    {
        // UserState must be the Triple of entry, callback and parameter; the file callback gets
        // the entry and the caller's parameter.
        var Work = (seltania.controlsWPF.Triple<DirectoryEntry, delHandleFile, object>)e.UserState;

        Work.Second(Work.First, Work.Third);
    }
    private void GetFilesAsyncEnd(object sender, RunWorkerCompletedEventArgs e)
    {
        // A null Result skips the end callback, but any parked request is still started below.
        if (e.Result != null)
        {
            var Work = (seltania.controlsWPF.Triple<delHandleFileEnd, bool, object>)e.Result;
            Work.First(Work.Second, Work.Third);
        }
        lock (GetFilesAsyncBW)
        {
            if (GetFilesAsyncWorkLoad != null)
            {
                GetFilesAsyncBW.RunWorkerAsync(GetFilesAsyncWorkLoad);
                GetFilesAsyncWorkLoad = null;
            }
        }
    }
    #endregion

    #region UpdateMethods
    /// <summary>
    /// Rejects moving a node onto itself or into its current parent, and nodes that are not online
    /// nodes of this library.
    /// </summary>
    public override bool Move(TreeNode TreeNode, TreeNode DestinyTreeNode)
    {
        if (TreeNode != null && DestinyTreeNode != null && TreeNode != DestinyTreeNode && TreeNode.Parent != DestinyTreeNode &&
            TreeNode.IsOnlineTreeNode && TreeNode.Bibliothek == this)
        {
            if (DestinyTreeNode.IsOnlineTreeNode && DestinyTreeNode.Bibliothek == this)
            {
                // The folders form a nested set in which descendants lie between their ancestor's
                // L and R, and the statement shifts the moved subtree and the rows between it and
                // the new parent. Example: root 1..10 holding A 2..5 (child 3..4) and B 6..9
                // (child 7..8); moving A into B gives B 2..9, A 3..6, A's child 4..5, and B's
                // child unchanged at 7..8. LinkArt of the moved subtree takes the new parent's
                // value, and only non-deleted rows of the same category are touched.
                using (var bl = ConnectionManager.NewDataContext("Move - Directory", dbConnectionString))
                {
                    // transitive tree update function
                    int changed = bl.ExecuteStoreCommand(@"
UPDATE pfad
SET TechDatenGeaendertDatum = CURRENT_TIMESTAMP,
    TechDatenGeaendertUser = @User,
    L = CASE WHEN copy_pfad.R < pfad.L					THEN pfad.L + copy_pfad.L - copy_pfad.R - 1
             WHEN pfad.L < copy_pfad.L
             THEN CASE WHEN new_parent.R < pfad.L	    THEN pfad.L + copy_pfad.R - copy_pfad.L + 1
                       ELSE								     pfad.L										END
             WHEN pfad.R < new_parent.L					THEN pfad.L + new_parent.L - copy_pfad.R
             WHEN new_parent.R < copy_pfad.L			THEN pfad.L + new_parent.R - copy_pfad.L
             ELSE											 pfad.L + new_parent.R - copy_pfad.R - 1	END,
    R = CASE WHEN pfad.R < new_parent.R
             THEN CASE WHEN copy_pfad.R < pfad.R		THEN pfad.R + copy_pfad.L - copy_pfad.R - 1
                       WHEN copy_pfad.R < new_parent.L	THEN pfad.R + new_parent.L - copy_pfad.R
                       ELSE								 pfad.R + new_parent.R - copy_pfad.R - 1	END
             WHEN copy_pfad.R < pfad.R					THEN pfad.R
             WHEN pfad.R < copy_pfad.L					THEN pfad.R + copy_pfad.R - copy_pfad.L + 1
             ELSE											 pfad.R + new_parent.R - copy_pfad.L		END,
    LinkArt = CASE WHEN copy_pfad.L <= pfad.L AND copy_pfad.R >= pfad.R THEN new_parent.LinkArt ELSE pfad.LinkArt END
FROM [LIB].[DokumentPfade] as pfad
JOIN [LIB].[DokumentPfade] as new_parent
ON new_parent.DokumentkategorienId = pfad.DokumentkategorienId
JOIN [LIB].[DokumentPfade] as copy_pfad
ON copy_pfad.DokumentkategorienId = pfad.DokumentkategorienId
WHERE copy_pfad.ID = @SourceID AND new_parent.ID = @TargetID AND
      copy_pfad.TechDatenGeloescht = 0 AND new_parent.TechDatenGeloescht = 0 AND pfad.TechDatenGeloescht = 0 AND
      ((new_parent.L < copy_pfad.L AND copy_pfad.R < new_parent.R AND copy_pfad.L < pfad.R AND pfad.R < new_parent.R) OR
       (new_parent.R < copy_pfad.L AND new_parent.R <= pfad.R AND pfad.L < copy_pfad.R AND (new_parent.R < pfad.L OR pfad.R < copy_pfad.L)) OR
       (copy_pfad.R < new_parent.L AND copy_pfad.L < pfad.R AND pfad.L <= new_parent.L AND (copy_pfad.L < pfad.L OR pfad.R < new_parent.R)))",
                        new Microsoft.Data.SqlClient.SqlParameter("@User", MainModule.ActUser.Acronym),
                        new Microsoft.Data.SqlClient.SqlParameter("@SourceID", TreeNode.ID),
                        new Microsoft.Data.SqlClient.SqlParameter("@TargetID", DestinyTreeNode.ID));
                    // When no row changed, false is returned and the in-memory tree is left as it
                    // was.
                    if (changed > 0)
                    {
                        TreeNode.Parent.Remove(TreeNode);
                        TreeNode.LinkID = DestinyTreeNode.LinkID;
                        DestinyTreeNode.AddSorted(TreeNode);

                        return true;
                    }
                }
            }
            else
            {
                // A destination outside this online library is handled by MoveTo; the node is then
                // removed from its old parent.
                this.MoveTo(TreeNode, DestinyTreeNode);
                TreeNode.Parent.Remove(TreeNode);
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// The entry is passed by ref because moving it to another library replaces it with the newly
    /// created entry.
    /// </summary>
    public override bool Move(ref DirectoryEntryFile DirectoryEntry, TreeNode DestinyTreeNode, string? NewFilename = null, long? NewLinkId = null)
    {
        if (DirectoryEntry != null && DestinyTreeNode != null && DirectoryEntry.Bibliothek == this)
        {
            TreeNode OldParentNode = DirectoryEntry.ParentTreeNode;
            // Both libraries count as the same database when their unsecured connection strings
            // are equal, and only then is the row updated in place.
            if (DestinyTreeNode.Bibliothek is OnlineDokumentenBibliothek && ((OnlineDokumentenBibliothek)DestinyTreeNode.Bibliothek).dbConnectionString.ToUnsecure() == dbConnectionString.ToUnsecure())
            {
                // The cast throws InvalidCastException if the entry is not an
                // OnlineDirectoryEntryFile.
                OnlineDirectoryEntryFile OnlineFile = (OnlineDirectoryEntryFile)DirectoryEntry;
                OnlineFile.File.PfadId = DestinyTreeNode.ID;
                if (NewFilename != null)
                {
                    OnlineFile.File.Bezeichnung = NewFilename;
                }
                if (NewLinkId != null)
                {
                    OnlineFile.File.LinkID = NewLinkId;
                }
                // The entry now belongs to the destination library object, which can differ from
                // this one while sharing its database.
                OnlineFile._Bibliothek = (OnlineDokumentenBibliothek)DestinyTreeNode.Bibliothek;
                using (var bl = ConnectionManager.NewDataContext($"{ContextPrefix}: Move - File", dbConnectionString))
                {
                    // The changes are copied onto a freshly loaded row so that SaveChanges writes
                    // them; Single throws if the row no longer exists.
                    var db_File = bl.Dokumente.Single(x => x.ID == OnlineFile.File.ID);
                    db_File.PfadId = OnlineFile.File.PfadId;
                    db_File.Bezeichnung = OnlineFile.File.Bezeichnung;
                    db_File.LinkID = OnlineFile.File.LinkID;
                    var tech = db_File.TechDaten;
                    tech.GeaendertUser = MainModule.ActUser.Acronym;
                    tech.GeaendertDatum = DateTime.Now;
                    bl.SaveChanges();
                }
            }
            else // directory from another library
            {
                // create a new File
                var newFile = DestinyTreeNode.CreateFile(DirectoryEntry.ToStream(true, true), string.IsNullOrWhiteSpace(NewFilename) ? DirectoryEntry.Bezeichnung : NewFilename.AsFilenameName(), NewLinkId == null ? DirectoryEntry.LinkId : NewLinkId, DirectoryEntry.TypId);
                DirectoryEntry.Delete();
                DirectoryEntry = newFile;
            }
            // Update Anzeige
            App.Dispatcher.Invoke(OldParentNode.update);
            // The old parent node is refreshed on the UI dispatcher before true is returned.
            return true;
        }
        return false;
    }
    #endregion
}
