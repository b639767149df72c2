/*
 * Wraps one AsaAbrechnungen billing record as bindable properties. ReadValues copies the entity's
 * fields in and turns its integer Status into an AsaAbrechnungState. WriteValues copies them back,
 * assigning only the fields that differ. OrderDisplayText and Tn are not part of that round trip:
 * ApplyOrderDetails sets OrderDisplayText from an order, and the second constructor supplies the
 * participant view models in Tn.
 */
using seltania.controls;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;


namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent;

public class AsaAbrechnungViewModel : SingleDbDataItemViewModel<AsaAbrechnungen>
{
    public AsaAbrechnungViewModel(AsaAbrechnungen item) : base(item)
    {
    }

    /// <summary>
    /// Tn is assigned only here, after the single-argument constructor has run; instances made with
    /// the other constructor get no Tn from this class.
    /// </summary>
    public AsaAbrechnungViewModel(AsaAbrechnungen item, AsaAbrechnungTnViewModel[] tn) : this(item)
    {
        Tn = tn;
    }

    /// <summary>
    /// Neither ReadValues nor WriteValues touches this text; it comes only from ApplyOrderDetails,
    /// so it is never saved to the entity.
    /// </summary>
    public string OrderDisplayText
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public int AuftragId
    {
        get => GetValue<int>();
        set => SetValue(value);
    }

    public string Eigenschaften
    {
        get => GetValue<string>();
        set => SetValue(value);
    }


    public Guid Id
    {
        get => GetValue<Guid>();
        set => SetValue(value);
    }


    public bool IsEmawAktiv
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }


    public string Maßnahmejahr
    {
        get => GetValue<string>();
        set => SetValue(value);
    }


    public DateTime MonthDateTime
    {
        get => GetValue<DateTime>();
        set => SetValue(value);
    }


    /// <summary>
    /// Both values are derived from MonthDateTime; a billing month in March gives Month 3 and that
    /// date's year as Year.
    /// </summary>
    public int Month => MonthDateTime.Month;
    public int Year => MonthDateTime.Year;
    

    public AsaAbrechnungState Status
    {
        get => GetValue<AsaAbrechnungState>();
        set => SetValue(value);
    }


    public decimal? SufHours
    {
        get => GetValue<decimal?>();
        set => SetValue(value);
    }
    

    public TechDatenType TechDaten
    {
        get => GetValue<TechDatenType>();
        set => SetValue(value);
    }

    public AsaAbrechnungTnViewModel[] Tn
    {
        get => GetValue<AsaAbrechnungTnViewModel[]>();
        set => SetValue(value);
    }

    public override void ReadValues(AsaAbrechnungen Item)
    {
        // A null item returns at once, so every property keeps the value it had before.
        if (Item == null)
        {
            return;
        }

        Id = Item.Id;
        AuftragId = Item.AuftragId;
        Eigenschaften = Item.Eigenschaften;
        IsEmawAktiv = Item.IsEmawAktiv;
        Maßnahmejahr = Item.Maßnahmejahr;
        MonthDateTime = Item.Monat;
        // The entity stores the state as an int; WriteValues casts it back with (int)Status.
        Status = (AsaAbrechnungState)Item.Status;
        SufHours = Item.SufStunden;

        // A fresh TechDatenType is created on each read, so the view model does not hold the
        // entity's own TechDaten instance. WriteTechDaten then fills it from the entity, with the
        // target as the first argument.
        TechDaten = new TechDatenType();
        WriteTechDaten(TechDaten, Item.TechDaten);

    }

    public override void WriteValues(AsaAbrechnungen Item)
    {
        // Each field is assigned only when it differs from the entity's value, so unchanged fields
        // are left as they are on the entity.
        if (!object.Equals(Id, Item.Id)) Item.Id = Id;
        if (!object.Equals(AuftragId, Item.AuftragId)) Item.AuftragId = AuftragId;
        if (!object.Equals(Eigenschaften, Item.Eigenschaften)) Item.Eigenschaften = Eigenschaften;
        if (!object.Equals(IsEmawAktiv, Item.IsEmawAktiv)) Item.IsEmawAktiv = IsEmawAktiv;
        if (!object.Equals(Maßnahmejahr, Item.Maßnahmejahr)) Item.Maßnahmejahr = Maßnahmejahr;
        if (!object.Equals(MonthDateTime, Item.Monat)) Item.Monat = MonthDateTime;
        if (!object.Equals((int)Status, Item.Status)) Item.Status = (int)Status;
        if (!object.Equals(SufHours, Item.SufStunden)) Item.SufStunden = SufHours;
        // The argument order is reversed from ReadValues, so TechDaten now flows from the view
        // model into the entity's instance.
        WriteTechDaten(Item.TechDaten, TechDaten);
    }

    /// <summary>
    /// Tells the base class that this record type carries TechDaten.
    /// </summary>
    public override bool SupportsTechDaten => true;


    public void ApplyOrderDetails(Auftraege order)
    {
        OrderDisplayText = order.Anzeigename;
    }

    

}
