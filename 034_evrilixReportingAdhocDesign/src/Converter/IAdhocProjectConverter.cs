/*
 * Contract for writing an AdhocProject into a ListLabel project file.
 */
using evrilix.Reporting.AdhocDesign.ObjectModel;

namespace evrilix.Reporting.AdhocDesign.Converter;

internal interface IAdhocProjectConverter
{
    AdhocConverterResult ConvertToLlProject(AdhocProject project, ListLabel ll, string outputFile);
}
