/*
 * Covers small core types. MsgButtons accepts only a default result that one of its shown buttons
 * produces. Result is a two-sided value that also converts to a bool and compares as one.
 * RefCountDictionary keeps a key until it has been removed as often as it was added.
 * HelperFunctions.DoOrCancel stops waiting when cancelled and wraps failures.
 */
using BelveNor;
using BelveNor.Services.MsgService;

namespace BackEnd.Tests.Part065;

public class BaseModuleCoreTests
{
    [Theory]
    // the default must be the result of a button that is there
    [InlineData(MsgResult.Cancel, "Ignorieren", MsgResult.Ignore, "Abbrechen", MsgResult.Cancel, null, MsgResult.Cancel)]
    [InlineData(MsgResult.StandardChoice, "Ja", MsgResult.Yes, "Nein", MsgResult.No, null, MsgResult.Yes)]
    [InlineData(MsgResult.No, "Ja", MsgResult.Yes, null, MsgResult.No, null, null)]
    [InlineData(MsgResult.MsgButton3, "Ok", MsgResult.Ok, "Abbrechen", MsgResult.Cancel, null, null)]
    public void MessageButtonsTakeOnlyADefaultOfAButtonShown(MsgResult defaultResult, string caption1, MsgResult result1, string? caption2, MsgResult result2, string? caption3, MsgResult? expected)
    {
        // A null expected value marks rows where the constructor must throw ArgumentException. In
        // the StandardChoice row the default becomes the first button's result, Yes.
        MsgButtons Create() => new(defaultResult, caption1, result1, caption2, result2, caption3);
        if (expected is null)
            Assert.Throws<ArgumentException>(() => Create());
        else
            Assert.Equal(expected, Create().DefaultResult);
    }

    [Fact]
    public void ResultCarriesTheValueOfItsSideAndComparesAsBool()
    {
        Result<int, string> ok = Result<int, string>.True(5);
        Result<int, string> failed = Result<int, string>.False("gesperrt");

        Assert.True(ok.IsTrue(out var value) && value == 5);
        Assert.True(failed.IsFalse(out var reason) && reason == "gesperrt");
        Assert.False(failed.IsTrue(out _));
        // Equality looks only at the side: True(5) equals True(7).
        Assert.True(ok == Result<int, string>.True(7));
        Assert.True(ok.Equals(true));
        // A failed result converts implicitly to false.
        Assert.False(failed);
    }

    [Fact]
    public void RefCountDictionaryDropsAnEntryAtItsLastReference()
    {
        var names = new RefCountDictionary<string, string>();
        names.Add("Tracer", "A");
        names.Add("Tracer", "B");

        Assert.True(names.Remove("Tracer"));
        // After one of two removals the key is still there, holding the value of the latest Add,
        // B.
        Assert.Equal("B", names["Tracer"]);
        Assert.True(names.Remove("Tracer"));
        Assert.False(names.ContainsKey("Tracer"));
        Assert.False(names.Remove("Tracer"));
        // Clear is refused with an exception.
        Assert.Throws<Exception>(() => names.Clear());
    }

    [Fact]
    public async Task DoOrCancelReturnsOnCancelAndWrapsAFailure()
    {
        using var cts = new CancellationTokenSource();
        using var started = new ManualResetEventSlim();
        using var release = new ManualResetEventSlim();
        var waiting = HelperFunctions.DoOrCancel(() => { started.Set(); release.Wait(); }, cts.Token);
        // cancelled while the action still runs: the wait ends, the action goes on
        started.Wait(TimeSpan.FromSeconds(10));
        cts.Cancel();
        await waiting.WaitAsync(TimeSpan.FromSeconds(10));
        // Releasing the blocked action afterwards keeps its thread from waiting forever.
        release.Set();

        // A failing action comes back as a plain Exception, with the original one as
        // InnerException.
        var ex = await Assert.ThrowsAsync<Exception>(() => HelperFunctions.DoOrCancel(() => throw new InvalidOperationException("kaputt"), CancellationToken.None));
        Assert.Equal("kaputt", ex.InnerException!.Message);
        Assert.Equal(42, await HelperFunctions.DoOrCancel<int>(() => 42, CancellationToken.None));
    }
}
