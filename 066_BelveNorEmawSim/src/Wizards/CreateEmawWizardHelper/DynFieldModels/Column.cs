/*
 * Describes one column of a dynamic field grid and reads and writes that column's cell in a row. A
 * row is either a Row wrapper, whose Data array is used, or a bare ValueViewModel array, and Index
 * selects this column's ValueViewModel in it. Display settings such as the null button, null text
 * and label are derived from the nullable and header settings. SetValue snaps Number25 input to
 * quarter steps.
 */
using System;
using System.Collections;
using System.Linq;
using DevExpress.Xpf.Editors;
using Raldero.Components.Miscellaneous;
using BelveNor.EmawSim.Enumerationen;
using BelveNor.EmawSim.HelperClasses;
namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper.DynFieldModels;

public class Column : IColumn
{
    /// <summary>
    /// The null button is offered in a popup only for nullable columns; other columns show none.
    /// </summary>
    public EditorPlacement NullButtonPlacement =>
            IsNullable is false
                    ? EditorPlacement.None
                    : EditorPlacement.Popup;

    /// <summary>
    /// Null text is shown for every non-nullable column, and for nullable ones only when NullText
    /// has visible characters.
    /// </summary>
    public bool ShowNullText => IsNullable is false || string.IsNullOrWhiteSpace(NullText) is false;

    public IEnumerable Options { get; set; }

    public ValueViewModel FirstValue { get; set; }

    public string[] ValueChangeBy { get; set; }

    public ColumnType ColumnType { get; set; }

    public string LabelText => $"{Header}:";

    public string[] Vorschläge { get; set; }

    public bool UpdateAllRows { get; set; }

    public int MaxOccurrence { get; set; }
    public int MinOccurrence { get; set; }

    public MaskType MaskTyp { get; set; }

    public string FieldName { get; set; }
    public bool IsEditable { get; set; }

    public bool IsNullable  { get; set; }

    public string NullText { get; set; }
    public string ToolTip { get; set; }

    public bool IsVisible { get; set; }

    public string Header { get; set; }
    public int MaxLength { get; set; }

    public bool IsFixed { get; set; }

    public int MinValue { get; set; }
    public int MaxValue { get; set; }
    public string Mask { get; set; }

    public int Index { get; set; }

    public object GetValue(object Row)
    {
        // Unwrapping a Row lets callers pass either the Row or its raw array.
        if (Row is Row wrow)
            Row = wrow.Data;

        return ((ValueViewModel[])Row)[Index]
                .Value;
    }

    public bool CheckIfSelected(object Row)
    {
        if (Row is Row wrow)
            Row = wrow.Data;

        return Row is ValueViewModel[] valueModels
               && valueModels[Index]
                 .CheckSelected();
    }

    public void SetValue(object Row, object value)
    {
        if (Row is Row wrow)
            Row = wrow.Data;

        // Number25 values are rounded to the nearest multiple of 0.25 with decimal.Round's default
        // round-half-to-even rule: 1.3 gives 5.2, rounded to 5, so 1.25; 1.125 gives 4.5, rounded
        // to 4, so 1.00.
        if (ColumnType == ColumnType.Number25)
        {
            switch (value)
            {
            case null:
                ((ValueViewModel[])Row)[Index]
                        .Value = null;
                return;
            case decimal dvalue:
                ((ValueViewModel[])Row)[Index]
                        .Value = decimal.Round(dvalue * 4) / 4;
                return;
            // Text is parsed with the current culture, rounded the same way and stored back as
            // text with two decimals, so the text 3 becomes "3.00".
            case string svalue:
                ((ValueViewModel[])Row)[Index]
                        .Value = decimal.Parse(svalue) is var d
                                   && decimal.Round(d * 4) / 4 is var rvalue
                                         ? rvalue.ToString("0.00")
                                         : null;
                return;
            default: throw new Exception("Falscher Datentyp für VorkommaNachkomma025SchritteTyp");
            }
        }

        ((ValueViewModel[])Row)[Index]
                .Value = value;
    }

    /// <summary>
    /// Applies only to columns that are neither visible nor editable and have a FirstValue. In that
    /// case the value is matched by integer Id against the EnumMemberInfo entries in Options and
    /// the member's name is returned. Without a match or without Options, the value's own text is
    /// returned. In every other case the result is null.
    /// </summary>
    public string NoneVisibleValue => IsVisible is false
                                      && IsEditable is false
                                      && FirstValue is not null
                                              ? Options?.OfType<EnumMemberInfo>()
                                               .Where(e => (int)FirstValue.Value == (int)e.Id)
                                               .Select(o => o.Name)
                                               .FirstOrDefault() ?? FirstValue.Value?.ToString()
                                              : null;
}
