/*
 * Table-driven checks of two string extensions. AsVariableName has flags for camel case, upper
 * case, kept spaces, kept umlauts and technical names. AsFilenameName replaces or drops characters
 * that file names forbid, and turns null into an empty string.
 */
using Raldero.Infrastructure.Extensions;

namespace BackEnd.Tests.Part061;

public class StringExtensionsTests
{
    [Theory]
    [InlineData("Anzahl der Tage", true, false, false, false, false, "AnzahlDerTage")]
    [InlineData("Förderbescheid (neu)", false, false, true, false, false, "Foerderbescheid neu")]
    [InlineData("Kurz-Name", false, true, false, false, false, "KURZNAME")]
    [InlineData("Größe ändern", true, false, false, true, true, "GrößeÄndern")]
    [InlineData("1. Gespräch", true, false, false, false, true, "_1Gespraech")]
    public void AsVariableName_follows_its_flags(string text, bool camelCase, bool upperCase, bool allowSpaces, bool keepUmlauts, bool isTechnicalName, string expected)
    {
        // A leading digit gets an underscore in front, so '1. Gespräch' becomes '_1Gespraech'.
        Assert.Equal(expected, text.AsVariableName(camelCase, upperCase, allowSpaces, keepUmlauts, isTechnicalName));
    }

    [Theory]
    [InlineData("a \"b\"/c?", "a 'b'-c")]
    [InlineData("Bericht: 1|2 <neu>*", "Bericht- 1-2 neu")]
    [InlineData(null, "")]
    public void AsFilenameName_replaces_or_drops_forbidden_characters(string? text, string expected)
    {
        Assert.Equal(expected, text.AsFilenameName());
    }
}
