using Priletra.life.Aw;
using Priletra.life.data.ValueTypeClasses;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// The period rules of the attendance grid (Anwesenheiten): free and frozen days are built by
/// subtracting and combining sorted period lists, and an entry's origin decides its auto keys.
/// </summary>
public class AwAnwesenheitenTests
{
    private static ZeitraumType Zr(int VonTag, int BisTag) => new(new DateTime(2024, 3, VonTag), new DateTime(2024, 3, BisTag));

    private static string Show(IEnumerable<ZeitraumType> List) => string.Join(" ", List.Select(z => $"{z.Von:dd}-{z.Bis:dd}"));

    [Fact]
    public void Subtract_splits_a_period_around_an_inner_range()
    {
        var result = Anwesenheiten.SubtractZeitraumList([Zr(1, 31)], [Zr(10, 12)]);

        Assert.Equal("01-09 13-31", Show(result));
    }

    [Theory]
    [InlineData(1, 31, "")]          // the whole period is taken out
    [InlineData(1, 5, "06-31")]      // cut at the start
    [InlineData(25, 31, "01-24")]    // cut at the end
    [InlineData(5, 5, "01-04 06-31")]
    public void Subtract_cuts_or_drops_what_overlaps(int Von, int Bis, string Expected)
    {
        Assert.Equal(Expected, Show(Anwesenheiten.SubtractZeitraumList([Zr(1, 31)], [Zr(Von, Bis)])));
    }

    [Fact]
    public void Subtract_takes_several_ranges_out_of_one_period()
    {
        var result = Anwesenheiten.SubtractZeitraumList([Zr(1, 31)], [Zr(5, 6), Zr(10, 12), Zr(30, 31)]);

        Assert.Equal("01-04 07-09 13-29", Show(result));
    }

    [Theory]
    [InlineData(5, 20, 8, 10, "01-04 21-31")] // nested in a range that split the period
    [InlineData(15, 31, 20, 22, "01-14")]     // nested in a range that cut the end
    public void Subtract_a_range_nested_in_an_earlier_one_brings_no_day_back(int Von1, int Bis1, int Von2, int Bis2, string Expected)
    {
        Assert.Equal(Expected, Show(Anwesenheiten.SubtractZeitraumList([Zr(1, 31)], [Zr(Von1, Bis1), Zr(Von2, Bis2)])));
    }

    [Theory]
    [InlineData(1, 9, 10, 20, "01-20")]   // touching periods are joined
    [InlineData(1, 9, 11, 20, "01-09 11-20")]
    [InlineData(1, 15, 10, 12, "01-15")]  // a period inside another adds nothing
    [InlineData(10, 20, 1, 12, "01-20")]  // the second list may start first
    public void Combine_merges_sorted_lists(int Von1, int Bis1, int Von2, int Bis2, string Expected)
    {
        Assert.Equal(Expected, Show(Anwesenheiten.CombineZeitraumList([Zr(Von1, Bis1)], [Zr(Von2, Bis2)])));
    }

    [Theory]
    [InlineData(0x60000005, "BlockfunktionPL")] // planning bit wins over the attendance bit
    [InlineData(0x20000003, "BlockfunktionAW")]
    [InlineData((int)AwHerkunft.Zeiterfassung, "Zeiterfassung")]
    [InlineData(42, "42")]
    public void Herkunft_name_follows_the_block_bits(int Herkunft, string Expected)
    {
        Assert.Equal(Expected, Anwesenheiten.GetHerkunftName(Herkunft));
    }

    [Fact]
    public void Herkunft_attribute_lists_the_keys_an_origin_fills()
    {
        Assert.Equal(new[] { AwAutoKeys.PLID, AwAutoKeys.PLM, AwAutoKeys.BM }, Anwesenheiten.GetHerkunftAttribute(0x40000000 | 7).Keys);
        Assert.Empty(Anwesenheiten.GetHerkunftAttribute((int)AwHerkunft.User).Keys);
    }
}
