/*
 * Extends the DevExpress grid table view to swallow double-clicks on one particular row handle
 * and, while columns are grouped, to copy the focused row's group value onto the owning grid
 * whenever focus moves.
 */
using System.Linq;
using DevExpress.Xpf.Editors.Settings;
using seltania.controlsWPF;
using seltania.controlsWPF.Controller;
using DevExpress.Xpf.Grid;
using JetBrains.Annotations;
using Priletra.life.Infrastructure;
using Priletra.life.Types;
using Type = System.Type;

namespace seltania.controlsWPF
{
    [UsedImplicitly]
    public class TableView : DevExpress.Xpf.Grid.TableView
    {
        public TableView() : this(null,null,null)
        {
        }
        public TableView(MasterNodeContainer masterRootNode, MasterRowsContainer masterRootDataItem, DataControlDetailDescriptor detailDescriptor) : base(masterRootNode, masterRootDataItem, detailDescriptor)
        {
            // Subscribed in the constructor every other constructor chains to, so each instance
            // gets the handler.
            RowDoubleClick += OnRowDoubleClick;
        }
        private void OnRowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            // Only this exact handle is marked handled; other rows keep default double-click
            // handling.
            if (e.HitInfo.RowHandle == -2147483645)
            {
                e.Handled = true;
            }
        }
        
        protected override void OnFocusedRowHandleChangedCore(int oldRowHandle)
        {
            // The pattern check skips non-GridControl owners, and the grouping check skips
            // ungrouped views.
            if (Grid is GridControl grid && GroupedColumns.Any())
            {
                grid.SelectedGroupRowValue = Grid.GetGroupRowValue(FocusedRowHandle);
            }
            base.OnFocusedRowHandleChangedCore(oldRowHandle);
        }
    }
}
