/*
 * Reopens a document from a restore record. The constructor takes the record path, and its folder
 * becomes the temp directory. InitAsync loads the record to take the title, format, change flag
 * and original PDF path, then opens the temp file in that folder. InitAsync replaces the base
 * initialisation with a guard against repeated or overlapping calls: later callers wait on the
 * IsInitializing task of the first caller. A preview is created only after loading succeeds.
 */
using Aspose.Pdf;

using Priletra.clip.Common;
using Priletra.clip.Models;

using System;
using System.IO;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Priletra.clip.Controller.Documents;

public class RestoredDocument : DocumentProcessorBase
{
    #region Properties
    private readonly string OrgFilePath;

    #endregion Properties
    #region Methoden

    public RestoredDocument(string filepath)
    {
        // Localized placeholder title, which is replaced by the title from the record once it
        // loads.
        Filename = LocalizationController.Instance.GetString(x => "RestoreDoc");
        TempDirectoryPath = Path.GetDirectoryName(filepath);
        OrgFilePath = filepath;
    }

    public override async Task InitAsync(bool createPreview=true)
    {
        if (IsInitialized)
        {
            // Already initialised: only a missing preview is created. Otherwise any running commit
            // or revert is awaited before returning.
            if (PreviewPdf == null & createPreview)
                await CreatePreviewAsnyc();

            else
            if (IsCommitingOrReverting != null)
                await IsCommitingOrReverting.Task;

            return;
        }

        if (IsInitializing != null)
        {
            // Waits for the first caller's run. The task result is ignored, and LoadError decides
            // whether a preview is made.
            _ = await IsInitializing.Task;

            if (LoadError == LoadErrorEnum.None)
            {
                if (PreviewPdf == null & createPreview)
                    await CreatePreviewAsnyc();

                else
                if (IsCommitingOrReverting != null)
                    await IsCommitingOrReverting.Task;
            }

            return;
        }
        
        IsInitializing = new(TaskCreationOptions.RunContinuationsAsynchronously);
        // The init task is also published as the commit or revert task. A caller that sees
        // IsInitialized set before the task completes therefore still waits on it.
        IsCommitingOrReverting = IsInitializing;

        var model = await RestoreModel.LoadAsync(OrgFilePath);
        // A failed record load clears IsInitializing so that a later call can try again. Waiting
        // callers wake up and find RestoreError.
        if (model == null)
        {
            LoadError = LoadErrorEnum.RestoreError;
            _ = IsInitializing.TrySetResult(false);
            IsInitializing = null;
            return;
        }

        HasChanges = model.HasChanges;
        OrgPdfFilePath = model.OriginFilePath;
        Filename = model.Title;
        Format = model.Format;

        // A record without changes starts at SavePoint 0.
        if (model.HasChanges == false)
            SavePoint = 0;

        await InternalInitAsync();

        if (LoadError != LoadErrorEnum.None)
        {
            _ = IsInitializing.TrySetResult(false);
            IsInitializing = null;
            return;
        }

        IsInitialized = true;
        // The task completes with false even on success. Waiters check LoadError, not this value.
        _ = IsInitializing.TrySetResult(false);

        if (createPreview)
            await CreatePreviewAsnyc();
    }
    protected override Task InternalInitAsync()
    {
        TempFilepath ??= Path.Combine(TempDirectoryPath, TempFileName);
        try
        {
            InternalDocument = OpenDoc();
            UpdateHasEmbeddedInvoice();

            LoadError = LoadErrorEnum.None;
        }
        catch (InvalidPasswordException)
        {
            LoadError = LoadErrorEnum.IncorrectPassword;
        }
        catch (Exception)
        {
            // Any failure other than a wrong password becomes RestoreError, where PdfDocument uses
            // Unknown.
            LoadError = LoadErrorEnum.RestoreError;
        }
        return Task.CompletedTask;
    }

    #endregion Methoden
}
