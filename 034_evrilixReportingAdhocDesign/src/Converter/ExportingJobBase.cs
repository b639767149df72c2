/*
 * Shared base for jobs that write an output file: it keeps the output path, a timeout, and the
 * distinct expression error texts gathered through ListLabel_ExpressionError.
 */
using System;
using System.Collections.Generic;
using evrilix.Reporting.AdhocDesign.Properties;

namespace evrilix.Reporting.AdhocDesign.Converter;

internal abstract class ExportingJobBase : AdhocProcessorJob
{
    private readonly List<string> _expressionErrors = [];

    public string OutputFile { get; protected set; }

    public TimeSpan Timeout { get; set; }

    public IReadOnlyCollection<string> ExpressionErrors => this._expressionErrors.AsReadOnly();

    protected void ListLabel_ExpressionError(object sender, ExpressionErrorEventArgs e)
    {
        // Duplicate texts are dropped, and the first-seen order is kept.
        if (!this._expressionErrors.Contains(e.ErrorText))
        {
            this._expressionErrors.Add(e.ErrorText);
        }
    }
}
