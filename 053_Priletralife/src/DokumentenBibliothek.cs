/*
 * Abstract base for a document library laid out as a tree of TreeNode directories holding
 * DirectoryEntry files. Subclasses supply the storage-specific loading, file creation, copying,
 * moving, renaming and deletion, while this class adds dispatch by entry type and the logic for
 * moving data between libraries. Callers reach the tree through DirectoryRootTreeNode, which
 * reloads it lazily and carries the expansion and read-only state over to the new tree. Document
 * types are read once from the database into a cached list that later lookups extend, and missing
 * standard types are created under a static lock. Internal report-definition folders are found by
 * a path built from the library kind and a PrintDocument value.
 */
using seltania.controlsWPF;
using Priletra.ai;
using Priletra.emaw.Core;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;

namespace Priletra.life
{
    public abstract class DokumentenBibliothek : IDisposable
    {
        #region TreeNode Properties

        protected TreeNode _rootNode;
        public TreeNode PseudoParentreenode;

        public enum DokumentIcons
        {
            /// <summary>
            /// Zero is the unknown type, so a default-initialized DokumentIcons value maps to
            /// FileTyp_Unbekannt.
            /// </summary>
            FileTyp_Unbekannt = 0,

            FileTyp_PDF = 1,
            FileTyp_DOC = 2,
            FileTyp_TXT = 3,
            FileTyp_IMG = 4,
            FileTyp_Excel = 5,
            FileTyp_PP = 6,
        }


        #endregion

        #region Properties zur Einstellung, was die Bibliothek erlaubt

        //call inside GetFileList to override default Command-Setting

        public bool AllowAddFilesCommand;
        public bool AllowRenameFileCommand;
        public bool AllowDeleteFilesCommand;
        public bool AllowFileOpenCommand;
        public bool AllowFileEditCommand;
        public bool AllowMetaFileOpenCommand;
        public bool AllowMetaFileReplayCommand;

        /// <summary>
        /// Backing flag kept separately from the tree so it survives reloads; DirectoryRootTreeNode
        /// copies it onto every freshly loaded root.
        /// </summary>
        private bool _IsReadOnly;
        public bool IsReadOnly
        {
            get
            {
                return _IsReadOnly;
            }
            set
            {
                // The root only exists after the first reload, so when it is still null the stored
                // flag is applied later by DirectoryRootTreeNode.
                _IsReadOnly = value;
                if (_rootNode != null)
                    _rootNode.IsReadOnly = value;
            }
        }
        #endregion

        /// <summary>
        /// Lazily loaded tree root; each access asks the subclass through MustReloadDirectory
        /// whether the cached tree is stale, so repeated reads can return different instances.
        /// </summary>
        public TreeNode DirectoryRootTreeNode
        {
            get
            {
                if (_rootNode == null || MustReloadDirectory())
                {
                    // The previous tree is kept only long enough to copy its expansion state onto
                    // the replacement, so the UI does not collapse after a reload.
                    var oldWorkspaceNode = _rootNode;
                    _rootNode = ReloadDirectory();
                    if (_rootNode != null)
                    {
                        _rootNode.IsReadOnly = IsReadOnly;
                        if (oldWorkspaceNode != null)
                            UpdateExpanded(oldWorkspaceNode, _rootNode);
                    }
                }

                return _rootNode;
            }
        }


        /// <summary>
        /// Copies IsExpanded from the old tree to the new one, node by node, matching children by
        /// RootPath. Recursion stops where the paths differ, and new children without an old
        /// counterpart keep their default state.
        /// </summary>
        private void UpdateExpanded(TreeNode oldTree, TreeNode newTree)
        {
            if (oldTree.RootPath == newTree.RootPath)
            {
                newTree.IsExpanded = oldTree.IsExpanded;
                foreach (var item in newTree.Items)
                {
                    // FirstOrDefault takes the first old child with the same RootPath, so with
                    // duplicate paths only that one supplies the expansion state.
                    var oldItem = oldTree.Items.FirstOrDefault(x => x.RootPath == item.RootPath);
                    if (oldItem != null)
                        UpdateExpanded(oldItem, item);

                }
            }
        }

        /// <summary>
        /// Prefixed to the label of every data context opened here, so database work can be traced
        /// back to this library.
        /// </summary>
        internal string ContextPrefix;
        /// <summary>
        /// Passed unchanged to ConnectionManager.NewDataContext for each database access in this
        /// class.
        /// </summary>
        internal System.Security.SecureString dbConnectionString;
        /// <summary>
        /// Set to true after structural changes such as a directory copy; it starts as true so a
        /// new library counts as stale until it is first loaded.
        /// </summary>
        protected bool MustReload = true;
        /// <summary>
        /// Library kind; decides whether internal folder names use the
        /// "StandardAuswertungsdefinitionen" or "Auswertungsdefinitionen" prefix.
        /// </summary>
        private readonly Raldero.Types.Enums.InterneBibliotheksarten _art;


