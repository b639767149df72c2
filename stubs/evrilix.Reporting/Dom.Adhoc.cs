// Stand-in for the report engine "evrilix.Reporting" (List & Label), not served here: the further parts of the
// project object model that the ad-hoc designer (034) builds: project files, regions and paper, text objects with
// paragraphs, report parameters, table lines and fields with output formatters, and the chart sub-item with its
// chart engines and axes. They hold the values the caller sets. A project opened on a file name is saved as a
// plain list of those values ("Objects.0.Paragraphs.0.Contents=..."), UTF-16 with CRLF line ends; the engine's
// own project format is not rebuilt.
using System.Collections;
using System.Drawing;
using System.Reflection;

namespace evrilix.Reporting.Dom
{
    public enum LlDomFileMode { Open, Create }

    public enum LlDomAccessMode { Read, Write, ReadWrite }

    public enum LlDomSourceType { Manual = 0, Database = 2 }

    public enum LlDomSourceContentsType { String, Numeric, DateTime, Boolean }

    public enum LlDomControlType { List, Checkbox }

    [Flags]
    public enum LlDomVerticalLinkType { None = 0 }

    [Flags]
    public enum LlDomVerticalSizeAdaptionType { None = 0 }

    public partial class ProjectBase
    {
        string fileName;

        public CollectionReportParameters ReportParameters { get; } = new();

        /// <summary>Opens a project file; with <see cref="LlDomFileMode.Create"/> an empty project with one A4 region.</summary>
        public void Open(string fileName, LlDomFileMode fileMode, LlDomAccessMode accessMode)
        {
            // Both file modes give the same empty project with one region: the file is never read
            // and the access mode is ignored. The engine, by contrast, loads the existing project
            // when it is opened with LlDomFileMode.Open.
            this.fileName = fileName;
            Objects = new() { Project = this };
            Regions.Clear();
            Regions.Add(new Region());
        }

        void SaveToFile()
        {
            if (fileName == null) return;
            using var writer = new StreamWriter(fileName, false, System.Text.Encoding.Unicode) { NewLine = "\r\n" };
            writer.WriteLine("[Project]");
            Write(writer, "Regions", Regions, 0);
            Write(writer, "ProjectParameters", ProjectParameters, 0);
            Write(writer, "ReportParameters", ReportParameters, 0);
            Write(writer, "Objects", Objects, 0);
        }

        static void Write(TextWriter writer, string path, object value, int depth)
        {
            if (value == null || depth > 12) return;
            if (value is string or bool or int or Enum) { writer.WriteLine($"{path}={value}"); return; }
            if (value is IEnumerable items)
            {
                var i = 0;
                foreach (var item in items) Write(writer, $"{path}.{i++}", item, depth + 1);
                if (value is not DomItem) return;
            }
            if (value is not DomItem) return;
            writer.WriteLine($"{path}.Type={value.GetType().Name}");
            foreach (var p in value.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                if (p.GetIndexParameters().Length == 0 && p.Name is not ("Parent" or "Project" or "Count" or "LinkedTo"))
                    Write(writer, $"{path}.{p.Name}", p.GetValue(value), depth + 1);
        }
    }

    public class Extent : DomItem
    {
        public string Horizontal { get; set; } = "210000";
        public string Vertical { get; set; } = "297000";
        public Size Get() => new((int)double.Parse(Horizontal, System.Globalization.CultureInfo.InvariantCulture), (int)double.Parse(Vertical, System.Globalization.CultureInfo.InvariantCulture));
    }

    public class Paper : DomItem
    {
        public string Format { get; set; }
        public string Orientation { get; set; }
        public Extent Extent { get; } = new();
    }

    public class Region : PropertyGroup
    {
        public Paper Paper { get; } = new();
    }

    public class ProjectParameter : ProjectParameterItem
    {
        public LlProjectParameterFlag ParameterType { get; set; }
        public string Contents { get => Value; set => Value = value; }
    }

    public partial class ProjectParameterItemCollection
    {
        public ProjectParameter this[string name]
            => Items.OfType<ProjectParameter>().FirstOrDefault(p => p.Name == name) ?? AddNew(new ProjectParameter { Name = name });
    }

    public class CollectionObjectBases : DomCollection<ObjectBase>
    {
        public ProjectBase Project { get; internal set; }
    }

    public partial class Position
    {
        public void Set(int left, int top, int width, int height)
            => (Left, Top, Width, Height) = (left.ToString(), top.ToString(), width.ToString(), height.ToString());

        public void Set(Rectangle rectangle) => Set(rectangle.Left, rectangle.Top, rectangle.Width, rectangle.Height);
    }

