// Gap: the column description the contingent grids build their columns from (bound to the grid's
// column source); written from its callers, with only the members they set and read.
using System.Windows;
using DevExpress.Data;
using DevExpress.Xpf.Editors.Settings;

namespace Priletra.life.Content.Auftrag.Stammdaten
{
    public class GridColumnModel
    {
        public string FieldName { get; set; }
        public object Header { get; set; }
        public object HeaderToolTip { get; set; }
        public object ColumnChooserHeaderCaption { get; set; }
        public Style Style { get; set; }
        public BaseEditSettings EditSettings { get; set; }
        public double Width { get; set; } = double.NaN;
        public bool IsVisible { get; set; } = true;
        public bool IsAvailable { get; set; } = true;
        public int GroupIndex { get; set; } = -1;
        public ColumnSortOrder SortOrder { get; set; }
        public HorizontalAlignment HorizontalHeaderContentAlignment { get; set; }
        public string DisplayFormat { get; set; }
        public int DecimalPlaces { get; set; }
        public string HoursFieldName { get; set; }
        public bool ShowGroupSummary { get; set; }
    }

    /// <summary>A column of hours (HoursFieldName, DecimalPlaces); written from its callers, the contingent grids.</summary>
    public class GridTimeUnitColumnModel : GridColumnModel
    {
    }
}
