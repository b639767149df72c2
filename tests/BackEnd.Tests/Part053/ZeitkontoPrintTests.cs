using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Zeiterfassung;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// The print of a time account (ZeitkontoPrintModel) turns each booking into a ZeitkontoBuchungPrintModel line.
/// </summary>
public class ZeitkontoPrintTests
{
    [Fact]
    public void A_booking_of_a_kind_without_hours_prints_its_stored_values_even_with_an_open_period()
    {
        // a manual correction (kind 3) booked on a day, no end time
        var buchung = new ZeiterfassungskontoBuchungen
        {
            Art = new Zeiterfassungsarten { Bezeichnung = "Korrektur", Berechnungsart = 3 },
            WertHaben = 2.5,
            Zeitraum = new ZeitraumType(new DateTime(2025, 3, 3), null),
        };

        var line = new ZeitkontoBuchungPrintModel(buchung);

        Assert.Equal((2.5, 0d), (line.WertHaben, line.WertSoll));
    }
}
