/*
 * Holds one shared CaseManager that tracks the case type currently being managed and loads person
 * and company records into view models. A type change goes through ChangeManagedType, which first
 * raises ManagedTypeChanging so subscribers can veto it, then stores the new value and raises
 * ManagedTypeChanged. Each load method opens its own QlDataContext and fetches the requested rows
 * by ID. When asked, it also fetches photos or addresses in further queries on the same context
 * and hands them to the view models before the context is disposed. CaseMessage is a small message
 * type carrying a CaseMessageReasons value.
 */
using System;
using System.Linq;
using System.ComponentModel;
using Raldero.Infrastructure.Messages;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Priletra.life.data;
using DevExpress.Mvvm;
using System.Threading.Tasks;

namespace Priletra.life.Managers.Cases
{
    public class CaseManager
    {
        /// <summary>
        /// Throws once the shared instance exists, so after the first read of Instance no second
        /// manager can be constructed.
        /// </summary>
        public CaseManager()
        {
            if (_Instance != null)    
            {
                throw new InvalidOperationException("This class is singleton.");
            }
        }

        /// <summary>
        /// Created on the first read and then reused for every later read.
        /// </summary>
        internal static CaseManager Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new CaseManager();
                }

                return _Instance;
            }
        }

        private static CaseManager _Instance;

        #region Case Typing

        public CaseType ManageTyped
        {
            get
            {
                return _ManageTyped;
            }
        }

        private CaseType _ManageTyped;

        /// <summary>
        /// Passing the current type does nothing and raises no event. Otherwise any
        /// ManagedTypeChanging handler may set Cancel to true, and then the type stays as it was
        /// and ManagedTypeChanged is not raised.
        /// </summary>
        public void ChangeManagedType(CaseType NewManagedType)
        {
            if (NewManagedType != ManageTyped)
            {
                CancelEventArgs e = new CancelEventArgs();
                Log.Debug($"CaseManager changing case type to {NewManagedType}");
                OnManagedTypeChanging(this, e);

                if (e.Cancel == false)
                {
                    _ManageTyped = NewManagedType;
                    Log.Info($"CaseManager changed case type to {NewManagedType}");
                    // Subscribers get a fresh argument object here. Its Cancel flag is never read
                    // afterwards, so a handler cannot undo the change.
                    OnManagedTypeChanged(this, new CancelEventArgs());
                }
                else
                {
                    Log.Info($"CaseManager cancel changing case type to {NewManagedType}");
                }
            }
        }

        private readonly WeakEvent<CancelEventHandler, CancelEventArgs> ManagedTypeChangingEvent = new WeakEvent<CancelEventHandler, CancelEventArgs>();

        public event CancelEventHandler ManagedTypeChanging
        {
            add { this.ManagedTypeChangingEvent.Add(value); }
            remove { this.ManagedTypeChangingEvent.Remove(value); }
        }

        void OnManagedTypeChanging()
        {
        }

        private readonly WeakEvent<CancelEventHandler, CancelEventArgs> ManagedTypeChangedEvent = new WeakEvent<CancelEventHandler, CancelEventArgs>();

        public event CancelEventHandler ManagedTypeChanged
        {
            add { this.ManagedTypeChangedEvent.Add(value); }
            remove { this.ManagedTypeChangedEvent.Remove(value); }
        }

        void OnManagedTypeChanged()
        {
        }

        private void OnManagedTypeChanging(object sender, CancelEventArgs e)
        {
            ManagedTypeChangingEvent.Raise(sender, e);
        }

        private void OnManagedTypeChanged(object sender, CancelEventArgs e)
        {
            ManagedTypeChangedEvent.Raise(sender, e);
        }
            #endregion Case Typing

        #region Load data

        /// <summary>
        /// Only IDs found in the table yield a view model. For ids {3, 7} with no row 7, one view
        /// model comes back, and a duplicated ID still matches its row only once. The result order
        /// comes from the query, not from the order of ids. The flags add further queries on the
        /// same context before it is disposed.
        /// </summary>
        public async Task<PersonViewModelBase<TPersonType>[]> LoadPersonsAsync<TPersonType>(int[] ids, bool includePhoto = false, bool includeAddresses = false)
            where TPersonType : PersonenBase
        {
            await using (var db = new QlDataContext())
            {
                var persons = await (
                    from x in db.Set<TPersonType>()
                    where ids.Contains(x.ID)
                    select x).ToArrayAsync();

                var personViewModels = persons.Select(x => new PersonViewModelBase<TPersonType>(x)).ToArray();

                if (includePhoto)
                {
                    var loadedPhotos = await (
                        from x in db.Set<TeilnehmerFotos>()
                        where ids.Contains(x.TeilnehmerID)
                        select x).ToArrayAsync();

                    foreach (PersonViewModelBase<TPersonType> person in personViewModels)
                    {
                        // SingleOrDefault passes null when a person has no photo row and throws if
                        // one person has more than one photo row.
                        person.ReadPhotoData(loadedPhotos.SingleOrDefault(y => person.Id == y.TeilnehmerID));
                    }
                }

                if (includeAddresses)
                {
                    // The country is loaded in the same query
                    // because the context is disposed before the view models are used.
                    var loadedAddresses = await (
                        from x in db.Set<PersonenAdressen>()
                        where ids.Contains(x.PersonID)
                        select x).Include(x => x.Land).ToArrayAsync();

                    foreach (PersonViewModelBase<TPersonType> person in personViewModels)
                    {
                        // Each person receives an array of only its own addresses, which is empty
                        // when none were found.
                        person.ReadAddressData(loadedAddresses.Where(y => person.Id == y.PersonID).ToArray());
                    }
                }
                return personViewModels;
            }
        }

        /// <summary>
        /// Wrapper that fixes the person type to Mitarbeiter and passes both flags through
        /// unchanged.
        /// </summary>
        public async Task<PersonViewModelBase<Mitarbeiter>[]> LoadEmployeesAsync(int[] ids, bool includePhoto = false, bool includeAddresses = false)
        {
            return await LoadPersonsAsync<Mitarbeiter>(ids, includePhoto, includeAddresses);
        }

        public async Task<PersonViewModelBase<KontakteAnsprechpartner>[]> LoadCompanyApAsync(int[] ids, bool includePhoto = false, bool includeAddresses = false)
        {
            return await LoadPersonsAsync<KontakteAnsprechpartner>(ids, includePhoto, includeAddresses);
        }

        /// <summary>
        /// Works like LoadPersonsAsync but for companies from Kontakte, matching addresses by
        /// FirmaId. There is no photo option.
        /// </summary>
        public async Task<CompanyViewModel[]> LoadCompaniesAsync(int[] ids, bool includeAddresses = false)
        {
            await using (var db = new QlDataContext())
            {
                var loadedCompanies = await (
                    from x in db.Kontakte
                    where ids.Contains(x.ID)
                    select x).ToArrayAsync();

                CompanyViewModel[] companyViewModels = loadedCompanies.Select(x => new CompanyViewModel(x)).ToArray();

                if (includeAddresses)
                {
                    var loadedAddresses = await (
                        from x in db.FirmenAdressen
                        where ids.Contains(x.FirmaId)
                        select x).Include(x => x.Land).ToArrayAsync();

                    foreach (CompanyViewModel company in companyViewModels)
                    {
                        company.ReadAddressData(loadedAddresses.Where(y => company.Id == y.FirmaId).ToArray());
                    }
                }

                return companyViewModels;
            }
        }

        #endregion Load data
    }

    /// <summary>
    /// Reason is set only through the constructor, because its setter is private.
    /// </summary>
    public class CaseMessage : MessageBase
    {
        public CaseMessage(CaseMessageReasons Reason)
            : base()
        {
            this.Reason = Reason;
        }

        public CaseMessageReasons Reason { get; private set; }
    }
}
