/*
 * Supplies the node image for ribbon customization tree rows. Rows that are not RibbonItemBase get
 * no image; otherwise the item's GlyphSource is sealed and then passed to the shared
 * UiElementToDrawingImageConverter, whose result becomes the node image.
 */
using UiElementToDrawingImageConverter = seltania.controlsWPF.ValueConverter.UiElementToDrawingImageConverter;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using Raldero.Components.Converters;
using Raldero.Components.Ribbon.Customization;
using System.Windows.Media;

namespace Priletra.life.Ribbon.Customization;

public class TreeNodeImageSelector : TreeListNodeImageSelector
{
    public override ImageSource? Select(TreeListRowData rowData)
    {
        if (rowData.Row is not RibbonItemBase ribbonItem)
            return null;
        var resource = ribbonItem.GlyphSource;
        resource.Seal();
        return UiElementToDrawingImageConverter.Instance.Convert(resource);
    }
}
