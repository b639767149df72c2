/*
 * Exposes the Zeitraum of a wrapped AuftragViewModel as three separately bindable properties: a
 * day, a start and an end. Each setter writes into OriginalItem.Zeitraum and then raises change
 * notifications for all three, so every bound field rereads the shared value. Setting OriginalItem
 * also raises them. The end setter keeps the end on the same day as ZeitraumDate, and a start set
 * while TypID is 56 also sets the end.
 */
using System;
using System.Runtime.CompilerServices;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Content.Auftrag.Stammdaten;
using Raldero.Components.UI;

namespace Priletra.life
{
    public class AuftraegeTypBigViewModel : Raldero.Components.UI.ViewModelBase
    {
        public AuftragViewModel OriginalItem
        {
            get => GetValue<AuftragViewModel>();

            set 
            {
                SetValue(value);
                ZeitraumChanged(); 
            }
        }

        public DateTime? ZeitraumDate
        {
            // When no explicit day is stored, the start's value stands in as the day.
            get => OriginalItem.Zeitraum.Date ?? OriginalItem.Zeitraum.Von;

            set
            {
                OriginalItem.Zeitraum.Date = value;
                ZeitraumChanged();
            }
        }
        public DateTime? ZeitraumVon
        {
            get => OriginalItem.Zeitraum.Von;

            set
            {
                OriginalItem.Zeitraum.Von = value;

                // The derived end goes through the ZeitraumBis setter, so its same-day rule
                // applies: a start of 10:00 gives an end of 11:30.
                if (value != null && OriginalItem.TypID == 56)
                    ZeitraumBis = value.Value.AddMinutes(90);

                ZeitraumChanged();
            }
        }
        public DateTime? ZeitraumBis
        {
            get => OriginalItem.Zeitraum.Bis;

            set
            {
                if (value != null)
                {
                    // With no day and no start yet, the end's calendar day becomes the day.
                    if (ZeitraumDate == null)
                    {
                        ZeitraumDate = value.Value.Date;
                        OriginalItem.Zeitraum.Bis = value;
                    }
                    else if (ZeitraumDate.Value.Date != value.Value.Date)
                    {
                        // The end keeps its time but moves onto ZeitraumDate's day, so a 17:00 end
                        // picked on another day becomes 17:00 on the stored day.
                        var date = ZeitraumDate.Value.Date;
                        var time = value.Value;

                        OriginalItem.Zeitraum.Bis = new DateTime(date.Year, date.Month, date.Day, time.Hour, time.Minute, time.Second);
                    }
                    else
                        OriginalItem.Zeitraum.Bis = value;
                }
                else 
                    OriginalItem.Zeitraum.Bis = null;

                ZeitraumChanged();
            }
        }

        void ZeitraumChanged() => RaisePropertiesChanged(nameof(ZeitraumDate), nameof(ZeitraumVon), nameof(ZeitraumBis));

        /// <summary>
        /// Edits here write straight into OriginalItem, so this wrapper tracks no changes of its
        /// own.
        /// </summary>
        protected override bool ChangeTrackingEnabled => false;

        public AuftraegeTypBigViewModel() { }

    }

}
