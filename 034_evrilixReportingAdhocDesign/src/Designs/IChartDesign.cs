namespace evrilix.Reporting.AdhocDesign.Designs
{
    /// <summary>Gap: the design of a chart project (the chart converter asks for it by this type).</summary>
    public interface IChartDesign : IAdhocDesign
    {
    }
}
