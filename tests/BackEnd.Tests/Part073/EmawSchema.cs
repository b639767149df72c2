/*
 * Holds a small XSD and a matching sample message for the schema tests. Load writes an XSD to a
 * uniquely named temporary file, hands it to XsdSchema.LoadSchema together with a version string,
 * and deletes the file afterwards, even when loading throws.
 */
using System.IO;
using Raldero.emaw.dyn.xsdSchema;

namespace BackEnd.Tests.Part073;

/// <summary>A small eM@w-like XSD written to a temp file, loaded once per version.</summary>
internal static class EmawSchema
{
    /// <summary>
    /// The schema mixes the kinds a loader must handle: a string restricted by a pattern, a nested
    /// complex date, a non-negative decimal with two fraction digits, a string with both a pattern
    /// and a maximum length, an inline enumeration, an optional element and an unbounded repeating
    /// one.
    /// </summary>
    public const string Xsd = """
        <?xml version="1.0" encoding="UTF-8"?>
        <xs:schema xmlns:xs="http://www.w3.org/2001/XMLSchema" xmlns="http://ba.emaw.types" targetNamespace="http://ba.emaw.types">
          <xs:element name="emaw" type="EmawTyp"/>
          <xs:complexType name="EmawTyp">
            <xs:sequence>
              <xs:element name="version" type="VersionTyp"/>
              <xs:element name="ereignis" type="EreignisTyp"/>
            </xs:sequence>
          </xs:complexType>
          <xs:simpleType name="VersionTyp">
            <xs:restriction base="xs:string"><xs:pattern value="[0-9]\.[0-9]{2}"/></xs:restriction>
          </xs:simpleType>
          <xs:complexType name="DatumTyp">
            <xs:sequence>
              <xs:element name="jahr" type="xs:int"/>
              <xs:element name="monat" type="xs:int"/>
              <xs:element name="tag" type="xs:int"/>
            </xs:sequence>
          </xs:complexType>
          <xs:simpleType name="BetragTyp">
            <xs:restriction base="xs:decimal"><xs:minInclusive value="0"/><xs:fractionDigits value="2"/></xs:restriction>
          </xs:simpleType>
          <xs:simpleType name="KennungTyp">
            <xs:restriction base="xs:string"><xs:pattern value="[A-Z]+"/><xs:maxLength value="5"/></xs:restriction>
          </xs:simpleType>
          <xs:complexType name="EreignisTyp">
            <xs:sequence>
              <xs:element name="datum" type="DatumTyp"/>
              <xs:element name="art">
                <xs:simpleType>
                  <xs:restriction base="xs:string"><xs:enumeration value="Anmeldung"/><xs:enumeration value="Abmeldung"/></xs:restriction>
                </xs:simpleType>
              </xs:element>
              <xs:element name="betrag" type="BetragTyp" minOccurs="0"/>
              <xs:element name="kennung" type="KennungTyp" minOccurs="0" maxOccurs="unbounded"/>
            </xs:sequence>
          </xs:complexType>
        </xs:schema>
        """;

    /// <summary>
    /// Valid against Xsd: 2.15 matches the version pattern, 12.50 has two decimals and is not
    /// negative, and both kennung values are capital letters within five characters.
    /// </summary>
    public const string Message = """
        <emaw xmlns="http://ba.emaw.types">
          <version>2.15</version>
          <ereignis>
            <datum><jahr>2024</jahr><monat>2</monat><tag>29</tag></datum>
            <art>Anmeldung</art>
            <betrag>12.50</betrag>
            <kennung>AB</kennung>
            <kennung>CDE</kennung>
          </ereignis>
        </emaw>
        """;

    public static XsdSchema Load(string xsd = Xsd, string version = "2.15")
    {
        // The GUID in the name keeps loads that run in parallel from writing to the same file.
        var file = Path.Combine(Path.GetTempPath(), $"emaw-v{version}-{Guid.NewGuid():N}.xsd");
        File.WriteAllText(file, xsd);
        try
        {
            return XsdSchema.LoadSchema(file, version);
        }
        finally
        {
            // LoadSchema has to finish reading before it returns, since the file is gone
            // afterwards.
            File.Delete(file);
        }
    }
}
