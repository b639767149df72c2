/*
 * Checks that the schema layer rejects values and schema derivations that break XSD facets. Each
 * case is made by a single text replacement on the shared EmawSchema sample message or XSD. Parse
 * errors are matched against the innermost exception, because they may arrive wrapped. Schema-load
 * and write-time errors are matched on the thrown exception itself.
 */
using System.Threading;
using Raldero.emaw.dyn.xmlDocument;

namespace BackEnd.Tests.Part073;

public class XsdRuleTests
{
    /// <summary>
    /// Each row swaps one fragment of the valid sample for a value that breaks one rule. For
    /// example, 12.505 has three fraction digits against a limit of two, -1 falls below the
    /// inclusive minimum 0, and an empty replacement drops the required art element. The message is
    /// a substring of the expected German error text.
    /// </summary>
    [Theory]
    [InlineData("<betrag>12.50</betrag>", "<betrag>12.505</betrag>", "Kommastellen 2")]
    [InlineData("<betrag>12.50</betrag>", "<betrag>-1</betrag>", "Minimal erlaubter Wert(incl.) 0")]
    [InlineData("<art>Anmeldung</art>", "<art>Zwischen</art>", "Kein Teil der Enumeration")]
    [InlineData("<kennung>AB</kennung>", "<kennung>ab</kennung>", "Verstoß gegen Pattern")]
    [InlineData("<kennung>AB</kennung>", "<kennung>ABCDEF</kennung>", "Maximal erlaubte Länge 5")]
    [InlineData("<art>Anmeldung</art>", "", "erwartet")]
    [InlineData("<tag>29</tag>", "<tag>29</tag><tag>30</tag>", "unerwartetes Element")]
    public async Task ParseXml_RejectsValuesAgainstTheFacets(string from, string to, string message)
    {
        var schema = EmawSchema.Load();

        // ThrowsAnyAsync accepts any exception subtype, so the error is pinned only through its
        // text, not its type.
        var ex = await Assert.ThrowsAnyAsync<Exception>(() => schema.ParseXml(EmawSchema.Message.Replace(from, to), CancellationToken.None));

        // GetBaseException walks InnerException down to the innermost exception, so async or
        // aggregate wrapping cannot hide the facet message.
        Assert.Contains(message, ex.GetBaseException().Message);
    }

    /// <summary>
    /// Rows append a derived simple type or an extra element. Raising maxLength from 5 to 9 in a
    /// restriction must fail, and minInclusive 5 above maxInclusive 4 must fail. A row with a null
    /// message marks a change that must still load.
    /// </summary>
    [Theory]
    [InlineData("<xs:maxLength value=\"5\"/></xs:restriction>", "<xs:maxLength value=\"5\"/></xs:restriction></xs:simpleType><xs:simpleType name=\"LangTyp\"><xs:restriction base=\"KennungTyp\"><xs:maxLength value=\"9\"/></xs:restriction>", "nicht erhöht werden")]
    [InlineData("<xs:enumeration value=\"Abmeldung\"/>", "<xs:enumeration value=\"Abmeldung\"/></xs:restriction></xs:simpleType></xs:element><xs:element name=\"art2\" minOccurs=\"0\"><xs:simpleType><xs:restriction base=\"xs:int\"><xs:minInclusive value=\"5\"/><xs:maxInclusive value=\"4\"/>", "nicht größer sein als der max. Wert")]
    [InlineData("<xs:pattern value=\"[A-Z]+\"/>", "<xs:pattern value=\"[A-Z]+\"/><xs:whiteSpace value=\"preserve\"/>", null)]
    public void LoadSchema_ChecksDerivedFacets(string from, string to, string message)
    {
        var xsd = EmawSchema.Xsd.Replace(from, to);

        if (message == null)
        {
            Assert.NotNull(EmawSchema.Load(xsd));
        }
        else
        {
            Assert.Contains(message, Assert.ThrowsAny<Exception>(() => EmawSchema.Load(xsd)).Message);
        }
    }

    /// <summary>
    /// The required art element is removed after a successful parse, so this shows the element
    /// count is also checked when writing, not only when reading.
    /// </summary>
    [Fact]
    public async Task GetXmlText_RefusesAMissingRequiredElement()
    {
        var doc = await EmawSchema.Load().ParseXml(EmawSchema.Message, CancellationToken.None);

        ((XmlStructure)doc.Root["ereignis"]).Remove("art");

        Assert.Contains("Erwartet mind. ein Element", Assert.ThrowsAny<Exception>(() => doc.GetXmlText()).Message);
    }
}
