/*
 * Wraps one execution-location record of an order for editing and takes its limits from the parent
 * list. The allowed addresses leave out the location before it, and the earliest start date
 * follows the previous entry's start. Only the last entry in the list is editable and shows
 * buttons. Setting the start date makes the parent refresh the minimum date of every entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components;
using Raldero.Components.UI;
using Raldero.Components.Extensions;

namespace Priletra.life
{
  public class AuftraegeStandortEntryViewModel : ViewModelBase
  {
    internal AuftraegeDurchführungsorte DbEntry;

    public AuftraegeStandortViewModel Parent { get; set; }

    #region Konstruktoren
    public AuftraegeStandortEntryViewModel(AuftraegeDurchführungsorte DbEntry, AuftraegeStandortViewModel Parent)
    {
      this.DbEntry = DbEntry;
      this.Parent = Parent;
    }
    #endregion

    #region Public Properties

    public ZeitraumType Zeitraum
    {
      get => DbEntry?.Gültigkeitszeitraum;
      set
      {
        DbEntry.Gültigkeitszeitraum = value;
        Changed("Zeitraum");
      }
    }

    public DateTime? GültigAb
    {
      get => DbEntry?.Gültigkeitszeitraum.Von;
      set
      {
        // Drops the time of day so that start dates compare by calendar day.
        DbEntry.Gültigkeitszeitraum.Von = value.HasValue ? value.Value.Date : value;
        Changed("GültigAb");

        Parent.RefreshMinDates();
      }
    }

    public int? StandortID
    {
      get => DbEntry?.StandortID;
      set
      {
        // A null value is ignored and the stored location stays as it is.
        if (value.HasValue)
        {
          DbEntry.StandortID = value.Value;
          Changed("StandortID");
        }
      }
    }

    public IList<FirmenAdressen> Standorte
    {
      get
      {
        var PrevStandortID = Parent.GetPrevStandortID(this);

        return MainModule.ActMandant.Adressen
          .Where(d => d.ID != PrevStandortID && !d.TechDaten.Geloescht)
          .ToList();
      }
    }

    public DateTime MinDateValue
    {
      get
      {
        // The first entry, an entry not in the list, or one whose predecessor has no start date
        // gets no lower bound; otherwise a predecessor starting on the 10th gives the 11th.
        var PrevDate = Parent.GetPrevItemDate(this);
        return PrevDate.HasValue ? PrevDate.Value.AddDays(1) : DateTime.MinValue;
      }
    }

    public Visibility ShowButtonsVisibility
    {
      get => Parent.Items.Any() && Parent.Items.Last() == this ? true.ToVisibility() : false.ToVisibility();
    }

    public Boolean IsReadOnly
    {
      get => Parent.Items.Any() && Parent.Items.Last() != this;
    }

    #endregion
    protected override bool ChangeTrackingEnabled => false;
  }
}
