using Raldero.connect.core.Clients;

namespace BackEnd.Tests.Part023;

public class AdressenTypeTests
{
    // A street given with its house number is split at the number, a range of numbers included.
    [Theory]
    [InlineData("Hafenstraße 4", "Hafenstraße", "4")]
    [InlineData("Allee 5-7", "Allee", "5-7")]
    public void StreetIsSplitFromItsHouseNumber(string strasse, string street, string number)
    {
        var anschrift = new AdressenType { Strasse = strasse };

        Assert.Equal((street, number), (anschrift.Straße, anschrift.HausNr));
    }
}
