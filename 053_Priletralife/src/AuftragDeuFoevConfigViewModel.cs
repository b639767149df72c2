/*
 * Holds the editable configuration of one AuftraegeInGeDaten record for the view: enum-typed
 * course settings, dates, a lesson total, a list of lesson-time rows and a teaching-materials
 * list. ReadValues fills the properties from an entity, and WriteValues copies them back.
 * ApplyInGeDaten keeps the loaded entity and then reads it. Each lesson-time row gets this object
 * as its IStundenzahlChanged callback, so a row can call WochenStundenChanged to refresh the
 * computed weekly total. PreparePrintData takes a snapshot of the current state for printing.
 */
using System.Collections.ObjectModel;
using Priletra.life.data;
using Priletra.life.Content.Auftrag;
using Priletra.life.UiServices.WpfConverter;
using Raldero.bamf.inge;
using Raldero.Components.BaseClasses;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Infrastructure.DataClasses;
using Raldero.Infrastructure.Messages;

namespace Priletra.life;

public class AuftragDeuFövConfigViewModel : SingleDbDataItemViewModel<data.EntityClasses.AuftraegeInGeDaten>, IStundenzahlChanged
{
    /// <summary>
    /// Creates the row list and the materials list up front, so Clear and ReadValues can use
    /// Unterrichtszeiten without a null check.
    /// </summary>
    public AuftragDeuFövConfigViewModel()
    {
        Unterrichtszeiten = new ObservableCollection<AuftragUnterrichtszeitViewModel<DeuFövKursformen>>();
        Lehrmittel = new LehrmittelViewModel();
    }

    public ObservableCollection<AuftragUnterrichtszeitViewModel<DeuFövKursformen>> Unterrichtszeiten
    {
        get { return GetValue<ObservableCollection<AuftragUnterrichtszeitViewModel<DeuFövKursformen>>>(); }
        set { SetValue(value); }
    }

    public DeuFövKursarten? Kursart
    {
        get { return GetValue<DeuFövKursarten?>(); }
        set { SetValue(value); }
    }

    public DeuFövKursausprägungen? Kursausprägung
    {
        get { return GetValue<DeuFövKursausprägungen?>(); }
        set { SetValue(value); }
    }

    public DateTime? Meldedatum
    {
        get { return GetValue<DateTime?>(); }
        set { SetValue(value); }
    }

    public double? UeGesamt
    {
        get { return GetValue<double?>(); }
        set { SetValue(value); }
    }

    public DateTime? Prüfungstag
    {
        get { return GetValue<DateTime?>(); }
        set { SetValue(value); }
    }

    public LehrmittelViewModel Lehrmittel
    {
        get { return GetValue<LehrmittelViewModel>(); }
        set { SetValue(value); }
    }

    /// <summary>
    /// Computed on each read from the rows' Stundenzahl, with a missing value counted as 0: rows of
    /// 2, null and 3 give 5. The value is not stored, so a bound view only sees a new total after
    /// WochenStundenChanged raises the notification.
    /// </summary>
    public int Wochenstunden => Unterrichtszeiten?.Sum(x => x.Stundenzahl ?? 0) ?? 0;

    public void WochenStundenChanged()
    {
        RaisePropertyChanged(nameof(Wochenstunden));
    }

    public override bool SupportsTechDaten => false;

    public override void ReadValues(data.EntityClasses.AuftraegeInGeDaten Item)
    {
        // Clearing first keeps rows from a previously shown record out of the list, even when Item
        // turns out to be null.
        Clear();

        ((NavigationAwareDataViewModelBase)Lehrmittel).LoadData((LoadEventMessage?)null);
        
        if (Item is null)
        {
            return;
        }

        // The stored int values are cast to the enum types, and a null column stays null.
        Kursart = Item.Kursart.HasValue ? (DeuFövKursarten?)Item.Kursart.Value : null;
        Kursausprägung = Item.Kursausprägung.HasValue ? (DeuFövKursausprägungen?)Item.Kursausprägung.Value : null;
        Meldedatum = Item.Meldedatum;
        UeGesamt = Item.UeGesamt;
        Prüfungstag = Item.Prüfungstag;
        if (!string.IsNullOrEmpty(Item.Eigenschaften)) DeserializeProperties();

        foreach (var utzi in Item.Unterrichtszeiten)
        {
            // Each row wraps its own entity and gets this view model as parent, so later changes
            // to its hours can call back into WochenStundenChanged.
            Unterrichtszeiten.Add(new AuftragUnterrichtszeitViewModel<DeuFövKursformen>(utzi, this));
        }

        // Raised after all rows are in place, so the view recomputes the total from the new list.
        WochenStundenChanged();
    }

    public override void WriteValues(data.EntityClasses.AuftraegeInGeDaten Item)
    {
        // Each field is assigned only when it differs from the entity's value, so an unchanged
        // value is not written back. The enums go back as their int values, and null as null.
        if (!Equals(Item.Kursart, (int?)Kursart)) Item.Kursart = (int?)Kursart;
        if (!Equals(Item.Kursausprägung, (int?)Kursausprägung)) Item.Kursausprägung = (int?)Kursausprägung;
        if (!Equals(Item.Meldedatum, Meldedatum)) Item.Meldedatum = Meldedatum;
        if (!Equals(Item.UeGesamt, UeGesamt)) Item.UeGesamt = UeGesamt;
        if (!Equals(Item.Prüfungstag, Prüfungstag)) Item.Prüfungstag = Prüfungstag;
        SerializeProperties();

        // Each row writes into the entity it was read from, not into Item.
        foreach (var utzi in Unterrichtszeiten)
        {
            utzi.WriteValues(utzi.OriginalItem);
        }
    }

    private void SerializeProperties()
    {
    }
    private void DeserializeProperties()
    {
    }

    internal void ApplyInGeDaten(data.EntityClasses.AuftraegeInGeDaten LoadedData)
    {
        // Keeps the loaded entity as OriginalItem and then fills the properties from that same
        // object.
        OriginalItem = LoadedData;
        ReadValues(OriginalItem);
    }

    internal void Clear()
    {
        Unterrichtszeiten.Clear();
    }

    internal Priletra.life.Content.Auftrag.DeuFövConfigPrintModel PreparePrintData()
    {
        // The collection expressions copy the current rows and materials into new arrays, so later
        // list changes do not alter the print model. The arrays still hold the same view model
        // instances.
        return new(
            (int?)Kursart, (int?)Kursausprägung,
            Wochenstunden, [.. Unterrichtszeiten],
            [.. Lehrmittel.Items]
        );
    }
}
