using Priletra.life;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Activity statistics (the day and order view models' counts): an order's participants active on a
/// day, counted once each and per programme.
/// </summary>
public class KundenStatistikTests
{
    [Fact]
    public void A_day_counts_each_active_participant_once_and_per_programme()
    {
        var Auftrag = new KundenStatistikAuftragDataModel("Db1", 1000001, "Kurs A", [
            new(1, new DateTime(2024, 1, 1), new DateTime(2024, 3, 31), "AsA flex", true, false, false, false),
            new(1, new DateTime(2024, 2, 10), new DateTime(2024, 2, 20), "AsA flex", true, false, false, true),
            new(2, new DateTime(2024, 2, 1), new DateTime(2024, 2, 15), "AVGS", false, true, false, false)]);

        var Tag = Auftrag.GetZeitraum(new DateTime(2024, 2, 15));

        Assert.Equal(new KundenStatistikAuftragDataModel.ZeitraumTnAktiv(2, 1, 1, 0, 1, "AsA flex"), Tag);
        Assert.Equal((1, 0), (Auftrag.AktivAm(new DateTime(2024, 2, 16)), Auftrag.AktivAlsEmawAm(new DateTime(2024, 2, 16))));
        Assert.Null(Auftrag.GetZeitraum(new DateTime(2024, 4, 1)));
    }

    // Sites (KundenStatistikStandortDataModel): the same street written with an o-umlaut and with "oe" is one site.
    [Fact]
    public void A_street_with_an_o_umlaut_and_the_same_street_spelt_with_oe_are_one_site()
    {
        var Oe = new KundenStatistikStandortDataModel("Berlin", "10115", "Koenigstrasse", "5", "Kunde A");
        var Umlaut = new KundenStatistikStandortDataModel("Berlin", "10115", "K\u00f6nigstrasse", "5", "Kunde A");

        Assert.True(Umlaut.Equals(Oe));
    }
}
