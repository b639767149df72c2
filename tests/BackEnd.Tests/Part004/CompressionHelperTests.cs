/*
 * Packs a stream into a password-protected zip and unpacks it again through a nested subclass that
 * only forwards to the protected static helpers. Each test compresses in memory, then decompresses
 * the returned stream with the right password, a wrong one, or an entry filter.
 */
using System.Text;
using System.Text.RegularExpressions;
using Raldero.Components.Helpers;

namespace BackEnd.Tests.Part004;

public class CompressionHelperTests
{
    // The helpers are protected: the library cache and document library derive from the class to use them.
    private sealed class Helper : CompressionHelper
    {
        public static MemoryStream Compress(Stream input, string password, string name, string comment) => CompressZipStream(input, password, name, comment);

        public static MemoryStream Decompress(Stream input, string password, Regex filter = null) => DecompressZipStream(input, password, filter);
    }

    [Fact]
    public void CacheEntry_PackedWithPassword_UnpacksToTheSameBytes()
    {
        var data = Encoding.UTF8.GetBytes("Teilnehmerliste 2026;Anna;Ben");
        // The packed stream goes to Decompress without any seek, so the round trip relies on it
        // being readable from the start as Compress returns it.
        using var packed = Helper.Compress(new MemoryStream(data), "geheim", "liste.csv", "Cache");

        using var unpacked = Helper.Decompress(packed, "geheim");

        Assert.Equal(data, unpacked.ToArray());
        // The unpacked stream comes back rewound to 0, so callers can read it at once.
        Assert.Equal(0, unpacked.Position);
    }

    [Fact]
    public void CacheEntry_WrongPassword_IsNotUnpacked()
    {
        using var packed = Helper.Compress(new MemoryStream(Encoding.UTF8.GetBytes("vertraulich")), "geheim", "a.txt", "");

        Assert.ThrowsAny<Exception>(() => Helper.Decompress(packed, "falsch"));
    }

    [Fact]
    public void Filter_MatchingNoEntry_ReportsAnEmptyStream()
    {
        using var packed = Helper.Compress(new MemoryStream(Encoding.UTF8.GetBytes("x")), "geheim", "a.txt", "");

        // The only entry is a.txt, so the xml filter selects nothing and Decompress throws instead
        // of returning an empty stream.
        var ex = Assert.Throws<InvalidOperationException>(() => Helper.Decompress(packed, "geheim", new Regex(@"\.xml$")));
        Assert.Contains("empty", ex.Message);
    }
}
