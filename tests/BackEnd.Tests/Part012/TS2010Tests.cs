/*
 * Tests TS2010, a nine-character code whose positions can also be read and set as named parts.
 * Positions that were never set print as 9. SetValue pads its input with 9 and cuts it to nine
 * characters. A part that covers one position accepts exactly one character.
 */
using Priletra.life.Resources;

namespace BackEnd.Tests.Part012;

public class TS2010Tests
{
    [Fact]
    public void CodeIsSetAndPrintedByPosition()
    {
        var ts = new TS2010();
        ts.SetValue("43104");
        ts.HöchsterSchulabschluss = "4";
        ts.Vertragsform = "1";

        // "43104" fills positions one to five, "4" fills position six and "1" fills the last
        // position, so the two untouched positions in between print as 9.
        Assert.Equal("431044991", ts.ToString());
        Assert.Equal("43104", ts.Tätigkeit);
        Assert.Equal("9", ts.HöchsteBerufsausbildung);
    }

    [Theory]
    [InlineData(null, "999999999")]
    [InlineData("12", "129999999")]
    [InlineData("1234567890", "123456789")]
    public void SetValuePadsWithNineAndCutsToNineDigits(string? Wert, string Erwartet)
    {
        var ts = new TS2010();
        // A null value gives nine 9s, and a ten-digit value loses its tenth digit.
        ts.SetValue(Wert);
        Assert.Equal(Erwartet, ts.ToString());
    }

    [Fact]
    public void SinglePositionSetFirstIsKeptAndTheRestPrintsAsNines()
    {
        Assert.Equal("999994999", new TS2010 { HöchsterSchulabschluss = "4" }.ToString());
        Assert.Equal("431049999", new TS2010 { Tätigkeit = "43104" }.ToString());
    }

    [Fact]
    public void UnsetCodePrintsAllNines()
    {
        Assert.Equal("999999999", new TS2010().ToString());
    }

    [Theory]
    [InlineData("1234")]
    [InlineData("123456")]
    public void TätigkeitNeedsFiveDigits(string Wert)
    {
        Assert.Throws<ArgumentException>(() => new TS2010 { Tätigkeit = Wert });
    }

    [Fact]
    public void SinglePositionNeedsOneCharacter()
    {
        Assert.Throws<ArgumentException>(() => new TS2010 { AÜG = "12" });
    }
}
