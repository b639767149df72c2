/*
 * Turns a simple chart ad-hoc project into a report project holding one chart object that fills
 * the page. ConvertToLlProjectInternal checks the project type, applies the general layout and
 * creates a chart design for the first region's paper size. It then either writes an empty layout
 * or picks a Render method by the definition's runtime type. Every shown Render method starts with
 * CreateChart, casts the chart engine to the concrete type for the chart type or subtype, and
 * fills the axes with formula strings from ApplyGrouping and ApplyAggregate; multi-row variants
 * share ConfigureDataRows and ApplyLabelsOnAxisOrDataPoints. The chart is then sized, titled,
 * styled through _design and filtered.
 */
using evrilix.Reporting.AdhocDesign.Designs;
using evrilix.Reporting.AdhocDesign.ObjectModel;
using evrilix.Reporting.Dom;
using System;
using System.Drawing;

namespace evrilix.Reporting.AdhocDesign.Converter;

internal partial class SimpleChartConverter : ProjectConverterBase
{
    #region Fields

    /// <summary>
    /// Set anew on every call of ConvertToLlProjectInternal before any rendering, so an instance
    /// carries design state from its latest conversion only; in this code it is read just for the
    /// title font.
    /// </summary>
    private IChartDesign _design;

    #endregion Fields

    #region Constructors

    public SimpleChartConverter(ProjectConverterContext context) : base(context)
    { }

    #endregion Constructors

    #region Methods

    /// <summary>
    /// Throws ArgumentException unless the project is a SimpleChartProject, and the direct cast of
    /// its Layout throws if the layout is not a ChartProjectLayout. A null ChartDefinition takes
    /// the early exit that renders an empty layout and saves; otherwise the chart is built,
    /// stretched to the paper, titled and filtered.
    /// </summary>
    protected override void ConvertToLlProjectInternal(AdhocProject p, ProjectBase llProj, AdhocConverterResult result)
    {
        if (p is not SimpleChartProject sp) throw new ArgumentException("Project is not of Type SimpleChartProject");

        ChartProjectLayout layout = (ChartProjectLayout)sp.Layout;

        // Runs before the paper extent is read below, so whatever it sets on the project is
        // already in place when paperSize is taken.
        Utils.SetGeneralProjectLayoutProperties(llProj, layout);

        // create chart design
        Size paperSize = llProj.Regions[0].Paper.Extent.Get();
        // The design depends on the project type code, the layout's design scheme and the paper
        // size of Regions[0], so the project needs at least one region at this point.
        _design = Context.DesignProvider.CreateDesignInstance<IChartDesign>(sp.ProjectTypeCode, sp.Layout.DesignScheme, paperSize);

        // if no data-grouping is specified, use an empty layout.
        if (sp.ChartDefinition == null)
        {
            // The empty layout still gets the paper size, so it covers the same page area a chart
            // would.
            Utils.RenderEmptyProject(llProj.Objects, paperSize);
            llProj.Save();
            return;
        }

        // create chart object
        ObjectReportContainer container = new(llProj.Objects);
        // Every branch below either assigns chart or throws, so chart is always set once the chain
        // is done.
        SubItemChart chart;

        // Each branch matches one definition type, and any other type throws ArgumentException
        // naming it. Radar and tree map get the layout through an as-cast of sp.Layout, the same
        // object already held in layout.
        if (sp.ChartDefinition is PieChartDefinition)
            chart = RenderPieChart(sp.ChartDefinition as PieChartDefinition, container);
        else if (sp.ChartDefinition is FunnelChartDefinition)
            chart = RenderFunnelChart(sp.ChartDefinition as FunnelChartDefinition, container);
        else if (sp.ChartDefinition is LineChartDefinition)
            chart = RenderLineOrAreaChart(sp.ChartDefinition as LineChartDefinition, container, layout);
        else if (sp.ChartDefinition is BarChartDefinition)
            chart = RenderBarChart(sp.ChartDefinition as BarChartDefinition, container, layout);
        else if (sp.ChartDefinition is RadarChartDefinition radarChartDef)
            chart = RenderRadarChart(sp.Layout as ChartProjectLayout, radarChartDef, container);
        else if (sp.ChartDefinition is TreeMapChartDefinition treeMapChartDef)
            chart = RenderTreeMapChart(sp.Layout as ChartProjectLayout, treeMapChartDef, container);
        else throw new ArgumentException("Invalid project type for SimpleChartConverter: " + sp.ChartDefinition.GetType().Name);

        // fill page with chart object
        container.Position.Set(0, 0, paperSize.Width, paperSize.Height);
        // Height is a string property, so the paper height is written as its decimal text; the
        // container position above already spans the whole paper.
        chart.Height = $"{paperSize.Height}";

        // apply title
        chart.Definition.Title.Contents = Utils.TextToFormula(sp.Title);
        // Writes the enum's integer as text, here "0" for Top_WidthOfChart.
        chart.Definition.TitlePosition = ((int)ChartTitlePosition.Top_WidthOfChart).ToString(); // seems to be fixed ( not set by dialog )
        // The title font takes the design's Title style, so the design must already exist before
        // this step.
        _design.ApplyFontStyle(StyleTypes.Title, chart.Definition.Title.Font);

        // apply runtime filter
        string filter = string.Empty;

        // Filters come from report parameters only when the output options ask for them; otherwise
        // filter stays empty.
        if (Context.OutputOptions.CreateReportParameters)
        {
            foreach (AutoFilterDefinition filterDef in sp.ChartDefinition.AutoFilterDefinitions)
            {
                // Joins the parameter expressions with the " .and. " operator, for example filters
                // A and B give "A .and. B"; no separator goes before the first.
                if (!string.IsNullOrEmpty(filter))
                    filter += " .and. ";

                // Each call also registers its parameter in llProj.ReportParameters and returns
                // the expression used in the filter.
                filter += Utils.CreateReportParameter(filterDef, llProj.ReportParameters);
            }
        }

        // An empty filter becomes the formula "True", so with no parameters the chart takes every
        // record.
        chart.Filter = string.IsNullOrEmpty(filter) ? "True" : filter;
    }

