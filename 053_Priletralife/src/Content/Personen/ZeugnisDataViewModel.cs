/*
 * Edits one certificate and its list of entries for the view, and copies them to and from the
 * Zeugnisse entity. ReadValues fills the properties and builds one entry view model per stored
 * entry. AddEintrag, RemoveEintrag and ClearEintraege then change that list in memory only.
 * WriteValues copies back only the values that differ, and when any entry has changes or was
 * removed, WriteEintraege adds, updates or marks rows in the entity's entry collection. Removed
 * stored entries wait in a private list until that write, and the next ReadValues empties it.
 */
using DevExpress.Data.Filtering;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.Doku;
using Priletra.life.Content.Doku.Interfaces;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Extensions.ValueTypes;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Priletra.life.Content.Personen;

public class ZeugnisDataViewModel : Doku.EntryBaseDataItemViewModel<Zeugnisse>
{
    /// <summary>
    /// Stored entries removed by RemoveEintrag, already carrying their deletion marks, kept so
    /// WriteEintraege can write them even though they are no longer in Eintraege.
    /// </summary>
    List<ZeugnisEintragViewModel> GelöschteEinträge = [];

    /// <summary>
    /// Takes its categories from the grandparent view model; the page constructor below leaves
    /// Parent null, so date changes are then reported to no one.
    /// </summary>
    public ZeugnisDataViewModel(ZeugnisViewModel parent, Zeugnisse Item)
        : base(Item, parent.Parent.Categories)
    {
        Parent = parent;
    }

    public ZeugnisDataViewModel(ZeugnisPageViewModel parent, Zeugnisse Item)
        : base(Item, parent.Categories) { }


    public override DokuDataType DataType => DokuDataType.EntryBase;

