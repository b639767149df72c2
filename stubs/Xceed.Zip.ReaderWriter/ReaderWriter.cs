// Stand-in for Xceed.Zip.ReaderWriter (Xceed Zip for .NET), not served here. Its licence check stays in
// force: no key of this stand-in is valid, so a reader or writer refuses to start, as the library does
// with a key it does not accept.
using System;
using System.ComponentModel;
using System.IO;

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
        public ZipWriter(Stream outputStream, bool closeStream) => Licenser.Check(typeof(ZipWriter));

        public void WriteItemLocalHeader(ZipItemLocalHeader header) { }

        public void WriteItemData(Stream data) { }

        public void CloseZipFile() { }

        public void Dispose() { }
    }

    public class ZipReader : IDisposable
    {
        public ZipReader(Stream inputStream, string password) => Licenser.Check(typeof(ZipReader));

        public ZipItemLocalHeader ReadItemLocalHeader() => null;

        public void ReadItemData(Stream destination) { }

        public void Dispose() { }
    }

    public static class Licenser
    {
        public static string LicenseKey { get; set; }

        internal static void Check(Type type) =>
            throw new LicenseException(type, null, $"The licence key '{LicenseKey}' is not valid for {type.Name}.");
    }
}
