/*
 * Wraps a DeBeVUsers entity as an editable view model. ReadValues copies the user id, user name,
 * password and technical data into the properties, and WriteValues copies them back onto an
 * entity. Property storage comes from the base class through GetValue and SetValue, as do the
 * WriteValue and WriteTechDaten helpers.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Sicherheit.Benutzer.ViewModels;

public class DeBeVUserViewModel : SingleDbDataItemViewModel<DeBeVUsers>
{
    public DeBeVUserViewModel(DeBeVUsers dbItem) : base(dbItem)
    {
    }

    #region Properties

    public int UserId
    {
        get => this.GetValue<int>();
        set => this.SetValue(value);
    }

    public string Username
    {
        get => this.GetValue<string>();
        set => this.SetValue(value);
    }

    public string Password
    {
        get => this.GetValue<string>();
        set => this.SetValue(value);
    }

    public TechDatenType Techdaten
    {
        get => this.GetValue<TechDatenType>();
        set => this.SetValue(value);
    }

    #endregion

    #region Methoden

    public override void ReadValues(DeBeVUsers Item)
    {
        this.UserId = Item.UserID;
        this.Username = Item.Username;
        this.Password = Item.Password;
        // A new TechDatenType is created on every read, so the helper fills an object owned by
        // this view model and not the entity's own TechDaten instance.
        this.Techdaten = new TechDatenType();
        this.WriteTechDaten(this.Techdaten, Item.TechDaten);
    }

    public override void WriteValues(DeBeVUsers Item)
    {
        this.WriteValue(this.UserId, Item.UserID, (v) => Item.UserID = v);
        this.WriteValue(this.Username, Item.Username, (v) => Item.Username = v);
        this.WriteValue(this.Password, Item.Password, (v) => Item.Password = v);
        // The entity's TechDaten is passed first here, which is the reverse of the argument order
        // in ReadValues.
        this.WriteTechDaten(Item.TechDaten, this.Techdaten);
    }

    /// <summary>
    /// Set to true to match the TechDaten copying done in both ReadValues and WriteValues.
    /// </summary>
    public override bool SupportsTechDaten => true;

    #endregion
}
