/*
 * Manages the monthly AGH billing entries of one order (AuftragId): the entry list, the selected
 * entry with its participant rows, a status text built from the entry's event history, and the
 * creation of new entries from billing profiles. CreateAbrechnungByDialog prepares an entry for
 * the previous month and hands it to EditAbrechnungByDialog. That method shows the dialog in a
 * loop and either updates an existing entry or passes new ones to CreateAbrechnungFromProfile.
 * That method walks the chosen profiles, works out each profile's data source, and collects
 * participant rows from the order or from resource bookings. It then prices products, saves all
 * new entities in one context and reports the outcome in a message. EnsureProfileData is a
 * separate static, synchronous helper that picks a profile for an existing entity and writes it
 * in.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.Auftrag.Stammdaten;
using Priletra.life.Content.Orga.Ressourcen.Managers;
using Priletra.life.Content.Orga.Ressourcen.Models;
using Priletra.life.Content.Orga.Ressourcen.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers;
using Priletra.life.Managers.Produkte;
using Priletra.life.Properties;
using Priletra.Ql;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Messages;
using Priletra.Ql.Model;
using Raldero.Types.Enums;
using Priletra.Ql.Types.Enums.Mda;
using Priletra.Ql.Utils;
using Priletra.common;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure;

namespace Priletra.life.Content.Auftrag.Agh
{
    /// <summary>
    /// The load and save overrides are inert, so entries change only through the dialog methods and
    /// Reset.
    /// </summary>
    public class AghAbrechnungenViewModel : NavigationAwareDataViewModelBase
    {
        public AGHMonatsabrechnungsPage Parent;
        /// <summary>
        /// Order key for new entities, for the booking filter, for the participant lookup and for
        /// the EMAW check, so it must be set before any create call.
        /// </summary>
        public int AuftragId { get; set; }

        /// <summary>
        /// Newly created entries are inserted at index 0 instead of appended.
        /// </summary>
        public ObservableCollection<AghAbrechnungViewModel> Abrechnungen { get; set; } = new();
        public ObservableCollection<AghAbrechnungViewModel> SelectedAbrechnungen { get; set; } = new();

        private AghAbrechnungViewModel _SelectedAbrechnung;

        /// <summary>
        /// The setter also raises Status because the status text is computed entirely from the
        /// selected entry.
        /// </summary>
        public AghAbrechnungViewModel SelectedAbrechnung
        {
            get => _SelectedAbrechnung;
            set
            {
                _SelectedAbrechnung = value;
                Changed(nameof(SelectedAbrechnung));
                Changed(nameof(Status));
            }
        }

        public bool IsAbrechnungSelected => SelectedAbrechnung != null;

        /// <summary>
        /// Starts as true, so the view is not in edit mode until something sets this to false.
        /// </summary>
        private bool _IsNotInEditMode = true;

        public bool IsNotInEditMode
        {
            get => _IsNotInEditMode;
            set
            {
                _IsNotInEditMode = value;
                Changed(nameof(IsNotInEditMode));
            }
        }


        private AghAbrechnungenTnViewModel _SelectedTn;
        private ObservableCollection<AghAbrechnungenTnViewModel> _SelectedAbrechnungTn = new();
        /// <summary>
        /// Participation states passed to GetTnIds when participants are taken from the order
        /// itself.
        /// </summary>
        private Teilnahmestatus[] AghAbrStatus = [Teilnahmestatus.Aktiv, Teilnahmestatus.Abgeschlossen, Teilnahmestatus.in_Teilnahme];

        public AghAbrechnungenTnViewModel SelectedTn
        {
            get => _SelectedTn;
            set
            {
                _SelectedTn = value;
                Changed(nameof(SelectedTn));
            }
        }

        public ObservableCollection<AghAbrechnungenTnViewModel> SelectedAbrechnungTn
        {
            get => _SelectedAbrechnungTn;
            set
            {
                _SelectedAbrechnungTn = value;
                Changed(nameof(SelectedAbrechnungTn));
            }
        }

        private bool _HasMerkmal;
        /// <summary>
        /// Also raises ZahlungsweiseTooltip, whose text switches between two variants on this flag.
        /// </summary>
        public bool HasMerkmal
        {
            get => _HasMerkmal;
            set
            {
                _HasMerkmal = value;
                Changed(nameof(HasMerkmal));
                Changed(nameof(ZahlungsweiseTooltip));
            }
        }

        /// <summary>
        /// With HasMerkmal the text describes the Merkmal lookup first and the bank details only as
        /// a fallback; without it, only the bank details rule is described.
        /// </summary>
        public string ZahlungsweiseTooltip
        {
            get
            {
                if (HasMerkmal)
                {
                    return "Zahlungsweise:" + Environment.NewLine +
                           "Die Zahlungsweise wird, wenn vorhanden, dem weiteren Merkmal &quot;Zahlungsweise&quot; " +
                           "vom Typ &quot;AGH-Zahlungsweise&quot; entnommen." + Environment.NewLine +
                           "Ist dieses bei einem Teilnehmer nicht eingetragen, wird die Zahlungsweise aufgrund vorhandener " +
                           "Bankverbindungen ermittelt." + Environment.NewLine +
                           "Hierbei wird, wenn eine Bankverbindung mit dem Verwendungszweck " +
                           "&quot;Gutschriften&quot; vorhanden ist eine Zahlung per Überweisung angenommen, anderenfalls Bar.";
                }
                else
                    return
                        "Zahlungsweise:" + Environment.NewLine + "Die Zahlungsweise wird aufgrund vorhandener Bankverbindungen ermittelt. " +
                        "Ist eine Bankverbindung mit dem Zweck &quot;Gutschriften&quot; vorhanden, wird eine Zahlung " +
                        "per Überweisung angenommen, anderenfalls Bar.";
            }
        }

        /// <summary>
        /// Returns empty when nothing is selected, the read-only hint for entries with
        /// IsEmawAbrechnung, and null in every other case.
        /// </summary>
        public string Änderungsstatus
        {
            get
            {
                if (SelectedAbrechnung == null)
                {
                    return String.Empty;
                }

                if (SelectedAbrechnung.IsEmawAbrechnung)
                {
                    return "Die folgenden Felder sind schreibgeschützt, da diese durch die gE gefüllt werden:";
                }
                return null;
            }
        }

        /// <summary>
        /// Builds one line per recognised event of the selected entry, numbering events of the same
        /// kind separately.
        /// </summary>
        public string Status
        {
            get
            {
                if (SelectedAbrechnung == null)
                {
                    return String.Empty;
                }

                var retVal = String.Empty;
                var statusCount = new Dictionary<string, int>();

                // Events are sorted by ID, so the running numbers follow ID order rather than
                // EreignisDatum.
                foreach (var ereignis in SelectedAbrechnung.OriginalItem.Ereignisse.OrderBy(x => x.ID).ToList())
                {
                    string key;

                    // Each old and new event name maps onto one shared key so both count toward
                    // the same number; any other event type is skipped by continue.
                    switch (ereignis.Ereignis.EreignisArt)
                    {
                        case "AGHNeuAnforderungMonatsabrechnung":
                        case "AGHAnforderungMonatsabrechnung":
                            key = "AGHNeuAnforderungMonatsabrechnung";
                            break;
                        case "AGHNeuMonatsabrechnung":
                        case "AGHMonatsabrechnung":
                            key = "AGHNeuMonatsabrechnung";
                            break;
                        case "AGHNeuBeanstandungMonatsabrechnung":
                        case "AGHBeanstandungMonatsabrechnung":
                            key = "AGHNeuBeanstandungMonatsabrechnung";
                            break;
                        case "AGHNeuKorrekturMonatsabrechnung":
                        case "AGHKorrekturMonatsabrechnung":
                            key = "AGHNeuKorrekturMonatsabrechnung";
                            break;
                        case "AGHNeuMonatsabrechnungOhneBeanstandung":
                        case "AGHMonatsabrechnungOhneBeanstandung":
                            key = "AGHNeuMonatsabrechnungOhneBeanstandung";
                            break;
                        case "AGHNeuAuszahlungMonatsabrechnung":
                        case "AGHAuszahlungMonatsabrechnung":
                            key = "AGHNeuAuszahlungMonatsabrechnung";
                            break;
                        default: continue;
                    }

                    // Per-key counter, for example two request events and one billing event yield
                    // "<date> - 1. Anforderung", "<date> - 2. Anforderung" and "<date> - 1.
                    // Abrechnung", with the date taken from EreignisDatum in short format.
                    if (!statusCount.ContainsKey(key))
                    {
                        statusCount.Add(key, 0);
                    }
                    statusCount[key] += 1;

                    switch (key)
                    {
                        case "AGHNeuAnforderungMonatsabrechnung":
                            retVal = retVal.ConcatString(string.Format("{2:d} - {0}. {1}", statusCount[key], "Anforderung", ereignis.Ereignis.EreignisDatum), Environment.NewLine);
                            break;
                        case "AGHNeuMonatsabrechnung":
                            retVal = retVal.ConcatString(string.Format("{2:d} - {0}. {1}", statusCount[key], "Abrechnung", ereignis.Ereignis.EreignisDatum), Environment.NewLine);
                            break;
                        case "AGHNeuBeanstandungMonatsabrechnung":
                            retVal = retVal.ConcatString(string.Format("{2:d} - {0}. {1}", statusCount[key], "Beanstandung", ereignis.Ereignis.EreignisDatum), Environment.NewLine);
                            break;
                        case "AGHNeuKorrekturMonatsabrechnung":
                            retVal = retVal.ConcatString(string.Format("{2:d} - {0}. {1}", statusCount[key], "Korrektur", ereignis.Ereignis.EreignisDatum), Environment.NewLine);
                            break;
                        case "AGHNeuMonatsabrechnungOhneBeanstandung":
                            retVal = retVal.ConcatString(string.Format("{2:d} - {0}. {1}", statusCount[key], "Ohne Beanstandung", ereignis.Ereignis.EreignisDatum), Environment.NewLine);
                            break;
                        case "AGHNeuAuszahlungMonatsabrechnung":
                            retVal = retVal.ConcatString(string.Format("{2:d} - {0}. {1}", statusCount[key], "Auszahlungsbestätigung", ereignis.Ereignis.EreignisDatum), Environment.NewLine);
                            break;
                    }
                }

                return retVal;
            }
        }

        /// <summary>
        /// Inert overrides: loading and saving through base-class messages is not handled here.
        /// </summary>
        public override void LoadData(LoadEventMessage data) { }
        public override bool LoadDataRequested(LoadEventMessage data) => false;
        public override bool SaveDataRequested(SaveEventMessage data) => false;
        public override bool SaveData(SaveEventMessage data) => false;

        /// <summary>
        /// Uses the passed entry, or a new non-EMAW entry for the previous month, so a call in
        /// January gives December of the previous year because AddMonths(-1) shifts both Month and
        /// Year.
        /// </summary>
        public void CreateAbrechnungByDialog(AghAbrechnungViewModel Abr = null)
        {
            var item = Abr ?? new AghAbrechnungViewModel(new AghAbrechnungen
            {
                Monat = DateTime.Now.AddMonths(-1).Month,
                Jahr = DateTime.Now.AddMonths(-1).Year,
                AuftragID = AuftragId,
                IsEmawAbrechnung = false
            });

            EditAbrechnungByDialog(item);
        }

        /// <summary>
        /// IsAdd is decided by Id 0, meaning not yet stored. The loop reopens the dialog only after
        /// a save error answered with Cancel; every other path leaves it.
        /// </summary>
        public async void EditAbrechnungByDialog(AghAbrechnungViewModel Item)
        {
            var IsAdd = Item.Id == 0;

            var dlg = GetDialogService("NeueAbrechnungDialog");
            var cancel = false;
            MessageResult dialogResult = MessageResult.None;

            while (!cancel)
            {
                // The entry itself is the dialog's data object, so values typed in the dialog are
                // already on Item when it closes.
                dialogResult = dlg.ShowDialog(
                                MessageButton.OKCancel,
                                IsAdd ? "Neue Monatsabrechnung" :  Item.Bezeichnung + " ändern", Item);

                // Any result other than Cancel proceeds to saving.
                cancel = dialogResult == MessageResult.Cancel;

                if (cancel)
                {
                    break;
                }

                // Neu anlegen oder bearbeiten
                try
                {
                    // Profiles flagged IsEditingProfile are the ones chosen in the dialog.
                    var hasProfile = Item.Profiles.Any(x => x.IsEditingProfile);

                    if (IsAdd)
                    {
                        // A new entry without a chosen profile stops the whole process after the
                        // message, and nothing is created.
                        if (!hasProfile)
                        {
                            Msg.Show("Auftragsmanager", "Keine Abrechnung",
                                     "Sie haben kein Abrechnungsprofil ausgewählt. Deshalb kann keine Abrechnung erstellt werden."
                                     + "<br/><br/>Der Vorgang wird abgebrochen.",
                                     MsgButtons.OK, MsgIcons.Info);
                            break;
                        }

                        await CreateAbrechnungFromProfile(Item, Profiles: Item.Profiles.Where(x => x.IsEditingProfile).ToArray());
                    }
                    else
                    {
                        // Existing entries skip the profile logic and are saved through the
                        // entry's own UpdateItem.
                        await Item.UpdateItem(Item);
                    }

                    break;
                }
                catch (Exception e)
                {
                    // CreateAbrechnungFromProfile sets a busy text before it can throw and clears
                    // it only on success, so it is cleared here.
                    ClearBusy();

                    var f = Msg.Show("Auftragsmanager", "Fehler beim Speichern",
                        "Beim Speichern Ihrer Änderungen trat folgender Fehler auf:"
                        + $"<br/><br/>{e.Message}<br/><br/>Wie möchten Sie fortfahren?",
                        MsgButtons.YesNoCancel,
                        MsgIcons.Warning, MsgResult.Cancel, e);

                    // Cancel reopens the dialog with the same Item, keeping the entered values;
                    // any other answer ends the loop without saving.
                    switch (f)
                    {
                        case MsgResult.Cancel:
                            continue;
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// The dialog entry Data serves as a template for one new entity per billed profile. doBill
        /// and emawActive are declared once before the loop and are not reset per profile, so a
        /// true value carries over to later profiles.
        /// </summary>
        private async Task CreateAbrechnungFromProfile(AghAbrechnungViewModel Data, AghBillingProfileViewModel[] Profiles)
        {
            // A null entry or an empty profile array throws, and the dialog's catch reports it.
            if (Data is null || (Profiles?.Length ?? 0) == 0)
            {
                throw new ArgumentNullException();
            }

            var emawActive = false;
            var doBill = false;

            var BillList = new List<AghAbrechnungen>();
            AghTnModel[] GetData;

            foreach (var profile in Profiles)
            {
                SetBusy($"{profile.Caption} wird verarbeitet...");
                // Rows are reset for each profile so one profile's participants are not billed
                // again under the next.
                GetData = [];

                // A profile without a source gets one assigned on the profile object itself: Emaw
                // if the order has EMAW active and no other chosen profile carries that flag, else
                // TeilnahmeAuftrag if no other profile carries that, otherwise it stays null and
                // the profile contributes nothing.
                if (profile.DataSource == null)
                {
                    var isEmawActive = await AufträgeManager.GetIsEmawActiveAsync(AuftragId);

                    if (!Profiles.Any(x => x != profile && x.DataSource.HasValue && x.DataSource.Value.HasFlag(Priletra.life.data.EnhancedProperties.AuftraegeEnhancedProperties.AghBillingPositionSources.Emaw))
                        && isEmawActive)
                    {
                        profile.DataSource = Priletra.life.data.EnhancedProperties.AuftraegeEnhancedProperties.AghBillingPositionSources.Emaw;
                    }
                    else
                    if (!Profiles.Any(x => x != profile && x.DataSource.HasValue && x.DataSource.Value.HasFlag(Priletra.life.data.EnhancedProperties.AuftraegeEnhancedProperties.AghBillingPositionSources.TeilnahmeAuftrag)))
                    {
                        profile.DataSource = Priletra.life.data.EnhancedProperties.AuftraegeEnhancedProperties.AghBillingPositionSources.TeilnahmeAuftrag;
                    }
                }

                if (profile.DataSource != null)
                {
                    var dataSource = profile.DataSource.Value;

                    // Emaw profiles collect no rows; they only set emawActive, which later selects
                    // the EMAW hint.
                    if (dataSource.HasFlag(Priletra.life.data.EnhancedProperties.AuftraegeEnhancedProperties.AghBillingPositionSources.Emaw))
                    {
                        emawActive = true;
                    }
                    else
                    {
                        // The source flags are checked in order and each match replaces GetData,
                        // so with several flags the Mkp resource bookings win over MaE bookings,
                        // which win over order participants.
                        if (dataSource.HasFlag(Priletra.life.data.EnhancedProperties.AuftraegeEnhancedProperties.AghBillingPositionSources.TeilnahmeAuftrag))
                        {
                            GetData = await GetTnFromAuftrag(Data.Zeitraum);
                        }

                        if (dataSource.HasFlag(Priletra.life.data.EnhancedProperties.AuftraegeEnhancedProperties.AghBillingPositionSources.RessourceGebuchtProduktMae))
                        {
                            if (profile.ProduktMaeId is int maeId)
                            {
                                GetData = await GetTnFromResourceProduct(maeId, Data.Monat, Data.Jahr);
                            }
                            else
                            {
                                throw new ArgumentException("Bei dem Abrechnungsprofil ist als Datenherkunft \"Ressource mit Produkt MaE\" eingestellt, jedoch kein Produkt hinterlegt, das die MaE beschreibt.");
                            }
                        }

                        if (dataSource.HasFlag(Priletra.life.data.EnhancedProperties.AuftraegeEnhancedProperties.AghBillingPositionSources.RessourceGebuchtProduktMkp))
                        {
                            if (profile.ProduktMkpId is int mkpId)
                            {
                                GetData = await GetTnFromResourceProduct(mkpId, Data.Monat, Data.Jahr);
                            }
                            else
                            {
                                throw new ArgumentException("Bei dem Abrechnungsprofil ist als Datenherkunft \"Ressource mit Produkt Mkp\" eingestellt, jedoch kein Produkt hinterlegt, das die Mkp beschreibt.");
                            }
                        }

                        // CreateMissing forces an entity even when no rows were found.
                        if (dataSource.HasFlag(Priletra.life.data.EnhancedProperties.AuftraegeEnhancedProperties.AghBillingPositionSources.CreateMissing))
                        {
                            doBill = true;
                        }

                        // Otherwise a profile is billed only when it yielded rows, or when an
                        // earlier profile already set doBill.
                        doBill = doBill || GetData.Any();
                    }

                    // When emawActive was set by the flag, it is replaced by the order's actual
                    // EMAW state, so the hint appears only if the order has EMAW active.
                    if (profile.DataSource is null || emawActive)
                    {
                        emawActive = await AufträgeManager.GetIsEmawActiveAsync(AuftragId);
                    }
                }

                if (doBill)
                {
                    // The shared entry receives this profile and its row count before WriteValues
                    // copies everything into the fresh entity, so each entity carries the dialog
                    // values plus its own profile.
                    var Abr = new AghAbrechnungen();

                    Data.Eigenschaften.Profile = profile.Profile;
                    Data.Eigenschaften.AutoEntriesCount = GetData.Count();

                    if (profile.ProduktMkpId is not null)
                    {
                        // All product prices are read for the first day of the billing month; a
                        // product with no valid price gives null.
                        Data.Mkp = await GetProductPrice((int)profile.ProduktMkpId, DateTimeHelper.FirstDayInMonth(Data.Jahr, Data.Monat));
                    }

                    Data.WriteValues(Abr);

                    // A missing MaE price becomes 0, while travel cost and advance stay null when
                    // no product is set or no price is valid.
                    decimal maePrice = 0;
                    decimal? fkPrice = null,
                             vzPrice = null;
                    if (profile.ProduktMaeId is not null)
                    {
                        maePrice = (await GetProductPrice((int)profile.ProduktMaeId, DateTimeHelper.FirstDayInMonth(Data.Jahr, Data.Monat))) ?? 0;
                    }

                    if (profile.ProduktFahrkostenId is not null)
                    {
                        fkPrice = await GetProductPrice((int)profile.ProduktFahrkostenId, DateTimeHelper.FirstDayInMonth(Data.Jahr, Data.Monat));
                    }

                    if (profile.ProduktVzId is not null)
                    {
                        vzPrice = await GetProductPrice((int)profile.ProduktVzId, DateTimeHelper.FirstDayInMonth(Data.Jahr, Data.Monat));
                    }

                    // Running numbers start at 0.
                    var i = 0;
                    foreach (var item in GetData)
                    {
                        // Because && binds tighter than ||, the product price is used when
                        // PreferTnDataMaE is off and a MaE product is set, or when the row amount
                        // is 0 or less. For example, PreferTnDataMaE on with a row amount of 12.5
                        // keeps 12.5, and a row amount of 0 falls back to maePrice. Rows from
                        // GetTnFromResourceProduct do not set BetragMaE.
                        Abr.Teilnehmer.Add(
                            new AghAbrechnungenTn
                            {
                                LfdNr = i++,
                                Programm = "0",
                                TeilnahmeverlaufID = item.TnvId,
                                MaeProStunde = !profile.PreferTnDataMaE && profile.ProduktMaeId is not null || item.BetragMaE <= 0 
                                               ? maePrice 
                                               : item.BetragMaE,
                                FahrkostenMonatlich = fkPrice,
                                VorabAusgezahlt = vzPrice,
                                Status = 1,
                                Teilnahmezeitraum = new ZeitraumType(item.Teilnahmezeitraum)
                            });
                    }

                    BillList.Add(Abr);
                }
            }

            // SPEICHERN
            if (doBill)
            {
                // Every entity is added to one context and saved with a single SaveChangesAsync
                // after all profiles are processed, so an exception in any profile leaves nothing
                // stored.
                await using var dataContext = ConnectionManager.NewDataContext();
                foreach (var value in BillList)
                {
                    dataContext.AghAbrechnungen.Add(value);
                }
                await dataContext.SaveChangesAsync();

                // View models are created only after saving. Inserting each at index 0 puts the
                // last profile's entry at the top.
                foreach (var value in BillList)
                {
                    Abrechnungen.Insert(0, new AghAbrechnungViewModel(value));
                }
            }

            // The EMAW hint takes precedence even when entities were created, so the created-count
            // message is then not shown.
            if (emawActive)
            {
                ThrowEmawMessage();
            }
            else if (doBill)
            {
                ThrowBillCreatedMessage(BillList);
            }
            else
            {
                ThrowNoBillMessage();
            }

            // Reached only without an exception; failures leave clearing the busy state to the
            // caller's catch.
            ClearBusy();
        }

        /// <summary>
        /// Both caption and body are chosen from the count through SelectCaseNz.
        /// </summary>
        private void ThrowBillCreatedMessage(List<AghAbrechnungen> bills)
        {
            var count = bills.Count();
            Msg.Show("AGH-Abrechnung", 
                     count.SelectCaseNz(["Abrechnung generiert", "Abrechnungen generiert"]),
                     count.SelectCaseNz(["Es wurde eine Abrechnung ", "Es wurden {} Abrechnungen "])
                     + "generiert." +
                     "<br/>Öffnen Sie eine Abrechnung per Doppelklick in der Tabelle, um sie zu bearbeiten.", MsgButtons.OK, MsgIcons.Info);

        }

        /// <summary>
        /// Returns null when the products manager returns no product valid on ReferenceDate.
        /// </summary>
        internal static async Task<decimal?> GetProductPrice(int ProductId, DateTime ReferenceDate) => (await ProdukteManager.GetValidProductAsync(ProductId, ReferenceDate))?.Preis;

        /// <summary>
        /// Looks for contract bookings of the product within this order from the first day of the
        /// month through the end of its last day. Each booking becomes one row, with SourceId used
        /// as the participation id.
        /// </summary>
        private async Task<AghTnModel[]> GetTnFromResourceProduct(int ProductId, int Month, int Year)
        {
            var loadParameter = new LoadParameter()
            {
                FilterTimespan = new ZeitraumType(DateTimeHelper.FirstDayInMonth(Year, Month),
                    DateTimeHelper.EndOfDay(DateTimeHelper.LastDayInMonth(Year, Month))),
                FilterSourceTypes = new[] { ResourceAssignmentSourceType.Contract },
                FilterProjectId = AuftragId
            };

            var bookingResult = await ResourceManager.GetBookingsByProductAsync(ProductId, loadParameter);
            return bookingResult.Select(x => new AghTnModel
            {
                AuftragID = AuftragId,
                TnvId = x.SourceId,
                Teilnahmezeitraum = x.Timespan
            }).ToArray();
        }

        /// <summary>
        /// Gets the participation ids for the period and states, then loads id, period and MaE
        /// amount in one query. The result is materialised before mapping, and a missing amount
        /// becomes 0, which makes the billing fall back to the product price.
        /// </summary>
        private async Task<AghTnModel[]> GetTnFromAuftrag(ZeitraumType ReferenceDate)
        {
            var tnIds = await AufträgeManager.GetTnIds(AuftragId, ReferenceDate, AghAbrStatus);

            // The context is disposed only after the awaited query and the in-memory mapping have
            // finished.
            await using (var dataContext = ConnectionManager.NewDataContext())
            {
                return (await dataContext.Teilnahmeverlauf
                    .Where(x => tnIds.Contains(x.ID))
                    .Select(x => new
                    {
                        x.ID,
                        x.Zeitraum,
                        x.Maßnahmedaten.AghBetragMAE
                    }).ToArrayAsync())
                    .Select(x => new AghTnModel
                    {
                        AuftragID = AuftragId,
                        TnvId = x.ID,
                        Teilnahmezeitraum = x.Zeitraum,
                        BetragMaE = x.AghBetragMAE.GetValueOrDefault()
                    })
                    .ToArray();
            }
        }

        private void ThrowEmawMessage()
        {
            Msg.Show("AGH-Abrechnung", "Hinweis zu EMAW",
                     $"Die Abrechnung über die elektronische Maßnahmeabwicklung der BA (EMAW) erfordert eine Anforderung durch die gE.<br/><br/>Anforderungen finden Sie, soweit sie vorliegen, im EMAW-Verlauf der Maßnahme. Überprüfen Sie dies und verarbeiten Sie die Nachrichten. Damit werden die Abrechnungen automatisch erstellt.",
                     MsgButtons.OK, MsgIcons.Info);
        }

        private void ThrowNoBillMessage()
        {
            Msg.Show("AGH-Abrechnung", "Keine Abrechnung erforderlich",
                     "Die Einstellungen der Abrechnungsprofile ergaben keine abzurechnenden Tn.<br/><br>Daher wurde keine Abrechnung erstellt.",
                     MsgButtons.OK, MsgIcons.Info);
        }

        /// <summary>
        /// Setting SelectedAbrechnung to null also raises Status, which then returns an empty text.
        /// </summary>
        public void Reset()
        {
            Abrechnungen.Clear();
            SelectedAbrechnung = null;
            SelectedAbrechnungTn.Clear();
            SelectedTn = null;
        }

        /// <summary>
        /// Builds the order's profile list: first the stored default profile, or one made from the
        /// order's AGH product and template fields with no data source; then every non-default
        /// profile. A stored list with more than one default profile makes SingleOrDefault throw.
        /// </summary>
        internal static AghBillingProfileViewModel EnsureProfileData(AghAbrechnungen abrechnungEntity, int auftragId, AuftraegeEnhancedProperties.AghBillingPositionSources dataSource)
        {
            if (abrechnungEntity is null)
            {
                throw new ArgumentNullException(nameof(abrechnungEntity));
            }

            var data = new AghAbrechnungViewModel(abrechnungEntity);
            // AGH settings and enhanced properties must be loaded because both the profile list
            // and the fallback fields come from them.
            var auftrag = AufträgeManager.LoadAuftragData(auftragId, x =>
            {
                x.IncludeAghSettings = true;
                x.EnhancedProperties = true;
            });

            var AghProperties = auftrag.EnhancedProps;

            List<AghBillingProfileViewModel> Profiles = new();
            Profiles.Add(new AghBillingProfileViewModel(null, AghProperties.AghBillingProfiles?.SingleOrDefault(x => x.IsDefaultProfile) ?? new()
            {
                IsDefaultProfile = true,
                Name = "Abrechnungsprofil",
                FieldName = "Standard",
                ProduktMaeId = auftrag.AghProduktMaeID,
                ProduktMkpId = auftrag.AghProduktMkpID,
                ProduktFahrkostenId = auftrag.AghProduktFkID,
                ProduktVzId = auftrag.AghProduktVzID,
                SummaryInvoiceTemplateId = auftrag.AghReVorlageID,
                SingleInvoiceTemplateId = auftrag.AghReVorlageTnID,
                DataSource = null
            }));
            if (AghProperties.AghBillingProfiles?.Any(x => !x.IsDefaultProfile) ?? false)
            {
                foreach (var profile in AghProperties.AghBillingProfiles.Where(x => !x.IsDefaultProfile))
                {
                    Profiles.Add(new AghBillingProfileViewModel(null, profile));
                }
            }

            // Picks the first profile whose source contains dataSource, else the first profile
            // without a source, else the first in the list, which is the default profile.
            var selectedProfile = Profiles.FirstOrDefault(x => x.DataSource.HasValue && x.DataSource.Value.HasFlag(dataSource))
                                  ?? (Profiles.FirstOrDefault(x => x.DataSource is null) ?? Profiles.First());

            // Eigenschaften is created if missing so the profile can be assigned.
            data.Eigenschaften ??= new();
            data.Eigenschaften.Profile = selectedProfile.Profile;

            if (selectedProfile.ProduktMkpId is not null)
            {
                // The price lookup is async but this method is synchronous, so RunSync blocks
                // until the Mkp price for the first day of the entry's month is known.
                data.Mkp = AsyncHelper.RunSync(async () => await GetProductPrice((int)selectedProfile.ProduktMkpId, DateTimeHelper.FirstDayInMonth(data.Jahr, data.Monat)));
            }
            // The values are written back into the passed entity itself; nothing is saved here.
            data.WriteValues(abrechnungEntity);

            return selectedProfile;
        }
    }

}
