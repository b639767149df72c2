/*
 * Creates the shared database connection, builds Entity Framework contexts on it, and moves a
 * document record from one folder path to another inside one transaction. NewDataContext
 * normalizes the connection string with GetConnectionstring, gets a fresh SqlConnection from
 * GetEntityConnection and wraps it in a QlDataContext through DataContextOptions.
 * GetEntityConnection overwrites the static _EntityConnection and raises EntityConnection_Changed.
 * An instance keeps the connection string and the Mandant from its constructor, and MoveFile uses
 * them to open its own context for each call. The user acronym written into change records is a
 * static value shared by every instance.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Persistence;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Data.Common;
using Microsoft.EntityFrameworkCore;
using System.Data.Sql;
using Microsoft.Data.SqlClient;
using System.Linq;
using static Priletra.life.drive.MainWindow;
using static Priletra.life.drive.QLDbInterface;

namespace Priletra.life.drive
{
    public partial class QLDbInterface
    {
        internal delegate void EntityConnection_ChangingEventHandler(DbConnection conn);

        internal delegate void EntityConnection_ChangedEventHandler(DbConnection conn);

        /// <summary>
        /// SetEntityConnection raises this with the connection that is about to be replaced, before
        /// the new one is assigned.
        /// </summary>
        internal static event EntityConnection_ChangingEventHandler EntityConnection_Changing
        {
            add
            {
                EntityConnection_ChangingEvent += value;
            }
            remove
            {
                EntityConnection_ChangingEvent -= value;
            }
        }

        /// <summary>
        /// GetEntityConnection and SetEntityConnection both raise this with the new connection,
        /// after _EntityConnection has been assigned.
        /// </summary>
        internal static event EntityConnection_ChangedEventHandler EntityConnection_Changed
        {
            add
            {
                EntityConnection_ChangedEvent += value;
            }
            remove
            {
                EntityConnection_ChangedEvent -= value;
            }
        }

        /// <summary>
        /// Every call creates a new, closed SqlConnection and overwrites the shared static
        /// _EntityConnection; only Changed is raised here, not Changing.
        /// </summary>
        internal static DbConnection GetEntityConnection(string ConnectionString)
        {
            QLDbInterface._EntityConnection = new SqlConnection(ConnectionString);
            // Copying the delegate to a local before the null check stops a subscriber removed in
            // between from causing a call on null.
            EntityConnection_ChangedEventHandler entityConnection_ChangedEvent = QLDbInterface.EntityConnection_ChangedEvent;
            if (entityConnection_ChangedEvent != null)
            {
                entityConnection_ChangedEvent(QLDbInterface._EntityConnection);
            }
            return QLDbInterface._EntityConnection;
        }

        /// <summary>
        /// Listeners get the old connection through Changing before it is replaced, then the new
        /// one through Changed.
        /// </summary>
        internal static void SetEntityConnection(string ConnectionString, DbConnection value)
        {
            EntityConnection_ChangingEventHandler entityConnection_ChangingEvent = QLDbInterface.EntityConnection_ChangingEvent;
            if (entityConnection_ChangingEvent != null)
            {
                entityConnection_ChangingEvent(QLDbInterface._EntityConnection);
            }
            QLDbInterface._EntityConnection = value;
            EntityConnection_ChangedEventHandler entityConnection_ChangedEvent = QLDbInterface.EntityConnection_ChangedEvent;
            if (entityConnection_ChangedEvent != null)
            {
                entityConnection_ChangedEvent(QLDbInterface._EntityConnection);
            }
        }


        /// <summary>
        /// Rebuilds the given string with pooling off, multiple active result sets on and a fixed
        /// application name; other keys pass through, written in the builder's normalized names.
        /// Unknown keywords make the builder throw ArgumentException.
        /// </summary>
        public static string GetConnectionstring(string ConnectionString)
        {
            SqlConnectionStringBuilder sqlConnectionStringBuilder = new SqlConnectionStringBuilder();
            sqlConnectionStringBuilder.ConnectionString = ConnectionString;
            // With pooling off, closing a connection ends its session instead of returning it to a
            // pool.
            sqlConnectionStringBuilder.Pooling = false;
            // Lets several readers stay open at the same time on one connection.
            sqlConnectionStringBuilder.MultipleActiveResultSets = true;
            sqlConnectionStringBuilder.ApplicationName = "Priletra.drive";
            return sqlConnectionStringBuilder.ConnectionString;
        }





        /// <summary>
        /// The options every context of this program is built with, on the connection that
        /// GetEntityConnection made.
        /// </summary>
        internal static Func<DbConnection, DbContextOptions<QlDataContext>> DataContextOptions = connection => new DbContextOptionsBuilder<QlDataContext>().UseSqlServer(connection).Options;

        /// <summary>
        /// Builds a new SqlConnection from the normalized string and installs it as the shared
        /// connection, which raises EntityConnection_Changed. It then hands that connection to a
        /// new context built with DataContextOptions. The caller disposes the returned context, as
        /// MoveFile does with a using block.
        /// </summary>
        public static QlDataContext NewDataContext(string ContainerName, string ConnectionString, bool NoDebugLog = false)
        {
            lock (ConnectionString)
            {
                DbConnection ent = QLDbInterface.GetEntityConnection(QLDbInterface.GetConnectionstring(ConnectionString));
                QlDataContext qlDataContext = new QlDataContext(DataContextOptions(ent));
                // Lazy loading is off, so related data is only there when a query loads it
                // explicitly.
                qlDataContext.ChangeTracker.LazyLoadingEnabled = false;
                return qlDataContext;
            }
        }

        /// <summary>
        /// Reads and writes a static value, so setting it on one instance changes the acronym for
        /// all of them; MoveFile stores it as the changing user.
        /// </summary>
        public string Kürzel
        {
            get
            {
                return CommonValueTypeBase.UserAcronym;
            }
            set
            {
                CommonValueTypeBase.UserAcronym = value;
            }
        }

        public string dbName
        {
            get
            {
                return this.currentdb.Info.Databasename;
            }
        }

        public QLDbInterface(DbInfoDatabases dbinfo, MandantViewModel Mandant)
        {
            UnknownTypID = null;
            _HasFreeSpaceWarningLast = DateAndTime.Now.AddMinutes(-2.0);
            _FreeSpaceWarningLast = DateAndTime.Now.AddMinutes(-2.0);
            currentdb = Datenbanken[dbinfo];
            MandantID = Mandant.MandantId;
            this.Mandant = Mandant;
            this.dbConnectionString = dbinfo.ConnectionString;
        }

        /// <summary>
        /// Returns 0 when the document was moved, 2 when it no longer sits under the resolved
        /// source path, and 88 after logging any exception. Database and special library parents
        /// carry a path ID directly. A library parent carries a category ID, mapped to the
        /// non-deleted path with that category and L equal to 1. Directory parents go through
        /// GetEntryPathID.
        /// </summary>
        public uint MoveFile(QLEntry entry, QLEntry SourceParent, QLEntry TargetParent)
        {
            try
            {
                int SourcePathID;
                int entryId = entry.ID.Value;
                using (QlDataContext conn = NewDataContext("MoveFile", this.dbConnectionString, false))
                {
                    lock (conn.Connection)
                    {
                        // Nothing is committed until t.Commit at the end. Leaving the block early,
                        // by returning 2 or by an exception, disposes the transaction uncommitted,
                        // and the database rolls it back.
                        using (DbTransaction t = AtomicTransaction(conn))
                        {
                            // The timestamp comes from the database server, so the change date and
                            // the log date share one server time rather than the client clock.
                            DateTime now = conn.ExecuteStoreQuery<DateTime>("SELECT CURRENT_TIMESTAMP", new object[0]).First<DateTime>();
                            if (SourceParent is QLDbEntry || SourceParent is QLSpecialLibEntry)
                            {
                                SourcePathID = SourceParent.ID.Value;
                            }
                            else if (SourceParent is QLLibEntry)
                            {
                                // Single throws if there is no such path or more than one, which
                                // ends in the catch block and returns 88.
                                SourcePathID = (from x in conn.DokumentPfade.OfType<DokumentPfade>()
                                                where x.DokumentkategorienId == SourceParent.ID.Value && x.L == 1 && !x.TechDaten.Geloescht
                                                select x.ID).Single<int>();
                            }
                            else if (SourceParent is QLEntryDirEntry)
                            {
                                SourcePathID = GetEntryPathID(conn, SourceParent);
                            }
                            else
                            {
                                // Any other kind of parent aborts the move; the exception is
                                // caught below and yields 88.
                                throw new Exception("Das Verzeichnis von dem aus Verschoben werden soll ist kein Datenbankverzeichnis");
                            }
                            int TargetPathId;
                            if (TargetParent is QLDbEntry || TargetParent is QLSpecialLibEntry)
                            {
                                TargetPathId = TargetParent.ID.Value;
                            }
                            else if (TargetParent is QLLibEntry)
                            {
                                TargetPathId = (from x in conn.DokumentPfade.OfType<DokumentPfade>()
                                                where x.DokumentkategorienId == TargetParent.ID.Value && x.L == 1 && !x.TechDaten.Geloescht
                                                select x.ID).Single<int>();
                            }
                            else if (TargetParent is QLEntryDirEntry)
                            {
                                TargetPathId = GetEntryPathID(conn, TargetParent);
                            }
                            else
                            {
                                throw new Exception("Das Verzeichnis in das Verschoben werden soll ist kein Datenbankverzeichnis");
                            }
                            Dokumente dku = (from x in conn.Dokumente
                                             where x.ID == entryId
                                             select x).Single<Dokumente>();
                            // If the stored path differs from the resolved source, for example 15
                            // while SourcePathID is 12, the method returns 2. The uncommitted
                            // transaction is then discarded and nothing changes.
                            if (dku.PfadId != SourcePathID)
                            {
                                return 2U;
                            }
                            dku.PfadId = TargetPathId;

                            dku.TechDaten.GeaendertDatum = now;
                            dku.TechDaten.GeaendertUser = Kürzel;

                            // The path change is saved first; the log row is added and saved in a
                            // second round inside the same transaction, so Commit makes both
                            // visible together.
                            conn.SaveData(false);



                            // Details read like "NorsaZa Move(File):Inbox(12) -> Archive(34)",
                            // with names from the parents' FileName and IDs from the resolved
                            // paths.
                            conn.Log.AddObject(new Log
                            {
                                Datum = now,
                                Details = string.Concat(new string[]
                                {
                                    "NorsaZa Move(File):",
                                    SourceParent.FileName,
                                    "(",
                                    SourcePathID.ToString(),
                                    ") -> ",
                                    TargetParent.FileName,
                                    "(",
                                    TargetPathId.ToString(),
                                    ")"
                                })
                            });
                            // This in-memory log line is written before Commit, so it exists even
                            // if Commit then fails.
                            Mandant.Log.AddLogEntry("[Database]\tMove directory " + SourceParent.FileName + " -> " + TargetParent.FileName);
                            conn.SaveData(false);
                            t.Commit();
                        }
                    }
                }
                return 0U;
            }
            catch (Exception y)
            {
                // SetProjectError and ClearProjectError keep the Visual Basic Err object in step
                // with this handler. The error goes to the cache log and is reported for the
                // Mandant with code 80 before 88 is returned.
                ProjectData.SetProjectError(y);
                Exception ex = y;
                DatenCache.CacheLog.AddLogEntry("Error moving file: " + ex.ToString());
                AddError(Mandant, "Verschieben der Datei in der Datenbank: " + entry.FileName, 80, ex);
                ProjectData.ClearProjectError();
                return 88U;
            }
        }
    }
}
