/*
 * Keeps a list of selectable documents that follows the library page's selection. When the page
 * reports newly selected files, unselected entries are dropped and unknown files are appended,
 * preselected if left Ctrl is held. A string-keyed command selects or deselects every entry, and
 * GetSelectedTemplates returns the chosen files to the caller. The load and save overrides do
 * nothing and report false.
 */
using Raldero.Components.Commands;
using Raldero.Components.UI;
using Raldero.Infrastructure.Messages;

using System.Windows.Input;

namespace Priletra.life.Windows.Wizards.Schriftguterstellung.ViewModels;

public class DocumentSelectionViewModel : Raldero.Components.BaseClasses.ListDataItemsViewModel<SelectableDocumentViewModel>
{
    public DocumentSelectionViewModel(BibliothekPage libraryPage)
    {
        // This is an assignment, not an event subscription, so it replaces any earlier handler on
        // the page; this callback is the only way items enter the list.
        libraryPage.ViewModel.SelectedItemsChanged = OnDocumentSelectionChanged;
        DocumentSelectionActionCommand = new(ActionCommandExecuted, ActionCommandCanExecute);
    }

    private bool ActionCommandCanExecute(string action)
    {
        switch (action)
        {
            case "SELECTALL":
                // SELECTALL is enabled only when at least one item exists and not all are
                // selected; an empty list disables both actions, and any other action string
                // returns false.
                return Items.Any() && !Items.All(x => x.IsSelected);
            case "DESELECTALL":
                return Items.Any(x => x.IsSelected);
        }

        return false;
    }

    private void ActionCommandExecuted(string action)
    {
        switch (action)
        {
            case "SELECTALL":
                foreach (var item in Items)
                    item.IsSelected = true;
                break;
            case "DESELECTALL":
                foreach (var item in Items)
                    item.IsSelected = false;
                break;
        }
    }

    public RelayCommand<string> DocumentSelectionActionCommand { get; }

    private void OnDocumentSelectionChanged(DirectoryEntryFile[] newSelectedItems)
    {
        // Read once per callback, so every file added by this change gets the same initial
        // selection state.
        bool selectAll = Keyboard.IsKeyDown(Key.LeftCtrl);
        // Unselected entries are removed first, so selected ones survive even when the library
        // page no longer selects their file.
        ClearUnselected();

        var newDocs = newSelectedItems.ToArray();

        for (int i = 0; i < newDocs.Length; i++)
        {
            var doc = newDocs[i];

            // Skips files already listed, so they are not added twice and keep their current
            // selection.
            if (Items.All(x => x.File != doc))
                Items.Add(new SelectableDocumentViewModel(doc, selectAll));
        }

        Changed(nameof(HasItems));
    }

    private void ClearUnselected()
    {
        foreach (var document in Items.ToArray())
            if (!document.IsSelected)
                _ = Items.Remove(document);

        Changed(nameof(HasItems));
    }

    protected override bool ChangeTrackingEnabled => false;

    public override void LoadData(LoadEventMessage data)
    {
    }

    public override bool LoadDataRequested(LoadEventMessage data)
    {
        return false;
    }

    public override bool SaveDataRequested(SaveEventMessage data)
    {
        return false;
    }

    public override bool SaveData(SaveEventMessage data)
    {
        return false;
    }

    /// <summary>
    /// Gets the <see cref="DirectoryEntryFile"/> instances that specify the templates to select.
    /// </summary>
    /// <returns></returns>
    public DirectoryEntryFile[] GetSelectedTemplates()
    {

        // A single item is returned whether or not it is selected; with zero or several items only
        // selected files are returned, so an empty list gives an empty array.
        return !(Items.Count == 1)
            ? Items.Where(x => x.IsSelected)
                    .Select(x => x.File)
                    .ToArray()
            : [Items.Single().File];
    }
}

public class SelectableDocumentViewModel : ViewModelBase, DevExpress.Xpf.WindowsUI.Internal.ISelectable
{
    public SelectableDocumentViewModel(DirectoryEntryFile file) => File = file;

    public SelectableDocumentViewModel(DirectoryEntryFile file, bool isSelected) : this(file) => IsSelected = isSelected;

    public bool IsSelected
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }

    public string DisplayText { get => File.Bezeichnung; }
    public string DocumentPath { get => File.DisplayPath; }

    public DirectoryEntryFile File
    {
        get => GetValue<DirectoryEntryFile>();
        set => SetValue(value);
    }


    protected override bool ChangeTrackingEnabled => false;
}
