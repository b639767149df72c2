/*
 * Edits one stage of a participation history. ReadValues copies the entity's fields into
 * change-notifying properties, and WriteValues hands each current value, the entity's value and a
 * setter to WriteValue. The parent history is kept so IstAktuell can compare this stage with its
 * sibling stages. Setting StandortId loads the matching company address into Standort
 * asynchronously from a fresh data context.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Personen.Teilnahme.ViewModels;

public class TeilnahmeAbschnittEditViewModel(Teilnahmeverlauf DbEntryTn, TeilnahmeverlaufsStufen DbEntry) : SingleDbDataItemViewModel<TeilnahmeverlaufsStufen>(DbEntry)
{
    private readonly Teilnahmeverlauf parentTn = DbEntryTn;

    public override void ReadValues(TeilnahmeverlaufsStufen DbEntry)
    {
        // A missing name stays null.
        Abschnittsname = DbEntry.GrundKeineStufe;
        Status = (Teilnahmestatus)DbEntry.Status;
        IstExtern = DbEntry.IstExtern;
        StandortId = DbEntry.StandortID;
        // Both Zeitraum values are wrapped in new instances here and again in WriteValues, so the
        // view model and the entity never share the same Zeitraum object.
        RealerZeitraum = new(DbEntry.RealerZeitraum);
        GeplanterZeitraum = new(DbEntry.GeplanterZeitraum);
        Bemerkungen = DbEntry.Bemerkungen;

        TechDaten = DbEntry.TechDaten;
    }

    public TechDatenType TechDaten
    {
        get => GetValue<TechDatenType>();
        set => SetValue(value);
    }

    public override void WriteValues(TeilnahmeverlaufsStufen Item)
    {
        WriteValue(Abschnittsname, Item.GrundKeineStufe, v => Item.GrundKeineStufe = v);
        WriteValue((int)Status, Item.Status, v => Item.Status = v);
        WriteValue(IstExtern, Item.IstExtern, v => Item.IstExtern = v);
        WriteValue(StandortId, Item.StandortID, v => Item.StandortID = v);
        WriteValue(RealerZeitraum, Item.RealerZeitraum, v => Item.RealerZeitraum = new(v));
        WriteValue(GeplanterZeitraum, Item.GeplanterZeitraum, v => Item.GeplanterZeitraum = new(v));
        WriteValue(Bemerkungen, Item.Bemerkungen, v => Item.Bemerkungen = v);

        WriteTechDaten(Item.TechDaten, TechDaten);
    }

    public override bool SupportsTechDaten => true;

    public string? Abschnittsname
    {
        get => GetValue<string?>();
        set => SetValue(value);
    }

    public Teilnahmestatus Status
    {
        get => GetValue<Teilnahmestatus>();
        set => SetValue(value);
    }

    public bool IstExtern
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }

    /// <summary>
    /// Among the parent's non-deleted stages that have started (no real start, or a real start on
    /// or before today), stages still running sort first, then those with the later real start, the
    /// earlier real end, the later planned start and the earlier planned end. Example: A ended last
    /// month and B has no end, so B is the current stage. If no stage has started, the non-deleted
    /// stage with the lowest real start is used instead.
    /// </summary>
    public bool IstAktuell => parentTn.Qualifizierungsstufen
        .Where(x => !x.TechDaten.Geloescht
            && (x.RealerZeitraum.Von is null || x.RealerZeitraum.Von.Value <= DateTime.Now.Date))
        .OrderByDescending(x => x.RealerZeitraum.Bis is null || x.RealerZeitraum.Bis.Value >= DateTime.Now.Date)
        .ThenByDescending(x => x.RealerZeitraum.Von)
        .ThenBy(x => x.RealerZeitraum.Bis)
        .ThenByDescending(x => x.GeplanterZeitraum.Von)
        .ThenBy(x => x.GeplanterZeitraum.Bis)
        .Take(1)
        .Concat(parentTn.Qualifizierungsstufen
            .Where(x => !x.TechDaten.Geloescht)
            .OrderBy(x => x.RealerZeitraum.Von)
            .Take(1))
        .FirstOrDefault()
        == OriginalItem;

    public FirmenAdressen? Standort
    {
        get => GetValue<FirmenAdressen?>();
        private set => SetValue(value);
    }

    private int? loadedStandortId = null;

    public int? StandortId
    {
        get => GetValue<int?>();
        set => SetValue(value, StandortChanged);
    }

    /// <summary>
    /// Runs after StandortId, RealerZeitraum or GeplanterZeitraum changes; it returns early unless
    /// StandortId differs from the id last loaded.
    /// </summary>
    private async void StandortChanged()
    {
        if (StandortId is null) { Standort = null; return; }
        if (loadedStandortId == StandortId) return;

        loadedStandortId = StandortId;
        // Captures the id so the catch block can tell whether a newer change has replaced
        // loadedStandortId during the await.
        var requestedId = loadedStandortId;
        try
        {
#pragma warning disable CS8602
            await using var ct1 = ConnectionManager.NewDataContext("StandortChanged");
            // SingleAsync throws when no address has this ID, which sends control to the catch
            // block.
            Standort = await ct1.FirmenAdressen.AsNoTracking().SingleAsync(x => x.ID == requestedId);
#pragma warning restore CS8602
        }
        catch
        {
            // The load state is reset only if no newer request has taken over; the exception is
            // rethrown in either case.
            if (loadedStandortId == requestedId)
            {
                loadedStandortId = null;
                Standort = null;
            }
            throw;
        }
    }

    public ZeitraumType RealerZeitraum
    {
        get => GetValue<ZeitraumType>();
        set => SetValue(value, StandortChanged);
    }

    public ZeitraumType GeplanterZeitraum
    {
        get => GetValue<ZeitraumType>();
        set => SetValue(value, StandortChanged);
    }

    public string? Bemerkungen
    {
        get => GetValue<string?>();
        set => SetValue(value);
    }
}
