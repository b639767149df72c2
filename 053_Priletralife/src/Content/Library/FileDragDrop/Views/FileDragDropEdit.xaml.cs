/*
 * A control that takes files dragged from the shell or as virtual file data and keeps them in
 * DroppedFiles, the collection its host binds. Each file also appears as a row in the view model.
 * DragOver allows a copy only if every dragged path has an extension listed in
 * AllowedFileExtensions. Drop then adds one FileInfo per path to both Items and DroppedFiles.
 * Deleting rows in the view model calls RemoveFiles, which removes the same FileInfo objects from
 * DroppedFiles and keeps the two lists in step.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Raldero.Components.Shell;
using Priletra.life.Content.Library.FileDragDrop.ViewModels;

namespace Priletra.life.Content.Library.FileDragDrop.Views;

/// <summary>
/// Interaction-Logik für FileDragDropEdit.xaml
/// </summary>
public partial class FileDragDropEdit : UserControl
{
    /// <summary>
    /// There is no default collection, so the host must supply one before the first drop, or
    /// AddFiles fails when it adds.
    /// </summary>
    public static readonly DependencyProperty DroppedFilesProperty = DependencyProperty.Register("DroppedFiles", typeof(ICollection<System.IO.FileInfo>), typeof(FileDragDropEdit));
    /// <summary>
    /// WPF shares a metadata default, so every instance without its own value uses this one list
    /// object.
    /// </summary>
    public static readonly DependencyProperty AllowedFileExtensionsProperty = DependencyProperty.Register("AllowedFileExtensions", typeof(List<string>), typeof(FileDragDropEdit), new PropertyMetadata(new List<string>()));
    
    private FileDragDropEditViewModel ViewModel;
    
    public FileDragDropEdit()
    {
        InitializeComponent();
        // The view model is a XAML resource, so it can be found only after InitializeComponent has
        // run.
        ViewModel = (FileDragDropEditViewModel) this.FindResource("ViewModel");
        ViewModel.RemoveItems = RemoveFiles;
    }

    public ICollection<System.IO.FileInfo> DroppedFiles
    {
        get
        {
            return (ICollection<System.IO.FileInfo>) this.GetValue(DroppedFilesProperty);
        }
        set
        {
            this.SetValue(DroppedFilesProperty, value);
        }
    }

    public List<string> AllowedFileExtensions
    {
        get
        {
            return (List<string>) this.GetValue(AllowedFileExtensionsProperty);
        }
        set
        {
            this.SetValue(AllowedFileExtensionsProperty, value);
        }
    }

    private void GridControl_DragOver(object sender, DragEventArgs e)
    {
        if (e.Data.IsFileDrop() || e.Data.IsFile())
        {
            if (e.Data.GetDataPresent(System.Windows.DataFormats.FileDrop))
            {
                // Path.GetExtension keeps the dot, and List.Contains compares with case, so
                // entries need a form like ".pdf" and ".PDF" will not match. A payload that is not
                // a string array is refused.
                bool allAllowed = e.Data.GetData(System.Windows.DataFormats.FileDrop) is string[] data && data.All(x => AllowedFileExtensions.Contains(System.IO.Path.GetExtension(x)));
                e.Effects = allAllowed ? DragDropEffects.Copy : DragDropEffects.None;    
            }
            else if (e.Data.IsFile())
            {
                try
                {
                    // Any failure while reading the virtual file list just refuses the drop.
                    var files = VirtualFileDataObject.GetFiles(e.Data).ToArray();
                    bool allAllowed = files.All(x => AllowedFileExtensions.Contains(System.IO.Path.GetExtension(x.Path)));
                    e.Effects = allAllowed ? DragDropEffects.Copy : DragDropEffects.None;
                }
                catch (Exception)
                {
                    e.Effects = DragDropEffects.None;
                }
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }
        }
        else
        {
            e.Effects = DragDropEffects.None;
        }

        // Setting Handled stops the event from routing further, so the effect chosen here stands.
        e.Handled = true;
    }

    /// <summary>
    /// Extensions are not checked again here.
    /// </summary>
    private void GridControl_Drop(object sender, DragEventArgs e)
    {
        if (e.Data.GetDataPresent(System.Windows.DataFormats.FileDrop))
        {
            if (e.Data.GetData(System.Windows.DataFormats.FileDrop) is string[] data)
            {
                AddFiles(data.Select(x => new System.IO.FileInfo(x)).ToArray());
            }
        }
        else
        {
            VirtualFileDataObject.FileData[] virtualFiles = null;
            try
            {
                if (e.Data.IsFile())
                {
                    virtualFiles = VirtualFileDataObject.GetFiles(e.Data).ToArray();
                }
            }
            catch (Exception)
            {
                virtualFiles = null;
            }

            if (virtualFiles != null && virtualFiles.Any())
            {
                // Virtual files become FileInfo objects through the Path that the virtual file
                // data reports.
                AddFiles(virtualFiles.Select(x => new System.IO.FileInfo(x.Path)).ToArray());
            }
        }
    }

    private void AddFiles(System.IO.FileInfo[] files)
    {
        foreach (var file in files)
        {
            ViewModel.Items.Add(new FileItemViewModel(file));
            // Both lists hold the same FileInfo instance, and RemoveFiles relies on that.
            DroppedFiles.Add(file);
        }
    }
    
    private void RemoveFiles(FileItemViewModel[] itemsToRemove)
    {
        foreach (var item in itemsToRemove)
        {
            // Removal looks up the FileInfo object the row was created with.
            DroppedFiles.Remove(item.Data);
        }
    }
}
