/*
 * Tests the WZ 2008 loader, which returns a dictionary keyed by sector code. Inclusion and
 * exclusion texts turn dash lines into indented list lines. LoadWkzData returns one cached
 * instance until ClearCache is called. CompleteKeywords fills keywords only where none are set.
 * The shared collection stops another test from clearing the cache during these tests.
 */
using Priletra.Resources.WKZ2008;

namespace BackEnd.Tests.Part020;

[Collection("WKZ cache")]
public class WkzTests
{
    [Fact]
    public void SectorsSkipLinesWithoutCodeAndTurnDashesIntoListLines()
    {
        var wz = Functions.LoadWkzData();

        // Keys are compared in order, from section A down to the subclasses; lines without a code
        // do not appear.
        Assert.Equal(new[] { "A", "01", "01.1", "01.11", "01.11.0", "01.12" }, wz.Keys);
        // Lines are joined with CRLF and keep the space before each break, and nested items are
        // indented by two spaces.
        Assert.Equal("Diese Klasse umfasst: \r\n- Anbau von Getreide wie: \r\n  - Hartweizen und Weichweizen \r\n  - Gerste \r\n- Anbau von Hülsenfrüchten", wz["01.11"].Einschlüsse);
        Assert.Equal("Diese Klasse umfasst nicht: \r\n- Anbau von Reis (s. 01.12.0)", wz["01.11"].Ausschlüsse);
        Assert.Equal("ha", wz["01.11"].Maßeinheit);
    }

    [Fact]
    public void SectorsAreCachedUntilTheCacheIsCleared()
    {
        var erste = Functions.LoadWkzData();

        Assert.Same(erste, Functions.LoadWkzData());
        Functions.ClearCache();
        Assert.NotSame(erste, Functions.LoadWkzData());
    }

    [Fact]
    public void KeywordsAreAssignedByCodeOnce()
    {
        // The cache is cleared first, so keywords set on the cached instance by an earlier test do
        // not leak into this one.
        Functions.ClearCache();
        var wz = Functions.LoadWkzData();
        Functions.CompleteKeywords(wz);
        Assert.Equal(new[] { "Getreideanbau", "Weizenanbau", "Rapsanbau" }, wz["01.11.0"].Keywords);
        wz["01.11.0"].Keywords = new[] { "geändert" };
        // A second call leaves entries that already have keywords untouched.
        Functions.CompleteKeywords(wz);

        Assert.Equal(new[] { "geändert" }, wz["01.11.0"].Keywords);
        Assert.Empty(wz["01.11"].Keywords);
        Assert.Empty(wz["01.12"].Keywords);
        Assert.Throws<ArgumentNullException>(() => Functions.CompleteKeywords(null));
    }
}
