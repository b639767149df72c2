/*
 * Checks TnFilterSettings, which keeps one stored filter per person kind and hands out the current
 * kind's filter through GetCurrentSettings. Each test serializes the settings to XML and back with
 * XmlSerializer, then checks what survives.
 */
using System.Xml.Serialization;
using Priletra.life;
using Raldero.Types.Enums;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// The participant list's filter: stored per person type as XML (Settings.TnFilterSettings) and
/// read back by TnFilterListe through GetCurrentSettings.
/// </summary>
public class TnFilterSettingsTests
{
    /// <summary>
    /// Serializes to a string and reads it back, so only what XmlSerializer writes survives.
    /// </summary>
    private static TnFilterSettings RoundTrip(TnFilterSettings settings)
    {
        var serializer = new XmlSerializer(typeof(TnFilterSettings));
        using var writer = new StringWriter();
        serializer.Serialize(writer, settings);
        using var reader = new StringReader(writer.ToString());
        return (TnFilterSettings)serializer.Deserialize(reader)!;
    }

    [Fact]
    public void A_stored_filter_is_read_back_for_its_person_type()
    {
        var settings = new TnFilterSettings { CurrentMode = PersonenFilterMode.Teilnehmer };
        var stored = settings.GetCurrentSettings();
        stored.Filter = 3;
        stored.Gruppe = 17;
        stored.Reha = false;
        stored.Status = [new TnFilterSettings.StatusFilterSetting { Value = Teilnahmestatus.Teilnahmezustimmung }];

        var read = RoundTrip(settings).GetCurrentSettings();

        // Standort was never set and reads back as null. Migration was never set either, yet it
        // comes back true.
        Assert.Equal((3, 17, false, (int?)null), (read.Filter, read.Gruppe, read.Reha, read.Standort));
        Assert.True(read.Migration);
        Assert.Equal([Teilnahmestatus.Teilnahmezustimmung], read.Status.Select(x => x.Value));
    }

    // the code names the kinds also Tn, Fall/Faelle and Mitglied (links, group pages and the lists set them): each is its
    // kind, with the filter stored for it, as the lists' checks (TeilnehmerFilter.IsFälle, IsMitglieder) compare
    [Theory]
    [InlineData(PersonenFilterMode.Tn, PersonenFilterMode.Teilnehmer)]
    [InlineData(PersonenFilterMode.Fall, PersonenFilterMode.Fälle)]
    [InlineData(PersonenFilterMode.Mitglied, PersonenFilterMode.Mitglieder)]
    public void A_person_kind_set_under_its_other_name_is_that_kind_with_its_stored_filter(PersonenFilterMode OtherName, PersonenFilterMode Kind)
    {
        var settings = new TnFilterSettings { CurrentMode = Kind };
        settings.GetCurrentSettings().Filter = 2;
        // Switching to the other name after storing a filter must not start a second entry. The
        // round trip yields the main kind and the single stored filter.
        settings.CurrentMode = OtherName;

        var read = RoundTrip(settings);

        Assert.Equal(Kind, read.CurrentMode);
        Assert.Equal(2, read.GetCurrentSettings().Filter);
        Assert.Single(read.FilterSettings);
    }

    [Fact]
    public void Leavers_without_a_stored_filter_get_their_default_which_is_kept()
    {
        var settings = new TnFilterSettings { CurrentMode = PersonenFilterMode.Abgänger };

        var first = settings.GetCurrentSettings();

        // Leavers get a created filter with RefnrID 12 and the consent status. It is stored on the
        // first call and returned again as the same object.
        Assert.Equal(12, first.RefnrID);
        Assert.Equal([Teilnahmestatus.Teilnahmezustimmung], first.Status.Select(x => x.Value));
        Assert.Same(first, Assert.Single(settings.FilterSettings));
        Assert.Same(first, settings.GetCurrentSettings());
    }

    [Fact]
    public void The_all_persons_filter_is_not_stored_and_has_no_status()
    {
        var settings = new TnFilterSettings { CurrentMode = PersonenFilterMode.Alle };

        var current = settings.GetCurrentSettings();

        // For all persons, a filter is handed out but never added to FilterSettings, and it has no
        // status.
        Assert.Empty(current.Status);
        Assert.Empty(settings.FilterSettings);
    }
}
