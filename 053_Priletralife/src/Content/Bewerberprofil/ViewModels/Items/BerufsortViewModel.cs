/*
 * Wraps one TeilnehmerprofilBerufsorte row for editing: PLZ, Ort and ID are copied in, and only
 * PLZ and Ort are written back.
 */
using Raldero.Components.BaseClasses.ViewModels;
using Priletra.life.data.EntityClasses;
using System;

namespace Priletra.life.Content.Bewerberprofil.ViewModels.Items
{
    public class BerufsortViewModel : SingleDbDataItemViewModel<TeilnehmerprofilBerufsorte>
    {
        public BerufsortViewModel() { }

        public BerufsortViewModel(TeilnehmerprofilBerufsorte Item)
        {
            ReadValues(Item);
        }

        public override bool SupportsTechDaten => false;
        public string PLZ { get => GetValue<string>(); set => SetValue(value); }
        public string Ort { get => GetValue<string>(); set => SetValue(value); }

        public int ID { get => GetValue<int>(); set => SetValue(value); }

        /// <summary>
        /// Resets the change tracker after copying, so freshly loaded values do not count as edits.
        /// </summary>
        public override void ReadValues(TeilnehmerprofilBerufsorte Item)
        {
            this.PLZ = Item.PLZ;
            this.Ort = Item.Ort;
            this.ID = Item.ID;
            this.ResetChangeTracker();
        }

        /// <summary>
        /// Assigns only the fields that differ, so an unchanged value leaves the entity untouched;
        /// ID is never written back, and the tracker is reset afterwards.
        /// </summary>
        public override void WriteValues(TeilnehmerprofilBerufsorte Item)
        {
            if (!Object.Equals(Item.PLZ, this.PLZ))
                Item.PLZ = this.PLZ;

            if (!Object.Equals(Item.Ort, this.Ort))
                Item.Ort = this.Ort;

            this.ResetChangeTracker();
        }
    }
}
