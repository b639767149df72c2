/*
 * Deletes a set of pages as an undoable step. The deleted pages are first copied into a separate
 * PDF saved under a random name in the manipulations temp folder. Revert rebuilds the pages from
 * that file, saves the document to the processor's temp file and reloads it.
 */
using Aspose.Pdf;
using Priletra.clip.Interfaces;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.clip.Controller.DocumentManipulations;

public record RemovePage(int[] Index) : IDocumentManipulation, IDisposable
{
    /// <summary>
    /// Once committed the pages no longer exist, so no indexes are reported.
    /// </summary>
    public int[] ManipulatedIndexes => IsCommited ? Array.Empty<int>() : Index;

    public bool IsInitialized { get; private set; }
    public bool IsCommited { get; private set; }

    private string TempFilepath;

    public Task InitAsync()
    {
        string persistentTemp = MainController.Instance.GetManipulationsTempFolder();
        TempFilepath = Path.Combine(persistentTemp, Path.GetRandomFileName() + ".pdf");
        IsInitialized = true;
        return Task.CompletedTask;
    }

    public async Task CommitAsync(IDocumentProcessor proc)
    {
        if (!IsInitialized) await InitAsync();

        using (var tempdoc = new Document())
        {
            // Indexes are sorted and made one-based, so the pages land in the temp file in
            // document order; revert relies on this order.
            var indexes = Index.OrderBy(x => x).Select(x => x + 1).ToArray();
            foreach (var index in indexes)
            {
                var page = proc.InternalDocument.Pages[index];
                tempdoc.Pages.Add(page);
            }
            tempdoc.Save(TempFilepath);
            proc.InternalDocument.Pages.Delete(indexes);
            IsCommited = true;
        }
    }

    public Task RevertAsync(IDocumentProcessor proc)
    {
        if (!IsCommited) return Task.CompletedTask;

        // Inserting in ascending order restores original positions. For example, removing pages 2
        // and 4 from five leaves three; inserting at 2 and then at 4 rebuilds all five in place.
        var indexes = Index.OrderBy(x=>x).Select(x => x+1).ToArray();
        using (var tempdoc = new Document(TempFilepath))
        {
            var i = 0;
            foreach (var page in tempdoc.Pages)
            {
                proc.InternalDocument.Pages.Insert(indexes[i++], page);
            }
            proc.InternalDocument.Save(proc.TempFilepath);
            proc.ReloadDoc();
        }
        // The temp copy is deleted after a revert, so a new commit writes a fresh one.
        File.Delete(TempFilepath);
        IsCommited = false;
        return Task.CompletedTask;
    }

    public void Dispose()
    {
        if (File.Exists(TempFilepath)) File.Delete(TempFilepath);
    }
}
