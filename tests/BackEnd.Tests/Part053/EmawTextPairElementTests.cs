using Priletra.life;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// The rows of an EMAW message (TextPairElement): EmawData.ParseData shows the message's
/// "verfahrenszweig" as a name and the value read through the property, whether or not it is set.
/// </summary>
public class EmawTextPairElementTests
{
    private sealed class Daten
    {
        public string verfahrenszweig { get; set; }
        public int[] Werte { get; set; } = { 7, 8 };
    }

    [Fact]
    public void A_message_without_a_verfahrenszweig_shows_an_empty_value()
    {
        var row = new TextPairElement("verfahrenszweig", new Daten(), nameof(Daten.verfahrenszweig), (TextPairElement.StringValidate)null);

        Assert.Null(row.SecondString);
    }

    [Fact]
    public void An_element_of_an_int_array_is_shown_and_edited()
    {
        var daten = new Daten();
        var row = new TextPairElement("Wert", daten, nameof(Daten.Werte), (object)1);

        Assert.Equal("8", row.SecondString);
        row.SecondString = "9";
        Assert.Equal(new[] { 7, 9 }, daten.Werte);
    }
}
