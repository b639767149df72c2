/*
 * Renames folders, files and report definitions of an online document library in both the
 * in-memory objects and the database, and renames a locally cached copy of a file to match. It
 * also rebuilds the folder tree by copying nodes, and checks lastLoadDatum to decide whether a
 * folder's file list must be reloaded. It finds or creates the category record for the current
 * client, asks the user before a file with status 1 is checked out again, and writes type and link
 * ids back. Each database step opens its own short-lived data context from ConnectionManager with
 * dbConnectionString, and ContextPrefix plus a label names that context.
 */
using Microsoft.EntityFrameworkCore;
using seltania.controlsWPF;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure;
using Raldero.Types;
using Priletra.life.Identity;
using Priletra.life.Infrastructure;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Types;
using System;
using System.Linq;
using System.Windows;

#pragma warning disable IDE0017, IDE0008, IDE0002, IDE0090, IDE0057, IDE0056, IDE0058, IDE0071, IDE0060, IDE0028, IDE0055, IDE0060

namespace Priletra.life
{
    public partial class OnlineDokumentenBibliothek : DokumentenBibliothek
    {
        #region Methoden für TreeNodes

        // ------------------------------------------
        // Ergänzung
        // ------------------------------------------
        public override bool Rename(TreeNode TreeNode, string NewName)
        {
            // Only online nodes of this library with a non-blank name are handled; any other input
            // returns false without opening a database context.
            if (TreeNode != null && TreeNode.IsOnlineTreeNode &&
                TreeNode.Bibliothek == this &&
                !string.IsNullOrWhiteSpace(NewName))
            {
                NewName = NewName.Trim();
                using (var db = ConnectionManager.NewDataContext(ContextPrefix + ": Rename - Directory", dbConnectionString))
                {
                    // The row must match both the node ID and this library's KategorieID, and
                    // Single throws if there is no such row or more than one.
                    var old = db.DokumentPfade.Where(old => old.ID == TreeNode.ID && old.DokumentkategorienId == KategorieID).Single();
                    // The comparison uses the trimmed name, so renaming a folder "Akten" to "
                    // Akten " returns false and writes nothing.
                    if (old.Bezeichnung == NewName) return false;
                    // The tree title is changed while UpdateTitel is raised, and the flag is
                    // lowered again before the database row is updated and saved.
                    TreeNode.UpdateTitel = true;
                    TreeNode.Title = NewName;
                    TreeNode.UpdateTitel = false;
                    old.Bezeichnung = NewName;
                    old.TechDaten.GeaendertDatum = DateTime.Now;
                    old.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
                    db.SaveChanges();
                    return true;
                }
            }
            return false;
        }

