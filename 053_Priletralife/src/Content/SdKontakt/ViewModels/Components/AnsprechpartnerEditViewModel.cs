/*
 * Manages the list of contact persons shown in an edit control. A single string-parameter command
 * dispatches ADD, EDIT and DELETE, and each runs only after the parent control's permission check
 * calls back. ADD runs a wizard, saves the new person at once in a fresh data context and inserts
 * it into the list. DELETE only removes entries from the list and records saved IDs in the
 * parent's DeletedIds for later removal. Assigning a new Ansprechpartner collection subscribes to
 * its changes, so UseTableView follows the item count.
 */
using System.Collections.Specialized;
using System.Linq;
using Microsoft.EntityFrameworkCore.Storage;
using Raldero.Components.UI;
using Priletra.life.Content.SdKontakt.Models;
using Priletra.life.Content.SdKontakt.ViewModels.Items;
using Priletra.life.Content.SdKontakt.Views.Components;
using Priletra.life.Content.Stammdaten;
using MsgBox = Raldero.Components.Dialogs.Msg;

namespace Priletra.life.Content.SdKontakt.ViewModels.Components
{
    // the item view model of this folder; outer namespaces hold other classes of this name
    using AnsprechpartnerViewModel = Priletra.life.Content.SdKontakt.ViewModels.Items.AnsprechpartnerViewModel;

    public class AnsprechpartnerEditViewModel : ViewModelBase
    {
        private readonly AnsprechpartnerEdit Parent;
        public AnsprechpartnerEditViewModel(AnsprechpartnerEdit control)
        {
            Parent = control;
            // CheckPermission is the gate handler: ActionCommandExecuted runs only if
            // Parent.CheckPermission invokes the continuation it receives.
            ActionCommand = new CallbackRelayCommand<string>(CheckPermission, ActionCommandExecuted, ActionCommandCanExecute);
            // Starts empty so that ActionCommandCanExecute can read Count and Any before the view
            // supplies a selection.
            SelectedItems = [];
        }

        public System.Collections.ObjectModel.ObservableCollection<AnsprechpartnerViewModel> Ansprechpartner
        {
            get => GetValue<System.Collections.ObjectModel.ObservableCollection<AnsprechpartnerViewModel>>(nameof(Ansprechpartner));
            // Assigning a collection runs OnAnsprechpartnerValueChanged, which recomputes
            // UseTableView and hooks CollectionChanged on the new collection.
            set => SetValue(value, OnAnsprechpartnerValueChanged, nameof(Ansprechpartner));
        }

        public System.Collections.Generic.List<AnsprechpartnerViewModel> SelectedItems
        {
            get => GetValue<System.Collections.Generic.List<AnsprechpartnerViewModel>>(nameof(SelectedItems));
            set => SetValue(value, nameof(SelectedItems));
        }

        public bool UseTableView
        {
            get => GetValue<bool>(nameof(UseTableView));
            set => SetValue(value, nameof(UseTableView));
        }

        public CallbackRelayCommand<string> ActionCommand { get; }

        /// <summary>
        /// ADD is always enabled, EDIT needs exactly one selected item, and DELETE needs at least
        /// one. For example, with two items selected EDIT is disabled and DELETE is enabled; any
        /// other string is disabled.
        /// </summary>
        private bool ActionCommandCanExecute(string typ)
        {
            return typ switch
            {
                "ADD" => true,
                "EDIT" => SelectedItems.Count == 1,
                "DELETE" => SelectedItems.Any(),
                _ => false,
            };
        }

        private void ActionCommandExecuted(string typ)
        {
            switch (typ)
            {
                case "ADD":
                    AddNewItemByDialog();
                    break;
                case "EDIT":
                    EditItem();
                    break;
                case "DELETE":
                    DeleteSelectedItems();
                    break;
            }
        }

