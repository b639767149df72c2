// Stand-in for DevExpress.Mvvm (DevExpress.Mvvm), not served here. Plain: the file the file dialog
// services hand back, with the members Priletra.life's account manager reads.
namespace DevExpress.Mvvm
{
    public interface IFileInfo
    {
        string Name { get; }
        string DirectoryName { get; }
    }

    public static class FileInfoExtensions
    {
        /// <summary>The file's full path: its folder and name.</summary>
        public static string GetFullName(this IFileInfo file) => System.IO.Path.Combine(file.DirectoryName ?? "", file.Name);
    }
}
