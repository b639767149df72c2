/*
 * Template for project converters. The public method checks its arguments, opens a new ListLabel
 * project file for writing, and lets a subclass fill it through ConvertToLlProjectInternal. It
 * then records whether report parameters exist and saves the file. Utils is only non-null during
 * that call.
 */
using System;
using evrilix.Reporting.AdhocDesign.ObjectModel;
using evrilix.Reporting.Dom;

namespace evrilix.Reporting.AdhocDesign.Converter;

internal abstract class ProjectConverterBase : IAdhocProjectConverter
{
    private ProjectConverterUtils? _utils;
    private readonly ProjectConverterContext _context;

    public AdhocConverterResult ConvertToLlProject(AdhocProject project, ListLabel ll, string outputFile)
    {
        if (project is null)
        {
            throw new ArgumentNullException(nameof(project));
        }

        if (ll is null)
        {
            throw new ArgumentNullException(nameof(ll));
        }

        if (string.IsNullOrEmpty(outputFile))
        {
            throw new ArgumentException("outputFile can't be null or empty", nameof(outputFile));
        }

        // A fresh utils object is made per conversion and cleared in finally, so Utils throws or
        // returns null if used outside ConvertToLlProject.
        this._utils = new ProjectConverterUtils(this._context);
        var converterResult = new AdhocConverterResult();
        try
        {
            // Single-line string conversion is switched on for the write. It is always reset to 0
            // afterwards, whatever its value was before.
            ll.Core.LlSetOption(LlOption.ConvertToSingleLineStrings, 1);

            using var llProj = new ProjectList(ll);
            llProj.Open(outputFile, LlDomFileMode.Create, LlDomAccessMode.Write);
            // If the subclass throws, Save is skipped, and the using disposes the unsaved project.
            this.ConvertToLlProjectInternal(project, llProj, converterResult);
                
            // This is read after the subclass runs, because the subclass is what adds the
            // parameters.
            converterResult.HasCreatedReportParameters = llProj.ReportParameters.Count > 0;
                
            llProj.Save();
            return converterResult;
        }
        finally
        {
            ll.Core.LlSetOption(LlOption.ConvertToSingleLineStrings, 0);
            this._utils = null;
        }
    }

    protected abstract void ConvertToLlProjectInternal(AdhocProject project, ProjectBase llProj, AdhocConverterResult result);
        
    protected ProjectConverterBase(ProjectConverterContext context)
    {
        this._context = context ?? throw new ArgumentNullException(nameof(context));
    }

    protected ProjectConverterUtils Utils => this._utils!;

    protected ProjectConverterContext Context => this._context;
}
