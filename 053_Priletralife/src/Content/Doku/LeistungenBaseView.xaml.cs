/*
 * Base class for the Leistungen grid views. When a grid column is restored with an unbound
 * expression, it passes that column and expression to the view model's ChangeUnit so the view
 * model can update the column's unit.
 */
using DevExpress.XtraRichEdit.Fields;
using System;
using System.Windows.Controls;
using Raldero.Components.GridControl;
using Raldero.Types;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Layout.Core;

namespace Priletra.life.Content.Doku
{
    public class LeistungenBaseView
                : UserControl
    {

        public void GridControl_ColumnRestored(object sender, EventArgs e)
        {
            // The cast requires the handler to be wired to a GridColumn event; any other sender
            // throws InvalidCastException.
            GridColumn column = (GridColumn)sender;
            // Columns without an unbound expression (null, empty or whitespace) are left alone,
            // and ChangeUnit is not called for them.
            if (!string.IsNullOrWhiteSpace(column.UnboundExpression))
            {
                // DataContext must be a LeistungenBaseViewModel at this point, or the cast throws.
                LeistungenBaseViewModel ViewModel = (LeistungenBaseViewModel)DataContext;
                ViewModel.ChangeUnit(column, column.UnboundExpression);
            }
        }
    }
}
