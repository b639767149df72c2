/*
 * Wraps one stored group membership (a TeilnehmerfilterReg row) for display and editing in a group
 * assignment view. ReadValues copies the entity's ids, remarks and period into observable
 * properties, and WriteValues writes changed values back. Setting AssociatedMembers, usually
 * through ApplyAssociatedMembers, rebuilds ValidityHistory from the members' periods. That rebuild
 * raises change notifications for the derived HasValidityHistory, VerlaufText and IsInvalid.
 * IsInvalid tests the current day against the membership's own period and every history period.
 * SetRowNumberColumWidth supplies the left indent used for history rows.
 */
using DevExpress.Mvvm.POCO;
using Raldero.Components;
using Raldero.Components.Extensions;
using Raldero.Infrastructure;
using Raldero.Types;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Pages.Gruppenzuordnung;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;

namespace Priletra.life {
    public class GruppenTnViewModel : SingleDbDataItemViewModel<TeilnehmerfilterReg>
    {
        private string _NameString;

        public GruppenTnViewModel() { }

        public GruppenTnViewModel(TeilnehmerfilterReg DbItem) : base(DbItem) {}

        [MandatoryProperty]
        public int Id { get => GetValue<int>(); set => SetValue(value); }

        public int? TeilnahmeId { get => GetValue<int?>(); set => SetValue(value); }

        [MandatoryProperty]
        public int PersonId { get => GetValue<int>(); set => SetValue(value); }

        [MandatoryProperty]
        public int KategorieID { get => GetValue<int>(); set => SetValue(value); }

        public string Bemerkungen { get => GetValue<string>(); set => SetValue(value); }

        [MandatoryProperty]
        public ZeitraumType Zeitraum { get => GetValue<ZeitraumType>(); set => SetValue(value); }

        public System.Collections.Generic.IEnumerable<GruppenTnViewModel> AssociatedMembers {
            // An unset value reads as an empty sequence, so OnAssociatedMembersChanged and any
            // other caller never has to handle null.
            get => GetValue<System.Collections.Generic.IEnumerable<GruppenTnViewModel>>() ?? [];
            set =>  SetValue(value, OnAssociatedMembersChanged);
        }

        void OnAssociatedMembersChanged() {
            // Each associated member becomes one history item that carries its period and the
            // period's text form, so the history has exactly as many entries as there are
            // associated members.
            ValidityHistory = AssociatedMembers.Select(x => new ValidityHistoryItemViewModel(x.Zeitraum, x.Zeitraum.ToString("unbegrenzt"))).ToArray();
        }


        /// <summary>
        /// ValidityHistory stays null until AssociatedMembers is first set, and a null history
        /// counts as having no history.
        /// </summary>
        public bool HasValidityHistory => ValidityHistory?.Any() ?? false;
        public Visibility HasValidityHistoryVisibility => HasValidityHistory.ToVisibility();
        internal double RowNumberColumWidth { get; set; }

        /// <summary>
        /// History rows are shifted right by the row-number column's width; for example, a width of
        /// 30 gives the margin (30, 0, 0, 0).
        /// </summary>
        public Thickness HistoryIndentMargin => new(RowNumberColumWidth, 0, 0, 0);

        [MandatoryProperty]
        public System.Collections.Generic.IEnumerable<ValidityHistoryItemViewModel> ValidityHistory {
            get => GetValue<System.Collections.Generic.IEnumerable<ValidityHistoryItemViewModel>>();
            private set => SetValue(value, OnValidityHistoryChanged);
        }

        /// <summary>
        /// These properties are computed from ValidityHistory and have no setters, so bound
        /// controls only refresh through these notifications.
        /// </summary>
        void OnValidityHistoryChanged() {
            RaisePropertiesChanged(nameof(HasValidityHistory));
            RaisePropertiesChanged(nameof(HasValidityHistoryVisibility));
            RaisePropertiesChanged(nameof(VerlaufText));
            RaisePropertiesChanged(nameof(IsInvalid));
        }

