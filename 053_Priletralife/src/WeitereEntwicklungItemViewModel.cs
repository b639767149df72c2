/*
 * Sets up the "further development" result view model as a DevExpress POCO view model, whose
 * `SetData` keeps the entity and loads its values through `ReadValues`.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;

namespace Priletra.life
{
    public partial class WeitereEntwicklungItemViewModel
        : ErgebnisViewModelBase
        , Raldero.Infrastructure.Interfaces.IReadWriteData<data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung>
    {
        public static ErgebnisViewModelBase Create()
        {

            // `ViewModelSource` builds the generated POCO subclass, which adds the
            // change-notification support that a plain `new` instance would lack.
            return ViewModelSource.Create(() => new WeitereEntwicklungItemViewModel());
        }
        public bool SupportsTechDaten { get; private set; } = true;
        public static new void BuildMetadata(MetadataBuilder<WeitereEntwicklungItemViewModel> Builder)
        {
            // The public one-argument methods would otherwise be turned into commands by the POCO
            // generator.
            Builder.CommandFromMethod(x => x.ReadValues(null)).DoNotCreateCommand();
            Builder.CommandFromMethod(x => x.WriteCurrentValues(null)).DoNotCreateCommand();
        }

        /// <summary>
        /// `ref` is never reassigned here; the entity is only stored and read.
        /// </summary>
        internal void SetData(ref data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung Item)
        {
            this.OriginalItem = Item;
            this.ReadValues(Item);
        }

        Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung OriginalItem;

        public WeitereEntwicklungItemViewModel() : base()
        {

        }

        public override bool SaveData(Raldero.Infrastructure.Messages.SaveEventMessage data)
        {
            // Reports success without writing anything.
            return true;
        }

    }

}
