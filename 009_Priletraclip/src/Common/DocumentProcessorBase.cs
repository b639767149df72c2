using Aspose.Pdf;
using Aspose.Zip.Saving;
using Raldero.Types.EInvoice;
using Priletra.clip.Controller;
using Priletra.clip.Interfaces;
using Priletra.clip.Models;
using Priletra.clip.ViewModels.Pages;
using Priletra.clip.Views;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace Priletra.clip.Common;

/// <summary>
/// Base class for handling PDF document operations, manipulations, and state management.
/// </summary>
/// <seealso cref="Priletra.clip.Common.ProcessorBase" />
/// <seealso cref="Priletra.clip.Interfaces.IDocumentProcessor" />
public abstract class DocumentProcessorBase : ProcessorBase, IDocumentProcessor
{
    /// <summary>
    /// Gets or sets a value indicating whether this document contains valid embedded e-invoice files.
    /// </summary>
    public bool HasEmbeddedInvoice { get; protected set; }

    /// <summary>
    /// File name used for the restore state file.
    /// </summary>
    public static string RestoreFileName = "restore.json";

    /// <summary>
    /// File name used for the document PDF.
    /// </summary>
    public static string DocumentTempFileName = "file.pdf";

    /// <summary>
    /// Gets the original PDF file path on disk.
    /// </summary>
    public string? OrgPdfFilePath { get; protected set; }

    /// <summary>
    /// Gets or sets a value indicating whether the current state differs from the saved state.
    /// </summary>
    public bool HasChanges { get; protected set; }

    /// <summary>
    /// Gets the most recent manipulation that has been reverted and can be re-applied.
    /// </summary>
    public IDocumentManipulation? UndoRevertManipulation => ManipulationRevertedStack.FirstOrDefault();

    /// <summary>
    /// Gets the most recently applied manipulation that can be reverted.
    /// </summary>
    public IDocumentManipulation? RevertManipulation => ManipulationStack.FirstOrDefault();

    /// <summary>
    /// Backing field for the internal Aspose.Pdf document instance.
    /// </summary>
    private Document? _InternalDocument;

    /// <summary>
    /// Gets or sets the active Aspose.Pdf document model.
    /// </summary>
    public Document? InternalDocument
    {
        get => _InternalDocument ??= OpenDoc();
        set => _InternalDocument = value;
    }

    /// <summary>
    /// Backing field for the PDF document password.
    /// </summary>
    private string? _Password;

    /// <summary>
    /// Gets or sets the security password for the PDF document.
    /// </summary>
    public string? Password
    {
        get => _Password;
        set => _Password = value;
    }

    /// <summary>
    /// Gets the file path to the generated preview PDF.
    /// </summary>
    public string? PreviewPdf { get; protected set; }

    /// <summary>
    /// Gets the total number of pages in the document.
    /// </summary>
    public int PageCount { get; private set; }

    /// <summary>
    /// Backing field for the Aspose.Pdf file format version.
    /// </summary>
    private PdfFormat? _Format;

    /// <summary>
    /// Gets or sets the Aspose.Pdf file format version of the document.
    /// </summary>
    public PdfFormat? Format
    {
        get => _Format;
        set => _Format = value;
    }

    /// <summary>
    /// Gets the default file name for temporary PDF output.
    /// </summary>
    public override string TempFileName { get; } = DocumentTempFileName;

    /// <summary>
    /// Gets the current savepoint index within the manipulation stack.
    /// </summary>
    protected int SavePoint = -1;

    /// <summary>
    /// Gets the stack of applied document manipulations.
    /// </summary>
    protected Stack<IDocumentManipulation> ManipulationStack = new Stack<IDocumentManipulation>();

    /// <summary>
    /// Gets the stack of reverted document manipulations that can be re-applied.
    /// </summary>
    protected Stack<IDocumentManipulation> ManipulationRevertedStack = new Stack<IDocumentManipulation>();

    /// <summary>
    /// Task completion source tracking preview generation state.
    /// </summary>
    protected TaskCompletionSource<bool>? IsCreatingPreview = null;

    /// <summary>
    /// Task completion source tracking document save or revert operations.
    /// </summary>
    protected TaskCompletionSource<bool>? IsCommitingOrReverting = null;

