using Microsoft.EntityFrameworkCore;
using Priletra.connect.core;
using Priletra.connect.core.DataChanged.DomainEvents;
using Priletra.life.Applications.Contacts;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data;
using Priletra.life.Resources;
using Priletra.life.Types.Emails;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using Raldero.Components.Dialogs;
using System.Windows;
using System.Windows.Threading;
using System.Threading;

namespace Priletra.life
{
    public partial class AdressbuchDataModelLazyLoadObservableCollection<DataModelType, LoadDataModelType, FilterFeldDataModelType> : LoadClassBase
        where DataModelType : LoadClassBase, IAdressbuchDataModel<FilterFeldDataModelType>
        where LoadDataModelType : DataModelType, new()
        where FilterFeldDataModelType : LoadClassBase, IAdressbuchFilterFeldDataModel, new()
    {
        readonly string Name;

        readonly AdressbuchViewModel Adressbuch;
        readonly KontaktePageViewModel PageViewModel;

        KontaktePageViewModel ViewModel => PageViewModel ?? Adressbuch?.Parent;

        int LoadPageSize;


        ObservableCollection<DataModelType> _Collection = null;

        public bool IsLoaded => _Collection != null;
        public void Clear()
        {
            _Collection = null;
        }

        public AdressbuchDataModelLazyLoadObservableCollection(string Name, AdressbuchViewModel Adressbuch, int LoadPageSize = 5000)
        {
            this.Name = Name;
            this.Adressbuch = Adressbuch;
            this.PageViewModel = Adressbuch.Parent;
            this.LoadPageSize = LoadPageSize;
        }
        public AdressbuchDataModelLazyLoadObservableCollection(string Name, KontaktePageViewModel PageViewModel)
        {
            this.Name = Name;
            this.Adressbuch = null;
            this.PageViewModel = PageViewModel;
            this.LoadPageSize = int.MaxValue;
        }


        public ObservableCollection<DataModelType> GetCollection()
        {
          if(_Collection == null)
          {
            var NewCollection = new ObservableCollection<DataModelType>();

            if(System.Threading.Interlocked.CompareExchange(ref _Collection, NewCollection, null) == null)
              LoadDataAsync(NewCollection);
            }


            return _Collection;
        }


#if !REPORTS

        /// <summary>
        /// The next page: at most PageSize entries with an ID above LastID. @p0 is the address
        /// book (the tenant for its own list, which has none), @p1 the page size, @p2 the last ID.
        /// </summary>
        async Task<IEnumerable<DataModelType>> LoadAsync(QlDataContext db, int PageSize, KontaktePageViewModel ViewModel, int LastID)
            => await LoadAsync<LoadDataModelType>(db, new object[] { Adressbuch?.ID ?? Identity.IdentityManager.ClientId, PageSize, LastID });

        async void LoadDataAsync(ObservableCollection<DataModelType> List)
        {
            var ViewModel = this.ViewModel;

            if (ViewModel != null)
            {
                var viewViewModel = ViewModel.GetCurrentViewModel<KontakteViewViewModelBase>();
                viewViewModel.BeginDataUpdate();

                await using (var db = ConnectionManager.NewDataContext("Lade " + this.Name))
                {
                    int LastID = 0;
                    ViewModel.SetBusy("Daten werden abgerufen...");

                    if (List != null)
                    if (_Collection == List)
                    {
                        while (true)
                        {
                            IEnumerable<DataModelType> Loaded = null;
                            try
                            {
                                Loaded = await LoadAsync(db, LoadPageSize, ViewModel, LastID);
                            }
                            catch (Exception Exc)
                            {
                                if (Msg.Show(Strings.TopError,
                                                        Strings.TopFehlerLaden,
                                                        @"Es ist ein Fehler beim Abrufen der Kontakte aufgetreten. Der folgende Fehlertext gibt evtl. Aufschluss über die Fehlerursache:",
                                                        MsgButtons.AbortRetryIgnore,
                                                        MsgIcons.Error,
                                                        MsgResult.Retry,
                                                        Exc) != MsgResult.Retry)
                                {
                                    // Wir gehen raus.
                                }
                                else
                                {
                                    // Wir probieren es nochmal
                                    continue;
                                }
                            }

                            if (Loaded != null && Loaded.Any() && _Collection == List)
                            {
                                LastID = Loaded.Last().ID;

                                foreach (var V in Loaded)
                                {
                                    List.Add(V);
                                }

                                ViewModel.ChangedCollection(Name, true);


                                if (List.Count < LoadPageSize)
                                {
                                    ViewModel.ChangedCollection(Name, null);
                                }


                                if (Loaded.Count() < LoadPageSize)
                                {
                                    break;
                                }
                            }
                            else
                            {
                                ViewModel.ChangedCollection(Name, null);

                                break;
                            }
                        }
                    }


                    ViewModel.ClearBusy();
                }

                viewViewModel.EndDataUpdate();
            }
        }

#endif
    }



}
