/*
 * Picks a concrete converter from the project's runtime type and forwards the call to it, sharing
 * the context passed in at construction. The first matching switch arm wins, and a new converter
 * instance is created for each call.
 */
using System;
using evrilix.Reporting.AdhocDesign.ObjectModel;

namespace evrilix.Reporting.AdhocDesign.Converter;

internal class AdhocProjectConverter : IAdhocProjectConverter
{
    private readonly ProjectConverterContext _context;

    public AdhocProjectConverter(ProjectConverterContext context)
    {
        this._context = context;
    }

    public AdhocConverterResult ConvertToLlProject(AdhocProject project, ListLabel ll, string outputFile)
    {
        // Any project type without an arm throws NotImplementedException before any file is
        // created.
        IAdhocProjectConverter? instance = project switch
        {
            SimpleTableProject => new SimpleTableConverter(this._context),
            SimpleChartProject => new SimpleChartConverter(this._context),
            _ => throw new NotImplementedException("There is no converter for project type " + project.GetType().Name),
        };
        return instance.ConvertToLlProject(project, ll, outputFile);
    }
}
