/*
 * Checks the reference data that ships as embedded resources: bank codes (BLZ), postcodes (PLZ),
 * the WZ 2008 sector list loaded through Functions.LoadWkzData, and the German Hunspell affix,
 * dictionary and alphabet streams. The collection attribute stops these tests from running in
 * parallel with others that use the sector cache.
 */
using System.Text;
using Priletra.Resources;
using Priletra.Resources.WKZ2008;

namespace BackEnd.Tests.Part020;

[Collection("WKZ cache")]
public class ReferenceDataTests
{
    [Fact]
    public void BankCodesPostcodesSectorsAndDictionariesLoadFromEmbeddedFiles()
    {
        var banken = new BLZ().Bankleitzahlen;
        var orte = new PLZ().Postleitzahlen;
        var wz = Functions.LoadWkzData();

        // Single also proves that this bank code appears only once in the list.
        var sparkasse = banken.Single(B => B.BLZ == "70150000");
        Assert.Equal("Stadtsparkasse München", sparkasse.Bezeichnung);
        Assert.Equal("SSKMDEMMXXX", sparkasse.BIC);
        Assert.Equal("80791", sparkasse.Plz);
        Assert.Equal("Köln", orte.Single(O => O.PLZ == "50667").Ort);
        Assert.Equal("Nordrhein-Westfalen", orte.Single(O => O.PLZ == "50667").Bundesland);
        Assert.Equal("Anbau von Reis", wz["01.12"].Titel);
        Assert.Equal(4, wz["01.11"].Ebene);

        // The Hunspell affix and dictionary files are read as Latin-1, while the alphabet uses the
        // reader's default UTF-8.
        using var aff = new StreamReader(Dictionaries.GetOpenOfficeGrammar(), Encoding.Latin1);
        using var dic = new StreamReader(Dictionaries.GetOpenOfficeDictionary(), Encoding.Latin1);
        using var alphabet = new StreamReader(Dictionaries.GetGermanAlphabet());
        Assert.StartsWith("# this is the affix file of the de_DE Hunspell dictionary", aff.ReadLine());
        // The first line of a Hunspell .dic file is its word count.
        Assert.True(int.Parse(dic.ReadLine()!) > 0);
        Assert.Contains("Ä", alphabet.ReadToEnd());
    }

    [Fact]
    public void SpellCheckDictionaryKnowsARightWordAndNotAWrongOne()
    {
        // The two streams as 004's spell checker hands them to its Hunspell dictionary.
        using var dic = Dictionaries.GetOpenOfficeDictionary();
        using var aff = Dictionaries.GetOpenOfficeGrammar();
        // CreateFromStreams takes the dictionary stream first and the affix stream second.
        var words = WeCantSpell.Hunspell.WordList.CreateFromStreams(dic, aff);

        Assert.True(words.Check("Teilnehmern"));
        Assert.False(words.Check("Teilnehmr"));
    }

    [Fact]
    public void BankListKeepsMainOfficesOnlyAndReadsIbanRuleWhenPresent()
    {
        var banken = new BLZ().Bankleitzahlen;

        // Only entries with Merkmal 1 are kept, which is why each bank code occurs once.
        Assert.All(banken, B => Assert.Equal("1", B.Merkmal));
        Assert.Single(banken, B => B.BLZ == "70150000");
        // The IBAN rule is kept as its six-digit text, and a bank without a rule gives null.
        Assert.Equal("000503", banken.Single(B => B.BLZ == "10010010").IbanRegel);
        Assert.Null(banken.Single(B => B.BLZ == "76026000").IbanRegel);
    }

    [Fact]
    public void BankCodeStreamHandsOutTheRawWindows1252File()
    {
        using var stream = BLZ.GetBankleitzahlenStream();

        Assert.False(stream.CanWrite);
        // Only the leading digits are compared, so reading with the default UTF-8 reader is enough
        // here.
        Assert.StartsWith("10000000", new StreamReader(stream).ReadLine());
    }
}