    /// <summary>
    /// Shared first step of every Render method: the chart type comes from the definition and is
    /// passed out so callers can choose the engine cast. The new chart is constructed on the
    /// container's SubItems, and its source table path is mapped to physical table names through
    /// the database structure.
    /// </summary>
    private SubItemChart CreateChart(ChartDefinition chartDef, ObjectReportContainer container, out LlChartType chartType)
    {
        chartType = chartDef.GetLlChartType();

        return new SubItemChart(chartType, container.SubItems)
        {
            SourceTablePath = Utils.ConvertTablePathToPhysicalTableNames(chartDef.SourceTablePath, Context.DbStructure),
        };
    }

    /// <summary>
    /// Bar2D and Bar3D chart types use the engine's first Y axis as the value axis and get no data
    /// rows. Any other bar type goes down the multi-row path: YAxis is the category axis and
    /// ZAxes[0] the value axis, both handed to ConfigureDataRows, and Enable3D decides which base
    /// engine class is cast to.
    /// </summary>
    private SubItemChart RenderBarChart(BarChartDefinition chartDef, ObjectReportContainer container, ChartProjectLayout layout)
    {
        LlChartType chartType;
        SubItemChart chart = CreateChart(chartDef, container, out chartType);

        PropertyChartEngineBarBase chartEngine = (PropertyChartEngineBarBase)chart.Definition.ChartEngine;

        // false asks for the numeric grouping form, so values sort as numbers rather than as
        // legend text.
        chartEngine.XAxis.Value = ApplyGrouping(chartDef.AxisX.GroupingFunction, chartDef.AxisX.Content, false);
        chartEngine.XAxis.Label.Contents = Utils.TextToFormula(chartDef.AxisX.Label);

        // HorizontalDirection true writes "0", false writes "1".
        chartEngine.Orientation = chartDef.HorizontalDirection ? "0" : "1";

        PropertyValueAxisBase yaxis;

        if (chartType == LlChartType.Bar2D )
        {
            PropertyChartEngineBar2D engineTagetFunneled = (PropertyChartEngineBar2D)chart.Definition.ChartEngine;
            yaxis = engineTagetFunneled.YAxes[0];
        }
        else if (chartType == LlChartType.Bar3D)
        {
            PropertyChartEngineBar3D engineTagetFunneled = (PropertyChartEngineBar3D)chart.Definition.ChartEngine;
            yaxis = engineTagetFunneled.YAxes[0];
            // Both rotations of the 3D view are set to 30 in one chained assignment; the multi-row
            // 3D branch below does the same.
            engineTagetFunneled.XRotation = engineTagetFunneled.ZRotation = "30";
        }
        else if (chartDef.Enable3D)
        {
            PropertyChartEngineBar3DExtendedBase engineBase = (PropertyChartEngineBar3DExtendedBase)chart.Definition.ChartEngine;
            PropertyCategoryAxisBase categoryAxis = engineBase.YAxis;
            yaxis = engineBase.ZAxes[0];

            ConfigureDataRows(chartDef, categoryAxis, yaxis, layout);
            engineBase.XRotation = engineBase.ZRotation = "30";
        }
        else
        {
            PropertyChartEngineBar2DBase engineBase = (PropertyChartEngineBar2DBase)chart.Definition.ChartEngine;
            PropertyCategoryAxisBase categoryAxis = engineBase.YAxis;
            yaxis = engineBase.ZAxes[0];

            ConfigureDataRows(chartDef, categoryAxis, yaxis, layout);
        }

        // Runs for every branch, so in the multi-row non-row-definition path it rewrites the same
        // aggregate formula and axis label that ConfigureDataRows already put on this axis.
        yaxis.Value = ApplyAggregate(chartDef.AxisY.AggregateFunction, chartDef.AxisY.Content);
        yaxis.Label.Contents = Utils.TextToFormula(chartDef.AxisY.Label);

        return chart;
    }

