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
}
