/*
 * Looks up document rows of one category's folder tree in the database and wraps each hit as a
 * directory entry. Every lookup opens its own data context and skips rows whose TechDaten mark
 * them deleted. Where a version is given, only version rows up to it count. The name and link
 * lookups take the newest matching row by id and hand it to ToEntry, which attaches the newest
 * fitting version row, the type data and this library. GetFileByID adds a category check, and the
 * background worker handler streams GetFileList results back through progress reports.
 */
using Raldero.Types.Enums;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel;
using Priletra.connect.core;
using Priletra.emaw.Core;
using Priletra.life.data.EntityClasses;
using Priletra.life.Infrastructure;
using System.Collections.Concurrent;
using System.Linq;

namespace Priletra.life
{
    public partial class OnlineDokumentenBibliothek : DokumentenBibliothek
    {

        #region HasFileRecusive
        /// <summary>
        /// Folders form a nested set per category: folder p2 lies under p1 when p1.L &lt;= p2.L and
        /// p1.R &gt;= p2.R, so the node itself also matches. With the node at L=1, R=10, a file in
        /// a folder at L=4, R=5 counts; one in a folder at L=11 does not.
        /// </summary>
        public override bool HasFileRecusive(TreeNode TreeNode, string Filename, int? ver = null, bool LinkIDMustBeNothing = false)
        {
            using (var db = ConnectionManager.NewDataContext($"{ContextPrefix}: HasFileRecusive", dbConnectionString))
            {
                // With LinkIDMustBeNothing true only rows without a LinkID match; with false the
                // LinkID is ignored. The file also needs a non-deleted version row, at or below
                // ver when ver is set.
                IQueryable<Dokumente> answer = from file in db.Dokumente
                                               where file.Bezeichnung == Filename
                                               && file.TechDaten.Geloescht == false
                                               && (file.LinkID == null || !LinkIDMustBeNothing)
                                               && (from p1 in db.DokumentPfade
                                                   join p2 in db.DokumentPfade on p1.DokumentkategorienId equals p2.DokumentkategorienId
                                                   where p1.L <= p2.L && p1.R >= p2.R
                                                   && p1.ID == TreeNode.ID
                                                   && p2.ID == file.PfadId
                                                   && p1.TechDaten.Geloescht == false
                                                   && p2.TechDaten.Geloescht == false
                                                   select p1).Any()
                                               && db.DokumenteMeta.Where(m => m.DokumentID == file.ID && (ver == null || m.Version <= ver == true) && m.TechDaten.Geloescht == false).Any()
                                               select file;
                return answer.Any();
            }
        }
        #endregion

        /// <summary>A library bound to no category ("{NONE}"), for lookups by document id only.</summary>
        public OnlineDokumentenBibliothek(string ContextPrefix, System.Security.SecureString DbConnectionString)
            : this(ContextPrefix, DbConnectionString, "{NONE}", InterneBibliotheksarten.None)
        {
        }

        /// <summary>
        /// Same test as HasFileRecusive, but only for files lying directly in TreeNode's folder,
        /// not in its subfolders.
        /// </summary>
        public override bool HasFile(TreeNode TreeNode, string Filename, int? ver = null, bool LinkIDMustBeNothing = false)
        {
            using var db = ConnectionManager.NewDataContext($"{ContextPrefix}: HasFile", dbConnectionString);
            return db.Dokumente.Any(file => file.PfadId == TreeNode.ID
                                            && file.Bezeichnung == Filename
                                            && file.TechDaten.Geloescht == false
                                            && (file.LinkID == null || !LinkIDMustBeNothing)
                                            && db.DokumenteMeta.Any(m => m.DokumentID == file.ID && (ver == null || m.Version <= ver) && m.TechDaten.Geloescht == false));
        }

        public override DirectoryEntryFile GetFile(TreeNode TreeNode, string Filename, int? version = null, bool LinkIDMustBeNothing = false)
        {
            using var db = ConnectionManager.NewDataContext($"{ContextPrefix}: GetFile", dbConnectionString);
            // When several non-deleted rows share the name in the folder, the one with the highest
            // ID wins. Unlike HasFile, no version row is required; without one the entry's
            // LastMeta stays null.
            var file = db.Dokumente.AsNoTracking().Include(d => d.Dokumententyp)
                .Where(f => f.PfadId == TreeNode.ID && f.Bezeichnung == Filename && f.TechDaten.Geloescht == false && (f.LinkID == null || !LinkIDMustBeNothing))
                .OrderByDescending(f => f.ID).FirstOrDefault();
            return ToEntry(db, file, version, TreeNode);
        }

        public override DirectoryEntryFile GetFile(TreeNode TreeNode, long LinkID, int? version = null, string Filename = null)
        {
            using var db = ConnectionManager.NewDataContext($"{ContextPrefix}: GetFile", dbConnectionString);
            // Filename null means any name; otherwise both link and name must match.
            var file = db.Dokumente.AsNoTracking().Include(d => d.Dokumententyp)
                .Where(f => f.PfadId == TreeNode.ID && f.LinkID == LinkID && f.TechDaten.Geloescht == false && (Filename == null || f.Bezeichnung == Filename))
                .OrderByDescending(f => f.ID).FirstOrDefault();
            return ToEntry(db, file, version, TreeNode);
        }