    /// <summary>
    /// The Simple subtype is checked before the chart type and configures XAxis plus the first Y
    /// axis directly. The other branches pick one of five multi-row line or area engines by chart
    /// type and send YAxis and ZAxes[0] through ConfigureDataRows. A chart type matching none of
    /// them is returned with its engine as CreateChart left it.
    /// </summary>
    private SubItemChart RenderLineOrAreaChart(LineChartDefinition chartDef, ObjectReportContainer container, ChartProjectLayout layout)
    {
        LlChartType chartType;
        SubItemChart chart = CreateChart(chartDef, container, out chartType);

        if (chartDef.SubType == LineBarAreaChartSubTypes.Simple)
        {
            PropertyChartEngineLineSimple chartEngine = (PropertyChartEngineLineSimple)chart.Definition.ChartEngine;
            chartEngine.XAxis.Value = ApplyGrouping(chartDef.AxisX.GroupingFunction, chartDef.AxisX.Content, false);
            chartEngine.XAxis.Label.Contents = Utils.TextToFormula(chartDef.AxisX.Label);

            chartEngine.YAxes[0].Value = ApplyAggregate(chartDef.AxisY.AggregateFunction, chartDef.AxisY.Content);
            chartEngine.YAxes[0].Label.Contents = Utils.TextToFormula(chartDef.AxisY.Label);
        }
        else if (chartType == LlChartType.LineMultiRow)
        {
            PropertyChartEngineLineMultiRow chartEngine = (PropertyChartEngineLineMultiRow)chart.Definition.ChartEngine;
            chartEngine.XAxis.Value = ApplyGrouping(chartDef.AxisX.GroupingFunction, chartDef.AxisX.Content, false);
            chartEngine.XAxis.Label.Contents = Utils.TextToFormula(chartDef.AxisX.Label);

            ConfigureDataRows(chartDef, chartEngine.YAxis, chartEngine.ZAxes[0], layout);
        }
        else if (chartType == LlChartType.LineStacked )
        {
            PropertyChartEngineLineStacked chartEngine = (PropertyChartEngineLineStacked)chart.Definition.ChartEngine;
            chartEngine.XAxis.Value = ApplyGrouping(chartDef.AxisX.GroupingFunction, chartDef.AxisX.Content, false);
            chartEngine.XAxis.Label.Contents = Utils.TextToFormula(chartDef.AxisX.Label);

            ConfigureDataRows(chartDef, chartEngine.YAxis, chartEngine.ZAxes[0], layout);
        }
        else if (chartType == LlChartType.LineStackedRelative )
        {
            PropertyChartEngineLineStackedRelative chartEngine = (PropertyChartEngineLineStackedRelative)chart.Definition.ChartEngine;
            chartEngine.XAxis.Value = ApplyGrouping(chartDef.AxisX.GroupingFunction, chartDef.AxisX.Content, false);
            chartEngine.XAxis.Label.Contents = Utils.TextToFormula(chartDef.AxisX.Label);

            ConfigureDataRows(chartDef, chartEngine.YAxis, chartEngine.ZAxes[0], layout);
        }
        else if (chartType == LlChartType.AreaStacked )
        {
            PropertyChartEngineAreaStacked chartEngine = (PropertyChartEngineAreaStacked)chart.Definition.ChartEngine;
            chartEngine.XAxis.Value = ApplyGrouping(chartDef.AxisX.GroupingFunction, chartDef.AxisX.Content, false);
            chartEngine.XAxis.Label.Contents = Utils.TextToFormula(chartDef.AxisX.Label);

            ConfigureDataRows(chartDef, chartEngine.YAxis, chartEngine.ZAxes[0], layout);
        }
        else if (chartType == LlChartType.AreaStackedRelative)
        {
            PropertyChartEngineAreaStackedRelative chartEngine = (PropertyChartEngineAreaStackedRelative)chart.Definition.ChartEngine;
            chartEngine.XAxis.Value = ApplyGrouping(chartDef.AxisX.GroupingFunction, chartDef.AxisX.Content, false);
            chartEngine.XAxis.Label.Contents = Utils.TextToFormula(chartDef.AxisX.Label);

            ConfigureDataRows(chartDef, chartEngine.YAxis, chartEngine.ZAxes[0], layout);
        }

        return chart;
    }

