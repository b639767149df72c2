/*
 * Runs a list of manipulations as one. Commits go in list order and reverts in reverse order, so
 * each revert sees the document as its own commit left it.
 */
using Priletra.clip.Interfaces;

namespace Priletra.clip.Controller.DocumentManipulations;

public record ManipulationContainer(IDocumentManipulation[] list) : IDocumentManipulation, IDisposable
{
    /// <summary>
    /// A child that reports null counts as having no indexes.
    /// </summary>
    public int[] ManipulatedIndexes => list.SelectMany(x => x.ManipulatedIndexes ?? []).ToArray();
    
    public async Task CommitAsync(IDocumentProcessor proc)
    {
        foreach (var item in list)
        {
            await item.CommitAsync(proc);
        }
    }

    public async Task RevertAsync(IDocumentProcessor proc)
    {
        var clist = list.ToList();
        clist.Reverse();
        
        foreach (var item in clist)
        {
            await item.RevertAsync(proc);
        }
    }

    public void Dispose()
    {
        // Only children that implement IDisposable are disposed.
        foreach (var item in list.OfType<IDisposable>())
        {
            item.Dispose();
        }
    }
}
