/*
 * Compares a directory's cached list of children with the database and returns the differences as
 * removed, edited and added entries. CheckChildren first copies the IDs of the directory's already
 * stored children while it holds locks on the entry and its child collection. It then runs every
 * query in one data context against those copied arrays. Subdirectories are found through
 * nested-set bounds L and R within the same DokumentkategorienId, and files through their PfadId.
 * IDs found to be removed are dropped from the copy before the edited checks, so no entry is
 * reported as both removed and edited. Errors are logged and returned in the result instead of
 * being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable
namespace Priletra.life.drive
{

    public partial class QLDbInterface
    {

        /// <summary>
        /// Changes are appended in a fixed order: removed directories, edited directories, added
        /// directories, removed files, edited files, added files. LastCheck is compared with a
        /// strict greater-than, so a change stamped exactly at LastCheck is not reported as edited.
        /// </summary>
        public CheckChildrenObject CheckChildren(QLDbEntry Dir, DateTime LastCheck)
        {
            checked
            {
                var lastCheck = LastCheck;
                // Both times start from the local clock. LastCheckDbTime is replaced by the server
                // timestamp once the connection works, so after an early failure it still holds
                // local time.
                var changes = new CheckChildrenObject { LastCheckTime = Microsoft.VisualBasic.DateAndTime.Now, LastCheckDbTime = Microsoft.VisualBasic.DateAndTime.Now };
                try
                {
                    int dirId;
                    var dirs = new
                    {
                        Ids = Array.Empty<int>(),
                        Files = Array.Empty<int>()
                    };
                    // The locks are taken in the order Dir, then Dir.Children. Children flagged
                    // NewEntry or lacking an ID are left out of both arrays, so they are never
                    // reported as removed or edited.
                    lock (Dir)
                    {
                        // If Dir has no ID, reading Value throws InvalidOperationException. The
                        // catch below handles it, and the result comes back with no changes and
                        // LastError set.
                        dirId = Dir.ID.Value;
                        lock (Dir.Children)
                        {
                            // The arrays are copies, so the database queries below run without
                            // holding either lock.
                            dirs = new
                            {
                                Ids = (from x in Dir.Children.OfType<QLDbEntry>()
                                       where x.IsDirectory && !x.NewEntry && x.ID is not null
                                       select x.ID.Value).ToArray(),
                                Files = (from x in Dir.Children.OfType<QLDbEntry>()
                                         where (!x.IsDirectory && !x.NewEntry && x.ID is not null)
                                         select x.ID.Value).ToArray()
                            };
                        }
                    }
                    using (var db = NewDataContext("CheckChildren", dbConnectionString, false))
                    {
                        // Reads the current time from the database server, so the result carries a
                        // timestamp taken from the server's clock rather than the client's.
                        changes.LastCheckDbTime = db.ExecuteStoreQuery<DateTime>("SELECT CURRENT_TIMESTAMP").First();

                        // all existing directories in qlfs database that are deleted or no longer direct children
                        var removedDirs = (from x in db.DokumentPfade
                                           where dirs.Ids.Contains(x.ID) &&
                                                 (x.TechDaten.Geloescht == true ||
                                                  !db.DokumentPfade.Any(y => y.ID == dirId && y.L < x.L && y.R > x.R && y.DokumentkategorienId == x.DokumentkategorienId) ||
                                                  (from pfad in db.DokumentPfade
                                                   join parent in db.DokumentPfade on pfad.DokumentkategorienId equals parent.DokumentkategorienId
                                                   where parent.ID == dirId &&
                                                         parent.L < pfad.L && parent.R > pfad.R &&
                                                         pfad.L < x.L && pfad.R > x.R &&
                                                         pfad.TechDaten.Geloescht == false
                                                   select new { pfad, parent }).Any())
                                           select x.ID).ToArray();
                        // A known directory counts as removed when it is deleted, when it is no
                        // longer nested inside dirId, or when a non-deleted directory lies between
                        // them. Example: parent L=1,R=10, A L=2,R=5, B L=3,R=4. B is not a direct
                        // child while A exists. If A is deleted, B becomes a direct child.
                        changes.Changes.AddRange((from id in removedDirs
                                                  select new CheckChildrenChange { Mode = CheckChildrenChange.Modus.Removed, ID = id }).ToArray());
                        // update directory pointer without removed subdirectories
                        dirs = new
                        {
                            Ids = dirs.Ids.Where((Func<int, bool>)(x => !removedDirs.Contains(x))).ToArray(),
                            Files = dirs.Files
                        };

                        // all existing dirctories in qlfs database that where edited after last check
                        var editeddirs = (from x in db.DokumentPfade.Where(x => dirs.Ids.Contains(x.ID) && x.TechDaten.Geloescht == false && x.TechDaten.GeaendertDatum.Value > lastCheck)
                                          select new { ID = x.ID, Bezeichnung = x.Bezeichnung, CreateTime = x.TechDaten.ErstelltDatum, LastAccess = x.TechDaten.GeaendertDatum }).ToArray();
                        // Directories have no separate write time, so LastAccessDate and
                        // LastWriteDate both take GeaendertDatum.
                        changes.Changes.AddRange((from x in editeddirs
                                                 select new CheckChildrenChange { Mode = CheckChildrenChange.Modus.Edited, IsDirectory = true, ID = x.ID, Bezeichnung = x.Bezeichnung, CreateDate = x.CreateTime, LastAccessDate = x.LastAccess, LastWriteDate = x.LastAccess }).ToArray());

                        // new subdirs
                        var newsubdirs = (from pfad in db.DokumentPfade
                                          join parent in db.DokumentPfade on pfad.DokumentkategorienId equals parent.DokumentkategorienId
                                          where parent.ID == dirId &&
                                                pfad.TechDaten.Geloescht == false &&
                                                parent.L < pfad.L && parent.R > pfad.R &&
                                                !dirs.Ids.Contains(pfad.ID) &&
                                                !db.DokumentPfade.Any(x => x.DokumentkategorienId == parent.DokumentkategorienId &&
                                                         x.TechDaten.Geloescht == false &&
                                                         parent.L < x.L &&
                                                         x.L < pfad.L &&
                                                         parent.R > x.R &&
                                                         x.R > pfad.R)
                                          select new
                                                  {
                                                      // The where clause above uses the same direct-child
                                                      // test as the removal query. It keeps only
                                                      // non-deleted paths inside the parent's bounds that
                                                      // have no non-deleted path between them and the
                                                      // parent, and that are not already known.
                                                      ID = pfad.ID,
                                                      Bezeichnung = pfad.Bezeichnung,
                                                      CreateTime = pfad.TechDaten.ErstelltDatum,
                                                      LastAccess = pfad.TechDaten.GeaendertDatum
                                                  });

                        // The query runs here, and the new directories are added sorted by
                        // Bezeichnung.
                        var newdirs = newsubdirs.OrderBy(x => x.Bezeichnung).ToArray();
                        changes.Changes.AddRange((from x in newdirs
                                                 select new CheckChildrenChange { Mode = CheckChildrenChange.Modus.Added, IsDirectory = true, ID = x.ID, Bezeichnung = x.Bezeichnung, CreateDate = x.CreateTime, LastAccessDate = x.LastAccess, LastWriteDate = x.LastAccess }).ToArray());

                        // all existing files in qlfs database that are deleted or moved to another directory
                        var ids = db.Dokumente.Where(x => dirs.Files.Contains(x.ID) && (x.TechDaten.Geloescht == true || x.PfadId != dirId)).Select(x => x.ID).ToArray();
                        // A file counts as removed when it is deleted or its PfadId no longer
                        // equals dirId, which covers moves. These IDs are then taken out of Files
                        // so that the edited check skips them.
                        changes.Changes.AddRange((from id in ids
                                                 select new CheckChildrenChange { Mode = CheckChildrenChange.Modus.Removed, IsDirectory = false, ID = id }).ToArray());

                        // update file pointer without deleted files
                        dirs = new
                        {
                            Ids = dirs.Ids,
                            Files = dirs.Files.Where((Func<int, bool>)(x => !ids.Contains(x))).ToArray()
                        };

                        // files in dir edited after last check
                        var dirfiles = (from x in db.Dokumente.Where(x => dirs.Files.Contains(x.ID) && x.TechDaten.Geloescht == false)
                                        select new
                                        {
                                            // meta is the newest non-deleted metadata row, chosen
                                            // by the highest Version.
                                            d = x,
                                            meta = (from y in x.Metadaten where y.TechDaten.Geloescht == false orderby y.Version descending select y).FirstOrDefault()
                                        } into x
                                        where (x.meta != null && x.d.TechDaten.GeaendertDatum.Value > lastCheck) || x.meta.TechDaten.ErstelltDatum > lastCheck
                                        select x).Select(x => new
                                            {
                                                // A file is reported as edited when the document's
                                                // change date or its newest metadata's creation date
                                                // is later than lastCheck. LastWrite comes from that
                                                // metadata's creation date and Size from its
                                                // Groesse.
                                                ID = x.d.ID,
                                                Bezeichnung = x.d.Bezeichnung,
                                                CreateTime = x.d.TechDaten.ErstelltDatum,
                                                LastAccess = x.d.TechDaten.GeaendertDatum,
                                                LastWrite = x.meta.TechDaten.ErstelltDatum,
                                                Size = x.meta.Groesse
                                            }).ToArray();

                        // Edited files carry Size, unlike edited directories.
                        changes.Changes.AddRange((from x in dirfiles
                                                 select new CheckChildrenChange { Mode = CheckChildrenChange.Modus.Edited, IsDirectory = false, ID = x.ID, Bezeichnung = x.Bezeichnung, CreateDate = x.CreateTime, LastAccessDate = x.LastAccess, LastWriteDate = x.LastWrite, Size = x.Size }).ToArray());

                        // files not in dir after last check
                        var newdirfiles = (from x in db.Dokumente.Where(x => x.PfadId == dirId && x.TechDaten.Geloescht == false && !dirs.Files.Contains(x.ID))
                                           select new
                                           {
                                               // New files are those whose PfadId equals dirId and
                                               // that are not deleted and not in the known list. A
                                               // file without any non-deleted metadata version is
                                               // filtered out and does not appear as added.
                                               d = x,
                                               meta = (from y in x.Metadaten where y.TechDaten.Geloescht == false orderby y.Version descending select y).FirstOrDefault()
                                           } into x
                                           where x.meta != null
                                           select x).Select(x => new
                                            {
                                                // These fields come from the same document and
                                                // newest-metadata pair as in the edited query.
                                                ID = x.d.ID,
                                                Bezeichnung = x.d.Bezeichnung,
                                                CreateTime = x.d.TechDaten.ErstelltDatum,
                                                LastAccess = x.d.TechDaten.GeaendertDatum,
                                                LastWrite = x.meta.TechDaten.ErstelltDatum,
                                                Size = x.meta.Groesse
                                            }).OrderBy(x => x.Bezeichnung).ToArray();

                        // New files are added sorted by Bezeichnung.
                        changes.Changes.AddRange((from x in newdirfiles
                                                 select new CheckChildrenChange { Mode = CheckChildrenChange.Modus.Added, IsDirectory = false, ID = x.ID, Bezeichnung = x.Bezeichnung, CreateDate = x.CreateTime, LastAccessDate = x.LastAccess, LastWriteDate = x.LastWrite, Size = x.Size }).ToArray());
                    }
                }
                catch (Exception ex)
                {
                    // Changes appended before the failure stay in the list, so a result with
                    // LastError set may hold a partial set of changes.
                    DatenCache.CacheLog.AddLogEntry($"Error check children: {ex.ToString()}");
                    changes.LastError = ex;
                }
                // The result is returned on both the success path and the error path. Query
                // failures reach the caller only through LastError.
                return changes;
            }
        }
    }
}
