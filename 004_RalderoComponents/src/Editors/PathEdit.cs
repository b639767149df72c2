/*
 * Editor whose action button opens a file or folder picker, chosen by DialogMode, and writes the
 * chosen path back to EditValue. The dependency properties registered in the static constructor
 * set the dialog's title, filter, initial directory and multi-select. File mode builds an
 * OpenFileDialog, and folder mode asks the service locator for a folder-browser service. Both
 * helpers start from EditValue when it names an existing directory and otherwise from the
 * process's current directory. Cancelling either dialog leaves EditValue untouched.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Dialogs;
using DevExpress.Xpf.Editors;

using Microsoft.Win32;

using System;
using System.IO;
using System.Windows;

namespace Raldero.Components.Editors
{
    public class PathEdit : ActionEditBase
    {
        #region [Fields]
        public static readonly DependencyProperty DialogModeProperty;
        public static readonly DependencyProperty DialogTitleProperty;
        public static readonly DependencyProperty FileFilterProperty;
        public static readonly DependencyProperty InitialDirectoryProperty;
        public static readonly DependencyProperty AllowMultiSelectProperty;
        #endregion

        #region [Constructors]
        static PathEdit()
        {
            // The defaults are file mode, a filter matching every file, no initial directory and
            // single selection.
            DialogModeProperty = DependencyProperty.Register(nameof(DialogMode), typeof(OpenFileDialogMode), typeof(PathEdit), new FrameworkPropertyMetadata(OpenFileDialogMode.File));
            DialogTitleProperty = DependencyProperty.Register(nameof(DialogTitle), typeof(string), typeof(PathEdit), new FrameworkPropertyMetadata("Wählen Sie eine Datei aus"));
            FileFilterProperty = DependencyProperty.Register(nameof(FileFilter), typeof(string), typeof(PathEdit), new FrameworkPropertyMetadata(@"Alle Dateien|*.*"));
            InitialDirectoryProperty = DependencyProperty.Register(nameof(InitialDirectory), typeof(string), typeof(PathEdit), new FrameworkPropertyMetadata(null));
            AllowMultiSelectProperty = DependencyProperty.Register(nameof(AllowMultiSelect), typeof(bool), typeof(PathEdit), new FrameworkPropertyMetadata(false));
            // Points DefaultStyleKey at PathEdit so WPF looks up a default style keyed by this
            // type instead of the base class's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PathEdit), (PropertyMetadata)new FrameworkPropertyMetadata((object)typeof(PathEdit)));
        }

        public PathEdit()
        {
            ActionGlyph = FindResource("folder-open-filled-small");
        }
        #endregion

        #region [Methods]
        public override bool ActionCanExecute()
        {
            // The action is always enabled, so the picker opens even when the value is empty.
            return true;
        }


        public override void ActionExecute()
        {
            bool? result = null;
            switch (DialogMode)
            {
                case OpenFileDialogMode.File:
                    {
                        var dialog = GetFileBrowserDialog();
                        result = dialog.ShowDialog();
                        // ShowDialog returns a nullable bool; GetValueOrDefault treats null and
                        // false alike, so only a confirmed choice changes EditValue.
                        if (result.GetValueOrDefault())
                            EditValue = AllowMultiSelect ? dialog.FileNames : (object)dialog.FileName;
                    }
                    break;
                case OpenFileDialogMode.Folder:
                    var folderDlg = GetFolderBrowserDialog();
                    result = folderDlg.ShowDialog();
                    if (result.GetValueOrDefault())
                        EditValue = folderDlg.ResultPath;

                    break;
            }
        }

        private IFolderBrowserDialogService GetFolderBrowserDialog()
        {
            DirectoryInfo dirInfo = null;
            // EditValue is read as a directory. A file path or a missing path makes Exists false,
            // so the current directory is used instead.
            if (!string.IsNullOrEmpty(EditValue?.ToString()))
                dirInfo = new DirectoryInfo(EditValue.ToString());

            string folderPath = dirInfo != null && dirInfo.Exists ? dirInfo.FullName : Directory.GetCurrentDirectory();
            // A path starting with a backslash, such as a UNC share, is replaced by the current
            // directory.
            if(folderPath.StartsWith("\\"))
                folderPath = Directory.GetCurrentDirectory();

            // A folder-browser service must be registered with the global service locator before
            // this action runs.
            var session = CommonServiceLocator.ServiceLocator.Current.GetInstance<IFolderBrowserDialogService>();
            session.StartPath = folderPath;
            return session;
        }

        private FileDialog GetFileBrowserDialog()
        {
            DirectoryInfo info = null;
            string filePath = null;

            // Unlike the folder helper, whitespace-only text here counts as empty.
            if (!string.IsNullOrWhiteSpace(EditValue?.ToString()))
                info = new DirectoryInfo(EditValue.ToString());

            if (info != null && info.Exists)
            {
                // Only an existing directory is reused. A previously chosen file path fails
                // Exists, and a string array's ToString, "System.String[]", does too, so both fall
                // back to the current directory.
                filePath = info.FullName;
            }
            else
            {
                filePath = Directory.GetCurrentDirectory();
            }

            // A non-empty InitialDirectory overrides whatever was derived from EditValue.
            if (!string.IsNullOrEmpty(InitialDirectory))
                filePath = InitialDirectory;

            OpenFileDialog result = new OpenFileDialog
            {
                Title = DialogTitle,
                InitialDirectory = filePath,
                Filter = FileFilter,
                RestoreDirectory = true,
                Multiselect = AllowMultiSelect,
            };
            return result;
        }
        #endregion

        #region [Properties]

        public OpenFileDialogMode DialogMode
        {
            get => (OpenFileDialogMode)GetValue(DialogModeProperty);
            set => SetValue(DialogModeProperty, value);
        }

        public string DialogTitle
        {
            get => (string)GetValue(DialogTitleProperty);
            set => SetValue(DialogTitleProperty, value);
        }

        public string FileFilter
        {
            get => (string)GetValue(FileFilterProperty);
            set => SetValue(FileFilterProperty, value);
        }

        public string InitialDirectory
        {
            get => (string)GetValue(InitialDirectoryProperty);
            set => SetValue(InitialDirectoryProperty, value);
        }

        public bool AllowMultiSelect
        {
            get => (bool)GetValue(AllowMultiSelectProperty);
            set => SetValue(AllowMultiSelectProperty, value);
        }
        #endregion
    }

}
