/*
 * Implements a document library on the local file system. A tree of TreeNode objects mirrors the
 * directories under rootDirectory, and files appear as LocalDirectoryEntryFile entries. Each
 * mutating operation (copy, create, delete, move, rename) runs in a loop. On failure, a call on
 * the UI thread asks the user Abort/Retry/Ignore and only Retry repeats. A call from another
 * thread shows a notice, or queues a dialog that reruns the operation, and returns a failure
 * value. After a change, MustReloadFiles names the node whose file list changed and MustReload
 * asks for a tree rebuild. Listings come synchronously from GetFileList, or through one
 * BackgroundWorker that keeps only the newest pending request.
 */
using Raldero.Components.Dialogs;
using seltania.controlsWPF;
using Raldero.Types.Enums;
using System.Text.RegularExpressions;
using System.Security;
using Raldero.Types.Interfaces;
using Raldero.Infrastructure.Extensions;
using System.Runtime.InteropServices;

namespace Priletra.life
{
    /// <summary>
    /// Files created through CreateFile are marked read-only on disk, and Delete and Move lift that
    /// attribute before touching a file. Most methods first test that nodes and entries are local
    /// and, for many, that they belong to this instance (Bibliothek == this). The guards differ
    /// from method to method, so read each one. A failed guard returns null or false without
    /// touching the disk.
    /// </summary>
    public class LocalDokumentenBibliothek : DokumentenBibliothek
    {
        public bool IsTnLibrary = false;
        public bool IsTvLibrary = false;
        /// <summary>
        /// Captured once when the instance is constructed and, being readonly, never reassigned.
        /// MustReloadDirectory compares the current time against it.
        /// </summary>
        readonly DateTime lastLoadDatum = DateTime.Now;
        /// <summary>
        /// Relative path made of the numeric Art value and the KategorieID, for example Art value 2
        /// and KategorieID 15 give "2\15". Only the category constructor sets it. NewMandant
        /// appends it to the per-client workspace.
        /// </summary>
        private readonly string KategoriePath;
        /// <summary>
        /// Argument array of a listing request that arrived while the worker was busy, with the
        /// same five slots RunWorkerAsync receives. A newer request overwrites an older pending
        /// one, so at most one waits. It is read and cleared under the worker lock in
        /// GetFilesAsyncCallbackEnd.
        /// </summary>
        private object[] ToLoadNext;
        /// <summary>
        /// Created on the first GetFilesAsync call and reused for every later listing, so its three
        /// event handlers are attached exactly once.
        /// </summary>
        private System.ComponentModel.BackgroundWorker GetFilesAsyncBW;
        /// <summary>
        /// Directory the tree is built from. It may stay null, or become "" through
        /// SetRootDirectory with a missing path; BuildTree then adds no children.
        /// </summary>
        public string rootDirectory;
        /// <summary>
        /// Title given to the root node by ReloadDirectory.
        /// </summary>
        public string Bezeichnung;
        /// <summary>
        /// Single slot naming the last node whose file list was changed through this library. Each
        /// successful mutation sets it and MustReloadFileList consumes it. Only one node is
        /// remembered, so a change on a second node replaces the first.
        /// </summary>
        TreeNode MustReloadFiles = null;
        /// <summary>
        /// Matches a path ending in "[#" digits "]", for example "Kunde [#42]". When the root
        /// directory itself ends this way, child directories with the same ending are hidden from
        /// listings and from the built tree, at root level only.
        /// </summary>
        private static readonly Regex newTnDirEnding = new Regex(@"\[#[0-9]+\]$", RegexOptions.Compiled);

        /// <summary>
        /// Takes LocalPath as given, with no workspace prefix, and creates the directory when it is
        /// missing. A null or empty path skips the existence check and leaves rootDirectory as
        /// passed. The library kind is fixed to BaseObject, and KategoriePath stays null.
        /// </summary>
        public LocalDokumentenBibliothek(string ContextPrefix, SecureString DbConnectionString, string LocalPath, string Bezeichnung) : base(ContextPrefix, DbConnectionString, InterneBibliotheksarten.BaseObject)
        {
            this.rootDirectory = LocalPath;
            if (!string.IsNullOrEmpty(this.rootDirectory) && !Directory.Exists(this.rootDirectory))
            {
                // CreateDirectory also creates any missing parent directories. An exception here
                // propagates out of the constructor, because no retry dialog wraps it.
                Directory.CreateDirectory(this.rootDirectory);
            }
            this.Bezeichnung = Bezeichnung;
        }

        /// <summary>
        /// Builds rootDirectory as DocManagerWorkspace, then ClientId, then LocalPath. For example
        /// workspace "D:\ws", client 7 and LocalPath "2\15" give "D:\ws\7\2\15", which is created
        /// when missing. With an empty LocalPath, rootDirectory stays null. KategoriePath is filled
        /// in every case, and NewMandant later builds the root from it.
        /// </summary>
        public LocalDokumentenBibliothek(string ContextPrefix, SecureString DbConnectionString, int KategorieID, string KategorieBezeichnung, InterneBibliotheksarten Art, string LocalPath, string Bezeichnung = null) : base(ContextPrefix, DbConnectionString, Art)
        {
            // Computed before the LocalPath test, so it is available even when no root directory
            // is set up here.
            KategoriePath = Path.Combine(((int)Art).ToString(), KategorieID.ToString());
            if (!string.IsNullOrEmpty(LocalPath))
            {
                this.rootDirectory = Path.Combine(Path.Combine(App.Settings.DocManagerWorkspace, Identity.IdentityManager.ClientId.ToString()), LocalPath);
                if (!Directory.Exists(this.rootDirectory))
                {
                    Directory.CreateDirectory(this.rootDirectory);
                }
            }
            // The root title comes from KategorieBezeichnung.
            this.Bezeichnung = KategorieBezeichnung;

        }

        #region + File Funcs

        /// <summary>
        /// Copies a file inside this library only. Both the destination node and the source entry
        /// must be local and belong to this instance, otherwise the result is null. The target name
        /// is NewFilename after AsFilenameName, or the source's file name when NewFilename is
        /// blank.
        /// </summary>
        public override DirectoryEntryFile Copy(DirectoryEntryFile SourceFile, TreeNode DestinyTreeNode, int? crc = null, string NewFilename = null, long? NewLinkId = null)
        {
            if (DestinyTreeNode != null && DestinyTreeNode.IsLocalTreeNode && DestinyTreeNode.Bibliothek == this && SourceFile != null && SourceFile is LocalDirectoryEntryFile && SourceFile.Bibliothek == this)
            {
                var DestinyPath = DestinyTreeNode;
                while (true)
                {
                    try
                    {
                        // Computed inside the try, so an exception from AsFilenameName also
                        // reaches the retry dialog. It is recomputed on each retry.
                        var Filename = string.IsNullOrWhiteSpace(NewFilename) ? Path.GetFileName(((LocalDirectoryEntryFile)SourceFile).FullPath) : NewFilename.AsFilenameName();
                        // File.Copy without the overwrite flag: a same-named file in the
                        // destination makes it throw, which leads to the dialog below.
                        File.Copy(((LocalDirectoryEntryFile)SourceFile).FullPath, Path.Combine(DestinyPath.Path, Filename));
                        // Flags the destination, so the next MustReloadFileList(DestinyTreeNode)
                        // returns true.
                        this.MustReloadFiles = DestinyTreeNode;
                        // The new entry keeps the source's Bezeichnung as its display name, even
                        // when NewFilename changed the name on disk.
                        return new LocalDirectoryEntryFile(Path.Combine(DestinyPath.Path, Filename), SourceFile.Bezeichnung, DestinyTreeNode, this);
                    }
                    catch (Exception ke)
                    {
                        // CheckAccess is true on the UI thread. Only there is the user asked
                        // Abort/Retry/Ignore. Only Retry runs the loop again; any other answer
                        // leaves the loop and ends in null.
                        if (App.Dispatcher.CheckAccess())
                        {
                            var x = Msg.ShowThreadWait("Datei kopieren", "Die Datei konnte nicht kopiert werden.", "Die Datei \"" + SourceFile.Bezeichnung + "\" konnte nicht kopiert werden. Dies könnte z.B. an unzureichenden Rechten innerhalb des übergeordneten Verzeichnisses liegen.", MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Abort, ke);
                            if (x != MsgResult.Retry)
                                break;
                        }
                        else
                        {
                            // Off the UI thread the message is only shown, its result is not read,
                            // and the copy returns null.
                            Msg.ShowThread("Datei kopieren", "Die Datei konnte nicht kopiert werden.", "Die Datei \"" + SourceFile.Bezeichnung + "\" konnte nicht kopiert werden. Dies könnte z.B. an unzureichenden Rechten innerhalb des übergeordneten Verzeichnisses liegen.", MsgButtons.OK, MsgIcons.Error, MsgResult.OK, ke);
                            return null;
                        }
                    }
                }
            }
            else return null;

            // Reached after the user declines a retry on the UI thread.
            return null;
        }


        /// <summary>
        /// Imports a file given by an external path into a local node of this library and keeps its
        /// file name. The source must exist when the guard runs. The returned entry's display name
        /// is the plain file name.
        /// </summary>
        public override DirectoryEntryFile Copy(string SourceFile, TreeNode DestinyTreeNode, int? FileExtensionID = null)
        {
            if (DestinyTreeNode != null && DestinyTreeNode.IsLocalTreeNode && DestinyTreeNode.Bibliothek == this && !string.IsNullOrWhiteSpace(SourceFile) && File.Exists(SourceFile))
            {
                var DestinyPath = DestinyTreeNode;
                while (true)
                {
                    try
                    {
                        // No overwrite: a same-named file in the destination makes File.Copy
                        // throw.
                        File.Copy(SourceFile, Path.Combine(DestinyPath.Path, Path.GetFileName(SourceFile)));
                        this.MustReloadFiles = DestinyTreeNode;
                        return new LocalDirectoryEntryFile(Path.Combine(DestinyPath.Path, Path.GetFileName(SourceFile)), Path.GetFileName(SourceFile), DestinyTreeNode, this);
                    }
                    catch (Exception ke)
                    {
                        if (App.Dispatcher.CheckAccess())
                        {
                            var x = Msg.ShowThreadWait("Datei kopieren", "Die Datei konnte nicht kopiert werden.", "Die Datei \"" + SourceFile + "\" konnte nicht kopiert werden. Dies könnte z.B. an unzureichenden Rechten innerhalb des übergeordneten Verzeichnisses liegen.", MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Abort, ke);
                            if (x != MsgResult.Retry)
                                break;
                        }
                        else
                        {
                            // Off the UI thread the AbortRetryIgnore buttons are shown, but the
                            // answer is not used. The loop ends and the method returns null.
                            Msg.ShowThread("Datei kopieren", "Die Datei konnte nicht kopiert werden.", "Die Datei \"" + SourceFile + "\" konnte nicht kopiert werden. Dies könnte z.B. an unzureichenden Rechten innerhalb des übergeordneten Verzeichnisses liegen.", MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Abort, ke);
                            break;
                        }

                    }
                }
            }
            return null;
        }