        public DokumentenBibliothek(string ContextPrefix, System.Security.SecureString DbConnectionString,
            Raldero.Types.Enums.InterneBibliotheksarten art)
        {
            this.ContextPrefix = ContextPrefix;
            this.dbConnectionString = DbConnectionString;
            _art = art;
        }

        public Raldero.Types.Enums.InterneBibliotheksarten KategorieArt => _art;


        public abstract void SetRootDirectory(string Path);

        public abstract void SetRootDirectory(int LinkID, string Path = null);
        public abstract bool MustReloadDirectory();

        protected abstract TreeNode ReloadDirectory();

        public abstract TreeNode CreateDirectory(TreeNode ParentTreeNode, string Name, long? LinkID = null);


        /// <summary>
        /// Builds the internal folder path for a print document, for example "[intern]
        /// Auswertungsdefinitionen_5(Name)" for a document whose enum value is 5. It reads that
        /// folder with the document value as the folder's link id, then keeps only entries with no
        /// LinkId or with a LinkId equal to DocumentID. For DocumentID 12, entries linked to 12 or
        /// unlinked remain, and entries linked to 7 are dropped.
        /// </summary>
        public List<DirectoryEntry> GetFileList(Raldero.Types.Enums.PrintDocument Document, int? DocumentID, bool ExcludeDirectoryNavigators = false)
        {
            var path = "[intern] " + ((KategorieArt == Raldero.Types.Enums.InterneBibliotheksarten.StandardDokumente ? "StandardAuswertungsdefinitionen" : "Auswertungsdefinitionen")) + "_" + ((int)Document) + "(" + Document.ToString() + ")";

            switch (KategorieArt)
            {             
                default:
                    return GetFileList(path, ExcludeDirectoryNavigators, (int)Document).Where(f => f.LinkId == null || (long?)DocumentID == f.LinkId).ToList();
            }
        }

        /// <summary>
        /// Searches only the direct children of the root for the link id. SingleOrDefault throws if
        /// two children share it, and an empty list is returned when none matches.
        /// </summary>
        public List<DirectoryEntry> GetFileList(long LinkID, bool ExcludeDirectoryNavigators = false)
        {
            var node = DirectoryRootTreeNode.Children.Where(n => n.LinkID == LinkID).SingleOrDefault();
            if (node == null)
                return new List<DirectoryEntry>();
            else
                return GetFileList(node, ExcludeDirectoryNavigators);
        }

        /// <summary>
        /// Finds a top-level folder by title prefix rather than exact title, so a folder stays
        /// reachable after the text in its parentheses changes.
        /// </summary>
        public List<DirectoryEntry> GetFileList(string Pfad, bool ExcludeDirectoryNavigators = false, int? linkID = null)
        {

            string path = Pfad;
            //die Vergleichsunterverzeichnisse können folgend verschachtelt liegen, deshalb beim letzen öffnen Klammend suchen
            if (Regex.IsMatch(Pfad, @"\[intern\].*\([^\(]*(\([^\(]*\)[^\(]*)*\)$"))
                path = Pfad.Substring(0, 1 + Pfad.IndexOf("("));

            // Only the first child whose internTitle starts with the prefix is used, so the order
            // of Children decides between several matches.
            TreeNode n = DirectoryRootTreeNode.Children.Where(n =>
                    n.internTitle.StartsWith(path))
                    .FirstOrDefault();

            if (n == null)
                return new List<DirectoryEntry>();

            // An existing link id is never overwritten; only a folder without one adopts the
            // caller's linkID.
            if (!n.LinkID.HasValue && linkID.HasValue)
                n.LinkID = linkID;

            // Updates the stored title so it shows the full requested path, for example after the
            // document name inside the parentheses has changed.
            if (n.internTitle != Pfad)
                n.Title = Pfad;

            return GetFileList(n, ExcludeDirectoryNavigators);
        }

        public abstract List<DirectoryEntry> GetFileList(TreeNode TreeNode, bool ExcludeDirectoryNavigators = false);

        public abstract List<DirectoryEntry> GetFileList(IEnumerable<TreeNode> TreeNodes, bool ExcludeDirectoryNavigators = false);