    public class Wrapping : DomItem
    {
        public string Line { get; set; }
        public string Force { get; set; }
    }

    public class Paragraph : DomItem
    {
        public Paragraph(ParagraphCollection paragraphs) => paragraphs.Add(this);
        public string Contents { get; set; }
        public string Alignment { get; set; }
        public string Adjusted { get; set; }
        public Wrapping Wrapping { get; } = new();
        public PropertyFontExt Font { get; } = new();
    }

    public class ParagraphCollection : DomCollection<Paragraph> { }

    public partial class ObjectText
    {
        public ObjectText() { }
        public ObjectText(CollectionObjectBases objects) => objects.Add(this);
        public int LayerId { get; set; }
        public Position Position { get; } = new();
        public ParagraphCollection Paragraphs { get; } = new();
    }

    public partial class ObjectReportContainer
    {
        public ObjectCollection Parent { get; private set; }
        public ObjectBase LinkedTo { get; private set; }
        public LlDomVerticalLinkType VerticalLink { get; private set; }
        public LlDomVerticalSizeAdaptionType VerticalSizeAdaption { get; private set; }

        public void LinkTo(ObjectBase target, LlDomVerticalLinkType verticalLink, LlDomVerticalSizeAdaptionType sizeAdaption)
            => (LinkedTo, VerticalLink, VerticalSizeAdaption) = (target, verticalLink, sizeAdaption);

        /// <summary>The engine object the project belongs to.</summary>
        public ListLabel GetParentComponent() => Parent?.Project?.ListLabel;
    }

    public class ZebraPattern : DomItem
    {
        public string Style { get; set; }
    }

    public class LineOptionsData : DomItem
    {
        public ZebraPattern ZebraPattern { get; } = new();
    }

    public class TableLineOptions : DomItem
    {
        public LineOptionsData Data { get; } = new();
    }

    public partial class SubItemTable
    {
        public SubItemTable() { }
        public SubItemTable(SubItemCollection subItems) => subItems.Add(this);
        public string TableId { get; set; }
        public string Filter { get; set; }
        public string SortOrderId { get; set; }
        public TableLineOptions LineOptions { get; } = new();
    }

    public partial class TableLines
    {
        public TableLineCollection GroupHeader { get; } = new();
        public TableLineCollection GroupFooter { get; } = new();
    }

    public class TableLineGroupHeader(TableLineCollection lines) : TableLineBase(lines)
    {
        public string GroupBy { get; set; }
    }

    public class TableLineGroupFooter(TableLineCollection lines) : TableLineBase(lines)
    {
        public string GroupBy { get; set; }
    }

    public class TableLineFooter(TableLineCollection lines) : TableLineBase(lines) { }

    public class AlignmentHorizontal : DomItem
    {
        public string Alignment { get; set; }
    }

    public partial class TableFieldText
    {
        public Wrapping Wrapping { get; } = new();
        public AlignmentHorizontal AlignmentHorizontal { get; } = new();
        public string Adjusted { get; set; }
        public PropertyOutputFormatterBase OutputFormatter { get; } = new();
    }

    public class TableFieldDrawing(TableFieldCollection fields) : TableFieldBase(fields)
    {
        public string Contents { get; set; }
        public string Height { get; set; }
        public string DrawingAlignment { get; set; }
    }

    public class CheckboxDefinition : DomItem
    {
        public string Contents { get; set; }
    }

    public class TableFieldCheckbox(TableFieldCollection fields) : TableFieldBase(fields)
    {
        public CheckboxDefinition Definition { get; } = new();
    }

    /// <summary>The output format of a field; creating a formatter on it sets <see cref="Format"/>.</summary>
    public class PropertyOutputFormatterBase : DomItem
    {
        public PropertyOutputFormatterBase() { }
        protected PropertyOutputFormatterBase(PropertyOutputFormatterBase target) { if (target != null) target.Format = this; }
        public PropertyOutputFormatterBase Format { get; private set; }
    }

    public class PropertyOutputFormatterDouble(PropertyOutputFormatterBase target) : PropertyOutputFormatterBase(target)
    {
        public string CountOfDecimals { get; set; }
    }

    public class PropertyOutputFormatterPercentage(PropertyOutputFormatterBase target) : PropertyOutputFormatterBase(target)
    {
        public string CountOfDecimals { get; set; }
    }

    public class PropertyOutputFormatterCurrency(PropertyOutputFormatterBase target) : PropertyOutputFormatterBase(target)
    {
        public string CountOfDecimals { get; set; }
        public string CurrencySymbol { get; set; }
    }