        public override bool Rename(DirectoryEntryFile DirectoryEntry, string NewName)
        {
            if (DirectoryEntry != null && DirectoryEntry is OnlineDirectoryEntryFile &&
                DirectoryEntry.Bibliothek == this &&
                !string.IsNullOrWhiteSpace(NewName))
            {
                NewName = NewName.Trim();
                OnlineDirectoryEntryFile OnlineFile = (OnlineDirectoryEntryFile)DirectoryEntry;
                //Typ ermitteln
                if (OnlineFile.TypId == 0) //Template rename - hier muss noch der Typ gezogen werden
                {
                    // A TypId of 0 means the type is still unknown, so it is taken from the new
                    // name's extension; the result carries the type id in First, the icon in
                    // Second and the type in Third, and the current DokumententypId is passed
                    // along.
                    var x = GetDokumententypId(System.IO.Path.GetExtension(NewName), OnlineFile.File.DokumententypId);
                    OnlineFile.File.DokumententypId = x.First;
                    OnlineFile.Icon = x.Second;
                    OnlineFile.Typ = x.Third;
                }
                // The in-memory entity is updated first; the context below does not track
                // OnlineFile.File, so its values are copied onto a freshly loaded row before
                // saving.
                OnlineFile.File.Bezeichnung = NewName;
                OnlineFile.File.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
                OnlineFile.File.TechDaten.GeaendertDatum = DateTime.Now;
                //Und hier ein wenig dirty :-(
                using (var db = ConnectionManager.NewDataContext(ContextPrefix + ": Rename - File", dbConnectionString))
                {
                    // Single throws if the document ID no longer exists in the database.
                    var fileInDb = db.Dokumente.Where(x => x.ID == OnlineFile.File.ID).Single();
                    fileInDb.DokumententypId = OnlineFile.File.DokumententypId;
                    fileInDb.Bezeichnung = OnlineFile.File.Bezeichnung;
                    fileInDb.TechDaten.GeaendertUser = OnlineFile.File.TechDaten.GeaendertUser;
                    fileInDb.TechDaten.GeaendertDatum = OnlineFile.File.TechDaten.GeaendertDatum;
                    db.SaveChanges();
                }
                //Falls die Datei lokal liegt, dann gleich mit umbennen.
                OnlineDokumentCache.FileCache cacheDatei;
                // The cache is looked up with the entry and its LastMeta; null means no local
                // copy, and nothing further is done.
                cacheDatei = OnlineDokumentCache.GetExisingFile(OnlineFile, OnlineFile.LastMeta);
                if (cacheDatei != null)
                {
                    // A checked-out cached copy keeps its old name.
                    if (!cacheDatei.CheckedOut)
                    {
                        try
                        {
                            // The copy is moved within its own folder to a name built from
                            // OnlineFile.Bezeichnung; any exception from the move, such as an
                            // existing target file, is swallowed, and the database rename stays in
                            // place.
                            System.IO.File.Move(cacheDatei.FullPath, System.IO.Path.Combine(cacheDatei.FolderPath, OnlineFile.Bezeichnung));
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            // Every path ends here with false, including one where the rename was saved.
            return false;
        }


        /// <summary>
        /// Runs the same update-and-copy steps as the file rename, but takes the type from the two
        /// standard-document flags and does not rename a cached copy.
        /// </summary>
        public bool RenameReportDefinition(DirectoryEntryFile DirectoryEntry, string NewName, bool IstStandardDokument, bool IstPriletraStandardDokument)
        {
            if (DirectoryEntry != null && DirectoryEntry is OnlineDirectoryEntryFile &&
                DirectoryEntry.Bibliothek == this &&
                !string.IsNullOrWhiteSpace(NewName))
            {
                NewName = NewName.Trim();
                OnlineDirectoryEntryFile OnlineFile = (OnlineDirectoryEntryFile)DirectoryEntry;

                OnlineFile.File.DokumententypId = GetDokumententypId(IstStandardDokument, IstPriletraStandardDokument);
                OnlineFile.File.Bezeichnung = NewName;
                OnlineFile.File.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
                OnlineFile.File.TechDaten.GeaendertDatum = DateTime.Now;
                //Und hier ein wenig dirty :-(
                using (var db = ConnectionManager.NewDataContext(ContextPrefix + ": Rename - ReportDefinition", dbConnectionString))
                {
                    var fileInDb = db.Dokumente.Where(x => x.ID == OnlineFile.File.ID).Single();
                    fileInDb.DokumententypId = OnlineFile.File.DokumententypId;
                    fileInDb.Bezeichnung = OnlineFile.File.Bezeichnung;
                    fileInDb.TechDaten.GeaendertUser = OnlineFile.File.TechDaten.GeaendertUser;
                    fileInDb.TechDaten.GeaendertDatum = OnlineFile.File.TechDaten.GeaendertDatum;
                    db.SaveChanges();
                }
            }
            // Returns false on every path, including after a saved rename.
            return false;
        }

        //Datei zum auschecken suchen und ggf erst anfordern..
        public bool checkOutFile(OnlineDirectoryEntryFile entry)
        {
            var file = entry.File;
            // Only status 1 leads to a prompt; any other status returns true straight away.
            if (file.Status == 1)
            {
                MsgResult res;
                // If the recorded workstation host is this machine, the user is asked whether to
                // fetch the file again and discard earlier changes (default None); otherwise a
                // conflict warning is shown (default No).
                if (entry.LastMeta.ArbeitsbereichHost == Environment.MachineName)
                {
                    res = Raldero.Components.Dialogs.Msg.ShowThreadWait("Datei auschecken", "Datei erneut abrufen", $"Die Datei {file.Bezeichnung} wurde schon auf diesem Rechner ausgecheckt. Soll die Datei erneut abgerufen und damit etwaige bisherige Änderungen verworfen werden?",MsgButtons.YesNo,MsgIcons.Question,MsgResult.None,null);
                    // Only an explicit No stops the checkout; any other dialog result falls
                    // through to true.
                    if(res == MsgResult.No)
                    {
                        return false;
                    }
                } else
                {
                    res = Msg.ShowThreadWait("Datei auschecken", "Datei ist in Bearbeitung", $"Die Datei {file.Bezeichnung} wurde bereits an einem anderen Arbeitsplatz zur Bearbeitung abgerufen. Dies kann zu Konflikten führen, bei denen eine Version von der anderen überschrieben wird. Möchten sie die Datei dennoch zur Bearbeitung abrufen?",MsgButtons.YesNo,MsgIcons.Question,MsgResult.No,null);
                    if (res == MsgResult.No)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public System.Security.SecureString GetContext()
        {
            return dbConnectionString;
        }

        public override bool MustReloadFileList(TreeNode TreeNode)
        {

            using (var db = ConnectionManager.NewDataContext(ContextPrefix + ": Reload Filelist needed?", dbConnectionString))
            {
                // True when any document in this folder was created, deleted or changed after
                // lastLoadDatum; the comparison with true makes a null deletion or change date
                // count as not newer.
                return db.Dokumente.Where(file => file.PfadId == TreeNode.ID &&
                    ((file.TechDaten.ErstelltDatum > lastLoadDatum) ||
                     (file.TechDaten.GeloeschtDatum > lastLoadDatum == true) ||
                     (file.TechDaten.GeaendertDatum > lastLoadDatum == true))).Any();
            }
        }

        public override bool NewMandant()
        {
            Dokumentkategorien kategorie;

            // Libraries of these two kinds return false without opening a database context.
            if (KategorieArt == Raldero.Types.Enums.InterneBibliotheksarten.valStandardDocuments) return false;
            if (KategorieArt == Raldero.Types.Enums.InterneBibliotheksarten.valOpenFiles) return false;

            // The kind's numeric value drives the queries; kinds 99 and 11 also match categories
            // whose MandantenId is null.
            int artID = (int)KategorieArt;
            using (var db = ConnectionManager.NewDataContext(ContextPrefix + ": Reload Filelist needed?", dbConnectionString))
            {
                //Eigentliches Hauptkategorie Verzeichnis finden
                kategorie = db.Dokumentkategorien.Where(kat => ((kat.MandantenId == Priletra.life.Identity.IdentityManager.ClientId == true) && kat.KategorieArt == artID) || ((artID == 99 || artID == 11) && kat.MandantenId == null)).FirstOrDefault();
                if (kategorie == null)
                {
                    //Wenn Partitionierte Tabelle, dann nach ID filtern
                    kategorie = db.Dokumentkategorien.Where(kat => ((kat.MandantenId == Priletra.life.Identity.IdentityManager.ClientId == true) && (kat.KategorieArt == artID && kat.Bezeichnung == KategorieBezeichnung)) || ((artID == 99 || artID == 11) && kat.MandantenId == null)).FirstOrDefault();
                    if (kategorie == null)
                    {
                        if (KategorieArt == Raldero.Types.Enums.InterneBibliotheksarten.valOpenFiles) return false;
                        // A new category gets the client ID only for kinds other than 99 and 11,
                        // sort order -1, and "SYS" as creating user when no user is logged in.
                        kategorie = new Dokumentkategorien()
                        {
                            MandantenId = (artID != 99 && artID != 11) ? Priletra.life.Identity.IdentityManager.ClientId : null,
                            KategorieArt = (int)KategorieArt,
                            Reihenfolge = -1,
                            RibbonAnzeige = false,
                            TechDaten = new Priletra.life.data.ValueTypeClasses.TechDatenType { ErstelltUser = (MainModule.ActUser == null) ? "SYS" : MainModule.ActUser.Acronym, ErstelltDatum = DateTime.Now },
                            Bezeichnung = KategorieBezeichnung,
                            Beschreibung = "Diese Bibliothek wurde automatisch angelegt.",
                        };
                        // The new category also gets one root path with the library's name and L =
                        // 1, R = 2.
                        kategorie.DokumentPfade.Add(new DokumentPfade()
                        {
                            Bezeichnung = KategorieBezeichnung,
                            L = 1,
                            R = 2,
                            TechDaten = new Priletra.life.data.ValueTypeClasses.TechDatenType()
                        });
                        db.Dokumentkategorien.Add(kategorie);
                        db.SaveChanges();
                    }
                }
                // The library takes the ID and name of the found or newly created category, and
                // true is returned in both cases.
                KategorieID = kategorie.ID;
                KategorieBezeichnung = kategorie.Bezeichnung;
                return true;
            }

        }

        //Bootstrapping alt gegen neu
        public override void Rebuild()
        {
            // Nothing is rebuilt when the whole directory must be reloaded or when there is no
            // root yet.
            if (MustReloadDirectory()) return;
            var oldTree = _rootNode;
            if (oldTree == null) return;
            // The copy of the root keeps its ID, title and LinkID and belongs to this library;
            // _rootNode is replaced only after the whole copy is built, and the new root is
            // expanded.
            var newTree = new TreeNode(oldTree.ID, oldTree.Title, oldTree.LinkID, this);
            RebuildNode(oldTree, newTree);
            newTree.IsExpanded = true;
            _rootNode = newTree;
        }

        protected override void RebuildNode(TreeNode oldTree, TreeNode newTree)
        {
            var localVar = oldTree;
            if (localVar != null)
                foreach (TreeNode child in localVar.Children)
                {
                    // Each child copy keeps ID, title, LinkID and expansion state, and recursion
                    // copies the tree depth first.
                    var NewChild = new TreeNode(child.ID, child.Title, child.LinkID, this) { IsExpanded = child.IsExpanded };
                    // AddSorted places the copy among its siblings in sorted order, so order in
                    // the new tree need not follow the old order.
                    newTree.AddSorted(NewChild);
                    RebuildNode(child, NewChild);
                }
        }
        #endregion

        #region Methoden für bzgl. Dokumenten

        public OnlineDirectoryEntryFile GetFileByLinkID(int ID)
        {
            // The search starts at DirectoryRootTreeNode; a null result passes the cast unchanged,
            // while an entry that is not an OnlineDirectoryEntryFile makes the cast throw.
            return (OnlineDirectoryEntryFile)GetFile(DirectoryRootTreeNode, ID);
        }

        public void setTyp(OnlineDirectoryEntryFile file)
        {
            // The type is derived from the extension of internBezeichnung; only when it differs
            // from the stored type id is the database row updated, then Typ and Icon are set.
            var x = GetDokumententypId(System.IO.Path.GetExtension(file.internBezeichnung));
            if (x.First != file.File.DokumententypId)
            {
                file.File.DokumententypId = x.First;
                using (var db = ConnectionManager.NewDataContext(ContextPrefix + ": setTyp", dbConnectionString))
                {
                    var fileInDb = db.Dokumente.Single(x => x.ID == file.File.ID);
                    fileInDb.DokumententypId = x.First;
                    db.SaveChanges();
                }
                file.Typ = x.Third;
                file.Icon = x.Second;
            }

        }

        public void setLinkID(TreeNode file, long LinkID)
        {
            using (var db = ConnectionManager.NewDataContext(ContextPrefix + ": setLinkID", dbConnectionString))
            {
                // Single requires exactly one path with this ID whose LinkArt is still null, so a
                // path that already has a link throws; after saving, the stored LinkArt is read
                // back into the node's LinkID.
                db.DokumentPfade.Where(x => x.ID == file.ID && x.LinkArt == null).Single().LinkArt = LinkID;
                db.SaveChanges();
                file.LinkID = db.DokumentPfade.Where(x => x.ID == file.ID).Select(x => x.LinkArt).FirstOrDefault();
            }
        }

        public void UpdateFileLinkId(Dokumente file)
        {
            using (var db = ConnectionManager.NewDataContext(ContextPrefix + ": UpdateFileLinkId", dbConnectionString))
            {
                // Single throws if the document is gone; the link id is saved only when it differs
                // from the stored one.
                var x = db.Dokumente.Single(x => x.ID == file.ID);
                if (x.LinkID != file.LinkID)
                {
                    x.LinkID = file.LinkID;
                    db.SaveChanges();
                }
            }
        }
        #endregion

        #region loadList

        /// <summary>
        /// Pairs a child folder's ID, name and link id with those of its parent folder.
        /// </summary>
        private class loadData
        {
            internal int childID;
            internal int parentID;
            internal string childBezeichnung;
            internal string parentBezeichnung;
            internal long? childLinkId;
            internal long? parentLinkId;
        }

        #endregion

    }
}
