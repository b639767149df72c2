// Stand-in for Aspose.Zip's zip archive (Archive, ArchiveEntry and its plain/encrypted kinds). Reading and writing,
// with or without a password, is handed on to SharpZipLib.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Aspose.Zip.Saving;
using ICSharpCode.SharpZipLib.Zip;

namespace Aspose.Zip
{
    public class ArchiveLoadOptions
    {
        public string DecryptionPassword { get; set; }
    }

    public class Archive : IArchive
    {
        private readonly ZipFile _zip;
        private readonly ArchiveEntrySettings _settings;
        private readonly List<ArchiveEntry> _entries = new();

        /// <summary>A new, empty archive whose entries are written with the given settings.</summary>
        public Archive(ArchiveEntrySettings newEntrySettings = null)
        {
            _settings = newEntrySettings ?? new ArchiveEntrySettings();
        }

        public Archive(Stream sourceStream, ArchiveLoadOptions loadOptions = null)
        {
            var copy = new MemoryStream();
            sourceStream.CopyTo(copy);
            copy.Position = 0;
            _zip = Open(copy);
            Load(loadOptions);
        }

        public Archive(string path, ArchiveLoadOptions loadOptions = null)
        {
            _zip = Open(File.OpenRead(path));
            Load(loadOptions);
        }

        private static ZipFile Open(Stream stream)
        {
            try
            {
                return new ZipFile(stream, false);
            }
            catch (ZipException ex)
            {
                stream.Dispose();
                throw new InvalidDataException(ex.Message, ex);
            }
        }

        private void Load(ArchiveLoadOptions loadOptions)
        {
            foreach (ZipEntry entry in _zip)
                _entries.Add(entry.IsCrypted
                    ? new ArchiveEntryEncrypted(this, entry, loadOptions?.DecryptionPassword)
                    : new ArchiveEntryPlain(this, entry));
        }

        public ReadOnlyCollection<ArchiveEntry> Entries => _entries.AsReadOnly();

        /// <summary>
        /// The source is copied into memory at once, so it may be disposed after this call;
        /// Aspose.Zip reads it only when the archive is saved.
        /// </summary>
        public ArchiveEntry CreateEntry(string name, Stream source)
        {
            var data = new MemoryStream();
            source.Position = source.CanSeek ? 0 : source.Position;
            source.CopyTo(data);
            var entry = new ArchiveEntryPlain(this, name, data.ToArray());
            _entries.Add(entry);
            return entry;
        }

        public ArchiveEntry CreateEntry(string name, string path) => CreateEntry(name, new FileInfo(path));

        /// <summary>
        /// The file is read in full and closed here; Aspose.Zip by default opens it only when the
        /// archive is saved.
        /// </summary>
        public ArchiveEntry CreateEntry(string name, FileInfo fileInfo)
        {
            using var source = fileInfo.OpenRead();
            return CreateEntry(name, source);
        }

        public void Save(string destinationFile, ArchiveSaveOptions saveOptions = null)
        {
            using var output = File.Create(destinationFile);
            Save(output, saveOptions);
        }

        public void Save(Stream outputStream, ArchiveSaveOptions saveOptions = null)
        {
            var encryption = _settings?.EncryptionSettings;
            using var zip = new ZipOutputStream(outputStream) { IsStreamOwner = false };
            if (!string.IsNullOrEmpty(encryption?.Password))
                zip.Password = encryption.Password;
            if (saveOptions?.ArchiveComment != null)
                zip.SetComment(saveOptions.ArchiveComment);
            // Every setting except store is written as deflate at level 6, including
            // EnhancedDeflateCompressionSettings, which Aspose.Zip writes as Deflate64.
            zip.SetLevel(_settings?.CompressionSettings is StoreCompressionSettings ? 0 : 6);
            foreach (var entry in _entries)
            {
                var zipEntry = new ZipEntry(entry.Name) { DateTime = DateTime.Now };
                if (encryption is AesEcryptionSettings aes)
                    zipEntry.AESKeySize = aes.Method switch { EncryptionMethod.AES128 => 128, EncryptionMethod.AES192 => 192, _ => 256 };
                zip.PutNextEntry(zipEntry);
                using (var data = entry.Open(encryption?.Password))
                    data.CopyTo(zip);
                zip.CloseEntry();
            }
            zip.Finish();
        }

        internal Stream OpenEntry(ZipEntry entry, string password)
        {
            lock (_zip)
            {
                _zip.Password = password;
                try
                {
                    var result = new MemoryStream();
                    using (var data = _zip.GetInputStream(entry))
                        data.CopyTo(result);
                    result.Position = 0;
                    return result;
                }
                catch (ZipException ex)
                {
                    throw new InvalidDataException(ex.Message, ex);
                }
            }
        }

        public void Dispose() => _zip?.Close();
    }

    public abstract class ArchiveEntry
    {
        private readonly Archive _archive;
        private readonly ZipEntry _entry;
        private readonly byte[] _data;

        internal ArchiveEntry(Archive archive, ZipEntry entry)
        {
            _archive = archive;
            _entry = entry;
            Name = entry.Name;
            Comment = entry.Comment;
            IsDirectory = entry.IsDirectory;
            CompressedSize = (ulong)Math.Max(0, entry.CompressedSize);
            UncompressedSize = (ulong)Math.Max(0, entry.Size);
        }

        internal ArchiveEntry(Archive archive, string name, byte[] data)
        {
            _archive = archive;
            _data = data;
            Name = name;
            UncompressedSize = (ulong)data.Length;
        }

        /// <summary>The password the archive was opened with (ArchiveLoadOptions.DecryptionPassword).</summary>
        private protected string LoadPassword;

        public string Name { get; }

        public string Comment { get; }

        public bool IsDirectory { get; }

        public ulong CompressedSize { get; }

        public ulong UncompressedSize { get; }

        /// <summary>The entry's data; a wrong or missing password of an encrypted entry gives InvalidDataException.</summary>
        public Stream Open(string password = null)
            => _data != null ? new MemoryStream(_data, false) : _archive.OpenEntry(_entry, password ?? LoadPassword);

        public FileInfo Extract(string path, string password = null)
        {
            using (var data = Open(password))
            using (var output = File.Create(path))
                data.CopyTo(output);
            return new FileInfo(path);
        }
    }

    public class ArchiveEntryPlain : ArchiveEntry
    {
        internal ArchiveEntryPlain(Archive archive, ZipEntry entry) : base(archive, entry) { }

        internal ArchiveEntryPlain(Archive archive, string name, byte[] data) : base(archive, name, data) { }
    }

    public class ArchiveEntryEncrypted : ArchiveEntry
    {
        internal ArchiveEntryEncrypted(Archive archive, ZipEntry entry, string password) : base(archive, entry) { LoadPassword = password; }
    }
}