        public delegate void delHandleFile(DirectoryEntry file, object Parameter);
        public delegate void delHandleFileEnd(bool canceled, object Parameter);

        public abstract void GetFilesAsync(TreeNode TreeNode, delHandleFile FileCallback, delHandleFileEnd EndCallback, bool ExcludeDirectoryNavigators = false, object Parameter = null);


        public abstract int CountFilesWithLinkID(TreeNode TreeNode, long LinkID);

        public abstract bool HasFiles(TreeNode TreeNode);

        public abstract bool HasFile(TreeNode TreeNode, string Filename, int? version = null, bool LinkIDMustBeNothing = false);

        public abstract bool HasFileRecusive(TreeNode TreeNode, string Filename, int? version = null, bool LinkIDMustBeNothing = false);

        public abstract DirectoryEntryFile GetFile(TreeNode TreeNode, string Filename, int? version = default, bool LinkIDMustBeNothing = false);

        public abstract DirectoryEntryFile GetFile(TreeNode TreeNode, long LinkID, int? version = null, string Filename = null);

        public abstract DirectoryEntryFile CreateFile(byte[] Data, TreeNode ParentTreeNode, string Filename,
            long? LinkId = null, int? FileExtensionID = null, int? crc = null, bool Save = true);

        public abstract DirectoryEntryFile CreateFile(System.IO.Stream Stream, TreeNode ParentTreeNode, string Filename,
            long? LinkId = null, int? FileExtensionID = null, int? crc = null, bool Save = true, int? version = null);

        public abstract DirectoryEntryFile Copy(string SourceFile, TreeNode DestinyTreeNode, int? FileExtensionID = null);

        public abstract DirectoryEntryFile Copy(DirectoryEntryFile SourceFile, TreeNode DestinyTreeNode, int? crc = null, string NewFilename = null, long? NewLinkId = null);

        /// <summary>
        /// Copies a whole directory subtree of this library into DestinyTreeNode, which may belong
        /// to another library. It returns null when either node is null, the source belongs to
        /// another library, or source and destination are the same node.
        /// </summary>
        public DirectoryEntryDirectory Copy(TreeNode TreeNode, TreeNode DestinyTreeNode)
        {
            if (TreeNode != null && DestinyTreeNode != null && TreeNode.Bibliothek == this && !ReferenceEquals(TreeNode, DestinyTreeNode))
            {
                var newNode = CopyTo(TreeNode, DestinyTreeNode);
                // Flags the tree as stale because new directories were created under the
                // destination.
                MustReload = true;
                return new DirectoryEntryDirectory(this, DestinyTreeNode, newNode);
            }

            return null;
        }

        /// <summary>
        /// Recursive worker for the directory copy. RootCopy is the first directory created;
        /// children identical to it are skipped, so copying a folder into itself does not descend
        /// into the copy being built.
        /// </summary>
        private TreeNode CopyTo(TreeNode TreeNode, TreeNode DestinyTreeNode, TreeNode RootCopy = null)
        {
            // The new directory inherits the destination's LinkID, not the source's.
            var newNode = DestinyTreeNode.CreateDirectory(TreeNode.Title, DestinyTreeNode.LinkID);
            RootCopy ??= newNode;

            // Children is snapshotted with ToList because creating the copy can add a child to the
            // very collection being walked when the destination lies inside the source.
            foreach (var childNode in TreeNode.Children.ToList())
                if (!ReferenceEquals(childNode, RootCopy))
                    CopyTo(childNode, newNode, RootCopy);

            // Files in the same library are copied natively; for another library the content is
            // read as a stream and recreated there with its name, LinkId and type id.
            foreach (DirectoryEntryFile entry in TreeNode.GetFileList(true))
                if (DestinyTreeNode.Bibliothek == this)
                    entry.Copy(newNode);
                else
                {
                    //hole Inhalt und schreibe ihn in die zielbibliothek
                    newNode.CreateFile(entry.ToStream(), entry.Bezeichnung, entry.LinkId, entry.TypId);
                }



            return newNode;
        }


        /// <summary>
        /// Moves a subtree by recreating it under the destination, copying each file and deleting
        /// the original file right after, and finally deleting the emptied source node.
        /// </summary>
        protected TreeNode MoveTo(TreeNode TreeNode, TreeNode DestinyTreeNode)
        {
            var newNode = DestinyTreeNode.CreateDirectory(TreeNode.Title, DestinyTreeNode.LinkID);

            // Skipping newNode prevents moving the freshly created directory into itself when the
            // destination is inside the source.
            foreach (var childNode in TreeNode.Children)
                if (!ReferenceEquals(childNode, newNode))
                    MoveTo(childNode, newNode);

            foreach (DirectoryEntryFile entry in TreeNode.GetFileList(true))
            {
                if (DestinyTreeNode.Bibliothek == this)
                    entry.Copy(newNode);
                else
                {
                    //hole Inhalt und schreibe ihn in die zielbibliothek
                    newNode.CreateFile(entry.ToStream(), entry.Bezeichnung, entry.LinkId, entry.TypId);
                }
                entry.Delete();
            }

            TreeNode.Delete();

            return newNode;
        }

