/*
 * Runs an ad hoc project conversion as a processor job and collects any expression errors that
 * ListLabel reports while the project file is being written.
 */
using System;
using evrilix.Reporting.AdhocDesign.ObjectModel;
using evrilix.Reporting.AdhocDesign.Properties;

namespace evrilix.Reporting.AdhocDesign.Converter;

internal class ConvertToLlProjectJob : ExportingJobBase
{
    private readonly AdhocProject _project;
    private readonly ProjectConverterContext _context;

    public AdhocConverterResult ConverterResult { get; private set; }

    public ConvertToLlProjectJob(AdhocProject project, string outputFile, ProjectConverterContext context)
    {
        this._project = project;
        this._context = context;

        this.OutputFile = outputFile;
        // Timeout is copied once here, so later changes to the context do not reach this job.
        this.Timeout = context.Timeout;
    }
        
    public override void Execute(ListLabel ll)
    {
        // The handler is removed in finally, so the ListLabel instance carries no handler from
        // this job afterwards, even when conversion throws. ConverterResult stays null in that
        // case.
        ll.ExpressionError += this.ListLabel_ExpressionError;
        try
        {
            var projectConverter = new AdhocProjectConverter(this._context);
            this.ConverterResult = projectConverter.ConvertToLlProject(this._project, ll, this.OutputFile);
        }
        finally
        {
            ll.ExpressionError -= this.ListLabel_ExpressionError;
        }
    }
}
