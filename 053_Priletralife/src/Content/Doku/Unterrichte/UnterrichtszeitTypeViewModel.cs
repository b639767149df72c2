/*
 * Edits one lesson time entry made of a time range, a UE value, a flag saying whether UE was
 * computed, and a minutes-per-UE base. ReadValues builds a ZeitraumTypeViewModel whose change
 * callback completes a half-filled range outside planning. While UE still counts as computed, the
 * callback also recalculates UE from the range. Entering UE by hand marks it as not computed and
 * notifies the parent. WriteValues copies the range back and assigns only the scalar fields that
 * differ.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Data.Extensions;
using Raldero.Enums;
using Priletra.life.Components.UI;
using Priletra.life.Content.ViewModels;
using Priletra.life.data;
using Priletra.life.data.ValueTypeClasses;
using static System.Net.Mime.MediaTypeNames;

namespace Priletra.life.Content.Doku.Unterrichte
{
  public class UnterrichtszeitTypeViewModel : SingleDbValueTypeViewModel<UnterrichtszeitType>
  {
    public UnterrichtszeitTypeViewModel(UnterrichtszeitType dbItem, IUnterrichtszeitTypeParent parent) : base(dbItem)
    {
      this.Parent = parent;
    }

    /// <summary>
    /// Das <see cref="IUnterrichtszeitTypeParent"/>-Objekt.
    /// </summary>
    public IUnterrichtszeitTypeParent Parent
    {
      get => GetValue<IUnterrichtszeitTypeParent>();
      init => SetValue(value);
    }

    public ZeitraumTypeViewModel Zeitraum
    {
      get => GetValue<ZeitraumTypeViewModel>();
      set => SetValue(value);
    }

    public double? Ue
    {
      get => GetValue<double?>();
      set => SetValue(value, this.OnUeChanged);
    }

    /// <summary>
    /// Clearing the flag stops later range edits from recalculating UE. If the setter also runs
    /// this for the callback's own Ue assignments, the callback sets the flag back to true right
    /// after each one.
    /// </summary>
    private void OnUeChanged()
    {
      this.IstBerechnet = false;
      this.Parent?.OnUeChanged();
    }

    public bool? IstBerechnet
    {
      get => GetValue<bool?>();
      set => SetValue(value);
    }

    /// <summary>
    /// Gibt den Umrechnungsfaktor von Minuten auf UE-Faktor an.
    /// </summary>
    public double? UeBasis
    {
      get => GetValue<double?>();
      set => SetValue(value);
    }

    public override void ReadValues(UnterrichtszeitType Item)
    {
      // Zeitraum is created here, so ReadValues must run before WriteValues or any range change.
      this.Zeitraum = new(Item.Zeitraum, ZeitraumChangedCallback)
      {
        IsToVisible = false,
      };
      this.Ue = Item.UE;
      this.IstBerechnet = Item.IstBerechnet;
      this.UeBasis = Item.UeBasis;
    }

    /// <summary>
    /// Outside planning, a range with only one end gets the other from the registration's UE factor
    /// taken as minutes; for example Von 08:00 with factor 45 gives Bis 08:45. In planning, an
    /// incomplete range clears a computed UE and leaves the method.
    /// </summary>
    private void ZeitraumChangedCallback()
    {
      if(this.Zeitraum is null) return;

      DateTime start, end;

      if(!this.Parent.IsPlanung)
      {
        // Wenn an die Zeitrauminformation gelangt wird, dann wird der UE-Wert automatisch berechnet.
        if(this.Zeitraum.Von != null && this.Zeitraum.Bis is null)
        {
          int tnvFactor = MerkmaleManager.GetUeFaktorTnv(MainModule.TeilnehmerOperations.Active.ActiveRegistration.ID);
          this.Zeitraum.Bis = this.Zeitraum.Von.Value.AddMinutes(tnvFactor);
        }
        else if(this.Zeitraum.Von is null && this.Zeitraum.Bis != null)
        {
          int tnvFactor = MerkmaleManager.GetUeFaktorTnv(MainModule.TeilnehmerOperations.Active.ActiveRegistration.ID);
          this.Zeitraum.Von = this.Zeitraum.Bis.Value.AddMinutes(-tnvFactor);
        }
      }
      else if(this.Zeitraum.Von is null || this.Zeitraum.Bis is null)
      {
        if(this.IstBerechnet == true)
        {
          this.Ue = null;
          this.IstBerechnet = true;
        }
        return;
      }

      if(this.Zeitraum.Von is null || this.Zeitraum.Bis is null) return;

      start = this.Zeitraum.Von.Value;
      end = this.Zeitraum.Bis.Value;

      // When Bis lies on another date, it is moved to the start date and keeps its time. The local
      // end keeps the old value, but only its time of day is used below.
      if(start.Date != end.Date)
      {
        this.Zeitraum.Bis = new DateTime(start.Date.Year, start.Date.Month, start.Date.Day, end.Hour, end.Minute, end.Second);
      }

      // Null and true both count as computed. Example: 08:00 to 09:30 is 90 minutes, and with
      // UeBasis 45 the UE is 2. A missing base is first taken from the factor for
      // Parent.GetTnvId(). If Bis's time is earlier than Von's, the minutes and the UE come out
      // negative.
      if(this.IstBerechnet != false)
      {
        var diff = end.TimeOfDay - start.TimeOfDay;
        double totalMinutes = diff.TotalMinutes;
        if(this.UeBasis is null)
        {
          double fact = MerkmaleManager.GetUeFaktorTnv(Parent.GetTnvId());
          UeBasis = fact;
        }
        this.Ue = totalMinutes / this.UeBasis;
        this.IstBerechnet = true;
      }
    }

    /// <summary>
    /// Each scalar is assigned only when it differs, so unchanged entity fields are left alone. The
    /// range is always handed to Zeitraum.WriteValues.
    /// </summary>
    public override void WriteValues(UnterrichtszeitType Item)
    {
      this.Zeitraum.WriteValues(Item.Zeitraum);
      if(!EqualityComparer<double?>.Default.Equals(this.Ue, Item.UE))
      {
        Item.UE = this.Ue;
      }
      if(!EqualityComparer<bool?>.Default.Equals(this.IstBerechnet, Item.IstBerechnet))
      {
        Item.IstBerechnet = this.IstBerechnet;
      }
      if(!EqualityComparer<double?>.Default.Equals(this.UeBasis, Item.UeBasis))
      {
        Item.UeBasis = this.UeBasis;
      }
    }

    public override bool SupportsTechDaten => false;
  }
}