    public class PropertyFormatTemplate : DomItem
    {
        public string FormatTemplate { get; set; }
        public string FormatType { get; set; }
    }

    public class PropertyOutputFormatterDate(PropertyOutputFormatterBase target) : PropertyOutputFormatterBase(target)
    {
        public string FormatTemplate { get; set; }
        public string FormatType { get; set; }
    }

    public class PropertyOutputFormatterTime(PropertyOutputFormatterBase target) : PropertyOutputFormatterBase(target)
    {
        public string FormatTemplate { get; set; }
        public string FormatType { get; set; }
    }

    public class PropertyOutputFormatterDateTime(PropertyOutputFormatterBase target) : PropertyOutputFormatterBase(target)
    {
        public PropertyFormatTemplate Date { get; } = new();
        public PropertyFormatTemplate Time { get; } = new();
    }

    public class ReportParameterSource : DomItem
    {
        public LlDomSourceType SourceType { get; set; }
        public LlDomSourceContentsType ContentsType { get; set; }
        public string TableId { get; set; }
        public string Field { get; set; }
        public string SortOrderId { get; set; }
        public string DisplayFormula { get; set; }
        public List<string> ManualItems { get; } = new();
    }

    public class ReportParameterDefaultValues : DomItem
    {
        public bool All { get; set; }
    }

    public class ReportParameter : DomItem
    {
        public ReportParameter(CollectionReportParameters parameters) => parameters.Add(this);
        public string Identifier { get; set; }
        public string Prompt { get; set; }
        public LlDomControlType ControlType { get; set; }
        public string AllowMultipleValues { get; set; }
        public string AllowNull { get; set; }
        public string AllowBlank { get; set; }
        public ReportParameterSource Source { get; } = new();
        public ReportParameterDefaultValues DefaultValues { get; } = new();
    }

    public class CollectionReportParameters : DomCollection<ReportParameter> { }

    // charts

    public class PropertyChartLabel : DomItem
    {
        public string Contents { get; set; }
        public string FixedFontSize { get; set; }
        public PropertyFontExt Font { get; } = new();
    }

    public class PropertyChartLabelCoordinate : PropertyChartLabel { }

    public class PropertyChartLabelCoordinateOnObject : PropertyChartLabel
    {
        public string Placement { get; set; }
    }

    public class CoordinateLabelPlacement : DomItem
    {
        public string Placement { get; set; }
    }

    public class PropertyGridLines : DomItem
    {
        public string Visible { get; set; }
        public string Color { get; set; }
        public string Width { get; set; }
    }

    public class PropertyMaxEntryCount : DomItem
    {
        public string MaxEntries { get; set; }
        public string WithOthers { get; set; }
        public string Label { get; set; }
    }

    public class ChartRow : DomItem
    {
        public ChartRow(CollectionChartRows rows) => rows.Add(this);
        public string Value { get; set; }
        public string CoordinateLabel { get; set; }
        public PropertyChartLabelCoordinateOnObject CoordinateLabelOnObject { get; } = new();
    }

    public class CollectionChartRows : DomCollection<ChartRow> { }

    public abstract class PropertyCategoryAxisBase : DomItem
    {
        public string Value { get; set; }
        public string SourceMode { get; set; }
        public PropertyChartLabel Label { get; } = new();
        public PropertyChartLabelCoordinate CoordinateLabel { get; } = new();
        public CoordinateLabelPlacement CoordinateLabelPlacement { get; } = new();
        public PropertyGridLines GridLines { get; } = new();
    }

    public class PropertyCategoryAxisX : PropertyCategoryAxisBase { }
    public class PropertyCategoryAxisXRadar : PropertyCategoryAxisBase { }

    public class PropertyCategoryAxisY : PropertyCategoryAxisBase
    {
        public CollectionChartRows Rows { get; } = new();
    }

    public class PropertyCategoryAxisYRadar : PropertyCategoryAxisBase
    {
        public CollectionChartRows Rows { get; } = new();
    }

    public class PropertyCategoryAxisXTreeMap : PropertyCategoryAxisBase
    {
        public PropertyMaxEntryCount MaxEntryCount { get; } = new();
    }

    public class PropertyCategoryAxisYTreeMap : PropertyCategoryAxisBase
    {
        public CollectionChartRows Rows { get; } = new();
        public PropertyMaxEntryCount MaxEntryCount { get; } = new();
    }

    public class PropertyCategoryAxisPie : PropertyCategoryAxisBase
    {
        public PropertyChartLabel CoordinateLabelPie { get; } = new();
        public string MinimumPercentage { get; set; }
    }

