/*
 * Creates a PDF from chosen pages of another document processor. InternalInitAsync initialises the
 * source without a preview and passes on its LoadError if that fails. Otherwise it copies the
 * requested pages into a new document and saves it to TempFilepath.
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
/// Ein PDF-Dokument, das ausgewählte Seiten eines anderen PDF-Dokuments enthält.
/// </summary>
public class SplitDocument : DocumentProcessorBase, IDocumentProcessor, IDisposable
{
    #region Properties

    #endregion Properties
    #region Methoden

    IDocumentProcessor FileLoader;
    int[] PageNumbers;

    /// <param name="filename">Der Name des PDF-Dokuments.</param>
    /// <param name="proc">Das Quelldokument</param>
    /// <param name="pageNumbers">Die zu übernehmenden Seitennummern</param>
    public SplitDocument(string filename, IDocumentProcessor proc, params int[] pageNumbers)
    {
        Filename = filename;
        FileLoader = proc;
        PageNumbers = pageNumbers;
    }

    protected override async Task InternalInitAsync()
    {
        TempFilepath ??= Path.Combine(TempDirectoryPath, TempFileName);
        using Aspose.Pdf.Document temp = new();
        await FileLoader.InitAsync(false);

        if (FileLoader.LoadError != LoadErrorEnum.None)
        {
            LoadError = FileLoader.LoadError;
            return;
        }

        // Yields repeatedly until the source's page collection holds no null entries.
        while (FileLoader.InternalDocument.Pages.Any(x => x == null))
            await Task.Yield();

        var pages = FileLoader.InternalDocument.Pages;
        foreach (var i in PageNumbers)
        {
            // Aspose page collections are 1-based, so numbers above Count are skipped. For
            // example, with 3 pages, [2, 5] copies only page 2.
            if (pages.Count >= i)
                temp.Pages.Add(pages[i]);
        }

        temp.Save(TempFilepath); 
        // The source reference is released once the pages have been saved.
        FileLoader = null;

        HasChanges = true;
    }

    #endregion Methoden
}
