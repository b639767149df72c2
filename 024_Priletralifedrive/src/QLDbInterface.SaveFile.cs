/*
 * Saves a cached file's content to the database as a new version and checks whether the server
 * holds a different version than the cache. SaveFile locks the cache entry and compares its CRC
 * and size with the newest non-deleted version. If they match, it only reconciles access and write
 * times between cache, file entry and server. Otherwise it compresses the data and inserts new
 * metadata and data rows. MustReload compares version numbers and copies the server's dates and
 * size onto the entry when they differ.
 */
using System;
using System.IO;
using System.Linq;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.drive
{
    public partial class QLDbInterface
    {
        /// <summary>
        /// Returns false on any exception, true otherwise, and decrements CurrentUses on every
        /// exit, including the early return for an unchanged file.
        /// </summary>
        internal bool SaveFile(DatenCache.CacheData cache)
        {            
            try
            {
                // Logs in only when no Kürzel is held yet. An empty result throws, and the catch
                // below turns that into a reported error and a false result.
                if (string.IsNullOrWhiteSpace(Kürzel))
                {
                    Kürzel = Mandant.Login(currentdb.Info, Mandant.MandantId, currentdb.Info.Databasename, "Eine änderung an einer Datei soll in der Datenbank gespeichert werden.", false);
                    if (string.IsNullOrWhiteSpace(Kürzel))
                    {
                        throw new AccessViolationException("Benutzter ist nicht eingeloggt.");
                    }
                }                
                // Built outside the lock from the local machine and user. Path and file name fall
                // back to "None" when the cache has no entry.
                DokumenteMeta metadaten = new DokumenteMeta() { ArbeitsbereichHost = Environment.MachineName, ArbeitsbereichDomain = Environment.UserDomainName, ArbeitsbereichUsername = Environment.UserName
                    , ArbeitsbereichPath = !string.IsNullOrWhiteSpace(cache.Entry?.Pfad) ? Path.GetDirectoryName(cache.Entry.Pfad) : "None"
                    , ArbeitsbereichFilename = cache.Entry?.FileName ?? "None"
                    , Daten = new DokumenteDaten(), DokumentID = cache.ID};
                lock (cache)
                {
                    // len starts as the uncompressed size and goes by ref into CompressData. Its
                    // value afterwards is stored as GroesseCompressed.
                    int len = cache.Size;
                    DateTime now;
                    using (var ctx = NewDataContext("SaveFile", dbConnectionString, false))
                    {
                        // Takes the timestamp from the database server, not the local clock. It is
                        // used for the log row and as the date when there is no entry.
                        now = ctx.ExecuteStoreQuery<DateTime>("SELECT CURRENT_TIMESTAMP").First();
                        if (cache.Entry != null)
                        {
                            // Both sides take the later access time. With cache 10:00 and entry
                            // 10:05, the cache becomes 10:05; with cache 10:05 and entry 10:00,
                            // the entry becomes 10:05.
                            if (DateTime.Compare(cache.LetzterUserZugriff, cache.Entry.LastAccessTime) < 0)
                                cache.LetzterUserZugriff = cache.Entry.LastAccessTime;
                            else
                                cache.Entry.LastAccessTime = cache.LetzterUserZugriff;
                        }
                        var newestsamefile = ctx.DokumenteMeta.Where(x => x.DokumentID == cache.ID && x.TechDaten.Geloescht == false).OrderByDescending(x => x.Version).FirstOrDefault();
                        // Both CRC and size must match for the content to count as already stored.
                        // In that case no new version is written.
                        if (newestsamefile != null && cache.CRC == newestsamefile.CRCwert && cache.Size == newestsamefile.Groesse)
                        {                            
                            cache.LetztesSpeichern = newestsamefile.TechDaten.ErstelltDatum;                                                        
                            if (cache.Entry != null) cache.Entry.LastWriteTime = newestsamefile.TechDaten.ErstelltDatum;
                            // The server's GeaendertDatum only moves forward. With server 09:00
                            // and cache 10:00 it becomes 10:00 and is saved; with server 11:00 the
                            // cache adopts 11:00 instead.
                            if (newestsamefile.TechDaten.GeaendertDatum == null || DateTime.Compare(newestsamefile.TechDaten.GeaendertDatum.Value, cache.LetzterUserZugriff) < 0)
                            {
                                newestsamefile.TechDaten.GeaendertDatum = cache.LetzterUserZugriff;
                                ctx.SaveData();
                            }
                            else // Der Server hatte diesen Dateizugriff schon aufgezeichnet.
                            {
                                cache.LetzterUserZugriff = newestsamefile.TechDaten.GeaendertDatum.Value;
                                if (cache.Entry != null) cache.Entry.LastAccessTime = newestsamefile.TechDaten.GeaendertDatum.Value;
                            }
                            return true;
                        }
                                                                                                                        
                        // Before a new version is written, the cache's access time is raised to
                        // the server's if the server's is later.
                        if(newestsamefile != null && newestsamefile.TechDaten?.GeaendertDatum != null )
                        {
                            if (DateTime.Compare(cache.LetzterUserZugriff, newestsamefile.TechDaten.GeaendertDatum.Value) < 0)
                                cache.LetzterUserZugriff = newestsamefile.TechDaten.GeaendertDatum.Value;
                        }
                        // The document's Bezeichnung is passed with the data, and cache.CRC is
                        // updated by ref, so the CRC stored next reflects this compression.
                        metadaten.Daten.Daten = CompressData(cache.Data, ctx.Dokumente.Where(x => x.ID == cache.ID).Select(x => x.Bezeichnung).FirstOrDefault(), ref len, "<compression-password>", ref cache.CRC, null);
                        metadaten.Daten.Metadaten = metadaten;
                        metadaten.CRCwert = cache.CRC;
                        metadaten.Groesse = cache.Size;
                        metadaten.GroesseCompressed = len;
                        // Next version is the highest non-deleted version plus one. With no
                        // versions, the default gives 1.
                        metadaten.Version = ctx.DokumenteMeta.OfType<DokumenteMeta>().Where(meta => meta.DokumentID == cache.ID && meta.TechDaten.Geloescht == false).OrderByDescending(meta => meta.Version).Select(meta => meta.Version).Take(1).SingleOrDefault() + 1;
                        // Dates come from the file entry when present, otherwise from the server
                        // timestamp.
                        metadaten.TechDaten = new TechDatenType { ErstelltDatum = cache.Entry == null ? now : cache.Entry.LastWriteTime, ErstelltUser = Kürzel
                            , GeaendertDatum = cache.Entry == null ? now : cache.Entry.LastAccessTime , GeaendertUser = Kürzel};
                        ctx.DokumenteMeta.AddObject(metadaten);
                        ctx.DokumenteDaten.AddObject(metadaten.Daten);
                        // Saved before the log row is added so that the log text can include the
                        // ID of the new metadata row.
                        ctx.SaveData();
                        ctx.Log.AddObject(new life.data.EntityClasses.Log() { Datum = now, Details = "NorsaZa Add(Meta):" + cache.Filename + "(" + metadaten.ID + ")" });
                        Mandant.Log.AddLogEntry($"[Database]\tAdd new fileversion {cache.Filename}");
                        ctx.SaveData();
                    }

                    // Cache version and save time are updated only after both saves succeeded and
                    // the context is closed.
                    cache.Version = metadaten.Version;
                    cache.LetztesSpeichern = metadaten.TechDaten.ErstelltDatum;
                    if (cache.Entry != null) cache.Entry.LastWriteTime = metadaten.TechDaten.ErstelltDatum;
                }
            }
            catch (Exception ex)
            {
                DatenCache.CacheLog.AddLogEntry($"Error saving file: {ex.ToString()}");
                MainWindow.AddError(Mandant, $"Speichern der Datei in der Datenbank: {(cache.Entry == null ? cache.Filename : cache.Entry.FileName)}", 60, ex);
                return false;
            }
            finally { lock(cache) { cache.CurrentUses -= 1; } }
            return true;
        }
        
        internal bool MustReload(DatenCache.CacheData cache, QLEntry entry)
        {
            // Without data or a path in the cache there is nothing to compare, so no reload is
            // requested.
            if (cache.Data != null || cache.Path != null)
            {
                using (var ctx = NewDataContext("CheckVersion", dbConnectionString, false))
                {
                    var serverversion = ctx.DokumenteMeta.Where(x => x.DokumentID == cache.ID && x.TechDaten.Geloescht == false).OrderByDescending(x => x.Version).Select(x => new { Version = x.Version, LastAccessDate = x.Dokument.TechDaten.GeaendertDatum, LastWriteDate = x.TechDaten.ErstelltDatum, Size = x.Groesse }).FirstOrDefault();
                    // Any difference in version, not only a newer server version, reports a reload
                    // and overwrites the entry's length and write time.
                    if (serverversion != null && serverversion.Version != cache.Version)
                    {
                        // LastAccessDate comes from the document row, not the version row, and
                        // is only taken over when it is set.
                        lock (entry) { if (serverversion.LastAccessDate != null) entry.LastAccessTime = serverversion.LastAccessDate.Value; entry.LastWriteTime = serverversion.LastWriteDate; entry.Length = serverversion.Size; }
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return false;
        }
    }
}
