/*
 * Exposes the folder tree and the directory listing of the custom file dialog as bindable
 * collections.
 */
using DevExpress.Mvvm;
using System.Collections.ObjectModel;
using Raldero.Components.Dialogs.FileDialog.Models;

namespace Raldero.Components.Dialogs.FileDialog.ViewModels
{
    public class CustomFileDialogViewModel : ViewModelBase
    {
        /// <summary>
        /// The caller's collection instances are stored by reference, so items the caller adds or
        /// removes later show up in the view.
        /// </summary>
        public CustomFileDialogViewModel(ObservableCollection<Folder> Folders, ObservableCollection<DirectoryItem> DirectoryItems)
        {
            FolderView = Folders;
            DirectoryItemView = DirectoryItems;
        }

        public ObservableCollection<Folder> FolderView { get => GetProperty(() => FolderView); set => SetProperty(() => FolderView, value); }

        public ObservableCollection<DirectoryItem> DirectoryItemView { get => GetProperty(() => DirectoryItemView); set => SetProperty(() => DirectoryItemView, value); }
    }
}
