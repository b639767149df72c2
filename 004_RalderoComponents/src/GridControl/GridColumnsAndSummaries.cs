using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

// the column, grouping and summary types the older grid XAML (RechnungBerechneteTnPage) names; a
// namespace of their own, so that GridColumn here does not shadow DevExpress's in the files around
namespace Raldero.Components.GridControl.Columns
{
    /// <summary>
    /// A grid column with the export column (the binding and format an export writes for it) and
    /// the group footer and editor options the page XAML sets.
    /// </summary>
    public class GridColumn : DevExpress.Xpf.Grid.GridColumn
    {
        public ExileColumn ExileColumn { get; set; }
        public bool ShowInGroupColumnFooter { get; set; } = true;
        public bool AlwaysShowEditor { get; set; }
        public string DisplayFormat { get; set; }
    }

    /// <summary>What an export writes for a column: the value's binding and its format.</summary>
    public class ExileColumn
    {
        public BindingBase Binding { get; set; }
        public string StringFormat { get; set; }
    }

    /// <summary>Groups the rows by the value of a field.</summary>
    public class ColumnGroupDescription : GroupDescription
    {
        public string FieldName { get; set; }
        public override object GroupNameFromItem(object item, int level, System.Globalization.CultureInfo culture) => new PropertyGroupDescription(FieldName).GroupNameFromItem(item, level, culture);
    }

    /// <summary>A column whose cells the template shows, not a field of the row.</summary>
    public class UnboundGridColumn : GridColumn
    {
        public string HeaderCaption { get => Header as string; set => Header = value; }
        public DataTemplate TemplateBinding { get; set; }
    }

    /// <summary>A summary (sum, count, ...) of a column's values, shown in the footer.</summary>
    public class SummaryItem : DevExpress.Xpf.Grid.GridSummaryItem
    {
        public string Column { get => FieldName; set => FieldName = value; }
        public string DisplayFormat { get; set; }
    }

    /// <summary>The summaries a group's footer shows.</summary>
    [ContentProperty(nameof(Items))]
    public class GroupFooter
    {
        public Collection<SummaryItem> Items { get; } = new Collection<SummaryItem>();
    }

}

namespace Raldero.Components.GridControl
{
    public partial class GridControl
    {
        public ObservableCollection<GroupDescription> GroupDescriptions { get; } = new ObservableCollection<GroupDescription>();
        public ObservableCollection<Columns.UnboundGridColumn> UnboundColumns { get; } = new ObservableCollection<Columns.UnboundGridColumn>();
        public Columns.GroupFooter GroupFooter { get; set; }
    }
}