    public string Zeugnisname
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }
    public DateTime? Ausstellungsdatum
    {
        get { return GetValue<DateTime?>(); }
        // Passes AusstellungsdatumChanged with the value, so the parent certificate view model
        // hears about each new issue date.
        set { SetValue(value, AusstellungsdatumChanged); }
    }
    public string Bemerkungen
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }
    public int TeilnahmeverlaufID
    {
        get { return GetValue<int>(); }
        set { SetValue(value); }
    }
    public int? InstitutID
    {
        get { return GetValue<int?>(); }
        set { SetValue(value); }
    }
    public long ID
    {
        get { return GetValue<long>(); }
        set { SetValue(value); }
    }
    public string Eigenschaften
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }
    public string InstitutAnzeigename
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }

    public ObservableCollection<ZeugnisEintragViewModel> Eintraege
    {
        get { return GetValue<ObservableCollection<ZeugnisEintragViewModel>>(); }
        set
        {
            SetValue(value);
        }
    }

    public string Ausstellungsdaten => GetAusstellungsdaten();

    public ZeugnisViewModel Parent { get => GetValue<ZeugnisViewModel>(); private set => SetValue(value); }

    public Visibility BemerkungenVisibility
    {
        get { return GetValue<Visibility>(); }
        set { SetValue(value); }
    }

    #region ReadValues()
    public override void ReadValues(Zeugnisse Item)
    {
        base.ReadValues(Item);
        Zeugnisname = Item.Zeugnisname;
        Ausstellungsdatum = Item.Ausstellungsdatum;
        Bemerkungen = Item.Bemerkungen;
        // Only null hides the remarks; an empty string still counts as present and stays visible.
        BemerkungenVisibility = Bemerkungen is null ? Visibility.Collapsed : Visibility.Visible;

        TeilnahmeverlaufID = Item.TeilnahmeverlaufID;
        InstitutID = Item.InstitutID;

        Institut = Item.Institut;
        ID = Item.ID;
        Eigenschaften = Item.Eigenschaften;

        // The list is rebuilt rather than merged, so any unsaved entry view models are dropped;
        // each entry gets the original items of AvailableTags, or null when there are none.
        Eintraege = new(Item.Eintraege.Select(x => new ZeugnisEintragViewModel(x, AvailableTags?.Select(y => y.OriginalItem).ToArray()!)));
        GelöschteEinträge.Clear();

        InstitutAnzeigename = Item.Institut?.Anzeigename;
    }

    public Kontakte Institut { get; set; }

    /// <summary>
    /// Picks the most complete sentence available: with both a date and an institute name it names
    /// both, with only a date it gives the date as dd.MM.yyyy, and with neither it reports that no
    /// information exists.
    /// </summary>
    string GetAusstellungsdaten()
    {
        if (Ausstellungsdatum.HasValue && InstitutAnzeigename is not null)
            return $"Das Zeugnis wurde am {Ausstellungsdatum:dd.MM.yyyy} von {InstitutAnzeigename} ausgestellt.";

        if (Ausstellungsdatum.HasValue)
            return $"Das Zeugnis wurde am {Ausstellungsdatum:dd.MM.yyyy} ausgestellt.";

        if (InstitutAnzeigename is not null)
            return $"Das Zeugnis wurde von " + InstitutAnzeigename + " ausgestellt.";

        return "Es liegen keine Information zur Ausstellung vor.";
    }

    #endregion


    #region WriteValues()
    public override void WriteValues(Zeugnisse Item)
    {
        base.WriteValues(Item);
        // Each property is assigned only when it differs, so an entity value that already matches
        // is left untouched.
        if (!Equals(ID, Item.ID))
        {
            Item.ID = ID;
        }
        if (!Equals(Zeugnisname, Item.Zeugnisname))
        {
            Item.Zeugnisname = Zeugnisname;
        }
        if (!Equals(Ausstellungsdatum, Item.Ausstellungsdatum))
        {
            Item.Ausstellungsdatum = Ausstellungsdatum;
        }
        if (!Equals(Bemerkungen, Item.Bemerkungen))
        {
            Item.Bemerkungen = Bemerkungen;
        }

        if (!Equals(TeilnahmeverlaufID, Item.TeilnahmeverlaufID))
        {
            Item.TeilnahmeverlaufID = TeilnahmeverlaufID;
        }
        if (!Equals(InstitutID, Item.InstitutID))
        {
            Item.InstitutID = InstitutID;
        }

        if (!Equals(Eigenschaften, Item.Eigenschaften))
        {
            Item.Eigenschaften = Eigenschaften;
        }

        // With no changed entries and nothing removed, the entity's entry collection is not
        // touched at all.
        if (Eintraege.Any(x => x.HasChanges) || GelöschteEinträge.Count > 0)
        {
            WriteEintraege(Item.Eintraege);
        }
    }

    /// <summary>
    /// Entries with ID zero get a new entity added to the collection; the rest are matched by ID
    /// with Single, which throws unless the collection holds exactly one row with that ID.
    /// </summary>
    private void WriteEintraege(ICollection<ZeugnisseEintraege> DbItemEintraege)
    {
        ZeugnisseEintraege dbEintrag;
        foreach (ZeugnisEintragViewModel eintrag in Eintraege.Where(x => x.HasChanges))
        {
            if (eintrag.ID == 0)
            {
                dbEintrag = new();
                DbItemEintraege.Add(dbEintrag);
            }
            else
            {
                dbEintrag = DbItemEintraege.Single(x => x.ID == eintrag.ID);
            }
            eintrag.WriteValues(dbEintrag);
        }

        // Removed entries are written to their matching rows so the deletion marks set in
        // RemoveEintrag reach the stored data; they are written even though HasChanges is not
        // checked here.
        foreach (ZeugnisEintragViewModel eintrag in GelöschteEinträge)
        {
            dbEintrag = DbItemEintraege.Single(x => x.ID == eintrag.ID);
            eintrag.WriteValues(dbEintrag);
        }
    }

    /// <summary>
    /// The new entry carries this certificate's ID and the template's subject, and HasChanges is
    /// set so WriteEintraege treats it as a new row to add.
    /// </summary>
    public void AddEintrag(ZeugnisseVorlagenEintraege VorlagenEintrag)
    {
        var viewModel = new ZeugnisEintragViewModel(new()
        {
            ZeugnisID = ID,
            FachID = VorlagenEintrag.FachID

        },
        AvailableTags?.Select(y => y.OriginalItem).ToArray())
        { HasChanges = true };

        Eintraege.Add(viewModel);
    }

    /// <summary>
    /// An entry with ID zero was never stored, so it is just dropped from the list; a stored one is
    /// stamped with the time, the user's acronym and the deleted flag, then queued for the next
    /// write.
    /// </summary>
    public void RemoveEintrag(ZeugnisEintragViewModel eintrag)
    {
        if (eintrag.ID != 0)
        {
            TechDatenType techDatenType = eintrag.TechDaten;
            techDatenType.GeloeschtDatum = DateTime.Now;
            techDatenType.GeloeschtUser = Identity.IdentityManager.User.Acronym;
            techDatenType.Geloescht = true;

            eintrag.HasChanges = true;
            GelöschteEinträge.Add(eintrag);

        }
        Eintraege.Remove(eintrag);
    }

    /// <summary>
    /// Unlike RemoveEintrag, this queues nothing, so stored entries cleared here get no deletion
    /// marks when the certificate is saved.
    /// </summary>
    public void ClearEintraege()
    {
        Eintraege.Clear();
    }

    private void AusstellungsdatumChanged()
    {
        Parent?.AusstellungsdatumChanged(Ausstellungsdatum);
    }

    #endregion
}
