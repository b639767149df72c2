/*
 * Checks how tokens format and cut values: TokenFormatProvider with German date codes, the token
 * type Tokenizer.CreateToken picks for a value, the length argument of TextToken, and how a
 * PrüfungenToken reads exam status. Both classes join the "tokenizer statics" collection, so they
 * never run alongside tests that change the Tokenizer's statics.
 */
using System.Globalization;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;

namespace BackEnd.Tests.Part007;

[Collection("tokenizer statics")]
public class TokenRuleTests
{
    [Theory]
    [InlineData("TTMMJJJJ", "05.03.2024")]
    [InlineData("JJMMTT", "24-03-05")]
    [InlineData("JJJJ", "2024")]
    [InlineData("HHMM", "08:30")]
    public void FormatProviderReadsGermanDateCodes(string code, string expected)
    {
        var text = string.Format(new TokenFormatProvider(), "{0:" + code + "}", new DateTime(2024, 3, 5, 8, 30, 0));

        Assert.Equal(expected, text);
    }

    [Fact]
    public void FormatProviderFallsBackOnlyWhenSilent()
    {
        var date = new DateTime(2024, 3, 5);
        // "%" is no known code: the default provider throws, while the provider built with true
        // falls back to the short date.
        Assert.Throws<FormatException>(() => string.Format(new TokenFormatProvider(), "{0:%}", date));
        Assert.Equal(date.ToShortDateString(), string.Format(new TokenFormatProvider(true), "{0:%}", date));
    }

    [Theory]
    [InlineData(2024, 3, 5, 0, 0, "05.03.2024")]
    [InlineData(2024, 3, 5, 8, 30, "05.03.2024 08:30")]
    [InlineData(1, 1, 1, 8, 30, "08:30")]
    public void CreateTokenPicksTheDateFormatFromTheTimePart(int y, int m, int d, int h, int min, string expected)
    {
        // The expected strings are German formats, so the thread's culture is set first.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        var token = Tokenizer.CreateToken(new DateTime(y, m, d, h, min, 0));

        Assert.IsType<DatumToken>(token);
        Assert.Equal(expected, token.ToString());
    }

    [Fact]
    public void CreateTokenTypesNullByTheGivenType()
    {
        // With a null value the given type chooses the token, and without a type the token prints
        // as empty.
        Assert.IsType<ZahlToken<int>>(Tokenizer.CreateToken(null, typeof(int)));
        Assert.IsType<BoolToken>(Tokenizer.CreateToken(null, typeof(bool)));
        Assert.Equal(string.Empty, Tokenizer.CreateToken(null).ToString());
    }

    [Theory]
    [InlineData("123D4567", "4", "123D...")]
    [InlineData("123D4567", "0", "123D4567")]
    [InlineData("123", "-6", "123")]
    [InlineData("ABCDEFGH", "2..10", "...BCDEFGH")]
    public void TextTokenCutsTheTextAsItsDescriptionSays(string text, string count, string expected)
    {
        Assert.Equal(expected, new TextToken(text).GetValue(count, "..."));
    }
}

[Collection("tokenizer statics")]
public class PrüfungenRuleTests
{
    [Theory]
    [InlineData(3, true, true)]    // bestanden
    [InlineData(4, true, false)]   // nicht bestanden
    [InlineData(1, true, null)]    // teilgenommen, no result yet
    [InlineData(0, false, null)]   // geplant counts as not taken part
    [InlineData(2, false, null)]   // nicht teilgenommen
    public void ExamStatusDecidesTakenPartAndPassed(int status, bool? teilgenommen, bool? bestanden)
    {
        var tokenizer = new Tokenizer();
        var entry = new Priletra.life.data.EntityClasses.Pruefungsergebnisse
        {
            Pruefungsart = (int)Raldero.Types.Enums.Prüfungsarten.Abschlussprüfung,
            Status = status,
            Datum = new DateTime(2024, 6, 1),
        };
        var list = new PrüfungenToken(tokenizer).CreateInstance(tokenizer, [new PrüfungToken(tokenizer, entry)]);
        var prüfungen = Assert.IsType<PrüfungenToken>(list);

        Assert.Equal(teilgenommen, prüfungen.TeilnahmeAP.GetPropertyValue());
        Assert.Equal(bestanden, prüfungen.BestandenAP.GetPropertyValue());
    }

    [Fact]
    public void ValueWithoutParametersKeepsEveryEntry()
    {
        var tokenizer = new Tokenizer();
        var entries = new[] { 1, 2 }.Select(i => new PrüfungToken(tokenizer, new Priletra.life.data.EntityClasses.Pruefungsergebnisse { ID = i })).ToArray();
        var prüfungen = new PrüfungenToken(tokenizer).CreateInstance(tokenizer, entries);

        // Called without parameters, the value is the list itself with both entries, unfiltered.
        var value = Assert.IsAssignableFrom<ITokenList<PrüfungToken>>(((IStringParameter0)prüfungen).GetValue());
        Assert.Equal(2, value.Count);
    }
}
