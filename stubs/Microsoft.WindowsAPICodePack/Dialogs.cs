// Stand-in for Microsoft.WindowsAPICodePack.Dialogs, not served here. The common file dialogs keep
// the options set on them; the shell dialog itself cannot be shown, so ShowDialog reports that no
// choice was made (CommonFileDialogResult.None).
using System.Collections.ObjectModel;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult { None = 0, Ok = 1, Cancel = 2 }

    public partial class CommonFileDialogFilter
    {
        public CommonFileDialogFilter() { }
        public CommonFileDialogFilter(string rawDisplayName, string extensionList)
        {
            DisplayName = rawDisplayName;
            foreach (string extension in (extensionList ?? "").Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
                Extensions.Add(extension.Trim().TrimStart('*', '.'));
        }
        public string DisplayName { get; set; }
        public Collection<string> Extensions { get; } = new Collection<string>();
    }

    public partial class CommonFileDialogFilterCollection : Collection<CommonFileDialogFilter> { }

    public abstract partial class CommonFileDialog : IDisposable
    {
        readonly List<string> fileNames = new List<string>();

        public string Title { get; set; }
        public string InitialDirectory { get; set; }
        public string DefaultDirectory { get; set; }
        public string DefaultFileName { get; set; }
        public string DefaultExtension { get; set; }
        public bool EnsureFileExists { get; set; }
        public bool EnsurePathExists { get; set; }
        public bool EnsureReadOnly { get; set; }
        public bool EnsureValidNames { get; set; }
        public bool AddToMostRecentlyUsedList { get; set; } = true;
        public bool RestoreDirectory { get; set; }
        public bool ShowPlacesList { get; set; } = true;
        public CommonFileDialogFilterCollection Filters { get; } = new CommonFileDialogFilterCollection();
        /// <summary>
        /// No call fills the list, so FileName is always null here and FileNames is always empty,
        /// whereas the library reports the chosen path after Ok.
        /// </summary>
        public string FileName => fileNames.FirstOrDefault();
        protected IList<string> FileNameCollection => fileNames;

        public CommonFileDialogResult ShowDialog() => CommonFileDialogResult.None;
        public CommonFileDialogResult ShowDialog(IntPtr ownerWindowHandle) => CommonFileDialogResult.None;
        public CommonFileDialogResult ShowDialog(System.Windows.Window window) => CommonFileDialogResult.None;

        /// <summary>
        /// This frees nothing here; the library releases the native shell dialog.
        /// </summary>
        public void Dispose() { }
    }

    public partial class CommonOpenFileDialog : CommonFileDialog
    {
        public CommonOpenFileDialog() { }
        public CommonOpenFileDialog(string name) { Title = name; }
        public bool Multiselect { get; set; }
        public bool IsFolderPicker { get; set; }
        public bool AllowNonFileSystemItems { get; set; }
        public IEnumerable<string> FileNames => FileNameCollection;
    }

    public partial class CommonSaveFileDialog : CommonFileDialog
    {
        public CommonSaveFileDialog() { }
        public CommonSaveFileDialog(string name) { Title = name; }
        public bool OverwritePrompt { get; set; } = true;
        public bool AlwaysAppendDefaultExtension { get; set; }
    }
}