    /// <summary>
    /// The Simple subtype uses the engine's YAxis as the value axis and sets its value and labels
    /// here. The multi-row subtype leaves that to ConfigureDataRows, with YAxis as the radar
    /// category axis and ZAxis as the value axis. Either way zAxis names the value axis whose grid
    /// lines are coloured gray below.
    /// </summary>
    private SubItemChart RenderRadarChart(ChartProjectLayout layout, RadarChartDefinition chartDef, ObjectReportContainer container)
    {
        // get chart object
        LlChartType chartType;
        SubItemChart chart = CreateChart(chartDef, container, out chartType);

        // setup value columns
        PropertyCategoryAxisXRadar xAxis;
        PropertyValueAxisBase zAxis;

        if (chartDef.SubType == LineBarAreaChartSubTypes.Simple)
        {
            PropertyChartEngineRadarSimple chartEngine = (PropertyChartEngineRadarSimple)chart.Definition.ChartEngine;
            xAxis = chartEngine.XAxis;
            zAxis = chartEngine.YAxis;

            chartEngine.YAxis.Value = ApplyAggregate(chartDef.AxisY.AggregateFunction, chartDef.AxisY.Content);
            ApplyLabelsOnAxisOrDataPoints(layout, chartEngine.YAxis.CoordinateLabel, chartEngine.YAxis.CoordinateLabelOnObject);
        }
        else
        {
            PropertyChartEngineRadar chartEngine = (PropertyChartEngineRadar)chart.Definition.ChartEngine;
            xAxis = chartEngine.XAxis;
            zAxis = chartEngine.ZAxis;

            ConfigureDataRows(chartDef, chartEngine.YAxis, chartEngine.ZAxis, layout);
        }

        // Wraps the grouped value in ToString$ so the radar categories are text; for example,
        // grouping by year on Orders.Date gives "ToString$(Year(Orders.Date))".
        xAxis.Value = "ToString$(" + ApplyGrouping(chartDef.AxisX.GroupingFunction, chartDef.AxisX.Content, false) + ")";
        xAxis.CoordinateLabel.Font.Bold = "True";

        xAxis.GridLines.Visible = "True";
        zAxis.GridLines.Color = "LL.Color.Gray";

        return chart;
    }