    public abstract class PropertyValueAxisBaseMinimal : DomItem
    {
        public string Value { get; set; }
        public PropertyChartLabelCoordinateOnObject CoordinateLabelOnObject { get; } = new();
        public PropertyGridLines GridLines { get; } = new();
    }

    public class PropertyValueAxisBase : PropertyValueAxisBaseMinimal
    {
        public PropertyChartLabel Label { get; } = new();
        public PropertyChartLabelCoordinate CoordinateLabel { get; } = new();
    }

    public class PropertyValueAxisPie2D : PropertyValueAxisBaseMinimal
    {
        public string ExplosionPercentage { get; set; }
    }

    public class PropertyValueAxisTreeMap : PropertyValueAxisBaseMinimal
    {
        public PropertyChartLabel Visual { get; } = new();
    }

    public class CollectionValueAxes : DomCollection<PropertyValueAxisBase>
    {
        public CollectionValueAxes() => Add(new PropertyValueAxisBase());
    }

    public abstract class PropertyChartEngineBase : DomItem { }

    public abstract class PropertyChartEngineBarBase : PropertyChartEngineBase
    {
        public PropertyCategoryAxisX XAxis { get; } = new();
        public string Orientation { get; set; }
    }

    public class PropertyChartEngineBar2D : PropertyChartEngineBarBase
    {
        public CollectionValueAxes YAxes { get; } = new();
    }

    public class PropertyChartEngineBar3D : PropertyChartEngineBar2D
    {
        public string XRotation { get; set; }
        public string ZRotation { get; set; }
    }

    public class PropertyChartEngineBar2DBase : PropertyChartEngineBarBase
    {
        public PropertyCategoryAxisY YAxis { get; } = new();
        public CollectionValueAxes ZAxes { get; } = new();
    }

    public class PropertyChartEngineBar3DExtendedBase : PropertyChartEngineBar2DBase
    {
        public string XRotation { get; set; }
        public string ZRotation { get; set; }
    }

    public class PropertyChartEngineLineSimple : PropertyChartEngineBase
    {
        public PropertyCategoryAxisX XAxis { get; } = new();
        public CollectionValueAxes YAxes { get; } = new();
    }

    /// <summary>Line and area engines that split the values into rows over the Y category axis.</summary>
    public abstract class PropertyChartEngineRowsBase : PropertyChartEngineBase
    {
        public PropertyCategoryAxisX XAxis { get; } = new();
        public PropertyCategoryAxisY YAxis { get; } = new();
        public CollectionValueAxes ZAxes { get; } = new();
    }

    public class PropertyChartEngineLineMultiRow : PropertyChartEngineRowsBase { }
    public class PropertyChartEngineLineStacked : PropertyChartEngineRowsBase { }
    public class PropertyChartEngineLineStackedRelative : PropertyChartEngineRowsBase { }
    public class PropertyChartEngineAreaStacked : PropertyChartEngineRowsBase { }
    public class PropertyChartEngineAreaStackedRelative : PropertyChartEngineRowsBase { }

    public class PropertyChartEngineRadarSimple : PropertyChartEngineBase
    {
        public PropertyCategoryAxisXRadar XAxis { get; } = new();
        public PropertyValueAxisBase YAxis { get; } = new();
    }

    public class PropertyChartEngineRadar : PropertyChartEngineBase
    {
        public PropertyCategoryAxisXRadar XAxis { get; } = new();
        public PropertyCategoryAxisYRadar YAxis { get; } = new();
        public PropertyValueAxisBase ZAxis { get; } = new();
    }

    public abstract class PropertyChartEnginePieBase : PropertyChartEngineBase
    {
        public PropertyCategoryAxisPie XAxis { get; } = new();
        public PropertyValueAxisPie2D YAxis { get; } = new();
    }

    public class PropertyChartEnginePie2D : PropertyChartEnginePieBase { }
    public class PropertyChartEnginePie3D : PropertyChartEnginePieBase { }
    public class PropertyChartEngineDonut2D : PropertyChartEnginePieBase { }
    public class PropertyChartEngineDonut3D : PropertyChartEnginePieBase { }

    public class PropertyChartEngineFunnel : PropertyChartEnginePieBase
    {
        public string LightEffect { get; set; }
    }

    public abstract class PropertyChartEngineTreeMapBase : PropertyChartEngineBase
    {
        public string TreemapAlgorithm { get; set; }
        public string TreemapLightFactor { get; set; }
        public PropertyCategoryAxisXTreeMap XAxis { get; } = new();
    }

    public class PropertyChartEngineTreeMapSingle : PropertyChartEngineTreeMapBase
    {
        public PropertyValueAxisTreeMap YAxis { get; } = new();
    }

