/*
 * Holds a file-system entry's full path, its last path segment as Name and whether it is a folder.
 */
namespace Raldero.Components.Dialogs.FileDialog.Models
{
    public class DirectoryItem
    {
        public string Name { get; set; }

        public string Path { get; set; }
        public bool IsFolder { get; set; }

        public DirectoryItem(string path, bool isFolder)
        {
            // A path ending in a separator yields an empty Name.
            Name = System.IO.Path.GetFileName(path);
            Path = path;

            IsFolder = isFolder;
        }
    }
}