    /// <summary>
    /// Asynchronously initializes the document processor, loads the PDF memory stream, and optionally generates a preview.
    /// </summary>
    public virtual async Task InitAsync(bool createPreview = true)
    {
        if (IsInitialized)
        {
            if (PreviewPdf == null & createPreview)
                await CreatePreviewAsnyc();
            else if (IsCommitingOrReverting != null)
                await IsCommitingOrReverting.Task;
            return;
        }

        // A concurrent caller waits for the load that is already running and then only adds the
        // preview, without loading a second time.
        if (IsInitializing != null)
        {
            await IsInitializing.Task;
            if (LoadError == LoadErrorEnum.None)
                if (PreviewPdf == null & createPreview)
                    await CreatePreviewAsnyc();
                else if (IsCommitingOrReverting != null)
                    await IsCommitingOrReverting.Task;
            return;
        }

        // The same source marks both initialization and the commit chain, so a commit queued
        // during loading waits until loading has finished.
        IsInitializing = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        LastError = null;
        // CommitAsync throws while this is still null, so nothing can be committed before the
        // first initialization starts.
        IsCommitingOrReverting = IsInitializing;

        if (TempDirectoryPath == null)
            TempDirectoryPath = CreateTempPath();

        await InternalInitAsync();

        // On a load error IsInitializing is cleared, so a later call starts loading again instead
        // of waiting on the finished source.
        if (LoadError != LoadErrorEnum.None)
        {
            IsInitializing.TrySetResult(false);
            IsInitializing = null;
            return;
        }

        IsInitialized = true;
        IsInitializing.TrySetResult(false);

        if (createPreview)
            await CreatePreviewAsnyc();
        else
        {
            PageCount = InternalDocument!.Pages.Count;
            CloseDoc();
        }
    }

    /// <summary>
    /// Scans the embedded file attachments of the Aspose document to detect allowed e-invoice files.
    /// </summary>
    public void UpdateHasEmbeddedInvoice()
    {
        HasEmbeddedInvoice = InternalDocument?.EmbeddedFiles?.Any(x => Constants.AllowedEmbeddedFileNames.Contains(
                                                                           x.Name, StringComparer.CurrentCultureIgnoreCase) &&
                                                                       Constants.AllowedEmbeddedMimeTypes.Any(a =>
                                                                           a.StartsWith(x.MIMEType, StringComparison
                                                                               .InvariantCultureIgnoreCase))) ==
                             true;
    }

    /// <summary>
    /// Loads and configures an Aspose.Pdf <see cref="Document"/> instance from the local temporary PDF file path and optional password.
    /// </summary>
    protected Document OpenDoc()
    {
        return new Document(TempFilepath, Password) { OptimizeSize = true };
    }

    /// <summary>
    /// Determines the first matching Aspose.Pdf file format based on validation outcomes or the raw version string.
    /// </summary>
    public PdfFormat? GetFormat(Document doc, string? version)
    {
        // Formats are tried in this order and the first that validates wins, so moving an entry
        // changes which format is reported when several pass.
        if (TryValidate(doc, PdfFormat.PDF_A_1A))
            return PdfFormat.PDF_A_1A;

        if (TryValidate(doc, PdfFormat.PDF_A_1B))
            return PdfFormat.PDF_A_1B;

        if (TryValidate(doc, PdfFormat.ZUGFeRD))
            return PdfFormat.ZUGFeRD;

        if (TryValidate(doc, PdfFormat.PDF_A_3A))
            return PdfFormat.PDF_A_3A;

        if (TryValidate(doc, PdfFormat.PDF_A_2U))
            return PdfFormat.PDF_A_2U;

        if (TryValidate(doc, PdfFormat.PDF_A_3B))
            return PdfFormat.PDF_A_3B;

        if (TryValidate(doc, PdfFormat.PDF_A_3U))
            return PdfFormat.PDF_A_3U;

        if (TryValidate(doc, PdfFormat.PDF_UA_1))
            return PdfFormat.PDF_UA_1;

        if (TryValidate(doc, PdfFormat.PDF_X_1A_2001))
            return PdfFormat.PDF_X_1A_2001;

        if (TryValidate(doc, PdfFormat.PDF_X_1A))
            return PdfFormat.PDF_X_1A;

        if (TryValidate(doc, PdfFormat.PDF_X_3))
            return PdfFormat.PDF_X_3;

        if (TryValidate(doc, PdfFormat.PDF_A_2A))
            return PdfFormat.PDF_A_2A;

        if (TryValidate(doc, PdfFormat.PDF_A_2B))
            return PdfFormat.PDF_A_2B;

        // The version string is only used when no standard validates; any value other than 1.3 to
        // 1.7 gives null.
        if (version == "1.3")
            return PdfFormat.v_1_3;

        if (version == "1.4")
            return PdfFormat.v_1_4;

        if (version == "1.5")
            return PdfFormat.v_1_5;

        if (version == "1.6")
            return PdfFormat.v_1_6;

        if (version == "1.7")
            return PdfFormat.v_1_7;

        return null;
    }

