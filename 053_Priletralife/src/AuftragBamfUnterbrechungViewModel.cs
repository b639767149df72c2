/*
 * Wraps one interruption record (AuftraegeUnterbrechungen) as an editable view model whose
 * properties live in the base class's value store through GetValue and SetValue. ReadValues copies
 * the entity's fields in, and WriteValues copies them back. The constructor that takes an entity
 * stores it as OriginalItem before reading it. Computed properties such as Bezeichnung, HasGrund
 * and HasBemerkungen are re-raised from the setters of the fields they depend on, and Datum edits
 * the start of Zeitraum while setting its end to the same value.
 */
using System;

using Raldero.Types.Enums;
using Raldero.Components.Commands;
using Raldero.Components.BaseClasses;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Messages;
using Priletra.life.data.EntityClasses;

namespace Priletra.life
{
  /// <summary>
  /// ViewModel für eine Unterbrechung
  /// </summary>
  public class AuftragBamfUnterbrechungViewModel : SingleDbDataItemViewModel<AuftraegeUnterbrechungen>
  {
    #region constructors
    /// <summary>
    /// Konstruktor
    /// </summary>
    public AuftragBamfUnterbrechungViewModel()
    {
    }
    /// <summary>
    /// Konstruktor
    /// </summary>
    public AuftragBamfUnterbrechungViewModel(AuftraegeUnterbrechungen Item)
    {
      // Keeps the source entity as OriginalItem; after an insert, the list view model replaces it
      // with the newly saved entity.
      OriginalItem = Item;
      ReadValues(Item);
    }
    #endregion

    #region Operations

    public override void ReadValues(AuftraegeUnterbrechungen Item)
    {
      // A null entity leaves every property at its default value.
      if (Item == null) return;

      ID = Item.ID;
      // The entity stores Type as an int; it is cast to the enum here, and WriteValues casts it
      // back.
      Type = (UnterbrechungType)Item.Type;
      Zeitraum = Item.Zeitraum;
      Grund = Item.Grund;
      Bemerkungen = Item.Bemerkungen;
      AuftragID = Item.AuftragID;
      ZielID = Item.ZielID;
      TechDaten = Item.TechDaten;
    }

    /// <summary>
    /// Each field is assigned only when its value differs from the entity's, so unchanged entity
    /// fields are left alone before UpdateItemAsync checks HasChanges.
    /// </summary>
    public override void WriteValues(AuftraegeUnterbrechungen Item)
    {
      if (!Equals(Item.ID, ID))
        Item.ID = ID;
      if (!Equals(Item.AuftragID, AuftragID))
        Item.AuftragID = AuftragID;
      if (!Equals(Item.Type, Type))
        Item.Type = (int)Type;
      if (!Equals(Item.Zeitraum, Zeitraum))
        Item.Zeitraum = Zeitraum;
      if (!Equals(Item.Grund, Grund))
        Item.Grund = Grund;
      if (!Equals(Item.Bemerkungen, Bemerkungen))
        Item.Bemerkungen = Bemerkungen;
      if (!Equals(Item.AuftragID, AuftragID))
        Item.AuftragID = AuftragID;
      if (!Equals(Item.ZielID, ZielID))
        Item.ZielID = ZielID;

      // TechDaten is passed to the base class's WriteTechDaten rather than assigned directly.
      WriteTechDaten(Item.TechDaten, TechDaten);
    }
    #endregion

    #region Properties
    public override bool SupportsTechDaten { get { return true; } }

    /// <summary>
    /// Auflistungsbezeichnung
    /// </summary>
    public String Bezeichnung
    {
      get
      {
        // Combines Grund with the Display2 name of Type. For example, Grund "A" and a type whose
        // Display2 name is "B" give "A (B)".
        return $"{Grund} ({Type.GetAttribute<Raldero.Types.Attributes.Display2Attribute>().Name})";
      }
    }
    public int ID
    {
      get { return this.GetValue<Int32>(); }
      set { SetValue(value); }
    }
    public UnterbrechungType Type
    {
      get { return this.GetValue<UnterbrechungType>(); }
      set { SetValue(value); }
    }
    public data.ValueTypeClasses.ZeitraumType Zeitraum
    {
      get { return this.GetValue<data.ValueTypeClasses.ZeitraumType>(); }
      set { SetValue(value); }
    }

    /// <summary>
    /// Exposes Zeitraum.Von as a single date. Setting it also copies the value into Zeitraum.Bis
    /// through SyncZeitraum, so setting X gives Von = Bis = X.
    /// </summary>
    public DateTime? Datum
    {
      get { return Zeitraum.Von; }
      set
      {
        SetValue(value, () =>
        {
          Zeitraum.Von = value;
          SyncZeitraum();
        });
      }
    }
    void SyncZeitraum()
    {
      if (Zeitraum != null)
        Zeitraum.Bis = Zeitraum.Von;
    }

    public String Grund
    {
      get { return this.GetValue<String>(); }
      // HasGrund and Bezeichnung are both computed from Grund, so both are raised whenever it
      // changes.
      set { SetValue(value, () => RaisePropertiesChanged(nameof(HasGrund), nameof(Bezeichnung))); }
    }
    public bool HasGrund { get { return !string.IsNullOrWhiteSpace(Grund); } }

    public String Bemerkungen
    {
      get { return this.GetValue<String>(); }
      set { SetValue(value, () => RaisePropertyChanged(nameof(HasBemerkungen))); }
    }
    public bool HasBemerkungen { get { return !string.IsNullOrWhiteSpace(Bemerkungen); } }

    public Int32 AuftragID
    {
      get { return this.GetValue<Int32>(); }
      set { SetValue(value); }
    }

    public Priletra.life.data.ValueTypeClasses.TechDatenType TechDaten
    {
      get { return this.GetValue<Priletra.life.data.ValueTypeClasses.TechDatenType>(); }
      set { SetValue(value); }
    }

    public int? ZielID
    {
      get { return this.GetValue<int?>(); }
      set { SetValue(value); }
    }
    #endregion

    #region "DEU_FÖV"
    /// <summary>
    /// True when the active order in AuftragContainer has the type DeuFoev. IsDeuFövExkursion also
    /// requires Type to be Exkursion.
    /// </summary>
    public bool IsDeuFövType => AuftragContainer.IsAuftragstyp(Auftragstyp.DeuFoev);
    public bool IsDeuFövExkursion => IsDeuFövType && Type == UnterbrechungType.Exkursion;
    #endregion
  }
}
