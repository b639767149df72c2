/*
 * Wraps one template-entry entity for editing. ReadValues copies ID, FachID, ZeugnisvorlageID and
 * the Fach navigation into the view model's properties. WriteValues copies back only the two
 * foreign keys, and assigns each entity property only when its value differs. ID and Fach are not
 * written back, so changing only the Fach object does not reach the entity.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components.BaseClasses;
using Raldero.Components.UI;

namespace Priletra.life.Options;

public class ZeugnisConfigVorlageEintragViewModel(ZeugnisseVorlagenEintraege dbItem) : SingleDbDataItemViewModel<ZeugnisseVorlagenEintraege>(dbItem)
{
    public int ID
    {
        get => this.GetValue<int>(nameof(ID));
        set => this.SetValue(value, nameof(ID));
    }

    public int FachID
    {
        get => this.GetValue<int>(nameof(FachID));
        set => this.SetValue(value, nameof(FachID));
    }

    public ZeugnisseFaecher Fach
    {
        get => this.GetValue<ZeugnisseFaecher>(nameof(Fach));
        set => this.SetValue(value, nameof(Fach));
    }

    public int ZeugnisvorlageID
    {
        get => this.GetValue<int>(nameof(ZeugnisvorlageID));
        set => this.SetValue(value, nameof(ZeugnisvorlageID));
    }

    public override void ReadValues(ZeugnisseVorlagenEintraege Item)
    {
        this.FachID = Item.FachID;
        this.ZeugnisvorlageID = Item.ZeugnisvorlageID;
        this.ID = Item.ID;
        this.Fach = Item.Fach;
    }

    public override void WriteValues(ZeugnisseVorlagenEintraege Item)
    {
        if (!this.ZeugnisvorlageID.Equals(Item.ZeugnisvorlageID))
        {
            Item.ZeugnisvorlageID = this.ZeugnisvorlageID;
        }

        if (!this.FachID.Equals(Item.FachID))
        {
            Item.FachID = this.FachID;
        }
    }

    /// <summary>
    /// Entries carry no TechDaten block of their own, unlike the parent template view model.
    /// </summary>
    public override bool SupportsTechDaten => false;
}
