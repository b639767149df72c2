/*
 * Wraps a MedDatZuständigkeiten entity as a responsibility entry view model and adds a PersonId
 * property that mirrors the entity's PersonID. ReadValues fills the base fields and then PersonId,
 * and WriteValues writes both back.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.Types.Responsibilities;

namespace Priletra.life.Managers.Responsibilities
{
    public class MedDataResponsiblityViewModel : ResponsibilityEntryViewModelBase<MedDatZuständigkeiten>
    {
        public MedDataResponsiblityViewModel(MedDatZuständigkeiten item, ResponsibilityTypeViewModel type, Cases.IAddressableData linkedResponsibility) : base(item, type, linkedResponsibility)
        {
        }

        /// <summary>
        /// Supplies only the entity and passes null for both the type and the linked
        /// responsibility.
        /// </summary>
        public MedDataResponsiblityViewModel(MedDatZuständigkeiten item) : this(item, null, null) { }

        public int PersonId
        {
            get => GetValue<int>("PersonId");
            set => SetValue(value, "PersonId");
        }

        public override void ReadValues(MedDatZuständigkeiten item)
        {
            base.ReadValues(item);

            PersonId = item.PersonID;
        }

        public override void WriteValues(MedDatZuständigkeiten item)
        {
            base.WriteValues(item);

            // The ID is assigned only when it differs, so an entity that already matches is not
            // touched.
            if (!object.Equals(item.PersonID, PersonId))
                item.PersonID = PersonId;
        }
    }
}
