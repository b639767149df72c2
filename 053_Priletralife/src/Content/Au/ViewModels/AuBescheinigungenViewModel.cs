/*
 * Drives the AU certificate page. On the first load it creates the data view model and controller;
 * on later loads it switches the existing controller to the current registration. A single command
 * maps action names to the data view model, and can-execute rules check the current selection. The
 * command also backs a cached action menu and a context menu. For printing, it turns the filtered
 * items, or only the selected ones among them, into AuPrintModel objects and picks the print
 * document from the person's type.
 */
using DevExpress.Mvvm;
using System.Collections;
using Priletra.life.Content.Au.Controller;
using Priletra.life.Content.Au.Models;
using Priletra.life.Content.ViewModels;
using Priletra.life.data.EntityClasses;
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Messages;
using Priletra.life.Printing;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Au.ViewModels
{
    public class AuBescheinigungenViewModel : NavigationAwareDataViewModelBase, 
        ISupportsActionMenu, ISupportPrinting, ISupportsTagsList
    {
        #region Construction
        public AuBescheinigungenViewModel()
        {
            // A single command serves every menu entry; the string parameter chooses the action in
            // both the execute and the can-execute handler.
            ActionCommand = new RelayCommand<string?>(ActionCommandExecuted, ActionCommandCanExecute);
        }
        #endregion


        #region Properties
        public AuBescheinigungenDataViewModel Data
        {
            get => GetValue<AuBescheinigungenDataViewModel>();
            set => SetValue(value);
        }

        public IEnumerable FilteredItems
        {
            get => GetValue<IEnumerable>();
            set => SetValue(value);
        }
        #endregion


        #region Commandos
        public RelayCommand<string?> ActionCommand { get; }

        /// <summary>
        /// Menu parameters must match these cases exactly, since any other name throws
        /// ArgumentException.
        /// </summary>
        private void ActionCommandExecuted(string? actionName)
        {
            switch (actionName)
            {
                case "ADD":
                    Data.StartAdd();
                    break;
                case "FOLGE":
                    // A follow-up certificate uses the currently selected certificate as its
                    // template.
                    Data.StartAdd(Data.SelectedItem);
                    break;
                case "EDIT":
                    Data.StartEdit();
                    break;
                case "DELETE":
                    Data.StartDelete();
                    break;
                case "COPYTOVE":
                    Data.StartCopyToVe();
                    break;
                case "OPEN":
                    Data.StartOpenFile();
                    break;
                case "PRINT":
                    Data.StartPrintFile();
                    break;
                case "SEND":
                    Data.StartSendFile();
                    break;

                default:
                    throw new ArgumentException($"Parameter '{actionName}' not supported!");
            }
        }

        private bool ActionCommandCanExecute(string? actionName)
        {
            // Before the first load Data is null, so every action is disabled.
            if (Data == null) return false;

            // DELETE needs at least one selected item, while OPEN, PRINT and SEND need a selected
            // item with a scan. A null selection therefore disables all three.
            var result = actionName switch
            {
                "ADD" => true,
                "FOLGE" => Data.SelectedItem != null,
                "EDIT" => Data.SelectedItem != null,
                "DELETE" => Data.SelectedItems.Any(),
                "COPYTOVE" => Data.SelectedItem != null,
                "OPEN" => Data.SelectedItem?.HasScan ?? false,
                "PRINT" => Data.SelectedItem?.HasScan ?? false,
                "SEND" => Data.SelectedItem?.HasScan ?? false,

                _ => false
            };

            return result;
        }
        #endregion

        #region ISupportsActionMenu Members
        public ActionItemBase[] ActionMenuItems => GetActionMenu();

        public ActionItemBase[] ContextMenuItems => GetContextMenu();

        public Action<ISupportsActionMenu>? UpdateActionMenuItems
        {
            // Delegates to the navigation view model, which must implement ISupportsActionMenu or
            // this cast throws.
            get => ((ISupportsActionMenu)NavigationViewModel).UpdateActionMenuItems;
            set => throw new NotSupportedException("Setter isn't supported!");
        }

        private ActionItemBase[]? actionMenuItems;
        private ActionItemBase[] GetActionMenu()
        {
            // The menu is built once per instance and reused afterwards.
            if (actionMenuItems != null) return actionMenuItems;

            actionMenuItems =
            [
                new ActionItem("Bescheinigung hinzufügen...", "symbol-add-small", ActionCommand, "ADD"),
                new ActionItem("Folgebescheinigung hinzufügen...", "symbol-add-small", ActionCommand, "FOLGE"),
                new ActionItem("Bescheinigung bearbeiten...", "tool-pencil-small", ActionCommand, "EDIT"),
                new ActionSeparatorItem(),
                new ActionItem("Bescheinigung(en) löschen...", "trash-small", ActionCommand, "DELETE"),
                new ActionSeparatorItem(),
                new ActionItem("Bescheinigung ansehen", "folder-open-filled-small", ActionCommand, "OPEN"),
                new ActionItem("Bescheinigung drucken", "printer-small", ActionCommand, "PRINT"),
                new ActionItem("Bescheinigung senden per Mail", "mail-small", ActionCommand, "SEND"),
                
                new ActionHeaderItem("Übernahme Aktionen"),
                new ActionItem("In Verlaufs- und Erfolgskontrolle übernehmen...", "clipboard-copy-add-filled-small", ActionCommand, "COPYTOVE")
            ];

            return actionMenuItems;
        }

        private ActionItemBase[] GetContextMenu()
        {
            // Each call produces a new array with a default header placed in front of the cached
            // items.
            return GetActionMenu()
                .Prepend(ActionHeaderItem.CreateDefaultHeader())
                .ToArray();
        }
        #endregion


        #region Data Init, Loading, Saving
        public PrintDataTypes PrintDataType { get; set; } = PrintDataTypes.Teilnahme;

        public override void LoadData(LoadEventMessage data)
        {
            // Data.LoadData calls SetBusy on this object again and clears the busy state when it
            // finishes; this method itself never clears it.
            SetBusy("Ansicht wird vorbereitet...");

            var activeTnReg = MainModule.TeilnehmerOperations.GetActiveRegistration();

            if (Data == null)
            {
                // The dialog service is passed as a lambda, so the controller reads it only when
                // it needs it.
                Data = new(this, new(activeTnReg, () => DialogService));
            }
            else
            {
                // Later loads keep the same Data and controller and only switch them to the
                // current registration.
                Data.Controller.ActivateTn(activeTnReg);
            }

            // Data.LoadData is async void and returns at its first await, so EvaluatePrintDocument
            // runs before the items arrive.
            Data.LoadData(data);
            EvaluatePrintDocument();

        }


        private void EvaluatePrintDocument()
        {
            // Employees get TnAUBMitarbeiter, while participants and cases get TnAUB. For any
            // other person type PrintDocument keeps its previous value.
            var selectedTN = MainModule.TeilnehmerOperations.GetActive();

            if (selectedTN.IsMitarbeiter)
            {
                PrintDocument = PrintDocument.TnAUBMitarbeiter;
            }
            else if (selectedTN.IsTeilnehmer || selectedTN.IsFall)
            {
                PrintDocument = PrintDocument.TnAUB;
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
            // Delegates to Data.SaveData, which returns true without writing anything.
            return Data.SaveData(data);
        }
        #endregion


        #region ISupportPrinting Members
        public PrintDocument PrintDocument { get; set; }

        public int? PrintSubId { get; set; }

        public bool OneTimeDefinitionRequest { get; set; }

        public bool IsExport { get; set; }

        /// <summary>
        /// Describes the shape of the print data: the root "AUBescheinigungen" with a child "Au"
        /// that has Zeitraum and TechDaten, matching AuPrintModel.Au and its properties.
        /// </summary>
        public EntityDataProvider.NavigationProperties GetPrintNavigationParameter()
        {
            var navigationTabs = new EntityDataProvider.NavigationProperties("AUBescheinigungen", "", null);
            var au = navigationTabs.Add("Au", "AU", null);
            au.Add($"Zeitraum");
            au.Add("TechDaten");
            
            return navigationTabs;
        }

        public Dictionary<string, object> GetPrintVariables()
        {
            return new();
        }

        public Task<object?> GetPrintDataAsync()
        {
            // The result is computed synchronously and wrapped in a completed task. Items keep the
            // order of FilteredItems.
            return Task.FromResult<object?>(FilteredItems
                .OfType<AuBescheinigungViewModel>().ToArray()
                .Pipe(items =>
                {
                    // If any items are selected, only the filtered items that are also selected
                    // are printed; for example, with 5 filtered and 2 selected, 2 are printed, and
                    // with none selected, all 5 are printed.
                    if (Data.SelectedItems.Any())
                    {
                        items = items.Intersect(Data.SelectedItems).ToArray();
                    }
                    return items;
                })
                .Select(i => new AuPrintModel(i)).ToArray());
        }

        /// <summary>
        /// No extra work happens before design, before or after printing, or when printing
        /// finishes.
        /// </summary>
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

        #region ISupportsTagsList Members
        public CategoryDisplayViewModel[]? AvailableTags
        {
            // The getter returns null before the first load, while the setter requires Data to
            // exist.
            get => Data?.AvailableTags;
            set => Data!.AvailableTags = value!;
        }
        #endregion
    }
}
