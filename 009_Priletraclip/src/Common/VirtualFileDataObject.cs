// Files dragged in from or out to other programs (the shell's FileGroupDescriptor/FileContents formats); no part holds
// this class, so it is written from its callers (MainWindowViewModel, FilePageViewModel, MainController, the loaders).
// Dragging out hands the files on as a plain file drop from a temp folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using ComTypes = System.Runtime.InteropServices.ComTypes;

namespace Priletra.clip.Common;

/// <summary>
/// Builds outgoing drags from a descriptor list and reads incoming file drops. Instance state is
/// only that list and the two callbacks; DoDragDrop calls the callbacks before and after the drag.
/// </summary>
public class VirtualFileDataObject
{
    /// <summary>
    /// DescriptorSize is the byte length of one wide entry and FileNameOffset the start of its name
    /// field; the ANSI entry is 260 bytes shorter, matching its 260-byte name field against the 520
    /// bytes read for wide names.
    /// </summary>
    private const int DescriptorSize = 592;
    private const int FileNameOffset = 72;
    private const uint FileAttributeDirectory = 0x10;

    private readonly Action<VirtualFileDataObject> StartAction;
    private readonly Action<VirtualFileDataObject> EndAction;
    /// <summary>
    /// SetData appends to this list, so repeated calls accumulate; nothing here ever clears it.
    /// </summary>
    private readonly List<FileDescriptor> Descriptors = [];

    public VirtualFileDataObject(Action<VirtualFileDataObject> startAction, Action<VirtualFileDataObject> endAction)
    {
        StartAction = startAction;
        EndAction = endAction;
    }

    /// <summary>One file to hand out: its contents are asked for only when the drop happens.</summary>
    public class FileDescriptor
    {
        public string Name { get; set; }
        public long? Length { get; set; }
        public DateTime? CreateTimeUtc { get; set; }
        public DateTime? ChangeTimeUtc { get; set; }
        public Func<System.IO.Stream> StreamContents { get; set; }
    }

    /// <summary>One file taken in; Data is null unless the contents were read.</summary>
    public class FileData
    {
        public string Name { get; init; }
        public string Path { get; init; }
        public bool IsDirectory { get; init; }
        public long Length { get; init; }
        public DateTime? Created { get; init; }
        public DateTime? Changed { get; init; }
        public System.IO.Stream Data { get; init; }
    }

    public void SetData(params FileDescriptor[] descriptors) => Descriptors.AddRange(descriptors);

    /// <summary>
    /// Writes the descriptors' contents into a temp folder and drags them out as files; a source that is no element
    /// (a view model) drags from the main window.
    /// </summary>
    public static DragDropEffects DoDragDrop(object dragSource, VirtualFileDataObject data, DragDropEffects allowedEffects)
    {
        // StartAction runs before any file is written and EndAction runs in finally, so the
        // callback pair stays matched even when writing or dragging throws.
        data.StartAction?.Invoke(data);
        try
        {
            // Each drag gets a fresh random subfolder of the temp path, which keeps files from
            // separate drags apart; the folder is not removed here.
            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            var paths = new List<string>();
            foreach (var desc in data.Descriptors)
            {
                // GetFileName keeps only the last path segment, so two descriptors with the same
                // file name write to one path and the later one wins.
                string path = System.IO.Path.Combine(folder, System.IO.Path.GetFileName(desc.Name));
                // A descriptor without StreamContents, or whose delegate returns null, yields an
                // empty file.
                using (var source = desc.StreamContents?.Invoke())
                using (var target = File.Create(path))
                {
                    source?.CopyTo(target);
                }
                // The times are set after the stream is closed, because writing the content would
                // otherwise move the last-write time.
                if (desc.CreateTimeUtc is { } created) File.SetCreationTimeUtc(path, created);
                if (desc.ChangeTimeUtc is { } changed) File.SetLastWriteTimeUtc(path, changed);
                paths.Add(path);
            }
            // DragDrop.DoDragDrop blocks until the drop ends, so EndAction runs only after the
            // target has taken the files.
            return DragDrop.DoDragDrop(dragSource as DependencyObject ?? Application.Current.MainWindow, new DataObject(DataFormats.FileDrop, paths.ToArray()), allowedEffects);
        }
        finally
        {
            data.EndAction?.Invoke(data);
        }
    }