    /// <summary>
    /// Flag tracking whether the first validation attempt is being performed (allows extended timeout for initial loading).
    /// </summary>
    private static bool isFirst = true;

    /// <summary>
    /// Validates the document against a target format with a timeout calculated from page count.
    /// </summary>
    private bool TryValidate(Document doc, PdfFormat format)
    {
        // With 20 pages the budget is 500 + 50 * 20 = 1500 ms; the first validation in the process
        // gets 5000 ms more, 6500 ms.
        var timeout = 500 + (50 * PageCount);
        if (isFirst)
        {
            timeout += 5000;
            isFirst = false;
        }

        // Validation runs on a worker; a run that times out counts as failed, but is waited for,
        // so the next check and the document's disposal never touch the document while it runs.
        var val = Task.Run(() => TryValidateTask(doc, format));
        var inTime = val.Wait(TimeSpan.FromMilliseconds(timeout));
        val.Wait();
        return inTime && val.Result;
    }

    /// <summary>
    /// Validates the PDF document against a target Aspose.Pdf format standard.
    /// </summary>
    private bool TryValidateTask(Document doc, PdfFormat format)
    {
        try
        {
            // Stream.Null throws the validation log away; only the pass or fail result is used,
            // and any exception counts as a failure.
            return doc.Validate(Stream.Null, format);
        }
        catch
        {
        }

        return false;
    }

    /// <summary>
    /// Closes the currently loaded Aspose.Pdf document and queues it for background disposal to free file handles.
    /// </summary>
    public void CloseDoc()
    {
        // The old instance is kept until the dispatcher runs DisposeDoc; the next read of
        // InternalDocument opens the temp file again.
        _oldDoc = _InternalDocument;
        Application.Current.Dispatcher.BeginInvoke(DisposeDoc);
        _InternalDocument = null;
    }

    /// <summary>
    /// Closes the current document and immediately reloads a fresh Aspose.Pdf document instance from disk.
    /// </summary>
    public void ReloadDoc()
    {
        // The new document is opened before the old one is disposed, so a failing open leaves the
        // current instance in place.
        _oldDoc = _InternalDocument;
        _InternalDocument = OpenDoc();
        Application.Current.Dispatcher.BeginInvoke(DisposeDoc);
    }

    /// <summary>
    /// Asynchronously disposes the previous Aspose.Pdf document instance and triggers garbage collection.
    /// </summary>
    private async void DisposeDoc()
    {
        // CloseDoc and ReloadDoc share one pending field, so a second call before the dispatcher
        // runs replaces the instance that was waiting to be disposed.
        if (_oldDoc == null)
            return;
        _oldDoc.Dispose();
        _oldDoc = null;
        GC.Collect();
        // The second collection runs once the dispatcher is idle, after the work queued in the
        // meantime.
        await Dispatcher.Yield(DispatcherPriority.SystemIdle);
        GC.Collect();
    }

    /// <summary>
    /// Previous document instance queued for disposal in the background.
    /// </summary>
    private Document? _oldDoc;

    /// <summary>
    /// Saves the current document changes to disk, optionally prompting for a new location or creating a ZIP archive package.
    /// </summary>
    public virtual bool Save(bool asNew = false, bool canShowSaveWindow = true)
    {
        if (asNew || string.IsNullOrWhiteSpace(OrgPdfFilePath))
        {
            if (!canShowSaveWindow)
                return false;

            var fileResult = MainController.Instance.ShowSaveFileDialog(Filename);

            if (string.IsNullOrWhiteSpace(fileResult?.Filepath))
                return false;

            if (fileResult.Filetype == MainController.SaveFileTypes.ZIP)
            {
                var dc = new ZipWizzardViewModel();
                var w = new ZipWizard { DataContext = dc, Owner = App.Current.MainWindow };
                w.ShowDialog();
                if (dc.Result != true)
                    return false;

                ArchiveEntrySettings? ent = null;
                if (dc is { Password: { } Password } && !string.IsNullOrWhiteSpace(Password))
                    ent = new ArchiveEntrySettings(new EnhancedDeflateCompressionSettings(),
                        new AesEcryptionSettings(dc.Password, EncryptionMethod.AES256));
                else
                    ent = new ArchiveEntrySettings(new EnhancedDeflateCompressionSettings(), null);
                using var doc = new Aspose.Zip.Archive(ent);
                string? txt;
                try
                {
                    txt = null;
                    var tx = Path.GetFileNameWithoutExtension(OrgPdfFilePath);
                    if (tx is { } text && !string.IsNullOrWhiteSpace(text))
                        txt = text;
                    else
                        txt = Path.GetFileNameWithoutExtension(fileResult.Filepath);

                    // The entry is named after the source file, or after the chosen archive when
                    // no source path exists, and holds the temp file, not the edited document in
                    // memory.
                    doc.CreateEntry(txt + ".pdf", TempFilepath);
                    doc.Save(fileResult.Filepath);
                }
                finally
                {
                }

                // A ZIP export never changes OrgPdfFilePath, SavePoint or HasChanges, so the
                // document still counts as unsaved.
                return false;
            }

            OrgPdfFilePath = fileResult.Filepath;
            Filename = Path.GetFileNameWithoutExtension(OrgPdfFilePath);
        }
        else if (!HasChanges)
            return true;

        if (OrgPdfFilePath is { } v)
        {
            // The save point records the stack depth, so undoing back to this depth clears
            // HasChanges again.
            SavePoint = ManipulationStack.Count;
            HasChanges = false;
            InternalDocument!.Save(v);
        }

        return true;
    }

