/*
 * Wraps one filter-assignment entity of a group so that the group editor can bind its contract,
 * site and client IDs. Each setter checks the parent's member list before it writes. It refuses to
 * replace or clear a value that members were booked through. It also refuses to fill an empty
 * field in a static group while members would no longer match. An accepted change is written to
 * the entity and re-announced to this row, to the parent's grouping properties and to every
 * sibling's choice lists. The parent is then asked to refresh its members.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Dialogs;
using Raldero.Types;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Priletra.life
{
  public partial class GruppeZuordnungViewSource : Raldero.Components.UI.ViewModelBase
  {
    /// <summary>
    /// The entity that every property reads and writes directly, so an accepted change lands in it
    /// at once.
    /// </summary>
    public data.EntityClasses.TeilnehmerFilterzuordnung DbEntry;
    /// <summary>
    /// Supplies the member list, the ID-to-name lookups and the sibling rows that every check and
    /// choice list is built from.
    /// </summary>
    private readonly GruppeViewModel Parent;

    public GruppeZuordnungViewSource(data.EntityClasses.TeilnehmerFilterzuordnung DbEntry, GruppeViewModel Parent)
    {
      this.DbEntry = DbEntry;
      this.Parent = Parent;
    }

    public int? AuftragID
    {
      get => DbEntry.AuftragID;
      set
      {
        if (AuftragID != value)
        {
          // The getter reads DbEntry, so this branch covers replacing or clearing an existing
          // value. For example, old value 7 with two members booked under 7 reports 2 and keeps 7.
          if (AuftragID != null && DbEntry.AuftragID != value)
          {
            var MitgliederVerweise = Parent.Mitglieder.Count(x => x.AuftragID.HasValue && x.AuftragID.Value == AuftragID.Value);
            string AuftragName;
            // Falls back to a generated name, so the message still builds when the lookup lacks
            // the current ID.
            if (!Parent.Aufträge.TryGetValue(AuftragID.Value, out AuftragName))
              AuftragName = $"unbekannter Auftrag {AuftragID.Value}";
            if (MitgliederVerweise > 0)
            {
              Raldero.Components.Dialogs.Msg.Show("Gruppe bearbeiten", "Vorgang nicht möglich", $"Die Zuordnung \"{AuftragName}\" kann nicht geändert werden, da {MitgliederVerweise} Mitglieder über diese Zuordnung in die Gruppe eingebucht wurden.<br/><br/>Entfernen Sie diese Mitglieder und wiederholen Sie den Vorgang.");
              // Re-raising the notification makes the bound control re-read the unchanged value,
              // which discards the user's selection.
              Changed(nameof(AuftragID));
              return;
            }
          }
          else if ((value != null) && (DbEntry.AuftragID == null) && (Parent.GruppenZuordnung == GruppenZuordnung.Statisch))
          {
            var MitgliederVerweise = Parent.Mitglieder.Count(x => x.AuftragID == null || x.AuftragID.Value != value.Value);
            if (MitgliederVerweise > 0)
            {
              // Unlike the name lookup above, this indexer has no fallback, so value must be a key
              // of Aufträge or the dictionary throws.
              Raldero.Components.Dialogs.Msg.Show("Gruppe bearbeiten", "Vorgang nicht möglich", $"Die Zuordnung {Parent.Aufträge[value.Value]} kann nicht hinzugefügt werden, da {MitgliederVerweise} Mitglieder in der Gruppe eingebucht sind die mit dieser Zuordnung nicht mehr in der Gruppe sein dürfen.");
              Changed(nameof(AuftragID));
              return;
            }
          }
          // The entity is written before the notifications, so that listeners and the parent's
          // dynamic refresh read the new value.
          DbEntry.AuftragID = value;
          Changed(nameof(AuftragID));
          Changed(nameof(AuftragLocked));
          UpdateDependentProperties();
          Parent.UpdateMitgliederIfDynamic();
        }
      }
    }

    /// <summary>
    /// Applies the same test as the change guard, so the view can lock the field before the user
    /// tries a change that would be refused.
    /// </summary>
    public bool AuftragLocked => AuftragID != null && Parent.Mitglieder.Any(x => x.AuftragID.HasValue && (x.AuftragID.Value == AuftragID.Value));

    /// <summary>
    /// Follows the contract logic, checking members' site IDs and looking names up in Standorte
    /// without a fallback.
    /// </summary>
    public int? StandortID
    {
      get => DbEntry.StandortID;
      set
      {
        if (StandortID != value)
        {
          if (StandortID != null && DbEntry.StandortID != value)
          {
            var MitgliederVerweise = Parent.Mitglieder.Where(x => x.StandortID.HasValue && (x.StandortID.Value == StandortID.Value)).Count();
            if (MitgliederVerweise > 0)
            {
              Raldero.Components.Dialogs.Msg.Show("Gruppe bearbeiten", "Vorgang nicht möglich", $"Die Zuordnung {Parent.Standorte[StandortID.Value]} kann nicht geändert werden, da {MitgliederVerweise} Mitglieder über diese Zuordnung in die Gruppe eingebucht wurden.");
              Changed(nameof(StandortID));
              return;
            }
          }
          else if ((value != null) && (DbEntry.StandortID == null) && (Parent.GruppenZuordnung == GruppenZuordnung.Statisch))
          {
            var MitgliederVerweise = Parent.Mitglieder.Where(x => x.StandortID == null || x.StandortID.Value != value.Value).Count();
            if (MitgliederVerweise > 0)
            {
              Raldero.Components.Dialogs.Msg.Show("Gruppe bearbeiten", "Vorgang nicht möglich", $"Die Zuordnung {Parent.Standorte[value.Value]} kann nicht hinzugefügt werden, da {MitgliederVerweise} Mitglieder in der Gruppe eingebucht sind die mit dieser Zuordnung nicht mehr in der Gruppe sein dürfen.");
              Changed(nameof(StandortID));
              return;
            }
          }
          DbEntry.StandortID = value;
          Changed(nameof(StandortID));
          Changed(nameof(StandortLocked));
          UpdateDependentProperties();
          Parent.UpdateMitgliederIfDynamic();
        }
      }
    }

    /// <summary>
    /// True while any member was booked through the current site.
    /// </summary>
    public bool StandortLocked => StandortID != null && Parent.Mitglieder.Any(x => x.StandortID.HasValue && (x.StandortID.Value == StandortID.Value));

    /// <summary>
    /// Follows the same pattern for clients, looking names up in Mandanten without a fallback.
    /// </summary>
    public int? MandantID
    {
      get => DbEntry.MandantID;
      set
      {
        if (MandantID != value)
        {
          if (MandantID != null && DbEntry.MandantID != value)
          {
            var MitgliederVerweise = Parent.Mitglieder.Where(x => x.MandantID.HasValue && (x.MandantID.Value == MandantID.Value)).Count();
            if (MitgliederVerweise > 0)
            {
              Raldero.Components.Dialogs.Msg.Show("Gruppe bearbeiten", "Vorgang nicht möglich", $"Die Zuordnung {Parent.Mandanten[MandantID.Value]} kann nicht geändert werden, da {MitgliederVerweise} Mitglieder über diese Zuordnung in die Gruppe eingebucht wurden.");
              Changed(nameof(MandantID));
              return;
            }
          }
          else if ((value != null) && (DbEntry.MandantID == null) && (Parent.GruppenZuordnung == GruppenZuordnung.Statisch))
          {
            var MitgliederVerweise = Parent.Mitglieder.Where(x => x.MandantID == null || x.MandantID.Value != value.Value).Count();
            if (MitgliederVerweise > 0)
            {
              Raldero.Components.Dialogs.Msg.Show("Gruppe bearbeiten", "Vorgang nicht möglich", $"Die Zuordnung {Parent.Mandanten[value.Value]} kann nicht hinzugefügt werden, da {MitgliederVerweise} Mitglieder in der Gruppe eingebucht sind die mit dieser Zuordnung nicht mehr in der Gruppe sein dürfen.");
              Changed(nameof(MandantID));
              return;
            }
          }
          DbEntry.MandantID = value;
          Changed(nameof(MandantID));
          Changed(nameof(MandantLocked));
          UpdateDependentProperties();
          Parent.UpdateMitgliederIfDynamic();
        }
      }
    }

    /// <summary>
    /// True while any member was booked through the current client.
    /// </summary>
    public bool MandantLocked => MandantID != null && Parent.Mitglieder.Any(x => x.MandantID.HasValue && (x.MandantID.Value == MandantID.Value));

    // The choices of this row: the group's clients, sites and contracts that no other row has
    // chosen, plus this row's own value.
    public Dictionary<int, string> PossibleMandanten => Possible(Parent.Mandanten, MandantID, o => o.MandantID);
    public Dictionary<int, string> PossibleStandorte => Possible(Parent.Standorte, StandortID, o => o.StandortID);
    public Dictionary<int, string> PossibleAufträge => Possible(Parent.Aufträge, AuftragID, o => o.AuftragID);

    /// <summary>
    /// Keeps an entry when it is this row's own value or when no other row has chosen it. A null
    /// Own matches no key. For example, with All {1,2,3}, this row at 2 and another row at 1, the
    /// result is {2,3}.
    /// </summary>
    Dictionary<int, string> Possible(Dictionary<int, string> All, int? Own, Func<GruppeZuordnungViewSource, int?> Chosen) =>
      All.Where(x => x.Key == Own || !Parent.Filterzuordnungen.Any(o => o != this && Chosen(o) == x.Key)).ToDictionary(x => x.Key, x => x.Value);

    /// <summary>
    /// One row's choice narrows what its siblings may pick. Every row, this one included, therefore
    /// re-raises its three choice lists, and the parent re-raises its grouping and lock properties.
    /// </summary>
    void UpdateDependentProperties()
    {
      Parent.Changed(nameof(Parent.GruppenZuordnung));
      Parent.Changed(nameof(Parent.GruppenZuordnungOrdered));
      Parent.Changed(nameof(Parent.GruppenZuordnungLocked));
      Parent.Changed(nameof(Parent.GruppenZuordnungLockedVisibility));
      foreach (var Other in Parent.Filterzuordnungen)
      {
        Other.Changed(nameof(PossibleMandanten));
        Other.Changed(nameof(PossibleStandorte));
        Other.Changed(nameof(PossibleAufträge));
      }
    }

    protected override bool ChangeTrackingEnabled => false;

    /// <summary>
    /// An entry counts as available when it is this row's current client or when no row, this one
    /// included, uses it. Including this row changes nothing, because its own value already passes
    /// the first test.
    /// </summary>
    bool IsMandantAvailable(KeyValuePair<int, string> x) =>
      ((MandantID.HasValue && x.Key == MandantID.Value) || (!Parent.Filterzuordnungen.Any(y => y.MandantID.HasValue && (y.MandantID.Value == x.Key))));

    /// <summary>
    /// Applies the same availability rule to site IDs.
    /// </summary>
    bool IsStandortAvailable(KeyValuePair<int, string> x) => 
      ((StandortID.HasValue && x.Key == StandortID.Value) ||
      (!Parent.Filterzuordnungen.Any(y => y.StandortID.HasValue && (y.StandortID.Value == x.Key))));

    /// <summary>
    /// Applies the same availability rule to contract IDs.
    /// </summary>
    bool IsAuftragAvailable(KeyValuePair<int, string> x) =>
      ((AuftragID.HasValue && x.Key == AuftragID.Value) || 
      (!Parent.Filterzuordnungen.Any(y => y.AuftragID.HasValue && (y.AuftragID.Value == x.Key))));
  }
}
