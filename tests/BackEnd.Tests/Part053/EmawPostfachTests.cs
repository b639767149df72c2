using System.Globalization;
using Priletra.life;
using Priletra.life.emawUi;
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

    /// <summary>
    /// A message's notes are stored as text with dd.MM.yyyy dates and processing stamps (EreignisBemerkung) and read
    /// back alike whatever the culture of the machine.
    /// </summary>
    [Fact]
    public void Stored_notes_read_their_dates_under_any_culture()
    {
        var id = Guid.NewGuid();
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("en-US");
        try
        {
            var note = Assert.Single(EreignisBemerkung.Parse($"<- 13.05.2025 - Eintritt[{id}] (Verarbeitet am 14.05.2025 09:30 von ABC, am 20.05.2025 10:00 von XYZ): \r\nBitte prüfen\u001d"));
            Assert.Equal((new DateTime(2025, 5, 13), id, "Bitte prüfen"), (note.EreignisDatum, note.EreignisID, note.Bemerkungen));
            Assert.Equal(new[] { (new DateTime(2025, 5, 14, 9, 30, 0), "ABC"), (new DateTime(2025, 5, 20, 10, 0, 0), "XYZ") }, note.Verarbeitet.Select(x => (x.Item1, x.Item2)));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }
}
