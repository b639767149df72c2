// Stand-in for Aspose.Zip's other archive formats and its ArchiveFactory. Tar, 7z and rar are read with SharpCompress;
// the single-stream formats are unpacked with System.IO.Compression (gzip), SharpZipLib (bzip2, Unix compress .Z)
// and SharpCompress (xz, lzip).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using SharpCompress.Common;
using SharpCompress.Readers;

namespace Aspose.Zip
{
    public interface IArchive : IDisposable { }

    /// <summary>An archive that holds exactly one compressed file.</summary>
    public interface IArchiveFileEntry
    {
        string Name { get; }
    }

    public static class ArchiveFactory
    {
        /// <summary>The archive for the file, chosen by its leading bytes; null for a format that is not an archive.</summary>
        public static IArchive GetArchive(string path)
        {
            var head = new byte[262];
            int read;
            using (var file = File.OpenRead(path))
                read = file.Read(head, 0, head.Length);
            bool StartsWith(params byte[] sig) => read >= sig.Length && head.Take(sig.Length).SequenceEqual(sig);

            if (StartsWith(0x50, 0x4B, 0x03, 0x04) || StartsWith(0x50, 0x4B, 0x05, 0x06))
                return new Archive(path);
            if (StartsWith(0x37, 0x7A, 0xBC, 0xAF, 0x27, 0x1C))
                return new SevenZip.SevenZipArchive(path);
            if (StartsWith(0x52, 0x61, 0x72, 0x21, 0x1A, 0x07))
                return new Rar.RarArchive(path);
            if (StartsWith(0x1F, 0x8B))
                return new Gzip.GzipArchive(path);
            if (StartsWith(0x42, 0x5A, 0x68))
                return new Bzip2.Bzip2Archive(path);
            if (StartsWith(0xFD, 0x37, 0x7A, 0x58, 0x5A, 0x00))
                return new Xz.XzArchive(path);
            if (StartsWith(0x4C, 0x5A, 0x49, 0x50))
                return new Lzip.LzipArchive(path);
            if (StartsWith(0x1F, 0x9D))
                return new Z.ZArchive(path);
            if (read >= 262 && System.Text.Encoding.ASCII.GetString(head, 257, 5) == "ustar")
                return new Tar.TarArchive(path);
            return null;
        }
    }

    /// <summary>The entries of a tar, 7z or rar archive, read with SharpCompress.</summary>
    public abstract class MultiEntryArchive<TEntry> : IArchive where TEntry : MultiEntryArchiveEntry
    {
        private readonly string _path;

        protected MultiEntryArchive(string path)
        {
            _path = path;
            using var archive = OpenArchive(path, null);
            Entries = archive.Entries.Select(e => CreateEntry(e, path)).ToList().AsReadOnly();
        }

        private protected abstract TEntry CreateEntry(SharpCompress.Archives.IArchiveEntry entry, string path);

        internal static SharpCompress.Archives.IArchive OpenArchive(string path, string password)
            => SharpCompress.Archives.ArchiveFactory.OpenArchive(path, new ReaderOptions { Password = password });

        public ReadOnlyCollection<TEntry> Entries { get; }

        public void Dispose() { }
    }

    public abstract class MultiEntryArchiveEntry
    {
        private readonly string _path;

        private protected MultiEntryArchiveEntry(SharpCompress.Archives.IArchiveEntry entry, string path)
        {
            _path = path;
            Name = entry.Key;
            IsDirectory = entry.IsDirectory;
            CompressedSize = (ulong)Math.Max(0, entry.CompressedSize);
            UncompressedSize = (ulong)Math.Max(0, entry.Size);
        }

        public string Name { get; }

        public bool IsDirectory { get; }

        public ulong CompressedSize { get; }

        public ulong UncompressedSize { get; }

        public long Length => (long)UncompressedSize;

        /// <summary>A wrong or missing password of an encrypted entry gives InvalidDataException.</summary>
        public FileInfo Extract(string path, string password = null)
        {
            try
            {
                using var archive = MultiEntryArchive<MultiEntryArchiveEntry>.OpenArchive(_path, password);
                var entry = archive.Entries.First(e => e.Key == Name);
                using (var data = entry.OpenEntryStream())
                using (var output = File.Create(path))
                    data.CopyTo(output);
            }
            catch (CryptographicException ex)
            {
                throw new InvalidDataException(ex.Message, ex);
            }
            return new FileInfo(path);
        }
    }

    /// <summary>An archive of one compressed stream.</summary>
    public abstract class SingleStreamArchive : IArchive, IArchiveFileEntry
    {
        private readonly string _path;

        protected SingleStreamArchive(string path) { _path = path; }

        /// <summary>The formats keep no name of the packed file.</summary>
        public string Name => "File.bin";

