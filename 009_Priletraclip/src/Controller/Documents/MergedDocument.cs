/*
 * Builds one PDF from the pages of several other document processors. InternalInitAsync
 * initialises every source in parallel without previews. If any source reports a load error, it
 * stops with Unknown; otherwise it appends each source's pages in the order they were passed. The
 * result is then flagged to be written to its temp file.
 */
using Aspose.Pdf;

using Priletra.clip.Common;
using Priletra.clip.Interfaces;
using Priletra.clip.Models;

using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.clip.Controller.Documents;

/// <summary>
/// Ein PDF-Dokument, das mehrere PDF-Dokumente zusammenfasst.
/// </summary>
public class MergedDocument : DocumentProcessorBase, IDocumentProcessor, IDisposable
{
    #region Properties

    #endregion Properties
    #region Methoden

    IDocumentProcessor[] FileLoaders;

    /// <param name="filename">Der Name des PDF-Dokuments.</param>
    /// <param name="fileLoaders">Die zusammenzufassenden PDF-Dokumente</param>
    public MergedDocument(string filename, params IDocumentProcessor[] fileLoaders)
    {
        Filename = filename;
        FileLoaders = fileLoaders;
    }

    protected override async Task InternalInitAsync()
    {
        InternalDocument = new();

        var initTasks = FileLoaders.Select(x=> x.InitAsync(false)).ToArray();
        // Every source is awaited before any error check, so a failing source does not cancel the
        // others.
        await Task.WhenAll(initTasks);
        if (FileLoaders.Any(x => x.LoadError != LoadErrorEnum.None))
        {
            LoadError = LoadErrorEnum.Unknown;
            return;
        }

        foreach (var fl in FileLoaders)
            InternalDocument.Pages.Add(fl.InternalDocument.Pages);

        // The source list is dropped once the pages have been copied into this document.
        FileLoaders = null;
        TempFilepath ??= Path.Combine(TempDirectoryPath, TempFileName);
        NeedsTempSave = true;
        HasChanges = true;
        Format = InternalDocument.PdfFormat;
    }

    #endregion Methoden
}