    /// <summary>
    /// Has two modes. With UseRowDefinitionsForZ, the category axis takes its values from the rows
    /// (SourceMode "1"), and each RowDefinition becomes one ChartRow with its own aggregate and
    /// caption. Without it, the category axis reads AxisZ.Content directly (SourceMode "0"), and
    /// the single value axis gets the AxisY aggregate. A radar category axis makes the axis title
    /// come from AxisY instead of AxisZ.
    /// </summary>
    private void ConfigureDataRows(ThreeAxisChartDefinitionBase chartDef, PropertyCategoryAxisBase secondaryCategoryAxis, PropertyValueAxisBaseMinimal valueAxis, ChartProjectLayout layout)
    {
        string explicitLabel;
        PropertyChartLabelCoordinate valueAxisTicksLabel;
        PropertyChartLabelCoordinateOnObject dataPointLabel;
        PropertyChartLabel categoryAxisLabel;
        
        // use YRadar as primary axis?
        bool isRadarChart = secondaryCategoryAxis is PropertyCategoryAxisYRadar;

        // create chart rows
        if (valueAxis is PropertyValueAxisBase vab)
        {
            // A full value axis provides tick, data-point and title labels. A tree map value axis
            // has only the data-point label, and its two null labels make
            // ApplyLabelsOnAxisOrDataPoints return without changes for tree maps.
            valueAxisTicksLabel = vab.CoordinateLabel;
            dataPointLabel = vab.CoordinateLabelOnObject;
            categoryAxisLabel = vab.Label;
        }
        else if(valueAxis is PropertyValueAxisTreeMap vabTreeMap)
        {
            valueAxisTicksLabel = null;
            dataPointLabel = vabTreeMap.CoordinateLabelOnObject;
            categoryAxisLabel = null;
        }
        else throw new NotImplementedException();

        if(categoryAxisLabel != null)
            categoryAxisLabel.Contents = Utils.TextToFormula(chartDef.AxisY.Label);

        if (chartDef.UseRowDefinitionsForZ)
        {
            // With SourceMode "1" the category comes from each row, read through
            // LL.ChartObject.AxisCoordinate.
            secondaryCategoryAxis.SourceMode = "1";
            secondaryCategoryAxis.Value = "LL.ChartObject.AxisCoordinate";
            // Unlike the else branch, this one has no fallback to the column name: a null or empty
            // label leaves the axis title untouched.
            explicitLabel = isRadarChart ? chartDef.AxisY.Label : chartDef.AxisZ.Label;

            if (explicitLabel != null)
                explicitLabel = Utils.TextToFormula(explicitLabel);

            CollectionChartRows rows;
            // Only these three category axis types expose Rows; any other type throws here.
            if (secondaryCategoryAxis is PropertyCategoryAxisY)
                rows = (secondaryCategoryAxis as PropertyCategoryAxisY).Rows;
            else if (secondaryCategoryAxis is PropertyCategoryAxisYRadar)
                rows = (secondaryCategoryAxis as PropertyCategoryAxisYRadar).Rows;
            else if (secondaryCategoryAxis is PropertyCategoryAxisYTreeMap)
                rows = (secondaryCategoryAxis as PropertyCategoryAxisYTreeMap).Rows;
            else throw new NotImplementedException("Unexpected type of categoryAxis - cannot access Rows property.");

            // Clearing first means the rows come only from RowDefinitions, with none left over
            // from the engine's defaults.
            rows.Clear();
            foreach (RowDefinition rowDef in chartDef.RowDefinitions)
            {
                ChartRow row = new ChartRow(rows);

                // Each row carries its own aggregate, so rows may mix functions, for example Sum
                // of one column next to Count of another.
                row.Value = ApplyAggregate(rowDef.Aggregate, rowDef.Content);
                row.Name = rowDef.Caption;
                row.CoordinateLabel = Utils.TextToFormula(rowDef.Caption);
                // Per-row data-point labels follow the layout setting; for tree maps this call
                // does nothing because valueAxisTicksLabel is null.
                ApplyLabelsOnAxisOrDataPoints(layout, valueAxisTicksLabel, row.CoordinateLabelOnObject);
            }
        }
        else
        {
            // For example, an AxisZ.Content of Orders.Region splits the values into one series per
            // region.
            secondaryCategoryAxis.SourceMode = "0";
            secondaryCategoryAxis.Value = chartDef.AxisZ.Content;
            valueAxis.Value = ApplyAggregate(chartDef.AxisY.AggregateFunction, chartDef.AxisY.Content);

            ApplyLabelsOnAxisOrDataPoints(layout, valueAxisTicksLabel, dataPointLabel);

            // Falls back to the column part of AxisZ.Content when no explicit label text is given.
            explicitLabel = GetExplicitLabelOrColumnName(isRadarChart ? chartDef.AxisY.Label : chartDef.AxisZ.Label, chartDef.AxisZ.Content);
        }

        // always use value from within rows for primary axis
        secondaryCategoryAxis.CoordinateLabel.Contents = "LL.ChartObject.AxisCoordinate";
        secondaryCategoryAxis.CoordinateLabelPlacement.Placement = "4";

        // Reuses categoryAxisLabel, this time for the category axis title. Only Y and radar Y
        // category axes have one here, so a tree map category axis gives null and no title is
        // written.
        categoryAxisLabel = (secondaryCategoryAxis as PropertyCategoryAxisY)?.Label ?? (secondaryCategoryAxis as PropertyCategoryAxisYRadar)?.Label;

        if (!string.IsNullOrEmpty(explicitLabel) && categoryAxisLabel != null)
            categoryAxisLabel.Contents = explicitLabel;
    }

