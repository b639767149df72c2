/*
 * Drag-and-drop handling for the positions grid's DevExpress TableView. Records dragged in from
 * another grid are accepted only as PositionViewModel, copied through CopyPositions, attached to
 * the current invoice and inserted at the drop row or appended. Drops from inside this grid are
 * not handled here, so the grid performs its own move. After either kind of drop,
 * CompleteDragDropOperation renumbers, recalculates and saves through the PositionsViewModel in
 * DataContext. The IsDroppedFromInside flag, reset at drag start and set at drop, tells the
 * completion handler which case happened.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using DevExpress.Xpf.Core;

namespace Priletra.life.Content.Faktura;

/// <summary>
/// Interaction logic for PositionsGridView.xaml
/// </summary>
public partial class PositionsGridView : UserControl
{
    /// <summary>
    /// Set by DropRecord when the drop came from this grid; CompleteRecordDragDrop reads it to
    /// choose its path.
    /// </summary>
    private bool IsDroppedFromInside = false;

    public PositionsGridView()
    {
        InitializeComponent();
    }

    private PositionsViewModel ViewModel
    {
        get { return (PositionsViewModel)DataContext; }
    }

    private void TableView_StartRecordDrag(object sender, StartRecordDragEventArgs e)
    {
        IsDroppedFromInside = false;
        e.AllowedEffects = System.Windows.DragDropEffects.Copy | System.Windows.DragDropEffects.Move;
    }

    private void TableView_DragRecordOver(object sender, DragRecordOverEventArgs e)
    {
        if (e.IsFromOutside)
        {
            if (e.GetRecordType() == typeof(PositionViewModel))
            {
                e.Effects = System.Windows.DragDropEffects.Copy;
            }
            else
            {
                e.Effects = System.Windows.DragDropEffects.None;
            }

            e.Handled = true;
        }
    }

    private void TableView_DropRecord(object sender, DropRecordEventArgs e)
    {
        IsDroppedFromInside = !e.IsFromOutside;

        if (e.IsFromOutside)
        {
            if (e.Data.GetDataPresent(typeof(RecordDragDropData)))
            {
                var positions = ((RecordDragDropData)e.Data.GetData(typeof(RecordDragDropData))).Records.OfType<PositionViewModel>().ToArray();

                if (positions.Any())
                {
                    var newPositions = ViewModel.CopyPositions(positions).ToArray();

                    // For example, dropping two copies on row 3 inserts them at 3 and 4, keeping
                    // their dragged order.
                    int handle = e.TargetRecord == null ? 0 : e.TargetRowHandle;

                    foreach (var newPosition in newPositions)
                    {
                        newPosition.RechnungID = ViewModel.Invoice.ID;
                        if (e.TargetRecord == null)
                        {
                            ViewModel.Items.Add(newPosition);
                        }
                        else
                        {
                            ViewModel.Items.Insert(handle, newPosition);
                            handle++;
                        }
                    }
                    e.Handled = true;

                    CompleteDragDropOperation();
                }
            }
        }
    }

    private void TableView_CompleteRecordDragDrop(object sender, CompleteRecordDragDropEventArgs e)
    {
        // For drags that did not end inside this grid, the completion is marked handled, so the
        // grid's default completion step is skipped.
        if (!IsDroppedFromInside)
        {
            e.Handled = true;
        }
        else
        {
            // Deferred via the dispatcher so the recalculation runs after the current drag-drop
            // event processing has finished.
            Dispatcher.BeginInvoke(new System.Action(() => CompleteDragDropOperation()));
        }
    }

    private void CompleteDragDropOperation()
    {
        // Order and position numbers are recalculated before Calculate, and the result is saved
        // only when SaveDataRequested(null) returns true.
        ViewModel.RecalcOrder();
        ViewModel.RecalcPositionNo();
        ViewModel.Calculate();

        if (ViewModel.SaveDataRequested(null))
        {
            ViewModel.SaveData(null);
        }
    }
}
