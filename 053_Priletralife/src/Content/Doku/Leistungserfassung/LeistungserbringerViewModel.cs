/*
 * Wraps a LeistungserbringerModel for editing: the constructor copies its values in through
 * ReadValues, and WriteCurrentValues later copies the edited values back. Changing Quelle tells
 * bindings that ContentMode changed. Setting a non-empty Role calls the visibility callback
 * supplied by the caller.
 */
using System;
using Raldero.Components.UI;
using Raldero.Infrastructure.Interfaces;
using static Priletra.life.data.EnhancedProperties.LeistungEnhancedProperties;
using Priletra.life.local;
using Raldero.Types.Enums;
using Raldero.Components;

namespace Priletra.life.Content.Doku.Leistungserfassung
{
    public class LeistungserbringerViewModel : ViewModelBase, IReadWriteData<LeistungserbringerModel>
    {
        internal LeistungserbringerModel OriginalItem;
        internal Action EvaluateDefaultLeistungserbringerVisibility;

        /// <summary>
        /// Change tracking is switched off for this view model.
        /// </summary>
        protected override bool ChangeTrackingEnabled { get { return false; } }
        public LeistungserbringerViewModel(LeistungserbringerModel OriginalItem, Action EvaluateDefaultLeistungserbringerVisibility)
        {
            this.OriginalItem = OriginalItem;
            this.EvaluateDefaultLeistungserbringerVisibility = EvaluateDefaultLeistungserbringerVisibility;
            // ReadValues runs after the callback is stored, but it sets Role through SetValue
            // directly, so loading a model does not call the callback.
            ReadValues(OriginalItem);
        }
        public int QuelleId
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }
        public EintragGespächspartnerArt Quelle
        {
            get { return GetValue<EintragGespächspartnerArt>(); }
            set { SetValue(value, OnQuelleChanged); }
        }
        void OnQuelleChanged()
        {
            RaisePropertyChanged("ContentMode");
        }
        /// <summary>
        /// Maps Quelle to a chooser mode, e.g. Gesprächspartner gives Kontakt. Any other value
        /// throws ArgumentException when this is read.
        /// </summary>
        public TextboxWithChoosing.ContentModes ContentMode
        {
            get
            {
                switch (Quelle)
                {
                    case EintragGespächspartnerArt.Eintragsteller:
                        return TextboxWithChoosing.ContentModes.Mitarbeiter;
                    case EintragGespächspartnerArt.Gesprächspartner:
                        return TextboxWithChoosing.ContentModes.Kontakt;
                    case EintragGespächspartnerArt.Ansprechpartner:
                        return TextboxWithChoosing.ContentModes.KontakteAnsprechpartnerWithoutParent;
                    default: throw new ArgumentException("Source is not supported");
                }
            }
        }
        public string Role
        {
            get { return GetValue<string>(); }
            set { SetValue(value, OnRoleChanged); }
        }

        /// <summary>
        /// Only a non-empty Role calls the callback, so clearing Role does not. The callback must
        /// be non-null at that point.
        /// </summary>
        void OnRoleChanged()
        {
            if (!string.IsNullOrEmpty(Role))
            {
                EvaluateDefaultLeistungserbringerVisibility();
            }
        }


        public void ReadValues(LeistungserbringerModel Item)
        {
            QuelleId = Item.QuelleId;
            Quelle = Item.Quelle;
            SetValue(Item.Role, "Role");
        }

        /// <summary>
        /// Each field is compared with object.Equals and assigned only when it differs, so the
        /// model's setters never run for unchanged values.
        /// </summary>
        public void WriteCurrentValues(LeistungserbringerModel Item)
        {
            if (!object.Equals(Item.QuelleId, QuelleId))
            {
                Item.QuelleId = QuelleId;
            }
            if (!object.Equals(Item.Quelle, Quelle))
            {
                Item.Quelle = Quelle;
            }
            if (!object.Equals(Item.Role, Role))
            {
                Item.Role = Role;
            }
        }
    }
}
