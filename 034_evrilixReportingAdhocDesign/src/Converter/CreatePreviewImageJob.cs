/*
 * Exports an existing ListLabel project file to an image or file for preview. Execute keeps the
 * ListLabel instance in _ll only while it runs. That lets TryCancel abort an export in progress.
 * Outside Execute, TryCancel does nothing. Every setting and handler applied to ll is undone in
 * finally.
 */
using System;
using evrilix.Reporting.AdhocDesign.Properties;

namespace evrilix.Reporting.AdhocDesign.Converter;

internal class CreatePreviewImageJob : ExportingJobBase
{
    private readonly CreatePreviewImageOptions _options;
    private readonly LlProject _llProjectType;

    private ListLabel? _ll;

    public string LlProjectFile { get; private set; }

    public CreatePreviewImageJob(string llProjectFile, LlProject llProjectType, string outputFile, CreatePreviewImageOptions options)
    {
        this.LlProjectFile = llProjectFile;
        this.OutputFile = outputFile;
        this._options = options;
        this._llProjectType = llProjectType;
        this.Timeout = options.Timeout;
    }

    public override void Execute(ListLabel ll)
    {
        this._ll = ll;
        ll.ExpressionError += this.ListLabel_ExpressionError;
        ll.DefinePrintOptions += this.Ll_DefinePrintOptions;
        try
        {
            // A null maximum becomes -1, and finally resets the value to -1. For example,
            // MaximumRecordCount 50 limits the export to 50; null gives -1.
            ll.GenericMaximumRecordCount = this._options.MaximumRecordCount.GetValueOrDefault(-1);

            // The default printer is written into the project file only when ListLabel has a
            // printer and the code is not in a Docker container.
            if (!ll.Printerless && !ListLabel.IsRunningInDockerContainer())
            {
                ll.Core.LlSetPrinterInPrinterFile(this._llProjectType, this.LlProjectFile, ProjectConverterUtils.DefaultPrinterName);
            }

            var config = new ExportConfiguration(this._options.FileFormat, this.OutputFile, this.LlProjectFile);
            config.ExportOptions.Add(LlExportOption.EmfResolutionDpi, "200");
            config.ProjectType = this._llProjectType;
            ll.Export(config);
        }
        catch (LL_User_Aborted_Exception)
        {
            throw new ListLabelException(Resources.Error_ReportParameterMissing);
        }
        finally
        {
            ll.GenericMaximumRecordCount = -1;
            ll.ExpressionError -= this.ListLabel_ExpressionError;
            ll.DefinePrintOptions -= this.Ll_DefinePrintOptions;
            this._ll = null;
        }
    }

    private void Ll_DefinePrintOptions(object? sender, EventArgs e)
    {
        // Runs only during Execute, while _ll is set, so the null-forgiving access relies on that
        // order.
        this._ll!.Core.LlPrintSetOptionString(LlPrintOptionString.ActivePrintoptions, "1");
    }

    public override void TryCancel()
    {
        if (this._ll is null)
            return;

        this._ll.Core.LlPrintAbort();
    }
}