        /// <summary>
        /// Copies a single file or a directory entry. A file copied into the same library uses the
        /// subclass's file copy. A file copied into another library is streamed into the
        /// destination's CreateFile, taking NewFilename or the original name, plus NewLinkId and
        /// crc. A directory goes through the subtree copy and is renamed afterwards if NewFilename
        /// is given.
        /// </summary>
        public DirectoryEntry Copy(DirectoryEntry DirectoryEntry, TreeNode DestinyTreeNode, int? crc = null, string NewFilename = null, long? NewLinkId = null)
        {
            if (DirectoryEntry != null && DestinyTreeNode != null)
                if (DirectoryEntry.Bibliothek == this)
                    if (DirectoryEntry is DirectoryEntryFile)
                        if (DestinyTreeNode.Bibliothek == this)
                            return Copy((DirectoryEntryFile)DirectoryEntry, DestinyTreeNode, crc, NewFilename, NewLinkId);
                        else
                        {

                            var dirFile = (DirectoryEntryFile)DirectoryEntry;
                            //hole Inhalt und schreibe ihn in die zielbibliothek
                            return DestinyTreeNode.CreateFile(dirFile.ToStream(), NewFilename ?? dirFile.Bezeichnung, NewLinkId, dirFile.TypId, crc);
                        }
                    else if (DirectoryEntry is DirectoryEntryDirectory)
                    {
                        var node = Copy(((DirectoryEntryDirectory)DirectoryEntry).TreeNode, DestinyTreeNode);
                        if (node != null && NewFilename != null)
                            node.Bezeichnung = NewFilename;
                        return node;
                    }

            // Reached for null arguments, entries of other libraries, and entry types that are
            // neither file nor directory.
            return null;
        }

        public abstract bool Rename(TreeNode TreeNode, string NewName);

        /// <summary>
        /// Renames an entry of this library. The name is trimmed, and blank names are rejected with
        /// false before anything is touched.
        /// </summary>
        public bool Rename(DirectoryEntry DirectoryEntry, string NewName)
        {
            if (DirectoryEntry != null && DirectoryEntry.Bibliothek == this && !string.IsNullOrWhiteSpace(NewName))
            {
                NewName = NewName.Trim();
                if (DirectoryEntry is DirectoryEntryFile)
                    return Rename((DirectoryEntryFile)DirectoryEntry, NewName);
                else if (DirectoryEntry is DirectoryEntryDirectory)
                {
                    ((DirectoryEntryDirectory)DirectoryEntry).TreeNode.Title = NewName;
                    // The title is read back because the TreeNode setter may refuse or alter the
                    // name; the entry's Bezeichnung is only updated, and true only returned, when
                    // the stored title equals the requested one.
                    if (((DirectoryEntryDirectory)DirectoryEntry).TreeNode.Title == NewName)
                    {
                        ((DirectoryEntryDirectory)DirectoryEntry).setBezeichnung(NewName);
                        return true;
                    }
                    return false;
                }
            }
            return false;
        }

        public abstract bool Rename(DirectoryEntryFile DirectoryEntry, string NewName);


        /// <summary>
        /// Moves an entry of this library; returns false for null arguments, foreign entries or
        /// other entry types.
        /// </summary>
        public bool Move(DirectoryEntry DirectoryEntry, TreeNode DestinyTreeNode, string NewFilename = null, long? NewLinkId = null)
        {
            if (DirectoryEntry != null && DestinyTreeNode != null && DirectoryEntry.Bibliothek == this)
                if (DirectoryEntry is DirectoryEntryFile)
                {
                    var f = (DirectoryEntryFile)DirectoryEntry;
                    // The file overload takes the entry by ref so it can hand back a replaced
                    // entry; here the replacement stays in the local copy and the caller's
                    // reference is not changed.
                    return Move(ref f, DestinyTreeNode, NewFilename, NewLinkId);
                }
                else if (DirectoryEntry is DirectoryEntryDirectory)
                {
                    // The directory is renamed before the move, so the new name is set even if the
                    // move then fails.
                    if (NewFilename != null)
                        DirectoryEntry.Bezeichnung = NewFilename;
                    return Move(((DirectoryEntryDirectory)DirectoryEntry).TreeNode, DestinyTreeNode);
                }
            return false;
        }



