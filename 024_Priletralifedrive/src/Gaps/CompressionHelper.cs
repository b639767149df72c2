/*
 * Packs a stream into an in-memory zip archive with one entry and reads it back. Both directions
 * use the same class-level password, so only data written by CompressLibZipStream, or with that
 * same password, can be read by DecompressLibZipStream.
 */
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Priletra.life.drive
{
    /// <summary>
    /// Documents are stored as a zip archive of one entry, encrypted with the library password (ZipCrypto).
    /// </summary>
    internal class CompressionHelper
    {
        protected static readonly string LibEncryptionPass = "<lib-encryption-password>";

        internal static MemoryStream CompressLibZipStream(Stream InputStream)
        {
            var output = new MemoryStream();
            // IsStreamOwner = false lets disposing the zip stream finish the archive without
            // closing output, so output can still be rewound and returned.
            using (var zip = new ZipOutputStream(output) { IsStreamOwner = false, Password = LibEncryptionPass })
            {
                zip.PutNextEntry(new ZipEntry("data"));
                InputStream.CopyTo(zip);
                zip.CloseEntry();
            }
            output.Seek(0, SeekOrigin.Begin);
            return output;
        }

        internal static MemoryStream DecompressLibZipStream(Stream CompressedStream)
        {
            using (var zip = new ZipInputStream(CompressedStream) { IsStreamOwner = false, Password = LibEncryptionPass })
            {
                // Only the first entry is read; any further entries in the archive are ignored.
                if (zip.GetNextEntry() == null)
                    throw new InvalidOperationException("The compressed data stream is empty.");
                var output = new MemoryStream();
                zip.CopyTo(output);
                output.Seek(0, SeekOrigin.Begin);
                return output;
            }
        }
    }
}