    /// <summary>
    /// Save-as hook for derived implementations.
    /// </summary>
    public virtual void SaveAs()
    {
    }

    /// <summary>
    /// Signals that the temporary document file has to be rewritten before the next preview.
    /// </summary>
    public bool NeedsTempSave = false;

    /// <summary>
    /// Asynchronously writes the restore data and creates a temporary preview copy of the PDF, with a fallback file name on IO errors.
    /// </summary>
    public virtual async Task CreatePreviewAsnyc()
    {
        // A caller that arrives while a preview is still running waits for it instead of starting
        // a second one.
        if (IsCreatingPreview?.Task.Status == TaskStatus.WaitingForActivation)
        {
            await IsCreatingPreview.Task;
            return;
        }

        var thisSource =
            new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        var oldSource = IsCreatingPreview;
        IsCreatingPreview = thisSource;

        // The preview waits for pending commits and reverts and for the previous preview, so it
        // reflects every edit queued before it.
        if (IsCommitingOrReverting != null)
            await IsCommitingOrReverting.Task;

        if (oldSource != null)
            await oldSource.Task;

        // PreviewPdf stays null while the copy is being made, so readers never see a path to a
        // file that is being replaced.
        PreviewPdf = null;

        var restorePath = Path.Combine(TempDirectoryPath!, RestoreFileName);

        var restore = new RestoreModel()
        {
            HasChanges = HasChanges,
            OriginFilePath = OrgPdfFilePath,
            Title = this.Filename,
            Format = this.Format
        };

        try
        {
        await restore.SaveAsync(restorePath);

        //create preview
        PageCount = InternalDocument!.Pages.Count;
        try
        {
            if (NeedsTempSave)
            {
                NeedsTempSave = false;
                InternalDocument.Optimize();
                InternalDocument.Save(TempFilepath);
            }
        }
        catch (IOException)
        {
            // When the temp file is locked the edited instance is kept open and the save is
            // tried again with the next preview.
            NeedsTempSave = true;
        }

        try
        {
            var dpath = Path.Combine(TempDirectoryPath!, "preview.pdf");
            File.Delete(dpath);
            File.Copy(TempFilepath, dpath, true);
            PreviewPdf = dpath;
        }
        catch (IOException)
        {
            PreviewPdf = null;
        }

        // When preview.pdf is locked, for example by a viewer, a second file name is used; if that
        // fails too PreviewPdf stays null.
        if (PreviewPdf == null)
            try
            {
                var dpath = Path.Combine(TempDirectoryPath!, "preview_.pdf");
                File.Delete(dpath);
                File.Copy(TempFilepath, dpath, true);
                PreviewPdf = dpath;
            }
            catch (IOException)
            {
            }

        if (!NeedsTempSave)
            CloseDoc();
        }
        finally
        {
            thisSource.TrySetResult(false);
        }
    }

    /// <summary>
    /// Asynchronously commits a manipulation to the document, updates e-invoice status, and flags changes.
    /// </summary>
    public virtual async Task CommitAsync(IDocumentManipulation manipulation)
    {
        // Commits chain on the previous operation's source, which exists only after InitAsync has
        // started.
        if (IsCommitingOrReverting == null)
            throw new InvalidOperationException();

        var thisSource =
            new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        var oldSource = IsCommitingOrReverting;
        IsCommitingOrReverting = thisSource;
        await oldSource.Task;
        if (IsInitialized)
        {
            try
            {
                await manipulation.CommitAsync(this);
                NeedsTempSave = true;
            }
            catch (ArgumentException)
            {
                (manipulation as IDisposable)?.Dispose();
                thisSource.TrySetResult(false);
                return;
            }
            catch (Exception)
            {
                (manipulation as IDisposable)?.Dispose();
                thisSource.TrySetResult(false);
                throw;
            }

            HasChanges = true;
            UpdateHasEmbeddedInvoice();
            // A save point above the new depth can no longer be reached once the redo stack is
            // cleared, so it is invalidated.
            if (SavePoint > ManipulationStack.Count)
                SavePoint = -1;
            // A new commit discards all redo entries and disposes them.
            ManipulationRevertedStackClear();
            ManipulationStack.Push(manipulation);
        }

        thisSource.TrySetResult(false);
    }

