// Stand-in for DevExpress.Mvvm (DevExpress.Mvvm), not served here. Plain: the file the file dialog
// services hand back, with the members Priletra.life's account manager reads.
namespace DevExpress.Mvvm
{
    public interface IFileInfo
    {
        string Name { get; }
        string DirectoryName { get; }
    }
}
