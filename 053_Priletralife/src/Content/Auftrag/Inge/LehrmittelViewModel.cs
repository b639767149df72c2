/*
 * Lists the teaching materials available for the active order, with the checkbox set when the
 * order already links a material. LoadData fetches the data off the UI thread into a full array.
 * ApplyFilter rebuilds the bound Items collection from that array whenever the expired toggle or
 * the selected course type changes. SaveData compares the visible entries with the order's active
 * link rows in its own context, adding links for checked entries and removing them for unchecked
 * ones.
 */
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Raldero.Infrastructure.Messages;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life.Content.Auftrag.Inge
{
    public class LehrmittelViewModel : ListDataItemsViewModel<LehrmittelEntryViewModel>
    {
        /// <summary>
        /// Full, unfiltered result of the last load; Items only ever holds a filtered copy of it.
        /// </summary>
        private LehrmittelEntryViewModel[] internalItems; // Arrays sind meist schneller zum Iterieren als Listen
        /// <summary>
        /// Order ID captured when loading; SaveData uses it, so it refers to the order that was
        /// active at load time.
        /// </summary>
        int ProjektId;
        public LehrmittelViewModel() { }

        public bool ShowExpiredItems
        {
            get => this.GetValue<Boolean>();
            set => this.SetValue( value, this.OnShowExpiredItemsChanged );
        }

        public Int32 SelectedKursart
        {
            get => this.GetValue<Int32>();
            set => this.SetValue( value, this.OnSelectedKursartChanged );
        }

        public DelegateCommand<DevExpress.Mvvm.Xpf.RowFilterArgs> CustomRowFilterCommand
        {
            get => this.GetValue<DelegateCommand<DevExpress.Mvvm.Xpf.RowFilterArgs>>();
            set => this.SetValue( value );
        }

        private void OnSelectedKursartChanged()
        {
            this.ApplyFilter();
        }

        private void OnShowExpiredItemsChanged()
        {
            this.ApplyFilter();
        }

        private void ApplyFilter()
        {
            // Before the first load there is nothing to filter.
            if (this.internalItems != null)
            {
                // An expired entry stays visible while checked, so an existing link is not hidden.
                // Course types match as exact strings: with SelectedKursart 3, ["1","3"] passes
                // but ["13"] does not.
                var filtered = this.internalItems.Where( x =>
                    (this.ShowExpiredItems || !x.IsExpired || x.IsChecked) &&
                    (x.Kursarten == null || x.Kursarten.Contains( this.SelectedKursart.ToString() ))
                );

                // Every filter change replaces Items with a new collection, so the checked state
                // lives in the shared entry objects, not in the collection.
                this.Items = new System.Collections.ObjectModel.ObservableCollection<LehrmittelEntryViewModel>( filtered );
            }
        }

        public override async void LoadData( LoadEventMessage data )
        {
            this.SetBusy( "Lehrmittel werden geladen..." );

            // Read before the await, so the whole load and a later save use this one order ID.
            ProjektId = AuftragContainer.AktivAuftragID;

            // DB-Zugriff in einen Task auslagern, um den UI-Thread nicht zu blockieren
            var dbItems = await this.LoadDataAsync();

            this.internalItems = dbItems.Select( x => new LehrmittelEntryViewModel( x ) ).ToArray();

            this.ApplyFilter();

            this.ClearBusy();
        }


        private async Task<Lehrmittel[]> LoadDataAsync()
        {
            await using var db = ConnectionManager.NewDataContext();
            // Nutze eine komplett separate Instanz für den Background-Task
            await db.AuftraegeLehrmittel.Where( x => x.AuftragID == ProjektId && x.LehrmittelID.HasValue && !x.TechDaten.Geloescht ).ToArrayAsync();
            // Only materials with InGe set and no MandantID are loaded.
            return await db.Lehrmittel.Where( x => x.InGe && !x.MandantID.HasValue ).ToArrayAsync();

        }

        public override Boolean LoadDataRequested( LoadEventMessage data )
        {
            return true;
        }

        public override Boolean SaveDataRequested( SaveEventMessage data )
        {
            return true;
        }

        public override bool SaveData( SaveEventMessage data )
        {
            using var _ = ConnectionManager.NewDataContext();

            // Alle bestehenden Lehrmittelverknüpfungen des Auftrags laden
            var existingLinks = _.AuftraegeLehrmittel.Where( x => x.AuftragID == ProjektId && x.LehrmittelID.HasValue && !x.TechDaten.Geloescht ).ToArray();

            // Only entries currently in Items are compared, so links of entries hidden by the
            // filter stay as they are.
            foreach (var item in this.Items)
            {
                // SingleOrDefault throws when the order has two active links to the same material.
                var link = existingLinks.SingleOrDefault( x => x.LehrmittelID.HasValue && x.LehrmittelID.Value == item.Id );

                // Checked without a link adds one. Unchecked with a link removes that row rather
                // than flagging it deleted. The other combinations need no change.
                if (item.IsChecked)
                {
                    if (link == null)
                    {
                        _.AuftraegeLehrmittel.Add( new AuftraegeLehrmittel
                        {
                            AuftragID = ProjektId,
                            LehrmittelID = item.Id,
                            Art = 0 // Hardcoded für bau-01055
                        } );
                    }
                }
                else if (link != null)
                {
                    // Falls vorhanden, muss der Datensatz gelöscht werden
                    _.AuftraegeLehrmittel.Remove( link );
                }
            }

            // Saved through this method's own context, independent of any context in the save
            // message.
            _.SaveChanges();
            return true;
        }
    }
}
