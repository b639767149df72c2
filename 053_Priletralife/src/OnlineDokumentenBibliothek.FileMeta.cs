/*
 * Stores library content in the database: createDirectory inserts a directory into a nested-set
 * tree of L/R bounds kept per category, and CreateFile turns a byte array into a stream for the
 * Stream overload. ToCompressedStream is shared by OverrideMeta, AddNewMeta and CreateCopy; it
 * yields the bytes to store plus the CRC of the uncompressed input. OverrideMeta rewrites the data
 * of a file's latest version in place, and AddNewMeta appends a new version row. CreateCopy only
 * stages a renamed copy in the caller's context, which the caller must save.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Components;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Extensions;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers.FileSystem;
using Priletra.life.WPF;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace Priletra.life
{
    public partial class OnlineDokumentenBibliothek : DokumentenBibliothek
    {

        /// <summary>
        /// Adds a child under parentID as its last child in nested-set order, returning the new
        /// row; LinkId, when given, is written to LinkArt. Example: a parent with L=1, R=4 and one
        /// child 2/3 gets R=6, rows to its right shift both bounds by 2, and the new node takes
        /// L=4, R=5.
        /// </summary>
        DokumentPfade createDirectory(int parentID, string DirectoryName, long? LinkId = null)
        {
            // The context name only differs so the two variants can be told apart; both use the
            // same connection string.
            using var db = ConnectionManager.NewDataContext(LinkId == null ? "createDirectory" : "createDirectory - LinkID", dbConnectionString);
            // The transaction is opened inside the retried delegate, so a retry by the execution
            // strategy starts a fresh transaction instead of reusing a failed one.
            return db.Database.CreateExecutionStrategy()
                .Execute(() =>
                {
                    using var trans = db.Database.BeginTransaction();
                    int? nid;
                    if (LinkId == null)
                    {
                        // The UPDATE widens the parent and every ancestor (R >= parent R) by 2 and
                        // shifts later nodes (L > parent R); the INSERT then reads the parent's
                        // already increased R, so parentR-2 and parentR-1 fall in the freed gap.
                        // Both statements join a subquery that yields no row when the parent is
                        // deleted or in another category, so nothing is changed or inserted.
                        nid = db.ExecuteStoreScalarQuery<int?>(@"UPDATE [LIB].[DokumentPfade]
SET L = CASE WHEN L > parentR THEN L + 2 ELSE L END,
    R = [R] + 2,
    [TechDatenGeaendertDatum] = CURRENT_TIMESTAMP,
    [TechDatenGeaendertUser] = @User
FROM (SELECT parentPfad.R as parentR FROM [LIB].[DokumentPfade] as parentPfad WHERE parentPfad.ID = @parentID AND parentPfad.DokumentkategorienId = @KategorieID AND parentPfad.TechDatenGeloescht = 0) as parentR
WHERE [DokumentkategorienId] = @KategorieID AND [TechDatenGeloescht] = 0 AND [R] >= parentR

INSERT INTO [LIB].[DokumentPfade]
        ([Bezeichnung], [DokumentkategorienId], [L], [R], [TechDatenErstelltDatum], [TechDatenErstelltUser], [TechDatenGeloescht], [TechDatenArchiviert])
SELECT @Path, @KategorieID, parentR-2, parentR-1, CURRENT_TIMESTAMP, @User, 0, 0
FROM (SELECT parentPfad.R as parentR FROM [LIB].[DokumentPfade] as parentPfad WHERE parentPfad.ID = @parentID AND parentPfad.DokumentkategorienId = @KategorieID AND parentPfad.TechDatenGeloescht = 0) as parentR

SELECT convert(int, SCOPE_IDENTITY())"
                        , new Microsoft.Data.SqlClient.SqlParameter("@KategorieID", KategorieID)
                        , new Microsoft.Data.SqlClient.SqlParameter("@parentID", parentID)
                        , new Microsoft.Data.SqlClient.SqlParameter("@Path", DirectoryName)
                        , new Microsoft.Data.SqlClient.SqlParameter("@User", MainModule.ActUser.Acronym)).LastOrDefault();
                    }
                    else
                    {
                        // Same statements as the other branch, with LinkArt filled from @LinkID.
                        nid = db.ExecuteStoreScalarQuery<int?>(@"UPDATE [LIB].[DokumentPfade]
SET L = CASE WHEN L > parentR THEN L + 2 ELSE L END,
    R = [R] + 2,
    [TechDatenGeaendertDatum] = CURRENT_TIMESTAMP,
    [TechDatenGeaendertUser] = @User
FROM (SELECT parentPfad.R as parentR FROM [LIB].[DokumentPfade] as parentPfad WHERE parentPfad.ID = @parentID AND parentPfad.DokumentkategorienId = @KategorieID AND parentPfad.TechDatenGeloescht = 0) as parentR
WHERE [DokumentkategorienId] = @KategorieID AND [TechDatenGeloescht] = 0 AND [R] >= parentR

INSERT INTO [LIB].[DokumentPfade]
        ([Bezeichnung], [DokumentkategorienId], [L], [R], [LinkArt], [TechDatenErstelltDatum], [TechDatenErstelltUser], [TechDatenGeloescht], [TechDatenArchiviert])
SELECT @Path, @KategorieID, parentR-2, parentR-1, @LinkID, CURRENT_TIMESTAMP, @User, 0, 0
FROM (SELECT parentPfad.R as parentR FROM [LIB].[DokumentPfade] as parentPfad WHERE parentPfad.ID = @parentID AND parentPfad.DokumentkategorienId = @KategorieID AND parentPfad.TechDatenGeloescht = 0) as parentR

SELECT convert(int, SCOPE_IDENTITY())"
                        , new Microsoft.Data.SqlClient.SqlParameter("@KategorieID", KategorieID)
                        , new Microsoft.Data.SqlClient.SqlParameter("@LinkID", LinkId)
                        , new Microsoft.Data.SqlClient.SqlParameter("@parentID", parentID)
                        , new Microsoft.Data.SqlClient.SqlParameter("@Path", DirectoryName)
                        , new Microsoft.Data.SqlClient.SqlParameter("@User", MainModule.ActUser.Acronym)).LastOrDefault();
                    }
                    // SCOPE_IDENTITY gives NULL when the INSERT added no row, i.e. the parent was
                    // not found; throwing skips the commit so the transaction is rolled back on
                    // dispose.
                    if (nid == null)
                        throw new InvalidOperationException("Das übergeordnete Verzeichnis wurde gelöscht oder gehört nicht zu dieser Bibliothek. Bitte aktualisieren Sie die Ansicht und wählen Sie ein vorhandenes Verzeichnis aus.");
                    // The new row is read inside the still open transaction, untracked, so the
                    // returned entity is not tied to the context being disposed.
                    var result = db.DokumentPfade.AsNoTracking().Single(x => x.ID == nid.Value);
                    trans.Commit();
                    return result;
                });
        }
        /// <summary>
        /// Returns null without storing anything when the data is null or empty, the parent is
        /// missing, not an online node or belongs to another library, or the name is blank.
        /// </summary>
        public override DirectoryEntryFile CreateFile(byte[] Data, TreeNode ParentTreeNode, string Filename, long? LinkId = null, int? FileExtensionID = null, int? crc = null, bool Save = true)
        {
            if (Data != null && Data.Length != 0 && ParentTreeNode != null && ParentTreeNode.IsOnlineTreeNode && ReferenceEquals(ParentTreeNode.Bibliothek, this) && !string.IsNullOrWhiteSpace(Filename))
            {
                var ms = new MemoryStream(Data);
                return CreateFile(ms, ParentTreeNode, Filename, LinkId, FileExtensionID, crc, Save);
            }
            return null;
        }
        /// <summary>
        /// Returns the stream to store and sets crc from the source; if compression does not make
        /// the data smaller and the source can seek, the raw bytes are used instead. Example: a
        /// 100-byte source that compresses to 120 bytes is stored as its 100 raw bytes.
        /// </summary>
        static MemoryStream ToCompressedStream(Stream SourceStream, string filename, ref int crc)
        {
            var ms = CompressionHelper.CompressLibZipStream(SourceStream, filename);

            crc = MainModule.CRC32.Instance.GetCrc32(SourceStream);

            if (ms.Length >= SourceStream.Length && SourceStream.CanSeek)
            {
                SourceStream.Seek(0, SeekOrigin.Begin);
                // A MemoryStream source is handed back itself, already rewound, rather than
                // copied.
                if (SourceStream is MemoryStream sourceMemoryStream)
                    return sourceMemoryStream;
                // Otherwise the compressed buffer is emptied and reused to hold the raw bytes.
                ms.Position = 0;
                ms.SetLength(0);
                SourceStream.CopyTo(ms);
            }

            ms.Seek(0, SeekOrigin.Begin);

            return ms;
        }
        /// <summary>
        /// Returns false when CRC and size equal the latest version, meaning nothing changed, or
        /// when its meta row is gone; otherwise overwrites that version's data and sizes and
        /// returns true.
        /// </summary>
        public bool OverrideMeta(Stream Stream, OnlineDirectoryEntryFile File)
        {
            var length = Stream.Length;
            var crc = 0;
            var ms = ToCompressedStream(Stream, File.Bezeichnung, ref crc);

            if (File.LastMeta.CRCwert == crc && File.Size.GetValueOrDefault() == length)
                return false;

            using var db = ConnectionManager.NewDataContext(ContextPrefix + ": OverrideMeta", dbConnectionString);

            // Single throws when the data row for the latest version is missing; the change is
            // only written by SaveChanges further down.
            db.DokumenteDaten.Where(daten => daten.ID == File.LastMeta.ID).Single().Daten = ms.ToArray();

            var daten = db.DokumenteMeta.Where(x => x.ID == File.LastMeta.ID).SingleOrDefault();
            if (daten == null) { return false; }
            daten.CRCwert = crc;
            // Sizes are stored as int, so a stream over int.MaxValue bytes would not fit.
            daten.Groesse = (int)length;
            daten.GroesseCompressed = (int)ms.Length;
            TechDatenType x = daten.TechDaten;
            x.GeaendertDatum = DateTime.Now;
            x.GeaendertUser = MainModule.ActUser.Acronym;
            // The file object is pointed at the updated row so later CRC comparisons use the new
            // values.
            File.LastMeta = daten;
            db.SaveChanges();
            // The space check runs after saving and passes whether this library is of the
            // MitarbeiterPostfach kind.
            if (CheckSpace)
            {
                Licensing.CheckSpaceAvailable(KategorieArtID == (int)Raldero.Types.Enums.InterneBibliotheksarten.MitarbeiterPostfach);
            }
            return true;
        }
        /// <summary>
        /// Returns null without writing when the content CRC equals the latest version's; a
        /// caller-supplied crc is checked first and saves the compression work.
        /// </summary>
        public DokumenteMeta AddNewMeta(Stream Stream, OnlineDirectoryEntryFile File, int? crc = null, int? ver = null)
        {
            long length = Stream.Length;

            if (crc != null && File.LastMeta.CRCwert == crc)
                return null;

            var NewLastMeta = new DokumenteMeta();
            var NewLastMetaData = new DokumenteDaten();

            var crc32 = 0;
            var ms = ToCompressedStream(Stream, File.Bezeichnung, ref crc32);

            if (File.LastMeta.CRCwert == crc32)
                return null;

            using (var db = ConnectionManager.NewDataContext(ContextPrefix + ": AddNewMeta", dbConnectionString))
            {
                NewLastMeta.ArbeitsbereichHost = Environment.MachineName;
                NewLastMeta.ArbeitsbereichDomain = Environment.UserDomainName;
                NewLastMeta.ArbeitsbereichUsername = Environment.UserName;
                NewLastMeta.ArbeitsbereichPath = App.Settings.DocManagerWorkspace;
                NewLastMeta.ArbeitsbereichFilename = "None";

                // A supplied crc is stored in preference to the computed one.
                NewLastMeta.CRCwert = crc ?? crc32;
                NewLastMeta.Groesse = (int)length;
                NewLastMeta.GroesseCompressed = (int)ms.Length;
                // Without ver, the version is one above the highest non-deleted version of the
                // document; versions 1 and 3 give 4.
                NewLastMeta.Version = ver ?? db.DokumenteMeta.Where(meta => meta.DokumentID == File.File.ID && meta.TechDaten.Geloescht == false)
                                                             .OrderByDescending(meta => meta.Version)
                                                             .Select(meta => meta.Version)
                                                             .Take(1)
                                                             .SingleOrDefault() + 1;

                // Without a logged-in user the audit fields are filled with "SYS".
                NewLastMeta.TechDaten = new TechDatenType
                {
                    ErstelltDatum = DateTime.Now,
                    ErstelltUser = MainModule.ActUser == null ? "SYS" : MainModule.ActUser.Acronym,
                    GeaendertDatum = DateTime.Now,
                    GeaendertUser = MainModule.ActUser == null ? "SYS" : MainModule.ActUser.Acronym
                };

                // Both sides of the meta/data link are set and both entities are added, so one
                // SaveChanges writes them together.
                NewLastMeta.Daten = NewLastMetaData;
                NewLastMeta.DokumentID = File.File.ID;

                NewLastMetaData.Daten = ms.ToArray();
                NewLastMetaData.Metadaten = NewLastMeta;

                db.DokumenteMeta.Add(NewLastMeta);
                db.DokumenteDaten.Add(NewLastMetaData);
                db.SaveChanges();
            }
            if (CheckSpace)
            {
                Licensing.CheckSpaceAvailable(KategorieArtID == (int)Raldero.Types.Enums.InterneBibliotheksarten.MitarbeiterPostfach);
            }
            return NewLastMeta;
        }
        /// <summary>
        /// Stages a new document in the same path as oldFile, with version 1 holding the stream's
        /// content; returns null after a warning for empty or over-int streams, and never calls
        /// SaveChanges.
        /// </summary>
        public static Dokumente CreateCopy(QlDataContext db, Stream Stream, Dokumente oldFile, string Filename)
        {
            if (Stream.Length == 0)
            {
                Msg.ShowThread("Datei bearbeiten abschließen", "Leere Datei", "Die Datei " + Filename + " ist leer und kann deswegen nicht abgelegt werden.", MsgButtons.OK, MsgIcons.Warning);
                return null;
            }

            // Sizes are stored as int, so larger streams are rejected here before any compression.
            if (Stream.Length > int.MaxValue)
            {
                Msg.ShowThread("Datei bearbeiten abschließen", "Datei zu groß", "Die Datei " + Filename + " ist leider zu groß und kann deswegen nicht abgelegt werden.", MsgButtons.OK, MsgIcons.Warning);
                return null;
            }

            var length = Stream.Length;

            var strippedName = Filename.AsFilenameName();

            var filename = Path.GetFileNameWithoutExtension(strippedName);
            var ext = Path.GetExtension(strippedName);
            var crc = 0;
            using var ms = ToCompressedStream(Stream, Filename, ref crc);

            // Copies are named "<name> von <user name><ext>", e.g. "Bericht von U.docx".
            var fname = filename + " von " + MainModule.ActUser.UserName + ext;

            // On a clash among non-deleted documents in the same path, a counter is appended from
            // 1 upwards: "Bericht von U1.docx", then "Bericht von U2.docx", until a free name is
            // found.
            if (db.Dokumente.Any(f => f.TechDaten.Geloescht == false && f.Bezeichnung == fname && f.PfadId == oldFile.PfadId))
            {
                int i = 1;
                do
                {
                    fname = filename + " von " + MainModule.ActUser.UserName + i + ext;
                    // When the numbered name exceeds 255 characters, the base name is cut by the
                    // excess; with a 260-character name and a 200-character base, the base is
                    // trimmed to 195.
                    if (fname.Length > 255)
                    {
                        filename = filename.TrimString(255 - fname.Length + filename.Length);
                        fname = filename + " von " + MainModule.ActUser.UserName + i + ext;
                    }
                    i++;
                } while (db.Dokumente.Any(f => f.TechDaten.Geloescht == false && f.Bezeichnung == fname && f.PfadId == oldFile.PfadId));
            }

            // Status 0 and the document type are taken for the new entry; only the path is copied
            // from oldFile besides the type.
            var NewFile = new Dokumente
            {
                Bezeichnung = fname,
                DokumententypId = oldFile.DokumententypId,
                PfadId = oldFile.PfadId,
                Status = 0,
            };
            var NewFileMeta = new DokumenteMeta
            {
                Dokument = NewFile,
                Groesse = (int)length,
                GroesseCompressed = (int)ms.Length,
                CRCwert = crc,
                Version = 1,
                ArbeitsbereichHost = Environment.MachineName,
                ArbeitsbereichDomain = Environment.UserDomainName,
                ArbeitsbereichUsername = Environment.UserName,
                ArbeitsbereichPath = App.Settings.DocManagerWorkspace,
                ArbeitsbereichFilename = "None"
            };
            var NewFileMetaData = new DokumenteDaten
            {
                Metadaten = NewFileMeta,
                Daten = ms.ToArray()
            };

            // The three entities are only added to the caller's context; they reach the database
            // when the caller saves.
            db.Dokumente.Add(NewFile);
            db.DokumenteMeta.Add(NewFileMeta);
            db.DokumenteDaten.Add(NewFileMetaData);

            return NewFile;
        }
    }
}