        public abstract bool Move(ref DirectoryEntryFile DirectoryEntry, TreeNode DestinyTreeNode, string NewFilename = null, long? NewLinkId = null);

        public abstract bool Move(TreeNode TreeNode, TreeNode DestinyTreeNode);

        /// <summary>
        /// Dispatches deletion by entry type; directories are deleted with the default
        /// CheckForFiles of true.
        /// </summary>
        public bool Delete(DirectoryEntry DirectoryEntry)
        {
            if (DirectoryEntry != null && DirectoryEntry.Bibliothek == this)
                if (DirectoryEntry is DirectoryEntryFile)
                    return Delete((DirectoryEntryFile)DirectoryEntry);
                else if (DirectoryEntry is DirectoryEntryDirectory)
                    return Delete(((DirectoryEntryDirectory)DirectoryEntry).TreeNode);
            return false;
        }

        public abstract bool Delete(DirectoryEntryFile FileEntry);

        public abstract bool Delete(TreeNode TreeNode, bool CheckForFiles = true);

        public abstract bool MustReloadFileList(TreeNode TreeNode);

        public abstract bool NewMandant();



        /// <summary>
        /// Cache of document types shared by all lookups in this instance. Lookups and type
        /// creation append to it, and it is never reloaded once filled.
        /// </summary>
        private List<Dokumententypen> _Dokumententypen;
        public List<Dokumententypen> Dokumententypen
        {
            get
            {
                if (_Dokumententypen == null)
                {
                    // Only types not flagged as deleted are loaded, so a later database lookup by
                    // id can find deleted types the cache lacks.
                    using var ctx = ConnectionManager.NewDataContext(ContextPrefix + ": Dokumententypen laden", dbConnectionString);

                    _Dokumententypen = ctx.Dokumententypen
                       .Where(typ => typ.TechDaten.Geloescht == false )
                       .ToList();
                }
                return _Dokumententypen;
            }
        }

