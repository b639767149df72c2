/*
 * Edits one time range of a weekday entry that belongs to an AzWochenTagViewModel, whose parent
 * ArbeitszeitViewModel is reached as Parent.Parent. When that view model uses regular working time
 * and the entity is not an exception, Zeitraum reads and writes the shared RegelmäßigeArbeitszeit
 * instead of the local Zeit. WriteValues then stores that shared range into the entity. ReadValues
 * and WriteValues mirror ID, time and technical data, and each ends by resetting change tracking.
 */
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using static Priletra.life.Extensions.ValueTypes.TechdatenTypeExtensions;

namespace Priletra.life.Content.ViewModels.Items
{
    public class AzTagViewModel : SingleDbDataItemViewModel<ArbeitszeitenTage>
    {
        public AzTagViewModel(AzWochenTagViewModel parent, ArbeitszeitenTage item) : base(item)
        {
            Parent = parent;
        }

        public override bool SupportsTechDaten => true;

        public AzWochenTagViewModel Parent { get; set; }

        /// <summary>
        /// An entity with ID 0 counts as new. AzWochenTagViewModel uses this to decide whether a
        /// removed entry is kept in DeletedZeiten.
        /// </summary>
        internal bool IsNewEntry => ID == 0;

        /// <summary>
        /// Checks the stored entity's IstAusnahme, since this class keeps no exception flag of its
        /// own.
        /// </summary>
        public bool IstRegelmäßig => OriginalItem != null && Parent.Parent.IstRegelmäßigeArbeitszeit && !OriginalItem.IstAusnahme;

        /// <summary>
        /// Read-only if set locally or if the ArbeitszeitViewModel is read-only. The setter stores
        /// only the local flag.
        /// </summary>
        public bool IsReadOnly { get => GetValue<bool>() || Parent.Parent.IsReadOnly; set => SetValue(value); }

        public ZeitraumTypeViewModel Zeitraum
        {
            get => IstRegelmäßig ? Parent.Parent.RegelmäßigeArbeitszeit : Zeit;
            set
            {
                // In regular mode the new range replaces the shared one, and Zeit is set as well
                // so the local copy matches it.
                if (IstRegelmäßig) Parent.Parent.RegelmäßigeArbeitszeit = value;
                Zeit = value;
            }
        }
        public ZeitraumTypeViewModel Zeit { get => GetValue<ZeitraumTypeViewModel>(); set => SetValue(value); }

        public int ID { get => GetValue<int>(); set => SetValue(value); }
        public TechDatenType Techdaten { get => GetValue<TechDatenType>(); set => SetValue(value); }

        public override void ReadValues(ArbeitszeitenTage item)
        {
            ID = item.ID;
            Zeit = new ZeitraumTypeViewModel(item.Zeit, null);

            Techdaten = new TechDatenType();

            WriteTechDaten(Techdaten, item.TechDaten);

            ResetChangeTracker();
        }
        public override void WriteValues(ArbeitszeitenTage item)
        {
            // Writes through Zeitraum, so in regular mode item.Zeit receives the shared range
            // rather than this entry's own Zeit.
            Zeitraum.WriteValues(item.Zeit);

            WriteTechDaten(item.TechDaten, Techdaten);

            ResetChangeTracker();
        }

    }
}
