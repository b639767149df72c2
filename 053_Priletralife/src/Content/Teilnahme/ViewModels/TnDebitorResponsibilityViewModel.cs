/*
 * Edits the Kosten-/Bedarfsträger of a Teilnahmeverlauf held in OverridenOriginalItem. DebitorId
 * holds the ID of an AuftraegeDebitoren row, and ApId holds the contact person.
 * ApplyLinkedDataAsync resolves DebitorId to a contact id, then LoadContactApAsync loads the
 * company and optional person into LinkedResponsibility. UpdateDataAsync and DeleteAsync persist
 * the values by reloading the entity in a fresh context, writing the values onto it and saving.
 */
using Priletra.life.Content.Orientations.Commissions.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers.Cases;
using Priletra.life.Managers.Responsibilities;
using Priletra.life.Types;
using Raldero.Infrastructure.Extensions;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life.Content.Teilnahme.ViewModels
{
    public class TnDebitorResponsibilityViewModel : TnResponsibilityViewModel
    {
        /// <summary>
        /// WICHTIG!!!<br/>
        /// Wird nach der Datenabfrage nach dem Speichern nicht wieder genutzt!
        /// </summary>
        internal Teilnahmeverlauf OverridenOriginalItem;

        /// <summary>
        /// Passes nulls to the base and reads from the given entity instead. ReadValues is virtual,
        /// so subclasses' overrides run here.
        /// </summary>
        public TnDebitorResponsibilityViewModel(Teilnahmeverlauf item, IAddressableData linkedResponsibility)
            : base(null, null, linkedResponsibility)
        {
            OverridenOriginalItem = item;
            ReadValues(null);
        }

        public TnDebitorResponsibilityViewModel(Teilnahmeverlauf item) : this(item, null) { }

        public override string DisplayName => "Kosten-/Bedarfsträger";
        public override string NullText => "Selbstzahler";
        public override string NullTextDetails => "(Es wurde kein Kosten-/Bedarfsträger zugeordnet)";

        #region Properties

        /// <summary>
        /// Id des Debitoreneintrags
        /// </summary>
        public int? DebitorId
        {
            get => GetValue<int?>();
            // Changing the id through the property reloads the linked data without the contact
            // person.
            set => SetValue(value, OnDebitorIdChanged);
        }

        private void OnDebitorIdChanged()
        {
            ApplyLinkedDataAsync(false);
        }

        public int? DebitorContactId
        {
            get => GetValue<int?>();
            set => SetValue(value);
        }

        public int? ApId
        {
            get => GetValue<int?>();
            set => SetValue(value);
        }

        /// <summary>
        /// Throws if OverridenOriginalItem is null.
        /// </summary>
        public int? AuftragId => OverridenOriginalItem.AuftragID;

        #endregion


        #region Methods

        public override void ReadValues(TeilnehmerZustaendigkeiten item)
        {
            if (OverridenOriginalItem is null) return;

            // Sets the value without going through the property setter, so OnDebitorIdChanged is
            // skipped. The call below uses loadContact true instead.
            SetValue(OverridenOriginalItem.DebitorID, nameof(DebitorId));
            ApId = OverridenOriginalItem.DebitorAnsprechpartnerID;

            ApplyLinkedDataAsync(true);
        }

        public override void WriteValues(TeilnehmerZustaendigkeiten item)
        {
            // Only differing values are assigned, so an unchanged field is not touched on the
            // entity. The item parameter is not used.
            if (!Equals(DebitorId, OverridenOriginalItem.DebitorID))
                OverridenOriginalItem.DebitorID = DebitorId;

            if (!Equals(ApId, OverridenOriginalItem.DebitorAnsprechpartnerID))
                OverridenOriginalItem.DebitorAnsprechpartnerID = ApId;
        }

        /// <summary>
        /// Lädt den Kosten-/Bedarfsträger anhand des Debitoreneintrags aus DB
        /// </summary>
        public virtual async void ApplyLinkedDataAsync(bool loadContact)
        {
            // async void: callers continue before loading ends, so LinkedResponsibility is set
            // later and exceptions cannot be awaited.
            if (DebitorId is null)
            {
                LinkedResponsibility = null;
                return;
            }

            await using var db = ConnectionManager.NewDataContext();

            // Soft-deleted rows are treated as missing, which leaves no linked responsibility.
            var item = await db.AuftraegeDebitoren
                .AsNoTracking()
                .SingleOrDefaultAsync(x => x.ID == DebitorId.Value && !x.TechDaten.Geloescht);

            if (item is null)
            {
                LinkedResponsibility = null;
                return;
            }

            // The row's DebitorID is the contact id that LoadContactApAsync uses to find the
            // company.
            DebitorContactId = item.DebitorID;

            await LoadContactApAsync(loadContact);
        }

        /// <summary>
        /// Resolves DebitorContactId to a company. If loadAp is true and ApId is set, it also
        /// resolves the person. LinkedResponsibility ends up as the person bound to the company,
        /// the company alone, or null.
        /// </summary>
        protected async Task LoadContactApAsync(bool loadAp = true)
        {
            if (DebitorContactId is null)
            {
                LinkedResponsibility = null;
                return;
            }

            var Companies = await CaseManager.Instance.LoadCompaniesAsync([DebitorContactId.Value], true);
            var company = Companies.SingleOrDefault();

            if (company is null)
            {
                LinkedResponsibility = null;
                return;
            }

            PersonViewModelBase<KontakteAnsprechpartner> ap = null;
            if (loadAp && ApId.HasValue)
            {
                var Persons = await CaseManager.Instance.LoadCompanyApAsync([ApId.Value], true, true);
                ap = Persons.SingleOrDefault();
            }

            if (ap is null)
            {
                LinkedResponsibility = company;
                return;
            }

            // The person is converted to a company contact view and given the company's name, id
            // and object before being published.
            var apAs = ap.As<CompanyApViewModel, PersonViewModelBase<KontakteAnsprechpartner>>();
            apAs.CompanyName = company.DisplayName;
            apAs.CompanyId = company.Id;
            apAs.Company = company;

            LinkedResponsibility = apAs;
        }

        /// <summary>
        /// Clears both ids, persists them, then refreshes the display. With DebitorId null, that
        /// refresh sets LinkedResponsibility to null.
        /// </summary>
        internal async Task DeleteAsync()
        {
            DebitorId = null;
            ApId = null;

            await UpdateDataAsync();
            ApplyLinkedDataAsync(false);
        }

        internal async Task UpdateDataAsync()
        {
            await using var db = ConnectionManager.NewDataContext();

            // Reloads the entity tracked by this context so that WriteValues changes are saved by
            // it. SingleAsync throws if the row no longer exists.
            var Teilnahme = await db.Teilnahmeverlauf.SingleAsync(x => x.ID == OverridenOriginalItem.ID);
            OverridenOriginalItem = Teilnahme;

            WriteValues(null);

            // HasChanges comes from the view model's change tracking. Without changes, nothing is
            // saved and the values are not re-read.
            if (HasChanges)
            {
                await db.SaveChangesAsync();

                Log.Info($"Kostenträger aktualisiert: TnId {OverridenOriginalItem.ID}");

                // Re-reads from the saved entity, then resets the tracker so these values become
                // the new baseline.
                ReadValues(null);
                ResetChangeTracker();
            }
        }

        public override void RestoreOriginalValues()
        {
            // Discards unsaved edits by re-reading from OverridenOriginalItem.
            ReadValues(null);
        }

        #endregion
    }
}
