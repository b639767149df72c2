/*
 * View model for the contact's list of practical activities. It sends action-menu commands to an
 * overview data object and loads through a controller built for contact mode, using the contact id
 * taken from the parent page view model. It also supplies printing data built from the currently
 * filtered items and passes the tag list through. Parent must be set before LoadData runs or
 * UpdateActionMenuItems is read.
 */
using Priletra.life.Content.Doku.Praktika.Controller;
using Priletra.life.Content.Doku.Praktika.Models;
using Priletra.life.Content.Doku.Praktika.ViewModels;
using Priletra.life.Printing;
using Priletra.life.Printing.Descriptions;
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Infrastructure.Messages;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life.Content.SdKontakt
{
    public class TätigkeitenViewModel : NavigationAwareDataViewModelBase, ISupportPrinting, ISupportsActionMenu, ISupportsTagsList
    {
        /// <summary>
        /// Assigned from outside, by TätigkeitenView.NavigatedTo; it stays null until then.
        /// </summary>
        internal SdKontaktPageViewModel Parent;

        /// <summary>
        /// Default print target and data type; both can be changed through their setters.
        /// </summary>
        public PrintDocument PrintDocument { get; set; } = PrintDocument.TnPraktika;
        public PrintDataTypes PrintDataType { get; set; } = PrintDataTypes.Mandant;

        public TätigkeitenViewModel()
        {
            ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
            // Created once here. LoadData later replaces only its Controller, not the Data object
            // itself.
            Data = new TätigkeitenOverviewDataViewModel();
        }

        public TätigkeitenOverviewDataViewModel Data
        {
            get => GetValue<TätigkeitenOverviewDataViewModel>();
            set => SetValue(value);
        }

        /// <summary>
        /// Assigned from outside. It is the only source GetPrintDataAsync uses, so what is printed
        /// follows the current filter, not everything in Data.
        /// </summary>
        public IEnumerable FilteredItems
        {
            get => GetValue<IEnumerable>();
            set => SetValue(value);
        }

        #region ActionMenu
        /// <summary>
        /// Every read builds a new, empty array, so this view model adds no action-menu entries of
        /// its own.
        /// </summary>
        public ActionItemBase[] ActionMenuItems => GetActionMenu();

        private ActionItemBase[] GetActionMenu()
        {
            return Array.Empty<ActionItemBase>();
        }

        public ActionItemBase[] ContextMenuItems => null;

        /// <summary>
        /// Reads the parent page's callback each time; assigning a value always throws
        /// NotSupportedException.
        /// </summary>
        public Action<ISupportsActionMenu> UpdateActionMenuItems
        {
            get => Parent.UpdateActionMenuItems;
            set => throw new NotSupportedException("Setter isn't supported!");
        }

        public RelayCommand<string> ActionCommand { get; }

        /// <summary>
        /// DCEDIT and EDIT both start an edit. Any name not listed here throws ArgumentException,
        /// so callers must only pass names the command is meant to handle.
        /// </summary>
        private void ActionCommandExecuted(string actionName)
        {
            switch (actionName)
            {
                case "ADD":
                    Data.StartAdd();
                    break;
                case "DCEDIT":
                case "EDIT":
                    Data.StartEdit();
                    break;
                case "DUPLICATE":
                    Data.StartDuplicate();
                    break;
                case "DELETE":
                    Data.StartDelete();
                    break;
                case "ADDTERMIN":
                    Data.StartAddTermin();
                    break;
                case "CREATEDOC":
                    Data.StartCreateDocument();
                    break;
                default:
                    throw new ArgumentException($"Parameter '{actionName}' not supported!");
            }
        }

        /// <summary>
        /// Returns false while Data is null, and for any unknown name. ADD is always allowed.
        /// DELETE needs at least one entry in SelectedItems, and every other listed action needs a
        /// SelectedItem.
        /// </summary>
        private bool ActionCommandCanExecute(string actionName)
        {
            if (Data == null)
            {
                return false;
            }

            return actionName switch
            {
                "ADD" => true,
                "DCEDIT" => Data.SelectedItem != null,
                "EDIT" => Data.SelectedItem != null,
                "COPY" => Data.SelectedItem != null,
                "DUPLICATE" => Data.SelectedItem != null,
                "DELETE" => Data.SelectedItems.Any(),
                "ADDTERMIN" => Data.SelectedItem != null,
                "CREATEDOC" => Data.SelectedItem != null,
                _ => false,
            };
        }
        #endregion

        #region Laden/Speichern von Daten
        /// <summary>
        /// Sets the busy state, then gives Data a new controller in Kontakt mode. The controller
        /// gets a lambda instead of a DialogService instance, so the service is read whenever the
        /// controller invokes it. The contact id comes from Parent.InitialParams, and
        /// LoadDataCompleted is called back to end the busy state.
        /// </summary>
        public override void LoadData(LoadEventMessage data)
        {
            SetBusy("Praktische Tätigkeiten werden abgerufen...");

            Data.Controller = new TätigkeitenOverviewDataController(TätigkeitenOverviewMode.Kontakt, () => DialogService);

            data.Parameters = new OverviewLoadParameter
            {
                ContactId = Parent.InitialParams.Id
            };
            data.Callback = LoadDataCompleted;

            Data.LoadData(data);
        }

        /// <summary>
        /// Raises a change for AvailableTags after loading, because that property reads through to
        /// Data and has no change notification of its own.
        /// </summary>
        private void LoadDataCompleted()
        {
            Changed(nameof(AvailableTags));
            ClearBusy();
        }

        /// <summary>
        /// Loading and saving are always allowed; the real checks happen in LoadData and
        /// Data.SaveData.
        /// </summary>
        public override bool LoadDataRequested(LoadEventMessage data)
        {
            return true;
        }

        public override bool SaveDataRequested(SaveEventMessage data)
        {
            return true;
        }

        /// <summary>
        /// The result of Data's save is returned unchanged.
        /// </summary>
        public override bool SaveData(SaveEventMessage data)
        {
            return Data.SaveData(data);
        }
        #endregion

        #region Drucken

        public int? PrintSubId { get; set; }

        public bool OneTimeDefinitionRequest { get; set; } = false;

        public bool IsExport { get; set; }

        /// <summary>
        /// The root is named Tätigkeiten, with one Tätigkeiten navigation that contains the
        /// Betriebadresse and Ansprechpartneradresse navigations.
        /// </summary>
        public EntityDataProvider.NavigationProperties GetPrintNavigationParameter()
        {
            EntityDataProvider.NavigationProperties props = new("Tätigkeiten", "", null);

            var tätigkeiten = props.Add("Tätigkeiten");
            tätigkeiten.Add("Betriebadresse");
            tätigkeiten.Add("Ansprechpartneradresse");

            return props;
        }

        /// <summary>
        /// Returns a new, empty dictionary each time, so no extra print variables are added.
        /// </summary>
        public Dictionary<string, object> GetPrintVariables()
        {
            return [];
        }

        /// <summary>
        /// Only items of type TätigkeitViewModel are kept, and they are copied into an array at
        /// call time. The result is wrapped in an already completed task, because no awaiting is
        /// needed.
        /// </summary>
        public Task<object> GetPrintDataAsync()
        {
            var tätigkeiten = FilteredItems.OfType<TätigkeitViewModel>().ToArray();

            var data = new TätigkeitenPrintModel(tätigkeiten);
            return Task.FromResult<object>(data);
        }

        public void BeforeDesignExecute(object sender, BeforeDesignEventArgs e) { }

        public Task BeforePrintExecute(object sender, BeforePrintEventArgs e)
        {
            return Task.CompletedTask;
        }

        public void AfterPrintExecute(object sender, AfterPrintEventArgs e) { }

        public void PrintFinished(object sender, EventArgs e) { }
        #endregion

        #region Tags
        /// <summary>
        /// The getter returns null while Data is null, but the setter goes straight to Data.
        /// </summary>
        public CategoryDisplayViewModel[] AvailableTags
        {
            get => Data?.AvailableTags;
            set => Data.AvailableTags = value;
        }
        
        #endregion
    }
}
