/*
 * List view model for dropped files whose only action removes the selected rows. The context-menu
 * item sends "DELETE" to ActionCommand, which is enabled only while rows are selected. The command
 * removes those rows from Items and then passes them to the RemoveItems callback, so the owner can
 * drop the same files from its own collection. Loading and saving do nothing and report success.
 */
using System.Linq;
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Infrastructure.Logging;
using Raldero.Infrastructure.Messages;
using Raldero.Infrastructure.Shell;
using System;
using System.Collections.Generic;
using Raldero.Components;
using Raldero.Components.UI;
using Priletra.life.data.EntityClasses;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Library.FileDragDrop.ViewModels;

public class FileDragDropEditViewModel : ListDataItemsViewModel<FileItemViewModel>, ISupportsActionMenu
{
    public FileDragDropEditViewModel()
    {
        ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);        
    }

    /// <summary>
    /// Set by the owning control. While it is null, deleting only changes Items.
    /// </summary>
    internal Action<FileItemViewModel[]> RemoveItems { get; set; }
    public RelayCommand<string> ActionCommand { get; }

    private void ActionCommandExecuted(string parameter)
    {
        if (parameter == "DELETE")
        {
            DeleteSelectedItems();
            return;
        }

        // Any parameter other than "DELETE" throws.
        throw new NotSupportedException();
    }
    
    private bool ActionCommandCanExecute(string parameter)
    {
        if (parameter == "DELETE")
        {
            return SelectedItems.Any();
        }
            
        return false;
    }
    
    private void DeleteSelectedItems()
    {
        // The array is taken before removal, so the loop never enumerates SelectedItems while
        // Items changes. The callback receives the same array.
        var selectedItems = SelectedItems.ToArray();
        foreach (var item in selectedItems)
        {
            Items.Remove(item);
        }

        RemoveItems?.Invoke(selectedItems);
    }

    public override void LoadData(LoadEventMessage data)
    {
    }
    
    public override bool LoadDataRequested(LoadEventMessage data)
    {
        return true;
    }

    public override bool SaveDataRequested(SaveEventMessage data)
    {
        return true;
    }

    public override bool SaveData(SaveEventMessage data)
    {
        return true;
    }

    public ActionItemBase[] ActionMenuItems
    {
        get
        {
            // No toolbar actions; removal is offered only through the context menu.
            return null;
        }
    }
    public ActionItemBase[] ContextMenuItems
    {
        get
        {
            return new ActionItemBase[]
            {
                new ActionItem("Entfernen", "trash-small", ActionCommand, "DELETE")
            };    
        }
    }

    public Action<ISupportsActionMenu> UpdateActionMenuItems
    {
        // Both accessors throw, so callers must not touch this property.
        get { throw new NotSupportedException(); }
        set { throw new NotSupportedException(); }
    }
}
