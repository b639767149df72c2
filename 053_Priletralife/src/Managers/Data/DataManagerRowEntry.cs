/*
 * One row of the data manager grid, holding person, participation, order and section details with
 * their identifiers; the data fields go through the base class's GetValue/SetValue store with
 * change tracking off, while DbEntry and Person are plain auto-properties.
 */
using Raldero.Components.UI;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;

namespace Priletra.life.Managers.Data
{
  public class DataManagerRowEntry : ViewModelBase, ISupportTechDaten
  {
    public int PersonId
    {
      get => GetValue<int>();
      set => SetValue(value);
    }

    public int TeilnahmeId
    {
      get => GetValue<int>();
      set => SetValue(value);
    }

    public int AuftragId
    {
      get => GetValue<int>();
      set => SetValue(value);
    }

    public string Nachname
    {
      get => GetValue<string>();
      set => SetValue(value);
    }

    public string Vorname
    {
      get => GetValue<string>();
      set => SetValue(value);
    }

    public string RVNummer
    {
      get => GetValue<string>();
      set => SetValue(value);
    }

    public string SVNummer
    {
      get => GetValue<string>();
      set => SetValue(value);
    }

    /// <summary>
    /// Nullable, so a missing birth date stays null instead of DateTime.MinValue.
    /// </summary>
    public DateTime? Geburtsdatum
    {
      get => GetValue<DateTime?>();
      set => SetValue(value);
    }

    public TechDatenType TechDaten
    {
      get => GetValue<TechDatenType>();
      set => SetValue(value);
    }

    public string Projekt
    {
      get => GetValue<string>();
      set => SetValue(value);
    }

    public DateTime? Eintrittsdatum
    {
      get => GetValue<DateTime?>();
      set => SetValue(value);
    }

    public DateTime? Ausstiegsdatum
    {
      get => GetValue<DateTime?>();
      set => SetValue(value);
    }

    public ZeitraumType FoerderZeitraum
    {
      get => GetValue<ZeitraumType>();
      set => SetValue(value);
    }

    public Teilnahmestatus Status
    {
      get => GetValue<Teilnahmestatus>();
      set => SetValue(value);
    }

    /// <summary>
    /// Orders linked to the row as name/id pairs; one row can reference several.
    /// </summary>
    public AuftragEntry[] Auftraege
    {
      get => GetValue<AuftragEntry[]>();
      set => SetValue(value);
    }

    public NameType Name
    {
      get => GetValue<NameType>();
      set => SetValue(value);
    }

    public string Abschnittsbezeichnung
    {
      get => GetValue<string>();
      set => SetValue(value);
    }

    public Teilnahmestatus AbschnittsStatus
    {
      get => GetValue<Teilnahmestatus>();
      set => SetValue(value);
    }

    public ZeitraumType AbschnittsZeitraum
    {
      get => GetValue<ZeitraumType>();
      set => SetValue(value);
    }

    public ZeitraumType AbschnittsRealTimespan
    {
      get => GetValue<ZeitraumType>();
      set => SetValue(value);
    }

    /// <summary>
    /// Id of the section whose name, status and periods are held in the Abschnitts fields above.
    /// </summary>
    public int AbschnittId
    {
      get => GetValue<int>();
      set => SetValue(value);
    }

    /// <summary>
    /// Turns off the base class's change tracking for this row.
    /// </summary>
    protected override bool ChangeTrackingEnabled => false;

    /// <summary>
    /// Typed as object, so whoever reads it must know which entity was stored; it bypasses the
    /// GetValue/SetValue store.
    /// </summary>
    public object DbEntry { get; set; }

    public string Aktenzeichen
    {
      get => GetValue<string>();
      set => SetValue(value);
    }

    public string BAKdNr
    {
      get => GetValue<string>();
      set => SetValue(value);
    }

    public string Bedarfsgemeinschaftsnummer
    {
      get => GetValue<string>();
      set => SetValue(value);
    }

    public string BANr
    {
      get => GetValue<string>();
      set => SetValue(value);
    }

    /// <summary>
    /// Also a plain auto-property outside the value store.
    /// </summary>
    public PersonModel Person { get; set; }

    /// <summary>
    /// Immutable pair: both values are fixed in the constructor and have only getters.
    /// </summary>
    public class AuftragEntry
    {
      public AuftragEntry(string Name, int Id)
      {
        this.Name = Name;
        this.Id = Id;
      }

      public string Name { get; }
      public int Id { get; }
    }
  }
}
