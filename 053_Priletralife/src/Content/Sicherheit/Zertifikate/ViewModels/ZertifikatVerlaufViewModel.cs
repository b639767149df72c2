/*
 * Wraps one certificate history row as a bindable view model, storing each property through the
 * base class's GetValue/SetValue. ReadValues copies every column from the entity into the view
 * model, and WriteValues copies them back, assigning only the fields that differ. The two extra
 * constructors build an entry that has no entity yet; the shorter one stamps the logged-in user
 * and the current time.
 */
using Priletra.life.data.EntityClasses;
using System;

namespace Priletra.life.Content.Sicherheit.Zertifikate.ViewModels
{
    internal class ZertifikatVerlaufViewModel : SingleDbDataItemViewModel<CertificatesHistory>
    {
        public ZertifikatVerlaufViewModel(CertificatesHistory dbItem) : base(dbItem)
        {

        }

        public ZertifikatVerlaufViewModel(string actionText, int userId, string? details, DateTime actionDate, int certificateId = default)
        {
            ActionText = actionText;
            UserId = userId;
            Details = details;
            ActionDate = actionDate;
            CertificateId = certificateId;
        }

        /// <summary>
        /// Chains to the full constructor. For example, a call with only an action text and null
        /// details gives the logged-in user's id, ActionDate = DateTime.Now and CertificateId 0.
        /// </summary>
        public ZertifikatVerlaufViewModel(string actionText, string? details, int certificateId = default) : this(actionText, MainModule.ActUser.UserId, details, DateTime.Now, certificateId)
        {
        }

        public int Id
        {
            get => base.GetValue<int>(nameof(Id));
            set => base.SetValue<int>(value, nameof(Id));
        }

        public int UserId
        {
            get => base.GetValue<int>(nameof(UserId));
            set => base.SetValue<int>(value, nameof(UserId));
        }

        public DateTime ActionDate
        {
            get => base.GetValue<DateTime>(nameof(ActionDate));
            set => base.SetValue<DateTime>(value, nameof(ActionDate));
        }

        public string ActionText
        {
            get => base.GetValue<string>(nameof(ActionText));
            set => base.SetValue<string>(value, nameof(ActionText));
        }

        public string? Details
        {
            get => base.GetValue<string>(nameof(Details));
            set => base.SetValue<string>(value, nameof(Details));
        }

        public int CertificateId
        {
            get => base.GetValue<int>(nameof(CertificateId));
            set => base.SetValue<int>(value, nameof(CertificateId));
        }

        /// <summary>
        /// Copies every column including Id, while WriteValues writes back everything except Id, so
        /// the key is only ever read from the entity.
        /// </summary>
        public override void ReadValues(CertificatesHistory Item)
        {
            this.Id = Item.ID;
            this.UserId = Item.UserID;
            this.ActionDate = Item.ActionDate;
            this.ActionText = Item.ActionText;
            this.Details = Item.Details;
            this.CertificateId = Item.CertificateID;
        }

        /// <summary>
        /// Each field is assigned only when it differs from the entity's value, so unchanged
        /// columns are left as they are.
        /// </summary>
        public override void WriteValues(CertificatesHistory Item)
        {
            if (!this.UserId.Equals(Item.UserID))
                Item.UserID = this.UserId;

            if (!this.ActionDate.Equals(Item.ActionDate))
                Item.ActionDate = this.ActionDate;

            if (!this.ActionText.Equals(Item.ActionText))
                Item.ActionText = this.ActionText;

            // A null Details is always assigned, because Equals cannot be called on null;
            // otherwise it is assigned only when the text differs.
            if (this.Details == null ||  !this.Details.Equals(Item.Details))
                Item.Details = this.Details;

            if (!this.CertificateId.Equals(Item.CertificateID))
                Item.CertificateID = this.CertificateId;

        }

        /// <summary>
        /// Has no setter or initializer, so it reports false.
        /// </summary>
        public override bool SupportsTechDaten { get; }
    }
}
