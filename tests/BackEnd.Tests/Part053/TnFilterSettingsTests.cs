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

        Assert.Equal((3, 17, false, (int?)null), (read.Filter, read.Gruppe, read.Reha, read.Standort));
        Assert.True(read.Migration);
        Assert.Equal([Teilnahmestatus.Teilnahmezustimmung], read.Status.Select(x => x.Value));
    }

    [Fact]
    public void Leavers_without_a_stored_filter_get_their_default_which_is_kept()
    {
        var settings = new TnFilterSettings { CurrentMode = PersonenFilterMode.Abgänger };

        var first = settings.GetCurrentSettings();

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

        Assert.Empty(current.Status);
        Assert.Empty(settings.FilterSettings);
    }
}
