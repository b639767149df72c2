using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Raldero.Components.Ribbon.Customization;

namespace Priletra.life.Ribbon.Customization;

public partial class RibbonConfigurationView : UserControl
{
    public RibbonConfigurationView()
    {
        this.InitializeComponent();
    }

    /// <summary>
    /// Limit drag and drop to the same group
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void TreeListView_DragRecordOver(object sender, DevExpress.Xpf.Core.DragRecordOverEventArgs e)
    {
        // A drag without a target record leaves the target type null, so the drop is refused below.
        var targetRecordType = e.TargetRecord?.GetType();
        var sourceRecordType = e.GetRecordType();

        // Don't allow to drag groups in/out of group records
        if (targetRecordType != typeof(RibbonConfigurationGroupViewModel) && sourceRecordType != typeof(RibbonConfigurationGroupViewModel))
        {
            var targetRecord = e.TargetRecord as RibbonItemBase;
            var sameType = false;
            // Categories and groups only accept records of their own exact type; any other pairing
            // of types counts as the same kind.
            if (targetRecordType == typeof(RibbonCategory) ||
                targetRecordType == typeof(RibbonGroup) ||
                sourceRecordType == typeof(RibbonCategory) ||
                sourceRecordType == typeof(RibbonGroup))
            {
                sameType = targetRecordType == sourceRecordType;
            }
            else
            {
                sameType = true;
            }

            // Prevent drop before the target record and appending
            if (!e.IsFromOutside &&
                sameType &&
                e.DropPosition != DevExpress.Xpf.Core.DropPosition.Append &&
                e.DropPosition != DevExpress.Xpf.Core.DropPosition.Before &&
                targetRecord?.IsDefault == false)
            {
                e.Effects = DragDropEffects.Move;
            }
            else
                e.Effects = DragDropEffects.None;
        }
        else
            e.Effects = DragDropEffects.None;

        // Marking the event handled keeps the control from overriding the Effects chosen above.
        e.Handled = true;
    }

    /// <summary>
    /// Restrict in case of default record
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void TreeListView_StartRecordDrag(object sender, DevExpress.Xpf.Core.StartRecordDragEventArgs e)
    {
        var items = e.Records;
        // Only the first dragged record is checked, so a multi-record drag is judged by that
        // record alone.
        var item = items?.FirstOrDefault();
        var ribbonItem = item as RibbonItemBase;

        // Group editors and default records may never be dragged; other records fall through to
        // the control's default drag behavior.
        if (item is RibbonGroupEditViewModel ||
            ribbonItem?.IsDefault == true)
        {
            e.AllowDrag = false;
            e.Handled = true;
        }
    }
}
