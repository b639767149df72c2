/*
 * Offers the non-deleted contract types as a selectable list and, when one is selected, compares
 * its current contracts with a caller-supplied set of existing entries. The contracts are narrowed
 * to those still running and to the highest version of each contract number. They are then
 * enriched with customer, product and type details and split into new contracts and outdated
 * entries. The caller supplies two inputs: the baseline entries through AllContacts and the
 * template number/version pairs through the constructor. Assigning either result list raises
 * change notices for its display text and visibility properties.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Distributor;
using Raldero.Components.Extensions;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Messages;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Sys;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Priletra.common;

namespace Priletra.life.Content.Faktura
{
    public class ContractSyncViewModel : ListDataItemsViewModel<ContractTypeViewModel>
    {
        /// <summary>
        /// Pairs of contract number (Item1) and version (Item2), used only to decide which outdated
        /// entries are still shown.
        /// </summary>
        private IEnumerable<Tuple<int, int>> ExistingTemplateContractIds;
        public ContractSyncViewModel(IEnumerable<Tuple<int, int>> ExistingTemplateContractIds)
        {
            this.ExistingTemplateContractIds = ExistingTemplateContractIds;
        }

        #region data model
        public IEnumerable<VertragViewModel> NewContracts
        {
            get => GetValue<IEnumerable<VertragViewModel>>();
            set
            {
                SetValue(value);
                RaisePropertiesChanged(nameof(NewContractsVisibility), nameof(NewContractsDisplayText), nameof(NoDataVisibility));
            }
        }
        public IEnumerable<VertragViewModel> OutdatedContracts
        {
            get => GetValue<IEnumerable<VertragViewModel>>();
            set
            {
                SetValue(value);
                RaisePropertiesChanged(nameof(OutdatedContractsVisibility), nameof(OutdatedContractsDisplayText), nameof(NoDataVisibility));
            }
        }
        /// <summary>
        /// Both filters run in memory after the query, and the date filter comes before grouping.
        /// Example: number 5 has version 1 open-ended and version 3 ending yesterday, so version 3
        /// is dropped and version 1 survives as the newest remaining version.
        /// </summary>
        public async void LoadContractsAsync(int ContractTypeId)
        {
            var dateNow = DateTime.Now;
            await using(var db = ConnectionManager.NewDataContext($"{nameof(ContractSyncViewModel)}::{nameof(LoadContractsAsync)}"))
            {
                var contracts = await db.Verträge
                    .Where(t => t.VertragsartID == ContractTypeId)
                    .Where(t => t.TechDaten.Geloescht == false)
                    .ToListAsync();
                contracts = contracts
                    .Where(t => t.Vertragszeitraum.Bis == null || t.Vertragszeitraum.Bis.Value >= dateNow)
                    .GroupBy(vertrag => vertrag.VertragsNr, (k, g) => g.OrderByDescending(vertrag => vertrag.Version).FirstOrDefault()!)
                    .ToList();

                // These arrays feed Contains filters in the lookup queries below; repeated IDs
                // from several contracts do no harm.
                var customerIds = contracts.Select(t => t.KundeID).ToArray();
                var productIds = contracts.Select(t => t.ProduktID).ToArray();
                var artIds = contracts.Select(t => t.VertragsartID).ToArray();
                // For each customer, takes the first non-deleted reference number of each kind, or
                // null when there is none.
                var customers = await db.Kontakte
                    .Where(t => customerIds.Contains(t.ID))
                    .ToDictionaryAsync(t => t.ID, t => new { Name = t.Firmenname.Name1, t.Anzeigename, KdNr = t.Referenznummern.FirstOrDefault(k => k.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.KundenNr && !k.TechDaten.Geloescht)?.Wert, Steuernummer = t.Referenznummern.FirstOrDefault(k => k.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.SteuerNr && !k.TechDaten.Geloescht)?.Wert, UstId = t.Referenznummern.FirstOrDefault(k => k.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.UStIdNr && !k.TechDaten.Geloescht)?.Wert });

                var products = await db.Produkte
                    .Where(t => productIds.Contains(t.ID))
                    .ToDictionaryAsync(t => t.ID, t => new { Bezeichnung = t.Kurzbezeichnung, ProduktNr = t.ProduktNr ?? "N/A" });
                var contractTypes = await db.Vertragsarten
                    .Where(t => artIds.Contains(t.ID))
                    .ToDictionaryAsync(t => t.ID, t => t.Bezeichnung);

                // Each contract's customer, product and type are read by key, so each must be
                // present in the dictionaries loaded above.
                var Contracts = contracts.Select(v => new VertragViewModel()
                {
                    KundeId = v.KundeID,
                    Kunde = customers[v.KundeID].Name,
                    KundeAnzeigename = customers[v.KundeID].Anzeigename,
                    ProduktBezeichnung = products[v.ProduktID].Bezeichnung,
                    ProduktNr = products[v.ProduktID].ProduktNr,
                    VertragVersion = v.Version,
                    VertragsNr = v.VertragsNr,
                    Tarifbezeichnung = v.Tarifbezeichnung,
                    TechDaten = v.TechDaten,
                    Vertragszeitraum = v.Vertragszeitraum,
                    Vertragsart = contractTypes[v.VertragsartID],
                    Kundennummer = customers[v.KundeID].KdNr,
                    KundeSteuerNr = customers[v.KundeID].Steuernummer,
                    KundeUstId = customers[v.KundeID].UstId,
                    ZahlungsbedingungId = v.ZahlungsbedingungID,
                    Rechnungsform = v.Rechnungsform
                }).ToArray();
                // This stays a deferred query, so each later Count or Any reruns it against the
                // current AllContacts.
                NewContracts = Contracts.Where(x => !AllContacts.Select(y => y.VertragsNr).Contains(x.VertragsNr));
                // These are entries in AllContacts whose number is no longer current. An entry is
                // still dropped when some template already holds that number at a higher version.
                OutdatedContracts = AllContacts.Where(x => !Contracts.Select(y => y.VertragsNr).Contains(x.VertragsNr))
                    .Where(x => !ExistingTemplateContractIds.Any(y => y.Item1 == x.VertragsNr && y.Item2 > x.VertragVersion))
                    .ToArray();
            }
        }
        /// <summary>
        /// Baseline entries to compare against; this must be set before a selection triggers
        /// LoadContractsAsync.
        /// </summary>
        public VertragViewModel[] AllContacts { get; set; }

        /// <summary>
        /// A null list counts as zero.
        /// </summary>
        public string? NewContractsDisplayText => $"Es {(NewContracts?.Count() ?? 0).SelectCase(["sind keine neuen Verträge", "ist ein neuer Vertrag", "sind {} neue Verträge"])} vorhanden.";
        public string? OutdatedContractsDisplayText => $"{(OutdatedContracts?.Count() ?? 0).SelectCase(["", "Zu einer Vorlage", "zu {} Vorlagen"])} ist der Vertrag abgelaufen, wurde der Vertrag zu den Ausnahmen hinzugefügt oder wurde der Vertrag gelöscht.";
        public Visibility NewContractsVisibility => (NewContracts?.Any() ?? false).ToVisibility();
        public Visibility OutdatedContractsVisibility => (OutdatedContracts?.Any() ?? false).ToVisibility();
        /// <summary>
        /// Visible only when both lists are null or empty.
        /// </summary>
        public Visibility NoDataVisibility => (!(OutdatedContracts?.Any() ?? false) && !(NewContracts?.Any() ?? false)).ToVisibility();
        #endregion data model
        #region view logic
        public override void OnSelectedItemChanged()
        {
            if(base.SelectedItem != null)
            {
                // The call is not awaited, so this method returns before the queries finish and
                // the result lists are assigned later.
                LoadContractsAsync(base.SelectedItem.Id);
            }
            else
            {
                ClearContracts();
            }
        }
        private void ClearContracts()
        {
            NewContracts = null;
            OutdatedContracts = null;
            RaisePropertiesChanged(nameof(NewContractsVisibility), nameof(OutdatedContractsVisibility), nameof(NoDataVisibility));
        }

        /// <summary>
        /// Shows a busy message while loading, then selects the first type, or null when the list
        /// is empty.
        /// </summary>
        public override async void LoadData(LoadEventMessage data)
        {
            SetBusy("Vertragsarten werden abgerufen...");
            var result = await LoadDataAsync(data);
            Items = new ObservableCollection<ContractTypeViewModel>(result.Select(x => new ContractTypeViewModel(x)));
            SelectedItem = Items.FirstOrDefault();
            ClearBusy();
        }
        private async Task<Vertragsarten[]> LoadDataAsync(LoadEventMessage data)
        {
            await using (QlDataContext db = ConnectionManager.NewDataContext($"{nameof(ContractSyncViewModel)}::{nameof(LoadDataAsync)}"))
            {
                // Types are read without change tracking and sorted by name, which sets the order
                // of the selection list.
                return await db.Vertragsarten.AsNoTracking().Where(x => x.TechDaten.Geloescht == false).OrderBy(x => x.Bezeichnung).ToArrayAsync();  
            }
        }
        /// <summary>
        /// Always accepts load requests and declines every save, so this view only reads data.
        /// </summary>
        public override bool LoadDataRequested(LoadEventMessage data) => true;
        public override bool SaveDataRequested(SaveEventMessage data) => false;
        public override bool SaveData(SaveEventMessage data) => false;
#endregion view logic
    }
}
