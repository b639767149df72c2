using Priletra.life.Content.Auftrag.Stammdaten;
using System;
using System.Linq;

namespace Priletra.life.Content.ViewModels;

/// <summary>
/// Edits the order period; every setter raises all three period properties because they depend on
/// one another.
/// </summary>
public class AuftragMainDataViewModel : Raldero.Components.UI.ViewModelBase
{
    public AuftragViewModel Auftrag 
    { 
        get => GetValue<AuftragViewModel>(nameof(Auftrag)); 
        set {
            SetValue(value, nameof(Auftrag));
            ZeitraumChanged();
        }
    }

    public DateTime? ZeitraumDate
    {
        // Falls back to the start time while no separate date is set.
        get => Auftrag.Zeitraum.Date ?? Auftrag.Zeitraum.Von;
        set
        {
            Auftrag.Zeitraum.Date = value;
            ZeitraumChanged();
        }
    }


    public DateTime? ZeitraumVon
    {
        get => Auftrag.Zeitraum.Von;
        set
        {
            Auftrag.Zeitraum.Von = value;

            // Wenn ein Termin vom Typ Psychosozial ist, setze den Endzeitpunkt standardmäßig auf 90 Minuten nach Beginn
            if (value.HasValue && Auftrag.TypID == 56)
                ZeitraumBis = value.Value.AddMinutes(90);
            ZeitraumChanged();
        }
    }

    public DateTime? ZeitraumBis
    {
        get => Auftrag.Zeitraum.Bis;
        set
        {
            if(value.HasValue)
            {
                // Goes through the ZeitraumDate setter, so change notifications fire here and
                // again at the end.
                if(ZeitraumDate.HasValue == false)
                {
                    // Falls das Datum noch nicht gesetzt ist, übernehme das vom Endzeitpunkt
                    ZeitraumDate = value.Value.Date;
                    Auftrag.Zeitraum.Bis = value;
                } else if(ZeitraumDate.Value.Date != value.Value.Date)
                {
                    // Falls das Datum unterschiedlich ist, setze vom Endzeitpunkt einfach das Datum vom Zeitraum
                    var zsDate = ZeitraumDate.Value.Date;
                    var zeit = value.Value;
                    // Seconds are kept and milliseconds dropped; e.g. date 05.03 with end 06.03
                    // 14:30 gives 05.03 14:30.
                    Auftrag.Zeitraum.Bis = new DateTime(zsDate.Year, zsDate.Month, zsDate.Day, zeit.Hour, zeit.Minute, zeit.Second);
                } else
                {
                    Auftrag.Zeitraum.Bis = value;
                }
            } else
            {
                Auftrag.Zeitraum.Bis = null;
            }
           
            ZeitraumChanged();
        }
    }

    void ZeitraumChanged()
    {
        // Raise this additionally since the computed ZeitraumDate does not depend on a Changed value but from other properties
        RaisePropertiesChanged(nameof(ZeitraumDate), nameof(ZeitraumVon), nameof(ZeitraumBis));
    }

    /// <summary>
    /// Change tracking is off; the period writes go straight into the Auftrag model.
    /// </summary>
    protected override bool ChangeTrackingEnabled => false;
}
