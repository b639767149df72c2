/*
 * Stores and loads single-file documents in a document database, with each operation written
 * twice: once for the EF Core QlDataContext and once for the QlClients.QlDataClient. Reading picks
 * the highest non-deleted version of a document, or one exact version, and unzips it when its
 * stored compressed size is below its real size. The result is checked against the stored size and
 * CRC. Saving a new file first makes sure the mandant has a category of kind 9, that this category
 * has a root path and that a catch-all document type exists. It creates any of these that are
 * missing and re-queries to settle duplicates. The file is then stored as version 1, and updating
 * appends the next version. Every public method runs inside a Log tracer and turns
 * OperationCanceledException into a null result.
 */
using BelveNor.Services;
using BelveNor.Services.NorsaZaSimpleDataService.Files;
using BelveNor.Services.NorsaZaSimpleDataService.Helpers;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Xceed.Zip.ReaderWriter;
using QlClients = Raldero.connect.core.Clients;

namespace BelveNor.Services.NorsaZaSimpleDataService.Service
{
   /// <summary>
   /// Holds no state except the log service; every method receives its data context as a parameter.
   /// The client overloads follow the same steps as the QlDataContext overloads but add explicit
   /// null checks for nullable columns. They also save each row separately instead of inserting one
   /// object graph.
   /// </summary>
   public class NorsaZaSimpleDataService : INorsaZaSimpleDataService
   {
      private readonly ILogService Log;
      /// <summary>
      /// Only the manager's Log is kept; the manager itself is not stored.
      /// </summary>
      public NorsaZaSimpleDataService (IMainWindowManager Manager)
      {
         Log = Manager.Log;
      }

      /// <summary>
      /// A version below zero (the default -1) selects the highest non-deleted version, and zero or
      /// above selects exactly that version. Returns null when no version matches or cancellation
      /// is requested after the query. DeCompressDataAsync throws on a size or CRC mismatch, and
      /// that exception is not caught here.
      /// </summary>
      public async Task<IReadOnlySimpleFile> GetReadonlyFileAsync(CancellationToken CancellationToken, QlDataContext context, int fileId, int version = -1)
      {
         // Disposed at method exit; every return passes its value through SetResult so the trace
         // records what the caller gets.
         using var Tracer = Log.Tracer(CancellationToken, context.ContextName, fileId, version);
         try
         {
            // The subquery yields the DokumenteMeta ID of the wanted version, and the data row is
            // matched on that same ID, so data and metadata rows share one key. When no version
            // matches, the subquery's FirstOrDefault gives 0 and the outer query looks for data
            // row ID 0.
            var data = await context
                  .DokumenteDaten
                  .Where(daten => daten.ID == context.DokumenteMeta
                                                .Where(meta => meta.TechDaten.Geloescht == false
                                                            && meta.DokumentID == fileId
                                                            && (version < 0 || meta.Version == version))
                                                .OrderByDescending(x => x.Version)
                                                .Select(x => x.ID)
                                                .FirstOrDefault())
                  .Select(x => new
                  {
                     IsZip = x.Metadaten.GroesseCompressed < x.Metadaten.Groesse,
                     x.Metadaten.Version,
                     VersionTime = x.Metadaten.TechDaten.ErstelltDatum,
                     x.Metadaten.Dokument.Bezeichnung,
                     Size = x.Metadaten.Groesse,
                     CRC = x.Metadaten.CRCwert,
                     x.Daten
                  })
                  .FirstOrDefaultAsync(CancellationToken);


            // A missing row and a cancellation noticed after the query both lead to a null result
            // instead of an exception.
            if(data is { } && !CancellationToken.IsCancellationRequested)
            {
               // Compression is read from the sizes alone, because the save methods store raw
               // bytes and set GroesseCompressed equal to Groesse whenever zipping does not shrink
               // the data. Example: 1000 bytes zipped to 400 gives 400 < 1000, so the data is
               // unzipped. Zipped to 1100, the data is stored raw with 1000 as compressed size, so
               // 1000 < 1000 is false and the bytes are wrapped directly.
               Stream? stream = data.IsZip
                                    ? await DeCompressDataAsync(CancellationToken, data.Daten, data.Size, data.CRC)
                                    : new MemoryStream(data.Daten);

               // Both branches give a stream positioned at 0: DeCompressDataAsync rewinds its
               // result, and a new MemoryStream starts at 0.
               return Tracer.SetResult(stream is { } ? new ReadOnlySimpleFile(fileId, data.Bezeichnung, data.Size, data.CRC, data.Version, data.VersionTime, stream) : null);
            }
            else
               return Tracer.SetResult((ReadOnlySimpleFile?) null);
         }
         catch(OperationCanceledException)
         {
            // Cancellation raised by the async query is reported as a null file rather than
            // propagated.
            return Tracer.SetResult((ReadOnlySimpleFile?)null);
         }
      }

