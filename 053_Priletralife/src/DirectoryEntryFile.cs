using System.IO;

namespace Priletra.life
{
    /// <summary>
    /// Gap: a library entry that stands for a file (online in the database or local on disk); the
    /// file work is done by OnlineDirectoryEntryFile and LocalDirectoryEntryFile.
    /// </summary>
    public abstract class DirectoryEntryFile : DirectoryEntry
    {
        public override bool IsFile { get; set; } = true;

        public override bool IsDirectory { get; set; } = false;

        public abstract int TypId { get; set; }

        public abstract string FullPath { get; set; }

        public abstract bool FillWithStream(Stream Stream, int? crc = null, int? version = null);

        public abstract bool OverrideWithStream(MemoryStream Stream);

        public abstract MemoryStream ToStream(bool UpdateFirst = true, bool OnlyRead = false, bool CacheInRAM = true);

        public abstract bool Save(bool OverrideVersion = false);

        public abstract bool Print();

        public abstract bool Mail();

        public abstract bool Open();

        public abstract bool OpenAs(string Folder, string Filename);

        public abstract bool Edit();
    }
}
