/*
 * Checks the enum text helpers: GetEnumDescription takes a member's Description attribute, then
 * Display's Description, then its XmlEnum name, then its member name, and GetEnumFromDescription
 * reads text back regardless of case, returning null when nothing matches.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using Priletra.life.Enumerations;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>How enum values are shown and read back in lists (EnumFunctions, called as extensions).</summary>
public class EnumerationsEnumFunctionsTests
{
    /// <summary>
    /// Each member carries a different attribute, and Nackt carries none, so each fallback step is
    /// reached by one member.
    /// </summary>
    public enum Art
    {
        [Description("Mit Beschreibung")] Beschrieben = 1,
        [Display(Description = "Aus Display")] Angezeigt = 2,
        [XmlEnum("xml-name")] Xml = 3,
        Nackt = 4,
    }

    [Theory]
    [InlineData(Art.Beschrieben, "Mit Beschreibung")]
    [InlineData(Art.Angezeigt, "Aus Display")]
    [InlineData(Art.Xml, "xml-name")]
    [InlineData(Art.Nackt, "Nackt")]
    public void Description_falls_back_from_description_to_display_to_xml_to_name(Art Value, string Expected)
    {
        Assert.Equal(Expected, Value.GetEnumDescription());
    }

    [Fact]
    public void An_int_is_described_through_its_enum_type()
    {
        // The int 1 is resolved through typeof(Art) to Beschrieben, so its Description text is
        // expected.
        Assert.Equal("Mit Beschreibung", 1.GetEnumDescription(typeof(Art)));
    }

    [Theory]
    [InlineData("mit beschreibung", Art.Beschrieben)]  // description, any case
    [InlineData("NACKT", Art.Nackt)]                   // member name
    [InlineData("unbekannt", null)]                    // nothing matches: null, not the zero value
    public void Reading_back_tries_descriptions_then_names(string Text, Art? Expected)
    {
        // A null expectation shows that an unmatched text yields no value, not default(Art), which
        // is 0 and no member here.
        Assert.Equal(Expected, EnumFunctions.GetEnumFromDescription<Art>(Text));
    }
}
