// Files handed to other programs and taken from them by drag and drop or the clipboard (the shell's
// FileGroupDescriptor/FileContents formats); written from 053's callers (the document library's copy,
// drag and import, the document view and the file drop editor). Handing out writes the entries into
// a temp folder and offers them as a plain file drop; taking in reads the descriptors and their
// contents.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using ComTypes = System.Runtime.InteropServices.ComTypes;

namespace Raldero.Components.Shell
{
    /// <summary>
    /// Wraps a WPF DataObject and forwards every IDataObject call to it, so anything set here, by
    /// the file overload or the plain ones, is what a drop target or the clipboard reads back.
    /// </summary>
    public class VirtualFileDataObject : IDataObject
    {
        // WPF's DataObject is sealed: the formats are kept in one and handed on from it
        private readonly DataObject Inner = new DataObject();
        /// <summary>
        /// Bytes per wide descriptor; an ANSI descriptor is 260 bytes shorter because its name
        /// field holds 260 one-byte characters instead of 520 bytes. Descriptor i starts at 4 + i *
        /// size, e.g. the second wide one at 596.
        /// </summary>
        private const int DescriptorSize = 592;
        /// <summary>
        /// The name field begins this many bytes into each descriptor, in both the wide and the
        /// ANSI layout.
        /// </summary>
        private const int FileNameOffset = 72;
        private const uint FileAttributeDirectory = 0x10;

        /// <summary>
        /// Both hooks are null after the parameterless constructor, which is why SetData invokes
        /// them with ?.
        /// </summary>
        private readonly Action<VirtualFileDataObject> StartAction;
        private readonly Action<VirtualFileDataObject> EndAction;

        public VirtualFileDataObject() { }

        /// <summary>startAction runs before the files are written out, endAction after.</summary>
        public VirtualFileDataObject(Action<VirtualFileDataObject> startAction, Action<VirtualFileDataObject> endAction)
        {
            StartAction = startAction;
            EndAction = endAction;
        }

        /// <summary>One file to hand out; Name may hold a relative path, the contents are written on demand.</summary>
        public interface IFileDescriptor
        {
            string Name { get; }
            long? Length { get; }
            DateTime? CreateTimeUtc { get; }
            DateTime? ChangeTimeUtc { get; }
            Action<Stream> StreamContents { get; }
        }

        /// <summary>One file taken in: Path is its folder relative to the drop, Data its contents.</summary>
        public class FileData
        {
            public string Name { get; set; }
            public string Path { get; set; }
            public bool IsDirectory { get; set; }
            public long Length { get; set; }
            public DateTime? Created { get; set; }
            public DateTime? Changed { get; set; }
            public Stream Data { get; set; }
        }

        /// <summary>Writes the entries (with their relative folders) into a new temp folder and offers them as a file drop.</summary>
        public void SetData(IEnumerable<IFileDescriptor> descriptors)
        {
            // EndAction sits in the finally block, so it runs after StartAction even when creating
            // a folder or writing a file throws.
            StartAction?.Invoke(this);
            try
            {
                // Each call gets its own random folder, so entries with the same names from an
                // earlier drag are not overwritten.
                string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
                Directory.CreateDirectory(folder);
                var roots = new List<string>();
                foreach (var desc in descriptors)
                {
                    // Leading separators are removed because Path.Combine would otherwise treat
                    // the name as rooted and drop the temp folder.
                    string relative = desc.Name.TrimStart('\\', '/');
                    string path = System.IO.Path.Combine(folder, relative);
                    Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
                    // A descriptor without StreamContents still leaves an empty file of that name.
                    using (var target = File.Create(path))
                        desc.StreamContents?.Invoke(target);
                    if (desc.CreateTimeUtc is { } created) File.SetCreationTimeUtc(path, created);
                    if (desc.ChangeTimeUtc is { } changed) File.SetLastWriteTimeUtc(path, changed);
                    // the drop names the top level entries: files and the first folder of a path
                    string top = System.IO.Path.Combine(folder, relative.Split('\\', '/')[0]);
                    // Entries sharing a first folder give a single root: "a/b.txt" and "a/c.txt"
                    // both add only the folder "a", so the drop lists it once.
                    if (!roots.Contains(top)) roots.Add(top);
                }
                Inner.SetData(DataFormats.FileDrop, roots.ToArray());
            }
            finally
            {
                EndAction?.Invoke(this);
            }
        }

        public object GetData(string format) => Inner.GetData(format);
        public object GetData(Type format) => Inner.GetData(format);
        public object GetData(string format, bool autoConvert) => Inner.GetData(format, autoConvert);
        public bool GetDataPresent(string format) => Inner.GetDataPresent(format);
        public bool GetDataPresent(Type format) => Inner.GetDataPresent(format);
        public bool GetDataPresent(string format, bool autoConvert) => Inner.GetDataPresent(format, autoConvert);
        public string[] GetFormats() => Inner.GetFormats();
        public string[] GetFormats(bool autoConvert) => Inner.GetFormats(autoConvert);
        public void SetData(object data) => Inner.SetData(data);
        public void SetData(string format, object data) => Inner.SetData(format, data);
        public void SetData(Type format, object data) => Inner.SetData(format, data);
        public void SetData(string format, object data, bool autoConvert) => Inner.SetData(format, data, autoConvert);