    /// <summary>
    /// Shows values either on the data points or on the value axis ticks, never both. With
    /// LabelsOnDataPoints, the tick labels are blanked and the data-point placement is set to "1";
    /// otherwise the data-point labels are blanked. It returns at once if either label is null.
    /// </summary>
    private void ApplyLabelsOnAxisOrDataPoints(ChartProjectLayout layout, PropertyChartLabelCoordinate valueAxisTicksLabel, PropertyChartLabelCoordinateOnObject dataPointLabel)
    {
        if (valueAxisTicksLabel == null || dataPointLabel == null) return;

        if (layout.LabelsOnDataPoints)
        {
            valueAxisTicksLabel.Contents = Utils.TextToFormula(string.Empty);
            dataPointLabel.Placement = "1";
        }
        else
        {
            dataPointLabel.Contents = Utils.TextToFormula(string.Empty);
        }
    }

    /// <summary>
    /// Returns the explicit text as a formula when it is non-empty; otherwise it returns the text
    /// after the last dot. For example, "Orders.Amount" gives "Amount", and a name without a dot
    /// stays whole because LastIndexOf returns -1 and the substring starts at 0.
    /// </summary>
    private string GetExplicitLabelOrColumnName(string explicitLabelText, string tableDotColumn)
    {
        if (!string.IsNullOrEmpty(explicitLabelText))
            return Utils.TextToFormula(explicitLabelText);
        else
            return Utils.TextToFormula(tableDotColumn.Substring(tableDotColumn.LastIndexOf('.') + 1));
    }

    /// <summary>
    /// Handles the four pie chart types (2D, 3D and their donut forms), which differ only in the
    /// engine class cast to; any other chart type throws NotImplementedException.
    /// </summary>
    private SubItemChart RenderPieChart(PieChartDefinition chartDef, ObjectReportContainer container)
    {
        LlChartType chartType;
        SubItemChart chart = CreateChart(chartDef, container, out chartType);

        // setup value/label columns
        PropertyCategoryAxisPie xAxis;
        PropertyValueAxisPie2D yAxis;

        switch (chartType)
        {
            case LlChartType.Pie2D:
                PropertyChartEnginePie2D twoDEngine = (PropertyChartEnginePie2D)chart.Definition.ChartEngine;
                xAxis = twoDEngine.XAxis;
                yAxis = twoDEngine.YAxis;
                break;

            case LlChartType.Pie3D:
                PropertyChartEnginePie3D threeDEngine = (PropertyChartEnginePie3D)chart.Definition.ChartEngine;
                xAxis = threeDEngine.XAxis;
                yAxis = threeDEngine.YAxis;
                break;

            case LlChartType.PieDonut2D:
                PropertyChartEngineDonut2D donutTwoD = (PropertyChartEngineDonut2D)chart.Definition.ChartEngine;
                xAxis = donutTwoD.XAxis;
                yAxis = donutTwoD.YAxis;
                break;

            case LlChartType.PieDonut3D:
                PropertyChartEngineDonut3D donutThreeD = (PropertyChartEngineDonut3D)chart.Definition.ChartEngine;
                xAxis = donutThreeD.XAxis;
                yAxis = donutThreeD.YAxis;
                break;

            default: throw new NotImplementedException("Cannot render unknonw pie chart type: " + chartType.ToString());
        }

        // The slice value uses the numeric grouping, while the slice label below uses the legend
        // form. For example, by quarter the value is Year(d) + 0.1 * Quarter(d), so Q3 of 2020
        // gives 2020.3, and the label reads "Q" + quarter + "/" + year.
        xAxis.Value = ApplyGrouping(chartDef.AxisX.GroupingFunction, chartDef.AxisX.Content, false);
        xAxis.CoordinateLabelPie.Contents = ApplyGrouping(chartDef.AxisX.GroupingFunction, chartDef.AxisX.Content, true);
        xAxis.MinimumPercentage = chartDef.MinimumShare.ToString();

        yAxis.Value = ApplyAggregate(chartDef.AxisY.AggregateFunction, chartDef.AxisY.Content);
        yAxis.CoordinateLabelOnObject.Placement = "1";
        // With SegmentLabelPercent the label shows the arc percentage with no decimals plus " %";
        // otherwise it shows the raw arc value.
        yAxis.CoordinateLabelOnObject.Contents = chartDef.SegmentLabelPercent ? "Str$(LL.ChartObject.ArcPerc,0,0) + \" %\"" : "LL.ChartObject.ArcValue";
        yAxis.ExplosionPercentage = chartDef.ExplosionDistance.ToString();

        return chart;
    }

