using System;

namespace Priletra.life.Content.Library.Templates;

/// <summary>
/// Ein Eintrag für eine Datei
/// <para lang="en">An entry for a file</para>
/// </summary>
public class SimpleFolderFileEntry : FolderFileEntry<DirectoryEntry>
{
    /// <summary>
    /// Even though the base marks it as a file, this entry is flagged as not a file, so IsFolder is
    /// true for it.
    /// </summary>
    public SimpleFolderFileEntry(DirectoryEntry item, Guid? parentId) : base(item, parentId)
    {
        IsFile = false;
        CreatedAt = item.Created;
        CreatedBy = item.CreatedUser;
        EditedAt = item.Changed;
        EditedBy = item.ChangedUser;
        Bezeichnung = item.Bezeichnung;
        // Plain entries always show the unknown icon regardless of extension.
        Symbol = UnknownSymbol;
    }
}
