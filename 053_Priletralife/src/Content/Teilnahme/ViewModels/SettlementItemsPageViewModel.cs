/*
 * Shows the settlement items of every non-deleted participation whose billing mode equals the
 * subclass's Modus, one grid row for each participation–item pair, with a navigation action and
 * printing. LoadData sets the busy state and starts LoadDataAsync. LoadDataAsync reads the
 * participations, filters them by the mode stored in their enhanced properties, loads the matching
 * participation and person rows, and rebuilds Data. Its callback then raises the change notice for
 * FlatData and clears the busy state. FlatData, the print data and the GotoTn action all read
 * either Data or SelectedItem, so they reflect the last completed load.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Infrastructure.Messages;
using Ql.life.Main.NavigationLogic;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using Priletra.life.Content.Personen.Teilnahme.ViewModels;
using Priletra.life.data;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.EntityClasses;
using Priletra.life.Printing;
using Priletra.life.Printing.PrintModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Raldero.Infrastructure.ActionMenu;

namespace Priletra.life.Content.Teilnahme.ViewModels
{
    /// <summary>
    /// One grid row: the participation's print model together with one of its settlement items.
    /// </summary>
    public class TnSettlementMapping
    {
        public TnSettlementMapping(TnPrintModel Tn, SettlementItemViewModel Item)
        {
            this.tn = Tn;
            this.item = Item;
        }

        public TnPrintModel tn { get; }

        public SettlementItemViewModel item { get; }
    }

    /// <summary>
    /// Fixes Modus to Avgs. This choice drives both the load filter and PrintDocument.
    /// </summary>
    public class SettlementAvgsItemsPageViewModel : SettlementItemsPageViewModel
    {
        protected override TnAbrechnungModus Modus { get; } = TnAbrechnungModus.Avgs;
    }

    /// <summary>
    /// Fixes Modus to Bgs, with the same effect on the load filter and PrintDocument as the Avgs
    /// variant.
    /// </summary>
    public class SettlementBgsItemsPageViewModel : SettlementItemsPageViewModel
    {
        protected override TnAbrechnungModus Modus { get; } = TnAbrechnungModus.Bgs;
    }

    public abstract class SettlementItemsPageViewModel : NavigationAwareDataViewModelBase, ISupportsActionMenu, ISupportPrinting
    {
        const PrintDocument docAvgs = PrintDocument.GutscheineAvgs;
        const PrintDocument docBgs = PrintDocument.GutscheineBgs;

        /// <summary>
        /// Maps each participation print model to all of its items. It is cleared and refilled on
        /// every load, and read by FlatData and GetPrintDataAsync.
        /// </summary>
        internal Dictionary<TnPrintModel, SettlementItemViewModel[]> Data = new Dictionary<TnPrintModel, SettlementItemViewModel[]>();

        public SettlementItemsPageViewModel() : base()
        {
            ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
        }

        protected abstract TnAbrechnungModus Modus { get; }

        /// <summary>
        /// Only "GotoTn" is ever enabled, and only while a row is selected. Any other argument
        /// disables the command.
        /// </summary>
        bool ActionCommandCanExecute(string arg)
        {
            switch (arg)
            {
                case "GotoTn":
                    return SelectedItem != null;

                default:
                    return false;
            }
        }

        void ActionCommandExecuted(string obj)
        {
            switch (obj)
            {
                case "GotoTn":
                    // Navigates with the participation print model of the selected row, not with
                    // the settlement item.
                    MainCommands.MassnahmedatenCommand.Execute(SelectedItem.tn);
                    break;
            }
        }

        public RelayCommand<string> ActionCommand { get; set; }

        public IEnumerable<TnSettlementMapping> FlatData
        {
            get
            {
                // Builds a new array and new mapping objects on every read. For example,
                // participations with 3 items and 0 items give 3 rows, and the one with no items
                // gets no row.
                return Data.SelectMany(x => x.Value.Select(v => new TnSettlementMapping(x.Key, v))).ToArray();

            }
        }

        public TnSettlementMapping SelectedItem
        {
            get { return GetValue<TnSettlementMapping>(); }
            set { SetValue(value); }
        }

        public override void LoadData(LoadEventMessage data)
        {
            SetBusy("Daten werden abgerufen...");
            LoadDataAsync(data, LoadDataEnded);
        }

        private void LoadDataEnded()
        {
            RaisePropertyChanged(() => FlatData);
            ClearBusy();
        }

        /// <summary>
        /// Async void: exceptions here never reach LoadData; the callback still runs in finally, so
        /// the busy state is cleared.
        /// </summary>
        private async void LoadDataAsync(LoadEventMessage data, Action Callback)
        {
            try
            {
                await using (var dc = new QlDataContext())
                {
                    // Projects only the id, the raw properties and the person id, because the
                    // billing mode is only known after parsing Eigenschaften. The global filters
                    // are ignored and the deleted flag is applied here explicitly.
                    var tn = await dc.Teilnahmeverlauf.IgnoreQueryFilters()
                                        .Where(x => x.TechDaten.Geloescht == false)
                                        .Select(x => new { Id = x.ID, x.Eigenschaften, PersonId = x.TeilnehmerID })
                                        .ToArrayAsync();

                    // Parses each row's Eigenschaften with PropertyManager and keeps only rows
                    // whose Abrechnungsmodus equals Modus. This filter runs in memory.
                    var tnMap = tn.Select(x => new
                                                {
                                                    tn = x,
                                                    props = PropertyManager.GetEnhancedProperties<TnEnhancedProperties>(x.Eigenschaften)
                                                })
                                                .Where(x => x.props.Abrechnungsmodus == Modus)
                                                .ToArray();

                    var neededTnIds = tnMap.Select(x => x.tn.Id).ToArray();
                    // A person with several matching participations appears several times in this
                    // list. That is harmless, because the list is only used in Contains.
                    var neededPersIds = tnMap.Select(x => x.tn.PersonId).ToArray();

                    var teilnahmen = await dc.Teilnahmeverlauf.IgnoreQueryFilters()
                                        .Where(x => neededTnIds.Contains(x.ID))
                                        .ToArrayAsync();

                    var pers = await dc.Teilnehmer.IgnoreQueryFilters()
                                        .Where(x => neededPersIds.Contains(x.ID))
                                        .Include(x => x.Adressen)
                                        .ToArrayAsync();

                    // Cleared only after all queries have finished, so Data keeps the previous
                    // result while the queries run.
                    Data.Clear();

                    foreach (var tp in tnMap)
                    {
                        // Takes both the Avgs and the Bgs items of the participation, whatever
                        // Modus is. The Cast makes Concat work on the common
                        // SettlementItemViewModel type, so that Bgs items can be appended.
                        var items = tp.props.AvgsItems
                                        .Select(i => new AvgsItemViewModel(i))
                                        .Cast<SettlementItemViewModel>()
                                        .Concat(tp.props.BgsItems
                                                    .Select(i => new BgsItemViewModel(i)))
                                        .ToArray();

                        // The person is null when no person row with that id was loaded.
                        var person = pers.SingleOrDefault(x => x.ID == tp.tn.PersonId);
                        // Single expects exactly one match. The id came from the earlier query on
                        // the same table.
                        var teilnahme = teilnahmen.Single(x => x.ID == tp.tn.Id);

                        Data.Add(new TnPrintModel(new PersonPrintModel(person), teilnahme), items);
                    }
                }
            }
            finally
            {
                Callback();
            }
        }

        public override bool LoadDataRequested(LoadEventMessage data)
        {
            return true;
        }

        public override bool SaveDataRequested(SaveEventMessage data)
        {
            return true;
        }

        public override bool SaveData(SaveEventMessage data)
        {
            return true;
        }

        public ActionItemBase[] ActionMenuItems { get { return GetActionMenu(); } }

        /// <summary>
        /// Builds a new list on every read and returns the same single GotoTn entry for both the
        /// action menu and the context menu.
        /// </summary>
        private ActionItemBase[] GetActionMenu()
        {
            var items = new List<ActionItemBase>()
            {
                new ActionItem("Zur Teilnahme navigieren...", ActionIcons.LinkToIcon, ActionCommand, "GotoTn"),
            };

            return items.ToArray();
        }

        public ActionItemBase[] ContextMenuItems { get { return GetActionMenu(); } }
        public System.Action<ISupportsActionMenu>? UpdateActionMenuItems { get; set; }

        #region ISupportsPrinting

        public PrintDocument PrintDocument
        {
            get
            {
                // Derived from Modus: Avgs gives GutscheineAvgs and Bgs gives GutscheineBgs.
                return Modus switch
                {
                    TnAbrechnungModus.Avgs => docAvgs,
                    TnAbrechnungModus.Bgs => docBgs,
                };
            }
            set
            {
                SetValue(value);
            }
        }

        public int? PrintSubId { get; set; } = null;

        public bool OneTimeDefinitionRequest { get; set; } = false;

        public bool IsExport { get; set; } = false;

        public PrintDataTypes PrintDataType { get; set; } = PrintDataTypes.Teilnahme;

        /// <summary>
        /// The Gutscheine node lists its members by nameof on AvgsItem, so the names follow those
        /// property names.
        /// </summary>
        public EntityDataProvider.NavigationProperties GetPrintNavigationParameter()
        {
            EntityDataProvider.NavigationProperties np = new EntityDataProvider.NavigationProperties("Teilnahmen");

            var npGs = np.Add("Gutscheine");

            npGs.AddRange(new[] { nameof(TnEnhancedProperties.AvgsItem.Leistungen), nameof(TnEnhancedProperties.AvgsItem.Bedingungen), nameof(TnEnhancedProperties.AvgsItem.Dokumente) });
            npGs.AddRange(new[] { nameof(TnEnhancedProperties.AvgsItem.Status), nameof(TnEnhancedProperties.AvgsItem.StatusÄnderungen) });

            // Person carries its reference numbers under the second argument "Ref", together with
            // its addresses. The Auftrag branch below uses "Ref" for its reference number as well.
            np.Add("Person")
                .AddSibling(nameof(PersonenBase.Referenznummern), "Ref")
                .AddSibling(nameof(PersonenBase.Adressen));

            np.Add("Auftrag").Add("Referenznummer", "Ref");

            return np;
        }

        public Dictionary<string, object> GetPrintVariables()
        {
            return new Dictionary<string, object>();
        }

        public async Task<object> GetPrintDataAsync()
        {
            // Builds the print model from the current Data at print time, so the printout shows
            // the rows of the last completed load.
            return new SettlementItemsPrintModel(Data).Teilnahmen;
        }

        public void BeforeDesignExecute(object sender, BeforeDesignEventArgs e)
        {
        }

        public Task BeforePrintExecute(object sender, BeforePrintEventArgs e)
        {
            return Task.CompletedTask;
        }

        public void AfterPrintExecute(object sender, AfterPrintEventArgs e)
        {
        }

        public void PrintFinished(object sender, EventArgs e)
        {
        }

        #endregion

    }
}