    /// <summary>
    /// Asynchronously reverts the last commited manipulation.
    /// </summary>
    public virtual async Task RevertLastAsync()
    {
        if (!ManipulationStack.Any())
            return;

        var thisSource =
            new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        var oldSource = IsCommitingOrReverting;
        IsCommitingOrReverting = thisSource;
        if (oldSource != null)
            await oldSource.Task;
        var manipulation = ManipulationStack.Pop();
        try
        {
            await manipulation.RevertAsync(this);
            NeedsTempSave = true;
        }
        catch (Exception)
        {
            ManipulationStackClear();
            (manipulation as IDisposable)?.Dispose();
            thisSource.TrySetResult(false);
            throw;
        }
        finally
        {
            // The finally block also runs after a failure, so the popped manipulation is pushed
            // onto the redo stack even after being disposed.
            UpdateHasEmbeddedInvoice();
            ManipulationRevertedStack.Push(manipulation);
            HasChanges = SavePoint != ManipulationStack.Count;
        }

        thisSource.TrySetResult(false);
    }

    /// <summary>
    /// Asynchronously re-applies the last reverted manipulation.
    /// </summary>
    public virtual async Task UndoRevertLastAsync()
    {
        if (!ManipulationRevertedStack.Any())
            return;

        var thisSource =
            new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        var oldSource = IsCommitingOrReverting;
        IsCommitingOrReverting = thisSource;
        if (oldSource != null)
            await oldSource.Task;
        var manipulation = ManipulationRevertedStack.Pop();
        try
        {
            await manipulation.CommitAsync(this);
            NeedsTempSave = true;
        }
        catch (ArgumentException)
        {
        }
        catch (Exception)
        {
            ManipulationRevertedStackClear();
            (manipulation as IDisposable)?.Dispose();
            thisSource.TrySetResult(false);
            throw;
        }
        finally
        {
            UpdateHasEmbeddedInvoice();
            ManipulationStack.Push(manipulation);
            HasChanges = SavePoint != ManipulationStack.Count;
        }

        thisSource.TrySetResult(false);
    }

    /// <summary>
    /// Checks if a revert operation can be executed.
    /// </summary>
    public virtual bool CanRevert()
    {
        // Undo and redo are offered only while no commit or revert is pending.
        return IsCommitingOrReverting?.Task?.IsCompleted == true && ManipulationStack.Any();
    }

    /// <summary>
    /// Checks if an undo-revert operation can be executed.
    /// </summary>
    public virtual bool CanUndoRevert()
    {
        return IsCommitingOrReverting?.Task?.IsCompleted == true && ManipulationRevertedStack.Any();
    }

    /// <summary>
    /// Disposes the reverted manipulations stack and its file resources.
    /// </summary>
    private void ManipulationRevertedStackClear()
    {
        var items = ManipulationRevertedStack.OfType<IDisposable>().ToArray();
        ManipulationRevertedStack.Clear();
        foreach (var manipulation in items)
            manipulation.Dispose();
    }

    /// <summary>
    /// Disposes the active manipulations stack and its file resources.
    /// </summary>
    private void ManipulationStackClear()
    {
        var items = ManipulationStack.OfType<IDisposable>().ToArray();
        ManipulationStack.Clear();
        foreach (var manipulation in items)
            manipulation.Dispose();

        if (SavePoint > 0)
            SavePoint = -1;
    }

    /// <summary>
    /// Resets the load error status.
    /// </summary>
    public void ResetError()
    {
        LoadError = LoadErrorEnum.None;
    }

    /// <summary>
    /// Disposes the document processor and releases all unmanaged resources.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        if (!disposing)
            return;
        IsInitialized = false;
        CloseDoc();

        foreach (var manipulation in ManipulationStack.OfType<IDisposable>()
                     .Concat(ManipulationRevertedStack.OfType<IDisposable>()))
            manipulation.Dispose();

        //cleaning task
        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle,
            new Action<string>(MainController.Instance.Delete),
            TempDirectoryPath);
    }
}
