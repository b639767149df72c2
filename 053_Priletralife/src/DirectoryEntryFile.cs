using System.IO;

namespace Priletra.life
{
    /// <summary>
    /// A library entry that stands for a file (online in the database or local on disk); the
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

        /// <summary> Writes the file's content to FilePath; a file there is overwritten. </summary>
        public async System.Threading.Tasks.Task SaveAsAsync(string FilePath)
        {
            using var Data = ToStream(true, true);
            Data.Position = 0;
            using var Target = System.IO.File.Create(FilePath);
            await Data.CopyToAsync(Target);
        }

        /// <summary>
        /// Hands a new mail with attachments to the user's default mail program (Windows Simple
        /// MAPI, MAPISendMail with a dialog), as the library's "send file" commands do. Without a
        /// mail program (or off Windows) the call throws, and the callers report that.
        /// </summary>
        public class MAPI
        {
            private readonly System.Collections.Generic.List<string> Attachments = new();

            public void AddAttachment(string FileName)
            {
                Attachments.Add(FileName);
            }

            public int SendMailPopup(string Subject, string Body)
            {
                const int MAPI_LOGON_UI = 0x1, MAPI_DIALOG = 0x8;
                int size = System.Runtime.InteropServices.Marshal.SizeOf<MapiFileDesc>();
                System.IntPtr files = System.Runtime.InteropServices.Marshal.AllocHGlobal(size * System.Math.Max(Attachments.Count, 1));
                try
                {
                    for (int i = 0; i < Attachments.Count; i++)
                    {
                        var file = new MapiFileDesc { position = -1, path = Attachments[i], name = Path.GetFileName(Attachments[i]) };
                        System.Runtime.InteropServices.Marshal.StructureToPtr(file, files + i * size, false);
                    }
                    var message = new MapiMessage { subject = Subject, noteText = Body, fileCount = Attachments.Count, files = Attachments.Count > 0 ? files : System.IntPtr.Zero };
                    int result = MAPISendMail(System.IntPtr.Zero, System.IntPtr.Zero, message, MAPI_LOGON_UI | MAPI_DIALOG, 0);
                    // 0 is sent, 1 is cancelled by the user; anything else means no usable mail program.
                    if (result > 1)
                        throw new System.InvalidOperationException($"MAPISendMail: {result}");
                    return result;
                }
                finally
                {
                    for (int i = 0; i < Attachments.Count; i++)
                        System.Runtime.InteropServices.Marshal.DestroyStructure<MapiFileDesc>(files + i * size);
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(files);
                }
            }

            [System.Runtime.InteropServices.DllImport("MAPI32.DLL", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
            private static extern int MAPISendMail(System.IntPtr session, System.IntPtr hwnd, MapiMessage message, int flags, int reserved);

            [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
            private class MapiMessage
            {
                public int reserved;
                public string subject;
                public string noteText;
                public string messageType;
                public string dateReceived;
                public string conversationID;
                public int flags;
                public System.IntPtr originator;
                public int recipCount;
                public System.IntPtr recips;
                public int fileCount;
                public System.IntPtr files;
            }

            [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
            private struct MapiFileDesc
            {
                public int reserved;
                public int flags;
                public int position;
                public string path;
                public string name;
                public System.IntPtr type;
            }
        }
    }
}