      /// <summary>
      /// Has the same contract as the QlDataContext overload, but it queries synchronously and in
      /// two steps: metadata first, then the data row. It also skips versions whose parent document
      /// is deleted.
      /// </summary>
      public async Task<IReadOnlySimpleFile> GetReadonlyFileAsync(CancellationToken CancellationToken, QlClients.QlDataClient context, int fileId, int version = -1)
      {
         // The client object itself is traced, since it has no ContextName like the EF context.
         using var Tracer = Log.Tracer(CancellationToken, context, fileId, version);
         try
         {
            // Each nullable column is tested against null as well as against the wanted value, so
            // rows with a null deletion flag or a null version never qualify.
            var meta = context
                           .DokumenteMeta
                           .OfType<QlClients.DokumenteMeta>()
                           .Where(meta => meta.TechDaten.Geloescht != default(bool?)
                                       && meta.TechDaten.Geloescht == false
                                       && meta.Dokument.TechDaten.Geloescht != default(bool?)
                                       && meta.Dokument.TechDaten.Geloescht == false
                                       && meta.DokumentID == fileId
                                       && meta.Version != default(int?)
                                       && (version < 0 || meta.Version == version))
                           .OrderByDescending(x => x.Version)
                           .Select(x => new
                           {
                              x.ID,
                              x.Groesse,
                              x.GroesseCompressed,
                              x.CRCwert,
                              DokumentID = x.Dokument.ID,
                              x.Version,
                              VersionTime = x.TechDaten.ErstelltDatum,
                              x.Dokument.Bezeichnung
                           })
                           .FirstOrDefault();
            // Looked up by the metadata ID because data rows share their key with the metadata
            // row; no query is made when no metadata matched.
            Raldero.connect.core.Clients.DokumenteDaten? data = meta is { } 
                                      ? context
                                                .DokumenteDaten
                                                .Where(daten => daten.ID == meta.ID)
                                                .Select(x => x)
                                                .FirstOrDefault()
                                      : null;

            // Builds the same shape as the EF overload's projection so the remaining steps mirror
            // it; x is null when no metadata matched.
            var x = meta is { } 
                  ? new
                  {
                     IsZip = meta.GroesseCompressed < meta.Groesse,
                     meta.Version,
                     VersionTime = (DateTimeOffset?)meta.VersionTime,
                     meta.Bezeichnung,
                     Size = meta.Groesse,
                     CRC = meta.CRCwert,
                     data.Daten
                  }
                  : null;

            if(x is { } && !CancellationToken.IsCancellationRequested)
            {
               // Size and CRC are nullable in the client model; .Value throws
               // InvalidOperationException if either is null, and only cancellation is caught
               // below.
               Stream? stream = x.IsZip
                                    ? await DeCompressDataAsync(CancellationToken, x.Daten, x.Size!.Value, x.CRC!.Value)
                                    : new MemoryStream(x.Daten);

               // A null version is reported as 1, and only the DateTime part of the creation time
               // is kept, dropping its offset.
               return Tracer.SetResult(stream is { } ? new ReadOnlySimpleFile(fileId, x.Bezeichnung, x.Size!.Value, x.CRC!.Value, x.Version ?? 1, x.VersionTime.Value.DateTime, stream) : null);
            }
            else
               return Tracer.SetResult((ReadOnlySimpleFile?)null);
         }
         catch (OperationCanceledException)
         {
            return Tracer.SetResult((ReadOnlySimpleFile?)null);
         }
      }

