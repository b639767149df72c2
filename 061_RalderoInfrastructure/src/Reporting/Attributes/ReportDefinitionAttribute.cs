// For 061 (Raldero.Infrastructure, namespace Raldero.Infrastructure.Reporting.Attributes): the report
// name a print model carries ([ReportDefinition("Zielvereinbarung")] in 053), read by 006's
// EntityDataProvider and 053's PrintManager.
namespace Raldero.Infrastructure.Reporting.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ReportDefinitionAttribute(string DisplayName) : Attribute
    {
        public string DisplayName { get; } = DisplayName;
    }
}
