/*
 * Copies selected pages of a source document into a temporary PDF, then inserts them into a target
 * document on commit and deletes them again on revert. InitAsync loads the source, filters its
 * pages, saves the temp file and may dispose the source. CommitAsync runs InitAsync if needed,
 * inserts the temp file's pages and records the 1-based page numbers it inserted; RevertAsync
 * deletes those pages and ManipulatedIndexes reports them.
 */
using Priletra.clip.Interfaces;
using Raldero.Components.Dialogs;

namespace Priletra.clip.Controller.DocumentManipulations;

public record AddDocument(int Index, IDocumentProcessor DocProc, bool disposeDocProc = false, params int[] Indexes) : IDocumentManipulation
{
    /// <summary>
    /// Converts the recorded 1-based page numbers to 0-based indexes, e.g. pages 6 and 7 become 5
    /// and 6; the result is empty before a commit and after a revert.
    /// </summary>
    public int[] ManipulatedIndexes => CommitedPageNumbers?.Select(x => x - 1).ToArray() ?? [];
    
    private int PagesCount;
    private int[] CommitedPageNumbers;
    public string TempFilepath { get; private set; }
    public bool IsInitialized { get; private set; }

    public async Task InitAsync()
    {
        if ( DocProc == null )
            throw new ArgumentException("DocProc");
        
        // Set before loading, so CommitAsync does not retry a failed init; that commit then finds
        // no temp file and does nothing.
        IsInitialized = true;

        await DocProc.InitAsync(false);

        if (DocProc.LoadError != Models.LoadErrorEnum.None)
        {
            var msg   = LocalizationController.Instance.GetString(x => "LoadingError");
            var title = LocalizationController.Instance.GetString(x => "ErrorTitle");
            Msg.Show(title, title, msg + ": " + DocProc.Filename, MsgButtons.OK, MsgIcons.Error);
            throw new ArgumentException();
        }
        
        ICollection<Aspose.Pdf.Page> pages = DocProc.InternalDocument.Pages;
        // Indexes are 0-based positions in the source; null or empty keeps every page.
        if (Indexes != null && Indexes.Any())
            pages = pages.Where((x, i) => Indexes.Contains(i)).ToArray();
        PagesCount = pages.Count;
        
        using var doc = new Aspose.Pdf.Document();
        doc.Pages.Add(pages);
        
        var tempdir = MainController.Instance.GetManipulationsTempFolder();
        TempFilepath = Path.Combine(
            tempdir, 
            Path.GetRandomFileName() + ".pdf");
        doc.Save(TempFilepath);

        // The pages are now in the temp file, so the commit no longer needs the source.
        if (disposeDocProc)
            DocProc.Dispose();
    }

    public async Task CommitAsync(IDocumentProcessor proc)
    {
        if (CommitedPageNumbers != null)
        {
            throw new NotImplementedException();
        }

        if (!IsInitialized)
            await InitAsync();
        
        if (TempFilepath == null)
        {
            return;
        }
        Aspose.Pdf.Document tempdoc = new Aspose.Pdf.Document(TempFilepath);
        var tempdocvar = proc.InternalDocument;
        var index = 0;
        
        // A negative Index counts from the end: with 5 target pages, -1 gives 6 (append after the
        // last page) and -2 gives 5; results below 1 clamp to the front. A non-negative Index is
        // 0-based, so 0 inserts at page 1.
        if (Index < 0)
        {
            index = Math.Max(
                tempdocvar.Pages.Count() +
                Index + 2, 1);
        }
        else
        {
            index = Index + 1;
        }
        
        tempdocvar.Pages.Insert(
            index,
            tempdoc.Pages.ToArray());

        CommitedPageNumbers = Enumerable.Range(index, PagesCount).ToArray();
    }

    public Task RevertAsync(IDocumentProcessor proc)
    {
        if (!IsInitialized || CommitedPageNumbers == null)
        {
            throw new NotImplementedException();
        }
        if (PagesCount == 0)
        {
            return Task.CompletedTask;
        }
        
        var tempdoc = proc.InternalDocument;

        tempdoc.Pages.Delete(CommitedPageNumbers);

        CommitedPageNumbers = null;
        
        return Task.CompletedTask;
    }
}
