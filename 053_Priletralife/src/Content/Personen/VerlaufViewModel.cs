/*
 * Loads the given reports and their non-deleted entries with subjects, then builds the chart
 * points and a per-report secondary filter for a progression chart. LoadData sets a busy state,
 * awaits the load, and then either initializes the view items or sets a hint text. The report
 * filter items receive SelectionChanged as their change callback.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Extensions;
using Priletra.life.data.EntityClasses;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Personen;

class VerlaufViewModel : DiagramViewModelBase
{
    public VerlaufViewModel(long[] zeugnisIds) : base(zeugnisIds)
    {
    }

    public override async void LoadData()
    {
        SetBusy("Daten für den Verlauf werden geladen...");
        await LoadDataAsync();
        HinweisVisibility = (SecondFilterArray.Length > 1).ToVisibilityReverse();

        // A progression needs at least two reports with a graded entry. For example, with one such
        // report only the hint text is set and no view items are built.
        if (SecondFilterArray.Length > 1)
            InitializeViewItems();
        else
            HinweisText = "Für die Darstellung in diesem Diagram müssen wenigstens zwei Zeugnisse mit je mindestens einem Eintrag mit Notenwert vorhanden sein.";

        ClearBusy();
    }

    private async Task LoadDataAsync()
    {
        await using var ds = ConnectionManager.NewDataContext(nameof(LoadDataAsync));
        var zeugnisse = await ds.Zeugnisse.Where(x => ZeugnisIds.Any(o => o == x.ID)).ToArrayAsync();

        var datum = await ds.ZeugnisseEintraege.Where(x => ZeugnisIds.Any(o => o == x.ZeugnisID) && x.TechDaten.Geloescht == false && x.Fach.TechDaten.Geloescht == false)
            .Include(x => x.Fach)
            .ToArrayAsync();

        // Only graded entries become chart points. An unnamed report is labelled by month/year; a
        // missing Ausstellungsdatum counts as DateTime.MinValue, as in the filter.
        Items = (from x in zeugnisse
                 from o in x.Eintraege
                 where o.Wertung.HasValue
                 select new VerlaufChartViewModel(new ZeugnisNoteModel(o.Zeugnis.Zeugnisname ?? $"{(o.Zeugnis.Ausstellungsdatum ?? default).Month}/{(o.Zeugnis.Ausstellungsdatum ?? default).Year}", o.Fach.Bezeichnung, o.Wertung.Value, o.Zeugnis.Ausstellungsdatum), o.Zeugnis.ID))
            .ToArray();

        // Only reports with at least one graded entry qualify. They are sorted by issue date, and
        // reports without a date come first, then by name.
        SecondFilterArray = zeugnisse.Where(x => x.Eintraege.Any(e => e.Wertung.HasValue)).OrderBy(x => x.Ausstellungsdatum).ThenBy(x => x.Zeugnisname).Select(x => new VerlaufZeugnisViewModel(x, SelectionChanged)).ToArray();
    }
}

class VerlaufZeugnisViewModel : SekundaryFilterViewModelBase
{
    public VerlaufZeugnisViewModel(Zeugnisse zeugnis, Action onShowInVerlaufChanged) : base(zeugnis.ID, zeugnis.ID, onShowInVerlaufChanged)
    {
        // A missing date becomes DateTime.MinValue, so an unnamed, undated report is shown as
        // "01/0001".
        Ausstellungsdatum = zeugnis.Ausstellungsdatum ?? default;
        // Unlike the chart labels, the month here is zero-padded, for example "03/2021" instead of
        // "3/2021".
        Anzeigename = zeugnis.Zeugnisname ?? Ausstellungsdatum.ToString("MM/yyyy");
    }

    public string Anzeigename { get; }

    public DateTime Ausstellungsdatum { get; }

    public string Tooltip
    {
        get
        {
            return $"Zeugnis: {Anzeigename}\nAusgestellt: {Ausstellungsdatum:MM/yyyy}";
        }
    }
}

class ZeugnisFachViewModel : SekundaryFilterViewModelBase
{
    /// <summary>
    /// The report ID goes to the base as the first key and the subject ID as the second.
    /// </summary>
    public ZeugnisFachViewModel(long ZeugnisId, ZeugnisseFaecher item, Action onSelectionChanged) : base(ZeugnisId, item.ID, onSelectionChanged)
    {
        Bezeichnung = item.Bezeichnung;
    }

    public string Bezeichnung
    {
        get;
    }

    public double? Durchschnitt
    {
        get => GetValue<double?>();
        set => SetValue(value);
    }

    public string DurchschnittText
    {
        // The text has two decimals, for example 2.5 gives "2.50". A null average gives null,
        // which leaves the tooltip's average blank.
        get => Durchschnitt?.ToString("F2");
    }

    public string Tooltip
    {
        get
        {
            return $"Fach: {Bezeichnung}\nDurchschnitt: {DurchschnittText}";
        }
    }
}