    /// <summary>
    /// The files of a FileGroupDescriptor(W) drop (e.g. out of a zip folder); with readContents each file's FileContents
    /// is read into memory.
    /// </summary>
    public static IEnumerable<FileData> GetFiles(IDataObject data, bool readContents)
    {
        // The wide format is preferred when present; otherwise the ANSI one is read and its names
        // are decoded with the default code page.
        bool wide = data.GetDataPresent("FileGroupDescriptorW");
        // If the format is missing or its data is not a MemoryStream, the result is null, not an
        // empty list.
        if (data.GetData(wide ? "FileGroupDescriptorW" : "FileGroupDescriptor") is not MemoryStream groupStream)
        {
            return null;
        }
        // The index is the entry's position in the group, which is also the lindex used to fetch
        // FileContents. Directories and calls with readContents false return the descriptor's
        // FileData as it is, with Data null. ToArray reads all contents immediately.
        return ReadDescriptors(groupStream.ToArray(), wide).Select((file, index) => readContents && !file.IsDirectory
            ? new FileData { Name = file.Name, IsDirectory = false, Length = file.Length, Created = file.Created, Changed = file.Changed, Data = ReadContents(data, index) }
            : file).ToArray();
    }

    private static IEnumerable<FileData> ReadDescriptors(byte[] group, bool wide)
    {
        // The group starts with a 4-byte count followed by that many fixed-size entries; for
        // example, the third wide entry (i = 2) starts at 4 + 2 * 592 = 1188.
        int count = BitConverter.ToInt32(group, 0);
        int size = wide ? DescriptorSize : DescriptorSize - 260;
        for (int i = 0; i < count; i++)
        {
            int offset = 4 + i * size;
            uint attributes = BitConverter.ToUInt32(group, offset + 36);
            long created = BitConverter.ToInt64(group, offset + 40);
            long changed = BitConverter.ToInt64(group, offset + 56);
            // The size is stored high half first, then low half; high 1 and low 16 give 4294967296
            // + 16 = 4294967312.
            long length = ((long)BitConverter.ToUInt32(group, offset + 64) << 32) | BitConverter.ToUInt32(group, offset + 68);
            string name = wide
                ? Encoding.Unicode.GetString(group, offset + FileNameOffset, 520)
                : Encoding.Default.GetString(group, offset + FileNameOffset, 260);
            // Names sit in fixed-width NUL-padded fields, so the text is cut at the first NUL; a
            // name that fills the whole field is kept as it is.
            int end = name.IndexOf('\0');
            // A zero file time means none was given and becomes null; FromFileTime converts the
            // other values to local time.
            yield return new FileData
            {
                Name = end >= 0 ? name[..end] : name,
                IsDirectory = (attributes & FileAttributeDirectory) != 0,
                Length = length,
                Created = created > 0 ? DateTime.FromFileTime(created) : null,
                Changed = changed > 0 ? DateTime.FromFileTime(changed) : null,
            };
        }
    }

    private static System.IO.Stream ReadContents(IDataObject data, int index)
    {
        // A data object that is not a COM IDataObject can give only the default FileContents, so
        // index 0 gets that stream and every later file gets null.
        if (data is not ComTypes.IDataObject com)
        {
            return index == 0 ? data.GetData("FileContents") as System.IO.Stream : null;
        }
        // lindex selects which file's contents are returned; both an IStream and a global memory
        // handle are accepted.
        var format = new ComTypes.FORMATETC
        {
            cfFormat = (short)DataFormats.GetDataFormat("FileContents").Id,
            dwAspect = ComTypes.DVASPECT.DVASPECT_CONTENT,
            lindex = index,
            tymed = ComTypes.TYMED.TYMED_ISTREAM | ComTypes.TYMED.TYMED_HGLOBAL,
        };
        // GetData fills medium, and the finally block below releases it whichever branch ran.
        com.GetData(ref format, out var medium);
        try
        {
            var result = new MemoryStream();
            // Both medium kinds are copied into a MemoryStream rewound to 0, so the caller gets a
            // seekable stream that outlives the released medium.
            if (medium.tymed == ComTypes.TYMED.TYMED_ISTREAM && Marshal.GetObjectForIUnknown(medium.unionmember) is ComTypes.IStream stream)
            {
                var buffer = new byte[81920];
                // IStream.Read reports the bytes read through a pointer, hence this 4-byte
                // unmanaged cell; the loop ends after the first read that returns 0 bytes.
                IntPtr read = Marshal.AllocHGlobal(sizeof(int));
                try
                {
                    do
                    {
                        stream.Read(buffer, buffer.Length, read);
                        result.Write(buffer, 0, Marshal.ReadInt32(read));
                    } while (Marshal.ReadInt32(read) > 0);
                }
                finally
                {
                    Marshal.FreeHGlobal(read);
                    Marshal.ReleaseComObject(stream);
                }
            }
            else if (medium.tymed == ComTypes.TYMED.TYMED_HGLOBAL)
            {
                var bytes = new byte[GlobalSize(medium.unionmember)];
                // The block stays locked only while it is copied and is unlocked before the medium
                // is released.
                Marshal.Copy(GlobalLock(medium.unionmember), bytes, 0, bytes.Length);
                GlobalUnlock(medium.unionmember);
                result.Write(bytes);
            }
            result.Position = 0;
            return result;
        }
        finally
        {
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
