/*
 * Gives tree list rows a node icon by converting the row's NodeImage element into an image source;
 * rows that do not implement ITreeViewable get no icon.
 */
using System.Windows.Media;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using Raldero.Components.Converters;
using Priletra.life.Configurator.Tools;

namespace Priletra.life.Configurator
{
    public class ItemsImageSelector : TreeListNodeImageSelector
    {
        public override ImageSource Select(TreeListRowData rowData)
        {
            if (rowData.Row is not ITreeViewable viewable)
                return null;

            return seltania.controlsWPF.ValueConverter.UiElementToDrawingImageConverter.Instance.Convert(viewable.NodeImage);
        }
    }
}
