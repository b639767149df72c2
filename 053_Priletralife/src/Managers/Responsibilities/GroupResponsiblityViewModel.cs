/*
 * Wraps a TeilnehmerfilterZuständigkeiten entity as a responsibility entry view model and adds a
 * GroupId property that mirrors the entity's TeilnehmerfilterID. ReadValues fills the base fields
 * and then GroupId from the entity, and WriteValues pushes both back.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.Types.Responsibilities;

namespace Priletra.life.Managers.Responsibilities
{
    public class GroupResponsiblityViewModel : ResponsibilityEntryViewModelBase<TeilnehmerfilterZuständigkeiten>
    {
        public GroupResponsiblityViewModel(TeilnehmerfilterZuständigkeiten item, ResponsibilityTypeViewModel type, Cases.IAddressableData linkedResponsibility) : base(item, type, linkedResponsibility)
        {
        }

        /// <summary>
        /// Supplies only the entity and passes null for both the type and the linked
        /// responsibility.
        /// </summary>
        public GroupResponsiblityViewModel(TeilnehmerfilterZuständigkeiten item) : this(item, null, null) { }

        public int GroupId
        {
            get => GetValue<int>("GroupId");
            set => SetValue(value, "GroupId");
        }

        public override void ReadValues(TeilnehmerfilterZuständigkeiten item)
        {
            base.ReadValues(item);

            GroupId = item.TeilnehmerfilterID;
        }

        public override void WriteValues(TeilnehmerfilterZuständigkeiten item)
        {
            base.WriteValues(item);

            // The ID is assigned only when it differs, so a matching entity is left untouched.
            if (!object.Equals(item.TeilnehmerfilterID, GroupId))
                item.TeilnehmerfilterID = GroupId;
        }
    }
}
