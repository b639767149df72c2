/*
 * Compares the in-memory children of one library directory with the database and reports, as a
 * list of changes, which known child directories and documents were removed or edited since a
 * given time and which new ones appeared. Directories are rows of DokumentPfade arranged as nested
 * sets (L/R bounds), and each checked directory owns one container row at L = 1. Documents belong
 * to a directory when their PfadId is that container's ID. The whole comparison runs inside one
 * transaction on a fresh data context, and any failure is logged and returned in the result rather
 * than thrown.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.drive;

public partial class QLDbInterface
{
    /// <summary>
    /// Returns a CheckChildrenObject whose Changes list holds Removed, Edited and Added entries.
    /// LastCheck is compared with the database's change and creation dates, so it should come from
    /// the same clock as those dates.
    /// </summary>
    public QLDbInterface.CheckChildrenObject CheckChildren(QLLibEntry Dir, DateTime LastCheck)
    {
        // Both times start as the local clock. LastCheckDbTime is later replaced by the database
        // time, but it keeps the local value if an exception is thrown before that query runs.
        var CheckChildrenObject = new CheckChildrenObject()
        {
            LastCheckTime = DateAndTime.Now,
            LastCheckDbTime = DateAndTime.Now
        };

        try
        {
            // These arrays snapshot which children the caller already knows, so the database
            // results can be split into removed, edited and new entries.
            int[] OldDirectoryIds;
            int[] OlddocumentsIds;

            // The lock keeps Children from changing while both snapshots are taken. Entries
            // flagged as new or without an ID are skipped, so they are never reported as removed
            // or edited.
            lock ( Dir.Children )
            {
                // find all known directories
                OldDirectoryIds = (from x in Dir.Children.OfType<QLDbEntry>()
                    where x.IsDirectory && x.NewEntry == false && x.ID != null
                    select x.ID.Value).ToArray();

                // find all known documents
                OlddocumentsIds = (from x in Dir.Children.OfType<QLDbEntry>()
                    where x.IsDirectory == false && x.NewEntry == false && x.ID != null
                    select x.ID.Value).ToArray();
            }

            // The context is disposed in the finally block below, even when a query or the commit
            // throws.
            var ctx = NewDataContext("CheckChildren", dbConnectionString, false);
            try
            {
                // if the checked directory don't exist in the DB yet (new directory) ...
                // ... create a container for it
                lock( ctx.Connection )
                {
                    // The container lookup and insert, all change queries and the commit share
                    // this one transaction, so they all work on the same database state.
                    using ( var dbTransact = AtomicTransaction( ctx ) )
                    {
                        // ==== Verzeichniscontainer erzeugen
                        int? DokumentPfadenContainerPfadId;
                        // Finds the live container row for this directory's category.
                        // SingleOrDefault throws if more than one such row exists, and
                        // Dir.ID.Value throws if the directory has no ID; both end up in the catch
                        // block.
                        DokumentPfadenContainerPfadId = ctx.DokumentPfade.Where(x => x.DokumentkategorienId == Dir.ID.Value && x.L == 1 && x.TechDaten.Geloescht == false).Select(x => x.ID).SingleOrDefault();

                        // No matching row yields 0 from SingleOrDefault rather than null, so both
                        // values mean the container is missing.
                        if ( DokumentPfadenContainerPfadId == null || DokumentPfadenContainerPfadId == 0 )
                        {
                            // container not created yet, creating...
                            var withBlock = new DokumentPfade();
                            withBlock.Bezeichnung = Dir.FileName;
                            withBlock.DokumentkategorienId = Dir.ID.Value;
                            // L = 1 and R = 2 form an empty nested-set node, so a newly created
                            // container encloses no paths yet and the new-directory query below
                            // finds none.
                            withBlock.L = 1; // container level always 1
                            withBlock.R = 2; // right always 2
                            withBlock.TechDaten = new TechDatenType();
                            {
                                var withBlock1 = withBlock.TechDaten;
                                withBlock1.ErstelltDatum = DateAndTime.Now;
                                withBlock1.ErstelltUser = Kürzel;
                            }

                            ctx.DokumentPfade.AddObject( withBlock );
                            // Saving before reading the ID is needed because the database assigns
                            // the key on insert.
                            ctx.SaveData();

                            DokumentPfadenContainerPfadId = withBlock.ID; // save the ID of the container
                        }

                        // ==== /verzeichniscontainner erzeugen

                        // aktuelle Zeit auslesen 
                        CheckChildrenObject.LastCheckDbTime = ctx.ExecuteStoreQuery<DateTime>("SELECT CURRENT_TIMESTAMP").First();

                        // ==== deteted directories ====
                        {
                            // A known directory counts as removed if its row is deleted, if the
                            // container of its category no longer encloses it, or if a live path
                            // lies between the container and it, meaning it is no longer a direct
                            // child. Example: container L=1 R=10, A L=2 R=5, B L=3 R=4; B is
                            // removed because A lies between.
                            int[] RemovedDir = (from x in ctx.DokumentPfade
                                where OldDirectoryIds.Contains( x.ID ) &&
                                      ( x.TechDaten.Geloescht == true ||
                                        !ctx.DokumentPfade.Any( y => y.ID == DokumentPfadenContainerPfadId.Value && y.L < x.L && y.R > x.R && y.DokumentkategorienId == x.DokumentkategorienId ) ||
                                        ( from pfad in ctx.DokumentPfade
                                          join parent in ctx.DokumentPfade on pfad.DokumentkategorienId equals parent.DokumentkategorienId
                                          where parent.ID == DokumentPfadenContainerPfadId.Value && parent.L < pfad.L && parent.R > pfad.R &&
                                                pfad.L < x.L && pfad.R > x.R && pfad.TechDaten.Geloescht == false
                                          select pfad ).Any() )
                                select x.ID).ToArray();

                            CheckChildrenObject.Changes.AddRange(from x in RemovedDir
                                select new CheckChildrenChange()
                                {
                                    Mode = CheckChildrenChange.Modus.Removed,
                                    ID = x 
                                });

                            // Dropping removed IDs here keeps the later edited-directory query
                            // from reporting the same directory a second time as edited.
                            OldDirectoryIds = OldDirectoryIds.Where( x => !RemovedDir.Contains( x ) ).ToArray();
                        }

                        // ==== changed directories ====
                        {
                            // Only live directories changed after LastCheck are reported. A
                            // directory whose GeaendertDatum is null does not pass the comparison.
                            var query = ctx.DokumentPfade.Where( x => OldDirectoryIds.Contains( x.ID ) && x.TechDaten.Geloescht == false && x.TechDaten.GeaendertDatum.Value > LastCheck );
                            var changedDirs = query.Select( x => new
                            {
                                x.ID, 
                                x.Bezeichnung, 
                                CreateTime = x.TechDaten.ErstelltDatum,
                                LastAccess = x.TechDaten.GeaendertDatum
                            }).ToArray();

                            CheckChildrenObject.Changes.AddRange(from x in changedDirs
                                select new CheckChildrenChange()
                                {
                                    // Directories have no separate write time, so both access and
                                    // write dates carry the change date.
                                    Mode = CheckChildrenChange.Modus.Edited,
                                    IsDirectory = true,
                                    ID = x.ID,
                                    Bezeichnung = x.Bezeichnung,
                                    CreateDate = x.CreateTime,
                                    LastAccessDate = x.LastAccess,
                                    LastWriteDate = x.LastAccess
                                });

                            // neue Verzeichnisse direkt unterhalb des Containers
                            var query2 = from pfad in ctx.DokumentPfade
                                join parent in ctx.DokumentPfade on pfad.DokumentkategorienId equals parent.DokumentkategorienId
                                where parent.ID == DokumentPfadenContainerPfadId.Value && pfad.TechDaten.Geloescht == false &&
                                      parent.L < pfad.L && parent.R > pfad.R && !OldDirectoryIds.Contains( pfad.ID ) &&
                                      !ctx.DokumentPfade.Any( x => x.DokumentkategorienId == parent.DokumentkategorienId && x.TechDaten.Geloescht == false &&
                                                                   parent.L < x.L && x.L < pfad.L && parent.R > x.R && x.R > pfad.R )
                                select new
                                {
                                    pfad.ID, 
                                    pfad.Bezeichnung, 
                                    CreateTime = pfad.TechDaten.ErstelltDatum, 
                                    LastAccess = pfad.TechDaten.GeaendertDatum
                                };

                            // A new directory is a live path inside the container, not already
                            // known, with no live path nested between the container and it.
                            // Sorting by Bezeichnung sets the order of the Added entries.
                            var newDirs = query2.OrderBy( x => x.Bezeichnung ).ToArray();

                            CheckChildrenObject.Changes.AddRange(from x in newDirs
                                select new CheckChildrenChange()
                                {
                                    Mode = CheckChildrenChange.Modus.Added,
                                    IsDirectory = true,
                                    ID = x.ID,
                                    Bezeichnung = x.Bezeichnung,
                                    CreateDate = x.CreateTime,
                                    LastAccessDate = x.LastAccess,
                                    LastWriteDate = x.LastAccess
                                });
                        }

                        // ==== deteted documents ====
                        {
                            int[] docids;
                            // A known document is removed when its row is deleted or it now points
                            // at a path other than this directory's container, such as after a
                            // move.
                            docids = ctx.Dokumente.Where( x => OlddocumentsIds.Contains( x.ID ) &&
                                                                   (x.TechDaten.Geloescht == true ||
                                                                    x.PfadId != DokumentPfadenContainerPfadId.Value) ).Select( x => x.ID ).ToArray();

                            CheckChildrenObject.Changes.AddRange(from x in docids
                                select new CheckChildrenChange()
                                {
                                    Mode = CheckChildrenChange.Modus.Removed,
                                    IsDirectory = false,
                                    ID = x
                                });

                            // As with directories, removed IDs are taken out so that none of them
                            // is reported again as edited.
                            OlddocumentsIds = OlddocumentsIds.Where( x => !docids.Contains( x ) ).ToArray();
                        }

                        {
                            // vorhandene, veränderte, Metadaten
                            var query2 = from x in ctx.Dokumente
                                where OlddocumentsIds.Contains( x.ID ) && x.TechDaten.Geloescht == false
                                select new
                                {
                                    // meta is the newest live metadata row, chosen by the highest
                                    // Version, and it supplies the write time and size.
                                    d = x,
                                    meta = x.Metadaten.Where( y => y.TechDaten.Geloescht == false ).OrderByDescending( y => y.Version ).FirstOrDefault()
                                };

                            // A document counts as edited when it has live metadata and its own
                            // change date is after LastCheck, or when its newest metadata was
                            // created after LastCheck.
                            var query3 = from x in query2
                                where ( x.meta != null && x.d.TechDaten.GeaendertDatum.Value > LastCheck ) ||
                                      x.meta.TechDaten.ErstelltDatum > LastCheck
                                select new
                                {
                                    x.d.ID,
                                    x.d.Bezeichnung,
                                    CreateTime = x.d.TechDaten.ErstelltDatum,
                                    LastAccess = x.d.TechDaten.GeaendertDatum,
                                    LastWrite = x.meta.TechDaten.ErstelltDatum,
                                    Size = x.meta.Groesse
                                };

                            var changedDocs = query3.ToArray();

                            CheckChildrenObject.Changes.AddRange(from x in changedDocs
                                select new CheckChildrenChange()
                                {
                                    // LastWriteDate comes from the metadata creation time, while
                                    // LastAccessDate is the document's own change date.
                                    Mode = CheckChildrenChange.Modus.Edited,
                                    IsDirectory = false,
                                    ID = x.ID,
                                    Bezeichnung = x.Bezeichnung,
                                    CreateDate = x.CreateTime,
                                    LastAccessDate = x.LastAccess,
                                    LastWriteDate = x.LastWrite,
                                    Size = x.Size
                                });

                            // neu hinzugefügte documente ermitteln
                            var query4 = from x in ctx.Dokumente
                                where x.PfadId == DokumentPfadenContainerPfadId.Value && !OlddocumentsIds.Contains( x.ID ) && x.TechDaten.Geloescht == false
                                select new
                                {
                                    // New documents are live rows in this directory's container
                                    // that the caller does not know yet.
                                    d = x,
                                    meta = x.Metadaten.Where( y => y.TechDaten.Geloescht == false ).OrderByDescending( y => y.Version ).FirstOrDefault()
                                };

                            // Documents without any live metadata are left out, so they are not
                            // reported as added until metadata exists.
                            var query5 = from x in query4
                                where x.meta != null
                                select new
                                {
                                    x.d.ID,
                                    x.d.Bezeichnung,
                                    CreateTime = x.d.TechDaten.ErstelltDatum,
                                    LastAccess = x.d.TechDaten.GeaendertDatum,
                                    LastWrite = x.meta.TechDaten.ErstelltDatum,
                                    Size = x.meta.Groesse
                                };

                            // Sorting by Bezeichnung fixes the order of the Added entries, as for
                            // directories.
                            var newDocs = query5.OrderBy( x => x.Bezeichnung ).ToArray();

                            CheckChildrenObject.Changes.AddRange(from x in newDocs
                                select new CheckChildrenChange()
                                {
                                    Mode = CheckChildrenChange.Modus.Added,
                                    IsDirectory = false,
                                    ID = x.ID,
                                    Bezeichnung = x.Bezeichnung,
                                    CreateDate = x.CreateTime,
                                    LastAccessDate = x.LastAccess,
                                    LastWriteDate = x.LastWrite,
                                    Size = x.Size
                                });
                        }

                        // Commit is reached only if every query above succeeded. On an exception
                        // it is skipped, and the using block disposes the transaction.
                        dbTransact.Commit();
                    }
                }
            }
            finally
            {
                // Disposal runs whether the work succeeded or threw, so the connection is released
                // before the catch block runs.
                if ( ctx != null ) ctx.Dispose();
            }
        }
        catch( Exception ex )
        {
            // The Visual Basic runtime error state is set only while the error is logged and then
            // cleared again.
            ProjectData.SetProjectError(ex);
            DatenCache.CacheLog.AddLogEntry( "Error check children: " + ex );
            // Changes may already hold entries added before the failure, so callers should check
            // LastError before applying them.
            CheckChildrenObject.LastError = ex;
            ProjectData.ClearProjectError();
        }

        // The object is returned in every case, with LastError left unset when the whole check
        // succeeded.
        return CheckChildrenObject;
    }
}
