/*
 * Creates, versions, deletes, archives and restores documents and directories of an online
 * document library kept in a database. New content goes through ToCompressedStream, which returns
 * compressed bytes and fills in a checksum. Each stored document becomes three linked rows: the
 * document, a metadata row with sizes, checksum, version and workspace details, and a data row
 * holding the compressed bytes. CreateCopy and CreateVersion only add rows to a context the caller
 * passes in and must save, while CreateFile opens its own context and saves when asked. Deleting,
 * archiving and restoring set flags on existing rows rather than removing them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using DevExpress.Utils;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Extensions;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Infrastructure;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.LookUp;

namespace Priletra.life
 {
   public partial class OnlineDokumentenBibliothek : DokumentenBibliothek
   {

     /// <summary>
     /// Adds a copy of the stream as a new document in the directory oldPfadID, with type oldTypID,
     /// named after the current user. It returns the unsaved document entity, or null after a
     /// warning when the stream is empty or too large; the caller must save the context.
     /// </summary>
     public static data.EntityClasses.Dokumente CreateCopy(data.QlDataContext db, System.IO.Stream Stream, int oldPfadID, int oldTypID, string Filename)
     {
       if (Stream.Length == 0)
       {
         Raldero.Components.Dialogs.Msg.ShowThread("Bearbeitung abschliessen", "Leere Datei", "Die Datei " + Filename + " ist leer und kann deswegen nicht abgelegt werden.", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Warning, Raldero.Components.Dialogs.MsgResult.OK);
         return null;
       }

       // The sizes are stored as int, so a stream longer than int.MaxValue bytes cannot be
       // recorded and is turned away here.
       if (Stream.Length > int.MaxValue)
       {
         Raldero.Components.Dialogs.Msg.ShowThread("Bearbeitung abschliessen", "Datei zu groß", "Die Datei " + Filename + " ist zu groß und kann deswegen nicht abgelegt werden.", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Warning, Raldero.Components.Dialogs.MsgResult.OK);
         return null;
       }

       var FileSize = Stream.Length;
       var crc = 0;
       // The crc is filled in through the ref argument. The compressed stream is disposed at the
       // end of this block, so its length and bytes must be read inside it.
       using (var StreamCompressed = ToCompressedStream(Stream, Filename, ref crc))
       {
         var FileName = System.IO.Path.GetFileNameWithoutExtension(Filename.AsFilenameName());
         var FileExt = System.IO.Path.GetExtension(Filename.AsFilenameName());
         // For example, "Plan.docx" copied by user abc becomes "Plan von abc.docx".
         var fname2 = FileName + " von " + MainModule.ActUser.UserName + FileExt;


         // Only undeleted documents in the same directory count as name clashes.
         if (db.Dokumente.Any(f => f.TechDaten.Geloescht == false && f.Bezeichnung == fname2 && f.PfadId == oldPfadID))
         {

           // Numbering starts at 1, giving "Plan von abc1.docx", and goes up until no undeleted
           // document in the directory has that name.
           var i = 1;
           do
           {
              fname2 = FileName + " von " + MainModule.ActUser.UserName + i.ToString() + FileExt;
              // The argument is the length FileName may keep so the whole name comes to 255.
              // Example: a 250-character FileName with " von abc1.txt" (12 characters) gives 262,
              // so 255 - 262 + 250 = 243 and 243 + 12 = 255. The shortened FileName is kept for
              // later rounds of the loop.
              if (fname2.Length > 255)
              {
                FileName = FileName.TrimString(255 - fname2.Length + FileName.Length);
                fname2 = FileName + " von " + MainModule.ActUser.UserName + i.ToString() + FileExt;
              }
              i++;
           } while (db.Dokumente.Any(f => f.TechDaten.Geloescht == false && f.Bezeichnung == fname2 && f.PfadId == oldPfadID));

         }

         // Status 0 marks the new document as not being edited; Delete below treats 1 as in
         // editing.
         var file = new data.EntityClasses.Dokumente
         {
           Bezeichnung = fname2,
           DokumententypId = oldTypID,
           PfadId = oldPfadID,
           Status = 0,
         };

         // A copy always starts at version 1. ArbeitsbereichFilename is set to "None" for every
         // row created in this file.
         var meta = new data.EntityClasses.DokumenteMeta
         {
           Dokument = file,
           Groesse = (int)FileSize,
           GroesseCompressed = (int)StreamCompressed.Length,
           CRCwert = crc,
           Version = 1,
           ArbeitsbereichHost = System.Environment.MachineName,
           ArbeitsbereichDomain = System.Environment.UserDomainName,
           ArbeitsbereichUsername = System.Environment.UserName,
           ArbeitsbereichPath = App.Settings.DocManagerWorkspace,
           ArbeitsbereichFilename = "None",
         };

         var dat = new data.EntityClasses.DokumenteDaten
         {
           Metadaten = meta,
           Daten = StreamCompressed.ToArray()
         };

         // All three rows are only added here; nothing is written until the caller saves db.
         db.Dokumente.Add(file);
         db.DokumenteMeta.Add(meta);
         db.DokumenteDaten.Add(dat);

         return file;
       }
     }

     /// <summary>
     /// Adds a new metadata and data row with the given version number to an existing document,
     /// leaving the document row unchanged. It returns false after a warning for empty or oversized
     /// streams. Like CreateCopy, it does not save the context.
     /// </summary>
     public static bool CreateVersion(data.QlDataContext db, System.IO.Stream Stream, data.EntityClasses.Dokumente oldFile, int Version)
     {
       if (Stream.Length == 0)
       {
         Raldero.Components.Dialogs.Msg.ShowThread("Datei bearbeiten abschließen", "Leere Datei", "Die Datei " + oldFile.Bezeichnung + " ist leer und kann deswegen nicht abgelegt werden.", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Warning, Raldero.Components.Dialogs.MsgResult.OK);
         return false;
       }

       if (Stream.Length > int.MaxValue)
       {
         Raldero.Components.Dialogs.Msg.ShowThread("Datei bearbeiten abschließen", "Datei zu groß", "Die Datei " + oldFile.Bezeichnung + " ist leider zu groß und kann deswegen nicht abgelegt werden.", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Warning, Raldero.Components.Dialogs.MsgResult.OK);
         return false;
       }

       var FileSize = Stream.Length;
       var crc = 0;
       // The existing document's name is passed as the file name for compression.
       using (var StreamCompressed = ToCompressedStream(Stream, oldFile.Bezeichnung, ref crc))
       {
         var meta = new data.EntityClasses.DokumenteMeta
         {
           Dokument = oldFile,
           Groesse = (int)FileSize,
           GroesseCompressed = (int)StreamCompressed.Length,
           CRCwert = crc,
           Version = Version,
           ArbeitsbereichHost = System.Environment.MachineName,
           ArbeitsbereichDomain = System.Environment.UserDomainName,
           ArbeitsbereichUsername = System.Environment.UserName,
           ArbeitsbereichPath = App.Settings.DocManagerWorkspace,
           ArbeitsbereichFilename = "None",
         };

         var dat = new data.EntityClasses.DokumenteDaten
         {
           Metadaten = meta,
           Daten = StreamCompressed.ToArray()
         };

         // The document row itself is not re-added because oldFile already exists.
         db.DokumenteMeta.Add(meta);
         db.DokumenteDaten.Add(dat);

         return true;
       }
     }

     /// <summary>
     /// Stores the stream as a new document under ParentTreeNode and returns a directory entry for
     /// it. If crc or version are given, they replace the computed checksum and the default version
     /// 1. When FileExtensionID is given, it sets the document type directly.
     /// </summary>
     public override OnlineDirectoryEntryFile CreateFile(System.IO.Stream Stream, TreeNode ParentTreeNode, string Filename, long? LinkId = default(long?), int? FileExtensionID = default(int?), int? crc = default(int?), bool Save = true, int? version = default(int?))
     {

       // Null streams, empty streams, a missing or foreign tree node, and blank names all return
       // null without a message.
       if (Stream == null || Stream.Length <= 0 || ParentTreeNode == null || !(ParentTreeNode.IsOnlineTreeNode && ParentTreeNode.Bibliothek == this) || string.IsNullOrWhiteSpace(Filename))
       {
         return null;
       }

       var FileSize = Stream.Length;
       var crc2 = 0;
       int? FileIcon = default(int?);
       string FileTyp = null;

       using (var StreamCompressed = ToCompressedStream(Stream, Filename, ref crc2))
       {
         var file = new data.EntityClasses.Dokumente
         {
           TechDaten =
           new TechDatenType
           {
             ErstelltDatum = DateTime.Now,
             ErstelltUser = IdentityManager.User.Acronym,
           },
           Bezeichnung = Filename.AsFilenameName(),
           LinkID = LinkId,
         };

         if (!FileExtensionID.HasValue)
         {
           var dateiList = Filename.Split('\u001F')[0].Split('\\');
           var dateiName = dateiList[dateiList.Length - 1];
           var ext = dateiName.IndexOf(".", StringComparison.Ordinal);
           seltania.controlsWPF.Triple<int, int?, string> TypIDandIcon;
           // A dot at position 0, as in ".config", is not taken as an extension, so the name is
           // looked up with null.
           if (ext > 0)
           {

             // The result carries the type ID, the icon and the type name in First, Second and
             // Third.
             TypIDandIcon = GetDokumententypId(dateiName.Substring(ext));
           }
           else
           {
             TypIDandIcon = GetDokumententypId(null);
           }

           file.DokumententypId = TypIDandIcon.First;
           FileIcon = TypIDandIcon.Second;
           FileTyp = TypIDandIcon.Third;
         }
         else
         {
           file.DokumententypId = FileExtensionID.Value;
           // The type navigation property is used when it is available; otherwise the type is
           // looked up by its ID.
           if (file.Dokumententyp != null)
           {
             FileTyp = file.Dokumententyp.Bezeichnung;
             FileIcon = file.Dokumententyp.Icon;
           }
           else
           {
             data.EntityClasses.Dokumententypen tDokTyp = GetDokumententyp(file.DokumententypId, null);
             FileTyp = tDokTyp.Bezeichnung;
             FileIcon = tDokTyp.Icon;
           }
         }


         file.PfadId = ParentTreeNode.ID;
         file.Status = 0;

         var meta = new data.EntityClasses.DokumenteMeta();
         var dat = new data.EntityClasses.DokumenteDaten();

         meta.ArbeitsbereichHost = System.Environment.MachineName;
         meta.ArbeitsbereichDomain = System.Environment.UserDomainName;
         meta.ArbeitsbereichUsername = System.Environment.UserName;
         meta.ArbeitsbereichPath = App.Settings.DocManagerWorkspace;
         meta.ArbeitsbereichFilename = "None";

         // A crc from the caller wins over the one computed while compressing.
         meta.CRCwert = crc.HasValue ? crc.Value : crc2;
         meta.Groesse = (int)FileSize;
         meta.GroesseCompressed = (int)StreamCompressed.Length;
         meta.Version = version.HasValue ? version.Value : 1;
         // Metadata records "SYS" as creator and editor when no current user is set. The document
         // row takes its creator from IdentityManager instead.
         meta.TechDaten =
           new TechDatenType
           {
             ErstelltDatum = DateTime.Now,
             ErstelltUser = MainModule.ActUser == null ? "SYS" : MainModule.ActUser.Acronym,
             GeaendertDatum = DateTime.Now,
             GeaendertUser = MainModule.ActUser == null ? "SYS" : MainModule.ActUser.Acronym
           };
         meta.Daten = dat;
         meta.Dokument = file;

         dat.Daten = StreamCompressed.ToArray();
         dat.Metadaten = meta;

         // Linking meta into the document's collection, as well as through meta.Dokument, keeps
         // the in-memory entry consistent even when Save is false and nothing is persisted.
         file.Metadaten.Add(meta);

         if (Save)
         {
           // A fresh context is used and disposed right after saving, so the returned entities are
           // no longer tracked by any context.
           using (var db = ConnectionManager.NewDataContext(ContextPrefix + ": CreateFile", dbConnectionString))
           {
             db.Dokumente.Add(file);
             db.DokumenteMeta.Add(meta);
             db.DokumenteDaten.Add(dat);

             db.SaveChanges();
           }
         }

         // The space check runs after the save, whether or not Save was set.
         if (CheckSpace)
         {
           Licensing.CheckSpaceAvailable(KategorieArtID == 11);
         }

         var entry = new OnlineDirectoryEntryFile { File = file, LastMeta = meta, Typ = FileTyp, Icon = FileIcon };
         entry.SetBibliothek(this);
         entry.SetParentTreeNode(ParentTreeNode);
         return entry;
       }
     }

     /// <summary>
     /// Soft-deletes a directory and its whole subtree, but only when none of them holds an
     /// undeleted document. The root node and nodes of other libraries are refused.
     /// </summary>
     public override bool Delete(TreeNode TreeNode, bool CheckForFiles = true)
     {
      if (TreeNode == null || !(TreeNode.IsOnlineTreeNode && TreeNode.Bibliothek == this) || _rootNode.ID == TreeNode.ID)
      {
        return false;
      }
      using (var db = ConnectionManager.NewDataContext("DeleteDirectory", dbConnectionString))
      {
        // The directories form a nested set, with L and R bounds per category. Rows with R above
        // the parent's L are gathered. DEL is 1 for the node and its descendants, Parent is 1 for
        // enclosing ancestors, and delta is the subtree width. Example: a node with L=4 and R=9
        // gives delta 6. After deletion, ancestors keep L and lose 6 from R, while nodes to the
        // right lose 6 from both. The script returns 1 if it deleted and 0 if documents blocked
        // it.
        var RecordCount = db.ExecuteStoreScalarQuery<bool>(@"declare @ID table (ID int, DEL int, Parent int, delta int)
                            INSERT INTO @ID
                            SELECT pfad.ID, CASE WHEN pfad.R <= parent.R THEN 1 ELSE 0 END, CASE WHEN pfad.L < parent.L THEN 1 ELSE 0 END, parent.R - parent.L + 1
                            FROM [LIB].[DokumentPfade] as pfad
                            JOIN [LIB].[DokumentPfade] as parent
                            ON pfad.[DokumentkategorienId] = parent.[DokumentkategorienId]
                            WHERE parent.[TechDatenGeloescht] = 0 AND pfad.[TechDatenGeloescht] = 0 AND pfad.R > parent.L AND parent.ID = @ParentID
                            
                            if (SELECT COUNT(*)
                                FROM [LIB].[Dokumente]
                                JOIN @ID AS Parent
                                ON [Dokumente].PfadID = Parent.ID
                                WHERE Parent.DEL = 1 AND [Dokumente].[TechDatenGeloescht] = 0) = 0
                            BEGIN
                                UPDATE [LIB].[DokumentPfade]
                                SET [TechDatenGeloescht] = 1,
                                    [TechDatenGeloeschtDatum] = CURRENT_TIMESTAMP,
                                    [TechDatenGeloeschtUser] = @User
                                FROM [LIB].[DokumentPfade]
                                JOIN @ID as Pfad
                                ON Pfad.ID = [DokumentPfade].ID
                                WHERE Pfad.DEL = 1

                                UPDATE [LIB].[DokumentPfade]
                                SET [TechDatenGeaendertDatum] = CURRENT_TIMESTAMP,
                                    [TechDatenGeaendertUser] = @User,
                                    [L] = CASE WHEN Pfad.Parent = 1 THEN [DokumentPfade].L ELSE [DokumentPfade].L - Pfad.delta END,
                                    [R] = [DokumentPfade].R - Pfad.delta
                                FROM [LIB].[DokumentPfade]
                                JOIN @ID as Pfad
                                ON Pfad.ID = [DokumentPfade].ID
                                WHERE Pfad.DEL = 0

                                SELECT convert(bit, 1)
                            END
                            ELSE
                            BEGIN
                                SELECT convert(bit, 0)
                            END",
          new Microsoft.Data.SqlClient.SqlParameter("@ParentID", TreeNode.ID),
          new Microsoft.Data.SqlClient.SqlParameter("@User", MainModule.ActUser.Acronym)).SingleOrDefault();

        // The tree node is removed from its parent in memory only after the database change
        // succeeded.
        if (RecordCount)
        {
          TreeNode.Parent.Remove(TreeNode);
          return true;
        }
        return false;
      }
     }

     /// <summary>
     /// Soft-deletes a single file after asking the user whether to go ahead when it is being
     /// edited elsewhere or checked out locally.
     /// </summary>
     public override bool Delete(DirectoryEntryFile FileEntry)
     {
       if (FileEntry == null || !(FileEntry.Bibliothek == this))
       {
         return false;
       }

       var Entry = (OnlineDirectoryEntryFile)FileEntry;

       // Status 1 with a different host means another computer has the file open; answering No
       // cancels the delete.
       if (Entry.File.Status == 1 && Entry.LastMeta.ArbeitsbereichHost != System.Environment.MachineName)
       {
         var result = Raldero.Components.Dialogs.Msg.ShowThreadWait("Datei löschen",
           "Datei löschen?", string.Format("Die Datei {0} wird gerade auf einem anderen Computer bearbeitet.<br/><br/>Möchten Sie die Datei dennoch löschen?<br/><br/>Hinweis:<br/>Die Datei(en) werden unwiderruflich gelöscht, und können nicht wiederhergestellt werden.", Entry.File.Bezeichnung),
           Raldero.Components.Dialogs.MsgButtons.YesNo,
           Raldero.Components.Dialogs.MsgIcons.Question,
           Raldero.Components.Dialogs.MsgResult.OK);

         if (result == Raldero.Components.Dialogs.MsgResult.No)
         {
           return false;
         }
       }

       // A locally cached copy is always undone before deleting. If it is checked out, the user
       // must confirm first.
       var existingFile = OnlineDokumentCache.GetExisingFile(Entry, Entry.LastMeta);
       if (existingFile != null)
       {
         if (existingFile.CheckedOut)
         {
           var result = Raldero.Components.Dialogs.Msg.ShowThreadWait("Datei löschen",
             "Datei in Bearbeitung", string.Format("Die Datei {0} wurde bearbeitet.<br/><br/>Möchten Sie die Bearbeitung abbrechen und die Datei dennoch löschen?<br/><br/>Hinweis:<br/>Die Datei(en) werden unwiderruflich gelöscht, und können nicht wiederhergestellt werden.", Entry.File.Bezeichnung),
              Raldero.Components.Dialogs.MsgButtons.YesNo,
              Raldero.Components.Dialogs.MsgIcons.Question,
              Raldero.Components.Dialogs.MsgResult.OK);

           if (result == Raldero.Components.Dialogs.MsgResult.No)
           {
             return false;
           }
         }

         existingFile.Undo();
       }

       using (var db = ConnectionManager.NewDataContext(ContextPrefix + ": Delete - File", dbConnectionString))
       {
         // Single throws when the document row no longer exists, so a missing ID surfaces as an
         // exception rather than false.
         var myFile = db.Dokumente.Where(x => x.ID == Entry.File.ID).Single();

         // Only the deleted flag, date and user are set; the metadata and data rows are left as
         // they are.
         myFile.TechDaten.Geloescht = true;
         myFile.TechDaten.GeloeschtDatum = DateTime.Now;
         myFile.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;

         db.SaveChanges();
         return true;
       }
     }

     /// <summary>
     /// Marks the file as archived with date and user. It returns false for null entries or entries
     /// of another library.
     /// </summary>
     public bool Archive(OnlineDirectoryEntryFile FileEntry)
     {
       if (FileEntry == null || !(FileEntry.Bibliothek == this))
       {
         return false;
       }

       using (var db = ConnectionManager.NewDataContext(ContextPrefix + ": Delete - File", dbConnectionString))
       {
         var myFile = db.Dokumente.Where(x => x.ID == FileEntry.File.ID).Single();
         myFile.TechDaten.Archiviert = true;
         myFile.TechDaten.ArchiviertDatum = DateTime.Now;
         myFile.TechDaten.ArchiviertUser = MainModule.ActUser.Acronym;

         db.SaveChanges();
         return true;
       }
     }

     /// <summary>
     /// Clears only the archived flag; the archive date and user stay as they were.
     /// </summary>
     public bool DeArchive(OnlineDirectoryEntryFile FileEntry)
     {
       if (FileEntry == null || !(FileEntry.Bibliothek == this))
       {
         return false;
       }

       using (var db = ConnectionManager.NewDataContext(ContextPrefix + ": Delete - File", dbConnectionString))
       {
         var myFile = db.Dokumente.Where(x => x.ID == FileEntry.File.ID).Single();
         myFile.TechDaten.Archiviert = false;

         db.SaveChanges();
         return true;
       }
     }

     /// <summary>
     /// Restores a soft-deleted file by clearing its deleted flag; the delete date and user are
     /// kept.
     /// </summary>
     public bool UnDelete(OnlineDirectoryEntryFile FileEntry)
     {
       if (FileEntry == null || !(FileEntry.Bibliothek == this))
       {
         return false;
       }

       using (var db = ConnectionManager.NewDataContext(ContextPrefix + ": Delete - File", dbConnectionString))
       {
         var myFile = db.Dokumente.Where(x => x.ID == FileEntry.File.ID).Single();
         myFile.TechDaten.Geloescht = false;
         db.SaveChanges();
         return true;
       }
     }

     /// <summary>
     /// Soft-deletes every metadata row of the document whose version is below LastVersion.
     /// Example: with LastVersion 3, versions 1 and 2 are marked deleted and 3 and later stay.
     /// </summary>
     internal void DeleteOlderVersions(OnlineDirectoryEntryFile File, int LastVersion)
     {
       using (var db = ConnectionManager.NewDataContext("DeleteOldVersions", dbConnectionString))
       {
         db.ExecuteStoreCommand(@"
  UPDATE [LIB].[DokumenteMeta]
  SET [TechDatenGeloescht] = 1, [TechDatenGeloeschtDatum] = CURRENT_TIMESTAMP, [TechDatenGeloeschtUser] = @User
  WHERE Version < @MinKeptVersion AND [DokumentID] = @ParentID", new Microsoft.Data.SqlClient.SqlParameter("@ParentID", File.ID),
                                                                 new Microsoft.Data.SqlClient.SqlParameter("@MinKeptVersion", LastVersion),
                                                                 new Microsoft.Data.SqlClient.SqlParameter("@User", MainModule.ActUser.Acronym));
       }
     }

     /// <summary>
     /// Counts undeleted files directly in this directory that carry the given link ID;
     /// subdirectories are not included.
     /// </summary>
     public override int CountFilesWithLinkID(TreeNode TreeNode, long LinkID)
     {
       using (var db = ConnectionManager.NewDataContext(ContextPrefix + ": CountFilesWithLinkID", dbConnectionString))
       {
         return db.Dokumente.Where(file => file.TechDaten.Geloescht == false && file.LinkID != null && (file.LinkID.Value == LinkID) && file.PfadId == TreeNode.ID).Count();
       }
     }

     /// <summary>
     /// Checks only the directory itself for undeleted files, not its subdirectories.
     /// </summary>
     public override bool HasFiles(TreeNode TreeNode)
     {
       using (var db = ConnectionManager.NewDataContext(ContextPrefix + ": HasFiles", dbConnectionString))
       {
         return db.Dokumente.Where(file => file.TechDaten.Geloescht == false && file.PfadId == TreeNode.ID).Any();
       }
     }
   }
 }
