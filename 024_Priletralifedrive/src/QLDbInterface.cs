/*
 * Stores and renames documents and directories of a database-held file tree for the current
 * client. Each operation first needs a user short code in Kürzel. If it is empty, the client's
 * Login prompt is shown, and the operation throws if no code comes back. Each operation then opens
 * its own data context, reads the server's CURRENT_TIMESTAMP, writes a row to the Log table and a
 * line to the client log, and saves. AddFile compresses cached content, resolves the parent's path
 * ID and creates the document row if it is missing; it adds a new version only when the checksum
 * or size changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using System.IO;
using System.IO.Compression;
using Microsoft.VisualBasic.CompilerServices;



namespace Priletra.life.drive
{
    public partial class QLDbInterface
    {
        /// <summary>
        /// Static, so every instance shares the same map from database descriptor to its data.
        /// </summary>
        public static Dictionary<DbInfoDatabases, DbData> Datenbanken = new();
        /// <summary>
        /// Cached ID of the "[intern] Typ(Unbekannt)" document type. AddFile looks it up, or
        /// creates it, once under lock(this), then gives it to every new document.
        /// </summary>
        private int? UnknownTypID;
        private DateTime _HasFreeSpaceWarningLast;
        private bool _HasFreeSpaceWarning;
        public DbData currentdb;
        private DateTime _FreeSpaceWarningLast;
        private double _FreeSpaceWarning;
        private static object LoginSync = new();
        private static EntityConnection_ChangingEventHandler EntityConnection_ChangingEvent;
        private static EntityConnection_ChangedEventHandler EntityConnection_ChangedEvent;
        internal static DbConnection _EntityConnection;
        /// <summary>
        /// Passed to NewDataContext by every operation, so each call opens a fresh context on the
        /// same database.
        /// </summary>
        private string dbConnectionString;
        /// <summary>
        /// Written as MandantenId when AddFile has to create the unknown document type.
        /// </summary>
        private int MandantID;
        private MandantViewModel Mandant;

        /// <summary>
        /// Puts entry.DBFilename into Bezeichnung of the row keyed by entry.ID. Directories change
        /// a DokumentPfade row and files a Dokumente row. entry.ID.Value throws if the entry has no
        /// ID yet, and Single throws unless exactly one row matches.
        /// </summary>
        public void RenameFile(QLDbEntry entry)
        {
            // Serializes renames that reach the same entry object from several threads.
            lock (entry)
            {
                if (entry.IsDirectory)
                {
                    if (string.IsNullOrWhiteSpace(this.Kürzel))
                    {
                        this.Kürzel = this.Mandant.Login(this.currentdb.Info, this.Mandant.MandantId, this.currentdb.Info.Databasename, "Ein Verzeichnis soll umbenannt werden.", false);
                        if (string.IsNullOrWhiteSpace(this.Kürzel))
                        {
                            throw new System.AccessViolationException("Benutzter ist nicht eingeloggt.");
                        }
                    }
                    using (Priletra.life.data.QlDataContext ctx = NewDataContext("RenameDirectory", dbConnectionString, false))
                    {
                        // Takes the time from the database server, so the log row and
                        // GeaendertDatum share one value on the server clock.
                        DateTime timestamp = ctx.ExecuteStoreQuery<DateTime>("SELECT CURRENT_TIMESTAMP").First();
                        var pfad = ctx.DokumentPfade.Single(x => x.ID == entry.ID.Value);
                        ctx.Log.AddObject(new data.EntityClasses.Log() { Datum = timestamp, Details = "NorsaZa Rename(Dir):" + pfad.Bezeichnung + " -> " + entry.DBFilename });
                        this.Mandant.Log.AddLogEntry("[Database]" + "\t" + "Rename directory" + " " + pfad.Bezeichnung + " -> " + entry.DBFilename);
                        pfad.Bezeichnung = entry.DBFilename;
                        pfad.TechDaten.GeaendertUser = this.Kürzel;
                        pfad.TechDaten.GeaendertDatum = timestamp;
                        // The log row and the renamed path row go to the database in this one save
                        // call.
                        ctx.SaveData(false);
                    }
                    // Ends the directory branch so the file branch below does not also look the ID
                    // up in Dokumente.
                    return;
                }
                if (string.IsNullOrWhiteSpace(this.Kürzel))
                {
                    this.Kürzel = this.Mandant.Login(this.currentdb.Info, this.Mandant.MandantId, this.currentdb.Info.Databasename, "Eine Datei soll umbenannt werden.", false);
                    if (string.IsNullOrWhiteSpace(this.Kürzel))
                    {
                        throw new System.AccessViolationException("Benutzter ist nicht eingeloggt.");
                    }
                }
                using (Priletra.life.data.QlDataContext ctx = NewDataContext("RenameFile", dbConnectionString, false))
                {
                    DateTime timestamp = ctx.ExecuteStoreQuery<DateTime>("SELECT CURRENT_TIMESTAMP").First();
                    // Same ID used as a document key; a directory ID that reached this branch
                    // would make Single throw.
                    var doc = ctx.Dokumente.Single(x => x.ID == entry.ID.Value);
                    ctx.Log.AddObject(new data.EntityClasses.Log() { Datum = timestamp, Details = "NorsaZa Rename(File):" + doc.Bezeichnung + " -> " + entry.DBFilename });
                    this.Mandant.Log.AddLogEntry("[Database]" + "\t" + "Rename file" + " " + doc.Bezeichnung + " -> " + entry.DBFilename);
                    doc.Bezeichnung = entry.DBFilename;
                    doc.TechDaten.GeaendertUser = this.Kürzel;
                    doc.TechDaten.GeaendertDatum = timestamp;
                    ctx.SaveData(false);
                }
            }
        }

        /// <summary>
        /// Locks the connection so two threads sharing it cannot both open it or both begin a
        /// transaction at once. Open is called only when the connection is not already open.
        /// RepeatableRead holds locks on the rows read until the transaction ends. The caller
        /// receives the underlying DbTransaction and must commit or roll it back.
        /// </summary>
        private static DbTransaction AtomicTransaction(data.QlDataContext context)
        {
            DbTransaction atomicTransaction;
            lock (context.Connection)
            {
                if (context.Connection.State != ConnectionState.Open)
                    context.Connection.Open();
                atomicTransaction = context.Database.BeginTransaction(IsolationLevel.RepeatableRead).GetDbTransaction();
            }
            return atomicTransaction;
        }

        /// <summary>
        /// Returns true after the document and any new version are saved. Any exception, including
        /// a failed login, is logged to the client log, the cache log and the main window, and
        /// false is returned instead of rethrowing.
        /// </summary>
        internal bool AddFile(QLDbEntry entry, DatenCache.CacheData cache)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(this.Kürzel))
                {
                    this.Kürzel = this.Mandant.Login(this.currentdb.Info, this.Mandant.MandantId, this.currentdb.Info.Databasename, "Eine Lokal gespeicherte Datei soll in die Datenbank übertragen werden.", false);
                    if (string.IsNullOrWhiteSpace(this.Kürzel))
                    {
                        throw new System.AccessViolationException("Benutzter ist nicht eingeloggt.");
                    }
                }
                // Holding the cache keeps Data, Size and CRC steady while they are compressed and
                // compared. CompressData gets compsize starting at the uncompressed size and
                // leaves the compressed size in it; cache.CRC is also passed by ref.
                lock (cache)
                {
                    int compsize = cache.Size;
                    byte[] compdat = CompressData(cache.Data, entry.DBFilename, ref compsize, "<compression-password>", ref cache.CRC);
                    Priletra.life.data.EntityClasses.DokumenteMeta metadata = null;
                    int pathid;
                    Priletra.life.data.EntityClasses.Dokumente doc;
                    using (Priletra.life.data.QlDataContext ctx = NewDataContext("AddFile", dbConnectionString, false))
                    {
                        // Works out the directory row for the new document. Database entries and
                        // special libraries supply their own ID. A library supplies its level-1,
                        // non-deleted root path, where more or fewer than one match throws. Entry
                        // directories are resolved by GetEntryPathID.
                        if (entry.Parent is QLDbEntry || entry.Parent is QLSpecialLibEntry)
                        {
                            pathid = entry.Parent.ID.Value;
                        }
                        else if (entry.Parent is QLLibEntry)
                        {
                            pathid = ctx.DokumentPfade.OfType<data.EntityClasses.DokumentPfade>().Where(x => x.DokumentkategorienId == ((QLLibEntry)entry.Parent).ID.Value && x.L == 1 && x.TechDaten.Geloescht == false).Select(x => x.ID).Single();
                        }
                        else if (entry.Parent is QLEntryDirEntry)
                        {
                            pathid = this.GetEntryPathID(ctx, entry.Parent);
                        }
                        else
                        {
                            throw new Exception("Verzeichnis ist kein Datenbankverzeichnis");
                        }
                        // An existing, non-deleted document with the same name in the same path is
                        // reused rather than duplicated; the name test goes through
                        // Operators.CompareString with text comparison off.
                        doc = ctx.Dokumente.Where(x => x.PfadId == (pathid) && Operators.CompareString(x.Bezeichnung, entry.DBFilename, false) == 0 && x.TechDaten.Geloescht == false).FirstOrDefault();
                        if (doc != null) // Already exists
                        {
                            // Only the first non-deleted metadata row of an existing document
                            // gives the base version and the CRC and size to compare.
                            metadata = ctx.DokumenteMeta.Where(x => x.DokumentID == doc.ID && x.TechDaten.Geloescht == false).FirstOrDefault();
                        }
                        DateTime timestamp = ctx.ExecuteStoreQuery<DateTime>("SELECT CURRENT_TIMESTAMP").First();
                        Priletra.life.data.EntityClasses.Dokumente document;
                        if (doc == null) // New document
                        {
                            doc = new data.EntityClasses.Dokumente();
                            document = doc;
                            document.TechDaten = new data.ValueTypeClasses.TechDatenType() { ErstelltDatum = timestamp, ErstelltUser = Kürzel, GeaendertDatum = timestamp, GeaendertUser = Kürzel };
                            document.Bezeichnung = entry.DBFilename;
                            if (!UnknownTypID.HasValue)
                            {
                                lock (this)
                                {
                                    // Checked again inside the lock so two threads that both saw
                                    // no value do not each create the type.
                                    if (!UnknownTypID.HasValue)
                                    {
#pragma warning disable CS8629 // Nullable-Wert kann NULL sein.
                                        UnknownTypID = ctx.Dokumententypen.Where(x => x.TechDaten.Geloescht == false && Operators.CompareString(x.Bezeichnung, "[intern] Typ(Unbekannt)", false) == 0).Select(x => x.Id).Cast<int?>().FirstOrDefault();
#pragma warning restore CS8629 // Nullable-Wert kann NULL sein.
                                        // Creates the type when none exists, with wildcard
                                        // extensions and user SYS. Saving at once assigns its Id;
                                        // the new document is not added until later, so it is not
                                        // part of that save.
                                        if (UnknownTypID == null || UnknownTypID.HasValue == false)
                                        {
                                            var dbtype = new Priletra.life.data.EntityClasses.Dokumententypen();
                                            dbtype.Bezeichnung = "[intern] Typ(Unbekannt)";
                                            dbtype.Dateierweiterungen = "*";
                                            dbtype.MandantenId = MandantID;
                                            dbtype.TechDaten = new data.ValueTypeClasses.TechDatenType() { ErstelltUser = "SYS", ErstelltDatum = timestamp };
                                            ctx.Dokumententypen.AddObject(dbtype);
                                            ctx.SaveData();
                                            UnknownTypID = dbtype.Id;
                                        }
                                    }
                                }
                            }
                            document.DokumententypId = UnknownTypID.Value;
                            document.PfadId = pathid;
                            document.Status = 0;
                            document = null;
                            ctx.Dokumente.AddObject(doc);
                        }
                        // An existing version of 3 gives 4; a new document, or one without
                        // metadata, gives 1.
                        var version = (metadata?.Version ?? 0) + 1;
                        Priletra.life.data.EntityClasses.DokumenteMeta md;
                        // Same CRC and same size means no new version row. Example: resaving
                        // unchanged content adds nothing, yet the document is still saved and
                        // logged, and the cache takes its times from the stored metadata.
                        if (metadata == null || metadata.CRCwert != cache.CRC || metadata.Groesse != cache.Size)
                        {
                            metadata = new data.EntityClasses.DokumenteMeta();
                            var dokdata = new data.EntityClasses.DokumenteDaten();
                            metadata.ArbeitsbereichHost = Environment.MachineName;
                            metadata.ArbeitsbereichDomain = Environment.UserDomainName;
                            metadata.ArbeitsbereichUsername = Environment.UserName;
#pragma warning disable CS8604 // Verweis auf ein mögliches NULL-Argument.
                            metadata.ArbeitsbereichPath = Path.GetDirectoryName(entry.Pfad);
#pragma warning restore CS8604 // Verweis auf ein mögliches NULL-Argument.
                            metadata.ArbeitsbereichFilename = entry.FileName;
                            metadata.CRCwert = cache.CRC;
                            metadata.Groesse = cache.Size;
                            metadata.GroesseCompressed = compsize;
                            metadata.Version = version;
                            md = metadata;
                            cache.Version = version;
                            md.TechDaten = new data.ValueTypeClasses.TechDatenType() { ErstelltDatum = entry.LastWriteTime, ErstelltUser = Kürzel, GeaendertDatum = entry.LastAccessTime, GeaendertUser = Kürzel };
                            md.Daten = dokdata;
                            md.Dokument = doc;
                            dokdata.Daten = compdat;
                            dokdata.Metadaten = metadata;
                            Priletra.life.data.EntityClasses.Dokumente doc2 = doc;
                            doc2.Metadaten.Add(metadata);
                            // Replaces the document's change data, so an existing document gets
                            // the file's creation time as ErstelltDatum.
                            doc2.TechDaten = new data.ValueTypeClasses.TechDatenType() { ErstelltDatum = entry.CreationTime, ErstelltUser = Kürzel, GeaendertDatum = entry.LastWriteTime, GeaendertUser = Kürzel };
                            ctx.DokumenteMeta.AddObject(metadata);
                            ctx.DokumenteDaten.AddObject(dokdata);
                        }
                        // The first save assigns doc.ID, which the log text below needs; the
                        // second save writes that log row.
                        ctx.SaveData(false);
                        ctx.Log.AddObject(new data.EntityClasses.Log() { Datum = timestamp, Details = "NorsaZa Add(File):" + entry.FileName + "(" + doc.ID.ToString() + ")" });
                        this.Mandant.Log.AddLogEntry("[Database]" + "\t" + "Add new file" + " " + entry.FileName);
                        ctx.SaveData(false);
                    }
                    // Written back only after every save succeeded, so a failure leaves the old
                    // IDs and times in the cache and the entry.
                    cache.ID = doc.ID;
                    entry.ID = doc.ID;
                    cache.LetztesSpeichern = metadata.TechDaten.ErstelltDatum;
                    cache.LetzterUserZugriff = metadata.TechDaten.ErstelltDatum;
                    entry.LastWriteTime = metadata.TechDaten.ErstelltDatum;
                    entry.LastAccessTime = metadata.TechDaten.ErstelltDatum;
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Error path: the file name and the full exception text go into the client log.
                this.Mandant.Log.AddLogEntry("Error adding file: " + entry.FileName + Environment.NewLine + ex.ToString());
                DatenCache.CacheLog.AddLogEntry("Error adding file: " + ex.ToString());
                MainWindow.AddError(this.Mandant, "Hinzufügen der Datei in der Datenbank: " + entry.FileName, 60, ex);
            }
            return false;
        }
    }
}
