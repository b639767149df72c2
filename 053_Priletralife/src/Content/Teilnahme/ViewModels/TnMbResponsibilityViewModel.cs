/*
 * Reuses the debitor responsibility view model for the Maßnahmebetreuung. DebitorId maps to
 * BetreuungKontaktID and ApId to BetreuungKontaktAnsprechpartnerID of the Teilnahmeverlauf.
 * Because the stored id is already a contact id, ApplyLinkedDataAsync skips the AuftraegeDebitoren
 * lookup.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers.Cases;
using System;

namespace Priletra.life.Content.Teilnahme.ViewModels
{
    public class TnMbResponsibilityViewModel : TnDebitorResponsibilityViewModel
    {
        /// <summary>
        /// The base constructor calls ReadValues, which runs this override, so the Betreuung
        /// columns are read from the start.
        /// </summary>
        public TnMbResponsibilityViewModel(Teilnahmeverlauf item, IAddressableData linkedResponsibility)
            : base(item, linkedResponsibility)
        {
        }

        public TnMbResponsibilityViewModel(Teilnahmeverlauf item) : this(item, null) { }

        public override string DisplayName => "Maßnahmebetreuung";
        public override string NullText => "Keine Maßnahmebetreuung";
        public override string NullTextDetails => "(Es wurde keine Maßnahmebetreuung zugeordnet)";

        public override void ReadValues(TeilnehmerZustaendigkeiten item)
        {
            if (OverridenOriginalItem is null) return;

            SetValue(OverridenOriginalItem.BetreuungKontaktID, nameof(DebitorId));
            ApId = OverridenOriginalItem.BetreuungKontaktAnsprechpartnerID;

            ApplyLinkedDataAsync(true);
        }

        public override void WriteValues(TeilnehmerZustaendigkeiten item)
        {
            if (!Equals(DebitorId, OverridenOriginalItem.BetreuungKontaktID))
                OverridenOriginalItem.BetreuungKontaktID = DebitorId;

            if (!Equals(ApId, OverridenOriginalItem.BetreuungKontaktAnsprechpartnerID))
                OverridenOriginalItem.BetreuungKontaktAnsprechpartnerID = ApId;
        }

        public override async void ApplyLinkedDataAsync(bool loadContact)
        {
            // The stored id is used directly as the contact id for LoadContactApAsync.
            DebitorContactId = DebitorId;

            if (DebitorId is null)
            {
                LinkedResponsibility = null;
                return;
            }

            await LoadContactApAsync(loadContact);
        }
    }
}