        /// <summary>
        /// Resolves a document type in widening steps: by id in the cache, then by id in the
        /// database, then by extension in the cache, then by extension among non-deleted database
        /// types, and finally a standard internal type that is created if missing. Each step except
        /// the last accepts only internal types or types of the current client, and types found in
        /// the database are added to the cache.
        /// </summary>
        internal protected Dokumententypen GetDokumententyp(int? typID, string typErweiterung)
        {
            // Normalizes the extension so ".PDF " and ".pdf" compare equal; null becomes an empty
            // string.
            typErweiterung = typErweiterung?.Trim()?.ToLower() ?? string.Empty;
            var MandantID = MainModule.ActMandant?.ID;
            // Matching appends ";" to both sides, so ".crd" matches the list ".lst; .crd; .lbl"
            // because ".lst; .crd; .lbl;" contains ".crd;". An empty extension reduces the test to
            // ";", which every list passes, so the id alone decides. Without a current client all
            // by-id and by-extension steps yield null.
            var d = typID == null || MandantID == null ? null : Dokumententypen.OfType<Dokumententypen>().Where(typ =>
                        typ.Id == typID &&                               //das richtige Type ID
                       (typ.Bezeichnung.StartsWith("[intern]") || typ.MandantenId == MandantID) && //entweder intern oder des richtigen Mandanten
                       (typ.Dateierweiterungen.ToLower() + ";").Contains(typErweiterung + ";")).FirstOrDefault(); //und die gewünschte Dateierwieterung ist

            if (d == null)
            {
                using var ctx = ConnectionManager.NewDataContext(ContextPrefix + ": GetDokumenttyp", dbConnectionString);
                // SingleOrDefault here throws if several database rows satisfy the id and
                // extension test, unlike the FirstOrDefault used in the other steps.
                d = typID == null || MandantID == null ? null : ctx.Dokumententypen.Where(typ =>
                            typ.Id == typID &&                               //das richtige Type ID
                           (typ.Bezeichnung.StartsWith("[intern]") || typ.MandantenId == MandantID) && //entweder intern oder des richtigen Mandanten
                           (typ.Dateierweiterungen.ToLower() + ";").Contains(typErweiterung + ";")).SingleOrDefault();   //und die gewünschte Dateierwieterung ist

                if (d == null)

                {
                    // The extension-only search is skipped for blank extensions, because every
                    // type would match them.
                    d = MandantID == null || string.IsNullOrWhiteSpace(typErweiterung) ? null : Dokumententypen.OfType<Dokumententypen>().Where(typ =>
                       (typ.Dateierweiterungen.ToLower() + ";").Contains(typErweiterung + ";")
                       && (typ.Bezeichnung.StartsWith("[intern]") || typ.MandantenId == MandantID) //entweder intern oder des richtigen Mandanten
                       ).FirstOrDefault(); //und die gewünschte Dateierwieterung ist

                    if (d == null)
                    {

                        d = MandantID == null || string.IsNullOrWhiteSpace(typErweiterung) ? null : ctx.Dokumententypen.Where(typ =>
                                                typ.TechDaten.Geloescht == false &&
                                   (typ.Dateierweiterungen.ToLower() + ";").Contains(typErweiterung + ";")  //und die gewünschte Dateierwieterung ist
                                   && (typ.Bezeichnung.StartsWith("[intern]") || typ.MandantenId == MandantID) //entweder intern oder des richtigen Mandanten
                                   ).FirstOrDefault(); //und die gewünschte Dateierwieterung ist

                        if (d == null)
                        {
                            // Mail-related extensions map to fixed internal message types; any
                            // other extension falls back to an internal unknown type whose
                            // extension list is "*".
                            if (typErweiterung?.ToLower() == ".mail")
                                d = GetOrCreateStdDokumententyp("[intern] Typ(Nachricht)", ".mail");
                            else if (typErweiterung?.ToLower() == ".mailseen")
                                d = GetOrCreateStdDokumententyp("[intern] Typ(Nachricht|Seen)", ".mailseen");
                            else if (typErweiterung?.ToLower() == ".mailread")
                                d = GetOrCreateStdDokumententyp("[intern] Typ(Nachricht|Read)", ".mailread");
                            else if (typErweiterung?.ToLower() == ".mailsend")
                                d = GetOrCreateStdDokumententyp("[intern] Typ(Nachricht|Send)", ".mailsend");
                            else
                                d = GetOrCreateStdDokumententyp("[intern] Typ(Unbekannt)", "*");
                        }
                        else
                        {
                            if (!this.Dokumententypen.Contains(d))
                                this.Dokumententypen.Add(d);
                        }

                    }
                    else
                    {
                        if (!Dokumententypen.Contains(d))
                            Dokumententypen.Add(d);
                    }
                }

                // Covers a type found in the database by id, which the earlier branches do not add
                // to the cache.
                if (d != null && !Dokumententypen.Contains(d))
                {
                    Dokumententypen.Add(d);
                }

            }

            return d;
        }

        /// <summary>
        /// Static, so it serializes type creation across all library instances in the process.
        /// </summary>
        private static readonly Lock CreateDokumenttypSync = new();

        /// <summary>
        /// Returns the named standard type, creating it if neither the cache nor the database has
        /// it. In the cache, without a current client the entry with the lowest MandantenId wins;
        /// with one, an entry of IdentityManager.ClientId is preferred, then the lowest
        /// MandantenId.
        /// </summary>
        private Dokumententypen GetOrCreateStdDokumententyp(string typBezeichnung, string Erweiterungen)
        {
            var d = (MainModule.ActMandant == null ? (
                  Dokumententypen.Where(typ => typ.Bezeichnung == typBezeichnung).OrderBy(typ => typ.MandantenId)) :

                  Dokumententypen.Where(typ => typ.Bezeichnung == typBezeichnung)
                  .OrderByDescending(typ => typ.MandantenId == Priletra.life.Identity.IdentityManager.ClientId)
                  .ThenBy(typ => typ.MandantenId)
                  )
                  .FirstOrDefault();


            if (d == null)
            {
                // we must create a type
                using var ctx = ConnectionManager.NewDataContext(ContextPrefix + ": AddStdDokumenttyp", dbConnectionString);

                // The lock is held from here until the method returns, so the database re-check
                // and the insert run as one step for concurrent callers inside this process.
                using var schlossPaolo = CreateDokumenttypSync.EnterScope();

                // Without a current client the new type belongs to the client with the smallest ID
                // in the table.
                int MandantID = MainModule.ActMandant == null ? ctx.Mandanten.Select(x => x.ID).Min() : MainModule.ActMandant.ID;

                // Re-checks the database because another caller may have created the type after
                // the cache was loaded; a row of the chosen client is preferred.
                d = ctx.Dokumententypen
                    .Where(typ => typ.TechDaten.Geloescht == false && typ.Bezeichnung == typBezeichnung)
                    .OrderByDescending(typ => typ.MandantenId == MandantID)
                    .ThenBy(typ => typ.MandantenId) 
                    .FirstOrDefault();

                if (d == null)
                {

                    d = new Dokumententypen
                    {
                        Bezeichnung = typBezeichnung,
                        Dateierweiterungen = Erweiterungen,
                        MandantenId = MandantID,
                        TechDaten = new TechDatenType { ErstelltDatum = DateTime.Now, ErstelltUser = "SYS" }
                    };
                    // The new type enters the cache before SaveChanges, so its Id is the value
                    // assigned by the save.
                    Dokumententypen.Add(d);
                    ctx.Dokumententypen.Add(d);
                    ctx.SaveChanges();
                }
                else if (!Dokumententypen.Contains(d))
                    Dokumententypen.Add(d);
            }

            return d;
        }