      /// <summary>
      /// Creates a new document stored as version 1 under the mandant's internal category. Before
      /// that it makes sure three supporting rows exist: a kind-9 category, its root path and the
      /// "[intern] Typ(Unbekannt)" type. Each is searched first and created only if missing. The
      /// returned file carries the caller's own stream.
      /// </summary>
      public async Task<IReadOnlySimpleFile> SaveNewEmawFileAsync(CancellationToken CancellationToken, QlDataContext context, int mandantId, string Bezeichnung, string Kürzel, MemoryStream stream) {
         // Only the stream length goes into the trace, not its contents.
         using var Tracer = Log.Tracer(CancellationToken, context.ContextName, mandantId, Bezeichnung, Kürzel, $"data[{stream.Length}]");
         try
         {
            // Set early only when this call creates the category together with its path and wins
            // the re-check; otherwise the path is looked up below.
            int? EmawPfadId = null;

            // The cast to int? makes "no row" come back as null instead of 0.
            int? KategorieId = await context
                                       .Dokumentkategorien
                                       .Where(kat => kat.MandantenId            == mandantId                &&
                                                     kat.KategorieArt           == 9                        &&
                                                     kat.TechDaten.Geloescht    == (bool?)false)
                                       .Select(kat => (int?)kat.ID)
                                       .FirstOrDefaultAsync(CancellationToken);

            if(!KategorieId.HasValue)
            {
               // The category gets its root path through the navigation collection so a single
               // SaveChanges inserts both.
               var newKategorie = new Dokumentkategorien
               {
                  Bezeichnung    = "[intern] emaw_(EMAW-Nachrichten)",
                  Beschreibung   = "Diese Bibliothek wurde von Priletra:base automatisch angelegt.",
                  MandantenId    = mandantId,
                  KategorieArt   = 9,
                  Reihenfolge    = -1,
                  TechDaten      = new TechDatenType { ErstelltDatum = DateTime.Now, ErstelltUser = Kürzel }
               };

               // L = 1 and R = 2 are the values the root-path lookups below search for (L == 1).
               newKategorie.DokumentPfade.Add(new DokumentPfade { Bezeichnung = "[intern] emaw_(EMAW-Nachrichten)", L = 1, R = 2, TechDaten = new TechDatenType { ErstelltDatum = DateTime.Now, ErstelltUser = Kürzel } });
               // This is set before every SaveChanges in this class, with the same user acronym as
               // ErstelltUser.
               CommonValueTypeBase.UserAcronym = Kürzel;

               context.Dokumentkategorien.Add(newKategorie);
               // The synchronous SaveChanges does not observe the token, so cancellation cannot
               // stop this insert.
               context.SaveChanges();

               // Re-reads the category after the insert; if another row of kind 9 for the same
               // mandant exists, the unordered query may return that one instead. Projecting to
               // int means "no row" would give 0 here.
               KategorieId = await context
                                       .Dokumentkategorien
                                       .Where(kat => kat.MandantenId == mandantId &&
                                                     kat.KategorieArt == 9 &&
                                                     kat.TechDaten.Geloescht == (bool?)false)
                                       .Select(kat => kat.ID)
                                       .FirstOrDefaultAsync(CancellationToken);

               // When the re-read found a different category, the new category and its path are
               // only marked for removal. The next SaveChanges in this method writes that removal,
               // KategorieId keeps the found ID, and EmawPfadId stays null so the path is searched
               // below.
               if(KategorieId != newKategorie.ID)
               {
                  context.Remove(newKategorie.DokumentPfade.Single());
                  context.Remove(newKategorie);
               }
               else
                  EmawPfadId = newKategorie.DokumentPfade.Single().ID;
            }

            // Reached when the category already existed or when the newly created one lost the
            // re-check.
            if(!EmawPfadId.HasValue)
            {
               // KategorieId is non-null here: it was either found by the first query or set by
               // the int projection of the re-read.
               EmawPfadId = await context
                                 .DokumentPfade
                                 .Where(pfad => pfad.DokumentkategorienId                 == KategorieId!.Value 
                                             && pfad.L                                     ==  1 
                                             && pfad.TechDaten.Geloescht                   == (bool?)false)
                                 .Select(pfad => (int?)pfad.ID)
                                 .FirstOrDefaultAsync(CancellationToken);

               if(!EmawPfadId.HasValue)
               {
                  // Covers a category that exists without any root path.
                  var newRootPfad = new DokumentPfade
                  {
                     DokumentkategorienId = KategorieId.Value,
                     Bezeichnung          = "[intern] emaw_(EMAW-Nachrichten)",
                     L                    = 1, 
                     R                    = 2, 
                     TechDaten            = new TechDatenType { ErstelltDatum = DateTime.Now, ErstelltUser = Kürzel }
                  };
                  CommonValueTypeBase.UserAcronym = Kürzel;

                  context.DokumentPfade.Add(newRootPfad);
                  context.SaveChanges();

                  EmawPfadId = await context
                                    .DokumentPfade
                                    .Where(pfad => pfad.DokumentkategorienId == KategorieId.Value
                                                && pfad.L                    == 1
                                                && pfad.TechDaten.Geloescht  == (bool?)false)
                                    .Select(pfad => pfad.ID)
                                    .FirstOrDefaultAsync(CancellationToken);

                  // Same re-check as for the category: if a different root path comes back, the
                  // new one is marked for removal and EmawPfadId keeps the found ID.
                  if(EmawPfadId != newRootPfad.ID)
                     context.Remove(newRootPfad);
               }
            }

            // The type lookup is not filtered by mandant, while a newly created type is stored
            // with mandantId, so a matching type of any mandant is reused.
            int? DokTypId = await context
                                    .Dokumententypen
                                    .Where(typ => typ.Bezeichnung == "[intern] Typ(Unbekannt)" 
                                               && typ.Dateierweiterungen == "*" 
                                               && typ.TechDaten.Geloescht == false)
                                    .Select(typ => (int?)typ.Id)
                                    .FirstOrDefaultAsync(CancellationToken);

            if(!DokTypId.HasValue)
            {
               var newDokTyp = new Dokumententypen
               {
                  MandantenId = mandantId,
                  Bezeichnung = "[intern] Typ(Unbekannt)",
                  Dateierweiterungen = "*",
                  TechDaten = new TechDatenType { ErstelltDatum = DateTime.Now, ErstelltUser = Kürzel }
               };
               // Set again because this SaveChanges may be the first one reached in this call.
               CommonValueTypeBase.UserAcronym = Kürzel;
               context.Dokumententypen.Add(newDokTyp);
               context.SaveChanges();

               DokTypId = await context
                                .Dokumententypen
                                .Where(typ => typ.Bezeichnung == "[intern] Typ(Unbekannt)" 
                                           && typ.Dateierweiterungen == "*" 
                                           && typ.TechDaten.Geloescht == (bool?)false)
                                .Select(typ => typ.Id)
                                .FirstOrDefaultAsync(CancellationToken);

               // Same re-check pattern: a differing ID means another matching type was found, and
               // the new one is marked for removal.
               if(DokTypId != newDokTyp.Id)
                  context.Remove(newDokTyp);
            }

            // The CRC covers the uncompressed input; DeCompressDataAsync later compares it with
            // the CRC of the unzipped bytes.
            int Crc = Crc32.Instance.GetIntCrc32(stream);

            // Gives the bytes of a one-entry zip archive named after the document.
            var data = await CompressDataAsync(CancellationToken, Bezeichnung, stream);

            var dokument = new Dokumente
            {
               Bezeichnung          = Bezeichnung,
               PfadId               = EmawPfadId.Value,
               Status               = 0,
               DokumententypId      = DokTypId.Value,
               TechDaten            = new TechDatenType { ErstelltDatum = DateTime.Now, ErstelltUser = Kürzel },
            };

            // Stores whichever of raw and zipped bytes is smaller, with ties going to raw.
            // Example: 1000 bytes zipped to 1200 stores the raw 1000 bytes with GroesseCompressed
            // 1000, and zipped to 300 stores the 300 zip bytes with GroesseCompressed 300. This
            // keeps the reader's "compressed < size" test correct. The Arbeitsbereich fields get
            // the fixed text "None".
            dokument.Metadaten.Add(
               new DokumenteMeta
               {
                  Version                          = 1,
                  ArbeitsbereichDomain             = "None",
                  ArbeitsbereichFilename           = "None",
                  ArbeitsbereichHost               = "None",
                  ArbeitsbereichPath               = "None",
                  ArbeitsbereichUsername           = "None",
                  Groesse                          = (int)stream.Length,
                  GroesseCompressed                = data.Length >= stream.Length ? (int)stream.Length : data.Length,
                  CRCwert                          = Crc,
                  Daten                            = new DokumenteDaten { Daten =  (data.Length >= stream.Length ? stream.ToArray() : data)},
                  TechDaten                        = new TechDatenType { ErstelltDatum = DateTime.Now, ErstelltUser = Kürzel }
               });

            CommonValueTypeBase.UserAcronym = Kürzel;
            context.Dokumente.Add(dokument);
            // One SaveChanges inserts the document, its metadata and its data row through the
            // navigation properties. It also writes any removals marked earlier in this call.
            context.SaveChanges();

            // IDs, version and creation time are read from the tracked entities after SaveChanges
            // has filled in the keys.
            return Tracer.SetResult(new ReadOnlySimpleFile(dokument.ID, dokument.Bezeichnung, (int)stream.Length, Crc, dokument.Metadaten.Single().Version, dokument.Metadaten.Single().TechDaten.ErstelltDatum, stream));
         }
         catch(OperationCanceledException)
         {
            // Cancellation from any awaited lookup above ends in a null result; rows already saved
            // by earlier SaveChanges calls stay in the database.
            return Tracer.SetResult((ReadOnlySimpleFile?)null);
         }
      }