        /// <summary>
        /// Only a membership whose period has an end (Bis) can be continued; an open-ended
        /// membership returns false.
        /// </summary>
        internal bool CanContinueMembership() => Zeitraum.Bis is not null;

        public int? AuftragID { get; set; }
        public int? StandortID { get; set; }
        public int? MandantID { get; set; }

        /// <summary>
        /// When Name is set, it takes priority and the stored string is ignored; the stored string
        /// is used only while Name is null.
        /// </summary>
        public string NameString { get => Name is null ? _NameString : Name.ToString(NameType.NameFormat.VornameNachname); set => _NameString = value; }

        public Priletra.life.data.ValueTypeClasses.NameType Name { get; set; }

        public string Auftrag { get; set; }
        public Teilnahmestatus? Status { get; set; }

        public string VerlaufText {
            get {
                return ValidityHistory?.Any() ?? false ? "Verlauf" : "keine Historie";
            }
        }

        public override bool SupportsTechDaten => false;

        /// <summary>
        /// The reference date is the end of today, so the comparison uses the current day rather
        /// than the exact current time.
        /// </summary>
        System.DateTime CurrentReferenceDate => DateTime.Now.Date.EndOfDay();

        /// <summary>
        /// The membership is invalid only if neither its own period nor any history period contains
        /// today. For example, if its own period ended yesterday but one history item covers today,
        /// it is not invalid.
        /// </summary>
        public bool IsInvalid => !Zeitraum.Contains(CurrentReferenceDate) && !(ValidityHistory?.Any(x => x.Zeitraum.Contains(CurrentReferenceDate)) ?? false);

        public override void ReadValues(TeilnehmerfilterReg Item) {
            // A null entity leaves every value unchanged.
            if (Item is null) return;
            Id = Item.ID;
            KategorieID = Item.KategorieID;
            PersonId = Item.PersonID;
            TeilnahmeId = Item.TeilnahmeverlaufID;
            Bemerkungen = Item.Bemerkungen;
            // The entity's period is wrapped in a new ZeitraumType instance instead of sharing the
            // entity's object.
            Zeitraum = new ZeitraumType(Item.Zeitraum);
        }

        /// <summary>
        /// Each field is assigned only when it differs, so unchanged values leave the entity
        /// untouched.
        /// </summary>
        public override void WriteValues(TeilnehmerfilterReg Item) {
            if (!Equals(Id, Item.ID)) Id = Item.ID;
            if (!Equals(KategorieID, Item.KategorieID)) Item.KategorieID = KategorieID;
            if (!Equals(PersonId, Item.PersonID)) Item.PersonID = PersonId;
            if (!Equals(TeilnahmeId, Item.TeilnahmeverlaufID)) Item.TeilnahmeverlaufID = TeilnahmeId;
            if (!Equals(Bemerkungen, Item.Bemerkungen)) Item.Bemerkungen = Bemerkungen;
            if (!Equals(Zeitraum, Item.Zeitraum)) Item.Zeitraum=new ZeitraumType(Zeitraum);
        }

        /// <summary>
        /// Because the parameter is params, callers can pass one group, several groups or none;
        /// passing none yields an empty array and therefore an empty history.
        /// </summary>
        internal void ApplyAssociatedMembers(params GruppenTnViewModel[] Items) {
            AssociatedMembers = Items;
        }

        /// <summary>
        /// Notifies the history-related bindings again without changing any values.
        /// </summary>
        public void RefreshView() {
            Changed(nameof(ValidityHistory), nameof(HasValidityHistoryVisibility), nameof(VerlaufText));
        }

        /// <summary>
        /// HistoryIndentMargin is computed from this width, so it has to be notified after the
        /// width is stored.
        /// </summary>
        public void SetRowNumberColumWidth(double RowNumberColumWidth) {
            this.RowNumberColumWidth = RowNumberColumWidth;
            Changed(nameof(HistoryIndentMargin));
        }
    }
}

namespace Priletra.life {
    /// <summary>
    /// Marks a property of a group membership that every stored membership has (its ids and period).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class MandatoryPropertyAttribute : Attribute
    {
    }
}
