/*
 * Supplies a DevExpress grid with the columns and rows of a contract list. LoadData marks the page
 * busy, builds the column set once (static columns plus per-client filter-field columns from the
 * database), then queries contracts and replaces Items with row view models. Customer, product,
 * type and payment names come from one batched query per table. The grid asks UnboundColumnCommand
 * for each filter-field cell, and ActionCommand maps action strings to the new-contract wizard or
 * an edit page for the selected row. ShowExpiredContracts and ExceptIDs are read by the contract
 * query, so they must be set before LoadData runs.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.Xpf;
using DevExpress.Xpf.Grid;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.life.Windows.Wizards.Vertragserstellung;
using Priletra.ai.Desktop;
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Messages;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Priletra.life.Content.Seltania.Verträge.ViewModels
{
    public class VerträgePageViewModel : ListDataItemsViewModel<VertragListEntryViewModel>,
        ISupportsActionMenu
    {
        #region ctor
        /// <summary>
        /// Both commands are created once here and exposed through get-only properties, so bindings
        /// made to them stay valid for the page's lifetime.
        /// </summary>
        public VerträgePageViewModel()
        {
            UnboundColumnCommand = new DevExpress.Mvvm.DelegateCommand<UnboundColumnRowArgs>(UnboundColumnCommandExecuted);
            ActionCommand = new RelayCommand<string>(ActionCommandExecuted);
        }
        #endregion


        #region Properties
        /// <summary>
        /// Read by the contract query in LoadContractEntries; when false, only contracts with no
        /// end date or an end after the current time are loaded. Changing it does not reload
        /// anything by itself.
        /// </summary>
        public bool ShowExpiredContracts
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// The contract query keeps only contracts whose VertragsNr is in this sequence, so an
        /// empty sequence yields an empty list.
        /// </summary>
        public IEnumerable<long> ExceptIDs
        {
            get { return GetValue<IEnumerable<long>>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Holds column objects of mixed types (GridColumn and FilterFeldColumn), hence
        /// List&lt;object&gt;. LoadData fills it only while it is null, so the column set is built
        /// once per view model.
        /// </summary>
        public List<object> Merkmale
        {
            get { return GetValue<List<object>>(); }
            set { SetValue(value); }
        }

        #endregion
        #region UnboundColumnCommand

        public ICommand<UnboundColumnRowArgs> UnboundColumnCommand { get; }

        /// <summary>
        /// The grid supplies unbound field names of the form Name_Index. For example,
        /// "FilterFeld_12" splits into name "FilterFeld" and index "12", and the cell shows the
        /// row's Filterfelder entry with key 12. "RowNumber" is the one name read without an index
        /// part.
        /// </summary>
        private void UnboundColumnCommandExecuted(UnboundColumnRowArgs column)
        {
            var split = column.FieldName.Split(new string[] { "_" }, StringSplitOptions.None);
            var name = split[0];
            string index = string.Empty;
            if (split[0] != "RowNumber")
                index = split[1];

            switch (name)
            {
                case "FilterFeld":
                    // A row without a value for this filter field shows an empty string rather
                    // than null. A non-numeric index, or an item that is not a list entry, shows
                    // an error text in the cell instead.
                    if (((UnboundColumnDataArgs)column).Item is VertragListEntryViewModel entry && int.TryParse(index, out int id))
                        column.Value = entry.Filterfelder.TryGetValue(id, out var feld) ? feld : string.Empty;
                    else
                        ((UnboundColumnDataArgs)column).Value = "Fehler in CustomUnboundColumnData: Filterfeld";
                    break;
                // No value is set for the row-number column here; the cell is left as the grid
                // provides it.
                case "RowNumber":

                    break;
                // Any unknown field name is written into the cell as text, so a misnamed column
                // shows up visibly instead of as empty cells.
                default:
                    ((UnboundColumnDataArgs)column).Value = "Undefined Field \"" + ((UnboundColumnDataArgs)column).FieldName + "\"";
                    break;
            }
        }
        #endregion


        #region ActionCommand
        public ICommand ActionCommand { get; }
        /// <summary>
        /// Dispatches on the command parameter string; any value other than "ADD", "EDIT" or "DEL"
        /// does nothing.
        /// </summary>
        private void ActionCommandExecuted(string obj)
        {
            switch (obj)
            {
                case "ADD":
                    StartAdd();
                    break;
                case "EDIT":
                    // SelectedItem is null when no row is selected; nothing is opened then.
                    if (SelectedItem != null)
                        StartEdit(SelectedItem);
                    break;
                case "DEL":
                    StartDelete(SelectedItem);
                    break;
            }

        }


        /// <summary>
        /// Shows the new-contract wizard as a dialog. Nothing in this method reloads Items after
        /// the wizard closes.
        /// </summary>
        private void StartAdd()
        {
            var dialog = new NewContractWizard();
            dialog.ShowDialog(false);
        }

        /// <summary>
        /// Opens the edit page with the contract number, version and VertragsNrV in this array
        /// order, and uses VertragsNrV in the page title.
        /// </summary>
        private void StartEdit(VertragListEntryViewModel entry)
        {
            MainWindow.PageManager.OpenPage(typeof(VertragBearbeitenPage),
                new object[] { entry.VertragsNr, entry.VertragVersion, entry.VertragsNrV },
                $"Vertrag {entry.VertragsNrV} bearbeiten");
        }

        private void StartDelete(VertragListEntryViewModel selectedItem)
        {
            return;
        }

        #endregion

        #region loading

        /// <summary>
        /// This is async void, so an exception after the first await is not seen by the caller;
        /// ClearBusy still runs, so the page does not stay busy.
        /// </summary>
        public override async void LoadData(LoadEventMessage data)
        {
            // Busy is set before the first await, and the finally block pairs it with ClearBusy
            // whether the loads succeed or throw.
            SetBusy("Verträge werden abgerufen...");

            try
            {
                // Columns load before rows, so the grid has its filter-field columns in place when
                // Items arrives.
                Merkmale ??= await LoadMerkmaleAsync();

                // Assigns a fresh collection instead of changing the old one, so each load fully
                // replaces the rows.
                Items = await LoadContractEntries();
            }
            finally
            {
                ClearBusy();
            }
        }

        private async Task<List<object>> LoadMerkmaleAsync()
        {
            // Each load opens its own data context, tagged with the method name, and disposes it
            // asynchronously when the method ends.
            await using var dc = ConnectionManager.NewDataContext(nameof(LoadMerkmaleAsync));

            // Selects the current client's non-deleted filter fields that are flagged for lists
            // and for contracts. They are ordered by Feldname, or by Bezeichnung where Feldname is
            // null. The header uses Kurzname unless it is blank, the tooltip shows the full
            // Bezeichnung, and a null link flag becomes false.
            var filterFields = await dc.Filterfelder
                                                    .Where(x => x.InListenSichtbar
                                                                    && (x.IstVerträgefilter)
                                                                    && (!x.TechDaten.Geloescht)
                                                                    && (x.MandantID == IdentityManager.ClientId))
                                                .OrderBy(x => x.Feldname ?? x.Bezeichnung)
                                                .Select(x => new FilterFeldColumn() { ID = x.ID, StandardWert = x.Standardwert, Header = string.IsNullOrWhiteSpace(x.Kurzname) ? x.Bezeichnung : x.Kurzname, HeaderToolTip = x.Bezeichnung, DatenType = x.Datentyp, DatenTypeIsLink= x.DatentypIsLink ?? false })
                                                .ToArrayAsync();

            // The static columns carry VisibleIndex 1 to 16, which sets their initial
            // left-to-right order; several are created hidden (Visible = false) but can still be
            // shown by the user.
            List<object> result =
            [
                new GridColumn
                {
                    // TryFindResource returns null when the style is missing, while the
                    // FindResource calls below throw in that case.
                    Style = Application.Current.TryFindResource("RowNumberColumnStyle") as Style
                },
                new GridColumn
                {
                    Header = "Vertrag-Nr.",
                    FieldName = "VertragsNrV",
                    Width = 120,
                    Fixed = FixedStyle.Left,
                    EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings() { HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Left },
                    AutoFilterCriteria = DevExpress.Data.Filtering.Helpers.ClauseType.Contains,
                    VisibleIndex = 1
                },
                new GridColumn
                {
                    Header = "V-Nr.",
                    FieldName = "VertragsNr",
                    Width = 70,
                    EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings(){ DisplayFormat = "000", HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Center },
                    AutoFilterCriteria = DevExpress.Data.Filtering.Helpers.ClauseType.Equals,
                    VisibleIndex = 2
                },
                new GridColumn
                {
                    Header = "Kd-Nr.",
                    FieldName = "Kundennummer",
                    Width = 70,
                    EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings(){ DisplayFormat = "000", HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Center },
                    AutoFilterCriteria = DevExpress.Data.Filtering.Helpers.ClauseType.Contains,
                    VisibleIndex = 3
                },
                new GridColumn
                {
                    Header = "RV",
                    FieldName = "IstRahmenvertrag",
                    Style = Application.Current.FindResource("BoolColumnStyle") as Style,
                    VisibleIndex = 4
                },
                new GridColumn
                {
                    Header = "RV-Nr.",
                    FieldName = "RahmenvertragsNr",
                    Width = 70,
                    AutoFilterCriteria = DevExpress.Data.Filtering.Helpers.ClauseType.Equals,
                    ColumnFilterMode = ColumnFilterMode.DisplayText,
                    EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings(){ DisplayFormat = "000", HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Center },
                    VisibleIndex = 5
                },
                new GridColumn
                {
                    Header = "Produkt",
                    FieldName = "ProduktBezeichnung",
                    Width = 100,
                    AutoFilterCriteria = DevExpress.Data.Filtering.Helpers.ClauseType.Contains,
                    VisibleIndex = 6
                },
                new GridColumn
                {
                    Header = "Kunde",
                    FieldName = "KundeAnzeigename",
                    Width = 260,
                    AutoFilterCriteria = DevExpress.Data.Filtering.Helpers.ClauseType.Contains,
                    VisibleIndex = 7
                },
                new GridColumn
                {
                    Header = "Tarif",
                    FieldName = "Tarifbezeichnung",
                    Width = 140,
                    AutoFilterCriteria = DevExpress.Data.Filtering.Helpers.ClauseType.Contains,
                    VisibleIndex = 8
                },
                new GridColumn
                {
                    Header = "Zeitraum",
                    FieldName = "Vertragszeitraum",
                    Width = 140,
                    EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings(){HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Center },
                    Visible = false,
                    ColumnFilterMode = ColumnFilterMode.DisplayText,
                    AutoFilterCriteria = DevExpress.Data.Filtering.Helpers.ClauseType.Contains,
                    VisibleIndex = 9
                },
                new GridColumn
                {
                    Header = "Beginn",
                    FieldName = "Vertragszeitraum.Von",
                    Style = Application.Current.FindResource("DateColumnStyle") as Style,
                    VisibleIndex = 10
                },
                new GridColumn
                {
                    Header = "Ende",
                    FieldName = "Vertragszeitraum.Bis",
                    Style = Application.Current.FindResource("DateColumnStyle") as Style,
                    VisibleIndex = 11
                },
                new GridColumn
                {
                    FieldName = "Vertragsart",
                    Width = 170,
                    AutoFilterCriteria = DevExpress.Data.Filtering.Helpers.ClauseType.Contains,
                    VisibleIndex = 12
                },
                new GridColumn
                {
                    FieldName = "Kunde",
                    Width = 300,
                    AutoFilterCriteria = DevExpress.Data.Filtering.Helpers.ClauseType.Contains,
                    VisibleIndex = 13
                },
                new GridColumn
                {
                    FieldName = "Zahlungsbedingung",
                    Width = 300,
                    Visible = false,
                    AutoFilterCriteria = DevExpress.Data.Filtering.Helpers.ClauseType.Contains,
                    VisibleIndex = 14
                },
                new GridColumn
                {
                    Header="Info E-Mail",
                    FieldName = "InfoMail",
                    Width = 300,
                    Visible = false,
                    AutoFilterCriteria = DevExpress.Data.Filtering.Helpers.ClauseType.Contains,
                    VisibleIndex = 15
                },
                 new GridColumn
                {
                    Header = "Anzahl DBs",
                    FieldName = "DbCount",
                    Width = 90,
                    Visible = false,
                    Style = Application.Current.FindResource("NumericColumnStyle") as Style,
                    VisibleIndex = 16
                }
            ];
            // Filter-field columns are appended after the static columns in the order the query
            // returned them.
            foreach (var entry in filterFields)
            {
                result.Add(entry);
            }
            // VisibleIndex 99 places the TechDaten column after the 16 static columns.
            result.Add(new GridColumn
            {
                Style = Application.Current.FindResource("TechDatenColumnStyle") as Style,
                VisibleIndex = 99
            });

            return result;
        }

        /// <summary>
        /// Builds the rows in two phases: first the contracts themselves, then one query per lookup
        /// table keyed by the distinct IDs those contracts reference. This avoids a query per row.
        /// </summary>
        private async Task<ObservableCollection<VertragListEntryViewModel>> LoadContractEntries()
        {
            await using var dc = ConnectionManager.NewDataContext(nameof(LoadContractEntries));

            // Deleted and archived contracts are filtered in the database. The descending sort
            // runs in memory on a composed text key such as "Nr:7|Version:2", after ToArrayAsync.
            var vertraege = (await dc.Verträge
                    .Where(x => (!x.TechDaten.Geloescht) && (!x.TechDaten.Archiviert))
                    .Where(x => (ExceptIDs.Contains(x.VertragsNr)))
                    .Where(x => (ShowExpiredContracts || (!ShowExpiredContracts && (x.Vertragszeitraum.Bis == null || x.Vertragszeitraum.Bis > DateTime.Now))))
                    .ToArrayAsync())
                    .OrderByDescending(x => $"Nr:{x.VertragsNr}|Version:{x.Version}")
                    .ToArray();

            // Distinct ID sets keep each lookup query's IN list short. For example, ten contracts
            // of one customer give customerIds with a single entry.
            int[] customerIds = [.. vertraege.Select(x => x.KundeID).Distinct()];
            int[] productIds = [.. vertraege.Select(x => x.ProduktID).Distinct()];
            int[] artIds = [.. vertraege.Select(x => x.VertragsartID).Distinct()];
            int[] zahlungsbedIds = [.. vertraege.Where(x => x.ZahlungsbedingungID.HasValue).Select(x => x.ZahlungsbedingungID.Value).Distinct()];
            int[] rvIds = [.. vertraege.Where(x => x.RahmenvertragsNr.HasValue).Select(x => x.RahmenvertragsNr.Value).Distinct()];
            // The "Nr|Version" key identifies one contract version and is also the key used for
            // the filter-field dictionary below.
            string[] contractIds = [.. vertraege.Select(x => $"{x.VertragsNr}|{x.Version}").Distinct()];

            // KdNr is the value of the first non-deleted reference number of the customer-number
            // kind, or null when the contact has none.
            var neededCustomers = await dc.Kontakte.Where(x => customerIds.Contains(x.ID)).ToDictionaryAsync(x => x.ID, x => new { Name = x.Firmenname.Name1, x.Anzeigename, KdNr = x.Referenznummern.FirstOrDefault(k => k.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.KundenNr && !k.TechDaten.Geloescht)?.Wert });
            var neededPaymentConditions = await dc.RechnungenZahlungsbedingungen.Where(x => zahlungsbedIds.Contains(x.ID)).ToDictionaryAsync(x => x.ID, x => x.Bezeichnung);
            // A product without ProduktNr gets "N/A", so the row never carries a null product
            // number.
            var neededProducts = await dc.Produkte.Where(x => productIds.Contains(x.ID)).ToDictionaryAsync(x => x.ID, x => new { Bezeichnung = x.Kurzbezeichnung, ProduktNr = x.ProduktNr ?? "N/A" });
            var neededContractTypes = await dc.Vertragsarten.Where(x => artIds.Contains(x.ID)).ToDictionaryAsync(x => x.ID, x => x.Bezeichnung);
            var contractNrs = vertraege.Select(x => x.VertragsNr).Distinct().ToArray();
            // The database query narrows only by contract number, which loads every version's
            // rows. The in-memory step then keeps exact number|version pairs. Each pair maps
            // FilterfeldID to Eintrag, so a duplicate FilterfeldID within one version makes
            // ToDictionary throw.
            var filterFields = (await dc.FilterfelderVerträge
                                    .Where(x => contractNrs.Contains(x.VertragVertragsNr))
                                    .ToListAsync())
                                    .Where(x => contractIds.Contains($"{x.VertragVertragsNr}|{x.VertragVersion}"))
                                    .GroupBy(x => $"{x.VertragVertragsNr}|{x.VertragVersion}")
                                    .ToDictionary(x => x.Key, x => x.ToDictionary(y => y.FilterfeldID, y => y.Eintrag));

            // Customer, product and contract type are read with dictionary indexers, so a contract
            // referencing a row missing from its table throws KeyNotFoundException. Only the
            // payment condition is optional and becomes an empty string.
            var liste = new ObservableCollection<VertragListEntryViewModel>(vertraege.Select(x => new VertragListEntryViewModel()
            {
                Kunde = neededCustomers[x.KundeID].Name,
                Kundennummer = neededCustomers[x.KundeID].KdNr,
                KundeAnzeigename = neededCustomers[x.KundeID].Anzeigename,
                Zahlungsbedingung = x.ZahlungsbedingungID.HasValue ? neededPaymentConditions[x.ZahlungsbedingungID.Value] : string.Empty,
                ProduktBezeichnung = neededProducts[x.ProduktID].Bezeichnung,
                ProduktNr = neededProducts[x.ProduktID].ProduktNr,
                VertragVersion = x.Version,
                VertragsNr = x.VertragsNr,
                IstRahmenvertrag = x.IstRahmenvertrag,
                RahmenvertragsNr = x.RahmenvertragsNr,
                Tarifbezeichnung = x.Tarifbezeichnung,
                Vertragszeitraum = x.Vertragszeitraum,
                Vertragsart = neededContractTypes[x.VertragsartID],
                Filterfelder = filterFields.GetValueOrDefault($"{x.VertragsNr}|{x.Version}") ?? new Dictionary<int, string>(),
                TechDaten = x.TechDaten,
            }));

            return liste;
        }

        /// <summary>
        /// Returns true unconditionally, accepting every load request.
        /// </summary>
        public override bool LoadDataRequested(LoadEventMessage data)
        {
            return true;
        }
        #endregion
        #region save
        /// <summary>
        /// Returns true unconditionally; the page has no editable data to save.
        /// </summary>
        public override bool SaveDataRequested(SaveEventMessage data)
        {
            return true;
        }

        /// <summary>
        /// Reports success without writing anything.
        /// </summary>
        public override bool SaveData(SaveEventMessage data)
        {
            return true;
        }

        #endregion

        #region ActionItemsProvider

        public ActionItemBase[] ActionMenuItems => GetActionMenuItems();

        /// <summary>
        /// Yields a new empty array on every access, so the page contributes no action menu items.
        /// </summary>
        private ActionItemBase[] GetActionMenuItems()
        {
            return [];
        }

        /// <summary>
        /// Likewise a new empty array on each read, so no context menu entries.
        /// </summary>
        public ActionItemBase[] ContextMenuItems => [];

        /// <summary>
        /// This class only stores the callback and does not call it itself.
        /// </summary>
        public Action<ISupportsActionMenu> UpdateActionMenuItems { get; set; }

        #endregion
    }

}