    public class PropertyChartEngineTreeMapClustered : PropertyChartEngineTreeMapBase
    {
        public PropertyCategoryAxisYTreeMap YAxis { get; } = new();
        public PropertyValueAxisTreeMap ZAxis { get; } = new();
    }

    public class PropertyChartDefinition : DomItem
    {
        public PropertyChartLabel Title { get; } = new();
        public string TitlePosition { get; set; }
        public PropertyChartEngineBase ChartEngine { get; internal set; }
    }

    /// <summary>A chart in a report container; its engine (and so its axes) follows the chart type.</summary>
    public class SubItemChart : SubItemCore
    {
        public SubItemChart(LlChartType chartType, SubItemCollection subItems)
        {
            ChartType = chartType;
            Definition.ChartEngine = chartType switch
            {
                LlChartType.Bar2D => new PropertyChartEngineBar2D(),
                LlChartType.Bar3D => new PropertyChartEngineBar3D(),
                LlChartType.Bar2D_Clustered or LlChartType.Bar2D_Stacked or LlChartType.Bar2D_Stacked100 => new PropertyChartEngineBar2DBase(),
                LlChartType.Bar3D_Clustered or LlChartType.Bar3D_Stacked or LlChartType.Bar3D_Relative or LlChartType.Bar3D_MultiRow => new PropertyChartEngineBar3DExtendedBase(),
                LlChartType.LineX or LlChartType.AreaX => new PropertyChartEngineLineSimple(),
                LlChartType.LineMultiRow => new PropertyChartEngineLineMultiRow(),
                LlChartType.LineStacked => new PropertyChartEngineLineStacked(),
                LlChartType.LineStackedRelative => new PropertyChartEngineLineStackedRelative(),
                LlChartType.AreaStacked => new PropertyChartEngineAreaStacked(),
                LlChartType.AreaStackedRelative => new PropertyChartEngineAreaStackedRelative(),
                LlChartType.Pie2D => new PropertyChartEnginePie2D(),
                LlChartType.Pie3D => new PropertyChartEnginePie3D(),
                LlChartType.PieDonut2D => new PropertyChartEngineDonut2D(),
                LlChartType.PieDonut3D => new PropertyChartEngineDonut3D(),
                LlChartType.Funnel or LlChartType.FunnelHorizontal => new PropertyChartEngineFunnel(),
                LlChartType.Radar => new PropertyChartEngineRadarSimple(),
                LlChartType.RadarStacked or LlChartType.RadarRelative or LlChartType.RadarClustered => new PropertyChartEngineRadar(),
                LlChartType.TreeMap => new PropertyChartEngineTreeMapSingle(),
                LlChartType.TreeMapMultiRow => new PropertyChartEngineTreeMapClustered(),
                _ => throw new ArgumentOutOfRangeException(nameof(chartType)),
            };
            subItems.Add(this);
        }

        public LlChartType ChartType { get; }
        public string Height { get; set; }
        public string Filter { get; set; }
        public string SourceTablePath { get; set; }
        public PropertyChartDefinition Definition { get; } = new();
    }
}

namespace evrilix.Reporting
{
    public enum LlProjectParameterFlag { Formula, FormulaText, Value }

    /// <summary>The engine's chart types; several have a second name.</summary>
    public enum LlChartType
    {
        Bar2D_Simple, Bar2D = Bar2D_Simple, Bar2D_Clustered, Bar2D_Stacked, Bar2D_Stacked100,
        Bar3D_Simple, Bar3D = Bar3D_Simple, Bar3D_Clustered, Bar3D_Stacked, Bar3D_Relative, Bar3D_MultiRow,
        LineX, LineMultiX, LineMultiRow = LineMultiX, LineStackedX, LineStacked = LineStackedX, LineRelativeX, LineStackedRelative = LineRelativeX,
        AreaX, AreaStackedX, AreaStacked = AreaStackedX, AreaRelativeX, AreaStackedRelative = AreaRelativeX,
        Chart2D_Pie, Pie2D = Chart2D_Pie, Pie3D, ChartPieDonut, PieDonut2D = ChartPieDonut, Chart3D_PieDonut, PieDonut3D = Chart3D_PieDonut,
        Funnel, FunnelHorizontal, Radar, RadarStacked, RadarRelative, RadarClustered, TreeMap, TreeMapMultiRow,
    }

    /// <summary>The kinds of date/time output formatter, as the formatter identifiers number them.</summary>
    public enum DateTimeFormatterType { DateAndTime, OnlyDate, OnlyTime }
}
