/*
 * Code-behind for a grid of sign mappings whose data context is a TemplateViewModel: a source sign
 * already used by another row in its SignMappingItems gets a critical cell error, and the new-item
 * row never opens the edit form.
 */
using System.Linq;
using System.Windows.Controls;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.XtraEditors.DXErrorProvider;

namespace Priletra.life.Content.Library.Templates;
public partial class AttendanceSignMappingView : UserControl
{
    private const int NewItemRowHandle = GridControl.NewItemRowHandle;

    public AttendanceSignMappingView() => InitializeComponent();

    private void TableView_ValidateCell(object sender, GridCellValidationEventArgs e)
    {
        if (e.Cell.Property == "SourceSign")
        {
            var currentRow = (AttendanceSignMappingViewModel)e.Row;
            // Except drops the row being edited, so keeping its own value passes; a null value
            // matches rows whose SourceSign is null.
            if (((TemplateViewModel)DataContext).SignMappingItems.Except(new[] {currentRow})
                .Any(s => s.SourceSign == e.Value?.ToString()))
                e.SetError($"Das Symbol \"{e.Value?.ToString()}\" ist bereits in der Tabelle enthalten. Jedes Original-Symbol darf nur einmal vorkommen.",
                    ErrorType.Critical);
        }
    }

    private void SignTableView_EditFormShowing(object sender, EditFormShowingEventArgs e)
    {
        if (e.RowHandle == NewItemRowHandle)
            e.Allow = false;
    }
}
