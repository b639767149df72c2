/*
 * Wraps one time slot of a planned lesson and exposes its start, end and teaching-unit count. The
 * count is either entered by hand or computed from the times and the page's minutes per unit, and
 * the slot's IstBerechnet flag tells the two apart. Changes to the count notify both this object
 * and the parent lesson.
 */
using System;
using Raldero.Components.UI;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life;

public class ZeitraumUEViewModel : ViewModelBase
{
    public readonly UnterrichtszeitType Zeitraum;
    public TnGeplanterUnterrichtViewModel Parent { get; set; }

    public ZeitraumUEViewModel(TnGeplanterUnterrichtViewModel Parent, UnterrichtszeitType Zeitraum)
    {
        this.Zeitraum = Zeitraum;
        this.Parent = Parent;
    }

    public DateTime? Von
    {
        get { return Zeitraum.Zeitraum.Von; }
        set
        {
            Zeitraum.Zeitraum.Von = value;
            Changed("Von");
            Changed("UE");
        }
    }
    public DateTime? Bis
    {
        get { return Zeitraum.Zeitraum.Bis; }
        set
        {
            Zeitraum.Zeitraum.Bis = value;
            Changed("Bis");
            Changed("UE");
        }
    }
    public double? UE
    {
        get
        {
            // A hand-entered value takes priority over the times; otherwise, once both times
            // exist, every read recomputes the value and writes it back into the slot.
            if (Zeitraum.UE != null && Zeitraum.IstBerechnet == false)
            {
                return Zeitraum.UE;
            }
            if (Von != null && Bis != null)
            {
                Zeitraum.UE = calcUE();
                Zeitraum.IstBerechnet = true;
                return Zeitraum.UE;
            }

            return null;
        }
        set
        {
            if (value != null)
            {
                Zeitraum.UE = value;
                Zeitraum.IstBerechnet = false;
            }
            else
            {
                // Clearing leaves IstBerechnet unchanged, and the next read recomputes the value
                // from the times if both are set.
                Zeitraum.UE = null;
            }
            Changed("UE");
            Parent.Changed("UE");
        }
    }
    private double calcUE()
    {
        // Stores on the slot the unit basis used for this computation.
        Zeitraum.UeBasis = Parent.Parent.UEMinutes;
        // Only the time of day is used: 08:00 to 09:30 with 45-minute units gives 90 / 45 = 2.0,
        // and an end before the start gives a negative count.
        return (Bis.GetValueOrDefault().TimeOfDay - Von.GetValueOrDefault().TimeOfDay).TotalMinutes / Zeitraum.UeBasis.Value;
    }

    /// <summary>
    /// Recomputes even over a hand-entered value and marks the result as computed.
    /// </summary>
    public void BerechneUE()
    {
        // Runs only when both times are set.
        if (Bis != null && Von != null)
        {
            Zeitraum.UE = calcUE();
            Zeitraum.IstBerechnet = true;
            Changed("UE");
            Parent.Changed("UE");
        }
    }
    
    
    protected override bool ChangeTrackingEnabled => false;
}
