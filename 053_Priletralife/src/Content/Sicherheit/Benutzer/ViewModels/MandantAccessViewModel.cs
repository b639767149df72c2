/*
 * Wraps a MandantAccess entity as an editable view model. The entity holds a user id, a Mandant
 * id, a validity period, an admin flag and remarks. ReadValues copies these into properties and
 * builds a ZeitraumTypeViewModel for the period. It passes GültigkeitChanged to that child view
 * model as a callback, which rebuilds GültigkeitDisplayText. WriteValues assigns a field back only
 * when it differs and hands the period to the child view model. MandantAnzeigename is set only by
 * the second constructor and is never read from or written to the entity.
 */
using System;
using Priletra.life.Content.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Sicherheit.Benutzer.ViewModels;

public class MandantAccessViewModel : SingleDbDataItemViewModel<MandantAccess>
{
    public MandantAccessViewModel(MandantAccess dbItem) : base(dbItem)
    {
    }

    /// <summary>
    /// Same as the one-argument constructor, but it also stores the given display name after the
    /// base constructor has run.
    /// </summary>
    public MandantAccessViewModel(MandantAccess dbItem, string MandantName) : base(dbItem)
    {
        this.MandantAnzeigename = MandantName;
    }

    #region Properties

    public int Id
    {
        get => this.GetValue<int>();
        set => this.SetValue(value);
    }

    public int MandantId
    {
        get => this.GetValue<int>();
        set => this.SetValue(value);
    }

    public string MandantAnzeigename
    {
        get => this.GetValue<string>();
        set => this.SetValue(value);
    }

    public ZeitraumTypeViewModel Gültigkeit
    {
        get => this.GetValue<ZeitraumTypeViewModel>();
        set => this.SetValue(value);
    }

    public bool IsAdmin
    {
        get => this.GetValue<bool>();
        set => this.SetValue(value);
    }

    public string Bemerkungen
    {
        get => this.GetValue<string>();
        set => this.SetValue(value);
    }

    public int UserId
    {
        get => this.GetValue<int>();
        set => this.SetValue(value);
    }

    public TechDatenType Techdaten
    {
        get => this.GetValue<TechDatenType>();
        set => this.SetValue(value);
    }

    public string GültigkeitDisplayText
    {
        get => this.GetValue<string>();
        set => this.SetValue(value);
    }

    #endregion

    #region Methoden

    public override void ReadValues(MandantAccess Item)
    {
        this.Id = Item.ID;
        this.MandantId = Item.MandantID;
        this.Gültigkeit = new ZeitraumTypeViewModel(Item.Gültigkeit, this.GültigkeitChanged);
        // This call must come after the assignment above, because GültigkeitChanged returns early
        // while Gültigkeit is null. It is made directly so the text matches the loaded period
        // right away.
        this.GültigkeitChanged();
        this.IsAdmin = Item.IsAdmin;
        this.Bemerkungen = Item.Bemerkungen;
        this.UserId = Item.UserID;
        this.Techdaten = new TechDatenType();
        this.WriteTechDaten(this.Techdaten, Item.TechDaten);
    }

    /// <summary>
    /// Id is not written back, so the entity's ID stays as it is.
    /// </summary>
    public override void WriteValues(MandantAccess Item)
    {
        // A field is assigned only when object.Equals reports a difference. The int and bool
        // values are boxed for the comparison.
        if (!object.Equals(Item.MandantID, this.MandantId))
        {
            Item.MandantID = this.MandantId;
        }
        // The period is not compared here. The child view model writes it into the entity's
        // existing Gültigkeit object.
        this.Gültigkeit.WriteValues(Item.Gültigkeit);
        if (!object.Equals(Item.IsAdmin, this.IsAdmin))
        {
            Item.IsAdmin = this.IsAdmin;
        }
        if (!object.Equals(Item.Bemerkungen, this.Bemerkungen))
        {
            Item.Bemerkungen = this.Bemerkungen;
        }
        if (!object.Equals(Item.UserID, this.UserId))
        {
            Item.UserID = this.UserId;
        }
        this.WriteTechDaten(Item.TechDaten, this.Techdaten);
    }

    /// <summary>
    /// Picks one of four texts depending on which ends of the period are set. The dates are
    /// formatted with ToShortDateString, so the current culture decides their form.
    /// </summary>
    private void GültigkeitChanged()
    {
        if (this.Gültigkeit == null) return;
        
        if (this.Gültigkeit.Von.HasValue && this.Gültigkeit.Bis.HasValue)
        {
            this.GültigkeitDisplayText = $"Gültig von {this.Gültigkeit.Von.Value.ToShortDateString()} bis {this.Gültigkeit.Bis.Value.ToShortDateString()}";
        }
        else if (this.Gültigkeit.Von.HasValue) 
        {
            // The word is "ab" only for a start strictly after the current local time. Example: a
            // start at midnight today is already earlier than DateTime.Now, so the text reads
            // "Gültig seit".
            string adverb = (this.Gültigkeit.Von.Value > DateTime.Now) ? "ab" : "seit";
            this.GültigkeitDisplayText = $"Gültig {adverb} {this.Gültigkeit.Von.Value.ToShortDateString()}";
        }
        else if (this.Gültigkeit.Bis.HasValue)
        {
            this.GültigkeitDisplayText = $"Gültig bis {this.Gültigkeit.Bis.Value.ToShortDateString()}";
        }
        else
        {
            this.GültigkeitDisplayText = "Unbegrenzt gültig";
        }
    }

    public override bool SupportsTechDaten => true;

    #endregion
}