        /// <summary>The files of a FileGroupDescriptor(W) drop (e.g. out of a mail or a zip folder) with their contents.</summary>
        public static IEnumerable<FileData> GetFiles(IDataObject data)
        {
            // The wide form is preferred when both are offered, since only it keeps names outside
            // the ANSI code page.
            bool wide = data.GetDataPresent("FileGroupDescriptorW");
            if (data.GetData(wide ? "FileGroupDescriptorW" : "FileGroupDescriptor") is not MemoryStream groupStream)
                return Enumerable.Empty<FileData>();
            // The index counts every descriptor, directories included, so it matches the position
            // the source uses for each FileContents item. Directories are returned with Data left
            // null, and ToArray reads all contents at once.
            return ReadDescriptors(groupStream.ToArray(), wide).Select((file, index) => file.IsDirectory ? file
                : new FileData { Name = file.Name, Path = file.Path, IsDirectory = false, Length = file.Length, Created = file.Created, Changed = file.Changed, Data = ReadContents(data, index) }).ToArray();
        }

        private static IEnumerable<FileData> ReadDescriptors(byte[] group, bool wide)
        {
            // The block starts with the descriptor count as a 32-bit integer; the descriptors
            // follow it back to back.
            int count = BitConverter.ToInt32(group, 0);
            int size = wide ? DescriptorSize : DescriptorSize - 260;
            for (int i = 0; i < count; i++)
            {
                int offset = 4 + i * size;
                uint attributes = BitConverter.ToUInt32(group, offset + 36);
                long created = BitConverter.ToInt64(group, offset + 40);
                long changed = BitConverter.ToInt64(group, offset + 56);
                // The size is split into a high and a low 32-bit half. High 1 and low 5 give
                // 4294967301.
                long length = ((long)BitConverter.ToUInt32(group, offset + 64) << 32) | BitConverter.ToUInt32(group, offset + 68);
                string name = wide
                    ? Encoding.Unicode.GetString(group, offset + FileNameOffset, 520)
                    : Encoding.Default.GetString(group, offset + FileNameOffset, 260);
                // The name field is padded with NULs, so the text is cut at the first one.
                int end = name.IndexOf('\0');
                name = end >= 0 ? name[..end] : name;
                yield return new FileData
                {
                    Name = System.IO.Path.GetFileName(name),
                    Path = System.IO.Path.GetDirectoryName(name) ?? string.Empty,
                    IsDirectory = (attributes & FileAttributeDirectory) != 0,
                    Length = length,
                    Created = created > 0 ? DateTime.FromFileTime(created) : null,
                    Changed = changed > 0 ? DateTime.FromFileTime(changed) : null,
                };
            }
        }

        /// <summary>
        /// Without a COM data object there is no way to ask for a given index, so only the first
        /// file gets contents and every other index gets null.
        /// </summary>
        private static Stream ReadContents(IDataObject data, int index)
        {
            if (data is not ComTypes.IDataObject com)
                return index == 0 ? data.GetData("FileContents") as Stream : null;
            // lindex picks the descriptor's file, and the source may answer with either an IStream
            // or an HGLOBAL.
            var format = new ComTypes.FORMATETC
            {
                cfFormat = (short)DataFormats.GetDataFormat("FileContents").Id,
                dwAspect = ComTypes.DVASPECT.DVASPECT_CONTENT,
                lindex = index,
                tymed = ComTypes.TYMED.TYMED_ISTREAM | ComTypes.TYMED.TYMED_HGLOBAL,
            };
            // A failing HRESULT from the source comes back as an exception here, before the try,
            // so no medium is released in that case.
            com.GetData(ref format, out var medium);
            try
            {
                // The contents are copied into managed memory because the medium is released in
                // the finally block before the caller reads them.
                var result = new MemoryStream();
                if (medium.tymed == ComTypes.TYMED.TYMED_ISTREAM && Marshal.GetObjectForIUnknown(medium.unionmember) is ComTypes.IStream stream)
                {
                    var buffer = new byte[81920];
                    IntPtr read = Marshal.AllocHGlobal(sizeof(int));
                    try
                    {
                        do
                        {
                            // Read writes the number of bytes actually read through the unmanaged
                            // int. A count of zero marks the end and ends the loop.
                            stream.Read(buffer, buffer.Length, read);
                            result.Write(buffer, 0, Marshal.ReadInt32(read));
                        } while (Marshal.ReadInt32(read) > 0);
                    }
                    finally
                    {
                        Marshal.FreeHGlobal(read);
                        // The runtime wrapper of the source's stream is released as soon as
                        // copying ends, rather than whenever the garbage collector runs.
                        Marshal.ReleaseComObject(stream);
                    }
                }
                else if (medium.tymed == ComTypes.TYMED.TYMED_HGLOBAL)
                {
                    // The buffer takes the allocation size of the global handle, and the handle is
                    // locked only for the length of the copy.
                    var bytes = new byte[GlobalSize(medium.unionmember)];
                    Marshal.Copy(GlobalLock(medium.unionmember), bytes, 0, bytes.Length);
                    GlobalUnlock(medium.unionmember);
                    result.Write(bytes);
                }
                // Rewinding lets the caller read from the first byte.
                result.Position = 0;
                return result;
            }
            finally
            {
                // Returns the medium's memory or stream to the source once the copy is done.
                ReleaseStgMedium(ref medium);
            }
        }

        [DllImport("ole32.dll")]
        private static extern void ReleaseStgMedium(ref ComTypes.STGMEDIUM medium);

        [DllImport("kernel32.dll")]
        private static extern IntPtr GlobalLock(IntPtr handle);

        [DllImport("kernel32.dll")]
        private static extern bool GlobalUnlock(IntPtr handle);

        [DllImport("kernel32.dll")]
        private static extern int GlobalSize(IntPtr handle);
    }
}
