/*
 * Builds an in-memory folder browser over a document library and keeps it in step with the library
 * as entries are moved, renamed, added or removed. Init walks the library's directory tree
 * breadth-first, producing a flat Folders list, a Breadcrumbs list holding the root, and
 * FilesByFolder, which holds each folder's direct files and subfolder entries. Selecting a folder
 * rebuilds Files from that shared map, and every edit updates the library first and then the map,
 * the flat list and the parent's child list. Both constructors run Init, so the tree exists as
 * soon as the object does.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Core;
using Raldero.Components.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Priletra.life.Content.Library.Templates;
using Priletra.life.Content.Library.Vorlagenverwaltung.ViewModels.EditContexts;
using Priletra.life.Infrastructure.Services;
using Priletra.life.Images.Docx;
using Priletra.life.Props;
using Priletra.life.Types;
using Priletra.life.UI.TemplateEditor.LetterContent;
using Priletra.life.UI.TemplateEditor.Module;
using ViewModelBase = Raldero.Components.UI.ViewModelBase;

namespace Priletra.life.Content.Library.Templates;

/// <summary>
/// T is used only as the type argument handed to FolderContentEntry.CreateFrom&lt;T&gt; and
/// reported by WantedType.
/// </summary>
public class ExplorerNavigator<T> : ViewModelBase
{
    /// <summary>
    /// Keyed by folder Id; each list holds the folder's files plus the entries of its direct
    /// subfolders. Init and AddFolderCore create a key for every folder they add, and
    /// RemoveFolderCore drops it.
    /// </summary>
    public Dictionary<Guid, List<FolderContentEntry>> FilesByFolder { get; } = new();

    private readonly OnlineDokumentenBibliothek library;
    private readonly object parent;
    /// <summary>
    /// Filters are applied only while Init builds file lists, so a validator added later has effect
    /// only after StartInit.
    /// </summary>
    private readonly List<Func<DirectoryEntry, bool>> externalValidators = new();

    /// <summary>
    /// The callback fills a fresh BibliothekDescriptor, whose four values open the library before
    /// Init reads its tree.
    /// </summary>
    public ExplorerNavigator(Action<BibliothekDescriptor> descriptor, string rootNodeTitle, object parent)
    {
        DragCommand = new RelayCommand<DragRecordOverEventArgs>(OnDragCommand);
        DropCommand = new RelayCommand<DropRecordEventArgs>(OnDropCommand);
        CompleteDragAndDropCommand = new RelayCommand<CompleteRecordDragDropEventArgs>(OnDragDropCompleteCommand);
        this.parent = parent;

        var desc = new BibliothekDescriptor();
        descriptor(desc);
        library = new OnlineDokumentenBibliothek(desc.ContextPrefix, desc.ConnectionString, desc.Category, desc.Type);

        RootNodeTitle = rootNodeTitle;
        Init();
    }

    public ExplorerNavigator(OnlineDokumentenBibliothek library, string rootNodeTitle, object parent)
    {
        DragCommand = new RelayCommand<DragRecordOverEventArgs>(OnDragCommand);
        DropCommand = new RelayCommand<DropRecordEventArgs>(OnDropCommand);
        CompleteDragAndDropCommand = new RelayCommand<CompleteRecordDragDropEventArgs>(OnDragDropCompleteCommand);
        this.parent = parent;
        this.library = library;

        RootNodeTitle = rootNodeTitle;
        Init();
    }

    #region Commands

    public ICommand DragCommand { get; }
    public ICommand DropCommand { get; }
    public ICommand CompleteDragAndDropCommand { get; }

    #endregion


    #region Properties

    public ObservableCollection<FolderFolderEntry> Breadcrumbs
    {
        get => GetValue<ObservableCollection<FolderFolderEntry>>();
        set => SetValue(value);
    }

    public ObservableCollection<FolderFolderEntry> Folders // das sind auch die Ordner aber flach dargestellt
    {
        get => GetValue<ObservableCollection<FolderFolderEntry>>();
        set => SetValue(value);
    }

    public ObservableCollection<FolderContentEntry> Files // der Inhalt des aktuell ausgewählten Ordners
    {
        get => GetValue<ObservableCollection<FolderContentEntry>>();
        set => SetValue(value);
    }

    /// <summary>
    /// Assigning goes through UpdateFolder, so it also replaces Files and stores the folder path in
    /// settings; null yields an empty Files and stores nothing.
    /// </summary>
    public FolderFolderEntry SelectedFolder
    {
        get => GetValue<FolderFolderEntry>();
        set => UpdateFolder(value);
    }

    /// <summary>
    /// Assigning goes through UpdateSelectedFile, which may also set the parent view model's
    /// selected item.
    /// </summary>
    public FolderContentEntry SelectedFile
    {
        get => GetValue<FolderContentEntry>();
        set => UpdateSelectedFile(value);
    }

    public string RootNodeTitle { get; }

    public Type WantedType => typeof(T);

    protected override bool ChangeTrackingEnabled => true;
    #endregion
    #region Selected List/Tree Values Handling

    private void UpdateFolder(FolderFolderEntry value)
    {
        // Files is a new collection on each change, not a live view of FilesByFolder, so edits to
        // the map need an explicit refresh.
        Files = value != null ? GetFilesByFolder(value.Id) : (new ObservableCollection<FolderContentEntry>());
        SetValue(value, nameof(SelectedFolder));
        PersistSelectedFolder(value);
    }

    private static void PersistSelectedFolder(FolderFolderEntry value)
    {
        if (value != null)
        {
            App.Settings.TemplateManagerLastSelectedFolderPath = value.LibraryEntry.DisplayPath;
        }
    }

    /// <summary>
    /// Puts subfolders first, sorted by Bezeichnung, then the remaining entries in stored order.
    /// For a stored list [b, FolderZ, a, FolderA] the result is [FolderA, FolderZ, b, a]. An Id
    /// without a key gives an empty collection.
    /// </summary>
    private ObservableCollection<FolderContentEntry> GetFilesByFolder(Guid id)
    {
        if (!FilesByFolder.TryGetValue(id, out var value))
        {
            return new ObservableCollection<FolderContentEntry>();
        }

        var folders = value.OfType<FolderFolderEntry>().OrderBy(x => x.Bezeichnung).ToArray();

        var collection = new ObservableCollection<FolderContentEntry>();
        foreach (var folder in folders)
        {
            collection.Add(folder);
        }

        foreach (var file in value.Except(folders))
        {
            collection.Add(file);
        }

        return collection;
    }

    private void UpdateSelectedFile(FolderContentEntry value)
    {
        // Only template entries under an OpenTemplateViewModel parent are pushed through; the
        // local selection is stored in every case.
        if (parent is OpenTemplateViewModel viewModel && value is FolderTemplateEntry fileEntry)
        {
            viewModel.SelectedItem = fileEntry.OriginalItem;
        }

        SetValue(value, nameof(SelectedFile));
    }

    #endregion

    #region Initialization - more like build (After Config / Arguments)

    /// <summary>
    /// Clearing and nulling the selections first lets repeated calls start from an empty state. The
    /// queue pairs each tree node with its parent's entry, so the parent's FilesByFolder list
    /// already exists when the child is appended to it. The root is enqueued first, so it is
    /// Folders' first element.
    /// </summary>
    private void Init()
    {
        Folders ??= new ObservableCollection<FolderFolderEntry>();
        Breadcrumbs ??= new ObservableCollection<FolderFolderEntry>();

        Breadcrumbs.Clear();
        Folders.Clear();
        SelectedFile = null;
        SelectedFolder = null;

        var queue = new Queue<Tuple<TreeNode, FolderFolderEntry>>();
        queue.Enqueue(new(library.DirectoryRootTreeNode, null));
        while (queue.Count > 0)
        {
            var (node, parentFolder) = queue.Dequeue();
            var entry = new FolderFolderEntry(node, parentFolder?.Id);
            // The root is recognised by reference and shown under RootNodeTitle instead of its own
            // name.
            if (node == library.DirectoryRootTreeNode)
            {
                entry.IsRootNode = true;
                entry.Bezeichnung = RootNodeTitle;
            }

            Folders.Add(entry);
            // Only file entries are kept, minus the "[ .. ]" entry and any rejected by a
            // validator, sorted by name.
            var entries = node.GetFileList(false)
                .OfType<DirectoryEntryFile>()
                .Where(x => x.Bezeichnung != "[ .. ]")
                .Where(ExternalValidate)
                .OrderBy(x => x.Bezeichnung);
            FilesByFolder[entry.Id] = entries.Select(x => FolderContentEntry.CreateFrom<T>(x, entry.Id)).ToList();

            // Only the root has no parent entry, so it is the only item in Breadcrumbs.
            if (parentFolder != null)
            {
                parentFolder.AddChild(entry);
                FilesByFolder[parentFolder.Id].Add(entry);
            }
            else
            {
                Breadcrumbs.Add(entry);
            }

            // Child nodes titled "Importierte Vorlagen" are never enqueued, so they and their
            // whole subtree stay out of every list.
            foreach (var folderNode in node.Items.Where(x => x.Title != "Importierte Vorlagen")
                         .ToArray())
            {
                queue.Enqueue(new(folderNode, entry));
            }
        }

        // Restores the folder last saved by PersistSelectedFolder using an ordinal path match;
        // with no match the root is selected.
        SelectedFolder = Folders.FirstOrDefault(x =>
            string.CompareOrdinal(x.LibraryEntry.DisplayPath, App.Settings.TemplateManagerLastSelectedFolderPath) ==
            0);
        if (SelectedFolder == null)
        {
            SelectedFolder = Folders.First();
        }

        ExpandToSelectedFolder();
    }

    /// <summary>
    /// Climbs the ParentId chain marking each folder expanded; the root's null ParentId matches no
    /// Id, which ends the loop.
    /// </summary>
    private void ExpandToSelectedFolder()
    {
        var selection = SelectedFolder;
        while (selection != null)
        {
            selection.IsExpanded = true;
            selection = Folders.FirstOrDefault(x => x.Id == selection.ParentId);
        }
    }

    private bool ExternalValidate(DirectoryEntry directoryEntry)
    {
        // With no validators every entry passes; otherwise every validator must accept it.
        return !externalValidators.Any() || externalValidators.All(validator => validator(directoryEntry));
    }

    /// <summary>
    /// Names are compared case-insensitively with every sibling in the same parent list, the
    /// entry's own current name included. Renaming "Brief" to "brief" is therefore rejected as
    /// already used.
    /// </summary>
    private bool IsSelectedNameValid(string newCategoryName, FolderContentEntry entry, string action = "hinzufügen")
    {
        var knownNames = PrepareKnownNames(entry);
        var isFolder = entry is FolderFolderEntry;
        var action2 = (isFolder ? "Kategorie " : "Vorlage ") + action;

        if (string.IsNullOrWhiteSpace(newCategoryName))
        {
            Msg.Show(action2,
                "Ungültiger Name", "Bitte geben Sie eine gültige " + (isFolder ? "Kategoriebezeichnung" : "Vorlagenbezeichnung") + " ein.",
                buttons: MsgButtons.OK, icon: MsgIcons.Error);
            return false;
        }

        if (knownNames.Any(d => d.Equals(newCategoryName, StringComparison.OrdinalIgnoreCase)))
        {
            Msg.Show(action2,
                "Ungültiger Name", "Die von Ihnen gewünschte " + (isFolder ? "Kategoriebezeichnung" : "Vorlagenbezeichnung") +
                " wird bereits verwendet.",
                buttons: MsgButtons.OK, icon: MsgIcons.Error);
            return false;
        }

        return true;
    }

    private string[] PrepareKnownNames(FolderContentEntry entry)
    {
        // Requires entry.ParentId to be set and present in FilesByFolder; the root has no
        // ParentId.
        return FilesByFolder[entry.ParentId.Value].Select(x => x.Bezeichnung).ToArray();
    }

    /// <summary>
    /// Walks candidate's parent chain through Folders and reports whether ancestor is on it;
    /// candidate equal to ancestor does not count. For A &gt; B &gt; C, IsDescendant(C, A) checks
    /// B, then B's parent A, and returns true.
    /// </summary>
    private bool IsDescendant(FolderContentEntry candidate, FolderContentEntry ancestor)
    {
        if (candidate == null || ancestor == null || ancestor.IsFile)
        {
            return false;
        }

        var currentParentId = candidate.ParentId;
        while (currentParentId != null)
        {
            if (currentParentId == ancestor.Id)
            {
                return true;
            }

            var parent = Folders.FirstOrDefault(x => x.Id == currentParentId);

            if (parent == null)
            {
                break;
            }

            currentParentId = parent.ParentId;
        }

        return false;
    }

    private bool ShowDialog(IExplorerEditContexts context, string title)
    {
        // Without an OpenTemplateViewModel parent no dialog opens and the result is false; a
        // missing dialog service throws. Only OK returns true.
        if (parent is not OpenTemplateViewModel openTemplateViewModel)
            return false;
        var selection = (openTemplateViewModel.GetDialogService("TemplateCategoryDialog")
                ?? throw new NullReferenceException("Dialog service wurde nicht gefunden."))
            .ShowDialog(MessageButton.OKCancel, title, context);
        return selection == MessageResult.OK;
    }

    #endregion


    #region Микронавигация внутри каталога

    public void NavigateUp()
    {
        // The root's null ParentId matches nothing, so the fallback selects the first breadcrumb,
        // which is the root.
        SelectedFolder = Folders.FirstOrDefault(x => x.Id == SelectedFolder.ParentId) ?? Breadcrumbs.First();
    }

    /// <summary>
    /// Searches only the selected folder's direct entries, matching by case-insensitive prefix. A
    /// blank term restores every entry, in stored order rather than the folders-first order of
    /// GetFilesByFolder.
    /// </summary>
    public void HandleSearch(string searchTerm)
    {
        var id = SelectedFolder.Id;
        var files = string.IsNullOrWhiteSpace(searchTerm)
            ? FilesByFolder[id].ToArray()
            : FilesByFolder[id].Where(file =>
                file.Bezeichnung.Equals(searchTerm, StringComparison.OrdinalIgnoreCase)
                || file.Bezeichnung.StartsWith(searchTerm, StringComparison.OrdinalIgnoreCase)).ToArray();
        Files = new(files);
    }

    public void StartInit()
    {
        Init();
    }

    public void AddValidator(Func<DirectoryEntry, bool> validator)
    {
        externalValidators.Add(validator);
    }

    #endregion

    #region DnD - Handling

    /// <summary>
    /// Only drops onto a folder are handled; each dragged content entry goes through MoveEntryCore,
    /// whose own checks can still skip it.
    /// </summary>
    private void OnDropCommand(DropRecordEventArgs args)
    {
        if (args.TargetRecord is not FolderFolderEntry targetFolder)
        {
            return;
        }

        if (args.Data.GetData(typeof(RecordDragDropData)) is not RecordDragDropData dragDropData)
        {
            return;
        }

        foreach (var entry in dragDropData.Records.OfType<FolderContentEntry>().ToList())
        {
            MoveEntryCore(entry, targetFolder);
        }

        args.Handled = true;
    }

    private void OnDragCommand(DragRecordOverEventArgs args)
    {
        // Effects starts as None so each early return refuses the drop.
        args.Effects = DragDropEffects.None;
        if (args.TargetRecord is FolderFolderEntry { IsRootNode: true }) return;

        var targetType = args.GetRecordType();
        bool targetMatches = typeof(FolderContentEntry).IsAssignableFrom(targetType)
                             && args.DropPosition == DropPosition.Inside
                             && args.TargetRecord is FolderFolderEntry;

        if (!targetMatches)
            return;

        if (args.Data.GetData(typeof(RecordDragDropData)) is not RecordDragDropData dragData)
            return;

        // Refuses when any dragged entry already sits in the target, is the target, is the root,
        // or has the target beneath it. Dragging folder A onto its grandchild C gives
        // IsDescendant(C, A) true, so the drop is refused.
        if (dragData.Records.OfType<FolderContentEntry>().ToArray().Any(x =>
                x.ParentId == ((FolderFolderEntry)args.TargetRecord).Id
                || x.Id == ((FolderFolderEntry)args.TargetRecord).Id
                || x is FolderFolderEntry { IsRootNode: true }
                || IsDescendant((FolderFolderEntry)args.TargetRecord, x)))
        {
            return;
        }

        args.Effects = DragDropEffects.Move;
        args.Handled = true;
    }

    private void OnDragDropCompleteCommand(CompleteRecordDragDropEventArgs obj)
    {
        // Raises change notifications for the three bound lists so views re-read them after the
        // drop.
        Changed(nameof(Breadcrumbs), nameof(Folders), nameof(Files));
        obj.Handled = true;
    }

    #endregion

    #region Mouse Click 

    /// <summary>
    /// Folders shown in Files open as the new SelectedFolder; any other selection is handled as a
    /// file.
    /// </summary>
    public void HandleDoubleClick()
    {
        if (SelectedFile is FolderFolderEntry)
        {
            HandleFolderDoubleClick();
            return;
        }

        HandleFileDoubleClick();
    }

    private void HandleFolderDoubleClick()
    {
        if (SelectedFile.LibraryEntry is not DirectoryEntryDirectory)
        {
            return;
        }

        SelectedFolder = (FolderFolderEntry)SelectedFile;
    }

    private void HandleFileDoubleClick()
    {
        if (parent is not ViewModelBase model)
        {
            return;
        }

        // Only a template entry under an OpenTemplateViewModel parent is opened; otherwise nothing
        // happens.
        if (parent is not OpenTemplateViewModel viewModel || SelectedFile is not FolderTemplateEntry entry)
        {
            return;
        }

        // Hands the template to the parent, then closes the parent's window; any exception,
        // including a failed service lookup, ends in the error message.
        try
        {
            viewModel.SelectedItem = entry.OriginalItem;
            ((ISupportServices)model).ServiceContainer.GetService<ICurrentWindowService>().Close();
        }
        catch (Exception e)
        {
            Msg.Show("Vorlage öffnen", "Datei konnte nicht geöffnet werden",
                "Die von Ihnen ausgewählte Datei scheint keine verwendbare Vorlage zu sein oder ist beschädigt.",
                MsgButtons.OK, MsgIcons.Error, e);
        }
    }

    #endregion

    #region Контекстное меню - обработка нажатий

    /// <summary>
    /// The root is refused; the dialog is prefilled with the current name and its result must pass
    /// the sibling-name check before the library is changed.
    /// </summary>
    public void StartRename(FolderContentEntry entry)
    {
        if (entry is FolderFolderEntry { IsRootNode: true })
        {
            Msg.Show("Vorlagenmanager", "Vorgang nicht möglich",
                "Es ist nicht möglich das Wurzelverzeichnis umzubenennen.",
                buttons: MsgButtons.OK, icon: MsgIcons.Error);
            return;
        }

        var context = new ExplorerRenameContext(entry.Bezeichnung);
        if (!ShowDialog(context, "Eintrag umbenennen"))
        {
            return;
        }

        if (!IsSelectedNameValid(context.Name, entry, "umbenennen"))
        {
            return;
        }

        RenameCore(entry, context.Name);
    }

    private void RenameCore(FolderContentEntry entry, string newName)
    {
        // Moving within the same parent tree node under a new name renames the library entry; the
        // display name is updated afterwards.
        entry.LibraryEntry.Move(entry.LibraryEntry.ParentTreeNode, newName);
        entry.Bezeichnung = newName;
        RenameDone();
    }

    private void RenameDone()
    {
    }

    public void StartDeleteFile()
    {
    }

    /// <summary>
    /// Nothing is deleted for null, for the root, or for a folder whose list holds anything,
    /// subfolders included.
    /// </summary>
    public void StartRemoveFolder(FolderFolderEntry data)
    {
        if (data == null)
        {
            return;
        }

        if (data.IsRootNode)
        {
            Msg.Show("Vorlagenmanager", "Vorgang nicht möglich",
                "Es ist nicht möglich das Wurzelverzeichnis zu löschen.",
                buttons: MsgButtons.OK, icon: MsgIcons.Error);
            return;
        }

        if (FilesByFolder.ContainsKey(data.Id) && FilesByFolder[data.Id].Any())
        {
            Msg.Show("Vorlagenmanager", "Vorgang nicht möglich",
                "Die von Ihnen gewählte Kategorie ist nicht leer, entfernen Sie erst etwaige Vorlagen sowie Unterkategorien und wiederholen Sie den Vorgang.",
                buttons: MsgButtons.OK, icon: MsgIcons.Error);
            return;
        }

        RemoveFolderCore(data);
    }

    /// <summary>
    /// Deletes the library entry, then removes the folder from Files, Folders, its parent's list
    /// and child list, and its own map key.
    /// </summary>
    private void RemoveFolderCore(FolderFolderEntry data)
    {
        Files.Remove(data);
        data.LibraryEntry.Delete();
        Folders.Remove(data);
        DetachFromParent(data);
        FilesByFolder.Remove(data.Id);
    }

    /// <summary>
    /// Returns the parent found in Folders, or null when there is none, after taking the entry out
    /// of that parent's content list and child list.
    /// </summary>
    private FolderFolderEntry? DetachFromParent(FolderContentEntry entry)
    {
        var parent = Folders.FirstOrDefault(x => x.Id == entry.ParentId);
        if (parent != null)
        {
            if (FilesByFolder.TryGetValue(parent.Id, out var siblings))
            {
                siblings.Remove(entry);
            }

            parent.RemoveChild(entry);
        }

        return parent;
    }

    /// <summary>
    /// Ignores null input, a move onto itself and a folder moved beneath itself. The entry is
    /// detached from its old parent, added to the target's list, moved in the library and given the
    /// target as parent; only folders join the target's child list.
    /// </summary>
    public void MoveEntryCore(FolderContentEntry entry, FolderFolderEntry target)
    {
        if (entry == null || target == null || entry == target)
        {
            return;
        }

        bool isFolder = entry is FolderFolderEntry;
        if (isFolder && IsDescendant(target, entry))
        {
            return;
        }

        var oldParent = DetachFromParent(entry);

        if (FilesByFolder.TryGetValue(target.Id, out var newCollection))
        {
            newCollection.Add(entry);
        }

        // ParentId still names the old folder here, so this looks up the old parent's list, which
        // must exist.
        FilesByFolder[entry.ParentId.Value].Remove(entry);
        entry.LibraryEntry.Move(target.Node);

        entry.ParentId = target.Id;
        if (isFolder)
        {
            target.AddChild(entry);
        }

        // Files is rebuilt only when the visible folder is the source or the target of the move.
        if (SelectedFolder != null && (SelectedFolder.Id == target.Id || SelectedFolder.Id == oldParent?.Id))
        {
            Files = GetFilesByFolder(SelectedFolder.Id);
        }

        Changed(nameof(Breadcrumbs), nameof(Folders), nameof(Files));
    }

    /// <summary>
    /// Cancel ends without changes. A name already used in the chosen parent, compared
    /// case-insensitively, offers Retry, which reopens the dialog with the same context and keeps
    /// the entered values.
    /// </summary>
    public void StartAddFolder()
    {
        if (parent is not OpenTemplateViewModel viewModel)
            return;

        var context = new TemplateAddCategoryContext(Breadcrumbs.ToList(), SelectedFolder);
        var dialog = viewModel.GetDialogService("TemplateCategoryDialog");
        while (true)
        {
            var selection = dialog.ShowDialog(MessageButton.OKCancel, "Kategorie anlegen",
                context);
            if (selection != MessageResult.OK)
                return;

            if (FilesByFolder[context.Parent.Id].Any(d =>
                    d.Bezeichnung.Equals(context.Name, StringComparison.OrdinalIgnoreCase)))
            {
                var result = Msg.Show("Vorlagenmanager", "Vorgang nicht möglich",
                    "Die von Ihnen ausgewählte Bezeichnung wird bereits Verwendet.",
                    buttons: MsgButtons.RetryCancel, icon: MsgIcons.Error);
                if (result == MsgResult.Retry)
                {
                    continue;
                }

                return;
            }

            break;
        }

        AddFolderCore(context);
    }

    /// <summary>
    /// A missing parent Node or a failed directory creation gives null and leaves every list
    /// unchanged. Otherwise the folder is registered in the parent's child list, Folders and the
    /// parent's content list, and gets an empty content list.
    /// </summary>
    private void AddFolderCore(TemplateAddCategoryContext context)
    {
        var parentFolder = context.Parent;
        var name = context.Name;
        var node = parentFolder.Node
            ?.CreateDirectory(name); // hier passiert eine Posix operation, dh das Verzeichnis wird angelegt

        if (node == null)
            return;

        var newFolder = (FolderFolderEntry)FolderContentEntry.CreateFrom(node, parentFolder.Id);
        parentFolder.AddChild(newFolder);
        Folders.Add(newFolder);
        FilesByFolder[parentFolder.Id].Add(newFolder);
        FilesByFolder[newFolder.Id] = new();

        // The refresh copies the parent's list in stored order, so the new folder appears last
        // instead of in folders-first order.
        if (SelectedFolder == parentFolder)
        {
            Files = new(FilesByFolder[parentFolder.Id]);
        }

        Changed(nameof(Breadcrumbs), nameof(Files), nameof(Folders));
    }

    #endregion
}
