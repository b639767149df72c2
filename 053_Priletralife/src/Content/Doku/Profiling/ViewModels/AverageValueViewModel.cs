/*
 * Holds one read-only cell of an averages table: the form it belongs to, its display text and
 * three position flags (first row, average column, summary row). All of these are set once in the
 * constructor, and change tracking is turned off.
 */
using Raldero.Components.UI;
using Raldero.Types.Attributes;
using Priletra.life.Content.Doku.Profiling.Models;

namespace Priletra.life.Content.Doku.Profiling.ViewModels;

public class AverageValueViewModel : ViewModelBase
{
    public AverageValueViewModel(AnalysisFormViewModel form, string? value, bool isFirstRow, bool isAverageColumn, bool isSummaryRow)
    {
        Form = form;
        Value = value;
        IsFirstRow = isFirstRow;
        IsAverageColumn = isAverageColumn;
        IsSummaryRow = isSummaryRow;
    }

    [DontShowInReport]
    public AnalysisFormViewModel Form { get; }
    public string? Value { get; }
    public bool IsFirstRow { get; }
    public bool IsSummaryRow { get; }
    public bool IsAverageColumn { get; }

    protected override bool ChangeTrackingEnabled => false;    
}
