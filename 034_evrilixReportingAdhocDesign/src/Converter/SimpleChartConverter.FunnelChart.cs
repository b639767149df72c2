using evrilix.Reporting.AdhocDesign.ObjectModel;
using evrilix.Reporting.Dom;

namespace evrilix.Reporting.AdhocDesign.Converter;

internal partial class SimpleChartConverter
{
    /// <summary>
    /// Gap (the part of the converter that held it is missing): a funnel is set up like a pie, one segment per
    /// grouped X value with the aggregated Y value, labelled with its percentage or value.
    /// </summary>
    private SubItemChart RenderFunnelChart(FunnelChartDefinition chartDef, ObjectReportContainer container)
    {
        SubItemChart chart = CreateChart(chartDef, container, out _);
        PropertyChartEngineFunnel engine = (PropertyChartEngineFunnel)chart.Definition.ChartEngine;

        engine.XAxis.Value = ApplyGrouping(chartDef.AxisX.GroupingFunction, chartDef.AxisX.Content, false);
        engine.XAxis.CoordinateLabelPie.Contents = ApplyGrouping(chartDef.AxisX.GroupingFunction, chartDef.AxisX.Content, true);

        engine.YAxis.Value = ApplyAggregate(chartDef.AxisY.AggregateFunction, chartDef.AxisY.Content);
        engine.YAxis.CoordinateLabelOnObject.Placement = "1";
        engine.YAxis.CoordinateLabelOnObject.Contents = chartDef.SegmentLabelPercent ? "Str$(LL.ChartObject.ArcPerc,0,0) + \" %\"" : "LL.ChartObject.ArcValue";
        engine.YAxis.ExplosionPercentage = chartDef.ExplosionDistance.ToString();
        engine.LightEffect = chartDef.UseLightEffect.ToString();

        return chart;
    }
}
