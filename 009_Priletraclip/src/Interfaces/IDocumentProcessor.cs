/*
 * Contract for an open PDF document backed by an Aspose.Pdf Document, carrying file and temp
 * paths, load and validation error state, and revert and undo-revert of the last manipulation.
 * Edits arrive through CommitAsync taking an IDocumentManipulation, whose own CommitAsync and
 * RevertAsync take the processor in turn, so the two interfaces hand each other in as arguments.
 * It is IDisposable, so whoever holds it must dispose it.
 */
using Aspose.Pdf;
using System;
using System.Threading.Tasks;
using static Priletra.clip.Controller.LocalizationController;
using Priletra.clip.Models;

namespace Priletra.clip.Interfaces;

public interface IDocumentProcessor : IDisposable
{
    int PageCount { get; }
    string Filename { get; }
    string TempFilepath { get; }
    string OrgPdfFilePath { get; }
    string TempDirectoryPath { get; }
    bool HasChanges { get; }
    bool HasEmbeddedInvoice { get; }
    void UpdateHasEmbeddedInvoice();
    PdfFormat? Format { get; set; }
    LoadErrorEnum LoadError { get; }
    string ValidationHtmlFilePath { get; }
    bool HasValidationWarning { get; }
    FormattedText LastError { get; }
    FormattedText LastValidationError { get; }
    Task<bool> InvoiceValidationAsync(string xmlData, bool retry = false);
    Aspose.Pdf.Document InternalDocument { get; set; }
    string Password { get; set; }
    Task InitAsync(bool CreatePreview = true);
    string PreviewPdf { get; }
    Task CreatePreviewAsnyc();
    Task CommitAsync(IDocumentManipulation manipulation);
    Task RevertLastAsync();
    Task UndoRevertLastAsync();
    IDocumentManipulation RevertManipulation { get; }
    IDocumentManipulation UndoRevertManipulation { get; }
    bool CanRevert();
    bool CanUndoRevert();
    void ResetError();
    /// <summary>
    /// Both flags have defaults, so a plain Save() passes asNew false and canShowSaveWindow true
    /// and returns a bool.
    /// </summary>
    bool Save(bool asNew = false, bool canShowSaveWindow = true);
    void SaveAs();
    void CloseDoc();
    void ReloadDoc();
}