        /// <summary>
        /// The document with this id, when it lies in this library's category (CheckKategorie) and is
        /// not deleted; else null. IncludeProperties also fills its type, icon and folder node.
        /// </summary>
        public OnlineDirectoryEntryFile GetFileByID(int ID, bool CheckKategorie = true, bool IncludeProperties = true)
        {
            using var db = ConnectionManager.NewDataContext($"{ContextPrefix}: GetFileByID", dbConnectionString);
            // Reads the row together with its folder's category in one query, so the category can
            // be compared with KategorieID below.
            var found = db.Dokumente.AsNoTracking().Include(d => d.Dokumententyp)
                .Where(f => f.ID == ID && f.TechDaten.Geloescht == false)
                .Select(f => new { File = f, Kategorie = f.Pfad.Dokumentkategorien })
                .FirstOrDefault();
            // A missing or deleted row yields null, and so does a row from another category while
            // CheckKategorie is set.
            if (found == null || (CheckKategorie && found.Kategorie.ID != KategorieID))
                return null;
            TreeNode parent = null;
            // The parent is searched in the loaded tree with the root included; it stays null when
            // no tree is loaded or the folder is not in it.
            if (IncludeProperties)
                parent = DirectoryRootTreeNode?.FlatTree.Prepend(DirectoryRootTreeNode).FirstOrDefault(n => n.ID == found.File.PfadId);
            var entry = ToEntry(db, found.File, null, parent, IncludeProperties);
            if (entry != null)
            {
                // Category id and name come from the row's own folder, so GetFileByIDNoCheck also
                // reports a foreign category correctly.
                entry._KatID = found.Kategorie.ID;
                entry._KatBez = found.Kategorie.Bezeichnung;
            }
            return entry;
        }

        /// <summary>The document with this id, wherever its category is.</summary>
        public OnlineDirectoryEntryFile GetFileByIDNoCheck(int ID) => GetFileByID(ID, false);

        /// <summary>
        /// The document with this id, read through a library of its own category (for callers that
        /// hold no library).
        /// </summary>
        public static OnlineDirectoryEntryFile GetStandaloneFileByID(int ID)
        {
            Dokumentkategorien kategorie;
            // The context is disposed right after reading the category, before the new library
            // opens its own contexts.
            using (var db = ConnectionManager.NewDataContext("GetStandaloneFileByID", MainModule.DbConnectionString))
                kategorie = db.Dokumente.Where(f => f.ID == ID && f.TechDaten.Geloescht == false).Select(f => f.Pfad.Dokumentkategorien).FirstOrDefault();
            if (kategorie == null)
                return null;
            // A null MandantenId becomes 0.
            var library = new OnlineDokumentenBibliothek("Standalone", MainModule.DbConnectionString, kategorie.ID, kategorie.Bezeichnung,
                (InterneBibliotheksarten)kategorie.KategorieArt, kategorie.MandantenId ?? 0);
            // No category check is needed because the library was built for the row's own
            // category. No properties are loaded either, so Typ, Icon and the parent node stay
            // unset.
            return library.GetFileByID(ID, false, false);
        }

        /// <summary>The entry of a document row with its newest non-deleted version up to 'version'.</summary>
        private OnlineDirectoryEntryFile ToEntry(data.QlDataContext db, Dokumente file, int? version, TreeNode parent, bool withType = true)
        {
            if (file == null)
                return null;
            // Takes the newest non-deleted version up to version. With versions 1, 2 and 5 and
            // version 3, version 2 is taken; with version null, version 5.
            var meta = db.DokumenteMeta.AsNoTracking()
                .Where(m => m.DokumentID == file.ID && m.TechDaten.Geloescht == false && (version == null || m.Version <= version))
                .OrderByDescending(m => m.Version).FirstOrDefault();
            // maxversion keeps the requested limit, null when none was given.
            var entry = new OnlineDirectoryEntryFile { File = file, LastMeta = meta, maxversion = version };
            if (withType && file.Dokumententyp != null)
            {
                entry.Typ = file.Dokumententyp.Bezeichnung;
                entry.Icon = file.Dokumententyp.Icon;
            }
            entry.SetBibliothek(this);
            if (parent != null)
                entry.SetParentTreeNode(parent);
            return entry;
        }

        /// <summary>
        /// DoWork handler. e.Argument must be an object array of five: the folder node, the
        /// per-file callback, the end callback, the flag passed to GetFileList and a caller
        /// parameter that travels along unchanged.
        /// </summary>
        private void GetFilesAsyncWork(object sender, DoWorkEventArgs e)
        {
            var worker = (BackgroundWorker)sender;
            var work = (object[])e.Argument;
            var treeNode = (TreeNode)work[0];
            var fileCallback = (delHandleFile)work[1];
            var parameter = work[4];
            var canceled = false;
            // Cancellation is checked before each entry is reported, so entries already reported
            // remain delivered.
            foreach (var entry in GetFileList(treeNode, (bool)work[3]))
            {
                if (worker.CancellationPending)
                {
                    canceled = true;
                    break;
                }
                // Each entry goes out as progress with percent 0, bundled with its callback and
                // parameter. The worker needs WorkerReportsProgress set, or ReportProgress throws.
                worker.ReportProgress(0, new seltania.controlsWPF.Triple<DirectoryEntry, delHandleFile, object>(entry, fileCallback, parameter));
            }
            // The result hands back the end callback with the canceled flag, which stays false
            // when the list was read fully or was empty.
            e.Result = new seltania.controlsWPF.Triple<delHandleFileEnd, bool, object>((delHandleFileEnd)work[2], canceled, parameter);
        }

    }
}
