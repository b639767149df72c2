/*
 * Chooses the icon for each tree-list row by the row's runtime type. Group view models and tree
 * nodes get a folder icon, folder content entries supply their own symbol, and template view
 * models get an icon by template type. For any other type the icon comes from the item's own icon
 * key. Icons are rendered from application data templates. The folder, Excel, Word and PDF icons
 * are built on first use and then reused, while the fallback icon is rebuilt on every call. A
 * static helper returns a display text for a template or group.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using Raldero.Components.MarkupExtensions;
using Priletra.life.Content.Library.Templates;
using System.Windows;
using System.Windows.Media;

namespace Priletra.life.Content.Library.Vorlagenverwaltung.Models;

public class SelectTemplateImageSelector : TreeListNodeImageSelector
{
    /// <summary>
    /// Cached icons stay null until a row first needs them, so an icon is only rendered when it is
    /// shown.
    /// </summary>
    private ImageSource excelIcon;
    private ImageSource wordIcon;
    private ImageSource pdfIcon;
    private ImageSource folderIcon;

    public override ImageSource Select(TreeListRowData rowData)
    {
        object row = rowData.Row;
        if (row is TemplateGroupViewModel)
            return folderIcon ?? (folderIcon = getImageSource("folder-filled-small"));
        if (row is TreeNode)
            return folderIcon ?? (folderIcon = getImageSource("folder-filled-small"));
        if (row is FolderContentEntry folderContentEntry)
            return folderContentEntry.Symbol;
        // Rows of any other type get null, which leaves the node without an image.
        return row is TemplateViewModel instance ? instance.Type switch
        {
            TemplateType.Excel => excelIcon ?? (excelIcon = getImageSource("FileTyp_Excel")),
            TemplateType.Word => wordIcon ?? (wordIcon = getImageSource("FileTyp_DOC")),
            TemplateType.Pdf => pdfIcon ?? (pdfIcon = getImageSource("FileTyp_PDF")),
            _ => getImageSource(instance.OriginalItem.TypIcon)
        } : (ImageSource)null;
    }

    /// <summary>
    /// Groups are described by their name, Excel, Word and PDF templates by a fixed text, and null
    /// or any other template type gives null.
    /// </summary>
    public static string GetText(TemplateViewModel Entity) => Entity is TemplateGroupViewModel templateGroupViewModel ? "Vorlagengruppe \"" + templateGroupViewModel.Bezeichnung + "\"" : (Entity == null ? (string)null : Entity.Type switch
    {
        TemplateType.Excel => "Excel-Arbeitsmappe",
        TemplateType.Word => "Word-Dokument",
        TemplateType.Pdf => "PDF-Dokument",
        _ => (string)null
    });

    private ImageSource getImageSource(string key, string brushKey = null) => getImageSource((DataTemplate)App.FindDataTemplate(key), brushKey);

    /// <summary>
    /// Passes a null service provider to the extension, and callers here never set brushKey, so it
    /// stays null.
    /// </summary>
    private ImageSource getImageSource(DataTemplate template, string brushKey = null) => (ImageSource)new TemplateToImageSourceExtension()
    {
        Template = template,
        BrushKey = brushKey
    }.ProvideValue(null);
}