    /// <summary>
    /// The Simple subtype uses a single-level engine whose YAxis carries the aggregated value. The
    /// clustered subtype sends YAxis as the category axis and ZAxis as the value axis through
    /// ConfigureDataRows, then labels the nodes. Both share the local helpers for entry limits,
    /// node labels and grid styling.
    /// </summary>
    private SubItemChart RenderTreeMapChart(ChartProjectLayout layout, TreeMapChartDefinition chartDef, ObjectReportContainer container)
    {
        // A TopNLimit of 0 or less leaves the default of no limit. A value such as 5 keeps five
        // entries and groups the rest under the localized other-values label.
        void ApplyMaxEntryCount(PropertyMaxEntryCount prop)
        {
            // zero means no limit (default value), 1 is minimum
            // max = 1 basically doesn't make sense for a treemap as it would always be just one rectangle
            if (chartDef.TopNLimit > 0)
            {
                prop.MaxEntries = chartDef.TopNLimit.ToString();
                prop.WithOthers = "True";
                prop.Label = Utils.TextToFormula(AdhocDesign.Properties.Resources.General_OtherValues);
            }
        }

        void SetLabelForNodes(CoordinateLabelPlacement axisLabel, PropertyChartLabelCoordinateOnObject nodeLabel)
        {
            axisLabel.Placement = "0"; // ChartCoordinateLabelPlacement.#Otherside 
            // The node label is the parent node text, then a carriage return, then the node sum in
            // parentheses formatted with %g.
            nodeLabel.Contents = @"LL.ChartObject.ParentNodeText0 + chr$(13) + "" ("" + CStr$(LL.ChartObject.NodeSum,""%g"") + "")""";
            nodeLabel.Placement = "3"; // ListLabelConstant.LL_OTHERSIDE
            nodeLabel.Font.Size = "36";
        }

        void ApplyDefaultTreemapStyle(PropertyChartEngineTreeMapBase treeMapEngine, PropertyGridLines primaryGridLines, PropertyGridLines secondaryGridLines)
        {
            // Both grid lines are made visible in white, with the primary ones drawn wider than
            // the secondary ones.
            primaryGridLines.Visible = secondaryGridLines.Visible = "True";
            primaryGridLines.Color = secondaryGridLines.Color = "LL.Color.White";
            primaryGridLines.Width = "2000";
            secondaryGridLines.Width = "500";
            treeMapEngine.TreemapLightFactor = "1";
        }

        // get chart object
        LlChartType chartType;
        SubItemChart chart = CreateChart(chartDef, container, out chartType);

        // setup value columns
        PropertyCategoryAxisXTreeMap xAxis;
        PropertyValueAxisTreeMap yAxis;
        PropertyChartEngineTreeMapBase engine;

        if (chartDef.SubType == LineBarAreaChartSubTypes.Simple)
        {
            PropertyChartEngineTreeMapSingle chartEngine = (PropertyChartEngineTreeMapSingle)chart.Definition.ChartEngine;
            engine = chartEngine;
            xAxis = chartEngine.XAxis;
            yAxis = chartEngine.YAxis;

            // In the single-level engine, YAxis is the value axis, so the aggregate is written
            // straight onto it.
            chartEngine.YAxis.Value = ApplyAggregate(chartDef.AxisY.AggregateFunction, chartDef.AxisY.Content);

            SetLabelForNodes(chartEngine.XAxis.CoordinateLabelPlacement, chartEngine.YAxis.CoordinateLabelOnObject);
            ApplyMaxEntryCount(chartEngine.XAxis.MaxEntryCount);
            ApplyDefaultTreemapStyle(chartEngine, chartEngine.XAxis.GridLines, chartEngine.YAxis.GridLines);
        }
        else
        {
            PropertyChartEngineTreeMapClustered chartEngine = (PropertyChartEngineTreeMapClustered)chart.Definition.ChartEngine;
            engine = chartEngine;
            xAxis = chartEngine.XAxis;
            yAxis = chartEngine.ZAxis;

            // yAxis here is the tree map value axis, so ConfigureDataRows takes its
            // PropertyValueAxisTreeMap branch and sets only the data-point label.
            ConfigureDataRows(chartDef, chartEngine.YAxis, yAxis, layout);

            ApplyMaxEntryCount(chartEngine.YAxis.MaxEntryCount);
            ApplyDefaultTreemapStyle(chartEngine, chartEngine.XAxis.GridLines, chartEngine.YAxis.GridLines);

            // ZAxis in TreeMap chart is not used as a simple value axis, but for labeling of nodes
            if (chartDef.UseRowDefinitionsForZ)
            {
                // Must follow ConfigureDataRows, which clears and refills these rows; labels set
                // earlier would be lost with the cleared rows.
                foreach (ChartRow chartRow in chartEngine.YAxis.Rows)
                    SetLabelForNodes(chartEngine.YAxis.CoordinateLabelPlacement, chartRow.CoordinateLabelOnObject);
            }
            else
            {
                SetLabelForNodes(chartEngine.YAxis.CoordinateLabelPlacement, chartEngine.ZAxis.CoordinateLabelOnObject);
            }
        }

        // Writes the algorithm enum's integer value as text.
        engine.TreemapAlgorithm = ((int)chartDef.Algorithm).ToString();

        yAxis.Visual.Contents = "10";
        // As in the radar chart, the grouped value is wrapped in ToString$ so node categories are
        // text.
        xAxis.Value = "ToString$(" + ApplyGrouping(chartDef.AxisX.GroupingFunction, chartDef.AxisX.Content, false) + ")";
        xAxis.CoordinateLabel.Font.Bold = "True";
        xAxis.CoordinateLabel.Font.Size = "22";
        xAxis.CoordinateLabel.FixedFontSize = "True";

        return chart;
    }

