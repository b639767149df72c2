/*
 * Edit model for one certificate template and its entries. ReadValues rebuilds all state from the
 * entity: the name, ID, client ID, a fresh TechDaten copy and one child view model per entry,
 * after clearing both the entry list and the pending-deletion list. WriteValues pushes the name
 * and client ID back only when they differ, copies TechDaten, and then writes only the entries
 * whose HasChanges is set. Removed entries are only remembered in DeletedEintraege, and
 * WriteValues does not delete their rows.
 */
using Raldero.Components.BaseClasses;

using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Priletra.life.Options;

public class ZeugnisConfigVorlageViewModel(ZeugnisseVorlagen dbItem) : SingleDbDataItemViewModel<ZeugnisseVorlagen>(dbItem)
{
    [Required(AllowEmptyStrings = false, ErrorMessage = "Die Bezeichnung darf nicht leer sein.")]
    public string Bezeichnung
    {
        get => this.GetValue<string>(nameof(Bezeichnung));
        set => this.SetValue(value, nameof(Bezeichnung));
    }

    public int Id
    {
        get => this.GetValue<int>(nameof(Id));
        set => this.SetValue(value, nameof(Id));
    }

    public int? MandantId
    {
        get => this.GetValue<int?>(nameof(MandantId));
        set => this.SetValue(value, nameof(MandantId));
    }

    public ObservableCollection<ZeugnisConfigVorlageEintragViewModel> Eintraege { get; } = [];
    public List<ZeugnisConfigVorlageEintragViewModel> DeletedEintraege = [];

    public TechDatenType TechDaten
    {
        get => this.GetValue<TechDatenType>(nameof(TechDaten));
        set => this.SetValue(value, nameof(TechDaten));
    }

    public override void ReadValues(ZeugnisseVorlagen Item)
    {
        this.Bezeichnung = Item.Bezeichnung;
        this.Id = Item.ID;
        this.TechDaten = new TechDatenType();
        this.WriteTechDaten(this.TechDaten, Item.TechDaten);
        this.MandantId = Item.MandantID;
        this.Eintraege.Clear();
        this.DeletedEintraege.Clear();
        foreach (var eintrag in Item.Eintraege.Select(x => new ZeugnisConfigVorlageEintragViewModel(x)))
        {
            Eintraege.Add(eintrag);
        }
    }

    public override void WriteValues(ZeugnisseVorlagen Item)
    {
        if (!Bezeichnung.Equals(Item.Bezeichnung)) Item.Bezeichnung = Bezeichnung;
        if (!MandantId.Equals(Item.MandantID)) Item.MandantID = MandantId;
        this.WriteTechDaten(Item.TechDaten, this.TechDaten);
        this.WriteEintraege(Item.Eintraege);
    }

    private void WriteEintraege(ICollection<ZeugnisseVorlagenEintraege> DbItemEintraege)
    {
        var changedEintraege = this.Eintraege.Where(x => x.HasChanges);
        ZeugnisseVorlagenEintraege dbEintrag;
        foreach (var eintrag in changedEintraege)
        {
            // An ID of 0 marks an entry that was never stored, so a new entity is attached to the
            // collection. Otherwise the existing entity with that ID is looked up, and Single
            // throws if the collection holds none or more than one.
            if (eintrag.ID == 0)
            {
                dbEintrag = new ZeugnisseVorlagenEintraege();
                DbItemEintraege.Add(dbEintrag);
            }
            else
            {
                dbEintrag = DbItemEintraege.Single(x => x.ID == eintrag.ID);
            }
            eintrag.WriteValues(dbEintrag);
        }
    }


    public override bool SupportsTechDaten => true;
    public void AddEintrag()
    {
        // A new entry takes the template's current Id, which is 0 while the template itself is
        // unsaved.
        Eintraege.Add(new ZeugnisConfigVorlageEintragViewModel(new ZeugnisseVorlagenEintraege { ZeugnisvorlageID = this.Id }));
    }

    public void RemoveEintrag(ZeugnisConfigVorlageEintragViewModel eintrag)
    {
        this.Eintraege.Remove(eintrag);
        // Entries with ID 0 were never stored, so they are dropped without being queued for
        // deletion.
        if (eintrag.ID != 0)
        {
            this.DeletedEintraege.Add(eintrag);
        }
    }
}