        /// <summary>
        /// Maps the two flags to a standard type name: both true gives "[intern]
        /// Auswertungsdefinition (ST|QS)", only the first gives "(ST)", only the second "(QS)", and
        /// neither gives "()". TrimEnd removes the trailing separator. The type is created with the
        /// extensions ".lst; .crd; .lbl" if missing.
        /// </summary>
        public int GetDokumententypId(bool IstStandardDocument, bool IstPriletraStandardDocument)
        {
            string docBezeichnung = "[intern] Auswertungsdefinition (" + ((IstStandardDocument ? "ST|" : "") + (IstPriletraStandardDocument ? "QS|" : "")).TrimEnd('|') + ")";
            return GetOrCreateStdDokumententyp(docBezeichnung, ".lst; .crd; .lbl").Id;
        }

        /// <summary>
        /// Changes the file's type only when the file belongs to this library; otherwise the call
        /// does nothing.
        /// </summary>
        public void SetStandard(OnlineDirectoryEntryFile File, bool IsStandard, bool IsIntern)
        {
            if (File.Bibliothek == this)
                File.TypId = GetDokumententypId(IsStandard, IsIntern);
        }

        #region InterneBibliothek

        /// <summary>
        /// Stores a file in the internal folder for the print document, creating the folder if
        /// needed with the document's enum value as its link id. The file is linked to DocumentID
        /// and typed through the standard or internal flags, and true is returned when the subclass
        /// created an entry.
        /// </summary>
        public bool CreateFile(System.IO.Stream Stream, Raldero.Types.Enums.PrintDocument Document, int? DocumentID, string Filename, bool IstStandardDocument, bool IstPriletraStandardDocument)
        {
            string path;
            switch (KategorieArt)
            {
               
                default: 
                    path= "[intern] " + ((KategorieArt == Raldero.Types.Enums.InterneBibliotheksarten.StandardDokumente
                        ? "StandardAuswertungsdefinitionen" : "Auswertungsdefinitionen"))
                        + "_" + ((int)Document) + "(" + Document.ToString() + ")";
                    break;
            }            
            return CreateFile(Stream, DirectoryRootTreeNode.GetOrCreateChildDirectory((long)(int)Document, path), Filename, (long?)DocumentID,
                GetDokumententypId(IstStandardDocument, IstPriletraStandardDocument)) != null;
        }

        /// <summary>
        /// Same storage as CreateFile for print documents, but returns the created entry, or null
        /// if the subclass created none, instead of a bool.
        /// </summary>
        public DirectoryEntryFile CreatePrintFile(System.IO.Stream Stream, Raldero.Types.Enums.PrintDocument Document, int? DocumentID, string Filename, bool IstStandardDocument, bool IstPriletraStandardDocument)
        {
            var path = "[intern] " + ((KategorieArt == Raldero.Types.Enums.InterneBibliotheksarten.StandardDokumente ? "StandardAuswertungsdefinitionen" : "Auswertungsdefinitionen"))
               + "_" + ((int)Document) + "(" + Document.ToString() + ")";

            return CreateFile(Stream, DirectoryRootTreeNode.GetOrCreateChildDirectory((long)(int)Document, path), Filename, (long?)DocumentID,
             GetDokumententypId(IstStandardDocument, IstPriletraStandardDocument));
        }


        #endregion
        #region InterneBibliotheksFunktionen

