// Written from its callers (CreateEmawWizard, MassnahmePageViewModel): fills the event wizard's grid from the
// schema walk of KnownFields: one column per element field, one row per candidate event, and for the one
// repeated table of an event the child columns and a child row per repetition.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BelveNor.EmawSim.Enumerationen;
using BelveNor.EmawSim.HelperClasses;
using BelveNor.EmawSim.Wizards.CreateEmawWizardHelper.DynFieldModels;
using Raldero.emaw.dyn.xmlDocument;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper;

public static class FillDataTable
{
    /// <summary>The rows of the events of one known type.</summary>
    public static Task<Dictionary<string, Column>> FillTable(ObservableCollection<Row> Data, ObservableCollection<Column> Columns, ObservableCollection<Column> ChildColumns,
                                                            BAEreignisse EreignisTyp, PossibleEreignis[] Ereignisse, CancellationToken cancellationToken)
        => FillTable(Data, Columns, ChildColumns, EreignisTyp.GetEmawTyp(), Ereignisse, cancellationToken);

    /// <summary>The row of one event of a type only the schema knows.</summary>
    public static Task<Dictionary<string, Column>> FillTable(ObservableCollection<Row> Data, ObservableCollection<Column> Columns, ObservableCollection<Column> ChildColumns,
                                                            DynEreignisTyp Ereignis, PossibleEreignis Ereignisse, CancellationToken cancellationToken)
        => FillTable(Data, Columns, ChildColumns, Ereignis.EreignisType, new[] { Ereignisse }, cancellationToken);

    /// <summary>
    /// All work runs synchronously on the calling thread, and the result is wrapped in a finished
    /// Task; null means no fields were found or the walk was cancelled.
    /// </summary>
    private static Task<Dictionary<string, Column>> FillTable(ObservableCollection<Row> Data, ObservableCollection<Column> Columns, ObservableCollection<Column> ChildColumns,
                                                             string EreignisTyp, PossibleEreignis[] Ereignisse, CancellationToken cancellationToken)
    {
        var info = KnownFields.GetFieldInfos(EreignisTyp);
        IEnumerable<XmlElementInfo> childFields = null;
        SelectiveXmlElementInfo childCountField = null;
        // The walk fills childFields and childCountField by ref; the first event's reference XML
        // guides it, or XmlEmpty when the array is empty.
        var fields = KnownFields.GetFields(CreateEmawWizard.Schema, info, ref childFields, ref childCountField, Ereignisse.FirstOrDefault()?.BezugXmlEreignis ?? XmlElement.XmlEmpty, cancellationToken)?.ToArray();
        // Checked before anything is cleared, so a cancelled or fruitless walk leaves the previous
        // grid as it was.
        if (fields is null || cancellationToken.IsCancellationRequested)
            return Task.FromResult<Dictionary<string, Column>>(null);
        // No repeated table gives an empty list and hence no child columns.
        var children = childFields?.ToArray() ?? new XmlElementInfo[0];

        Data.Clear();
        Columns.Clear();
        ChildColumns.Clear();
        var columnDict = new Dictionary<string, Column>();
        // Every field gets a column indexed by its position, hidden ones included, because that
        // index addresses the row's value array; only the visible list drops DontShowField and
        // IgnoreColumns fields.
        foreach (var (field, index) in fields.Select((f, i) => (f, i)))
        {
            var column = CreateColumn(field, index);
            columnDict[field.Path] = column;
            if ((field.Display & FieldDisplay.DontShowField) == 0 && (field.Display & FieldDisplay.IgnoreColumns) == 0)
                Columns.Add(column);
        }
        // Child columns are indexed within the child fields, matching the child rows' value
        // arrays.
        foreach (var (field, index) in children.Select((f, i) => (f, i)))
            ChildColumns.Add(CreateColumn(field, index));

        foreach (var ereignis in Ereignisse)
        {
            var values = CreateValues(fields, ereignis, f => f.Path);
            var countValue = childCountField is null ? null : values.FirstOrDefault(v => v.Path == childCountField.Path);
            // The factory builds a child row for a 0-based index and turns the placeholder into
            // the 1-based position, so index 2 makes "x[%_%]/y" into "x[3]/y"; the parent values
            // let a child's selector sit in the parent row.
            var row = new Row(ereignis, countValue, (idx, typ) => CreateValues(children, typ, f => f.Path.Replace("[%_%]", $"[{idx + 1}]"), values)) { Data = values };
            // A count already in the data is sent to CountChanged at once; a null count or a
            // missing handler does nothing.
            if (countValue?.Value is { } count)
                countValue.CountChanged?.Invoke(Convert.ToInt32(count));
            Data.Add(row);
        }
        // Every column, hidden ones too, gets the first row's value at its index, or null when
        // there are no events.
        foreach (var column in columnDict.Values)
            column.FirstValue = Data.FirstOrDefault()?.Data[column.Index];
        return Task.FromResult(columnDict);
    }

