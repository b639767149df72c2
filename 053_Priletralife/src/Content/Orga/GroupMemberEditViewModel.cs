/*
 * Holds one group member entry for editing and exposes its person id and participation id as a
 * SelectedMember pair. The constructor seeds the pair from the wrapped GruppenTnViewModel. Setting
 * the pair later writes both ids back into that entry, so the entry is edited in place.
 */
using System;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.life.Integration.ReportingFolder;
using Priletra.life.Types.Domains;
using Priletra.life.Types.Domains.Gruppenzuordnung;

using System.Windows;

namespace Priletra.life.Content.Orga
{
    public class GroupMemberEditViewModel : ViewModelBase
    {
        /// <summary>
        /// Returns false for the base class's change-tracking switch.
        /// </summary>
        protected override bool ChangeTrackingEnabled => false;

        public GroupMemberEditViewModel(GruppenTnViewModel Entry, GroupSelectionParameter MemberSelectionParameter, bool? MemberSelectionIsEnabled = null, DateTime? ValidityStartMinmumValue = null)
        {
            this.Entry = Entry;
            this.MemberSelectionParameter = MemberSelectionParameter;
            // A null argument means selection is enabled; only an explicit false turns it off.
            this.MemberSelectionIsEnabled = MemberSelectionIsEnabled ?? true;
            this.ValidityStartMinmumValue = ValidityStartMinmumValue;

            // Must run after Entry is assigned, because it reads Entry's ids; e.g. PersonId 12 and
            // TeilnahmeId null give the pair (12, null).
            ApplySelectedMember();
        }

        private void ApplySelectedMember()
        {
            // Uses the SetValue overload without a callback, so seeding does not run
            // OnSelectedMemberChanged.
            SetValue<Tuple<int, int?>>(new (Entry.PersonId, Entry.TeilnahmeId), nameof(SelectedMember));
        }

        public bool MemberSelectionIsEnabled { get; private set; }

        public DateTime? ValidityStartMinmumValue
        {
            get
            {
                return GetValue<DateTime?>(nameof(ValidityStartMinmumValue));
            }
            set
            {
                SetValue(value, nameof(ValidityStartMinmumValue));
            }
        }

        public GruppenTnViewModel Entry
        {
            get
            {
                return GetValue<GruppenTnViewModel>(nameof(Entry));
            }
            set
            {
                SetValue(value, nameof(Entry));
            }
        }

        public Tuple<int, int?> SelectedMember
        {
            get
            {
                return GetValue<Tuple<int, int?>>(nameof(SelectedMember));
            }
            set
            {
                SetValue(value, OnSelectedMemberChanged, nameof(SelectedMember));
            }
        }

        private void OnSelectedMemberChanged()
        {
            // A null selection leaves Entry's ids as they were rather than clearing them.
            if (SelectedMember != null)
            {
                Entry.PersonId = SelectedMember.Item1;
                Entry.TeilnahmeId = SelectedMember.Item2;
            }
        }

        public GroupSelectionParameter MemberSelectionParameter
        {
            get
            {
                return GetValue<GroupSelectionParameter>(nameof(MemberSelectionParameter));
            }
            set
            {
                SetValue(value, nameof(MemberSelectionParameter));
            }
        }
    }
}
