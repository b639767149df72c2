/*
 * Registration row that links a contact to a filter category. ReadValues copies ID, KategorieID
 * and KontaktID from the entity. WriteValues writes back only KategorieID and KontaktID, and only
 * where they differ, so the entity's ID is never changed by this row.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.SdKontakt.ViewModels.Items.Filter
{
    public class KontakteFilterRegViewModel : FilterRegBaseViewModel<KontaktefilterReg>
    {
        public KontakteFilterRegViewModel(KontaktefilterReg item) : base(item)
        {
        }

        public KontakteFilterRegViewModel()
        {
        }

        public int KontaktID
        {
            get => GetValue<int>(nameof(KontaktID));
            set => SetValue(value, nameof(KontaktID));
        }

        public override void ReadValues(KontaktefilterReg item)
        {
            ID = item.ID;
            KategorieID = item.KategorieID;
            KontaktID = item.KontaktID;
        }

        /// <summary>
        /// Each field is assigned only when it differs from the entity's value; the ID is left to
        /// the entity.
        /// </summary>
        public override void WriteValues(KontaktefilterReg item)
        {
            if (!Equals(item.KategorieID, KategorieID))
            {
                item.KategorieID = KategorieID;
            }
            if (!Equals(item.KontaktID, KontaktID))
            {
                item.KontaktID = KontaktID;
            }
        }
    }
}
