using Priletra.life;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// The eM@w mailbox shows the replies under a message in the order of their kind: a registration first, then an
/// entry report, other messages, and the exit report last (ArtSort). The mailbox's view model itself needs WindowsBase.
/// </summary>
public class EmawPostfachTests
{
    [Theory]
    [InlineData("Anmeldung Kontakt", 5)]
    [InlineData("Anmeldung", 4)]
    [InlineData("Eintrittsmeldung", 3)]
    [InlineData("Rückmeldung", 2)]
    [InlineData("Austrittsmeldung", 1)]
    public void Message_kinds_sort_entry_before_exit(string Art, int Rank)
    {
        Assert.Equal(Rank, emawPostfachPageBaseViewModel.ArtSort(Art));
    }

    /// <summary>
    /// The selected message's attachments are buttons named by ReadableBezeichnung: a stored file name of the
    /// customer number, date, time and counter reads as its kind and customer number; one without a name as a
    /// document of its type.
    /// </summary>
    [Fact]
    public void An_attachment_button_names_the_kind_and_customer_of_its_file()
    {
        Assert.Equal("Eintritt-K123456789.pdf", new EmawAnlagen { Bezeichnung = "K123456789-20250303-101500-001-Eintritt.pdf" }.ReadableBezeichnung);
        Assert.Equal("Dokument.pdf", new EmawAnlagen { DokumentTyp = "PDF" }.ReadableBezeichnung);
    }
}