      /// <summary>
      /// Client counterpart of the save. Each row is added by entity-set name and saved on its own.
      /// When a later save fails, the rows saved just before it are deleted again and the exception
      /// is rethrown.
      /// </summary>
      public async Task<IReadOnlySimpleFile> SaveNewEmawFileAsync(CancellationToken CancellationToken, QlClients.QlDataClient context, int mandantId, string Bezeichnung, string Kürzel, MemoryStream stream)
      {
         using var Tracer = Log.Tracer(CancellationToken, context, mandantId, Bezeichnung, Kürzel, $"data[{stream.Length}]");
         try {
            int? EmawPfadId = null;

            // Projecting to an anonymous type and reading ?.ID makes "no row" come back as null.
            int? KategorieId = context
                                 .Dokumentkategorien
                                 .Where(kat => kat.MandantenId == mandantId &&
                                               kat.KategorieArt == 9 &&
                                               kat.TechDaten.Geloescht != default(bool?) && 
                                               kat.TechDaten.Geloescht == false)
                                 .Select(kat => new { kat.ID })
                                 .FirstOrDefault()
                                 ?.ID;

            if(!KategorieId.HasValue)
            {
               QlClients.Dokumentkategorien? newKategorie = new QlClients.Dokumentkategorien()
               {
                  Bezeichnung = "[intern] emaw_(EMAW-Nachrichten)",
                  Beschreibung = "Diese Bibliothek wurde von Priletra:base automatisch angelegt.",
                  MandantenId = mandantId,
                  KategorieArt = 9,
                  Reihenfolge = -1,
               };

               newKategorie.TechDaten = new QlClients.TechDatenType { ErstelltDatum = DateTime.Now, ErstelltUser = Kürzel, };
               QlClients.DokumentPfade? newPfad = new QlClients.DokumentPfade()
               {
                  Bezeichnung = "[intern] emaw_(EMAW-Nachrichten)", 
                  L = 1,
                  R = 2
               };

               newPfad.TechDaten = new QlClients.TechDatenType { ErstelltDatum = DateTime.Now, ErstelltUser = Kürzel, };
               // Only the category is added at first, because the path needs the category's
               // generated ID as its foreign key.
               context.AddObject("Dokumentkategorien", newKategorie);

               await context.SaveChangesAsync(CancellationToken);
               // If saving the path fails, the already-saved category is deleted again before
               // rethrowing, so no category is left without a root path.
               try
               {
                  newKategorie.DokumentPfade.Add(newPfad);
                  // The foreign key is set explicitly from the ID the previous save assigned.
                  newPfad.DokumentkategorienId = newKategorie.ID;
                  context.AddObject("DokumentPfade", newPfad);
                  await context.SaveChangesAsync(CancellationToken);
               }
               catch(Exception)
               {
                  context.DeleteObject(newKategorie);
                  await context.SaveChangesAsync(CancellationToken);
                  throw;
               }

               // Re-check after creation, using the same filter as the first lookup.
               KategorieId = context
                                 .Dokumentkategorien
                                 .Where(kat => kat.MandantenId == mandantId &&
                                               kat.KategorieArt == 9 &&
                                               kat.TechDaten.Geloescht != default(bool?) &&
                                               kat.TechDaten.Geloescht == false)
                                 .Select(kat => new { kat.ID })
                                 .FirstOrDefault()
                                 ?.ID;

               // On losing the re-check, the new path and category are deleted in one save;
               // EmawPfadId stays null so the found category's path is looked up next.
               if(KategorieId != newKategorie.ID)
               {
                  context.DeleteObject(newPfad);
                  context.DeleteObject(newKategorie);
                  await context.SaveChangesAsync(CancellationToken);
               }
               else
                  EmawPfadId = newKategorie.DokumentPfade.Single().ID;

               newKategorie = null;
               newPfad = null;
            }

            // This one lookup serves both the category that already existed and the category that
            // lost the re-check.
            if(!EmawPfadId.HasValue)
               EmawPfadId = context
                                 .DokumentPfade
                                 .Where(pfad => pfad.DokumentkategorienId == KategorieId!.Value
                                               && pfad.L == 1
                                               && pfad.TechDaten.Geloescht != default(bool?)
                                               && pfad.TechDaten.Geloescht == false)
                                 .Select(pfad => new { pfad.ID })
                                 .FirstOrDefault()
                                 ?.ID;

            // The category has no root path yet. One is created and re-checked as above, but a
            // losing row here is deleted right away with its own save.
            if(!EmawPfadId.HasValue)
            {
               QlClients.DokumentPfade? newRootPfad = new QlClients.DokumentPfade()
               {
                  DokumentkategorienId = KategorieId!.Value,
                  Bezeichnung = "[intern] emaw_(EMAW-Nachrichten)", 
                  L = 1, 
                  R = 2
               };

               newRootPfad.TechDaten = new QlClients.TechDatenType { ErstelltDatum = DateTime.Now, ErstelltUser = Kürzel, };
               context.AddObject("DokumentPfade", newRootPfad);
               await context.SaveChangesAsync(CancellationToken);

               EmawPfadId = context
                                 .DokumentPfade
                                 .Where(pfad => pfad.DokumentkategorienId == KategorieId.Value 
                                             && pfad.L == 1
                                             && pfad.TechDaten.Geloescht != default(bool?)
                                             && pfad.TechDaten.Geloescht == false)
                                 .Select(pfad => new { pfad.ID })
                                 .FirstOrDefault()
                                 ?.ID;

               if(EmawPfadId != newRootPfad.ID)
               {
                  context.DeleteObject(newRootPfad);
                  await context.SaveChangesAsync(CancellationToken);
               }

               newRootPfad = null;
            }


            // As in the EF overload, no mandant filter is applied, so a matching type of any
            // mandant is reused.
            int? DokTypId = context
                                    .Dokumententypen
                                    .Where(typ => typ.Bezeichnung == "[intern] Typ(Unbekannt)" 
                                               && typ.Dateierweiterungen == "*" 
                                               && typ.TechDaten.Geloescht != default(bool?) 
                                               && typ.TechDaten.Geloescht == false)
                                    .Select(typ => new { typ.Id })
                                    .FirstOrDefault()
                            ?.Id;

            if(!DokTypId.HasValue)
            {
               QlClients.Dokumententypen? newDokTyp = new QlClients.Dokumententypen()
               {
                  MandantenId = mandantId,
                  Bezeichnung = "[intern] Typ(Unbekannt)",
                  Dateierweiterungen = "*"
               };

               newDokTyp.TechDaten = new QlClients.TechDatenType { ErstelltDatum = DateTime.Now, ErstelltUser = Kürzel, };
               context.AddObject("Dokumententypen", newDokTyp);
               await context.SaveChangesAsync(CancellationToken);

               DokTypId = context
                                    .Dokumententypen
                                    .Where(typ => typ.Bezeichnung == "[intern] Typ(Unbekannt)" 
                                               && typ.Dateierweiterungen == "*" 
                                               && typ.TechDaten.Geloescht != default(bool?) 
                                               && typ.TechDaten.Geloescht == false)
                                    .Select(typ => new { typ.Id })
                                    .FirstOrDefault()
                            ?.Id;

               // A differing ID means another matching type exists, and the new one is deleted
               // right away.
               if(DokTypId != newDokTyp.Id)
               {
                  context.DeleteObject(newDokTyp);
                  await context.SaveChangesAsync(CancellationToken);
               }

               newDokTyp = null;
            }


            // The CRC is taken over the uncompressed input, as DeCompressDataAsync expects.
            int Crc = Crc32.Instance.GetIntCrc32(stream);

            var data = await CompressDataAsync(CancellationToken, Bezeichnung, stream);


            QlClients.Dokumente? document = new QlClients.Dokumente()
            {
               Bezeichnung = Bezeichnung,
               PfadId = EmawPfadId.Value,
               Status = 0,
               DokumententypId = DokTypId.Value
            };

            document.TechDaten = new QlClients.TechDatenType { ErstelltDatum = DateTime.Now, ErstelltUser = Kürzel, };
            // Applies the same smaller-of-raw-or-zipped rule as the EF overload, which the
            // reader's "compressed < size" test depends on.
            document.Metadaten.Add(
               new QlClients.DokumenteMeta
               {
                  Version = 1,
                  ArbeitsbereichDomain = "None",
                  ArbeitsbereichFilename = "None",
                  ArbeitsbereichHost = "None",
                  ArbeitsbereichPath = "None",
                  ArbeitsbereichUsername = "None",
                  Groesse = (int)stream.Length,
                  GroesseCompressed = data.Length >= stream.Length ? (int)stream.Length : data.Length,
                  CRCwert = Crc,
                  Daten = new QlClients.DokumenteDaten { Daten = (data.Length >= stream.Length ? stream.ToArray() : data) },
                  TechDaten = new QlClients.TechDatenType { ErstelltDatum = DateTime.Now, ErstelltUser = Kürzel }
               });


            // The document and its data row are saved first because the metadata row needs both
            // their generated IDs.
            context.AddObject("Dokumente", document);
            context.AddObject("DokumenteDaten", document.Metadaten.Single().Daten);
            await context.SaveChangesAsync(CancellationToken);

            try
            {
               // The metadata row takes the data row's ID; GetReadonlyFileAsync depends on this
               // pairing when it matches DokumenteDaten.ID to the metadata ID.
               document.Metadaten.Single().ID = document.Metadaten.Single().Daten.ID;
               document.Metadaten.Single().DokumentID = document.ID;

               context.AddObject("DokumenteMeta", document.Metadaten.Single());
               await context.SaveChangesAsync(CancellationToken);
            }
            catch(Exception)
            {
               // Undoes the two rows saved above so a failed metadata insert leaves no document
               // without versions.
               context.DeleteObject(document.Metadaten.Single().Daten);
               context.DeleteObject(document);
               await context.SaveChangesAsync(CancellationToken);
               throw;
            }

            // A null version is reported as 1, and only the DateTime part of the offset timestamp
            // is returned.
            return Tracer.SetResult(new ReadOnlySimpleFile(document.ID, document.Bezeichnung, (int)stream.Length, Crc, document.Metadaten.Single().Version ?? 1, document.Metadaten.Single().TechDaten.ErstelltDatum.DateTime, stream));
         }
         catch(OperationCanceledException)
         {
            return Tracer.SetResult((ReadOnlySimpleFile?) null);
         }
      }
      /// <summary>
      /// Appends a new version to an existing document with the same compression and CRC rules as
      /// the save. The highest version is read without a deletion filter, so deleted versions count
      /// as well. First throws InvalidOperationException when the document has no metadata rows at
      /// all.
      /// </summary>
      public async Task<IReadOnlySimpleFile> UpdateEmawFileAsync(CancellationToken CancellationToken, QlDataContext context, int fileId, string Kürzel, MemoryStream stream)
      {
         using var Tracer = Log.Tracer(CancellationToken, context.ContextName, fileId, Kürzel, $"data[{stream.Length}]");
         try
         {
            // This query is synchronous and does not observe the token.
            var dokumentenMeta = context
                                       .DokumenteMeta
                                       .Where(m => m.DokumentID == fileId)
                                       .OrderByDescending(m => m.Version)
                                       .Select(m => new
                                       {
                                          m.Version,
                                          m.Dokument.Bezeichnung
                                       }).First();

            var Crc = Crc32.Instance.GetIntCrc32(stream);
            var data = await CompressDataAsync(CancellationToken, dokumentenMeta.Bezeichnung, stream);

            // Example: a highest version of 3 gives a new row with Version 4. The data row is
            // inserted through the Daten navigation in the same SaveChanges.
            var metadata = new DokumenteMeta
            {
               Version = dokumentenMeta.Version + 1,
               DokumentID = fileId,
               ArbeitsbereichDomain = "None",
               ArbeitsbereichFilename = "None",
               ArbeitsbereichHost = "None",
               ArbeitsbereichPath = "None",
               ArbeitsbereichUsername = "None",
               Groesse = (int)stream.Length,
               GroesseCompressed = data.Length >= stream.Length ? (int)stream.Length : data.Length,
               CRCwert = Crc,
               Daten = new DokumenteDaten { Daten = (data.Length >= stream.Length ? stream.ToArray() : data) },
               TechDaten = new TechDatenType { ErstelltDatum = DateTime.Now, ErstelltUser = Kürzel }
            };


            // Set before the SaveChanges, as in the other EF methods.
            CommonValueTypeBase.UserAcronym = Kürzel;
            context.DokumenteMeta.Add(metadata);
            context.SaveChanges();

            return Tracer.SetResult(new ReadOnlySimpleFile(fileId, dokumentenMeta.Bezeichnung, (int)stream.Length, Crc, metadata.Version, metadata.TechDaten.ErstelltDatum, stream));
         }
         catch(OperationCanceledException)
         {
            return Tracer.SetResult((ReadOnlySimpleFile?)null);
         }
      }

