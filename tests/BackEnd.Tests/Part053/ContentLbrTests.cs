/*
 * Reads schema attributes off the carrier, delivery and result enum members and checks them in two
 * ways. First, they are serialized into an LBRFORM with XmlSerializer; second, the BRNRAD values
 * are mapped to their XmlEnum names. Schema returns null for a member without the attribute, and
 * that null is how an unsendable carrier shows.
 */
using System.Xml.Serialization;
using Priletra.life;
using Priletra.life.Content.Doku.Leistungserfassung.LBR.Enums;
using Priletra.life.Enumerations;
using Ql.XRepo.Extra.extra13.LBR;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// The LBR report form (service recording, eXTra to the pension insurance): a carrier is sent only
/// when its member carries a schema code, and the form carries the codes of carrier, kind of
/// delivery and result.
/// </summary>
public class ContentLbrTests
{
    /// <summary>
    /// For an enum member without the attribute the result is null, as the last theory asserts.
    /// </summary>
    private static IsInLbrSchemaAttributeAttribute Schema(Enum Value) => EnumFunctions.GetEnumAttribute<IsInLbrSchemaAttributeAttribute>(Value);

    [Fact]
    public void Form_carries_the_codes_of_carrier_delivery_and_result()
    {
        var form = new LBRFORM
        {
            Absender = "Bildungsträger",
            Datum = new DateTime(2026, 1, 5),
            BRNRAD = Schema(RvTrägerType.DRV_Rheinland).BRNRAD,
            Df = Schema(LeistungsdurchführungType.Internat).DF,
            Ew = Schema(ErgebnisLeistungType.NichtBestanden).EW,
            LbrCodes = ["A1", "B2"]
        };

        var xml = new StringWriter();
        // The root is named explicitly so the asserted elements sit under an LBRFORM root. The
        // enum fields are written with their XmlEnum names, not their member names.
        new XmlSerializer(typeof(LBRFORM), new XmlRootAttribute("LBRFORM")).Serialize(xml, form);

        Assert.Contains("<BRNRAD>13</BRNRAD>", xml.ToString());
        Assert.Contains("<Df>1</Df>", xml.ToString());
        Assert.Contains("<Ew>1</Ew>", xml.ToString());
        // Each LbrCodes entry is written as its own LbrCode element, so the second code appears in
        // the output next to the first.
        Assert.Contains("<LbrCode>B2</LbrCode>", xml.ToString());
    }

    [Theory]
    [InlineData(RvTrägerType.DRV_Nord_MV, "02")]
    [InlineData(RvTrägerType.DRV_Mitteldeutschland_S, "09")]
    [InlineData(RvTrägerType.DRV_Bund, "70")]
    [InlineData(RvTrägerType.DRV_Knappschaft_Bahn_See_Nord, "80")]
    public void A_sendable_carrier_reports_its_area_number(RvTrägerType Carrier, string Code)
    {
        var brnrad = Schema(Carrier).BRNRAD;

        // The area number is the XmlEnum name on the BRNRAD value. It is compared as a string, so
        // leading zeros must be kept.
        Assert.Equal(Code, EnumFunctions.GetEnumAttribute<XmlEnumAttribute>(brnrad).Name);
    }

    [Theory]
    [InlineData(RvTrägerType.DRV_Mitteldeutschland_T)]
    [InlineData(RvTrägerType.DRV_Nord_H)]
    public void A_regional_carrier_without_schema_code_cannot_be_sent(RvTrägerType Carrier)
    {
        Assert.Null(Schema(Carrier));
    }
}
