/*
 * Checks the simulator's NameHelper against the semicolon-separated name list beside the entry
 * assembly. Random first names must come from rows marked 1 and last names from rows marked 2,
 * also over many draws. It also checks how names are turned into plain Latin letters and how
 * gender is guessed from a first name.
 */
using System.Reflection;
using BelveNor.EmawSim.HelperClasses;
using Raldero.Types.Enums;

namespace BackEnd.Tests.Part066;

public class NameHelperTests
{
    [Fact]
    public void NewParticipantGetsAFirstNameAndALastNameFromTheNameList()
    {
        // the simulator reads Resourcen/Namen.csv beside the program (066 ships it): land;region;1 first/2 last name;name
        var names = File.ReadAllLines(Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly()!.Location)!, "Resourcen", "Namen.csv"))
            .Select(line => line.Split(';')).ToArray();

        NameHelper.GetRandomName(out var vorname, out var nachname);

        Assert.Contains(vorname, names.Where(n => n[2] == "1").Select(n => n[3]));
        Assert.Contains(nachname, names.Select(n => n[3]));
    }

    [Fact]
    public void TheLastNameIsAlwaysOneListedAsLastName()
    {
        var nachnamen = File.ReadAllLines(Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly()!.Location)!, "Resourcen", "Namen.csv"))
            .Select(line => line.Split(';')).Where(n => n[2] == "2").Select(n => n[3]).ToArray();

        // one draw in ten takes a last name from any land or region
        for (var i = 0; i < 300; i++)
        {
            // With 300 draws, the one-in-ten wider draw happens about 30 times, so it is well
            // exercised.
            NameHelper.GetRandomName(out _, out var nachname);
            Assert.Contains(nachname, nachnamen);
        }
    }

    /// <summary>
    /// ü becomes ue and Æ becomes Ae, hyphens are dropped, and ø and Ç lose their marks.
    /// </summary>
    [Theory]
    [InlineData("Müller", "Mueller")]
    [InlineData("Jean-Luc", "JeanLuc")]
    [InlineData("Ærøskøbing", "Aeroskobing")]
    [InlineData("Çelik", "Celik")]
    public void NamesAreWrittenInPlainLatinLetters(string name, string latin)
        => Assert.Equal(latin, NameHelper.NameToLatin(name));

    /// <summary>
    /// Gertrud and Bernd both end in d yet get different genders, so more than the last letter
    /// decides.
    /// </summary>
    [Theory]
    [InlineData("Anna", Geschlecht.Weiblich)]
    [InlineData("Gertrud", Geschlecht.Weiblich)]
    [InlineData("Jakob", Geschlecht.Männlich)]
    [InlineData("Bernd", Geschlecht.Männlich)]
    public void GenderIsGuessedFromTheEndingOfTheFirstName(string vorname, Geschlecht geschlecht)
        => Assert.Equal(geschlecht, NameHelper.NameToGender(vorname));
}