      /// <summary>
      /// Client counterpart of the update. The data row is saved first, then the metadata row under
      /// the same ID; if the metadata save fails, the data row is deleted again and the exception
      /// rethrown.
      /// </summary>
      public async Task<IReadOnlySimpleFile> UpdateEmawFileAsync(CancellationToken CancellationToken, QlClients.QlDataClient context, int fileId, string Kürzel, MemoryStream stream)
      {
         using var Tracer = Log.Tracer(CancellationToken, context, fileId, Kürzel, $"data[{stream.Length}]");
         try
         {
            var dokumentenMeta = context
                                       .DokumenteMeta
                                       .Where(m => m.DokumentID == fileId)
                                       .OrderByDescending(m => m.Version)
                                       .Select(m => new
                                       {
                                          m.ID,
                                          FileId = m.Dokument.ID,
                                          m.Version,
                                          m.Dokument.Bezeichnung
                                       })
                                       .First();

            var Crc = Crc32.Instance.GetIntCrc32(stream);
            var data = await CompressDataAsync(CancellationToken, dokumentenMeta.Bezeichnung, stream);

            var metadata = new QlClients.DokumenteMeta
            {
               Version = dokumentenMeta.Version == null ? null : dokumentenMeta.Version + 1,
               DokumentID = fileId,
               ArbeitsbereichDomain = "None",
               ArbeitsbereichFilename = "None",
               ArbeitsbereichHost = "None",
               ArbeitsbereichPath = "None",
               ArbeitsbereichUsername = "None",
               Groesse = (int)stream.Length,
               GroesseCompressed = data.Length >= stream.Length ? (int)stream.Length : data.Length,
               CRCwert = Crc,
               Daten = new QlClients.DokumenteDaten { Daten = (data.Length >= stream.Length ? stream.ToArray() : data) },
               TechDaten = new QlClients.TechDatenType { ErstelltDatum = DateTime.Now, ErstelltUser = Kürzel }
            };


            context.AddObject("DokumenteDaten", metadata.Daten);
            await context.SaveChangesAsync(CancellationToken);

            try
            {
               // Gives the metadata row the data row's key, the pairing the readers rely on.
               metadata.ID = metadata.Daten.ID;

               context.AddObject("DokumenteMeta", metadata);
               await context.SaveChangesAsync(CancellationToken);
            }
            catch(Exception)
            {
               context.DeleteObject(metadata.Daten);
               await context.SaveChangesAsync(CancellationToken);
               throw;
            }

            return Tracer.SetResult(new ReadOnlySimpleFile(fileId, dokumentenMeta.Bezeichnung, (int)stream.Length, Crc, metadata.Version ?? 1, metadata.TechDaten.ErstelltDatum.DateTime, stream));
         }
         catch(OperationCanceledException)
         {
            return Tracer.SetResult((ReadOnlySimpleFile?)null);
         }
      }


