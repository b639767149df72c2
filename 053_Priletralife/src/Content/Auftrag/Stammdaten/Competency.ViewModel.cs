/*
 * Wraps one AufträgeKompetenzen entity as a bindable item. ReadValues copies the entity's fields
 * into properties, and WriteValues copies back only the fields that differ. Changing
 * BasiskompetenzId loads the base competency's name into OriginalBezeichnung. Changing Reihenfolge
 * through its setter hands the old value to the shared list's CorrectOrder, so the other items are
 * renumbered. CorrectOrder and CorrectOrderAbs set the number without that callback and are used
 * by the list while it renumbers.
 */
using System;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Auftrag.Stammdaten;

public class CompetencyViewModel : SingleDbDataItemViewModel<AufträgeKompetenzen>
{
    public CompetencyViewModel(ConfigurationViewModel Configuration, AufträgeKompetenzen DbItem) : base(DbItem)
    {
        Config = Configuration;
    }

    public ConfigurationViewModel Config { get => GetValue<ConfigurationViewModel>(); private set => SetValue(value); }

    public int Id { get => GetValue<int>(); set => SetValue(value); }

    public int AuftragId { get => GetValue<int>(); set => SetValue(value); }

    public int BasiskompetenzId { get => GetValue<int>(); set => SetValue(value, BasiskompetenzIdChanged); }
    private async void BasiskompetenzIdChanged()
    {
        await using var db = ConnectionManager.NewDataContext(nameof(BasiskompetenzIdChanged));
        // Runs on every BasiskompetenzId change with its own data context. SingleAsync throws
        // unless exactly one row matches the ID.
        OriginalBezeichnung = await db.Kompetenzen.AsNoTracking().Where(x => x.ID == BasiskompetenzId).Select(x => x.Bezeichnung).SingleAsync();
    }

    public int Reihenfolge { get => GetValue<int>(); set => SetValue(value, OrderChanged); }
    /// <summary>
    /// Receives the previous value. A value of 0 means the item had no number yet, which
    /// CorrectOrder treats as an insertion.
    /// </summary>
    private void OrderChanged(int OldValue)
    {
        Config.CompetencyConfig.CorrectOrder(this, OldValue);
    }

    public string? IndividuelleBezeichnung { get => GetValue<string>(); set => SetValue(value); }
    public string? OriginalBezeichnung { get => GetValue<string>(); private set => SetValue(value); }
    public bool LuvEmaw { get => GetValue<bool>(); set => SetValue(value); }
    public bool LuvNichtEmaw { get => GetValue<bool>(); set => SetValue(value); }
    public bool ZieleKompetenzen { get => GetValue<bool>(); set => SetValue(value); }
    public bool Einträge { get => GetValue<bool>(); set => SetValue(value); }
    public TechDatenType TechDaten { get => GetValue<TechDatenType>(); set => SetValue(value); }

    public override void ReadValues(AufträgeKompetenzen Item)
    {
        if (Item is null) throw new ArgumentNullException();
        Id = Item.ID;
        AuftragId = Item.AuftragID;
        BasiskompetenzId = Item.KompetenzID;
        IndividuelleBezeichnung = Item.IndividuelleBezeichnung;
        LuvEmaw = Item.LuvEmaw;
        LuvNichtEmaw = Item.LuvNichtEmaw;
        ZieleKompetenzen = Item.ZieleKompetenzen;
        Einträge = Item.Einträge;
        // Set without the OrderChanged callback that the Reihenfolge setter passes, so reading
        // stored values is not handled as a move.
        SetValue(Item.Reihenfolge, nameof(Reihenfolge));
        // TechDaten is held as a new TechDatenType built from the entity's TechDaten, and
        // WriteValues passes it back through WriteTechDaten.
        TechDaten = new(Item.TechDaten);
    }

    public override void WriteValues(AufträgeKompetenzen Item)
    {
        if (Item is null) throw new ArgumentNullException();
        // Id and AuftragId are never written back. Every other field is assigned only when its
        // value differs.
        if (!Equals(BasiskompetenzId, Item.KompetenzID)) Item.KompetenzID = BasiskompetenzId;
        if (string.CompareOrdinal(IndividuelleBezeichnung, Item.IndividuelleBezeichnung) != 0) Item.IndividuelleBezeichnung = IndividuelleBezeichnung;
        if (!Equals(LuvEmaw, Item.LuvEmaw)) Item.LuvEmaw = LuvEmaw;
        if (!Equals(LuvNichtEmaw, Item.LuvNichtEmaw)) Item.LuvNichtEmaw = LuvNichtEmaw;
        if (!Equals(ZieleKompetenzen, Item.ZieleKompetenzen)) Item.ZieleKompetenzen = ZieleKompetenzen;
        if (!Equals(Einträge, Item.Einträge)) Item.Einträge = Einträge;
        if (!Equals(Reihenfolge, Item.Reihenfolge)) Item.Reihenfolge = Reihenfolge;
        WriteTechDaten(Item.TechDaten, TechDaten);
    }

    public override bool SupportsTechDaten => true;

    /// <summary>
    /// Both variants call SetValue directly instead of the Reihenfolge setter, so they don't
    /// trigger OrderChanged while the list renumbers.
    /// </summary>
    public void CorrectOrder(int Delta) => SetValue(Reihenfolge + Delta, nameof(Reihenfolge));

    public void CorrectOrderAbs(int NewValue) => SetValue(NewValue, nameof(Reihenfolge));
}
