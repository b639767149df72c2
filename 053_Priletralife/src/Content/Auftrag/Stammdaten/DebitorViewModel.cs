/*
 * Binds one order-debtor link row to a change-tracked view model, with its properties stored
 * through the base GetValue/SetValue pair. ReadValues copies the entity's keys and flag into
 * properties and starts LoadLinkedDataAsync, which fetches the debtor company and the optional
 * contact person, each with its non-deleted addresses. WriteValues copies edited values back and
 * assigns only the fields that differ.
 */
using System;
using System.Linq;
using Priletra.life.Managers.Cases;
using AuftragDebitor = Priletra.life.data.EntityClasses.AuftraegeDebitoren;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Auftrag.Stammdaten
{
    public class DebitorViewModel : SingleDbDataItemViewModel<AuftragDebitor>
    {

        public DebitorViewModel(AuftragDebitor dbItem) : base(dbItem)
        {

        }

        public int Id
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public bool IsPrimary
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public int AuftragId
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public int DebitorId
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public int? DebitorAnsprechpartnerId
        {
            get => GetValue<int?>();
            set => SetValue(value);
        }

        public CompanyViewModelBase<Kontakte> Contact
        {
            get => GetValue<CompanyViewModelBase<Kontakte>>();
            set => SetValue(value);
        }

        public PersonViewModelBase<KontakteAnsprechpartner> ContactPerson
        {
            get => GetValue<PersonViewModelBase<KontakteAnsprechpartner>>();
            set => SetValue(value);
        }


        public override bool SupportsTechDaten => true;

        public TechDatenType TechDaten
        {
            get => GetValue<TechDatenType>();
            set => SetValue(value);
        }

        /// <summary>
        /// Fire-and-forget loader. Because it is async void, callers cannot await it. Any exception
        /// is caught and logged with its message only, including SingleAsync finding no row or
        /// several rows. Nothing is loaded while Id is 0.
        /// </summary>
        internal async void LoadLinkedDataAsync()
        {
            try
            {
                if (this.Id != 0)
                {
                    await using var database = ConnectionManager.NewDataContext("LoadLinkedDataAsync");

                    // Reloads the company only when none is held or it belongs to another debtor.
                    // For example, Contact.Id 7 with DebitorId 7 skips both queries.
                    if (this.Contact == null || Contact.Id != this.DebitorId)
                    {
                        var contact = await database.Kontakte.AsNoTracking().SingleAsync(x => x.ID == this.DebitorId);
                        this.Contact = new CompanyViewModelBase<Kontakte>(contact);
                        // Addresses flagged Geloescht in TechDaten are excluded before being
                        // passed to ReadAddressData.
                        var addresses = await database.FirmenAdressen.AsNoTracking().Where(x => x.FirmaId == this.DebitorId && !x.TechDaten.Geloescht).ToArrayAsync();
                        Contact.ReadAddressData(addresses);
                    }

                    if (DebitorAnsprechpartnerId != null)
                    {
                        // The person follows the same reuse rule: a held ContactPerson whose Id
                        // equals the nullable key is kept.
                        if (ContactPerson == null || ContactPerson.Id != DebitorAnsprechpartnerId)
                        {
                            var person = await database.KontakteAnsprechpartner.AsNoTracking().SingleAsync(x => x.ID == DebitorAnsprechpartnerId);
                            this.ContactPerson = new PersonViewModelBase<KontakteAnsprechpartner>(person);
                            // The cast lifts PersonID to int? so it compares against the nullable
                            // key.
                            var addresses = await database.PersonenAdressen.AsNoTracking().Where(x => (int?) x.PersonID == DebitorAnsprechpartnerId && !x.TechDaten.Geloescht).ToArrayAsync();
                            ContactPerson.ReadAddressData(addresses);
                        }
                    }
                    else
                    {
                        // Without a contact-person key, any previously loaded person is dropped.
                        this.ContactPerson = null;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Info("DebitorViewModel::LoadLinkedDataAsync - Exception: " + ex.Message);
            }
        }

        public override void ReadValues(AuftragDebitor Item)
        {
            this.Id = Item.ID;
            this.AuftragId = Item.AuftragID;
            this.DebitorId = Item.DebitorID;
            this.DebitorAnsprechpartnerId = Item.DebitorAnsprechpartnerID;
            this.IsPrimary = Item.IstPrimaer;
            // This call is not awaited. ReadValues continues once the loader reaches its first
            // incomplete await, so Contact and ContactPerson may be assigned after this method
            // returns.
            LoadLinkedDataAsync();

            // A fresh TechDatenType is filled from the entity's TechDaten. ResetChangeTracker runs
            // last, after every property read here has been set.
            TechDaten = new TechDatenType();
            this.WriteTechDaten(TechDaten, Item.TechDaten);
            ResetChangeTracker();
        }

        public override void WriteValues(AuftragDebitor Item)
        {
            // Each field is assigned only when Object.Equals reports a difference. For example, Id
            // 5 on both sides leaves Item.ID untouched.
            if (!Object.Equals(this.Id, Item.ID))
            {
                Item.ID = this.Id;
            }

            if (!Object.Equals(this.AuftragId, Item.AuftragID))
            {
                Item.AuftragID = this.AuftragId;
            }

            if (!Object.Equals(this.DebitorId, Item.DebitorID))
            {
                Item.DebitorID = this.DebitorId;
            }

            // For the nullable key, null on both sides counts as equal, so nothing is written.
            if (!Object.Equals(this.DebitorAnsprechpartnerId, Item.DebitorAnsprechpartnerID))
            {
                Item.DebitorAnsprechpartnerID = this.DebitorAnsprechpartnerId;
            }

            if (!Object.Equals(this.IsPrimary, Item.IstPrimaer))
            {
                Item.IstPrimaer = this.IsPrimary;
            }

            // TechDaten is written unconditionally. Its arguments are in the reverse order of
            // ReadValues, so here the entity's TechDaten comes first.
            this.WriteTechDaten(Item.TechDaten, this.TechDaten);
        }
    }
}
