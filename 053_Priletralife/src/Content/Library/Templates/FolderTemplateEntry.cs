/*
 * Turns a TemplateViewModel into a file entry for the template browser. It copies caption, audit
 * data and library entry from the view model's underlying item and picks a symbol by template
 * type. Its usage flags are split into a status part (Gesperrt, Obsolet) and the remaining usage
 * part.
 */
using System;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Library.Templates;

/// <summary>
/// Ein Eintrag für eine Datei
/// <para lang="en">An entry for a file</para>
/// </summary>
public class FolderTemplateEntry : FolderFileEntry<TemplateViewModel>
{
    public FolderTemplateEntry(TemplateViewModel item, Guid? parentId) : base(item, parentId)
    {
        Bezeichnung = item.Bezeichnung;
        CreatedAt = item.OriginalItem.Created;
        CreatedBy = item.OriginalItem.CreatedUser;
        EditedAt = item.OriginalItem.Changed;
        EditedBy = item.OriginalItem.ChangedUser;
        LibraryEntry = item.OriginalItem;
        Symbol = item.Type switch
        {
            TemplateType.Pdf => PdfSymbol,
            TemplateType.Word => WordSymbol,
            TemplateType.Excel => ExcelSymbol,
            _ => UnknownSymbol
        };
        if (item.Usage is not null)
        {
            if (item.Usage.Value.HasFlag(TemplateUsageType.Gesperrt))
            {
                Status = TemplateUsageType.Gesperrt;
            }
        }
        if (item.Usage is not null)
        {
            if (item.Usage.Value.HasFlag(TemplateUsageType.Obsolet))
            {
                // Adds to any Gesperrt status set just above. Usage Gesperrt|Obsolet gives Status
                // Gesperrt|Obsolet, Usage Obsolet alone gives Status Obsolet, and a null Usage
                // leaves Status unset.
                Status = (Status ?? default(TemplateUsageType)) | TemplateUsageType.Obsolet;
            }
        }
        // UsageType takes Usage with Without applied for both status flags, and it is null when
        // Usage is null.
        UsageType = item.Usage?.Without(TemplateUsageType.Gesperrt).Without(TemplateUsageType.Obsolet);
    }

    public new TemplateUsageType? Status
    {
        get { return (TemplateUsageType?)base.Status; }
        set { base.Status = (object)value; }
    }

    /// <summary>
    /// Kept in the base ExtraValue1 slot and exposed here as a nullable usage flag.
    /// </summary>
    public TemplateUsageType? UsageType
    {
        get { return (TemplateUsageType?)ExtraValue1; }
        set { ExtraValue1 = (object)value; }
    }
}
