/*
 * Shows Textbaustein entries grouped by Textbausteinfilter categories: categories for the current
 * client load first, then the entries linked to the selected category. Setting SelectedCategory is
 * what triggers each entry load, because its setter calls OnSelectedCategoryChanged, which
 * remembers the id and refills Items. Each create, change or delete action runs as a command that
 * shows a dialog or confirmation, saves through a fresh data client and, when saving fails, lets
 * the user choose whether to retry. Items and Categories share one lock object for WPF collection
 * synchronization. Two one-shot callbacks let StartEdit queue an edit that runs once the next
 * category and entry loads finish.
 */
using UICommand = DevExpress.Mvvm.UICommand;
using DevExpress.Mvvm;
using seltania.controlsWPF;
using Ql.components.Behaviors;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.connect.core.Clients;
using Raldero.connect.core.Clients.Extensions;
using Ql.Connect.Core.Enums;
using Ql.Connect.Interfaces;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Messages;
using Ql.life;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Interfaces;
using Priletra.life.Localizable;
using Priletra.life.Resources;
using Priletra.life.Types.Component;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace Priletra.life.Content.Orga
{
    /// <summary>
    /// Items, SelectedItem, SelectedItems, SetBusy, ClearBusy and GetDialogService are not declared
    /// here and come from the base class; the rows are TextbausteinViewModel instances.
    /// </summary>
    public class TextbausteinePageViewModel : ListDataItemsViewModel<TextbausteinViewModel>
    {
        /// <summary>
        /// One-shot callback that LoadDataAsync runs in place of the default category selection;
        /// StartEdit sets it, and the callback clears itself.
        /// </summary>
        private Action LoadCategoriesCompletedAction;
        /// <summary>
        /// Passed for both Items and Categories to EnableCollectionSynchronization, so WPF takes
        /// this lock when it reads either collection while it may be changed from another thread.
        /// </summary>
        private readonly object LoadLockObject = new object();

        /// <summary>
        /// The order matters: synchronization is enabled on Items before a view over Items exists,
        /// and the sort description is added only after ItemCollectionView is assigned, because
        /// InitializeSortDescriptions dereferences it.
        /// </summary>
        public TextbausteinePageViewModel()
        {
            InitializeCommands();
            InitializeCollectionSynchronization();
            ItemCollectionView = InitializeItemCollectionView();
            InitializeSortDescriptions();            
        }

        #region Dialog Commands
        /// <summary>
        /// Shared by every dialog on the page. Its Id OK is the value each dialog loop's switch
        /// matches, and IsDefault binds it to the default button.
        /// </summary>
        private static readonly UICommand OkDialogCommand = new()
        {
            Id = MessageResult.OK,
            Caption = Strings.ButtonTextSaveAndClose,
            IsCancel = false,
            IsDefault = true
        };
        /// <summary>
        /// IsCancel binds this to the cancel key. Its Id Cancel makes each dialog loop return, and
        /// the edit loops also restore the original values.
        /// </summary>
        private static readonly UICommand CancelDialogCommand = new()
        {
            Id = MessageResult.Cancel,
            Caption = Strings.ButtonTextCancelAndDiscard,
            IsCancel = true,
            IsDefault = false
        };
        #endregion

        /// <summary>
        /// Each command pairs an execute handler with a can-execute check that asks
        /// PermissionService. The edit and duplicate checks also require SelectedItem, delete
        /// requires SelectedItems, and the category edit and delete checks require a selected
        /// category with a nonzero ID.
        /// </summary>
        private void InitializeCommands()
        {
            AddCommand = new RelayCommand(AddCommandExecuted, AddCommandCanExecute);
            EditCommand = new RelayCommand(EditCommandExecuted, EditCommandCanExecute);
            DuplicateCommand = new RelayCommand(DuplicateCommandExecuted, DuplicateCommandCanExecute);
            DeleteCommand = new RelayCommand(DeleteCommandExecuted, DeleteCommandCanExecute);
            EditCategoryCommand = new RelayCommand(EditCategoryCommandExecuted, EditCategoryCommandCanExecute);
            AddCategoryCommand = new RelayCommand(AddCategoryCommandExecuted, AddCategoryCommandCanExecute);
            DeleteCategoryCommand = new RelayCommand(DeleteCategoryCommandExecuted, DeleteCategoryCommandCanExecute);
        }
        /// <summary>
        /// Ascending by Title. Together with live sorting, this keeps a row in order after its
        /// title changes in the edit dialog.
        /// </summary>
        private void InitializeSortDescriptions()
        {
            ItemCollectionView.SortDescriptions.Add(new SortDescription(nameof(TextbausteinViewModel.Title), ListSortDirection.Ascending));
        }
        /// <summary>
        /// Live sorting on Title re-sorts a row when its Title changes without rebuilding the view.
        /// The view wraps Items itself, so Items must keep the same instance; it is only ever
        /// cleared and refilled.
        /// </summary>
        private ICollectionView InitializeItemCollectionView()
        {
            return new CollectionViewSource
            {
                IsLiveSortingRequested = true,
                LiveSortingProperties = { nameof(TextbausteinViewModel.Title)},
                Source = Items,
            }.View;
        }
        private void InitializeCollectionSynchronization()
        {
            BindingOperations.EnableCollectionSynchronization(Items, LoadLockObject);
        }

        #region Sending Bausteine
        /// <summary>
        /// Id of the most recently selected category. It survives reloads, so
        /// EvaluateSelectedCategory can find the matching object in the newly built Categories.
        /// </summary>
        private int? LastSelectedCategoryId;
        /// <summary>
        /// This only queues work: nothing runs until the next LoadDataAsync finishes and calls
        /// LoadCategoriesCompletedAction, so it has to be called before the load it is meant for.
        /// "Textbaustein" selects category CategoryId and then edits entry ID once entries arrive.
        /// "Kategorie" selects category ID and opens its edit dialog. Any other mode only clears
        /// the callback and skips the default selection.
        /// </summary>
        internal void StartEdit(string NavigationEditMode, int ID, int? CategoryId = null)
        {            
            LoadCategoriesCompletedAction = () =>
            {
                if (NavigationEditMode == "Textbaustein")
                {
                    SelectedCategory = Categories.SingleOrDefault(x => x.ID == CategoryId.Value);
                    // This is assigned after SelectedCategory is set. The entry load started by
                    // that assignment reads the field only after awaiting its query, so the
                    // callback is in place by then. It clears itself, so later category changes do
                    // not reopen the editor.
                    LoadTextbausteineCompletedAction = () =>
                    {
                        // SingleOrDefault leaves SelectedItem null when ID is not among the loaded
                        // entries.
                        SelectedItem = Items.SingleOrDefault(x => x.ID == ID);
                        EditCommand.Execute(null);
                        LoadTextbausteineCompletedAction = null;
                    };
                }
                else if(NavigationEditMode == "Kategorie")
                {
                    SelectedCategory = Categories.SingleOrDefault(x => x.ID == ID);
                    EditCategoryCommand.Execute(null);
                }
                // Cleared on every path, so a later reload falls back to EvaluateSelectedCategory.
                LoadCategoriesCompletedAction = null;
            };
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// View over Items sorted by Title. It is built once in the constructor, unlike
        /// CategoryCollectionView, which is replaced on every category load.
        /// </summary>
        public ICollectionView ItemCollectionView { get; private set; }
        public ObservableCollection<TextbausteinCategoryViewModel> Categories
        {
            get { return GetValue<ObservableCollection<TextbausteinCategoryViewModel>>(); }
            set { SetValue(value); }
        }
        /// <summary>
        /// Replaced by InitializeCategories on every load, because Categories itself is a new
        /// collection each time.
        /// </summary>
        public ICollectionView CategoryCollectionView
        {
            get { return GetValue<ICollectionView>(); }
            set { SetValue(value); }
        }
        /// <summary>
        /// Setting this is what loads entries: SetValue is given OnSelectedCategoryChanged as its
        /// change callback.
        /// </summary>
        public TextbausteinCategoryViewModel SelectedCategory
        {
            get { return GetValue<TextbausteinCategoryViewModel>(); }
            set { SetValue(value, OnSelectedCategoryChanged); }
        }

        /// <summary>
        /// A null selection leaves LastSelectedCategoryId and Items as they are. Otherwise the id
        /// is remembered and the entry load starts without being awaited.
        /// </summary>
        private void OnSelectedCategoryChanged()
        {            
            if(this.SelectedCategory != null)
            {
                LastSelectedCategoryId = this.SelectedCategory.ID;
                LoadTextbausteineAsync(this.SelectedCategory.ID);
            }            
        }

        /// <summary>
        /// Resolved through the base class on each access. Every can-execute check asks it whether
        /// the matching TextbausteinePage command is allowed.
        /// </summary>
        internal IRightsguardResolverService PermissionService
        {
            get { return base.GetService<IRightsguardResolverService>(); }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// The incoming message is ignored. The load is always scoped to IdentityManager.ClientId,
        /// which travels in Parameters and is cast back to int in LoadDataAsync.
        /// </summary>
        public override void LoadData(LoadEventMessage Data)
        {
            LoadDataAsync(new LoadEventMessage() { Parameters = IdentityManager.ClientId });            
        }
        /// <summary>
        /// async void, so LoadData returns at once. The sequence is: clear both lists, fetch the
        /// client's categories, rebuild Categories, then either restore a selection or run the
        /// StartEdit callback.
        /// </summary>
        private async void LoadDataAsync(LoadEventMessage Data)
        {            
            using (var DataClient = IdentityManager.GetDataClient())
            {
                SetBusy("Kategorien werden abgerufen...");
                // Empties Items and the old Categories before the await, so nothing stale is shown
                // while the query runs.
                Clear();
                int MandantId = (int)Data.Parameters;
                // Keeps categories with no MandantID and those of this client, and drops
                // soft-deleted rows. For example, with MandantId 5, rows with MandantID null or 5
                // stay and a row with 7 is dropped.
                Textbausteinfilter[] Result = await DataClient.Textbausteinfilter
                    .Where(x => (x.MandantID == null || x.MandantID.Value == MandantId) && x.TechDaten.Geloescht == false)
                    .ToArrayAsync();
                InitializeCategories(Result.Select(x => new TextbausteinCategoryViewModel(x)));
                ClearBusy();

                // The callback replaces EvaluateSelectedCategory instead of running after it, so a
                // queued edit chooses its own category.
                if (LoadCategoriesCompletedAction == null)
                {
                    EvaluateSelectedCategory();
                }
                else
                {
                    LoadCategoriesCompletedAction();
                }
            }
        }


        /// <summary>
        /// A new collection is built each time, so synchronization and the default view have to be
        /// set up again for it. The extra category is added before the view is created, so it is
        /// sorted by Name with the rest.
        /// </summary>
        private void InitializeCategories(IEnumerable<TextbausteinCategoryViewModel> LoadedCategories)
        {
            Categories = new ObservableCollection<TextbausteinCategoryViewModel>(LoadedCategories);            
            AddEmptyCategory();
            BindingOperations.EnableCollectionSynchronization(Categories, LoadLockObject);
            // GetDefaultView returns the shared default view, so the Name sort added here also
            // applies to controls bound directly to Categories.
            CategoryCollectionView = CollectionViewSource.GetDefaultView(Categories);
            CategoryCollectionView.SortDescriptions.Add(new SortDescription(nameof(TextbausteinCategoryViewModel.Name), ListSortDirection.Ascending));
        }
        /// <summary>
        /// Adds a category entry, shown in black, that does not come from the loaded rows and is
        /// not written to the database here.
        /// </summary>
        private void AddEmptyCategory()
        {
            TextbausteinCategoryViewModel EmptyCategory = new TextbausteinCategoryViewModel()
            {
                 Color = Colors.Black,
                 Name = "Keine Kategorisierung"
            };
            Categories.Add(EmptyCategory);
        }
        /// <summary>
        /// First looks for the remembered id in the newly loaded list. If that finds nothing, or no
        /// id was remembered and nothing is selected, it picks the root category (ParentID null)
        /// whose name sorts first. For example, roots "B" and "C" plus a child "A" give "B".
        /// </summary>
        private void EvaluateSelectedCategory()
        {
            if(this.LastSelectedCategoryId.HasValue)
            {
                // SingleOrDefault yields null when the remembered category is gone, which lets the
                // fallback below run.
                this.SelectedCategory = Categories.SingleOrDefault(x => x.ID == this.LastSelectedCategoryId.Value);
            }
            if (this.SelectedCategory == null)
            {
                this.SelectedCategory = Categories.OrderBy(x => x.Name).FirstOrDefault(x => x.ParentID == null);
            }
        }

        /// <summary>
        /// One-shot hook that runs after the entries are added and before ClearBusy; StartEdit uses
        /// it to select and edit an entry.
        /// </summary>
        private Action LoadTextbausteineCompletedAction;
        /// <summary>
        /// Items is cleared before the await, so the list stays empty while the query runs. Both
        /// queries skip soft-deleted entries and sort by Titel on the server.
        /// </summary>
        private async void LoadTextbausteineAsync(int CategoryId)
        {
            using (var DataClient = IdentityManager.GetDataClient())
            {
                SetBusy("Textbausteine werden abgerufen...");
                Items.Clear();
                Textbausteine[] Results;
                // CategoryId 0 selects entries that have no category link at all. Any other id
                // selects entries linked to that category, including entries also linked to other
                // categories.
                if (CategoryId != 0)
                {
                    Results = await DataClient.Textbausteine
                        .Expand2(x => x.TextbausteinfilterReg)
                        .Where(x => x.TextbausteinfilterReg.Any(f => f.TextbausteinfilterID == CategoryId) && x.TechDaten.Geloescht == false)
                        .OrderBy(x => x.Titel)
                        .ToArrayAsync();
                }
                else
                {
                    Results = await DataClient.Textbausteine
                        .Expand2(x => x.TextbausteinfilterReg)
                        .Where(x => !x.TextbausteinfilterReg.Any() && x.TechDaten.Geloescht == false)
                        .OrderBy(x => x.Titel)
                        .ToArrayAsync();
                }                                
                // Rows are added one by one to the same Items instance, so ItemCollectionView
                // stays attached.
                foreach (var result in Results.Select(x => new TextbausteinViewModel(x)))
                {
                    Items.Add(result);
                }
                LoadTextbausteineCompletedAction?.Invoke();
                ClearBusy();                
            }
        }
        /// <summary>
        /// Clears the old Categories instance in place before InitializeCategories replaces it.
        /// Categories is null only before the first load.
        /// </summary>
        private void Clear()
        {
            Items.Clear();
            if (Categories != null)
                Categories.Clear();
        }

        /// <summary>
        /// Always accepts the request. Saving happens inside each dialog action, not through this
        /// page-level flow.
        /// </summary>
        public override bool LoadDataRequested(LoadEventMessage Data)
        {
            return true;
        }

        public override bool SaveDataRequested(SaveEventMessage Data)
        {
            return true;
        }

        /// <summary>
        /// Writes nothing and reports success, because every change was already saved by its own
        /// command.
        /// </summary>
        public override bool SaveData(SaveEventMessage Data)
        {
            return true;
        }
        #endregion

        #region Textbaustein hinzufügen
        public RelayCommand AddCommand { get; set; }
        /// <summary>
        /// Adding needs only the permission, not a selected entry.
        /// </summary>
        private bool AddCommandCanExecute(object Parameter)
        {
            return PermissionService.AllowCommand(TextbausteinePage.AddCommand);
        }
        private void AddCommandExecuted(object Parameter)
        {
            AddTextbausteinByDialog();
        }
        /// <summary>
        /// Used by Add (argument null) and Duplicate (prefilled argument). The selected category is
        /// appended to the item's categories, then the dialog loops. A null result ends the loop,
        /// and Cancel or an unknown result returns. OK validates and saves; a failed validation or
        /// save shows the same EditItem again, so the user's input is kept.
        /// </summary>
        private async void AddTextbausteinByDialog(TextbausteinViewModel NewDuplicatedItem = null)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            TextbausteinViewModel NewItem;
            if (NewDuplicatedItem == null)
            {
                NewItem = new TextbausteinViewModel();
                // A new entry starts with creation stamps for the current user and is marked
                // neither deleted nor archived.
                NewItem.TechDaten = new Priletra.life.data.ValueTypeClasses.TechDatenType()
                {
                    ErstelltDatum = DateTime.Now,
                    ErstelltUser = MainModule.ActUser.Acronym,
                    Geloescht = false,
                    Archiviert = false
                };
            }
            else
            {
                NewItem = NewDuplicatedItem;
            }
            NewItem.Categories.Add(SelectedCategory);

            IDialogService Dialog = GetDialogService("TextbausteinEditDialog");
            // Every category except the one with ID 0 is offered as a choice in the dialog.
            TextbausteinEditViewModel EditItem = new TextbausteinEditViewModel(NewItem, Categories.Where(x => x.ID != 0).ToArray());
            while (true)
            {
                // Queued at ContextIdle rather than set now, so the cursor reset runs once the
                // dispatcher is idle, after ShowDialog below has opened the modal dialog.
                App.Dispatcher.BeginInvoke(() =>
                {
                    Mouse.OverrideCursor = null;
                }, DispatcherPriority.ContextIdle);
                // Also clears the busy state that a failed validation or save left from the
                // previous pass.
                this.ClearBusy();
                UICommand result = Dialog.ShowDialog(new[] { OkDialogCommand, CancelDialogCommand }, "Neuer Textbaustein", EditItem);
                if (result == null) break;
                switch ((MessageResult)result.Id)
                {
                    case MessageResult.OK:
                        // Busy stays set if validation or saving fails; the next pass of the loop
                        // clears it before the dialog opens again.
                        SetBusy("Eintrag wird gespeichert...");
                        if (await RequiermentsFulfilled("Neuer Textbaustein", EditItem))
                        {
                            if (await AddTextbausteinAsync(NewItem))
                            {
                                ClearBusy();
                                return;
                            }
                        }
                        break;
                    case MessageResult.Cancel:
                        return;
                    default:
                        return;
                }
            }           
        }
        /// <summary>
        /// Checks in order: at least one category, non-empty content after the HTML is converted to
        /// text, and, when a token is given, that no other non-deleted entry has the same token
        /// ignoring case. The first failure shows a message and returns false. Only the token check
        /// queries the database.
        /// </summary>
        private async Task<bool> RequiermentsFulfilled(string ActionName, TextbausteinEditViewModel TextbausteinEditEntry)
        {          
            // Emptiness is tested on the converted text, not on TextFormated itself. A null
            // conversion result also counts as empty, because of the ?. and IsNullOrEmpty.
            string PureText = seltania.controlsWPF.ValueConverter.HtmlToTextContentConverter.Instance.Convert(TextbausteinEditEntry.Textbaustein.TextFormated, typeof(string), null, System.Globalization.CultureInfo.CurrentCulture)?.ToString();
            if (!TextbausteinEditEntry.Textbaustein.Categories.Any())
            {
                Msg.Show(ActionName, "Fehlende Angaben",
                        "Die Kategorie des Textbausteins wurde nicht angegeben. Hierbei handelt es sich um eine Pflichtangabe.<br/><br/>Korrigieren Sie Ihre Eingabe oder brechen Sie den Vorgang ab.",
                        MsgButtons.Ok, MsgIcons.Exclamation
                    );
                return false;
            }            
            if (string.IsNullOrEmpty(PureText))
            {
                Msg.Show(ActionName, "Fehlende Angaben",
                        "Der Inhalt des Textbausteins wurde nicht angegeben. Hierbei handelt es sich um eine Pflichtangabe.<br/><br/>Korrigieren Sie Ihre Eingabe oder brechen Sie den Vorgang ab.",
                        MsgButtons.Ok, MsgIcons.Exclamation
                    );
                return false;
            }
            if (!string.IsNullOrEmpty(TextbausteinEditEntry.Textbaustein.Token))
            {
                using (var DataClient = IdentityManager.GetDataClient())
                {
                    // Excluding the entry's own ID lets an edit keep its token. Both sides are
                    // lower-cased, so "ABC" and "abc" count as the same token.
                    var existingTextbaustein = await DataClient.Textbausteine
                        .Where(x => x.Token != null &&
                                    x.ID != TextbausteinEditEntry.Textbaustein.ID &&
                                    x.Token.ToLower() == TextbausteinEditEntry.Textbaustein.Token.ToLower() &&
                                    x.TechDaten.Geloescht == false)
                        .FirstOrDefaultAsync();
                    if(existingTextbaustein != null)
                    {
                        Msg.Show(ActionName, "Token bereits vorhanden",
                        "Das eingegebene Token ist bereits vorhanden. Jedes Token muss eindeutig sein.<br/><br/>Korrigieren Sie Ihre Eingabe oder brechen Sie den Vorgang ab.",
                        MsgButtons.Ok, MsgIcons.Exclamation
                    );
                        return false;
                    }                    
                    return true;
                }
            }
            return true;
        }
        /// <summary>
        /// Saves twice: the first save inserts the entry, so the row exists before links that carry
        /// DbItem.ID are queued; the second save stores those links. DbItem is created only once,
        /// so a retry never queues a second insert. If the insert succeeded but the link save
        /// failed, the retry's diff sees the links already on DbItem and adds none twice.
        /// </summary>
        private async Task<bool> AddTextbausteinAsync(TextbausteinViewModel Item)
        {
            using (var DataClient = IdentityManager.GetDataClient())
            {
                bool Retry = false;
                Textbausteine DbItem = null;
                do
                {
                    try
                    {
                        if (DbItem == null)
                        {
                            DbItem = new Textbausteine()
                            {
                                TechDaten = new Raldero.connect.core.Clients.TechDatenType()
                            };
                            Item.WriteValues(DbItem);
                            DataClient.AddToTextbausteine(DbItem);
                        }
                        var Response = await DataClient.SaveChangesAsync();
                        if (Response.IsSuccess)
                        {
                            // Categories.Select yields the ids of every loaded category, which
                            // limits the stored links that SynchronizeCategories compares against.
                            SynchronizeCategories(DataClient, Item, DbItem, Categories.Select(x=>x.ID));                            
                            Response = await DataClient.SaveChangesAsync();
                        }
                        if (Response.IsSuccess)
                        {
                            // The view model is refreshed from the saved row, so it takes values
                            // such as the new ID.
                            Item.ReadValues(DbItem);
                            Item.OriginalItem = DbItem;                            
                            // The new entry joins the visible list only when it is linked to the
                            // category being shown; otherwise it is saved but not listed.
                            if (DbItem.TextbausteinfilterReg.Any(x=>x.TextbausteinfilterID == SelectedCategory.ID))
                            {
                                this.Items.Add(Item);
                                this.SelectedItem = Item;
                            }                            
                            Log.Info($"Textbaustein hinzugefügt: ID {Item.ID}");
                            return true;
                        }
                        else
                        {
                            // Each exception shows its own prompt, and Retry keeps only the answer
                            // to the last one.
                            foreach (var ex in Response.Exceptions)
                            {
                                Retry = EvaluateOperationException("Textbaustein hinzufügen", ex);
                            }
                        }                        
                    }
                    catch (Exception ex)
                    {
                        // A thrown exception leads to the same retry prompt as an unsuccessful
                        // response.
                        Retry = EvaluateOperationException("Textbaustein hinzufügen", ex);
                    }
                }
                while (Retry);                
            }
            return false;
        }
        #endregion

        #region Textbaustein bearbeiten
        public RelayCommand EditCommand { get; set; }
        private bool EditCommandCanExecute(object Parameter)
        {
            // Needs a selected entry as well as the permission.
            return SelectedItem != null && PermissionService.AllowCommand(TextbausteinePage.EditCommand);
        }
        private void EditCommandExecuted(object Parameter)
        {
            EditTextbausteinByDialog();
        }
        /// <summary>
        /// EditItem wraps SelectedItem, so the dialog edits the entry in place. That is why closing
        /// or Cancel calls RestoreOriginalValues. OK validates and saves, and a failed save shows
        /// the dialog again with the edits kept.
        /// </summary>
        private async void EditTextbausteinByDialog()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            IDialogService Dialog = GetDialogService("TextbausteinEditDialog");
            TextbausteinEditViewModel EditItem = new TextbausteinEditViewModel(SelectedItem, Categories.Where(x=>x.ID != 0).ToArray());
            EditItem.FillSelectedCategories();
            while (true)
            {
                // Awaited here, unlike in the add flow, so ShowDialog starts only after the queued
                // cursor reset has run.
                await App.Dispatcher.BeginInvoke(() =>
                {
                    Mouse.OverrideCursor = null;
                }, DispatcherPriority.ContextIdle);
                this.ClearBusy();
                UICommand result = Dialog.ShowDialog(new[] { OkDialogCommand, CancelDialogCommand }, "Textbaustein bearbeiten", EditItem);
                // A null result is treated like Cancel.
                if (result == null)
                {
                    // Undoes the in-place edits, because the dialog changed the listed entry
                    // directly.
                    EditItem.Textbaustein.RestoreOriginalValues();
                    return;
                }
                switch ((MessageResult)result.Id)
                {
                    case MessageResult.OK:
                        SetBusy("Eintrag wird gespeichert...");
                        if (await RequiermentsFulfilled("Textbaustein bearbeiten", EditItem))
                        {
                            if (await UpdateTextbausteinAsync(EditItem.Textbaustein))
                            {
                                // Drops the cache entry for the token as it stands after the edit,
                                // and only after the database update succeeded.
                                if(EditItem.Textbaustein.Token != null)
                                {
                                    TextbausteinTokenManager.Instance.RemoveItemFromCache(EditItem.Textbaustein.Token);
                                }
                                ClearBusy();
                                return;
                            }
                        }
                        break;
                    case MessageResult.Cancel:
                        EditItem.Textbaustein.RestoreOriginalValues();
                        return;
                    default:
                        return;
                }
            }            
        }
        /// <summary>
        /// Each attempt reloads the row with its category links, copies the edited values onto it,
        /// syncs the links, stamps the change time and user, and saves once. On success the view
        /// model is refreshed from the row and is removed from the list if it no longer belongs to
        /// the shown category.
        /// </summary>
        private async Task<bool> UpdateTextbausteinAsync(TextbausteinViewModel Item)
        {
            using (var DataClient = IdentityManager.GetDataClient())
            {
                bool Retry = false;
                do
                {
                    try
                    {
                        // SingleAsync expects exactly one row with this ID; the links are expanded
                        // because SynchronizeCategories diffs against them.
                        var DbItem = await DataClient.Textbausteine.Expand2(x => x.TextbausteinfilterReg).Where(x => x.ID == Item.ID).SingleAsync();
                        Item.WriteValues(DbItem);
                        SynchronizeCategories(DataClient, Item, DbItem, Categories.Select(x => x.ID));                        
                        DbItem.TechDaten.GeaendertDatum = DateTime.Now;
                        DbItem.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
                        DataClient.UpdateObject(DbItem);
                        var Response = await DataClient.SaveChangesAsync();
                        if (Response.IsSuccess)
                        {
                            Log.Info($"Textbaustein aktualisiert: ID {Item.ID}");
                            Item.ReadValues(DbItem);
                            Item.OriginalItem = DbItem;                            
                            RemoveOrphanedTextbaustein(DbItem);
                            return true;
                        }
                        else
                        {
                            foreach (var ex in Response.Exceptions)
                            {
                                Retry = EvaluateOperationException("Textbaustein bearbeiten", ex);
                            }
                        }                        
                    }
                    catch (Exception ex)
                    {
                        Retry = EvaluateOperationException("Textbaustein bearbeiten", ex);
                    }
                }
                while (Retry);                
            }
            return false;
        }
        /// <summary>
        /// Relies on the edited entry still being SelectedItem, because that is the row removed
        /// when DbItem has no link to SelectedCategory.
        /// </summary>
        private void RemoveOrphanedTextbaustein(Textbausteine DbItem)
        {
            if (!DbItem.TextbausteinfilterReg.Any(x => x.TextbausteinfilterID == SelectedCategory.ID))
            {                
                Items.Remove(SelectedItem);
            }
        } 
        #endregion

        #region Synchronize Category Links
        /// <summary>
        /// Compares the stored links, limited to ids in CategoriesIds, with the item's categories.
        /// When they differ, it deletes links the item no longer has and adds links for loaded
        /// categories the item has but the row lacks. For example, stored {1,2} and item {2,3}
        /// remove link 1 and add 3. SequenceEqual is order-sensitive, so {1,2} against {2,1} still
        /// runs the diff, which then finds nothing to change.
        /// </summary>
        private void SynchronizeCategories(QlDataClient DataClient, TextbausteinViewModel Item, Textbausteine DbItem, IEnumerable<int> CategoriesIds)
        {
            int[] DbItemCategoryIds = DbItem.TextbausteinfilterReg.Where(x => CategoriesIds.Any(c => c == x.TextbausteinfilterID)).Select(x => x.TextbausteinfilterID).ToArray();
            // OfType also skips null elements, such as a null SelectedCategory added when no
            // category was selected.
            int[] ItemCategoryIds = Item.Categories.OfType<TextbausteinCategoryViewModel>().Select(x => x.ID).ToArray();
            if (!DbItemCategoryIds.SequenceEqual(ItemCategoryIds))
            {
                // Lazy query over DbItem's own links; RemoveCategoryLinks materializes it before
                // anything is removed from that collection.
                IEnumerable<TextbausteinfilterReg> ToRemoveTextbausteins = DbItem.TextbausteinfilterReg.Where(x => !ItemCategoryIds.Contains(x.TextbausteinfilterID));
                // Only categories present in Categories can be added, so an item category id with
                // no matching loaded category gets no link.
                IEnumerable<TextbausteinCategoryViewModel> ToAddTextbausteinCategories = Categories.Where(x => !DbItemCategoryIds.Contains(x.ID) && ItemCategoryIds.Contains(x.ID));
                RemoveCategoryLinks(DataClient, DbItem, ToRemoveTextbausteins);
                AddCategoryLinks(DataClient, DbItem, ToAddTextbausteinCategories);
            }
        }

        /// <summary>
        /// Each link is both queued for insert and appended to DbItem's collection, so a later diff
        /// against DbItem sees it without a reload.
        /// </summary>
        private void AddCategoryLinks(QlDataClient DataClient, Textbausteine DbItem, IEnumerable<TextbausteinCategoryViewModel> NewCategories)
        {
            foreach (TextbausteinCategoryViewModel Category in NewCategories.ToArray())
            {
                TextbausteinfilterReg Connection = new TextbausteinfilterReg()
                {
                    TextbausteinID = DbItem.ID,
                    TextbausteinfilterID = Category.ID,
                };
                DataClient.AddToTextbausteinfilterReg(Connection);
                DbItem.TextbausteinfilterReg.Add(Connection);
            }
        }
        /// <summary>
        /// ToArray snapshots the lazy sequence first, because removing from
        /// DbItem.TextbausteinfilterReg while a query over it is being enumerated would invalidate
        /// that enumeration.
        /// </summary>
        private void RemoveCategoryLinks(QlDataClient DataClient, Textbausteine DbItem, IEnumerable<TextbausteinfilterReg> ToRemoveCategories)
        {
            foreach (TextbausteinfilterReg Category in ToRemoveCategories.ToArray())
            {
                DataClient.DeleteObject(Category);
                DbItem.TextbausteinfilterReg.Remove(Category);
            }
        }
        #endregion

        #region Textbaustein duplizieren
        public RelayCommand DuplicateCommand { get; set; }
        private bool DuplicateCommandCanExecute(object Parameter)
        {
            // Needs a selected entry to copy from, as well as the permission.
            return SelectedItem != null && PermissionService.AllowCommand(TextbausteinePage.DuplicateCommand);
        }
        /// <summary>
        /// Copies title, text, formatted text and token, but not the categories or the ID; the add
        /// dialog then adds the selected category. A copied non-empty token matches the source
        /// entry in RequiermentsFulfilled, so the copy cannot be saved until its token is changed
        /// or cleared.
        /// </summary>
        private void DuplicateCommandExecuted(object Parameter)
        {
            TextbausteinViewModel DplItem = new TextbausteinViewModel()
            {
                TechDaten = new Priletra.life.data.ValueTypeClasses.TechDatenType()
                {
                    ErstelltDatum = DateTime.Now,
                    ErstelltUser = MainModule.ActUser.Acronym,
                },
                Title = this.SelectedItem.Title,
                Text = this.SelectedItem.Text,
                TextFormated = this.SelectedItem.TextFormated,
                Token = this.SelectedItem.Token
            };
            AddTextbausteinByDialog(DplItem);
        } 
        #endregion

        #region Textbaustein Löschen
        public RelayCommand DeleteCommand { get; set; }
        private bool DeleteCommandCanExecute(object Parameter)
        {
            // Needs at least one entry in SelectedItems; SelectedItem alone does not enable
            // delete.
            return SelectedItems != null && SelectedItems.Any() && PermissionService.AllowCommand(TextbausteinePage.DeleteCommand);
        }
        private void DeleteCommandExecuted(object Parameter)
        {
            DeleteTextbausteineByDialog();
        }

        /// <summary>
        /// With a count of 1 the message names the entry by SelectedItem.Title; otherwise it shows
        /// the count. The confirmation defaults to No, and nothing is deleted unless Yes is chosen.
        /// </summary>
        private async void DeleteTextbausteineByDialog()
        {
            int Count = SelectedItems.Count;
            string Message;
            if (Count == 1)
            {
                Message = $"Es wird der Textbaustein \"{SelectedItem.Title}\" gelöscht. Die Zuordnungen zu anderen Kategorien werden ebenfalls entfernt.<br/><br/>Soll der Vorgang fortgesetzt werden?";
            }
            else
            {
                Message = $"Es werden die {Count} ausgewählten Textbausteine gelöscht. Die Zuordungen zu anderen Kategorien werden ebenfalls entfernt.<br/><br/>Soll der Vorgang fortgesetzt werden?";
            }            
            if (Msg.Show("Löschen bestätigen", "Wirklich löschen?", Message, MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
            {
                await DeleteTextbausteineAsync();
            }
        }
        /// <summary>
        /// Loads the rows for the selected ids, queues their deletion and saves them in one batch.
        /// On success it removes the selected rows from Items and selects the first remaining row,
        /// or null when none are left.
        /// </summary>
        private async Task DeleteTextbausteineAsync()
        {
            using (var DataClient = IdentityManager.GetDataClient())
            {
                bool Retry = false;
                // Ids is a lazy projection of SelectedItems, so it is evaluated again each time it
                // is enumerated, including for the log message.
                var Ids = SelectedItems.Select(x => x.ID);
                do
                {
                    // The rows are fetched again on every attempt.
                    foreach (var TextbausteinfilterItem in await DataClient.Textbausteine.WhereIn(x => x.ID, Ids).ToArrayAsync())
                    {
                        DataClient.DeleteObject(TextbausteinfilterItem);
                    }
                    var Response = await DataClient.SaveChangesAsync();
                    if (Response.IsSuccess)
                    {
                        Log.Info("Textbausteine gelöscht: IDs " + Ids.Select(x => x.ToString()).ConcatString(","));
                        // ToArray copies SelectedItems before any row is removed from Items.
                        foreach (TextbausteinViewModel Item in SelectedItems.ToArray())
                        {
                            this.Items.Remove(Item);
                        }
                        SelectedItem = Items.FirstOrDefault();
                        return;
                    }
                    else
                    {
                        foreach (var ex in Response.Exceptions)
                        {
                            Retry = EvaluateOperationException("Textbausteine löschen", ex);
                        }
                    }
                }
                while (Retry);                
            }
        }
        #endregion

        #region Kategorie hinzufügen
        public RelayCommand AddCategoryCommand { get; set; }
        private bool AddCategoryCommandCanExecute(object Parameter)
        {
            return PermissionService.AllowCommand(TextbausteinePage.AddCategoryCommand);
        }
        private void AddCategoryCommandExecuted(object Parameter)
        {
            AddCategoryByDialog();
        }
        /// <summary>
        /// The new category gets SelectedCategory as its parent when one is selected, and no parent
        /// otherwise. The dialog receives all categories, including the ID 0 entry.
        /// </summary>
        private async void AddCategoryByDialog()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            TextbausteinCategoryViewModel NewItem = new TextbausteinCategoryViewModel()
            {
                TechDaten = new Raldero.connect.core.Clients.TechDatenType()
                {
                    ErstelltUser = MainModule.ActUser.Acronym,
                    ErstelltDatum = DateTime.Now,
                    Geloescht = false,
                    Archiviert = false
                }
            };
            if(this.SelectedCategory != null)
            {
                NewItem.ParentID = this.SelectedCategory.ID;
            }
            IDialogService Dialog = GetDialogService("CategoryEditDialog");
            TextbausteinCategoryEditViewModel EditItem = new TextbausteinCategoryEditViewModel(NewItem, this.Categories);
            while (true)
            {
                await App.Dispatcher.BeginInvoke(() =>
                {
                    Mouse.OverrideCursor = null;
                }, DispatcherPriority.ContextIdle);
                UICommand result = Dialog.ShowDialog(new[] { OkDialogCommand, CancelDialogCommand }, "Neue Kategorie", EditItem);
                if (result == null) break;
                switch ((MessageResult)result.Id)
                {
                    case MessageResult.OK:                       
                        // A failed save breaks out of the switch, and the loop shows the same
                        // dialog again.
                        if (await AddCategoryAsync(NewItem))
                        {
                            return;
                        }
                        break;
                    case MessageResult.Cancel:
                        return;
                    default:
                        return;
                }
            }           
        }
        /// <summary>
        /// A fresh Textbausteinfilter is built on every attempt and tied to the current client. On
        /// success the category is added to Categories and selected, which loads its entries
        /// through OnSelectedCategoryChanged.
        /// </summary>
        private async Task<bool> AddCategoryAsync(TextbausteinCategoryViewModel Item)
        {
            using (var DataClient = IdentityManager.GetDataClient())
            {
                bool Retry = false;
                do
                {
                    try
                    {
                        Textbausteinfilter DbItem = new Textbausteinfilter()
                        {
                            MandantID = IdentityManager.ClientId,
                            TechDaten = new Raldero.connect.core.Clients.TechDatenType()
                        };
                        Item.WriteValues(DbItem);
                        DataClient.AddToTextbausteinfilter(DbItem);
                        var Response = await DataClient.SaveChangesAsync();
                        if (Response.IsSuccess)
                        {
                            Item.ReadValues(DbItem);
                            Item.OriginalItem = DbItem;
                            Categories.Add(Item);
                            this.SelectedCategory = Item;
                            Log.Info($"Textbaustein-Kategorie hinzugefügt: ID {Item.ID}");
                            return true;
                        }
                        else
                        {
                            foreach (var ex in Response.Exceptions)
                            {
                                Retry = EvaluateOperationException("Kategorie hinzufügen", ex);
                            }
                        }                        
                    }
                    catch (Exception ex)
                    {
                        Retry = EvaluateOperationException("Kategorie hinzufügen", ex);
                    }
                }
                while (Retry);                
            }
            return false;
        }
        #endregion

        #region Kategorie bearbeiten
        public RelayCommand EditCategoryCommand { get; set; }
        private bool EditCategoryCommandCanExecute(object Parameter)
        {
            // Needs a selected category with a nonzero ID as well as the permission.
            return SelectedCategory != null && SelectedCategory.ID != 0 && PermissionService.AllowCommand(TextbausteinePage.EditCategoryCommand);
        }
        private void EditCategoryCommandExecuted(object Parameter)
        {
            EditCategoryByDialog();
        }
        /// <summary>
        /// Edits SelectedCategory in place, so closing or Cancel restores its original values. A
        /// successful OK refreshes CategoryCollectionView, because its Name sort is not live and a
        /// renamed category would keep its old position.
        /// </summary>
        private async void EditCategoryByDialog()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            IDialogService Dialog = GetDialogService("CategoryEditDialog");
            TextbausteinCategoryEditViewModel EditItem = new TextbausteinCategoryEditViewModel(SelectedCategory, Categories);
            while (true)
            {
                await App.Dispatcher.BeginInvoke(() =>
                {
                    Mouse.OverrideCursor = null;
                }, DispatcherPriority.ContextIdle);
                UICommand result = Dialog.ShowDialog(new[] { OkDialogCommand, CancelDialogCommand }, "Kategorie bearbeiten", EditItem);
                if (result == null)
                {
                    SelectedCategory.RestoreOriginalValues();
                    return;
                }
                switch ((MessageResult)result.Id)
                {
                    case MessageResult.OK:                        
                        // A failed save keeps the edited values and shows the dialog again.
                        if (await UpdateCategoryAsync(SelectedCategory))
                        {                            
                            this.CategoryCollectionView.Refresh();
                            return;
                        }
                        break;
                    case MessageResult.Cancel:
                        SelectedCategory.RestoreOriginalValues();
                        return;
                    default:
                        return;
                }
            }            
        }

        /// <summary>
        /// Each attempt reloads the row, copies the values, stamps the change time and user, and
        /// saves. Category links are not touched here.
        /// </summary>
        private async Task<bool> UpdateCategoryAsync(TextbausteinCategoryViewModel Item)
        {
            using (var DataClient = IdentityManager.GetDataClient())
            {
                bool Retry = false;
                do
                {
                    try
                    {
                        var DbItem = await DataClient.Textbausteinfilter.Where(x => x.ID == Item.ID).SingleAsync();
                        Item.WriteValues(DbItem);
                        DbItem.TechDaten.GeaendertDatum = DateTime.Now;
                        DbItem.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
                        DataClient.UpdateObject(DbItem);
                        var Response = await DataClient.SaveChangesAsync();
                        if (Response.IsSuccess)
                        {
                            Log.Info($"Textbaustein-Kategorie aktualisiert: ID {Item.ID}");
                            Item.ReadValues(DbItem);
                            Item.OriginalItem = DbItem;
                            return true;
                        }
                        else
                        {
                            foreach (var ex in Response.Exceptions)
                            {
                                Retry = EvaluateOperationException("Kategorie bearbeiten", ex);
                            }
                        }                        
                    }
                    catch (Exception ex)
                    {
                        Retry = EvaluateOperationException("Kategorie bearbeiten", ex);
                    }
                }
                while (Retry);                
            }
            return false;
        }
        #endregion

        #region Kategorie löschen
        public RelayCommand DeleteCategoryCommand { get; set; }
        private bool DeleteCategoryCommandCanExecute(object Parameter)
        {
            // Needs a selected category with a nonzero ID as well as the permission.
            return SelectedCategory != null && SelectedCategory.ID != 0 && PermissionService.AllowCommand(TextbausteinePage.DeleteCategoryCommand);
        }

        private void DeleteCategoryCommandExecuted(object Parameter)
        {
            DeleteCategoryByDialog();
        }

        private async void DeleteCategoryByDialog()
        {
            using (var DataClient = IdentityManager.GetDataClient())
            {
                 var Items = await DataClient.Textbausteine
                    .Expand2(x => x.TextbausteinfilterReg)
                    .Where(x => x.TextbausteinfilterReg.Any(f => f.TextbausteinfilterID == SelectedCategory.ID) && x.TechDaten.Geloescht == false)
                    .ToArrayAsync();
                // The confirmation defaults to No; the category is deleted only on Yes.
                string Message = $"Es wird die Kategorie \"{SelectedCategory.Name}\" gelöscht. Die Zuordnung der Textbausteine zu dieser Kategorie wird ebenfalls entfernt.<br/><br/>Soll der Vorgang fortgesetzt werden?";

                if (Msg.Show("Löschen bestätigen", "Wirklich löschen?", Message, MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
                {                    
                    await DeleteCategoryAsync();
                }
            }
        }

        /// <summary>
        /// CategoryId is captured once, so every retry targets the same row. After a successful
        /// save the category leaves Categories, and the first remaining one in collection order,
        /// not in the sorted view, becomes selected, which reloads the entries.
        /// </summary>
        private async Task DeleteCategoryAsync()
        {
            using (var DataClient = IdentityManager.GetDataClient())
            {
                bool Retry = false;
                int CategoryId = SelectedCategory.ID;
                do
                {
                    // The row is fetched again on each attempt; SingleAsync expects exactly one
                    // match.
                    var Categoryfilter = await DataClient.Textbausteinfilter.Where(x => x.ID == CategoryId).SingleAsync();
                    DataClient.DeleteObject(Categoryfilter);
                    var Response = await DataClient.SaveChangesAsync();
                    if (Response.IsSuccess)
                    {
                        Log.Info($"Textbaustein-Kategorie gelöscht: ID {CategoryId}");
                        Categories.Remove(SelectedCategory);
                        SelectedCategory = Categories.FirstOrDefault();
                        return;
                    }
                    else
                    {
                        foreach (var ex in Response.Exceptions)
                        {
                            Retry = EvaluateOperationException("Kategorie löschen", ex);
                        }
                    }                    
                }
                while (Retry);                
            }
        } 
        #endregion


        /// <summary>
        /// Logs the failure, shows a Retry/Cancel message with the exception attached and Retry as
        /// the default, and returns true only when Retry is chosen. Every save loop uses this
        /// result as its loop condition.
        /// </summary>
        private bool EvaluateOperationException(string Action, Exception ex)
        {
            Log.Info($"{nameof(TextbausteinePageViewModel)}::\"{Action}\"-Exception: {ex.Message}");
            MsgResult Result = Msg.Show(Action, "Fehler beim Speichern",
                            "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
                            MsgButtons.RetryCancel, MsgIcons.Error,
                            MsgResult.Retry, ex);
            return Result == MsgResult.Retry;
        }
    }
}
