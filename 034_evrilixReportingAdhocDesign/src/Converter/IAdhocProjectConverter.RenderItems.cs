/*
 * Declares the converter contract from an adhoc project to an output project file, and the keys
 * for rendered items.
 */
using evrilix.Reporting.AdhocDesign.ObjectModel;

namespace evrilix.Reporting.AdhocDesign.Converter
{
    internal interface IAdhocProjectConverter
    {
        AdhocConverterResult ConvertToLlProject(AdhocProject project, ListLabel ll, string outputFile);
    }

    internal enum RenderItems
    {
        DocumentTitle
    }
}