        #endregion


        #region + Directory Funcs

        /// <summary>
        /// Creates a subdirectory on disk and a matching TreeNode, inserted sorted under
        /// ParentTreeNode. Name passes through AsFilenameName before the guard, so the blank-name
        /// check applies to the adjusted name. When the name is already taken, a free name is
        /// derived and the loop goes on to create that one. The result is the new node, or null on
        /// a failed guard or when the user declines a retry after an exception.
        /// </summary>
        public override TreeNode CreateDirectory(TreeNode ParentTreeNode, string Name, long? NewLinkId = null)
        {
            Name = Name.AsFilenameName();
            if (ParentTreeNode != null && ParentTreeNode.IsLocalTreeNode && ParentTreeNode.Bibliothek == this && !string.IsNullOrWhiteSpace(Name))
            {
                // Rebuilt from the derived name after each collision.
                var CompletePath = Path.Combine(ParentTreeNode.Path, Name);
                // Starts as Retry, so the first collision asks the user. Once it becomes Abort,
                // later collisions in this call are renamed without asking.
                var msgres = MsgResult.Retry;
                while (true)
                {
                    // Tested on every pass. After a collision the loop comes back here with the
                    // derived CompletePath.
                    if (!Directory.Exists(CompletePath))
                    {
                        try
                        {
                            Directory.CreateDirectory(CompletePath);
                            // The node carries NewLinkId, and its title is the adjusted name, not
                            // the raw argument.
                            var TreeNode = new TreeNode(CompletePath, Name, NewLinkId, this);
                            // AddSorted keeps the parent's children ordered, so the new node does
                            // not simply go to the end.
                            ParentTreeNode.AddSorted(TreeNode);
                            this.MustReloadFiles = ParentTreeNode;
                            // Both flags are set: the parent's file list shows the new directory
                            // entry, and the whole tree is marked for reload.
                            this.MustReload = true;
                            return TreeNode;
                        }
                        catch (Exception ke)
                        {
                            if (App.Dispatcher.CheckAccess())
                            {
                                var x = Msg.ShowThreadWait("Verzeichnis erstellen", "Das Verzeichnis konnte nicht erstellt werden", "Das Verzeichnis \"" + CompletePath + "\" konnte nicht erstellt werden. Dies könnte z.B. an unzureichenden Rechten innerhalb des übergeordneten Verzeichnisses liegen.", MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Abort, ke);
                                if (x != MsgResult.Retry)
                                    break;
                            }
                            else
                            {
                                Msg.ShowThread("Verzeichnis erstellen", "Das Verzeichnis konnte nicht erstellt werden", "Das Verzeichnis \"" + CompletePath + "\" konnte nicht erstellt werden. Dies könnte z.B. an unzureichenden Rechten innerhalb des übergeordneten Verzeichnisses liegen.", MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Abort, ke);
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Collision handling derives a free name from trailing digits. "Akte7"
                        // becomes "Akte8", then "Akte9", until no such directory exists. A name
                        // without trailing digits starts at 1, so "Akte" becomes "Akte1".
                        // A digit run larger than int.MaxValue is treated like a name without
                        // trailing digits.
                        var Right = 1;
                        var matches = Regex.Match(Name, "[0-9]+$");
                        string Pre, NPath;
                        int parsedRight;
                        // Only the last run of digits counts. "Akte2b3" gives prefix "Akte2b" and
                        // number 3. Leading zeros are lost: "Akte007" parses as 7, so the first
                        // candidate is "Akte8".
                        if (matches.Length > 0 && int.TryParse(matches.Value, out parsedRight))
                        {
                            Pre = Name.Substring(0, Name.Length - matches.Length);
                            Right = parsedRight;
                            // The do-while increments at least once, because Pre plus the parsed
                            // number is exactly the name that collided.
                            do
                            {
                                ++Right;
                                NPath = Path.Combine(ParentTreeNode.Path, Pre + Right);
                            } while (Directory.Exists(NPath));
                        }
                        else
                        {
                            Pre = Name;
                            NPath = Path.Combine(ParentTreeNode.Path, Name + Right);
                            // A plain while, not a do-while: Name plus "1" has not been tried yet
                            // and may already be free.
                            while (Directory.Exists(NPath))
                            {
                                ++Right;
                                NPath = Path.Combine(ParentTreeNode.Path, Pre + Right);
                            }
                        }
                        // Off the UI thread msgres becomes Abort, so the notice appears once and
                        // later collisions are renamed silently.
                        if (msgres != MsgResult.Abort)
                        {
                            if (App.Dispatcher.CheckAccess())
                            {
                                msgres = Msg.ShowThreadWait("Verzeichnis erstellen", "Das Verzeichnis existiert bereits", "Das Verzeichnis \"" + CompletePath + "\" existiert bereits. Daher kann es nicht noch einmal erstellt werden."
                                    , new MsgCustomButtons() { MsgButtons = MsgButtons.Custom, Button1Content = "Wiederholen", Button2Content = "Name anpassen", Button3Content = "Abbrechen" }
                                    , MsgIcons.Warning);
                                // Retry skips the name update below and tests the same
                                // CompletePath again, which only succeeds if that directory was
                                // removed in the meantime. Any other answer falls through and
                                // adopts the derived name.
                                if (msgres == MsgResult.Retry) continue;
                            }
                            else
                            {
                                msgres = MsgResult.Abort;
                                Msg.ShowThread("Verzeichnis erstellen", "Das Verzeichnis wird umbenannt", "Das Verzeichnis \"" + CompletePath + "\" existiert bereits. Es wird daher versucht, das Verzeichnis unter einem anderen Namen zu speichern.",
                                new MsgCustomButtons() { MsgButtons = MsgButtons.Custom, Button1Content = "Wiederholen", Button2Content = "Name anpassen", Button3Content = "Abbrechen" }
                                , MsgIcons.Warning);
                            }
                        }

                        // The loop restarts with the derived name. If that directory appeared in
                        // the meantime, the collision branch runs again and counts further.
                        Name = Pre + Right;
                        CompletePath = NPath;
                    }
                }
            }
            return null;
        }

        #endregion

        #region + Delete

        /// <summary>
        /// Writes Data to a new file under a local node of this library, then marks it read-only.
        /// Null or empty data, a blank name or a foreign node give null. An existing file is never
        /// overwritten: the existence test comes first, and FileMode.Create is reached only when
        /// the path was free at that moment.
        /// </summary>
        public override DirectoryEntryFile CreateFile(byte[] Data, TreeNode ParentTreeNode, string Filename, long? LinkId = null, int? FileExtensionID = null, int? crc = null, bool Save = true)
        {
            if (ParentTreeNode != null && ParentTreeNode.IsLocalTreeNode && ParentTreeNode.Bibliothek == this && !string.IsNullOrWhiteSpace(Filename) && Data != null && Data.Length > 0)
            {
                // The name on disk and the display name both pass through AsFilenameName, so they
                // match.
                var FullPath = Path.Combine(ParentTreeNode.Path, Filename.AsFilenameName());
                while (true)
                {
                    if (!File.Exists(FullPath))
                    {
                        try
                        {
                            FileStream fs = new FileStream(FullPath, FileMode.Create);
                            fs.Write(Data, 0, Data.Length);
                            fs.Close();
                            // Read-only is set after the stream is closed. Delete and Move clear
                            // it again before they act on the file.
                            File.SetAttributes(FullPath, FileAttributes.ReadOnly);
                            // Flags the parent node, so its file list is reloaded on the next
                            // MustReloadFileList query for it.
                            this.MustReloadFiles = ParentTreeNode;
                            return new LocalDirectoryEntryFile(FullPath, Filename.AsFilenameName(), ParentTreeNode, this);
                        }
                        catch (Exception ke)
                        {
                            if (App.Dispatcher.CheckAccess())
                            {
                                var x = Msg.ShowThreadWait("Dokumentenverwaltung", "Erstellung fehlgeschlagen", "Die Datei <b>\"" + FullPath + "\"</b> konnte nicht erstellt werden.<br><br>Mögliche Ursache: Fehlende Schreibrechte im Zielverzeichnis.<br><br>Überprüfen Sie Ihre Berechtigungen oder wenden Sie sich an Ihre IT-Abteilung.", MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Abort, ke);
                                if (x != MsgResult.Retry)
                                    break;
                            }
                            else
                            {
                                // Off the UI thread the error is shown once and the method gives
                                // up with null.
                                Msg.ShowThread("Dokumentenverwaltung", "Erstellung fehlgeschlagen", "Die Datei <b>\"" + FullPath + "\"</b> konnte nicht erstellt werden.<br><br>Mögliche Ursache: Fehlende Schreibrechte im Zielverzeichnis.<br><br>Überprüfen Sie Ihre Berechtigungen oder wenden Sie sich an Ihre IT-Abteilung.", MsgButtons.OK, MsgIcons.Error, MsgResult.OK, ke);
                                return null;
                            }
                        }
                    }
                    else
                    {
                        if (App.Dispatcher.CheckAccess())
                        {
                            var x = Msg.ShowThreadWait("Dokumentenverwaltung", "Die Datei existiert schon", "Die Datei \"" + FullPath + "\" existiert schon.", MsgButtons.AbortRetryIgnore, MsgIcons.Warning);
                            // Only Retry loops back and tests the path again. Abort and Ignore
                            // both leave with null.
                            if (x != MsgResult.Abort)
                            {
                                if (x != MsgResult.Retry) break;
                            }
                            else break;
                        }
                        else
                        {
                            // Off the UI thread an existing file ends the call with null after a
                            // notice.
                            Msg.ShowThread("Datei erstellen", "Die Datei existiert schon", "Die Datei \"" + FullPath + "\" existiert schon.");
                            return null;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same flow as the byte[] overload, with the content copied from Stream. Stream.Length is
        /// read in the guard, outside the try, so the stream must be able to report a length.
        /// CopyTo copies from the current position to the end, so a stream positioned past 0 yields
        /// only its remainder.
        /// </summary>
        public override DirectoryEntryFile CreateFile(Stream Stream, TreeNode ParentTreeNode, string Filename, long? LinkId = null, int? FileExtensionID = null, int? crc = null, bool Save = true, int? version = null)
        {
            if (ParentTreeNode != null && ParentTreeNode.IsLocalTreeNode && ParentTreeNode.Bibliothek == this && !string.IsNullOrWhiteSpace(Filename) && Stream != null && Stream.Length > 0)
            {
                var FullPath = Path.Combine(ParentTreeNode.Path, Filename.AsFilenameName());
                while (true)
                {
                    if (!File.Exists(FullPath))
                    {
                        try
                        {
                            FileStream fs = new FileStream(FullPath, FileMode.Create);
                            Stream.CopyTo(fs);
                            fs.Close();
                            // Same read-only marking as the byte[] overload.
                            File.SetAttributes(FullPath, FileAttributes.ReadOnly);
                            this.MustReloadFiles = ParentTreeNode;
                            return new LocalDirectoryEntryFile(FullPath, Filename.AsFilenameName(), ParentTreeNode, this);
                        }
                        catch (Exception ke)
                        {
                            if (App.Dispatcher.CheckAccess())
                            {
                                var x = Msg.ShowThreadWait("Datei erstellen", "Die Datei konnte nicht erstellt werden", "Die Datei \"" + FullPath + "\" konnte nicht erstellt werden. Dies könnte z.B. an unzureichenden Rechten innerhalb des übergeordneten Verzeichnisses liegen.", MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Abort, ke);
                                if (x != MsgResult.Retry)
                                    break;
                            }
                            else
                            {
                                Msg.ShowThread("Datei erstellen", "Die Datei konnte nicht erstellt werden", "Die Datei \"" + FullPath + "\" konnte nicht erstellt werden. Dies könnte z.B. an unzureichenden Rechten innerhalb des übergeordneten Verzeichnisses liegen.", MsgButtons.OK, MsgIcons.Error, MsgResult.OK, ke);
                                return null;
                            }
                        }
                    }
                    else
                    {
                        if (App.Dispatcher.CheckAccess())
                        {
                            var x = Msg.ShowThreadWait("Datei erstellen", "Die Datei existiert schon", "Die Datei \"" + FullPath + "\" existiert schon.", MsgButtons.AbortRetryIgnore, MsgIcons.Warning);
                            // Only Retry tests the path again. Abort and Ignore end with null.
                            if (x != MsgResult.Abort)
                            {
                                if (x != MsgResult.Retry) break;
                            }
                            else break;
                        }
                        else
                        {
                            Msg.ShowThread("Datei erstellen", "Die Datei existiert schon", "Die Datei \"" + FullPath + "\" existiert schon.");
                            return null;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Deletes the file behind a LocalDirectoryEntryFile of this library and flags its parent
        /// node. Returns true on success. Returns false on a failed guard, on a missing file the
        /// user does not retry, or on any error off the UI thread.
        /// </summary>
        public override bool Delete(DirectoryEntryFile FileEntry)
        {
            if (FileEntry != null && FileEntry is LocalDirectoryEntryFile && FileEntry.Bibliothek == this)
            {
                var FullPath = ((LocalDirectoryEntryFile)FileEntry).FullPath;
                while (true)
                {
                    if (File.Exists(FullPath))
                    {
                        try
                        {
                            // The read-only flag set by CreateFile and Move is cleared first,
                            // because File.Delete refuses read-only files.
                            File.SetAttributes(FullPath, FileAttributes.Normal);
                            File.Delete(FullPath);
                            // The entry's own ParentTreeNode is flagged, not a node passed in by
                            // the caller.
                            this.MustReloadFiles = ((LocalDirectoryEntryFile)FileEntry).ParentTreeNode;
                            return true;
                        }
                        catch (Exception ke)
                        {
                            if (App.Dispatcher.CheckAccess())
                            {
                                var x = Msg.ShowThreadWait("Datei löschen", "Die Datei konnte nicht gelöscht werden", "Die Datei \"" + FullPath + "\" konnte nicht gelöscht werden. Dies könnte z.B. an unzureichenden Rechten innerhalb des übergeordneten Verzeichnisses liegen.", MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Abort, ke);
                                if (x != MsgResult.Retry)
                                    break;
                            }
                            else
                            {
                                Msg.ShowThread("Datei löschen", "Die Datei konnte nicht gelöscht werden", "Die Datei \"" + FullPath + "\" konnte nicht gelöscht werden. Dies könnte z.B. an unzureichenden Rechten innerhalb des übergeordneten Verzeichnisses liegen.", MsgButtons.OK, MsgIcons.Error, MsgResult.OK, ke);
                                return false;
                            }
                        }
                    }
                    else
                    {
                        if (App.Dispatcher.CheckAccess())
                        {
                            var x = Msg.ShowThreadWait("Datei löschen", "Die Datei existiert nicht", "Die Datei \"" + FullPath + "\" existiert nicht.", MsgButtons.AbortRetryIgnore, MsgIcons.Warning);
                            // Only Retry tests the path again. Abort and Ignore end with false.
                            if (x != MsgResult.Abort)
                            {
                                if (x != MsgResult.Retry) break;
                            }
                            else break;
                        }
                        else
                        {
                            Msg.ShowThread("Datei löschen", "Die Datei existiert nicht", "Die Datei \"" + FullPath + "\" existiert nicht.");
                            return false;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Deletes the directory of a local node of this library and detaches the node from its
        /// parent. The root is refused by comparing paths with _rootNode. With CheckForFiles true,
        /// any file anywhere below the directory, hidden files included, blocks the deletion.
        /// </summary>
        public override bool Delete(TreeNode TreeNode, bool CheckForFiles = true)
        {
            if (TreeNode != null && TreeNode.IsLocalTreeNode && TreeNode.Bibliothek == this && this._rootNode.Path != TreeNode.Path)
            {
                var Path = TreeNode.Path;
                while (true)
                {
                    if (Directory.Exists(Path))
                    {
                        // With CheckForFiles false the file test is skipped. DelPath still deletes
                        // only directories, so a remaining file makes Directory.Delete throw and
                        // the error dialog follows.
                        if (!CheckForFiles || !_hasFiles(Path))
                        {
                            try
                            {
                                DelPath(Path);
                                // A node without a parent is deleted on disk, and only MustReload
                                // is set.
                                if (TreeNode.Parent != null)
                                {
                                    // Removal from the in-memory tree happens only after the disk
                                    // deletion succeeded, so a failure leaves the tree unchanged.
                                    TreeNode.Parent.Remove(TreeNode);
                                    this.MustReloadFiles = TreeNode.Parent;
                                }
                                this.MustReload = true;
                                return true;
                            }
                            catch (Exception ke)
                            {
                                if (App.Dispatcher.CheckAccess())
                                {
                                    var x = Msg.ShowThreadWait("Verzeichnis löschen", "Das Verzeichnis konnte nicht gelöscht werden", "Das Verzeichnis \"" + Path + "\" konnte nicht gelöscht werden. Dies könnte z.B. an unzureichenden Rechten innerhalb des übergeordneten Verzeichnisses liegen.", MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Abort, ke);
                                    if (x != MsgResult.Retry)
                                        break;
                                }
                                else
                                {
                                    Msg.ShowThread("Verzeichnis löschen", "Das Verzeichnis konnte nicht gelöscht werden", "Das Verzeichnis \"" + Path + "\" konnte nicht gelöscht werden. Dies könnte z.B. an unzureichenden Rechten innerhalb des übergeordneten Verzeichnisses liegen.", MsgButtons.OK, MsgIcons.Error, MsgResult.OK, ke);
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            if (App.Dispatcher.CheckAccess())
                            {
                                var x = Msg.ShowThreadWait("Verzeichnis löschen", "Das Verzeichnis enthält noch Dateien", "Das Verzeichnis \"" + Path + "\" oder eines seiner Unterverzeichnisse enthält noch Dateien.", MsgButtons.AbortRetryIgnore, MsgIcons.Warning);
                                // Abort stops. Every other answer, Ignore included, repeats the
                                // file test, so the dialog returns until the files are gone or the
                                // user aborts.
                                if (x == MsgResult.Abort) break;
                                if (x == MsgResult.Retry) continue;
                                if (x == MsgResult.OK) continue;
                            }
                            else
                            {
                                Msg.ShowThread("Verzeichnis löschen", "Das Verzeichnis enthält noch Dateien", "Das Verzeichnis \"" + Path + "\" oder eines seiner Unterverzeichnisse enthält noch Dateien.");
                                return false;
                            }
                        }
                    }
                    else
                    {
                        if (App.Dispatcher.CheckAccess())
                        {
                            var x = Msg.ShowThreadWait("Verzeichnis löschen", "Das Verzeichnis existiert nicht", "Das Verzeichnis \"" + Path + "\" existiert nicht.", MsgButtons.AbortRetryIgnore, MsgIcons.Warning);
                            if (x != MsgResult.Abort)
                            {
                                // Only Retry tests the directory again. Abort and Ignore end with
                                // false.
                                if (x != MsgResult.Retry) break;
                            }
                            else break;
                        }
                        else
                        {
                            Msg.ShowThread("Verzeichnis löschen", "Das Verzeichnis existiert nicht", "Das Verzeichnis \"" + Path + "\" existiert nicht.");
                            return false;
                        }

                    }
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Depth-first search that returns at the first file found, with hidden and system files
        /// counted too. For a rooted Path, EnumerateDirectories yields full paths, and Path.Combine
        /// returns a rooted second argument unchanged.
        /// </summary>
        private static bool _hasFiles(string Path)
        {
            if (Directory.EnumerateFiles(Path).Any())
                return true;
            foreach (var directory in Directory.EnumerateDirectories(Path))
            {
                if (_hasFiles(System.IO.Path.Combine(Path, directory)))
                    return true;
            }
            return false;
        }


        /// <summary>
        /// Removes subdirectories bottom-up, children before their parent, with non-recursive
        /// Directory.Delete. A directory that still holds a file makes Directory.Delete throw, and
        /// the exception reaches the caller.
        /// </summary>
        private static void DelPath(string Path)
        {
            foreach (var directory in Directory.EnumerateDirectories(Path))
            {
                DelPath(System.IO.Path.Combine(Path, directory));
            }
            Directory.Delete(Path);
        }
        /// <summary>
        /// Reports 0 for any node and link id.
        /// </summary>
        public override int CountFilesWithLinkID(TreeNode TreeNode, long LinkID)
        {
            return 0;
        }

        /// <summary>
        /// True if any file exists anywhere below the node's directory.
        /// </summary>
        public override bool HasFiles(TreeNode TreeNode)
        {
            return _hasFiles(TreeNode.Path);
        }

        /// <summary>
        /// Looks only in the node's own directory. Filename is combined as given, so a relative
        /// path such as "sub\a.pdf" looks inside a subdirectory.
        /// </summary>
        public override bool HasFile(TreeNode TreeNode, string Filename, int? ver = null, bool LinkIDMustBeNothing = false)
        {
            return File.Exists(Path.Combine(TreeNode.Path, Filename));
        }

        /// <summary>
        /// Filename serves as a search pattern over the whole subtree, so wildcards apply: "*.pdf"
        /// is true if a PDF exists at any depth. A missing directory makes GetFiles throw to the
        /// caller.
        /// </summary>
        public override bool HasFileRecusive(TreeNode TreeNode, string Filename, int? ver = null, bool LinkIDMustBeNothing = false)
        {
            return Directory.GetFiles(TreeNode.Path, Filename, SearchOption.AllDirectories).Any();
        }

        /// <summary>
        /// Returns an entry only when the file exists. Its display name is the last segment of
        /// Filename, for example "sub\a.pdf" gives "a.pdf".
        /// </summary>
        public override DirectoryEntryFile GetFile(TreeNode TreeNode, string Filename, int? version = null, bool LinkIDMustBeNothing = false)
        {
            if (File.Exists(Path.Combine(TreeNode.Path, Filename)))
            {
                return new LocalDirectoryEntryFile(Path.Combine(TreeNode.Path, Filename), System.IO.Path.GetFileName(Filename), TreeNode, this);
            }
            return null;
        }

        /// <summary>
        /// A lookup by link id yields null here.
        /// </summary>
        public override DirectoryEntryFile GetFile(TreeNode TreeNode, long LinkID, int? version = null, string Filename = null)
        {
            return null;
        }





        /// <summary>
        /// Builds one directory's listing in this order. First comes a "[ .. ]" entry pointing to
        /// the parent, left out at the root. Then one entry per child node already in the in-memory
        /// tree. Last come the files on disk, sorted, without hidden or system files.
        /// ExcludeDirectoryNavigators drops both the parent entry and the child entries. A foreign
        /// or non-local node gives an empty list, and so does an empty path after a notice.
        /// </summary>
        public override List<DirectoryEntry> GetFileList(TreeNode TreeNode, bool ExcludeDirectoryNavigators = false)
        {
            var Files = new List<DirectoryEntry>();

            if (TreeNode != null && TreeNode.IsLocalTreeNode && TreeNode.Bibliothek == this)
            {
                while (true)
                {
                    try
                    {
                        if (!string.IsNullOrEmpty(TreeNode.Path))
                        {
                            if (!ExcludeDirectoryNavigators && TreeNode.Path != this._rootNode.Path)
                            {
                                Files.Add(new DirectoryEntryDirectory(this, (Priletra.life.TreeNode)TreeNode, (Priletra.life.TreeNode)TreeNode.Parent, "[ .. ]"));
                            }
                            // True only for the root node, and only when the root path ends in
                            // "[#n]". For example root "C:\ws\7\Kunde [#12]" hides the child
                            // "Vertrag [#3]" but shows "Briefe". Deeper nodes never filter.
                            var isTn = TreeNode.Path == this.rootDirectory && newTnDirEnding.IsMatch(TreeNode.Path);
                            if (!ExcludeDirectoryNavigators)
                            {
                                // Child directories come from TreeNode.Children, not from disk. A
                                // directory created outside this library appears only after the
                                // tree is rebuilt.
                                foreach (TreeNode child in TreeNode.Children)
                                {
                                    if (!isTn || !newTnDirEnding.IsMatch(child.Path))
                                    {
                                        Files.Add(new DirectoryEntryDirectory(this, (Priletra.life.TreeNode)TreeNode, (Priletra.life.TreeNode)child));
                                    }
                                }
                            }
                            // Sorted by full path. All paths share the same directory, so this
                            // orders by file name.
                            foreach (var file in Directory.EnumerateFiles(TreeNode.Path).OrderBy(x => x).ToList())
                            {
                                var Filename = System.IO.Path.GetFileName(file);
                                var FullPath = Path.Combine(TreeNode.Path, Filename);
                                var attribs = System.IO.File.GetAttributes(FullPath);
                                // Hidden and system files are skipped, but they still count in
                                // _hasFiles and so still block Delete(TreeNode).
                                if ((attribs & System.IO.FileAttributes.Hidden) != 0 || (attribs & System.IO.FileAttributes.System) != 0) continue;
                                Files.Add(new LocalDirectoryEntryFile(FullPath, Filename, TreeNode, this));
                            }
                        }
                        else
                        {
                            Msg.ShowThread("Verzeichnis auslesen", "Verzeichnis lesen", "Das gewählte Verzeichnis ist nicht verfügbar.", MsgButtons.OK, MsgIcons.Warning, MsgResult.OK);
                        }
                        // A finished pass, or the empty-path notice, leaves the loop. Only the
                        // catch can repeat it.
                        break;
                    }
                    catch(Exception ke)
                    {
                        // On the UI thread Retry repeats the whole pass. Otherwise the list built
                        // so far is returned.
                        if (App.Dispatcher.CheckAccess())
                        {
                            var x = Msg.ShowThreadWait("Verzeichnis auslesen", "Verzeichnis lesen", "Das Verzeichnis \"" + TreeNode.Path + "\" konnte nicht gelesen werden. Dies könnte z.B. an unzureichenden Rechten innerhalb des übergeordneten Verzeichnisses liegen.", MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Abort, ke);
                            if (x != MsgResult.Retry)
                                break;
                        }
                        else
                        {
                            Msg.ShowThread("Verzeichnis auslesen", "Verzeichnis lesen", "Das Verzeichnis \"" + TreeNode.Path + "\" konnte nicht gelesen werden. Dies könnte z.B. an unzureichenden Rechten innerhalb des übergeordneten Verzeichnisses liegen.", MsgButtons.OK, MsgIcons.Error, MsgResult.OK, ke);
                            break;
                        }

                    }
                }
            }
            return Files;
        }

        /// <summary>
        /// Concatenates the listings of all given nodes in their order. Unless
        /// ExcludeDirectoryNavigators is set, each node adds its own "[ .. ]" and child entries.
        /// TreeNodes must not be null.
        /// </summary>
        public override List<DirectoryEntry> GetFileList(IEnumerable<TreeNode> TreeNodes, bool ExcludeDirectoryNavigators = false)
        {
            return TreeNodes.SelectMany(x => GetFileList(x, ExcludeDirectoryNavigators)).ToList();
        }

        /// <summary>
        /// Starts a background listing of one node. Entries reach FileCallback one at a time
        /// through ProgressChanged, and then EndCallBack is called with false and Parameter. Only
        /// one listing runs at a time per library. A request that arrives while the worker is busy
        /// asks for cancellation and is parked in ToLoadNext, replacing any request parked earlier.
        /// </summary>
        public override void GetFilesAsync(TreeNode TreeNode
            , delHandleFile FileCallback
            , delHandleFileEnd EndCallBack
            , bool ExcludeDirectoryNavigators = false
            , object Parameter = null
            )
        {

            if (this.GetFilesAsyncBW == null)
            {
                this.GetFilesAsyncBW = new System.ComponentModel.BackgroundWorker();
                // Progress reporting must be enabled, because every entry travels through
                // ReportProgress.
                this.GetFilesAsyncBW.WorkerReportsProgress = true;
                this.GetFilesAsyncBW.WorkerSupportsCancellation = true;
                this.GetFilesAsyncBW.DoWork += new System.ComponentModel.DoWorkEventHandler(this.GetFilesAsyncWork);
                this.GetFilesAsyncBW.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.GetFilesAsyncCallback);
                this.GetFilesAsyncBW.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.GetFilesAsyncCallbackEnd);
            }
            // The lock serializes this method against GetFilesAsyncCallbackEnd, which reads and
            // clears ToLoadNext under the same object.
            lock (this.GetFilesAsyncBW)
            {
                if (this.GetFilesAsyncBW.IsBusy)
                {
                    // This only raises the request. GetFilesAsyncWork does not read
                    // CancellationPending, so the running listing still delivers all its entries
                    // before the parked request starts.
                    this.GetFilesAsyncBW.CancelAsync();
                    this.ToLoadNext = new object[] { TreeNode, FileCallback, EndCallBack, ExcludeDirectoryNavigators, Parameter };
                }
                else
                {
                    // Slot layout read back by GetFilesAsyncWork: 0 node, 1 file callback, 2 end
                    // callback, 3 exclude flag, 4 the caller's parameter.
                    this.GetFilesAsyncBW.RunWorkerAsync(new object[] { TreeNode, FileCallback, EndCallBack, ExcludeDirectoryNavigators, Parameter });
                }
            }

        }

        /// <summary>
        /// Runs on a worker thread. The argument must be an object[] of exactly five slots;
        /// otherwise nothing is reported and e.Result stays null, so no end callback fires. Each
        /// entry goes through ReportProgress wrapped in a Triple together with the callback and
        /// parameter, and GetFilesAsyncCallback hands it over on the starting thread. Errors are
        /// shown as notices without retry.
        /// </summary>
        private void GetFilesAsyncWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            if (e.Argument != null && e.Argument is object[] && ((object[])e.Argument).Length == 5)
            {
                var TreeNode = (Priletra.life.TreeNode)((object[])e.Argument)[0];
                var FileCallback = (delHandleFile)((object[])e.Argument)[1];
                var Parameter = ((object[])e.Argument)[4];
                // The result is set before the node checks, so EndCallBack fires even when the
                // node is null, foreign or unreadable.
                e.Result = new Tuple<delHandleFileEnd, object>((delHandleFileEnd)((object[])e.Argument)[2], Parameter);

                // Unboxed without a null test. When the array comes from GetFilesAsync, slot 3
                // always holds a bool.
                var ExcludeDirectoryNavigators = (bool)((object[])e.Argument)[3];
                if (TreeNode != null && FileCallback != null && TreeNode.IsLocalTreeNode && TreeNode.Bibliothek == this)
                {
                    try
                    {
                        if (!string.IsNullOrEmpty(TreeNode.Path))
                        {
                            if (!ExcludeDirectoryNavigators && TreeNode.Path != this._rootNode.Path)
                            {
                                ((System.ComponentModel.BackgroundWorker)sender).ReportProgress(0, new Triple<DirectoryEntry, delHandleFile, object>(new DirectoryEntryDirectory(this, (Priletra.life.TreeNode)TreeNode, (Priletra.life.TreeNode)TreeNode.Parent, "[ .. ]"), FileCallback, Parameter));
                            }
                            // Same root-level "[#n]" filter as in GetFileList.
                            var isTn = TreeNode.Path == this.rootDirectory && newTnDirEnding.IsMatch(TreeNode.Path);
                            if (!ExcludeDirectoryNavigators)
                            {
                                foreach (Priletra.life.TreeNode child in TreeNode.Children)
                                {
                                    if (!isTn || !newTnDirEnding.IsMatch(child.Path))
                                    {
                                        ((System.ComponentModel.BackgroundWorker)sender).ReportProgress(0, new Triple<DirectoryEntry, delHandleFile, object>(new DirectoryEntryDirectory(this, (Priletra.life.TreeNode)TreeNode, (Priletra.life.TreeNode)child), FileCallback, Parameter));
                                    }
                                }
                            }

                            // Locks the node object while reading its files. Move locks the source
                            // parent and destination node objects around File.Move, so a move
                            // involving this same node object waits until the listing is done.
                            lock (TreeNode)
                            {
                                // Unlike GetFileList, files arrive in the order Directory.GetFiles
                                // returns them, not sorted.
                                foreach (var file in Directory.GetFiles(TreeNode.Path))
                                {
                                    var Filename = System.IO.Path.GetFileName(file);
                                    var FullPath = Path.Combine(TreeNode.Path, Filename);
                                    var attribs = System.IO.File.GetAttributes(FullPath);
                                    if ((attribs & System.IO.FileAttributes.Hidden) != 0 || (attribs & System.IO.FileAttributes.System) != 0) continue;
                                    ((System.ComponentModel.BackgroundWorker)sender).ReportProgress(0, new Triple<DirectoryEntry, delHandleFile, object>(new LocalDirectoryEntryFile(FullPath, Filename, TreeNode, this), FileCallback, Parameter));
                                }
                            }
                        }
                        else
                        {
                            Msg.ShowThread("Verzeichnis auslesen", "Verzeichnis lesen", "Das gewählte Verzeichnis ist nicht verfügbar.", MsgButtons.OK, MsgIcons.Warning, MsgResult.OK);
                        }
                    }
                    catch (Exception ke)
                    {
                        // No retry here: the notice is shown, the loop does not exist, and the end
                        // callback still follows.
                        Msg.ShowThread("Verzeichnis auslesen", "Das Verzeichnis konnte nicht gelesen werden", "Das Verzeichnis \"" + TreeNode.Path + "\" konnte nicht gelesen werden. Dies könnte z.B. an unzureichenden Rechten innehalb des übergeordneten Verzeichnisses liegen.", MsgButtons.OK, MsgIcons.Error, MsgResult.OK, ke);
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the thread that started the worker when that thread has a synchronization
        /// context, for example the UI thread. It unpacks the Triple and calls FileCallback(entry,
        /// parameter).
        /// </summary>
        private void GetFilesAsyncCallback(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            var r = (Triple<DirectoryEntry, delHandleFile, object>)e.UserState;
            r.Second(r.First, r.Third);
        }

        /// <summary>
        /// BackgroundWorker clears IsBusy before raising RunWorkerCompleted, so RunWorkerAsync can
        /// restart it from here. When a request is parked, it starts at once and the finished
        /// request's EndCallBack is skipped. Otherwise EndCallBack(false, Parameter) is called.
        /// </summary>
        private void GetFilesAsyncCallbackEnd(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            lock (this.GetFilesAsyncBW)
            {
                if (this.ToLoadNext != null)
                {
                    var next = this.ToLoadNext;
                    // Cleared before the restart, so the parked request runs exactly once.
                    this.ToLoadNext = null;
                    this.GetFilesAsyncBW.RunWorkerAsync(next);
                }
                else if (e.Result != null)
                {
                    var tulpe = (Tuple<delHandleFileEnd, object>)e.Result;
                    tulpe.Item1(false, tulpe.Item2);
                }
            }
        }
        #region +Move

        /// <summary>
        /// Moves a local file. To a local node, of any library, the file is moved on disk with
        /// File.Move and that node's Bibliothek is passed to MovedTo. To a non-local node, the
        /// content is copied through DestinyTreeNode.CreateFile and the local file is deleted
        /// afterwards. In that case the ref parameter receives the entry that CreateFile returns.
        /// </summary>
        public override bool Move(ref DirectoryEntryFile DirectoryEntry, TreeNode DestinyTreeNode, string NewFilename = null, long? NewLinkId = null)
        {
            if (DirectoryEntry != null
                        && DirectoryEntry is LocalDirectoryEntryFile
                        && DestinyTreeNode != null)
            {
                if (DestinyTreeNode.IsLocalTreeNode)
                {
                    var DirectoryEntryFile = (LocalDirectoryEntryFile)DirectoryEntry;
                    while (true)
                    {
                        // Both paths are read again on every pass, so Retry picks up a file or
                        // folder restored in the meantime.
                        if (File.Exists(DirectoryEntryFile.FullPath) && Directory.Exists(DestinyTreeNode.Path))
                        {
                            try
                            {
                                // The target name is NewFilename after AsFilenameName, or the
                                // current file name. An existing target makes File.Move throw,
                                // which leads to the error dialog.
                                var Filename = NewFilename != null ? NewFilename.AsFilenameName() : System.IO.Path.GetFileName(DirectoryEntryFile.FullPath);
                                var ParentLock = DirectoryEntry.ParentTreeNode;
                                // Locks the source parent node, then the destination node; these
                                // are the objects GetFilesAsyncWork locks while listing. The
                                // read-only flag is cleared for the move and set again at the new
                                // path, so moved files stay read-only.
                                lock (ParentLock)
                                {
                                    lock (DestinyTreeNode)
                                    {
                                        File.SetAttributes(DirectoryEntryFile.FullPath, FileAttributes.Normal);
                                        File.Move(DirectoryEntryFile.FullPath, Path.Combine(DestinyTreeNode.Path, Filename));
                                        // FullPath is updated only after File.Move succeeded, so a
                                        // failed move leaves the entry pointing at the old path.
                                        DirectoryEntryFile.FullPath = Path.Combine(DestinyTreeNode.Path, Filename);
                                        File.SetAttributes(DirectoryEntryFile.FullPath, FileAttributes.ReadOnly);
                                    }
                                }
                                // Read before MovedTo is called, so it refers to the parent the
                                // entry held up to this point.
                                this.MustReloadFiles = DirectoryEntryFile.ParentTreeNode;
                                DirectoryEntryFile.MovedTo(DirectoryEntryFile.FullPath, Filename, DestinyTreeNode, DestinyTreeNode.Bibliothek);
                                return true;
                            }catch(Exception ke)
                            {
                                if (App.Dispatcher.CheckAccess())
                                {
                                    var x = Msg.ShowThreadWait("Datei verschieben", "Die Datei konnte nicht verschoben werden", "Die Datei \"" + DirectoryEntryFile.FullPath + "\" konnte nicht verschoben werden. Dies könnte z.B. an unzureichenden Rechten innerhalb des übergeordneten Verzeichnisses liegen.", MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Abort, ke);
                                    if (x != MsgResult.Retry)
                                        break;
                                }
                                else
                                {
                                    Msg.ShowThread("Datei verschieben", "Die Datei konnte nicht verschoben werden", "Die Datei \"" + DirectoryEntryFile.FullPath + "\" konnte nicht verschoben werden. Dies könnte z.B. an unzureichenden Rechten innerhalb des übergeordneten Verzeichnisses liegen.", MsgButtons.OK, MsgIcons.Error, MsgResult.OK, ke);
                                    break;
                                }
                            }
                            
                        }
                        else if (!File.Exists(DirectoryEntryFile.FullPath))
                        {
                            if (App.Dispatcher.CheckAccess())
                            {
                                var x = Msg.ShowThreadWait("Datei verschieben", "Die Datei existiert nicht", "Die Datei \"" + DirectoryEntryFile.FullPath + "\" existiert nicht.", MsgButtons.AbortRetryIgnore, MsgIcons.Warning);
                                // Retry and Ignore both loop back and test the source again. Only
                                // Abort gives up.
                                if (x == MsgResult.Abort)
                                    break;
                                if (x == MsgResult.Retry)
                                    continue;
                                if (x == MsgResult.Ignore)
                                    continue;
                            }
                            else
                            {
                                Msg.ShowThread("Datei verschieben", "Die Datei existiert nicht", "Die Datei \"" + DirectoryEntryFile.FullPath + "\" existiert nicht.");
                                break;
                            }
                        }
                        else
                        {
                            if (App.Dispatcher.CheckAccess())
                            {
                                var x = Msg.ShowThreadWait("Datei verschieben", "Das Ziel-Verzeichnis existiert nicht", "Das Verzeichnis \"" + DestinyTreeNode.Path + "\" existiert nicht.", MsgButtons.AbortRetryIgnore, MsgIcons.Warning);
                                // Only Retry tests again. Abort and Ignore give up with false.
                                if (x != MsgResult.Abort)
                                {
                                    if (x != MsgResult.Retry) break;
                                }
                                else break;
                            }
                            else
                            {
                                Msg.ShowThread("Datei verschieben", "Das Ziel-Verzeichnis existiert nicht", "Das Verzeichnis \"" + DestinyTreeNode.Path + "\" existiert nicht.");
                                break;
                            }
                        }
                    }
                }
                else
                {
                    
                    // A non-local destination. The new file is created first, and the local one is
                    // deleted only after CreateFile returned, so an exception inside CreateFile
                    // leaves the source in place.
                    var DirectoryEntryFile = (LocalDirectoryEntryFile)DirectoryEntry;
                    while (true)
                    {
                        try
                        {
                            var Stream = DirectoryEntryFile.ToStream(true, false, true);

                            // Passes the source's Bezeichnung and TypId to the destination node.
                            // Through ref, the caller's variable now refers to the new entry.
                            DirectoryEntry = DestinyTreeNode.CreateFile(Stream, DirectoryEntryFile.Bezeichnung, null, DirectoryEntryFile.TypId);
                            DirectoryEntryFile.Delete();
                            this.MustReloadFiles = DirectoryEntryFile.ParentTreeNode;
                            return true;
                        }
                        catch (Exception ke)
                        {
                            if (App.Dispatcher.CheckAccess())
                            {
                                var x = Msg.ShowThreadWait("Datei verschieben", "Die Datei konnte nicht verschoben werden", "Die Datei \"" + DirectoryEntryFile.FullPath + "\" konnte nicht verschoben werden. Dies könnte z.B. an unzureichenden Rechten innerhalb des übergeordneten Verzeichnisses liegen.", MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Abort, ke);
                                if (x != MsgResult.Retry)
                                    break;
                            }
                            else
                            {
                                Msg.ShowThread("Datei verschieben", "Die Datei konnte nicht verschoben werden", "Die Datei \"" + DirectoryEntryFile.FullPath + "\" konnte nicht verschoben werden. Dies könnte z.B. an unzureichenden Rechten innerhalb des übergeordneten Verzeichnisses liegen.", MsgButtons.OK, MsgIcons.Error, MsgResult.OK, ke);
                                break;
                            }

                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Rewrites the paths of a subtree after its directory changed on disk. For each node, the
        /// old path prefix is replaced by the new one. For example, with oldpath "C:\a\x" and
        /// newpath "C:\a\y", the child "C:\a\x\s" becomes "C:\a\y\s". Children are handled before
        /// node.Path is assigned, because each child call receives the parent's still-old path as
        /// oldpath.
        /// </summary>
        private void changePath(TreeNode node, string newpath, string oldpath)
        {
            newpath = node.Path.Replace(oldpath, newpath);
            foreach (TreeNode child in node.Children)
            {
                changePath(child, newpath, node.Path);
            }
            node.Path = newpath;
        }

        /// <summary>
        /// Moves a directory node of this library. To another local node it runs Directory.Move on
        /// disk, rewrites paths through changePath and re-parents the node in the tree. To an
        /// online node, MoveTo does the transfer and the node is only detached. Moving a node onto
        /// itself or onto its current parent returns false with no action, and so does any other
        /// kind of destination.
        /// </summary>
        public override bool Move(TreeNode TreeNode, TreeNode DestinyTreeNode)
        {
            if (TreeNode != null && TreeNode.IsLocalTreeNode && DestinyTreeNode != null && TreeNode.Bibliothek == this)
            {
                if (DestinyTreeNode.IsLocalTreeNode && TreeNode != DestinyTreeNode && TreeNode.Parent != DestinyTreeNode)
                {
                    // The last backslash-separated segment is the directory name, for example
                    // "C:\ws\Akten" gives "Akten". path2 is where it lands in the destination.
                    var lefts = TreeNode.Path.Split('\\');
                    var path2 = Path.Combine(DestinyTreeNode.Path, lefts[lefts.Length - 1]);
                    while (true)
                    {
                        // All four conditions must hold. The StartsWith test keeps a directory out
                        // of its own subtree: moving "C:\a" into "C:\a\b" gives path2 "C:\a\b\a",
                        // which starts with "C:\a". The else-if chain below reports the first
                        // condition that failed.
                        if (Directory.Exists(TreeNode.Path) && Directory.Exists(DestinyTreeNode.Path) && !Directory.Exists(path2) && !path2.StartsWith(TreeNode.Path))
                        {
                            try
                            {
                                Directory.Move(TreeNode.Path, path2);
                                // Called after Directory.Move and before re-parenting, while
                                // TreeNode.Path still holds the old location that serves as the
                                // prefix.
                                changePath(TreeNode, path2, TreeNode.Path);
                                TreeNode.Parent.Remove(TreeNode);
                                // Inserted sorted among the destination's children.
                                // MustReloadFiles then names the moved node itself.
                                DestinyTreeNode.AddSorted(TreeNode);
                                this.MustReload = true;
                                this.MustReloadFiles = TreeNode;
                                return true;
                            }
                            catch (Exception ke)
                            {
                                if (App.Dispatcher.CheckAccess())
                                {
                                    var x = Msg.ShowThreadWait("Verzeichnis verschieben", "Das Verzeichnis konnte nicht verschoben werden", "Das Verzeichnis \"" + TreeNode.Path + "\" konnte nicht verschoben werden. Dies könnte z.B. an unzureichenden Rechten innerhalb des übergeordneten Verzeichnisses liegen.", MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Abort, ke);
                                    if (x != MsgResult.Retry)
                                        break;
                                }
                                else
                                {
                                    // Off the UI thread the dialog is queued on the dispatcher and
                                    // this call returns false at once. Choosing Retry there starts
                                    // a new Move on the UI thread, and its result is discarded.
                                    App.Dispatcher.BeginInvoke(new Action(() => { if(Msg.ShowThreadWait("Verzeichnis verschieben", "Das Verzeichnis konnte nicht verschoben werden", "Das Verzeichnis \"" + TreeNode.Path + "\" konnte nicht verschoben werden. Dies könnte z.B. an unzureichenden Rechten innerhalb des übergeordneten Verzeichnisses liegen.", MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Abort, ke) == MsgResult.Retry) { this.Move(TreeNode, DestinyTreeNode); }; return; }));
                                    break;
                                }
                            }
                            
                        }
                        else if (!Directory.Exists(TreeNode.Path))
                        {
                            if (App.Dispatcher.CheckAccess())
                            {
                                var x = Msg.ShowThreadWait("Verzeichnis verschieben", "Das Verzeichnis existiert nicht", "Das Verzeichnis \"" + TreeNode.Path + "\" existiert nicht.", MsgButtons.AbortRetryIgnore, MsgIcons.Warning);
                                // Retry and Ignore both repeat the tests. Only Abort gives up.
                                if (x == MsgResult.Abort)
                                    break;
                                if (x == MsgResult.Retry)
                                    continue;
                                if (x == MsgResult.Ignore)
                                    continue;
                            }
                            else
                            {
                                App.Dispatcher.BeginInvoke(new Action(() => { if (Msg.ShowThreadWait("Verzeichnis verschieben", "Das Verzeichnis existiert nicht", "Das Verzeichnis \"" + TreeNode.Path + "\" existiert nicht.", MsgButtons.AbortRetryIgnore, MsgIcons.Warning) == MsgResult.Retry) { this.Move(TreeNode, DestinyTreeNode); return; } }));
                                break;
                            }
                        }
                        else if (!Directory.Exists(DestinyTreeNode.Path))
                        {
                            if (App.Dispatcher.CheckAccess())
                            {
                                var x = Msg.ShowThreadWait("Verzeichnis verschieben", "Das Ziel-Verzeichnis existiert nicht", "Das Verzeichnis \"" + DestinyTreeNode.Path + "\" existiert nicht.", MsgButtons.AbortRetryIgnore, MsgIcons.Warning);
                                // Retry and Ignore both repeat the tests once the destination may
                                // have reappeared.
                                if (x == MsgResult.Abort)
                                    break;
                                if (x == MsgResult.Retry)
                                    continue;
                                if (x == MsgResult.Ignore)
                                    continue;
                            }
                            else
                            {
                                App.Dispatcher.BeginInvoke(new Action(() => { if (Msg.ShowThreadWait("Verzeichnis verschieben", "Das Ziel-Verzeichnis existiert nicht", "Das Verzeichnis \"" + DestinyTreeNode.Path + "\" existiert nicht.", MsgButtons.AbortRetryIgnore, MsgIcons.Warning) == MsgResult.Retry) { this.Move(TreeNode, DestinyTreeNode); return; } }));
                                break;
                            }
                        }
                        else if (Directory.Exists(path2))
                        {
                            if (App.Dispatcher.CheckAccess())
                            {
                                var x = Msg.ShowThreadWait("Verzeichnis verschieben", "Das Verzeichnis existiert schon", "Das Verzeichnis \"" + DestinyTreeNode.Path + "\" enthält schon ein Verzeichnis mit dem Namen \"" + TreeNode.Title + "\".", MsgButtons.AbortRetryIgnore, MsgIcons.Warning);
                                // Retry and Ignore repeat the tests, which succeed only if the
                                // same-named directory was removed in the meantime.
                                if (x == MsgResult.Abort)
                                    break;
                                if (x == MsgResult.Retry)
                                    continue;
                                if (x == MsgResult.Ignore)
                                    continue;
                            }
                            else
                            {
                                App.Dispatcher.BeginInvoke(new Action(() => { if (Msg.ShowThreadWait("Verzeichnis verschieben", "Das Verzeichnis existiert schon", "Das Verzeichnis \"" + DestinyTreeNode.Path + "\" enthält schon ein Verzeichnis mit dem Namen \"" + TreeNode.Title + "\".", MsgButtons.AbortRetryIgnore, MsgIcons.Warning) == MsgResult.Retry) { this.Move(TreeNode, DestinyTreeNode); return; } }));
                                break;
                            }
                        }
                        else
                        {
                            // Reached only when both directories exist and path2 is free, but
                            // path2 lies inside the moved directory.
                            if (App.Dispatcher.CheckAccess())
                            {
                                var x = Msg.ShowThreadWait("Verzeichnis verschieben", "Das Ziel-Verzeichnis ist ein Unterverzeichnis der Verzeichnisses", "Das Verzeichnis \"" + DestinyTreeNode.Path + "\" ist ein Unterverzeichnis des zu verschiebenden Verzeichnis \"" + TreeNode.Path + "\".", MsgButtons.AbortRetryIgnore, MsgIcons.Warning);
                                if (x != MsgResult.Abort)
                                {
                                    if (x != MsgResult.Retry)
                                        break;
                                }
                                else break;
                            }
                            else
                            {
                                App.Dispatcher.BeginInvoke(new Action(() => { if (Msg.ShowThreadWait("Verzeichnis verschieben", "Das Ziel-Verzeichnis ist ein Unterverzeichnis der Verzeichnisses", "Das Verzeichnis \"" + DestinyTreeNode.Path + "\" ist ein Unterverzeichnis des zu verschiebenden Verzeichnis \"" + TreeNode.Path + "\".", MsgButtons.AbortRetryIgnore, MsgIcons.Warning) == MsgResult.Retry) { this.Move(TreeNode, DestinyTreeNode); } }));
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // Any destination that is neither local nor online falls through and yields
                    // false.
                    if (DestinyTreeNode.IsOnlineTreeNode)
                    {
                        while (true)
                        {
                            try
                            {
                                // MoveTo performs the transfer to the online side. After it
                                // returns, the node is detached from its parent and the tree is
                                // marked for reload.
                                this.MoveTo(TreeNode, DestinyTreeNode);
                                TreeNode.Parent.Remove(TreeNode);
                                this.MustReload = true;
                                this.MustReloadFiles = TreeNode;
                                return true;
                            }
                            catch (Exception ke)
                            {
                                if (App.Dispatcher.CheckAccess())
                                {
                                    var x = Msg.ShowThreadWait("Verzeichnis verschieben", "Das Verzeichnis konnte nicht verschoben werden", "Das Verzeichnis \"" + TreeNode.Path + "\" konnte nicht verschoben werden. Dies könnte z.B. an unzureichenden Rechten innerhalb des übergeordneten Verzeichnisses liegen.", MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Abort, ke);
                                    if (x != MsgResult.Retry)
                                        break;
                                }
                                else
                                {
                                    App.Dispatcher.BeginInvoke(new Action(() => { if (Msg.ShowThreadWait("Verzeichnis verschieben", "Das Verzeichnis konnte nicht verschoben werden", "Das Verzeichnis \"" + TreeNode.Path + "\" konnte nicht verschoben werden. Dies könnte z.B. an unzureichenden Rechten innerhalb des übergeordneten Verzeichnisses liegen.", MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Abort, ke) == MsgResult.Retry) { this.Move(TreeNode, DestinyTreeNode); } }));
                                    break;
                                }

                            }
                        }
                    }
                }
            }
            return false;
        }
        #endregion

        #region + Reload and Rebuild

        /// <summary>
        /// True when a mutation or SetRootDirectory requested a reload, or when more than 30
        /// minutes have passed since lastLoadDatum. For example, at 31 minutes TotalMinutes is 31,
        /// which is more than 30, so the result is true even with MustReload false.
        /// </summary>
        public override bool MustReloadDirectory()
        {
            if (!this.MustReload)
                return (System.DateTime.Now.Subtract(lastLoadDatum)).TotalMinutes > 30;
            return MustReload;
        }
        /// <summary>
        /// Clears MustReload first, then builds a fresh root node from rootDirectory and fills it
        /// from disk. hasError starts false, so BuildTree asks on the first unreadable directory.
        /// Once the user picks Abort, it stays true for the rest of this build.
        /// </summary>
        protected override TreeNode ReloadDirectory()
        {
            this.MustReload = false;
            var rootNode = new TreeNode(this.rootDirectory, Bezeichnung, null, this);
            var hasError = false;
            BuildTree(rootNode, ref hasError);
            return rootNode;
        }
        /// <summary>
        /// Recursively fills a node with its subdirectories from disk, sorted by path. Hidden and
        /// system directories are skipped, and so are "[#n]" directories under a root ending that
        /// way. IgnoreErrors is shared by reference with every recursive call, so one Abort
        /// silences dialogs for the remaining build. This method shows the waiting dialog whatever
        /// thread it runs on.
        /// </summary>
        private void BuildTree(Priletra.life.TreeNode TreeNode, [Optional, DefaultParameterValue(false)] ref bool IgnoreErrors)
        {
            while (true)
            {
                try
                {
                    // Clear runs at the start of every attempt, so a retry after a partial read
                    // does not add children twice.
                    TreeNode.Clear();
                    if (!string.IsNullOrEmpty(TreeNode.Path))
                    {
                        var isTn = TreeNode.Path == this.rootDirectory && newTnDirEnding.IsMatch(TreeNode.Path);
                        foreach (var directory in Directory.EnumerateDirectories(TreeNode.Path).OrderBy(x => x).ToList())
                        {
                            if (!isTn || !newTnDirEnding.IsMatch(directory))
                            {
                                // directory is already a full path when TreeNode.Path is rooted,
                                // and Path.Combine then returns it unchanged.
                                var fullDirectory = Path.Combine(TreeNode.Path, directory);
                                var dirInfo = new DirectoryInfo(fullDirectory);
                                // Hidden or system directories are dropped together with their
                                // whole subtree.
                                if ((dirInfo.Attributes & FileAttributes.Hidden) != 0 || (dirInfo.Attributes & FileAttributes.System) != 0) continue;

                                // The node title is the last backslash-separated segment of the
                                // path.
                                var elems = directory.Split('\\');
                                var TN = new TreeNode(fullDirectory, elems[elems.Length - 1], null, this);
                                // Children are filled before the node is added to its parent, so
                                // AddSorted receives a complete subtree.
                                BuildTree(TN, ref IgnoreErrors);
                                TreeNode.AddSorted(TN);
                            }
                        }
                    }
                    break;
                }
                catch(Exception ke)
                {
                    // Once errors are ignored, a failing directory keeps only the children added
                    // before the failure.
                    if (IgnoreErrors) break;
                    var x = Msg.ShowThreadWait("Verzeichnisbaum erstellen", "Das Verzeichnis kann nicht gelesen werden", "Das Verzeichnis \"" + TreeNode.Path + "\" kann nicht gelesen werden. Dies könnte z.B. an unzureichenden Rechten innerhalb des übergeordneten Verzeichnisses liegen.", MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Abort, ke);
                    // Abort sets IgnoreErrors and tries once more without asking; if that attempt
                    // fails too, the loop ends silently. Ignore stops here and keeps what was
                    // read, and Retry repeats.
                    if (x == MsgResult.Abort)
                    {
                        IgnoreErrors = true;
                        continue;
                    }
                    else if (x != MsgResult.Retry) break;
                    
                }
            }


        }
        /// <summary>
        /// Renames a local file within its own directory. NewName is trimmed and otherwise used as
        /// given. A new path equal to the current one returns false without touching the disk. On
        /// success the entry's FullPath is updated and its parent node is flagged.
        /// </summary>
        public override bool Rename(DirectoryEntryFile DirectoryEntry, string NewName)
        {
            if (DirectoryEntry != null && DirectoryEntry is LocalDirectoryEntryFile && !string.IsNullOrWhiteSpace(NewName))
            {
                NewName = NewName.Trim();
                var fromname = ((LocalDirectoryEntryFile)DirectoryEntry).FullPath;
                // The directory part comes from the current FullPath, so a rename never moves the
                // file to another folder unless NewName itself contains a relative path.
                var Toname = System.IO.Path.Combine(Path.GetDirectoryName(((LocalDirectoryEntryFile)DirectoryEntry).FullPath), NewName);
                while (true)
                {
                    // Ordinal string comparison: a change only in letter case counts as a
                    // different name.
                    if (fromname != Toname)
                    {
                        if (File.Exists(fromname) && !File.Exists(Toname))
                        {
                            try
                            {
                                File.Move(fromname, Toname);

                                ((LocalDirectoryEntryFile)DirectoryEntry).FullPath = Toname;
                                this.MustReloadFiles = ((LocalDirectoryEntryFile)DirectoryEntry).ParentTreeNode;
                                return true;
                            }
                            catch (Exception ke)
                            {
                                if (App.Dispatcher.CheckAccess())
                                {
                                    var x = Msg.ShowThreadWait("Datei umbenennen", "Die Datei kann nicht umbenannt werden", "Die Datei \"" + fromname + "\"  kann nicht in \"" + Toname + "\" umbenannt werden. Dies könnte z.B. an unzureichenden Rechten innerhalb des übergeordneten Verzeichnisses liegen.", MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Abort, ke);
                                    if (x != MsgResult.Retry)
                                        break;
                                }
                                else
                                {
                                    // Off the UI thread the dialog is queued on the dispatcher and
                                    // this call returns false. Retry there runs a new Rename on
                                    // the UI thread, and its result is discarded.
                                    App.Dispatcher.BeginInvoke(new Action(() => { if (Msg.ShowThreadWait("Datei umbenennen", "Die Datei kann nicht umbenannt werden", "Die Datei \"" + fromname + "\"  kann nicht in \"" + Toname + "\" umbenannt werden. Dies könnte z.B. an unzureichenden Rechten innerhalb des übergeordneten Verzeichnisses liegen.", MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Abort, ke) == MsgResult.Retry) { this.Rename(DirectoryEntry, NewName); } }));
                                    break;
                                }
                                
                            }
                            
                        }
                        else if (!File.Exists(fromname))
                        {
                            if (App.Dispatcher.CheckAccess())
                            {
                                var x = Msg.ShowThreadWait("Datei umbenennen", "Die Datei existiert nicht", "Die Datei \"" + fromname + "\" existiert nicht.", MsgButtons.AbortRetryIgnore, MsgIcons.Warning);
                                // Retry and Ignore both test again. Only Abort gives up.
                                if (x == MsgResult.Abort)
                                    break;
                                if (x == MsgResult.Retry)
                                    continue;
                                if (x == MsgResult.Ignore)
                                    continue;
                            }
                            else
                            {
                                App.Dispatcher.BeginInvoke(new Action(() => { if (Msg.ShowThreadWait("Datei umbenennen", "Die Datei existiert nicht", "Die Datei \"" + fromname + "\" existiert nicht.", MsgButtons.AbortRetryIgnore, MsgIcons.Warning) == MsgResult.Retry) { this.Rename(DirectoryEntry, NewName); } }));
                                break;
                            }
                        }
                        else
                        {
                            if (App.Dispatcher.CheckAccess())
                            {
                                var x = Msg.ShowThreadWait("Datei umbenennen", "Die Ziel-Datei existiert schon", "Eine Datei mit dem Namen \"" + Toname + "\" existiert schon.", MsgButtons.AbortRetryIgnore, MsgIcons.Warning);
                                // Only Retry tests again. Abort and Ignore give up with false.
                                if (x != MsgResult.Abort)
                                {
                                    if (x != MsgResult.Retry) break;
                                }
                                else break;
                            }
                            else
                            {
                                App.Dispatcher.BeginInvoke(new Action(() => { if (Msg.ShowThreadWait("Datei umbenennen", "Die Ziel-Datei existiert schon", "Eine Datei mit dem Namen \"" + Toname + "\" existiert schon.", MsgButtons.AbortRetryIgnore, MsgIcons.Warning) == MsgResult.Retry) { this.Rename(DirectoryEntry, NewName); } }));
                                break;
                            }
                        }
                    }
                    else break;
                }
            }
            return false;
        }

        /// <summary>
        /// Renames a local directory in place. It refuses the root and any name matching the
        /// internal-name pattern below. changePath rewrites the paths of the node and all its
        /// descendants. When the source no longer exists and the target is free, the loop ends and
        /// false is returned without a message.
        /// </summary>
        public override bool Rename(TreeNode TreeNode, string NewName)
        {
            if (TreeNode != null && TreeNode.IsLocalTreeNode && !string.IsNullOrWhiteSpace(NewName))
            {
                NewName = NewName.Trim();
                var fromname = TreeNode.Path;
                var Toname = NewName;
                while (true)
                {
                    try
                    {
                        // Computed inside the outer try, so an exception from GetParent or
                        // Path.Combine reaches the outer catch with its invalid-characters
                        // message.
                        Toname = Path.Combine((System.IO.Directory.GetParent(TreeNode.Path)).FullName, NewName);

                        // The root test runs inside the loop, so the root is refused on every
                        // pass, including after a retry.
                        if (this._rootNode.Path == TreeNode.Path)
                        {
                            Msg.ShowThread("Verzeichnis umbenennen", "Verzeichnis kann nicht umbenannt werden", "Das Stammverzeichnis kann nicht umbenannt werden", MsgButtons.OK, MsgIcons.Stop);
                            return false;
                        }

                        // Refuses a name containing "[intern]" that is later followed by a
                        // parenthesised group at the very end, with one level of nesting allowed.
                        // For example "[intern] Akte (Kopie)" is refused, while "Akte (Kopie)" and
                        // "[intern] Akte" pass.
                        if (Regex.IsMatch(NewName, @"\[intern\].*\([^\(]*(\([^\(]*\)[^\(]*)*\)$"))
                        {
                            Msg.ShowThread("Verzeichnis umbenennen", "Verzeichnisname ist ungültig", "Der neue Verzeichnisname ist in einem ungültigen Format.", MsgButtons.OK, MsgIcons.Stop);
                            return false;
                        }

                        if (Directory.Exists(fromname) && !Directory.Exists(Toname))
                        {
                            try
                            {
                                // Directory.Move renames the folder in place, because Toname
                                // shares the parent of fromname.
                                Directory.Move(fromname, Toname);

                                // This node's Path and the paths of all child nodes are updated.
                                changePath(TreeNode, Toname, fromname);
                                // The tree is marked for reload and the parent's file list is
                                // flagged.
                                this.MustReload = true;
                                this.MustReloadFiles = (Priletra.life.TreeNode)TreeNode.Parent;
                                return true;
                            }
                            catch (Exception ke)
                            {
                                if (App.Dispatcher.CheckAccess())
                                {
                                    var x = Msg.ShowThreadWait("Verzeichnis umbenennen", "Das Verzeichnis kann nicht umbenannt werden", "Das Verzeichnis \"" + fromname + "\"  kann nicht in \"" + Toname + "\" umbenannt werden. Dies könnte z.B. an unzureichenden Rechten innerhalb des übergeordneten Verzeichnisses liegen.", MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Abort, ke);
                                    if (x != MsgResult.Retry)
                                        break;
                                }
                                else
                                {
                                    App.Dispatcher.BeginInvoke(new Action(() => { if (Msg.ShowThreadWait("Verzeichnis umbenennen", "Das Verzeichnis kann nicht umbenannt werden", "Das Verzeichnis \"" + fromname + "\"  kann nicht in \"" + Toname + "\" umbenannt werden. Dies könnte z.B. an unzureichenden Rechten innerhalb des übergeordneten Verzeichnisses liegen.", MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Abort, ke) == MsgResult.Retry) { this.Rename(TreeNode, NewName); } return; }));
                                    break;
                                }
                                
                            }
                            
                        }
                        else if (Directory.Exists(Toname))
                        {
                            if (App.Dispatcher.CheckAccess())
                            {
                                var x = Msg.ShowThreadWait("Verzeichnis umbenennen", "Das Ziel-Verzeichnis existiert schon", "Ein Verzeichnis mit dem Namen \"" + Toname + "\" existiert schon.", MsgButtons.AbortRetryIgnore, MsgIcons.Warning);
                                // Only Retry tests again, which succeeds if the conflicting
                                // directory was removed in the meantime.
                                if (x != MsgResult.Abort)
                                {
                                    if (x != MsgResult.Retry) break;
                                }
                                else break;
                            }
                            else
                            {
                                App.Dispatcher.BeginInvoke(new Action(() => { if (Msg.ShowThreadWait("Verzeichnis umbenennen", "Das Ziel-Verzeichnis existiert schon", "Ein Verzeichnis mit dem Namen \"" + Toname + "\" existiert schon.", MsgButtons.AbortRetryIgnore, MsgIcons.Warning) == MsgResult.Retry) { this.Rename(TreeNode, NewName); } return; }));
                                break;
                            }
                        }
                        else break;
                    }catch(Exception ke)
                    {
                        // Outer catch for failures while computing the target or running the
                        // checks, separate from the inner catch around Directory.Move.
                        if (App.Dispatcher.CheckAccess())
                        {
                            var x = Msg.ShowThreadWait("Verzeichnis umbenennen", "Das Verzeichnis kann nicht umbenannt werden", "Das Verzeichnis \"" + fromname + "\"  kann nicht in \"" + Toname + "\" umbenannt werden. Dies könnte z.B. an nicht zulässigen Zeichen im Verzeichnisnamen liegen.", MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Abort, ke);
                            if (x != MsgResult.Retry)
                                break;
                        }
                        else
                        {
                            App.Dispatcher.BeginInvoke(new Action(() => { if (Msg.ShowThreadWait("Verzeichnis umbenennen", "Das Verzeichnis kann nicht umbenannt werden", "Das Verzeichnis \"" + fromname + "\"  kann nicht in \"" + Toname + "\" umbenannt werden. Dies könnte z.B. an nicht zulässigen Zeichen im Verzeichnisnamen liegen.", MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Abort, ke) == MsgResult.Retry) { this.Rename(TreeNode, NewName); } return; }));
                            break;
                        }
                    }
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Accepts only an existing directory; any other value sets the root to "", so the next
        /// build has no children. Unlike the constructors, this does not create the directory.
        /// MustReload is raised, so the next MustReloadDirectory call returns true.
        /// </summary>
        public override void SetRootDirectory(string Path)
        {
            if (!string.IsNullOrEmpty(Path) && Directory.Exists(Path))
                this.rootDirectory = Path;
            else
                this.rootDirectory = "";
            this.MustReload = true;
        }

        /// <summary>
        /// Returns whether the given node is the one flagged last, and clears the flag on every
        /// call, matching or not. After a query for node A, a pending flag for node B is gone.
        /// </summary>
        public override bool MustReloadFileList(TreeNode TreeNode)
        {
            var MRF = this.MustReloadFiles == TreeNode;
            this.MustReloadFiles = null;
            return MRF;
        }

        /// <summary>
        /// Points the library at the current client's workspace. For kinds other than
        /// ServerOnlyObject and BaseObject, it calls CheckWorkspace, builds DocManagerWorkspace,
        /// then ClientId, then KategoriePath, creates that directory when missing and returns true.
        /// Any LocalPath given to the constructor is replaced by KategoriePath here.
        /// </summary>
        public override bool NewMandant()
        {
            if (this.KategorieArt == InterneBibliotheksarten.ServerOnlyObject)
                return false;
            if (this.KategorieArt == InterneBibliotheksarten.BaseObject)
                return false;
            CheckWorkspace();
            this.rootDirectory = System.IO.Path.Combine(Path.Combine(App.Settings.DocManagerWorkspace, Identity.IdentityManager.ClientId.ToString()), this.KategoriePath);
            if (!Directory.Exists(this.rootDirectory))
            {
                Directory.CreateDirectory(this.rootDirectory);
            }
            return true;
        }

        /// <summary>
        /// Rebuilds the tree in memory without reading the disk: every node is copied into a new
        /// TreeNode and _rootNode is swapped. The method returns early when MustReloadDirectory is
        /// true, because a full reload is then reported as pending. The new root is expanded, and
        /// the other nodes keep their IsExpanded state.
        /// </summary>
        public override void Rebuild()
        {
            if (this.MustReloadDirectory())
                return;
            var OldTree = this._rootNode;
            // Path, Title and LinkID come from the old root, so the copy points at the same
            // directory.
            var NewTree = new TreeNode(OldTree.Path, OldTree.Title, OldTree.LinkID, this);
                RebuildNode(OldTree, NewTree);
            NewTree.IsExpanded = true;
            // Swapped only after the copy is complete, so _rootNode never refers to a half-built
            // tree.
            this._rootNode = NewTree;
        }

        /// <summary>
        /// Depth-first copy of oldTree's children into newTree, keeping Path, Title, LinkID and
        /// IsExpanded. Each copy is inserted with AddSorted before its own children are copied.
        /// </summary>
        protected override void RebuildNode(TreeNode oldTree, TreeNode newTree)
        {
            foreach (TreeNode child in oldTree.Children)
            {
                var newChild = new TreeNode(child.Path, child.Title, child.LinkID, this);
                newChild.IsExpanded = child.IsExpanded;
                newTree.AddSorted(newChild);
                RebuildNode(child, newChild);
            }
        }

        /// <summary>
        /// LinkID plays no part for the local root. A blank Path leaves rootDirectory and
        /// MustReload unchanged; any other path goes to SetRootDirectory(string).
        /// </summary>
        public override void SetRootDirectory(int LinkID, string Path = null)
        {
            if (!string.IsNullOrWhiteSpace(Path)) this.SetRootDirectory(Path);
        }
    }
}
