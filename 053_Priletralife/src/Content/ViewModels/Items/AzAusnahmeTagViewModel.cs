/*
 * Wraps one ArbeitszeitenTage entity as an editable exception day with its own flag, date, regular
 * time and exception time. ReadValues copies the entity's values into tracked properties, and
 * WriteValues copies them back. Each of the two ends by resetting the change tracker.
 * IstRegelmäßig combines the owning ArbeitszeitViewModel's regular-time setting with the local
 * IstAusnahme flag. The three-argument constructor sets IsNewEntry, while the two-argument one
 * leaves it false.
 */
using System;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using static Priletra.life.Extensions.ValueTypes.TechdatenTypeExtensions;

namespace Priletra.life.Content.ViewModels.Items
{
    public class AzAusnahmeTagViewModel : SingleDbDataItemViewModel<ArbeitszeitenTage>
    {
        /// <summary>
        /// Stays false unless the three-argument constructor passes true. Unlike in AzTagViewModel,
        /// it is not derived from ID.
        /// </summary>
        internal bool IsNewEntry = false;
        public AzAusnahmeTagViewModel(ArbeitszeitViewModel parent, ArbeitszeitenTage entry) : base(entry)
        {
            Parent = parent;
        }

        public AzAusnahmeTagViewModel(ArbeitszeitViewModel parent, ArbeitszeitenTage entry, bool isNewEntry) : base(entry)
        {
            Parent = parent;
            IsNewEntry = isNewEntry;
        }
        public override bool SupportsTechDaten => true;

        public ArbeitszeitViewModel Parent { get; set; }

        /// <summary>
        /// True only when an entity is attached, the parent uses regular working time, and this day
        /// is not flagged as an exception. It checks the live IstAusnahme property, not the
        /// entity's stored flag.
        /// </summary>
        public bool IstRegelmäßig => OriginalItem != null && Parent.IstRegelmäßigeArbeitszeit && !IstAusnahme;

        /// <summary>
        /// Exception time, stored separately from Zeit.
        /// </summary>
        public  ZeitraumTypeViewModel AusnahmeZeit { get => GetValue<ZeitraumTypeViewModel>(); set => SetValue(value); }

        public bool IstAusnahme { get => GetValue<bool>(); set => SetValue(value); }


        public ZeitraumTypeViewModel Zeit { get => GetValue<ZeitraumTypeViewModel>(); set => SetValue(value); }

        public DateTime? Ausnahmedatum { get => GetValue<DateTime?>(); set => SetValue(value); }

        public TechDatenType Techdaten { get => GetValue<TechDatenType>(); set => SetValue(value); }
        public int ID { get => GetValue<int>(); set => SetValue(value); }

        public override void ReadValues(ArbeitszeitenTage item)
        {
            ID = item.ID;
            IstAusnahme = item.IstAusnahme;
            // The exception time is read separately from the regular time.
            AusnahmeZeit = new ZeitraumTypeViewModel(item.AusnahmeZeit, null);
            Zeit = new ZeitraumTypeViewModel(item.Zeit, null);
            Ausnahmedatum = item.Ausnahmedatum;

            // A fresh TechDatenType is created on every read and then filled from the entity.
            // WriteValues calls WriteTechDaten with the arguments swapped.
            Techdaten = new TechDatenType();

            WriteTechDaten(Techdaten, item.TechDaten);

            // Resetting after all assignments makes the freshly loaded values the baseline for
            // change tracking.
            ResetChangeTracker();
        }
        public override void WriteValues(ArbeitszeitenTage item)
        {
            // Assigns only when the values differ, so an unchanged entity property is never
            // touched. object.Equals also treats two null dates as equal.
            if (!object.Equals(item.IstAusnahme, IstAusnahme))
            {
                item.IstAusnahme = IstAusnahme;
            }

            if (!object.Equals(item.Ausnahmedatum, Ausnahmedatum)) item.Ausnahmedatum = Ausnahmedatum;
           
            // Each view model writes into its own field, item.AusnahmeZeit and item.Zeit.
            AusnahmeZeit.WriteValues(item.AusnahmeZeit);
            Zeit.WriteValues(item.Zeit);

            // Copies the technical data from the view model back into the entity, the reverse of
            // the call in ReadValues.
            WriteTechDaten(item.TechDaten, Techdaten);

            // After writing, the current values become the new baseline, so the item no longer
            // reports changes.
            ResetChangeTracker();
        }


    }
}
