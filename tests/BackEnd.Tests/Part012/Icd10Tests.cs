/*
 * Checks the ICD-10-GM catalogue that Krankheiten loads from embedded ClaML data: its header
 * values, the flat list of chapters, blocks, categories and modifier variants with their parent
 * codes, the attributes of single codes, and the age check ImAltersbezug against a birth date. The
 * last test checks the embedded logos by the first bytes of their data.
 */
using Priletra.life.Resources;
using Priletra.life.Resources.ClaML.ICD_10_GM;
using Priletra.life.Resources.ClaML.ICD_10_GM.Enumerationen;

namespace BackEnd.Tests.Part012;

public class Icd10Tests
{
    [Fact]
    public void CatalogueLoadsChaptersBlocksAndCategoriesFromEmbeddedClaml()
    {
        var liste = Krankheiten.Liste;

        Assert.Equal("ICD-10-GM", Krankheiten.Kurzname);
        Assert.Equal("2026", Krankheiten.Version);
        Assert.False(Krankheiten.VorabVersion);
        // The list is flat: chapters, blocks, categories, subcategories and variants all appear in
        // this order, each pointing to its parent through ParentCode.
        Assert.Equal(new[] { "I", "A00-A09", "A00", "A00.0", "A00.1", "A00.9", "XIII", "M00-M03", "M00", "M00.0", "M00.00", "M00.01" },
                     liste.Select(L => L.Code));

        var block = liste.Single(L => L.Code == "A00-A09");
        Assert.Equal(Krankheiten.ListItemTyp.Block, block.Typ);
        Assert.Equal("I", block.ParentCode);
        Assert.Equal("Infektiöse Darmkrankheiten", block.KurzName);

        // Categories are reached through IKrankheit, which adds the name, the usage value, the
        // infection flag and the age checks.
        var cholera = (Krankheiten.IKrankheit)liste.Single(L => L.Code == "A00.0");
        Assert.Equal("A00", cholera.ParentCode);
        Assert.Equal("Cholera durch Vibrio cholerae O:1, Biovar cholerae", cholera.Bezeichnung);
        Assert.Equal(VerwendungDerSchlüsselnummer.P, cholera.NachParagraph295);
        Assert.True(cholera.Ansteckend);
        Assert.True(cholera.CanBeSelected);
    }

    [Fact]
    public void ModifierVariantsExtendTheCategoryCodeAndName()
    {
        var variante = Krankheiten.Liste.Single(L => L.Code == "M00.01");

        Assert.Equal(Krankheiten.ListItemTyp.Variante, variante.Typ);
        Assert.Equal("M00.0", variante.ParentCode);
        // A variant's short name is its category's name with the modifier text appended, here the
        // shoulder region in lower case.
        Assert.Equal("Arthritis und Polyarthritis durch Staphylokokken schulterregion", variante.KurzName);
    }

    [Theory]
    [InlineData(0, false)]
    [InlineData(2, true)]
    [InlineData(124, true)]
    [InlineData(126, false)]
    public void AgeLimitsOfCategoryAndItsVariantsCheckTheBirthDate(int JahreAlt, bool Erwartet)
    {
        var kategorie = (Krankheiten.IKrankheit)Krankheiten.Liste.Single(L => L.Code == "M00.0");
        var variante = (Krankheiten.IKrankheit)Krankheiten.Liste.Single(L => L.Code == "M00.00");
        // The birth date lies exactly the given number of years back: 0 and 126 fall outside the
        // range from the 2nd to the end of the 124th year, 2 and 124 inside, and the variant
        // applies the same limits.
        var geburtstag = DateTime.Today.AddYears(-JahreAlt);

        Assert.Equal("ab dem 2. Lebensjahr", kategorie.UntereAltersgrenze);
        Assert.Equal("bis Ende des 124. Lebensjahres", kategorie.ObereAltersgrenze);
        Assert.Equal(Erwartet, kategorie.ImAltersbezug(geburtstag));
        Assert.Equal(Erwartet, variante.ImAltersbezug(geburtstag));
    }

    [Fact]
    public void UpperAgeLimitInYearsHoldsUntilTheNextBirthday()
    {
        var kategorie = (Krankheiten.IKrankheit)Krankheiten.Liste.Single(L => L.Code == "M00.0");

        // One day past the 124th birthday is still within the end of the 124th year, while the
        // 125th birthday is already outside.
        Assert.True(kategorie.ImAltersbezug(DateTime.Today.AddYears(-124).AddDays(-1)));
        Assert.False(kategorie.ImAltersbezug(DateTime.Today.AddYears(-125)));
    }

    [Fact]
    public void AgeLimitedCategoryRejectsAnUnknownBirthDate()
    {
        var kategorie = (Krankheiten.IKrankheit)Krankheiten.Liste.Single(L => L.Code == "M00.0");
        var ohneGrenze = (Krankheiten.IKrankheit)Krankheiten.Liste.Single(L => L.Code == "A00.0");

        // Without a birth date an age-limited code fails the check, while a code without limits
        // passes.
        Assert.False(kategorie.ImAltersbezug(null));
        Assert.True(ohneGrenze.ImAltersbezug(null));
    }

    [Fact]
    public void LogosAreEmbeddedImages()
    {
        // The first four bytes are the PNG file signature; the vector logo is checked as text
        // starting with an SVG tag.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, Resources.BA_Logo.Take(4));
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, Resources.BAMF_Logo.Take(4));
        Assert.StartsWith("<svg", System.Text.Encoding.UTF8.GetString(Resources.BA_Logo_SW_vector));
    }
}
