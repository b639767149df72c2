/*
 * Declares file-store operations as overload pairs that differ only in the data access they use, a
 * QlDataContext or a QlDataClient. Each operation takes the cancellation token first and returns
 * the stored file as an IReadOnlySimpleFile. Callers choose the overload that matches the access
 * object they already hold.
 */
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Priletra.life.data;
using QlClients = Raldero.connect.core.Clients;

namespace BelveNor.Services.NorsaZaSimpleDataService
{
   /// <summary>
   /// Access to files stored in the Priletra.life document store (DokumenteMeta/DokumenteDaten),
   /// through the database context or the data client.
   /// </summary>
   public interface INorsaZaSimpleDataService
   {
      Task<IReadOnlySimpleFile> GetReadonlyFileAsync(CancellationToken CancellationToken, QlDataContext context, int fileId, int version = -1);
      Task<IReadOnlySimpleFile> GetReadonlyFileAsync(CancellationToken CancellationToken, QlClients.QlDataClient context, int fileId, int version = -1);
      /// <summary>
      /// The save overloads place new content under a mandantId with a Bezeichnung and Kürzel. The
      /// update overloads address an existing file by fileId and take only the Kürzel besides the
      /// content.
      /// </summary>
      Task<IReadOnlySimpleFile> SaveNewEmawFileAsync(CancellationToken CancellationToken, QlDataContext context, int mandantId, string Bezeichnung, string Kürzel, MemoryStream stream);
      Task<IReadOnlySimpleFile> SaveNewEmawFileAsync(CancellationToken CancellationToken, QlClients.QlDataClient context, int mandantId, string Bezeichnung, string Kürzel, MemoryStream stream);
      Task<IReadOnlySimpleFile> UpdateEmawFileAsync(CancellationToken CancellationToken, QlDataContext context, int fileId, string Kürzel, MemoryStream stream);
      Task<IReadOnlySimpleFile> UpdateEmawFileAsync(CancellationToken CancellationToken, QlClients.QlDataClient context, int fileId, string Kürzel, MemoryStream stream);
   }

   /// <summary>
   /// A stored file version, read-only.
   /// </summary>
   public interface IReadOnlySimpleFile
   {
      int Id { get; }
      int Crc { get; }
      int Size { get; }
      int Version { get; }
      string Filename { get; }
      Stream Data { get; }
   }
}