        /// <summary>
        /// The method is async void, so the command returns at the first await and the list is
        /// updated after the save finishes.
        /// </summary>
        private async void AddNewItemByDialog()
        {
            var dialog = new NeuerKontakteAnsprechpartnerWizardWindow(Parent.Kontakt, true);

            var result = dialog.ShowDialog();
            // ShowDialog returns bool?, so both false and null count as cancelled.
            if (result != true)
            {
                return;
            }
            var newAp = dialog.NewAnsprechpartner;

            var dataContext = ConnectionManager.NewDataContext(nameof(AddNewItemByDialog));
            // Clearing the navigation keeps the wizard's contact object out of the entity graph
            // that Add starts tracking in this new context.
            newAp.Kontakt = null;
            dataContext.PersonenBase.Add(newAp);



            try
            {
                await dataContext.SaveChangesAsync();
            }
            catch (RetryLimitExceededException ex)
            {
                if (ex.InnerException != null)
                {
                    throw ex.InnerException;
                }
                throw;
            }

            // A PositionID of null or 0 means no position. Otherwise the navigation is reloaded
            // from this context, and it stays null if no row has that ID.
            if (newAp.PositionID is not null and not 0)
            {
                newAp.Position = dataContext.Positionen.SingleOrDefault(x => x.ID == newAp.PositionID);
            }

            var regs = newAp.PersonenFirmenadressenReg.ToArray();
            foreach (var reg in regs)
            {
                // Single throws if a registration points to a company address ID that does not
                // exist.
                reg.Firmenadresse = dataContext.FirmenAdressen.Single(x => x.ID == reg.FirmenadresseID);
            }

            var newApWrapper = new AnsprechpartnerViewModel(newAp);

            // Index = Anzahl Einträge oder Index des letzten/gewählten Eintrags + 1
            var index = Ansprechpartner.Count;
            // Example: with 5 entries and the last selected item at index 2, the new item goes to
            // index 3. With no selection it goes to 5, the end. If the selected item is not in the
            // list, IndexOf returns -1 and the insert goes to 0.
            if (SelectedItems.Any())
            {
                index = Ansprechpartner.IndexOf(SelectedItems.LastOrDefault()) + 1;
            }
            Ansprechpartner.Insert(index, newApWrapper);
        }

        private void EditItem()
        {
            // CanExecute enables EDIT only when exactly one item is selected, so First finds it.
            // The person page is opened by that item's ID.
            var selectedItem = SelectedItems.First();
            MainModule.NavigateTo(typeof(SdPersonPage), new object[] { selectedItem.ID }, SdPersonPage.GetTitel(selectedItem.NameDisplayText));
        }

        private void DeleteSelectedItems()
        {
            // Iterating a copy keeps the loop independent of any selection change that removing
            // items may cause.
            foreach (var itemToDelete in SelectedItems.ToArray())
            {
                if (MsgBox.Show("Ansprechpartner", "Ansprechpartner wirklich löschen?", $"Möchten Sie den ausgewählten Ansprechpartner ({itemToDelete.NameDisplayText}) wirklich löschen?", Raldero.Components.Dialogs.MsgButtons.YesNo, Raldero.Components.Dialogs.MsgIcons.Question) != Raldero.Components.Dialogs.MsgResult.Yes)
                {
                    // The first "No" stops the loop, and items already confirmed stay removed.
                    break;
                }
                // ID 0 marks an unsaved entry, so it is only dropped from the list and nothing is
                // queued for deletion.
                if (itemToDelete.ID != 0)
                {
                    Parent.DeletedIds.Add(itemToDelete.ID);
                }
                Ansprechpartner.Remove(itemToDelete);
            }
        }

        private void CheckPermission(System.Action continueExecution)
        {
            Parent.CheckPermission(continueExecution);
        }

        private void OnAnsprechpartnerValueChanged()
        {
            UpdateUseTableView();
            Ansprechpartner.CollectionChanged += OnAnsprechpartnerChanged;
        }

        private void OnAnsprechpartnerChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateUseTableView();
        }

        private void UpdateUseTableView()
        {
            // For example, 11 entries switch to the table view and 10 do not.
            UseTableView = Ansprechpartner.Count > 10;
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
