/*
 * Tests TimeSortedList, a time-ordered cache of disposable documents kept in blocks of 32. Reading
 * a document with Update moves it to the newest end and hands back a new handle. The tests check
 * three things: handles still reach their own documents after such moves; RemoveBefore clears old
 * entries behind a block that reading has emptied; and a full list of 200 disposes exactly its
 * oldest remaining document when one more is added.
 */
using BelveNor.EmawSim.HelperClasses;

namespace BackEnd.Tests.Part066;

public class TimeSortedListTests
{
    // a cached event document: the list disposes what it drops
    private sealed class Doc(int id) : IDisposable
    {
        public readonly int Id = id;
        public bool Disposed;
        public void Dispose() => Disposed = true;
    }

    /// <summary>
    /// Adds count documents in order, so handles[i] and docs[i] belong to document i.
    /// </summary>
    private static async Task<(TimeSortedList<Doc> List, TimeSortedList<Doc>.IIndex[] Handles, Doc[] Docs)> Fill(int count)
    {
        var list = new TimeSortedList<Doc>();
        var handles = new TimeSortedList<Doc>.IIndex[count];
        var docs = new Doc[count];
        for (var i = 0; i < count; i++)
            (handles[i], docs[i]) = await list.AddNew(_ => Task.FromResult(new Doc(i)));
        return (list, handles, docs);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(5)]
    public async Task TouchingADocumentKeepsEveryHandleOnItsOwnDocument(int touched)
    {
        // 32 documents fill the first block; reading one moves it to the newest end
        var (list, handles, docs) = await Fill(32);
        // The factory throws, so Update has to return the cached document instead of creating one.
        var (newHandle, doc) = await list.Update(handles[touched], _ => throw new InvalidOperationException());
        Assert.Same(docs[touched], doc);

        await list.Remove(handles[0]);

        Assert.True(docs[0].Disposed);
        Assert.False(docs[touched].Disposed);
        // The new handle still reaches the moved document after document 0 was removed.
        Assert.Same(docs[touched], list.TryGetAndUpdate(newHandle)?.Item2);
    }

    [Fact]
    public async Task OldDocumentsAreDroppedBehindAnEmptiedBlock()
    {
        // reading document 1 of a full block starts the next block; the rest of the first block is removed
        var (list, handles, docs) = await Fill(32);
        await list.Update(handles[1], _ => throw new InvalidOperationException());
        foreach (var handle in handles.Where((_, i) => i != 1))
            await list.Remove(handle);

        await list.RemoveBefore(DateTime.Now.AddMinutes(1), CancellationToken.None);

        Assert.True(docs[1].Disposed);
    }

    [Fact]
    public async Task AFullListDropsTheOldestDocumentWhenItsFirstBlockWasEmptiedByReading()
    {
        var (list, handles, docs) = await Fill(200);
        foreach (var handle in handles.Take(32))
            await list.Update(handle, _ => throw new InvalidOperationException());

        var (_, added) = await list.AddNew(_ => Task.FromResult(new Doc(200)));

        Assert.Equal(200, added.Id);
        // Reading the first 32 moved them to the newest end, so document 32 is now the oldest and
        // is the one dropped.
        Assert.True(docs[32].Disposed);
        Assert.Equal(1, docs.Count(d => d.Disposed));
    }
}
