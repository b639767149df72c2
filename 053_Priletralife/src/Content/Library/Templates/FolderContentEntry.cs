/*
 * Builds the entries a folder and file browser shows for library items. An abstract base holds the
 * shared metadata as change-notifying values: id, optional parent id, caption, symbol, audit
 * fields, status and one extra slot. A generic file entry keeps the wrapped source item, and a
 * folder entry owns a child collection. The static CreateFrom overloads pick the concrete entry.
 * Directory entries and tree nodes become folder or plain file entries, and template view models
 * become template entries.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Library.Templates;

/// <summary>
/// Fasst die gemeinsamen Eigenschaften einer Datei- und eines Ordnereintrags zusammen
/// <para lang="en">Summarizes the common properties of a file and a folder entry</para>
/// </summary>
public abstract class FolderContentEntry : Raldero.Components.UI.ViewModelBase
{
    protected FolderContentEntry(Guid? parentId)
    {
        // A new Guid is generated on every construction, so two entries built from the same
        // directory entry still get different Ids.
        Id = Guid.NewGuid();
        ParentId = parentId;
    }

    public Guid Id
    {
        get { return GetValue<Guid>(); }
        set { SetValue(value); }
    }

    public Guid? ParentId
    {
        get { return GetValue<Guid?>(); }
        set { SetValue(value); }
    }

    public string Bezeichnung
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }

    public ImageSource Symbol
    {
        get { return GetValue<ImageSource>(); }
        set { SetValue(value); }
    }

    public DirectoryEntry LibraryEntry
    {
        get { return GetValue<DirectoryEntry>(); }
        set { SetValue(value); }
    }

    public DateTime? CreatedAt
    {
        get { return GetValue<DateTime?>(); }
        set { SetValue(value); }
    }

    public string CreatedBy
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }

    public DateTime? EditedAt
    {
        get { return GetValue<DateTime?>(); }
        set { SetValue(value); }
    }

    public string EditedBy
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }

    public object Status
    {
        get { return GetValue<object>(); }
        set { SetValue(value); }
    }

    public bool IsFile
    {
        get { return GetValue<bool>(); }
        // IsFolder is computed from IsFile and has no stored value of its own, so this setter also
        // raises its change; without it, bindings on IsFolder would keep the old value.
        set { SetValue(value, () => Changed(nameof(IsFolder))); }
    }

    public bool IsFolder => !IsFile;

    public object ExtraValue1
    {
        get { return GetValue<object>(); }
        set { SetValue(value); }
    }

    /// <summary>
    /// Looks the key up through App.FindDataTemplate and renders that template to an image. The
    /// lookup result is cast to DataTemplate, so a resource of another type stored under the key
    /// throws InvalidCastException.
    /// </summary>
    protected static ImageSource GetImageSourceByKey(string key, string brushKey = null)
    {
        return GetImageSourceFromDataTemplate((DataTemplate)App.FindDataTemplate(key), brushKey);
    }

    protected static ImageSource GetImageSourceFromDataTemplate(DataTemplate template, string brushKey = null)
    {
        // The markup extension is used directly in code, outside XAML. Its properties are set and
        // ProvideValue is called with no service provider.
        return (ImageSource)new Raldero.Components.MarkupExtensions.TemplateToImageSourceExtension
        {
            Template = template,
            BrushKey = brushKey
        }.ProvideValue(null);
    }

    /// <summary>
    /// Factory-Methode zum Erstellen eines <see cref="FolderContentEntry">Eintrags</see>
    /// </summary>
    /// <param name="parentId">Optionale Angabe eines Vorgängerelements</param>
    public static FolderContentEntry CreateFrom<T>(DirectoryEntry entry, Guid? parentId)
    {
        // This compares exact types, so only a T that is TemplateViewModel itself takes this
        // branch; a derived type such as TemplateGroupViewModel gets a SimpleFolderFileEntry. In
        // this branch entry must be an OnlineDirectoryEntryFile, or the cast throws.
        if (typeof(T) == typeof(TemplateViewModel))
        {
            TemplateViewModel vm = new TemplateViewModel((OnlineDirectoryEntryFile)entry, null);
            return new FolderTemplateEntry(vm, parentId);
        }
        else
        {
            return new SimpleFolderFileEntry(entry, parentId);
        }
    }

    /// <summary>
    /// Factory-Methode zum Erstellen eines <see cref="FolderContentEntry">Eintrags</see>
    /// </summary>
    public static FolderContentEntry CreateFrom(TreeNode node, Guid? parentId)
    {
        // Converts the node to a directory entry and lets that entry's IsDirectory flag decide
        // between a folder entry and a plain file entry.
        return CreateFrom(node.ToDirectoryEntry(), node, parentId);
    }

    /// <summary>
    /// Factory-Methode zum Erstellen eines <see cref="FolderContentEntry">Eintrags</see>
    /// </summary>
    public static FolderContentEntry CreateFrom(DirectoryEntryFile entry, Guid? parentId)
    {
        return new SimpleFolderFileEntry(entry, parentId);
    }

    /// <summary>
    /// Factory-Methode zum Erstellen eines <see cref="FolderContentEntry">Eintrags</see>
    /// </summary>
    public static FolderContentEntry CreateFrom(DirectoryEntry entry, TreeNode node, Guid? parentId)
    {
        // Folders are built from the tree node, which supplies the title and is kept as Node;
        // files are built from the directory entry alone.
        return entry.IsDirectory ? new FolderFolderEntry(node, parentId) : new SimpleFolderFileEntry(entry, parentId);
    }

    /// <summary>
    /// Factory-Methode zum Erstellen eines <see cref="FolderContentEntry">Eintrags</see>
    /// </summary>
    /// <param name="parentId">Optionale Angabe eines Vorgängerelements</param>
    public static FolderContentEntry CreateFrom(TemplateViewModel vm, Guid? parentId)
    {
        return new FolderTemplateEntry(vm, parentId);
    }

    protected override bool ChangeTrackingEnabled => true;
}

/// <summary>
/// Ein Eintrag für eine Datei
/// <para lang="en">An entry for a file</para>
/// </summary>
public abstract class FolderFileEntry<T> : FolderContentEntry
{
    /// <summary>
    /// Marks each entry built through this constructor as a file; a subclass constructor runs
    /// afterwards and can still change IsFile.
    /// </summary>
    protected FolderFileEntry(T item, Guid? parentId) : base(parentId)
    {
        OriginalItem = item;
        IsFile = true;
    }

    public T OriginalItem
    {
        get { return GetValue<T>(); }
        set { SetValue(value); }
    }

    /// <summary>
    /// Static fields of a generic class exist once per closed type. So
    /// FolderFileEntry&lt;TemplateViewModel&gt; and FolderFileEntry&lt;DirectoryEntry&gt; each load
    /// their own copies of these four symbols.
    /// </summary>
    protected static readonly ImageSource PdfSymbol = GetImageSourceByKey("FileTyp_PDF");
    protected static readonly ImageSource WordSymbol = GetImageSourceByKey("FileTyp_DOC");
    protected static readonly ImageSource ExcelSymbol = GetImageSourceByKey("FileTyp_Excel");
    protected static readonly ImageSource UnknownSymbol = GetImageSourceByKey("FileTyp_Unbekannt");
}

/// <summary>
/// Ein Eintrag des Typs <see cref="TreeNode">Ordner</see>
/// </summary>
public class FolderFolderEntry : FolderContentEntry
{
    public FolderFolderEntry(TreeNode node, Guid? parentId) : base(parentId)
    {
        Bezeichnung = node.Title;
        Node = node;
        LibraryEntry = node.ToDirectoryEntry();
        Symbol = FolderSymbol;
        // Children starts empty and is filled by callers through AddChild.
        Children = new ObservableCollection<FolderContentEntry>();
    }

    protected static readonly ImageSource FolderSymbol = GetImageSourceByKey("folder-filled-small");

    public ObservableCollection<FolderContentEntry> Children
    {
        get { return GetValue<ObservableCollection<FolderContentEntry>>(); }
        set { SetValue(value); }
    }

    public TreeNode Node
    {
        get { return GetValue<TreeNode>(); }
        set { SetValue(value); }
    }

    public bool IsRootNode
    {
        get { return GetValue<bool>(); }
        set { SetValue(value); }
    }

    public bool IsExpanded
    {
        get { return GetValue<bool>(); }
        set { SetValue(value); }
    }

    /// <summary>
    /// Besides the collection's own change notification, a property change for Children is raised,
    /// so bindings to the property itself are evaluated again.
    /// </summary>
    public void AddChild(FolderContentEntry value)
    {
        Children.Add(value);
        Changed(nameof(Children));
    }

    public void RemoveChild(FolderContentEntry value)
    {
        // Removing an entry that is not in the collection leaves the collection unchanged, but the
        // Children change is still raised.
        Children.Remove(value);
        Changed(nameof(Children));
    }
}
