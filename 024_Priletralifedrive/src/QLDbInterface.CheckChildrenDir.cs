/*
 * Compares a cached directory's in-memory children with the database and reports which child
 * directories and files were removed, edited or added after a given time. CheckChildren copies the
 * known child IDs under a lock on Dir.Children, then opens its own data context, locks its
 * connection and runs every query inside one transaction. If the directory has no ID yet, it first
 * finds or creates a category and a root path, then finds the directory's path by a name prefix.
 * Directories are nested sets, bounded by L and R within a category, and files point to their
 * directory through PfadId. Failures are logged and returned in LastError instead of being thrown.
 */
using Microsoft.VisualBasic;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Data.Common;
using System.Linq;

namespace Priletra.life.drive
{
  public partial class QLDbInterface
  {
    internal QLDbInterface.CheckChildrenObject CheckChildren(QLEntryDirEntry Dir, DateTime LastCheck)
    {
      // Both times start as local time, so the result still carries usable values if the
      // server-time query fails.
      QLDbInterface.CheckChildrenObject checkChildrenObject = new QLDbInterface.CheckChildrenObject()
      {
        LastCheckTime = DateAndTime.Now,
        LastCheckDbTime = DateAndTime.Now
      };
      try
      {
        int? pathId = Dir.ID;
        int[] knownDirIds;
        int[] knownFileIds;
        // The IDs are copied under a lock, so the database queries below work on a fixed list.
        // Entries marked NewEntry or lacking an ID are left out, so they are never reported as
        // removed or edited.
        lock (Dir.Children)
        {
          knownDirIds = Dir.Children.OfType<QLDbEntry>().Where(x => x.IsDirectory && !x.NewEntry && x.ID.HasValue).Select(x => x.ID.Value).ToArray();
          knownFileIds = Dir.Children.OfType<QLDbEntry>().Where(x => !x.IsDirectory && !x.NewEntry && x.ID.HasValue).Select(x => x.ID.Value).ToArray();
        }
        // The context belongs to this call only and is disposed in the finally block, even when a
        // query throws.
        QlDataContext dataContext = NewDataContext("CheckChildren", dbConnectionString, false);
        try
        {
          lock (dataContext.Connection)
          {
            using (DbTransaction dbTransaction = AtomicTransaction(dataContext))
            {
              // The server clock is read inside the same transaction as the change queries, so
              // this timestamp matches the state they see.
              checkChildrenObject.LastCheckDbTime = dataContext.ExecuteStoreQuery<DateTime>("SELECT CURRENT_TIMESTAMP").First();
              if (!pathId.HasValue)
              {
                // The same EntryArt text appears twice; for an EntryArt of X the name becomes
                // "[intern] X_(X)".
                string directoryName = "[intern] " + Dir.EntryArt.ToString() + "_(" + Dir.EntryArt.ToString() + ")";
                DokumentPfade rootPath = null;
                // A category is resolved only once; after SaveData its ID is stored on Dir, so
                // later calls skip this block.
                if (!Dir.KategorieID.HasValue)
                {
                  int kategorieArt = (int) Dir.EntryArt;
                  // SingleOrDefault throws if the tenant has more than one undeleted category of
                  // this kind, and the catch block then records the error.
                  Dokumentkategorien kategorie = dataContext.Dokumentkategorien.OfType<Dokumentkategorien>()
                    .Where(k => k.KategorieArt == kategorieArt && k.TechDaten.Geloescht == false && k.MandantenId == MandantID)
                    .SingleOrDefault();
                  if (kategorie == null)
                  {
                    kategorie = new Dokumentkategorien();
                    kategorie.MandantenId = new int?(MandantID);
                    kategorie.KategorieArt = kategorieArt;
                    kategorie.Reihenfolge = -1;
                    kategorie.RibbonAnzeige = false;
                    kategorie.Bezeichnung = directoryName;
                    kategorie.Beschreibung = "Diese Bibliothek wurde von automatisch angelegt.";
                    // L = 1 and R = 2 make a nested-set root with no descendants yet.
                    rootPath = new DokumentPfade()
                    {
                      Bezeichnung = directoryName,
                      L = 1,
                      R = 2,
                      TechDaten = new TechDatenType()
                      {
                        ErstelltDatum = DateAndTime.Now,
                        ErstelltUser = Kürzel,
                        GeaendertDatum = new DateTime?(DateAndTime.Now),
                        GeaendertUser = Kürzel
                      }
                    };
                    kategorie.DokumentPfade.Add(rootPath);
                    dataContext.Dokumentkategorien.AddObject(kategorie);
                  }
                  else
                    kategorie.Bezeichnung = directoryName;
                  // Saving persists either the new category with its root path or the rename of
                  // the existing one, and assigns the ID copied on the next line.
                  dataContext.SaveData();
                  Dir.KategorieID = new int?(kategorie.ID);
                }
                // For EntryArt X and EntryID 42 the prefix is "[intern] X_42(", and the first
                // undeleted path in the category whose name starts with it is taken.
                // FirstOrDefault over int IDs gives 0 when nothing matches, so pathId then holds
                // 0, not null.
                string pathPrefix = "[intern] " + Dir.EntryArt.ToString() + "_" + Dir.EntryID.ToString() + "(";
                pathId = new int?(dataContext.DokumentPfade.OfType<DokumentPfade>()
                  .Where(path => path.DokumentkategorienId == Dir.KategorieID.Value && path.Bezeichnung.StartsWith(pathPrefix) && path.TechDaten.Geloescht == false)
                  .Select(y => y.ID)
                  .FirstOrDefault());
              }
              if (pathId.HasValue)
              {
                // A known directory counts as removed if it is deleted, if it lies outside this
                // path's L/R range in the same category, or if an undeleted path sits between the
                // two. Example: parent (1,10), middle (2,5), known (3,4) gives removed, because
                // (3,4) is now a grandchild.
                int[] removedDirIds = dataContext.DokumentPfade
                  .Where(x => knownDirIds.Contains(x.ID)
                    && (x.TechDaten.Geloescht == true
                      || !dataContext.DokumentPfade.Any(y => y.ID == pathId.Value && y.L < x.L && y.R > x.R && y.DokumentkategorienId == x.DokumentkategorienId)
                      || dataContext.DokumentPfade
                        .Join(dataContext.DokumentPfade, pfad => pfad.DokumentkategorienId, parent => parent.DokumentkategorienId, (pfad, parent) => new { pfad, parent })
                        .Where(p => p.parent.ID == pathId.Value && p.parent.L < p.pfad.L && p.parent.R > p.pfad.R && p.pfad.L < x.L && p.pfad.R > x.R && p.pfad.TechDaten.Geloescht == false)
                        .Any()))
                  .Select(x => x.ID)
                  .ToArray();
                // Changes are appended in a fixed order: removed, edited and added directories,
                // then removed, edited and added files.
                checkChildrenObject.Changes.AddRange(removedDirIds.Select(x => new QLDbInterface.CheckChildrenChange()
                {
                  Mode = QLDbInterface.CheckChildrenChange.Modus.Removed,
                  ID = new int?(x)
                }));
                // Removed IDs are dropped here, so a removed directory cannot also be reported as
                // edited.
                knownDirIds = knownDirIds.Where(x => !removedDirIds.Contains(x)).ToArray();

                // Only directories whose change date is later than LastCheck count as edited. The
                // change date serves as both access and write time.
                var editedDirs = dataContext.DokumentPfade
                  .Where(x => knownDirIds.Contains(x.ID) && x.TechDaten.Geloescht == false && x.TechDaten.GeaendertDatum.Value > LastCheck)
                  .Select(x => new
                  {
                    ID = x.ID,
                    Bezeichnung = x.Bezeichnung,
                    CreateTime = x.TechDaten.ErstelltDatum,
                    LastAccess = x.TechDaten.GeaendertDatum
                  })
                  .ToArray();
                checkChildrenObject.Changes.AddRange(editedDirs.Select(x => new QLDbInterface.CheckChildrenChange()
                {
                  Mode = QLDbInterface.CheckChildrenChange.Modus.Edited,
                  IsDirectory = true,
                  ID = new int?(x.ID),
                  Bezeichnung = x.Bezeichnung,
                  CreateDate = new DateTime?(x.CreateTime),
                  LastAccessDate = x.LastAccess,
                  LastWriteDate = x.LastAccess
                }));

                // New direct children are descendants of this path in the same category that are
                // not yet known, with no undeleted path strictly between. Example: parent (1,10)
                // with candidates (2,5), (3,4) and (6,9) yields (2,5) and (6,9); (3,4) is skipped
                // because (2,5) encloses it.
                var addedDirs = (from pfad in dataContext.DokumentPfade
                                 join parent in dataContext.DokumentPfade on pfad.DokumentkategorienId equals parent.DokumentkategorienId
                                 where parent.ID == pathId.Value
                                   && pfad.TechDaten.Geloescht == false
                                   && parent.L < pfad.L
                                   && parent.R > pfad.R
                                   && !knownDirIds.Contains(pfad.ID)
                                   && !dataContext.DokumentPfade.Any(x => x.DokumentkategorienId == parent.DokumentkategorienId && x.TechDaten.Geloescht == false && parent.L < x.L && x.L < pfad.L && parent.R > x.R && x.R > pfad.R)
                                 select new
                                 {
                                   ID = pfad.ID,
                                   Bezeichnung = pfad.Bezeichnung,
                                   CreateTime = pfad.TechDaten.ErstelltDatum,
                                   LastAccess = pfad.TechDaten.GeaendertDatum
                                 })
                  .OrderBy(x => x.Bezeichnung)
                  .ToArray();
                // Added directories arrive sorted by Bezeichnung, as ordered in the query above.
                checkChildrenObject.Changes.AddRange(addedDirs.Select(x => new QLDbInterface.CheckChildrenChange()
                {
                  Mode = QLDbInterface.CheckChildrenChange.Modus.Added,
                  IsDirectory = true,
                  ID = new int?(x.ID),
                  Bezeichnung = x.Bezeichnung,
                  CreateDate = new DateTime?(x.CreateTime),
                  LastAccessDate = x.LastAccess,
                  LastWriteDate = x.LastAccess
                }));

                // A known file counts as removed if it is deleted or now belongs to another path.
                int[] removedFileIds = dataContext.Dokumente
                  .Where(x => knownFileIds.Contains(x.ID) && (x.TechDaten.Geloescht == true || x.PfadId != pathId.Value))
                  .Select(x => x.ID)
                  .ToArray();
                checkChildrenObject.Changes.AddRange(removedFileIds.Select(x => new QLDbInterface.CheckChildrenChange()
                {
                  Mode = QLDbInterface.CheckChildrenChange.Modus.Removed,
                  IsDirectory = false,
                  ID = new int?(x)
                }));
                // Removed files are dropped from the known list, so the edited-file query does not
                // pick them up again.
                knownFileIds = knownFileIds.Where(x => !removedFileIds.Contains(x)).ToArray();

                // Each file's newest undeleted metadata version supplies the write time and size.
                // A file counts as edited if its own change date is later than LastCheck while
                // metadata exists, or if that newest version was created later than LastCheck.
                var editedFiles = dataContext.Dokumente
                  .Where(x => knownFileIds.Contains(x.ID) && x.TechDaten.Geloescht == false)
                  .Select(x => new
                  {
                    d = x,
                    meta = x.Metadaten.Where(y => y.TechDaten.Geloescht == false).OrderByDescending(y => y.Version).FirstOrDefault()
                  })
                  .Where(x => (x.meta != null && x.d.TechDaten.GeaendertDatum.Value > LastCheck) || x.meta.TechDaten.ErstelltDatum > LastCheck)
                  .Select(x => new
                  {
                    ID = x.d.ID,
                    Bezeichnung = x.d.Bezeichnung,
                    CreateTime = x.d.TechDaten.ErstelltDatum,
                    LastAccess = x.d.TechDaten.GeaendertDatum,
                    LastWrite = x.meta.TechDaten.ErstelltDatum,
                    Size = x.meta.Groesse
                  })
                  .ToArray();
                checkChildrenObject.Changes.AddRange(editedFiles.Select(x => new QLDbInterface.CheckChildrenChange()
                {
                  Mode = QLDbInterface.CheckChildrenChange.Modus.Edited,
                  IsDirectory = false,
                  ID = new int?(x.ID),
                  Bezeichnung = x.Bezeichnung,
                  CreateDate = new DateTime?(x.CreateTime),
                  LastAccessDate = x.LastAccess,
                  LastWriteDate = new DateTime?(x.LastWrite),
                  Size = x.Size
                }));

                // Added files are undeleted, unknown documents in this path. Documents without any
                // undeleted metadata version are skipped, because size and write time come from
                // that version.
                var addedFiles = dataContext.Dokumente
                  .Where(x => x.PfadId == pathId.Value && !knownFileIds.Contains(x.ID) && x.TechDaten.Geloescht == false)
                  .Select(x => new
                  {
                    d = x,
                    meta = x.Metadaten.Where(y => y.TechDaten.Geloescht == false).OrderByDescending(y => y.Version).FirstOrDefault()
                  })
                  .Where(x => x.meta != null)
                  .Select(x => new
                  {
                    ID = x.d.ID,
                    Bezeichnung = x.d.Bezeichnung,
                    CreateTime = x.d.TechDaten.ErstelltDatum,
                    LastAccess = x.d.TechDaten.GeaendertDatum,
                    LastWrite = x.meta.TechDaten.ErstelltDatum,
                    Size = x.meta.Groesse
                  })
                  .OrderBy(x => x.Bezeichnung)
                  .ToArray();
                checkChildrenObject.Changes.AddRange(addedFiles.Select(x => new QLDbInterface.CheckChildrenChange()
                {
                  Mode = QLDbInterface.CheckChildrenChange.Modus.Added,
                  IsDirectory = false,
                  ID = new int?(x.ID),
                  Bezeichnung = x.Bezeichnung,
                  CreateDate = new DateTime?(x.CreateTime),
                  LastAccessDate = x.LastAccess,
                  LastWriteDate = new DateTime?(x.LastWrite),
                  Size = x.Size
                }));
              }
              // Commit is reached only if every query succeeded. When an exception occurs, the
              // transaction is disposed without a commit.
              dbTransaction.Commit();
            }
          }
        }
        finally
        {
          if (dataContext != null)
            ((IDisposable) dataContext).Dispose();
        }
      }
      catch (Exception ex)
      {
        // Any exception, whether from a query, SaveData or the commit, ends up here after the
        // context is disposed. Changes may already hold the entries gathered before the failure.
        DatenCache.CacheLog.AddLogEntry("Error check children: " + ex.ToString());
        checkChildrenObject.LastError = ex;
      }
      // The result is returned in every case, so the caller has to check LastError to tell a
      // partial list from a complete one.
      return checkChildrenObject;
    }
  }
}