    /// <summary>
    /// Value-container overrides win over the schema's header, mask and limits; a field without a
    /// container uses the schema throughout, and occurrence counts are 0 except for
    /// SelectiveXmlElementInfo fields.
    /// </summary>
    private static Column CreateColumn(XmlElementInfo field, int index)
    {
        var value = field.ValueContainer;
        return new Column
        {
            Index = index,
            FieldName = field.Path,
            Header = value?.Header ?? field.Name,
            ToolTip = value?.ToolTip,
            ColumnType = field.Typ,
            Options = field.Optionen,
            Mask = value?.OverwriteMask ?? field.Mask,
            MaskTyp = field.MaskTyp,
            MaxLength = field.MaxLength,
            MinValue = value?.OverwriteMin ?? field.Min,
            MaxValue = value?.OverwriteMax ?? field.Max,
            IsEditable = (field.Display & FieldDisplay.ReadOnly) == 0,
            IsVisible = (field.Display & (FieldDisplay.HideField | FieldDisplay.DontShowField)) == 0,
            IsNullable = field.Optional,
            IsFixed = (field.Display & FieldDisplay.HoldValue) != 0,
            NullText = value?.NullText,
            UpdateAllRows = value?.UpdateAllRows ?? false,
            ValueChangeBy = value?.ValueChangeBy,
            MaxOccurrence = (field as SelectiveXmlElementInfo)?.MaxOccurs ?? 0,
            MinOccurrence = (field as SelectiveXmlElementInfo)?.MinOccurs ?? 0,
        };
    }

    /// <summary>The values of one event (or child row), each joined to the value of its selector.</summary>
    private static ValueViewModel[] CreateValues(XmlElementInfo[] fields, PossibleEreignis ereignis, Func<XmlElementInfo, string> path, ValueViewModel[] parentValues = null)
    {
        // Values are built in field order, so position i always belongs to fields[i].
        var values = fields.Select(f => new ValueViewModel(path(f), f, ereignis)).ToArray();
        foreach (var (field, value) in fields.Zip(values))
        {
            if (field.Selector is null)
                continue;
            var selectorPath = field.Selector.Path;
            // The selector is looked up in this row by field identity first, then among the parent
            // values by path; a missed Zip lookup yields a default pair whose Second is null.
            var selector = fields.Zip(values).FirstOrDefault(fv => fv.First == field.Selector).Second
                           ?? parentValues?.FirstOrDefault(v => v.Path == selectorPath);
            if (selector is null)
                continue;
            var check = field.Selector.CheckFunc;
            // The check gets the value's own path, so one CheckFunc serves each child repetition
            // with its indexed path.
            value.CheckSelector = sel => check(value.Path, sel);
            value.Selector = selector;
        }
        return values;
    }

    /// <summary>The name suffix of an event: the label of its kind, for a correction that of the corrected event.</summary>
    public static string GetNameZusatz(XmlElement ereignis)
    {
        // For a correction, the art is taken from ereignisneu/art or ereignisalt/art, and the
        // correction's own art is kept when that yields null.
        var art = ereignis["art"].GetString();
        if (art == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur))
            art = ereignis.Select("ereignisneu/art", "ereignisalt/art").GetString() ?? art;
        // Hyphens are dropped before looking up a BAEreignisse label, then a TraegerEreignisse
        // one; an art with neither label is returned unchanged.
        return EmawTypAttribute.GetEmawBezeichnung<BAEreignisse>(art?.Replace("-", "")) ?? EmawTypAttribute.GetEmawBezeichnung<TraegerEreignisse>(art?.Replace("-", "")) ?? art;
    }
}
