using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace Raldero.Components.Dialogs.FileDialog.Models
{
    /// <summary>
    /// A folder of the file dialog's folder tree: its sub-folders and the entries it lists.
    /// </summary>
    public class Folder
    {
        private ObservableCollection<Folder> subFolders;

        public Folder(string path)
        {
            Path = path;
            // a drive root has no last segment: it shows as its path
            Name = System.IO.Path.GetFileName(path.TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar));
            if (string.IsNullOrEmpty(Name))
                Name = path;
        }

        public string Name { get; }

        public string Path { get; }

        /// <summary>
        /// Read from the disk when first asked.
        /// </summary>
        public ObservableCollection<Folder> SubFolders => subFolders ??= new(Directory.EnumerateDirectories(Path).Order(StringComparer.CurrentCultureIgnoreCase).Select(d => new Folder(d)));

        /// <summary>
        /// The folder's sub-folders, then its files whose extension is one of <paramref name="extensions"/>
        /// (all files when none is given). A shortcut (.lnk) is listed as the folder or file it points at.
        /// </summary>
        public IEnumerable<DirectoryItem> GetItems(params string[] extensions)
        {
            List<DirectoryItem> folders = [], files = [];
            foreach (string entry in Directory.EnumerateFileSystemEntries(Path).Order(StringComparer.CurrentCultureIgnoreCase))
            {
                string target = string.Equals(System.IO.Path.GetExtension(entry), ".lnk", StringComparison.OrdinalIgnoreCase) ? LinkConverter.GetLnkTarget(entry) : entry;
                if (Directory.Exists(target))
                    folders.Add(new DirectoryItem(target, true));
                else if (extensions.Length == 0 || extensions.Contains(System.IO.Path.GetExtension(target), StringComparer.OrdinalIgnoreCase))
                    files.Add(new DirectoryItem(target, false));
            }
            return folders.Concat(files);
        }
    }
}
