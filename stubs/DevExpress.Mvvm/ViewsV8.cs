// Stand-in for DevExpress.Mvvm (DevExpress.Mvvm.UI), not served here: the save-file dialog service
// that Priletra.life's invoice page declares, so that its XRechnung export can ask for the target
// file. It shows the system's save dialog, like the folder service beside it.
namespace DevExpress.Mvvm.UI
{
    /// <summary>Lets the user pick the file to save in the system's save dialog.</summary>
    public class SaveFileDialogService : ServiceBase, DevExpress.Mvvm.ISaveFileDialogService
    {
        public string DefaultExt { get; set; }
        public string DefaultFileName { get; set; }
        public DevExpress.Mvvm.IFileInfo File { get; set; }
        public string Filter { get; set; }
        public int FilterIndex { get; set; }

        public bool ShowDialog(System.Action<System.ComponentModel.CancelEventArgs> fileOK = null, string directoryName = null, string fileName = null)
        {
            var dialog = new Microsoft.Win32.SaveFileDialog
            {
                DefaultExt = DefaultExt,
                FileName = fileName ?? DefaultFileName,
                Filter = Filter,
                // the service counts filters from 0, the system dialog from 1
                FilterIndex = FilterIndex + 1,
                InitialDirectory = directoryName,
            };
            if (fileOK != null)
            {
                dialog.FileOk += (s, e) =>
                {
                    File = new SavedFile(dialog.FileName);
                    fileOK(e);
                };
            }
            if (dialog.ShowDialog() != true) return false;
            File = new SavedFile(dialog.FileName);
            return true;
        }

        private sealed class SavedFile(string path) : DevExpress.Mvvm.IFileInfo
        {
            public string Name => System.IO.Path.GetFileName(path);
            public string DirectoryName => System.IO.Path.GetDirectoryName(path);
        }
    }
}
