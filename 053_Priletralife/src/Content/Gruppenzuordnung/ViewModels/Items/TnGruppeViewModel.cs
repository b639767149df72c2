/*
 * Represents one participant group row. ReadValues copies the ID, name and dynamic flag from a
 * Teilnehmerfilter and derives scope flags and a kind label from its Filterzuordnung entries.
 * Assignments are attached afterwards through AddAssignment, which keeps the full set for the
 * joined period text and the highest-ID entry for the single period. It then raises change
 * notifications for both. Nothing is written back to the entity.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Linq;

namespace Priletra.life.Content.Gruppenzuordnung.ViewModels.Items;

public class TnGruppeViewModel : SingleDbDataItemViewModel<Teilnehmerfilter>
{
    /// <summary>
    /// Holds the entry with the highest ID from the last set passed to AddAssignment, and is null
    /// until then.
    /// </summary>
    private TeilnehmerfilterReg? assignment;
    private TeilnehmerfilterReg[]? assignments;

    public TnGruppeViewModel()
    { }

    public TnGruppeViewModel(Teilnehmerfilter item)
    {
        ReadValues(item);
    }

    public override bool SupportsTechDaten => true;

    public int ID
    {
        get => GetValue<int>();
        set => SetValue(value);
    }

    public string Bezeichnung
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public bool IsDynamic
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }

    public bool IsGlobal
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }

    public bool IsMandant
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }

    public bool IsAuftrag
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }

    public bool IsStandort
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }

    public string Art
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public ZeitraumType? Zeitraum
    {
        // The value comes from the assignment chosen in AddAssignment, so it is null before that
        // call.
        get => assignment?.Zeitraum;
        set => SetValue(value);
    }

    /// <summary>
    /// Gives one line per assignment. Before AddAssignment the null set falls back to an empty
    /// array, which yields an empty string.
    /// </summary>
    public string Zeiträume => string.Join('\n', assignments?.Select(x => x.Zeitraum.ToString("unbegrenzt")) ??
                                                 Array.Empty<string>());

    public override void ReadValues(Teilnehmerfilter Item)
    {
        ID = Item.ID;
        Bezeichnung = Item.Bezeichnung;
        IsDynamic = Item.IstDynamischerFilter;
        IsAuftrag = Item.Filterzuordnung.Any(fz => fz.AuftragID != null);
        IsMandant = Item.Filterzuordnung.Any(fz => fz.MandantID != null);
        IsStandort = Item.Filterzuordnung.Any(fz => fz.StandortID != null);
        // A group with no Filterzuordnung entries counts as global, and several scope flags can be
        // true at once.
        IsGlobal = !Item.Filterzuordnung.Any();

        // Label precedence is Auftrag, then Standort, then Mandant. For example, a group with both
        // order and site entries is labelled as order-dependent.
        if (IsAuftrag)
            Art = "Auftragsabhängige Gruppen";
        else if (IsStandort)
            Art = "Standortabhängige Gruppen";
        else if (IsMandant)
            Art = "Mandantenabhängige Gruppen";
        else
            Art = "Mandantenübergreifende Gruppen";
    }

    /// <summary>
    /// The group row is shown only; nothing of it is written back.
    /// </summary>
    public override void WriteValues(Teilnehmerfilter Item) { }

    public void AddAssignment(TeilnehmerfilterReg[]? tnFilterReg)
    {
        // A null set leaves earlier assignments in place and raises no notification.
        if (tnFilterReg == null) return;

        // For example, IDs 3, 7 and 5 pick the entry with ID 7. An empty array gives null here, an
        // empty assignments set and an empty Zeiträume.
        assignment = tnFilterReg.OrderByDescending(x => x.ID).FirstOrDefault();
        assignments = tnFilterReg;

        Changed(nameof(Zeitraum), nameof(Zeiträume));
    }
}