        protected abstract Stream Decompress(Stream compressed);

        public FileInfo Extract(string path)
        {
            using (var source = File.OpenRead(_path))
            using (var data = Decompress(source))
            using (var output = File.Create(path))
                data.CopyTo(output);
            return new FileInfo(path);
        }

        public void Dispose() { }
    }
}

namespace Aspose.Zip.Tar
{
    public class TarArchive : MultiEntryArchive<TarEntry>
    {
        public TarArchive(string path) : base(path) { }

        private protected override TarEntry CreateEntry(SharpCompress.Archives.IArchiveEntry entry, string path) => new(entry, path);
    }

    public class TarEntry : MultiEntryArchiveEntry
    {
        internal TarEntry(SharpCompress.Archives.IArchiveEntry entry, string path) : base(entry, path) { }
    }
}

namespace Aspose.Zip.SevenZip
{
    public class SevenZipArchive : MultiEntryArchive<SevenZipArchiveEntry>
    {
        public SevenZipArchive(string path) : base(path) { }

        private protected override SevenZipArchiveEntry CreateEntry(SharpCompress.Archives.IArchiveEntry entry, string path)
            => entry.IsEncrypted ? new SevenZipArchiveEntryEncrypted(entry, path) : new SevenZipArchiveEntryPlain(entry, path);
    }

    public abstract class SevenZipArchiveEntry : MultiEntryArchiveEntry
    {
        private protected SevenZipArchiveEntry(SharpCompress.Archives.IArchiveEntry entry, string path) : base(entry, path) { }
    }

    public class SevenZipArchiveEntryPlain : SevenZipArchiveEntry
    {
        internal SevenZipArchiveEntryPlain(SharpCompress.Archives.IArchiveEntry entry, string path) : base(entry, path) { }
    }

    public class SevenZipArchiveEntryEncrypted : SevenZipArchiveEntry
    {
        internal SevenZipArchiveEntryEncrypted(SharpCompress.Archives.IArchiveEntry entry, string path) : base(entry, path) { }
    }
}

namespace Aspose.Zip.Rar
{
    public class RarArchive : MultiEntryArchive<RarArchiveEntry>
    {
        public RarArchive(string path) : base(path) { }

        private protected override RarArchiveEntry CreateEntry(SharpCompress.Archives.IArchiveEntry entry, string path)
            => entry.IsEncrypted ? new RarArchiveEntryEncrypted(entry, path) : new RarArchiveEntryPlain(entry, path);
    }

    public abstract class RarArchiveEntry : MultiEntryArchiveEntry
    {
        private protected RarArchiveEntry(SharpCompress.Archives.IArchiveEntry entry, string path) : base(entry, path) { }
    }

    public class RarArchiveEntryPlain : RarArchiveEntry
    {
        internal RarArchiveEntryPlain(SharpCompress.Archives.IArchiveEntry entry, string path) : base(entry, path) { }
    }

    public class RarArchiveEntryEncrypted : RarArchiveEntry
    {
        internal RarArchiveEntryEncrypted(SharpCompress.Archives.IArchiveEntry entry, string path) : base(entry, path) { }
    }
}

namespace Aspose.Zip.Gzip
{
    public class GzipArchive : SingleStreamArchive
    {
        public GzipArchive(string path) : base(path) { }

        protected override Stream Decompress(Stream compressed) => new System.IO.Compression.GZipStream(compressed, System.IO.Compression.CompressionMode.Decompress);
    }
}

namespace Aspose.Zip.Bzip2
{
    public class Bzip2Archive : SingleStreamArchive
    {
        public Bzip2Archive(string path) : base(path) { }

        protected override Stream Decompress(Stream compressed) => new ICSharpCode.SharpZipLib.BZip2.BZip2InputStream(compressed);
    }
}

namespace Aspose.Zip.Xz
{
    public class XzArchive : SingleStreamArchive
    {
        public XzArchive(string path) : base(path) { }

        protected override Stream Decompress(Stream compressed) => new SharpCompress.Compressors.Xz.XZStream(compressed);
    }
}

namespace Aspose.Zip.Lzip
{
    public class LzipArchive : SingleStreamArchive
    {
        public LzipArchive(string path) : base(path) { }

        protected override Stream Decompress(Stream compressed) => new SharpCompress.Compressors.LZMA.LZipStream(compressed, SharpCompress.Compressors.CompressionMode.Decompress);
    }
}

namespace Aspose.Zip.Z
{
    public class ZArchive : SingleStreamArchive
    {
        public ZArchive(string path) : base(path) { }

        protected override Stream Decompress(Stream compressed) => new ICSharpCode.SharpZipLib.Lzw.LzwInputStream(compressed);
    }
}
