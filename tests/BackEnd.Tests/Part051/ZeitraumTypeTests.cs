/*
 * Checks that a ZeitraumType with times, written by ToString(true) under the German culture, is
 * parsed back by ParseString to the same start and end.
 */
using System.Globalization;
using Priletra.life.data.ValueTypeClasses;

namespace BackEnd.Tests.Part051;

public class ZeitraumTypeTests
{
    // "01.02.2024 10:00 - 05.02.2024" (an end at midnight on a later day) and "01.02.2024 10:00 - 12:00"
    [Theory]
    [InlineData("2024-02-01T10:00", "2024-02-05T00:00")]
    [InlineData("2024-02-01T10:00", "2024-02-01T12:00")]
    public void A_range_written_with_times_is_read_back_unchanged(string von, string bis)
    {
        // ToString and ParseString get no culture argument, so the German date format comes from
        // the current culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        var zeitraum = new ZeitraumType(DateTime.Parse(von, CultureInfo.InvariantCulture), DateTime.Parse(bis, CultureInfo.InvariantCulture));

        var back = ZeitraumType.ParseString(zeitraum.ToString(true));

        Assert.Equal((zeitraum.Von, zeitraum.Bis), (back.Von, back.Bis));
    }
}
