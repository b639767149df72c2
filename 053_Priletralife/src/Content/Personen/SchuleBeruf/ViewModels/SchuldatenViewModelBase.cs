/*
 * Common editable view model for a school record of any SchuldatenBase type. ReadValues loads
 * entity fields into properties kept by the base class, WriteValues writes only the differing ones
 * back, and both finish with ResetChangeTracker. Several setters pass a handler to SetValue that
 * recomputes one derived value, such as a Visibility or the status text. The constructors run all
 * of these once through SetDefaultValues.
 */
using System;
using System.Windows;
using Priletra.life.data.EntityClasses;
using Priletra.life.Content.Personen.SchuleBeruf.Models;
using Priletra.life.Global;
using Raldero.Components.Extensions;
using Raldero.Infrastructure;
using Raldero.Types.Enums;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Personen.SchuleBeruf.ViewModels;

public abstract class SchuldatenViewModelBase<T>
    : SingleDbDataItemViewModel<T>, Models.ISchuldaten
    where T : SchuldatenBase
{
    #region constructors

    /// <summary>
    /// SetDefaultValues is virtual, so in a derived class this call already runs the derived
    /// override before the derived constructor body starts.
    /// </summary>
    public SchuldatenViewModelBase()
    {
        SetDefaultValues();
    }


    public SchuldatenViewModelBase(T DbItem)
        : base(DbItem)
    {
        SetDefaultValues();
    }

    #endregion

    #region members


    public override bool SupportsTechDaten => true;



    public string Bezeichnung
    {
        get => base.GetValue<string>();
        set => base.SetValue(value);
    }



    public int ID
    {
        get => base.GetValue<int>();
        set => base.SetValue(value);
    }


    public int SchuldatenTeilnehmerID
    {
        get => base.GetValue<int>();
        set => base.SetValue(value);
    }


    public DateTime? Abschlussdatum
    {
        get => base.GetValue<DateTime?>();
        set => base.SetValue(value, OnAbschlussdatumChanged);
    }


    public bool IstAktuell
    {
        get => base.GetValue<bool>();
        set => base.SetValue(value, OnIstAktuellChanged);
    }


    public bool IstNichtAktuell
    {
        get => base.GetValue<bool>();
        private set => base.SetValue(value);
    }


    public string Bemerkungen
    {
        get => base.GetValue<string>();
        set => base.SetValue(value, OnBemerkungenChanged);
    }


    public AusbildungenStatus Status
    {
        get => base.GetValue<AusbildungenStatus>();
        set => base.SetValue(value, OnStatusChanged);
    }


    public string StatusDisplayText
    {
        get => base.GetValue<string>();
        private set => base.SetValue(value);
    }


    public int? SchulabschlussID
    {
        get => base.GetValue<int?>();
        set => base.SetValue(value);
    }


    public string SchulabschlussBezeichnung
    {
        get => base.GetValue<string>();
        set => base.SetValue(value, OnSchulabschlussBezeichnungChanged);
    }


    public int? InstitutID
    {
        get => base.GetValue<int?>();
        set => base.SetValue(value);
    }


    public KontaktViewModel Institut
    {
        get => base.GetValue<KontaktViewModel>();
        set => base.SetValue(value, OnInstitutChanged);
    }


    /// <summary>
    /// Zeitraum has no change handler, so ZeitraumDisplayText only follows it when
    /// RefreshZeitraumDisplayText is called, as SetDefaultValues does.
    /// </summary>
    public data.ValueTypeClasses.ZeitraumType Zeitraum
    {
        get => base.GetValue<data.ValueTypeClasses.ZeitraumType>();
        set => base.SetValue(value);
    }


    public string ZeitraumDisplayText
    {
        get => base.GetValue<string>();
        private set => base.SetValue(value);
    }


    public data.ValueTypeClasses.TechDatenType TechDaten
    {
        get => base.GetValue<data.ValueTypeClasses.TechDatenType>();
        set => base.SetValue(value);
    }



    public Visibility InstitutVisibility
    {
        get => base.GetValue<Visibility>();
        private set => base.SetValue(value);
    }


    public Visibility BemerkungenVisibility
    {
        get => base.GetValue<Visibility>();
        private set => base.SetValue(value);
    }


    public Visibility SchulabschlussVisibility
    {
        get => base.GetValue<Visibility>();
        private set => base.SetValue(value);
    }


    public Visibility AbschlussdatumVisibility
    {
        get => base.GetValue<Visibility>();
        private set => base.SetValue(value);
    }


    public Visibility IstAktuellVisibility
    {
        get => base.GetValue<Visibility>();
        private set => base.SetValue(value);
    }


    public Visibility IstNichtAktuellVisibility
    {
        get => base.GetValue<Visibility>();
        private set => base.SetValue(value);
    }

    #endregion

    #region public methods

    /// <summary>
    /// The order matters for the derived flags. InstitutID is set before Institut, and
    /// SchulabschlussID before SchulabschlussBezeichnung, because the handlers of the latter
    /// compute visibility from the IDs. ResetChangeTracker runs last so the reset covers every
    /// assignment above.
    /// </summary>
    public override void ReadValues(T Item)
    {
        ID = Item.ID;
        Bemerkungen = Item.Bemerkungen;
        SchulabschlussID = Item.SchulabschlussID;
        Abschlussdatum = Item.Abschlussdatum;
        Bemerkungen = Item.Bemerkungen;
        Bezeichnung = Item.Bezeichnung;
        InstitutID = Item.InstitutID;
        // An Institut view model is created only when InstitutID has a value; a null InstitutID
        // leaves Institut null.
        Institut = !InstitutID.HasValue ? null : new KontaktViewModel(Item.Institut);
        IstAktuell = Item.IstAktuell;
        SchulabschlussBezeichnung = Item.Schulabschluss != null
            ? Item.Schulabschluss.Bezeichnung
            : string.Empty;
        SchulabschlussID = Item.SchulabschlussID;
        // The entity stores Status as an int, which is cast to AusbildungenStatus here and back to
        // int in WriteValues.
        Status = (AusbildungenStatus)Item.Status;
        Zeitraum = new data.ValueTypeClasses.ZeitraumType(Item.Zeitraum);
        // A fresh TechDaten object is filled from the entity's; WriteValues makes the mirrored
        // call with the entity's TechDaten as the first argument.
        TechDaten = new data.ValueTypeClasses.TechDatenType();
        WriteTechDaten(TechDaten, Item.TechDaten);
        ResetChangeTracker();
    }



    /// <summary>
    /// Each field is assigned only when it differs from the entity, so unchanged entity fields are
    /// left untouched. Zeitraum is written as a new ZeitraumType rather than the view model's own
    /// object.
    /// </summary>
    public override void WriteValues(T Item)
    {
        if (!Equals(Item.SchulabschlussID, SchulabschlussID))
        {
            Item.SchulabschlussID = SchulabschlussID;
        }

        if (!Equals(Item.Abschlussdatum, Abschlussdatum))
        {
            Item.Abschlussdatum = Abschlussdatum;
        }

        if (!Equals(Item.InstitutID, InstitutID))
        {
            Item.InstitutID = InstitutID;
        }

        if (!Equals(Item.IstAktuell, IstAktuell))
        {
            Item.IstAktuell = IstAktuell;
        }

        if (!Equals(Item.Status, Status))
        {
            Item.Status = (int)Status;
        }

        if (!string.Equals(Item.Bemerkungen, Bemerkungen))
        {
            Item.Bemerkungen = Bemerkungen;
        }

        if (!string.Equals(Item.Bezeichnung, Bezeichnung))
        {
            Item.Bezeichnung = Bezeichnung;
        }

        if (!Equals(Item.Zeitraum, Zeitraum))
        {
            Item.Zeitraum = new data.ValueTypeClasses.ZeitraumType(Zeitraum);
        }

        // TechDaten is passed every time, without the comparison used for the other fields.
        WriteTechDaten(Item.TechDaten, TechDaten);
        ResetChangeTracker();
    }



    public void OnStatusChanged(AusbildungenStatus oldValue)
    {
        RefreshStatusDisplayText();
    }


    public void OnInstitutChanged(KontaktViewModel oldValue)
    {
        RefreshInstitutVisibility();
    }


    public void OnBemerkungenChanged(string oldValue)
    {
        RefreshBemerkungenVisibility();
    }


    public void OnSchulabschlussBezeichnungChanged(string oldValue)
    {
        RefreshSchulabschlussVisibility();
    }


    public void OnAbschlussdatumChanged(DateTime? oldValue)
    {
        RefreshAbschlussdatumVisibility();
    }


    public void OnIstAktuellChanged(bool oldValue)
    {
        RefreshIstNichtAktuell();
    }


    /// <summary>
    /// Recomputes every derived value from the current properties. The override in
    /// SchuldatenWithKlasseViewModelBase calls this version first.
    /// </summary>
    protected virtual void SetDefaultValues()
    {
        RefreshStatusDisplayText();
        RefreshInstitutVisibility();
        RefreshBemerkungenVisibility();
        RefreshSchulabschlussVisibility();
        RefreshAbschlussdatumVisibility();
        RefreshIstNichtAktuell();
        RefreshZeitraumDisplayText();
    }



    /// <summary>
    /// Looks up the display name of the current Status through EnumHelper. It is called from the
    /// Status handler and from SetDefaultValues.
    /// </summary>
    public void RefreshStatusDisplayText()
    {
        StatusDisplayText = EnumHelper<AusbildungenStatus>.GetDisplayName(Status);
    }



    public void RefreshZeitraumDisplayText()
    {
        // A null Zeitraum gives a null display text instead of throwing.
        ZeitraumDisplayText = Zeitraum?.ToString();
    }


    #endregion

    #region private methods


    /// <summary>
    /// Keeps IstNichtAktuell as the negation of IstAktuell. For example, IstAktuell true gives
    /// IstNichtAktuell false and IstNichtAktuellVisibility Collapsed, while false gives Visible.
    /// </summary>
    private void RefreshIstNichtAktuell()
    {
        IstNichtAktuell = !IstAktuell;
        IstNichtAktuellVisibility = IstNichtAktuell ? Visibility.Visible : Visibility.Collapsed;
        IstAktuellVisibility = IstAktuell.ToVisibility();
    }


    private void RefreshInstitutVisibility()
    {
        // Null and 0 both count as no Institut. This runs from the Institut handler, so setting
        // InstitutID alone does not refresh it.
        InstitutVisibility = (InstitutID != null && InstitutID != 0).ToVisibility();
    }


    private void RefreshBemerkungenVisibility()
    {
        // Whitespace-only text counts as present, since only null and empty are tested.
        BemerkungenVisibility = string.IsNullOrEmpty(Bemerkungen).ToVisibilityReverse();
    }


    private void RefreshSchulabschlussVisibility()
    {
        // Null and 0 both count as no Schulabschluss. This runs from the SchulabschlussBezeichnung
        // handler, not when SchulabschlussID is set.
        SchulabschlussVisibility = (SchulabschlussID != null && SchulabschlussID != 0).ToVisibility();
    }


    private void RefreshAbschlussdatumVisibility()
    {
        AbschlussdatumVisibility = Abschlussdatum.HasValue.ToVisibility();
    }


    /// <summary>
    /// Returns false whenever the current ID is null or 0, whatever the original was. For example,
    /// current 5 with original null gives true, current 5 with original 5 gives false, and current
    /// 0 with original 7 gives false.
    /// </summary>
    public bool HasSchulabschlussIDChanged(int? originalSchulabschlussID)
    {
        if (SchulabschlussID == null || SchulabschlussID == 0) return false;
        return !Equals(SchulabschlussID, originalSchulabschlussID);
    }



    /// <summary>
    /// InstitutID follows the same rule: a null or 0 current value never counts as a change.
    /// </summary>
    public bool HasInstitutIDChanged(int? originalInstitutID)
    {
        if (InstitutID == null || InstitutID == 0) return false;
        return !Equals(InstitutID, originalInstitutID);
    }

    #endregion
}
