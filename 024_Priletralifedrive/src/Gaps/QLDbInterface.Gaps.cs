using System.Data.Common;
using Microsoft.VisualBasic.CompilerServices;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.drive
{
    /// <summary>
    /// Members of QLDbInterface that its callers use and no file of the part holds: the folder row of a built-in
    /// folder, deleting and moving folders and documents, and the client's storage quota and use.
    /// </summary>
    public partial class QLDbInterface
    {
        /// <summary>
        /// The folder row behind a built-in ("[intern] ...") folder: its own ID once known, otherwise the row of its
        /// library named after the folder's kind and entry, as CheckChildren finds it.
        /// </summary>
        internal int GetEntryPathID(QlDataContext ctx, QLEntry entry)
        {
            var dir = (QLEntryDirEntry)entry;
            if (dir.ID.HasValue)
                return dir.ID.Value;
            string pathPrefix = "[intern] " + dir.EntryArt.ToString() + "_" + dir.EntryID.ToString() + "(";
            return ctx.DokumentPfade.Where(path => path.DokumentkategorienId == dir.KategorieID.Value && path.Bezeichnung.StartsWith(pathPrefix) && path.TechDaten.Geloescht == false).Select(path => path.ID).Single();
        }

        /// <summary>The folder row a parent entry stands for, resolved as MoveFile does.</summary>
        private int GetParentPathID(QlDataContext ctx, QLEntry parent)
        {
            if (parent is QLDbEntry || parent is QLSpecialLibEntry)
                return parent.ID.Value;
            if (parent is QLLibEntry)
                return ctx.DokumentPfade.Where(x => x.DokumentkategorienId == parent.ID.Value && x.L == 1 && !x.TechDaten.Geloescht).Select(x => x.ID).Single();
            if (parent is QLEntryDirEntry)
                return GetEntryPathID(ctx, parent);
            throw new Exception("Verzeichnis ist kein Datenbankverzeichnis");
        }

        /// <summary>
        /// Marks the document, or the folder with everything inside it, as deleted. Returns false on any error, which
        /// is logged and shown.
        /// </summary>
        public bool Delete(QLDbEntry entry)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(Kürzel))
                {
                    Kürzel = Mandant.Login(currentdb.Info, Mandant.MandantId, currentdb.Info.Databasename, "Eine Datei oder ein Verzeichnis soll gelöscht werden.", false);
                    if (string.IsNullOrWhiteSpace(Kürzel))
                        throw new AccessViolationException("Benutzter ist nicht eingeloggt.");
                }
                lock (entry)
                {
                    using (QlDataContext ctx = NewDataContext("Delete", dbConnectionString, false))
                    {
                        DateTime timestamp = ctx.ExecuteStoreQuery<DateTime>("SELECT CURRENT_TIMESTAMP").First();
                        string details;
                        if (entry.IsDirectory)
                        {
                            var pfad = ctx.DokumentPfade.Single(x => x.ID == entry.ID.Value);
                            var pfade = ctx.DokumentPfade.Where(x => x.DokumentkategorienId == pfad.DokumentkategorienId && x.L >= pfad.L && x.R <= pfad.R && x.TechDaten.Geloescht == false).ToArray();
                            var pfadIds = pfade.Select(x => x.ID).ToArray();
                            var docs = ctx.Dokumente.Where(x => pfadIds.Contains(x.PfadId) && x.TechDaten.Geloescht == false).ToArray();
                            foreach (var techDaten in pfade.Select(x => x.TechDaten).Concat(docs.Select(x => x.TechDaten)))
                            {
                                techDaten.Geloescht = true;
                                techDaten.GeloeschtDatum = timestamp;
                                techDaten.GeloeschtUser = Kürzel;
                            }
                            details = "NorsaZa Delete(Dir):" + pfad.Bezeichnung + "(" + pfad.ID + ")";
                        }
                        else
                        {
                            var doc = ctx.Dokumente.Single(x => x.ID == entry.ID.Value);
                            doc.TechDaten.Geloescht = true;
                            doc.TechDaten.GeloeschtDatum = timestamp;
                            doc.TechDaten.GeloeschtUser = Kürzel;
                            details = "NorsaZa Delete(File):" + doc.Bezeichnung + "(" + doc.ID + ")";
                        }
                        ctx.Log.AddObject(new Log() { Datum = timestamp, Details = details });
                        Mandant.Log.AddLogEntry("[Database]\tDelete " + entry.DBFilename);
                        ctx.SaveData(false);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                DatenCache.CacheLog.AddLogEntry("Error deleting: " + ex.ToString());
                MainWindow.AddError(Mandant, "Löschen in der Datenbank: " + entry.FileName, 80, ex);
                return false;
            }
        }

        /// <summary>
        /// Moves a folder with everything inside it below another folder, keeping the nested set (L/R) of both
        /// libraries closed. Returns 0 on success, 2 when the folder no longer sits in the source folder or the
        /// target lies inside the folder itself (nothing is written), 88 on an error.
        /// </summary>
        public uint MoveDirectory(QLDbEntry entry, QLEntry SourceParent, QLEntry TargetParent)
        {
            try
            {
                using (QlDataContext conn = NewDataContext("MoveDirectory", dbConnectionString, false))
                {
                    lock (conn.Connection)
                    {
                        using (DbTransaction t = AtomicTransaction(conn))
                        {
                            DateTime now = conn.ExecuteStoreQuery<DateTime>("SELECT CURRENT_TIMESTAMP").First();
                            int sourcePathId = GetParentPathID(conn, SourceParent);
                            int targetPathId = GetParentPathID(conn, TargetParent);
                            var node = conn.DokumentPfade.Single(x => x.ID == entry.ID.Value);
                            var source = conn.DokumentPfade.Single(x => x.ID == sourcePathId);
                            var target = conn.DokumentPfade.Single(x => x.ID == targetPathId);
                            bool inSource = source.DokumentkategorienId == node.DokumentkategorienId && source.L < node.L && source.R > node.R;
                            bool targetInside = target.DokumentkategorienId == node.DokumentkategorienId && target.L >= node.L && target.R <= node.R;
                            if (!inSource || targetInside)
                                return 2U;
                            int width = node.R - node.L + 1;
                            int nodeL = node.L, nodeR = node.R;
                            var subtree = conn.DokumentPfade.Where(x => x.DokumentkategorienId == node.DokumentkategorienId && x.L >= nodeL && x.R <= nodeR).ToList();
                            // close the gap the folder leaves in its library
                            foreach (var x in conn.DokumentPfade.Where(x => x.DokumentkategorienId == node.DokumentkategorienId && x.R > nodeR).ToList().Except(subtree))
                            {
                                if (x.L > nodeR) x.L -= width;
                                x.R -= width;
                            }
                            // open a gap in front of the target's right edge
                            int targetR = target.R;
                            foreach (var x in conn.DokumentPfade.Where(x => x.DokumentkategorienId == target.DokumentkategorienId && x.R >= targetR).ToList().Except(subtree))
                            {
                                if (x.L > targetR) x.L += width;
                                x.R += width;
                            }
                            int offset = targetR - nodeL;
                            foreach (var x in subtree)
                            {
                                x.L += offset;
                                x.R += offset;
                                x.DokumentkategorienId = target.DokumentkategorienId;
                            }
                            node.TechDaten.GeaendertDatum = now;
                            node.TechDaten.GeaendertUser = Kürzel;
                            conn.Log.AddObject(new Log() { Datum = now, Details = "NorsaZa Move(Dir):" + SourceParent.FileName + "(" + sourcePathId + ") -> " + TargetParent.FileName + "(" + targetPathId + ")" });
                            Mandant.Log.AddLogEntry("[Database]\tMove directory " + SourceParent.FileName + " -> " + TargetParent.FileName);
                            conn.SaveData(false);
                            t.Commit();
                        }
                    }
                }
                return 0U;
            }
            catch (Exception ex)
            {
                DatenCache.CacheLog.AddLogEntry("Error moving directory: " + ex.ToString());
                MainWindow.AddError(Mandant, "Verschieben des Verzeichnisses in der Datenbank: " + entry.FileName, 80, ex);
                return 88U;
            }
        }

        /// <summary>Bytes the documents of this client take: the compressed size of every version not deleted.</summary>
        public long UsedSpace
        {
            get
            {
                using (QlDataContext ctx = NewDataContext("UsedSpace", dbConnectionString, false))
                {
                    return ctx.DokumenteMeta.Where(m => m.TechDaten.Geloescht == false && m.Dokument.TechDaten.Geloescht == false && m.Dokument.Pfad.Dokumentkategorien.MandantenId == MandantID).Sum(m => (long?)m.GroesseCompressed) ?? 0L;
                }
            }
        }

        /// <summary>
        /// Bytes of online storage the licence grants: per licensed module of this client its size in MB times its
        /// basis (0: active participations, 1: the minimum, 2: staff with an active participation), never less than
        /// the minimum. Mandant = true counts the client's own share only (bases 0 and 2).
        /// </summary>
        public long OnlineLibrarySize(bool Mandant)
        {
            double mb = 0;
            using (QlDataContext ctx = NewDataContext("OnlineLibrarySize", dbConnectionString, false))
            {
                foreach (var item in currentdb.Modules.Where(x => x.MandantID is null || x.MandantID.Value == MandantID))
                {
                    if (Mandant && item.Berechnungsgrundlage == 1)
                        continue;
                    switch (item.Berechnungsgrundlage)
                    {
                        case 0:
                            mb += item.SpeicherplatzMB * Math.Max(item.MinBerechnungsgrundlage, ctx.Teilnahmeverlauf.Count(t => t.TechDaten.Geloescht == false && t.Teilnehmer.TechDaten.Geloescht == false && t.Auftrag.TechDaten.Geloescht == false && t.Auftrag.MandantenID == MandantID && t.Status == 0));
                            break;
                        case 1:
                            mb += item.MinBerechnungsgrundlage * item.SpeicherplatzMB;
                            break;
                        case 2:
                            mb += item.SpeicherplatzMB * Math.Max(item.MinBerechnungsgrundlage, ctx.Mitarbeiter.Join(ctx.Teilnahmeverlauf, m => m.ID, tv => tv.TeilnehmerID, (m, tv) => new { m, tv }).Count(x => x.m.TechDaten.Geloescht == false && x.m.MandantID == MandantID && x.tv.Status == 0));
                            break;
                    }
                }
            }
            return (long)(mb * 1024d * 1024d);
        }
    }
}
