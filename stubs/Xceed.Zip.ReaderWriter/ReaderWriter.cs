// Stand-in for Xceed.Zip.ReaderWriter (Xceed Zip for .NET): writes and reads zip items one by one,
// password-protected, through DotNetZip (Ionic.Zip).
using System;
using System.IO;
using Ionic.Zip;

namespace Xceed.Zip.ReaderWriter
{
    public class ZipItemLocalHeader
    {
        public ZipItemLocalHeader(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; set; }
        public string EncryptionPassword { get; set; }
        public long? UncompressedSize { get; set; }
    }

    public class ZipWriter : IDisposable
    {
        private readonly ZipOutputStream _zip;

        // DotNetZip names its entries in IBM437
        static ZipWriter() => System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);

        public ZipWriter(Stream outputStream, bool closeStream)
        {
            _zip = new ZipOutputStream(outputStream, !closeStream);
        }

        public void WriteItemLocalHeader(ZipItemLocalHeader header)
        {
            _zip.Password = header.EncryptionPassword;
            _zip.Encryption = string.IsNullOrEmpty(header.EncryptionPassword) ? EncryptionAlgorithm.None : EncryptionAlgorithm.PkzipWeak;
            _zip.PutNextEntry(header.FileName);
        }

        public void WriteItemData(Stream data) => data.CopyTo(_zip);

        public void CloseZipFile() => _zip.Close();

        public void Dispose() => _zip.Dispose();
    }

    public class ZipReader : IDisposable
    {
        private readonly ZipInputStream _zip;

        static ZipReader() => System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);

        public ZipReader(Stream inputStream, string password)
        {
            _zip = new ZipInputStream(inputStream, true) { Password = password };
        }

        /// <summary>The next item's header, or null at the end of the zip.</summary>
        public ZipItemLocalHeader ReadItemLocalHeader()
        {
            var entry = _zip.GetNextEntry();
            return entry == null ? null : new ZipItemLocalHeader(entry.FileName) { UncompressedSize = entry.UncompressedSize > 0 ? entry.UncompressedSize : null };
        }

        public void ReadItemData(Stream destination) => _zip.CopyTo(destination);

        public void Dispose() => _zip.Dispose();
    }

    public static class Licenser
    {
        public static string LicenseKey { get; set; }
    }
}