        /// <summary>
        /// Builds a file-dialog filter of alternating label and pattern parts. A combined entry
        /// with all of the client's non-internal, non-deleted types comes first, then one entry per
        /// type, then all files. For a single type "Bilder" with ".png,.jpg" the result is "Alle
        /// erlaubten Dateitypen|*.png;*.jpg|Bilder|*.png;*.jpg|Alle Dateien|*.*"; without such
        /// types only the all-files entry is returned.
        /// </summary>
        public string GetDialogFilter(string AllAllowedFilesString = "Alle erlaubten Dateitypen", string AllFilesString = "Alle Dateien")
        {

            var erweiterungen = Dokumententypen.Where(k => k.MandantenId == Priletra.life.Identity.IdentityManager.ClientId && !k.TechDaten.Geloescht
                        && !k.Bezeichnung.StartsWith("[intern]")).ToArray();
            if (erweiterungen.Length == 0)
                return AllFilesString + "|*.*";


            return AllAllowedFilesString + "|" + string.Join(@";", erweiterungen.Select(t => NormalizeExtensions(t.Dateierweiterungen)).ToArray()) + "|"
                + string.Join(@"|", erweiterungen.Select(t => t.Bezeichnung + "|" + NormalizeExtensions(t.Dateierweiterungen)).ToArray()) + "|"
                + AllFilesString + "|*.*"; ;
        }

        /// <summary>
        /// Converts a stored extension list into wildcard patterns. Commas become semicolons and
        /// each part gets exactly one leading "*", so ".pdf,*.doc" becomes "*.pdf;*.doc".
        /// </summary>
        private string NormalizeExtensions(string ExtensionsList)
        {
            ExtensionsList = ExtensionsList.Replace(",", ";");
            return string.Join(";", ExtensionsList.Split(';').Select(x => "*" + x.TrimStart('*')));
        }

        /// <summary>
        /// Returns id, icon and name of the type resolved for the extension, using suggestion as
        /// the preferred type id.
        /// </summary>
        public Triple<int, int?, string> GetDokumententypId(string FileExtension, int? suggestion = null)
        {

            var d = GetDokumententyp(suggestion, FileExtension);

            return new Triple<int, int?, string>(d.Id, d.Icon, d.Bezeichnung);
        }

        public string GetDokumententypFromId(int FileExtensionID, string FileExtension) => GetDokumententyp(FileExtensionID, FileExtension).Bezeichnung;

        #endregion

        public abstract void Rebuild();
        protected abstract void RebuildNode(TreeNode oldTree, TreeNode newTree);

 
        /// <summary>
        /// Makes sure the workspace folder in the settings exists. A blank or "NOTSET" value is
        /// replaced by a fixed subfolder path under the user's roaming application data folder, and
        /// that value is written back to the settings.
        /// </summary>
        public static void CheckWorkspace()
        {
            if (string.IsNullOrWhiteSpace(App.Settings.DocManagerWorkspace) || App.Settings.DocManagerWorkspace == "NOTSET")
            {
                App.Settings.DocManagerWorkspace = System.IO.Path.Combine(
                    System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Seltania GmbH", "Priletra.life", "Workspace");
            }

            if (!System.IO.Directory.Exists(App.Settings.DocManagerWorkspace))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(App.Settings.DocManagerWorkspace);
                }
                catch (Exception e)
                {
                    // A failed folder creation is turned into a user-facing dialog exception that
                    // carries the path, likely causes and the original exception as its inner
                    // exception.
                    throw new Raldero.Components.Dialogs.MsgException("Dokumentenverwaltung", 
                        "Kein gültiges Arbeitsverzeichnis",
                        "Das konfigurierte Arbeitsverzeichnis <b>\"" + App.Settings.DocManagerWorkspace + "\"</b> existiert nicht und konnte nicht erstellt werden.<br><br>" +
                        "Mögliche Ursachen:<br>" +
                        "- Fehlende Schreibrechte für das Zielverzeichnis<br>" +
                        "- Ein ungültiger oder nicht erreichbarer Pfad<br><br>" +
                        "Die Konfiguration kann unter <b>PRILETRA → Einstellungen → Lokale Einstellungen → Dokumentenverwaltung</b> überprüft und angepasst werden. " +
                        "Falls erforderlich, muss die IT-Abteilung entsprechende Berechtigungen setzen.", false, e,  Raldero.Components.Dialogs.MsgIcons.Fehler);
                }
            }
        }

        /// <summary>
        /// The disposing flag is not evaluated here; the method only marks the instance as
        /// disposed, and calling it again has no further effect.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {

            }

            disposedValue = true;
        }
        bool disposedValue = false;
        public void Dispose()
        {
            // Verändern Sie diesen Code nicht. Fügen Sie oben in der Bereinigungsmethode Code ein.
            Dispose(true);
            // Standard dispose pattern: finalization is suppressed once Dispose(true) has run.
            GC.SuppressFinalize(this);
        }
    }
}