      /// <summary>
      /// Writes one password-protected zip entry, named by filename, into memory and returns the
      /// archive bytes. The work is synchronous, with Task.FromResult only wrapping the result. The
      /// token is used only by the tracer.
      /// </summary>
      private Task<byte[]> CompressDataAsync(CancellationToken CancellationToken, string filename, Stream data)
      {
         using var Tracer = Log.Tracer(CancellationToken, filename, $"data[{data.Length}]");
         // The buffer is presized to the input length and grows if the archive turns out larger.
         using var Mem = new MemoryStream((int)data.Length);
         Mem.Position = 0;
         using(var ZipWriter = new ZipWriter(Mem, false))
         {
            // The same password string is given to ZipReader in DeCompressDataAsync; the two must
            // stay identical or stored archives cannot be read back.
            var localHeader = new ZipItemLocalHeader(filename) { EncryptionPassword = "<zip-password>" };
            ZipWriter.WriteItemLocalHeader( localHeader );
            ZipWriter.WriteItemData( data );
            // The archive is closed inside the using block so its trailing records are in Mem
            // before ToArray reads it.
            ZipWriter.CloseZipFile();
         }
         Mem.Position = 0;
         
         Tracer.SetResult($"data[{Mem.Length}]");
         return Task.FromResult(Mem.ToArray());
      }
      /// <summary>
      /// Reads the first entry of the archive into a new MemoryStream and returns it only if its
      /// length and CRC match the database values. On a mismatch it throws a plain Exception naming
      /// both values. Like CompressDataAsync, it runs synchronously.
      /// </summary>
      private Task<Stream> DeCompressDataAsync(CancellationToken CancellationToken, byte[] data, int Size, int Crc)
      {
         using var Tracer = Log.Tracer(CancellationToken, $"data[{data.Length}]", Size, Crc);
         // Wraps the stored bytes read-only, without copying them.
         using var Mem = new MemoryStream(data, false);
         Mem.Position = 0;
         using(var ZipReader = new ZipReader(Mem, "<zip-password>"))
         {
            var localHeader = ZipReader.ReadItemLocalHeader()!;
            var rtn = new MemoryStream();
            ZipReader.ReadItemData(rtn);
            // Rewound so the length check and the CRC computation start at byte 0.
            rtn.Position = 0;

            // Passes only if the real length equals the database size and the header's size, when
            // present, agrees too. Example: database 1000, header 1000, unzipped 998 fails on the
            // real length. A header without a size is ignored and only the real length is
            // compared.
            if(rtn.Length != Size || (localHeader.UncompressedSize.HasValue && localHeader.UncompressedSize != Size))
               throw new Exception($"Dateigrößenkonflikt: DB Größe: {Size} Bytes, Angebliche Größe: {localHeader.UncompressedSize?.ToString() ?? "?"} Bytes, Tatsächliche Größe: {rtn.Length} Bytes.");

            var RealCrc = Crc32.Instance.GetIntCrc32(rtn);
            // Both CRCs appear in the message as eight hex digits.
            if(Crc != RealCrc)
               throw new Exception("HashCodeKonflikt: DB CRC32: 0x" + Crc.ToString("X8") + ", Tatsächliche CRC32: 0x" + RealCrc.ToString("X8") + ".");

            Tracer.SetResult($"data[{rtn.Length}]");
            // The result stream stays open because only the reader and the input MemoryStream are
            // disposed.
            return Task.FromResult<Stream>(rtn);
         }
      }
   }
}
