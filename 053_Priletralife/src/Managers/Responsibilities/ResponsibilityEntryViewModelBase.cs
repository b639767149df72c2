/*
 * Wraps one responsibility entity in observable properties. ReadValues copies the entity's fields
 * in, WriteValues copies back only the fields that differ, and both recompute IsExpired. Assigning
 * Type keeps ZuständigkeitId and DisplayName in step, and assigning LinkedResponsibility points
 * its Parent back at this entry.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.openQcat.Enumerations;
using Raldero.Types.Enums;
using Priletra.life.Managers.Cases;

namespace Priletra.life.Managers.Responsibilities;

public abstract class ResponsibilityEntryViewModelBase<TResponsibilityType> : SingleDbDataItemViewModel<TResponsibilityType>
    where TResponsibilityType : ZustaendigkeitenBase
{
    /// <summary>
    /// Type is assigned after the base constructor, so TypeChanged sets ZuständigkeitId to the
    /// given type's ID. The type must not be null, because TypeChanged reads Type.ID.
    /// </summary>
    public ResponsibilityEntryViewModelBase(TResponsibilityType item, ResponsibilityTypeViewModel type,
        IAddressableData linkedResponsibility) : base(item)
    {
        Type = type;
        LinkedResponsibility = linkedResponsibility;
    }

    #region Id

    public int Id
    {
        get { return GetValue<int>(); }
        set { SetValue(value); }
    }

    #endregion

    #region DisplayName

    /// <summary>
    /// Falls back to the type's name when Bezeichnung is null, empty or whitespace; for example "
    /// " shows the type name. The result is null when neither is set.
    /// </summary>
    public virtual string DisplayName => !string.IsNullOrWhiteSpace(Bezeichnung) ? Bezeichnung : Type?.DisplayName;

    public virtual string NullText => "Keine Zuständigkeit";

    public virtual string NullTextDetails => "(Es wurde kein Mitarbeiter angegeben)";

    #endregion

    #region Type

    public ResponsibilityTypeViewModel Type
    {
        get { return GetValue<ResponsibilityTypeViewModel>(); }
        set { SetValue(value, TypeChanged); }
    }

    /// <summary>
    /// Keeps ZuständigkeitId equal to the chosen type's ID, so WriteValues stores the selected
    /// type.
    /// </summary>
    private void TypeChanged()
    {
        ZuständigkeitId = Type.ID;
        RaisePropertyChanged(nameof(DisplayName));
    }

    #endregion

    #region LinkedResponsibility

    public IAddressableData LinkedResponsibility
    {
        get { return GetValue<IAddressableData>(); }
        set
        {
            // Sets the back-reference before storing the value, and only when it differs. A
            // replaced previous value keeps its old Parent.
            if (value != null && value.Parent != this) value.Parent = this;

            SetValue(value);
        }
    }

    #endregion

    #region Bezeichnung

    public string Bezeichnung
    {
        get { return GetValue<string>(); }
        set { SetValue(value, () => RaisePropertyChanged(nameof(DisplayName))); }
    }

    #endregion

    public int? InstitutionId
    {
        get { return GetValue<int?>(); }
        set { SetValue(value); }
    }

    public int? KontaktId
    {
        get { return GetValue<int?>(); }
        set { SetValue(value); }
    }

    public int ZuständigkeitId
    {
        get { return GetValue<int>(); }
        // Changed only by ReadValues or through the Type setter.
        private set { SetValue(value); }
    }

    public int? GruppeId
    {
        get { return GetValue<int?>(); }
        set { SetValue(value); }
    }

    public int? MitarbeiterId
    {
        get { return GetValue<int?>(); }
        set { SetValue(value); }
    }

    public int? AuftragKursNetVeranstaltungId
    {
        get { return GetValue<int?>(); }
        set { SetValue(value); }
    }

    #region KursNetRolle

    public AnsprechpartnerRollen? KursNetRolle
    {
        get { return GetValue<AnsprechpartnerRollen?>(); }
        set { SetValue(value); }
    }

    #endregion

    #region Zeitraum

    public ZeitraumType Zeitraum
    {
        get { return GetValue<ZeitraumType>(); }
        set { SetValue(value); }
    }

    #endregion

    #region Status

    public ResponsibilityState Status
    {
        get { return GetValue<ResponsibilityState>(); }
        set { SetValue(value, StatusChanged); }
    }

    public bool IsActive
    {
        get => Status == ResponsibilityState.Active;
        // Any Status other than Active reads as false, and setting false always stores Inactive.
        set => Status = value ? ResponsibilityState.Active : ResponsibilityState.Inactive;
    }

    public string IsActiveText => "Diese Zuständigkeit ist " + (IsActive ? "aktiviert" : "deaktiviert") + ".";

    /// <summary>
    /// IsExpired is not recomputed here; that happens only in ReadValues and WriteValues.
    /// </summary>
    private void StatusChanged()
    {
        RaisePropertiesChanged(nameof(IsActive), nameof(IsActiveText));
    }

    #endregion

    #region IsExpired

    public bool IsExpired
    {
        get { return GetValue<bool>(); }
        set { SetValue(value); }
    }

    #endregion

    #region TechDaten

    public TechDatenType TechDaten
    {
        get { return GetValue<TechDatenType>(); }
        set { SetValue(value); }
    }

    public override bool SupportsTechDaten => true;

    #endregion

    public override void ReadValues(TResponsibilityType Item)
    {
        // A null entity leaves every property unchanged.
        if (Item == null) return;
        Id = Item.ID;
        Bezeichnung = Item.Bezeichnung;
        InstitutionId = Item.InstitutionID;
        KontaktId = Item.KontaktID;
        ZuständigkeitId = Item.ZustaendigkeitID;
        GruppeId = Item.GruppeID;
        MitarbeiterId = Item.MitarbeiterID;
        AuftragKursNetVeranstaltungId = Item.AuftragKursNetVeranstaltungID;
        KursNetRolle = (AnsprechpartnerRollen?)Item.KursNetRolle;
        // The entity's Zeitraum is wrapped in a new ZeitraumType instance for this view model.
        Zeitraum = new ZeitraumType(Item.Zeitraum);
        Status = (ResponsibilityState)Item.Status;
        // Runs after Status and Zeitraum are read, because it uses both.
        EvaluateExpiration();
        TechDaten = new TechDatenType();
        WriteTechDaten(TechDaten, Item.TechDaten);
    }

    /// <summary>
    /// Unlike ReadValues there is no null guard, so a null Item throws. Each field is assigned only
    /// when it differs from the current value.
    /// </summary>
    public override void WriteValues(TResponsibilityType Item)
    {
        if (!Equals(Item.Bezeichnung, Bezeichnung)) Item.Bezeichnung = Bezeichnung;
        if (!Equals(Item.InstitutionID, InstitutionId)) Item.InstitutionID = InstitutionId;
        if (!Equals(Item.KontaktID, KontaktId)) Item.KontaktID = KontaktId;
        if (!Equals(Item.ZustaendigkeitID, ZuständigkeitId)) Item.ZustaendigkeitID = ZuständigkeitId;
        if (!Equals(Item.GruppeID, GruppeId)) Item.GruppeID = GruppeId;
        if (!Equals(Item.MitarbeiterID, MitarbeiterId)) Item.MitarbeiterID = MitarbeiterId;
        if (!Equals(Item.AuftragKursNetVeranstaltungID, AuftragKursNetVeranstaltungId))
            Item.AuftragKursNetVeranstaltungID = AuftragKursNetVeranstaltungId;
        // The enum is compared and stored as a nullable int to match the entity's column.
        if (!Equals(Item.KursNetRolle, (int?)KursNetRolle))
            Item.KursNetRolle = (int?)KursNetRolle;
        // The entity gets a new ZeitraumType instance rather than the view model's object.
        if (!Equals(Item.Zeitraum, Zeitraum)) Item.Zeitraum = new ZeitraumType(Zeitraum);
        if (!Equals(Item.Status, (int)Status)) Item.Status = (int)Status;
        EvaluateExpiration();
        WriteTechDaten(Item.TechDaten, TechDaten);
    }


    #region Helper

    /// <summary>
    /// An entry is expired when it is Inactive or when it has a Zeitraum that does not contain the
    /// current time. For example, an Active entry whose range ended yesterday is expired, while an
    /// Active entry with a null Zeitraum is not.
    /// </summary>
    private void EvaluateExpiration()
    {
        IsExpired = (Status == ResponsibilityState.Inactive) ||
                    (Zeitraum != null && !Zeitraum.Contains(DateTime.Now));
    }

    #endregion
}
