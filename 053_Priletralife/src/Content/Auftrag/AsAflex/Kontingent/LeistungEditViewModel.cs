/*
 * Edits a service entry whose duration is shown as a time of day on today's date. Reading turns
 * the stored minutes into that time. Each later change is rounded to five minutes and written back
 * to the Leistung as minutes. Group handling is not supported and throws.
 */
using Raldero.Components.Extensions;
using System.Collections.ObjectModel;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent;

public class LeistungEditViewModel : Doku.Leistungserfassung.LeistungEditBaseViewModel<Doku.Leistungserfassung.LeistungBaseViewModel, Doku.Leistungserfassung.AsaFlexLeistungGroupViewModel>
{
    public LeistungEditViewModel(Doku.Leistungserfassung.LeistungBaseViewModel item, ProduktViewModel[] produkte) : base(item)
    {
        ReadDauer(item);
        Produkte = produkte;
    }

    public ProduktViewModel[] Produkte { get; }

    private void ReadDauer(Doku.Leistungserfassung.LeistungBaseViewModel item)
    {
        var baseDate = DateTime.Now.Date;
        // A new entry (Id 0) defaults to 5 minutes through the setter, so the default is also
        // rounded and written to Leistung.
        if (item.Id == 0)
        {
            DauerDateTime = baseDate.AddMinutes(5);
            return;
        }

        if (item.DauerMinuten == null)
        {
            return;
        }

        // Existing durations use SetValue with the name, which skips OnDauerDateTimeChanged, so
        // loading neither rounds nor writes back.
        SetValue(baseDate.AddMinutes(item.DauerMinuten.Value), nameof(DauerDateTime));
    }

    private void WriteDauer()
    {
        Leistung.DauerEinheit = Raldero.Types.Enums.AufwandEinheiten.Minuten;
        // Only the time part counts: 01:25 gives 85 minutes, so durations stay below one day.
        Leistung.DauerWert = (DauerDateTime - DauerDateTime.Date).TotalMinutes;
    }

    public DateTime DauerDateTime
    {
        get => GetValue<DateTime>();
        set => SetValue(value, OnDauerDateTimeChanged);
    }

    private void OnDauerDateTimeChanged()
    {
        // Setting by name avoids running this callback again. Only then is the rounded value
        // written.
        SetValue(RoundToNearestFiveMinutes(DauerDateTime), nameof(DauerDateTime));
        WriteDauer();
    }

    private DateTime RoundToNearestFiveMinutes(DateTime dateTime)
    {
        int totalMinutes = dateTime.Hour * 60 + dateTime.Minute;
        // 07:13 is 433 minutes, 433 / 5.0 is 86.6, which rounds to 87 and gives 435, so 07:15. An
        // integer divided by 5.0 never ends in .5, so there is no midpoint case.
        int roundedMinutes = (int)(Math.Round(totalMinutes / 5.0)) * 5;

        // 23:58 rounds up to 1440 minutes; the hour is clamped to 23 and the minute becomes 0,
        // giving 23:00.
        int adjustedHour = Math.Min(23, roundedMinutes / 60);
        int adjustedMinute = roundedMinutes % 60;

        return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, adjustedHour, adjustedMinute, 0);
    }

    public override ObservableCollection<Doku.Leistungserfassung.AsaFlexLeistungGroupViewModel> Gruppen
    {
        // Both accessors throw NotSupportedException.
        get => throw new NotSupportedException();
        set => throw new NotSupportedException();
    }
}
