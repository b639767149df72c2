/*
 * Small view models that fill group content areas: an Auftrag caption, a shared empty placeholder,
 * a plain text block and a Tn summary. Each overrides ChangeTrackingEnabled to false. The Tn view
 * model holds an AutoLoadPerson and a group id, and it works out every displayed value from that
 * person's active registration for the group.
 */
using Raldero.Components.UI;

namespace Priletra.life.Classes {
    public class GroupContentAuftragViewModel : ViewModelBase {
        public string DisplayName { get => GetValue<string>(); set => SetValue(value); }
        public string Description { get => GetValue<string>(); set => SetValue(value); }
        protected override bool ChangeTrackingEnabled => false;
    }

    public class GroupContentEmptyViewModel : ViewModelBase {
        static GroupContentEmptyViewModel _empty = null;

        /// <summary>
        /// Hands out one shared instance, created on first access and reused afterwards.
        /// </summary>
        public static GroupContentEmptyViewModel Empty
            => _empty ??= new();

        protected override bool ChangeTrackingEnabled => false;
    }

    public class GroupContentTextViewModel : ViewModelBase {
        public GroupContentTextViewModel() { }

        public GroupContentTextViewModel(string? text) => this.Text = text;

        /// <summary>
        /// This is a property, so every read returns a new instance with Text unset.
        /// </summary>
        public static GroupContentTextViewModel Create => new();

        public string Text { get => GetValue<string>(); set => SetValue(value); }
        protected override bool ChangeTrackingEnabled => false;
    }

    public class GroupContentTnViewModel : ViewModelBase {
        readonly AutoLoadPerson Person;
        readonly int GroupId;

        public GroupContentTnViewModel(AutoLoadPerson tnData, int GroupID)
            => (Person, GroupId) = (tnData, GroupID);

        public string DisplayName => Person.Data.ToName();
        /// <summary>
        /// These getters call ActiveRegistrationByGroup again on every read, so nothing is cached
        /// and the values follow the current registration.
        /// </summary>
        public string AuftragName => Person.ActiveRegistrationByGroup(GroupId).Auftrag?.Anzeigename;
        /// <summary>
        /// The status text comes from TvToStatusConverter applied to the group's active
        /// registration; a null converter result gives null.
        /// </summary>
        public string TnStatus => Priletra.life.ValueConverter.TvToStatusConverter.Instance.Convert(Person.ActiveRegistrationByGroup(GroupId), typeof(string), null, null)?.ToString();
        public string TnZeitraum => Person.ActiveRegistrationByGroup(GroupId).Zeitraum.ToString();
        protected override bool ChangeTrackingEnabled => false;
    }
}
