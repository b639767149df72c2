/*
 * Tests how typed settings objects are read from and written to a JSON text column through
 * PropertyManager. Reading parses the text into the typed class. Writing merges the typed values
 * into the stored text, so keys the class does not know survive. Subclass items and enum
 * conditions must keep their concrete type and value across a write followed by a read.
 */
using System.Text.Json;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Enums;
using Raldero.Types.Enums;

namespace BackEnd.Tests.Part050;

public class PropertyManagerTests
{
    [Fact]
    public void EnhancedPropsAreReadFromEigenschaftenAndWrittenBackMerged()
    {
        // The stored text mixes known flags with a key the typed class lacks, and the write must
        // keep that key.
        var produkt = new Produkte { Eigenschaften = "{\"IsSbbEnabled\":true,\"Altwert\":{\"a\":1},\"RespectUnknownValues\":1}" };

        var props = produkt.EnhancedProps;
        Assert.True(props.IsSbbEnabled);
        Assert.False(props.IsSufEnabled);

        props.IsSbbEnabled = false;
        props.IsSufEnabled = true;
        // This writes the merged JSON back into Eigenschaften; the final assertion shows that
        // EnhancedProps then follows the new text.
        PropertyManager.SetPropertyString(produkt, props);

        using var json = JsonDocument.Parse(produkt.Eigenschaften);
        Assert.False(json.RootElement.GetProperty("IsSbbEnabled").GetBoolean());
        Assert.True(json.RootElement.GetProperty("IsSufEnabled").GetBoolean());
        // keys the typed settings do not know stay in the column
        Assert.Equal(1, json.RootElement.GetProperty("Altwert").GetProperty("a").GetInt32());
        // the cached settings follow the changed text
        Assert.True(produkt.EnhancedProps.IsSufEnabled);
    }

    /// <summary>
    /// Null, empty and a text of NUL characters all read as no stored settings, so only the new
    /// value is written. An existing text keeps its other keys, and the known key is replaced in
    /// its place.
    /// </summary>
    [Theory]
    [InlineData(null, "{\"SourceDocumentId\":7}")]
    [InlineData("", "{\"SourceDocumentId\":7}")]
    [InlineData("\0\0", "{\"SourceDocumentId\":7}")]
    [InlineData("{\"x\":{\"p\":1},\"SourceDocumentId\":2}", "{\"x\":{\"p\":1},\"SourceDocumentId\":7}")]
    public void WritingMergesIntoTheStoredText(string stored, string expected)
    {
        var props = PropertyManager.GetEnhancedProperties<ReportEnhancedProperties>(stored);
        props.SourceDocumentId = 7;

        Assert.Equal(expected, PropertyManager.GetPropertyString(props));
    }

    [Fact]
    public void BillingItemsKeepTheirKindThroughTheStoredText()
    {
        // The acronym is a process-wide static, so it is set only when no other test has set it
        // yet.
        CommonValueTypeBase.UserAcronym ??= "ABC";
        var props = new TnEnhancedProperties { Abrechnungselemente = [new TnEnhancedProperties.BgsItem { Bezeichnung = "B" }, new TnEnhancedProperties.AvgsItem { Ziel = "Z" }] };

        // The list is typed by its base class, so the JSON must record each item's concrete type
        // for the round trip to restore it.
        var back = PropertyManager.GetEnhancedProperties<TnEnhancedProperties>(PropertyManager.GetPropertyString(props));

        Assert.Equal("B", Assert.IsType<TnEnhancedProperties.BgsItem>(back.Abrechnungselemente[0]).Bezeichnung);
        Assert.Equal("Z", Assert.IsType<TnEnhancedProperties.AvgsItem>(back.Abrechnungselemente[1]).Ziel);
    }

    [Fact]
    public void SelectionConditionKeepsItsValueThroughTheStoredText()
    {
        CommonValueTypeBase.UserAcronym ??= "ABC";
        var bedingung = new TnEnhancedProperties.AbrechnungItemBase.EnumBedingung
        {
            SelectedItem = TnEnhancedProperties.AbrechnungItemBase.EnumBedingung.EnumList.Single(x => x.EnumType == typeof(Geschlecht)),
            Value = Geschlecht.Weiblich
        };
        var props = new TnEnhancedProperties { Abrechnungselemente = [new TnEnhancedProperties.BgsItem { Bedingungen = [bedingung] }] };

        var back = PropertyManager.GetEnhancedProperties<TnEnhancedProperties>(PropertyManager.GetPropertyString(props));

        var geladen = Assert.IsType<TnEnhancedProperties.AbrechnungItemBase.EnumBedingung>(back.Abrechnungselemente[0].Bedingungen[0]);
        Assert.Equal(Geschlecht.Weiblich, geladen.Value);
        Assert.Equal("Geschlecht", geladen.SelectedItem.Name);
    }

    [Fact]
    public void ConditionEnumListsShowDisplayThenDisplay2ThenMemberName()
    {
        // Looks up the display text the condition list gives one value of one enum type. Single
        // fails if the type or the value is listed more than once.
        string Name(Type type, Enum value) =>
            TnEnhancedProperties.AbrechnungItemBase.EnumBedingung.EnumList.Single(x => x.EnumType == type).Values.Single(x => x.Key.Equals(value)).Value;

        Assert.Equal("Offene Handelsgesellschaft", Name(typeof(Gesellschaftsform), Gesellschaftsform.OHG));
        Assert.Equal("weiblich", Name(typeof(Geschlecht), Geschlecht.Weiblich));
        Assert.Equal("TeilzeitVormittags", Name(typeof(ArbeitszeitForm), ArbeitszeitForm.TeilzeitVormittags));
        // a value with alias names (Bvb = BvB) is listed once
        Assert.NotNull(Name(typeof(Auftragstyp), Auftragstyp.BvB));
    }
}
