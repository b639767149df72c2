/*
 * Exposes the Zeitraum of an AuftragViewModel to the UI as three bindable values: a day
 * (ZeitraumDate), a start (ZeitraumVon) and an end (ZeitraumBis). Every setter writes through to
 * OriginalItem.Zeitraum and then raises change notification for all three, because each can alter
 * the others. ZeitraumBis keeps the end on the day of ZeitraumDate, and for TypID 56 setting the
 * start also sets the end.
 */
using System;
using Priletra.life.Content.Auftrag.Stammdaten;

namespace Priletra.life
{
    public class AuftraegeTypBigViewModel : Raldero.Components.UI.ViewModelBase
    {
        public AuftragViewModel OriginalItem
        {
            get
            {
                // OriginalItem must be non-null before any Zeitraum property is read or set, since
                // those dereference it directly.
                return GetValue<AuftragViewModel>();
            }
            set
            {
                SetValue<AuftragViewModel>(value);
                ZeitraumChanged();
            }
        }

        public DateTime? ZeitraumDate
        {
            get
            {
                // Without a separate day the start stands in, so the result can then carry a time
                // of day as well.
                return OriginalItem.Zeitraum.Date ?? OriginalItem.Zeitraum.Von;
            }
            set
            {
                OriginalItem.Zeitraum.Date = value;
                ZeitraumChanged();
            }
        }

        public DateTime? ZeitraumVon
        {
            get
            {
                return OriginalItem.Zeitraum.Von;
            }
            set
            {
                OriginalItem.Zeitraum.Von = value;
                if (value.HasValue)
                {
                    if (OriginalItem.TypID == 56)
                    {
                        // Wegen WV 90 min default
                        ZeitraumBis = value.Value.AddMinutes(90);
                    }
                    
                }
                ZeitraumChanged();
               
            }
        }

        public DateTime? ZeitraumBis
        {
            get
            {
                return OriginalItem.Zeitraum.Bis;
            }
            set
            {
                if (value.HasValue)
                {
                    if (ZeitraumDate == null)
                    {
                        // With no day yet, the end's own day becomes ZeitraumDate, which stores it
                        // in Zeitraum.Date before the end itself is written.
                        ZeitraumDate = value.Value.Date;
                        OriginalItem.Zeitraum.Bis = value;
                    }
                    else
                    {
                        // Verrückte Umrechnung zwischen Von und Bis, weil wegen Datum und Uhrzeit Splittung nur ein Feld in der Oberfläche und 
                        // das Bis-Datum in WV immer Nachkomma-Vomra sein muß
                        if (ZeitraumDate.Value.Date != value.Value.Date)
                        {
                            // Only the time of the given end is kept and placed on ZeitraumDate's
                            // day: with the day set to D, an end of 14:30 on another day is stored
                            // as D at 14:30.
                            var d = ZeitraumDate.Value.Date;
                            var uv = value.Value;
                            OriginalItem.Zeitraum.Bis = new DateTime(d.Year, d.Month, d.Day, uv.Hour, uv.Minute, uv.Second);
                        }
                        else
                        {
                            OriginalItem.Zeitraum.Bis = value;
                        }
                        
                    }
                }
                else
                {
                    OriginalItem.Zeitraum.Bis = null;
                }


                ZeitraumChanged();
            }
        }

        private void ZeitraumChanged()
        {
            RaisePropertiesChanged("ZeitraumDate", "ZeitraumVon", "ZeitraumBis");
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
