using System.IO;

namespace Priletra.life
{
    /// <summary>
    /// Written from its callers: a working folder below a base path (mostly the temp path),
    /// created when missing.
    /// </summary>
    public static class FileSystemHelper
    {
        public static string EnsureDirectory(string BasePath, string FolderName)
        {
            return Directory.CreateDirectory(Path.Combine(BasePath, FolderName)).FullName;
        }
    }
}
