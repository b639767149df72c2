using System.Reflection;
using BelveNor.EmawSim.HelperClasses;
using Raldero.Types.Enums;

namespace BackEnd.Tests.Part066;

public class NameHelperTests
{
    [Fact]
    public void NewParticipantGetsAFirstNameAndALastNameFromTheNameList()
    {
        // the simulator reads Resourcen/Namen.csv beside the program: land;region;1 first/2 last name;name
        var folder = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly()!.Location)!, "Resourcen");
        Directory.CreateDirectory(folder);
        File.WriteAllLines(Path.Combine(folder, "Namen.csv"), ["1;1;1;Anna", "1;1;1;Jakob", "1;1;2;Berg", "2;1;2;Kowalski", "kaputte Zeile"]);

        NameHelper.GetRandomName(out var vorname, out var nachname);

        Assert.Contains(vorname, new[] { "Anna", "Jakob" });
        Assert.Contains(nachname, new[] { "Anna", "Jakob", "Berg", "Kowalski" });
    }

    [Theory]
    [InlineData("Müller", "Mueller")]
    [InlineData("Jean-Luc", "JeanLuc")]
    [InlineData("Ærøskøbing", "Aeroskobing")]
    [InlineData("Çelik", "Celik")]
    public void NamesAreWrittenInPlainLatinLetters(string name, string latin)
        => Assert.Equal(latin, NameHelper.NameToLatin(name));

    [Theory]
    [InlineData("Anna", Geschlecht.Weiblich)]
    [InlineData("Gertrud", Geschlecht.Weiblich)]
    [InlineData("Jakob", Geschlecht.Männlich)]
    [InlineData("Bernd", Geschlecht.Männlich)]
    public void GenderIsGuessedFromTheEndingOfTheFirstName(string vorname, Geschlecht geschlecht)
        => Assert.Equal(geschlecht, NameHelper.NameToGender(vorname));
}