    /// <summary>
    /// Turns a grouping choice into a formula around the given expression. None and Date_ByYear
    /// give the same result either way. For quarter and day of week, legendText picks a display
    /// string in place of a sortable number, for example Dow$(d) versus Dow(d). An unknown value
    /// throws NotImplementedException.
    /// </summary>
    private string ApplyGrouping(GroupingFunctions grouping, string formula, bool legendText)
    {
        switch (grouping)
        {
            case GroupingFunctions.None:
                return formula;
            case GroupingFunctions.Date_ByYear:
                return string.Format("Year({0})", formula);
            case GroupingFunctions.Date_ByQuarter:
                if (legendText)
                    return string.Format("\"Q\" + Str$(Quarter({0})) + \"/\" + Year$({0})", formula);
                else
                    return string.Format("Year({0}) + 0.1 * Quarter({0})", formula);
            case GroupingFunctions.Date_ByDayOfWeek:
                if (legendText)
                    return string.Format("Dow$({0})", formula);
                else
                    return string.Format("Dow({0})", formula);
            default:
                throw new NotImplementedException("Unknown GroupingFunction to apply: " + grouping.ToString());
        }
    }

    /// <summary>
    /// Wraps the expression in the matching aggregate function. First returns it unchanged, and
    /// DistinctCount nests Distinct inside Count; for example, Sum on Orders.Amount gives
    /// "Sum(Orders.Amount)". An unknown value throws NotImplementedException.
    /// </summary>
    private string ApplyAggregate(ChartAggregateFunctions aggregate, string formula)
    {
        switch (aggregate)
        {
            case ChartAggregateFunctions.First:
                return formula;
            case ChartAggregateFunctions.Sum:
                return string.Format("Sum({0})", formula);
            case ChartAggregateFunctions.ArithmeticAverage:
                return string.Format("Avg({0})", formula);
            case ChartAggregateFunctions.GeometricAverage:
                return string.Format("GeometricAvg({0})", formula);
            case ChartAggregateFunctions.Median:
                return string.Format("Median({0})", formula);
            case ChartAggregateFunctions.Mode:
                return string.Format("Mode({0})", formula);
            case ChartAggregateFunctions.Maximum:
                return string.Format("Maximum({0})", formula);
            case ChartAggregateFunctions.Minimum:
                return string.Format("Minimum({0})", formula);
            case ChartAggregateFunctions.Variance:
                return string.Format("Variance({0})", formula);
            case ChartAggregateFunctions.StdDeviation:
                return string.Format("StdDeviation({0})", formula);
            case ChartAggregateFunctions.Count:
                return string.Format("Count({0})", formula);
            case ChartAggregateFunctions.DistinctCount:
                return string.Format("Count(Distinct({0}))", formula);
            default:
                throw new NotImplementedException("Unknown ChartAggregateFunctions value to apply: " + aggregate.ToString());
        }
    }

    #endregion Methods

    #region Enums

    /// <summary>
    /// Its values are written to the chart as integer text; in this code only Top_WidthOfChart is
    /// used.
    /// </summary>
    private enum ChartTitlePosition
    {
        Top_WidthOfChart = 0,
        Bottom_WidthOfChart = 1,
        Top_WidthOfGraph = 2,
        Bottom_WidthOfGraph = 3
    }

    #endregion Enums
}
