/*
 * Drives a page that lists resource types and, for the selected type, loads its resources together
 * with person and company names, products, attribute values and, when enabled in the app settings,
 * occupancy figures. LoadData fills Items, picks a selection and thereby triggers
 * OnSelectedItemChanged, which builds the attribute columns before loading resources because the
 * load uses those columns. Adding, editing and deleting types and resources run through modal
 * dialogs whose loops reopen the dialog until a save succeeds or the user cancels.
 * ExclusiveResourceTypeId and lastSelectedItem decide which type is selected after each reload.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.Orga.Ressourcen.Managers;
using Priletra.life.Content.Orga.Ressourcen.Models;
using Priletra.life.Content.Orga.Ressourcen.Views;
using Priletra.life.Content.Ressourcen;
using Priletra.life.data;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Priletra.life.Managers.Attributes;
using Priletra.life.Navigation;
using Priletra.life.Resources;
using static Priletra.life.Settings;
using Priletra.Navigator;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Orga.Ressourcen.ViewModels
{
    public class ResourcesPageViewModel : ListDataItemsViewModel<ResourceTypeViewModel>
    {
        /// <summary>
        /// Shared by all three edit dialogs; the Id that ShowDialog returns is compared with
        /// MessageResult.OK or Cancel to steer each dialog loop.
        /// </summary>
        private static readonly UICommand OkDialogCommand = new UICommand { Id = MessageResult.OK, Caption = Strings.ButtonTextSaveAndClose, IsCancel = false, IsDefault = true };
        private static readonly UICommand CancelDialogCommand = new UICommand { Id = MessageResult.Cancel, Caption = Strings.ButtonTextCancelAndDiscard, IsCancel = true, IsDefault = false };

        /// <summary>
        /// Body text for the retry prompt shown by all three save methods when saving throws.
        /// </summary>
        private const string SaveErrorText = "Es trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.";

        /// <summary>
        /// Invoked after the resources of a newly selected type are loaded, without a null check,
        /// so it must be assigned before a non-null SelectedItem arrives.
        /// </summary>
        internal Action UpdateActionMenu;
        /// <summary>
        /// When set, EvaluateSelectedItem always selects this type, and Single throws if the loaded
        /// Items contain no type with this Id.
        /// </summary>
        private int? ExclusiveResourceTypeId;
        /// <summary>
        /// Survives reloads so that, after Items is rebuilt with new view model instances, the same
        /// type can be found again by Id.
        /// </summary>
        private ResourceTypeViewModel lastSelectedItem;

        /// <summary>
        /// The occupancy toggles start from the app settings; the popup edits only these local
        /// copies until APPLYOCCUPANCYSETTINGS writes them back.
        /// </summary>
        public ResourcesPageViewModel()
        {
            SelectedResources = new List<ResourceViewModel>();
            ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
            // Date passed to occupancy loading and to display value refreshes after a resource is
            // saved.
            ReferenceDate = DateTime.Now;

            IsOccupancyCalcActivated = App.Settings.IsResourceOccupancyCalcActivated;
            OccupancyCountReservedAsBooked = App.Settings.ResourceOccupancyCountReservedAsBooked;

            SettingsPopupIsOpenChangedAction = OnSettingsPopupIsOpenChanged;
        }

        public RelayCommand<string> ActionCommand { get; }

        /// <summary>
        /// Dispatches on the command parameter string; any value other than the three known ones
        /// throws.
        /// </summary>
        private void ActionCommandExecuted(string parameter)
        {
            switch (parameter)
            {
                case "SHOWASSIGNMENTS":
                    // Uses only the single SelectedResource, so the overview receives exactly one
                    // resource Id.
                    ShowAssignmentOverview(SelectedItem, SelectedResource);
                    break;

                case "SHOWVacancy":
                    // Checked resources win; with none checked the whole loaded list is used, e.g.
                    // 5 loaded and 2 checked gives those 2, 0 checked gives all 5.
                    var selectedResources = Resources.Where(x => x.IsSelected).ToArray();
                    ShowVacancyOverview(SelectedItem, selectedResources.Any() ? selectedResources : [.. Resources]);
                    break;

                case "APPLYOCCUPANCYSETTINGS":
                    ApplyOccupancySettings();
                    break;

                default:
                    throw new NotImplementedException("Parameter");
            }
        }

        /// <summary>
        /// Both overview actions need a non-null, non-empty Resources collection; applying settings
        /// is always allowed; a null, empty or unknown parameter disables the command.
        /// </summary>
        private bool ActionCommandCanExecute(string parameter)
        {
            if (string.IsNullOrEmpty(parameter))
            {
                return false;
            }

            switch (parameter)
            {
                case "SHOWASSIGNMENTS":
                case "SHOWVacancy":

                    var resources = Resources;
                    return resources != null && resources.Any();

                case "APPLYOCCUPANCYSETTINGS":
                    return true;
            }

            return false;
        }

        #region Menü-Aktionen

        private void ShowAssignmentOverview(ResourceTypeViewModel resourceType, ResourceViewModel resource)
        {
            // PlannedUsage mode with a single Id; resource must not be null because its Id is read
            // here.
            var parameter = new AssignmentsViewParameter(ResourceAssignmentPageMode.PlannedUsage)
            {
                ResourceType = resourceType,
                ResourceIds = new[] { resource.Id }
            };

            NavigateToOverview(parameter);
        }

        private void ShowVacancyOverview(ResourceTypeViewModel resourceType, ResourceViewModel[] resources)
        {
            // Disposability mode carries both the Ids and the resource view models themselves.
            var parameter = new AssignmentsViewParameter(ResourceAssignmentPageMode.Disposability)
            {
                ResourceType = resourceType,
                ResourceIds = resources.Select(x => x.Id).ToArray(),
                Resources = resources
            };

            NavigateToOverview(parameter);
        }

        /// <summary>
        /// Persists the popup values, closes the popup and reloads, because LoadResourcesAsync
        /// reads the occupancy switch from App.Settings and not from the local properties.
        /// </summary>
        private void ApplyOccupancySettings()
        {
            App.Settings.IsResourceOccupancyCalcActivated = IsOccupancyCalcActivated;
            App.Settings.ResourceOccupancyCountReservedAsBooked = OccupancyCountReservedAsBooked;

            // Assigned from outside this class and invoked without a null check.
            CloseSettingsPopupAction();
            StartLoadResources(SelectedItem);
        }

        private void NavigateToOverview(AssignmentsViewParameter parameter)
        {
            var title = ResourceAssignmentOverviewPage.GetTitle();
            // AllwaysNew opens a fresh tab on every call, so repeated clicks give separate
            // overview tabs.
            NavigationProvider.NavigateToPage<ResourceAssignmentOverviewPage>(title, PageManager.NewTabOption.AllwaysNew, parameter);
        }

        #endregion
        #region Popup

        public Action CloseSettingsPopupAction
        {
            get => GetValue<Action>();
            set => SetValue(value);
        }

        public Action<bool> SettingsPopupIsOpenChangedAction
        {
            get => GetValue<Action<bool>>();
            private set => SetValue(value);
        }

        private void OnSettingsPopupIsOpenChanged(bool isOpen)
        {

        }

        public bool IsOccupancyCalcActivated
        {
            get => GetValue<bool>();
            // Raises the change for the derived visibility property so bound elements follow the
            // toggle.
            set => SetValue(value, () =>
            {
                RaisePropertyChanged(nameof(IsOccupancyCalcActivatedVisibility));
            });
        }

        public Visibility IsOccupancyCalcActivatedVisibility => IsOccupancyCalcActivated.ToVisibility();

        public bool OccupancyCountReservedAsBooked
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        #endregion

        public DateTime ReferenceDate
        {
            get => GetValue<DateTime>();
            set => SetValue(value);
        }

        public Visibility ResourceTypeSelectionVisibility
        {
            get => GetValue<Visibility>();
            set => SetValue(value);
        }

        /// <summary>
        /// True once ApplyExclusiveResourceType has run; nothing in this class resets it.
        /// </summary>
        public bool IsInExclusiveTypeMode => ExclusiveResourceTypeId != null;

        #region Resources

        public bool SelectAll
        {
            get => GetValue<bool>();
            // Setting the value pushes it to every resource in the current filtered view only;
            // resources hidden by a filter keep their IsSelected state.
            set => SetValue(value, OnSelectAllChanged);
        }

        private void OnSelectAllChanged()
        {
            // OfType skips any entry of FilteredResources that is not a ResourceViewModel.
            foreach (var resource in FilteredResources.OfType<ResourceViewModel>())
            {
                resource.IsSelected = SelectAll;
            }
        }

        public IList<FilterFeldColumn> AttributeColumns
        {
            get => GetValue<IList<FilterFeldColumn>>();
            set => SetValue(value);
        }

        public ObservableCollection<ResourceViewModel> Resources
        {
            get => GetValue<ObservableCollection<ResourceViewModel>>();
            set => SetValue(value);
        }

        /// <summary>
        /// Assigned from outside this class and read only by OnSelectedItemChanged via SelectAll,
        /// so it reflects what the grid currently shows.
        /// </summary>
        public IEnumerable FilteredResources
        {
            get => GetValue<IEnumerable>();
            set => SetValue(value);
        }

        /// <summary>
        /// One settings key per resource type so each type keeps its own grid layout; type Id 7
        /// gives "RessourcenPageTab17", no selection gives "RessourcenPageTab1".
        /// </summary>
        public string GridSettingsName => $"RessourcenPageTab1{SelectedItem?.Id}";

        public ResourceViewModel SelectedResource
        {
            get => GetValue<ResourceViewModel>();
            set => SetValue(value);
        }

        /// <summary>
        /// Multi-selection used by DeleteResourceByDialog, while SelectedResource is the single row
        /// used for editing and the assignment overview.
        /// </summary>
        public List<ResourceViewModel> SelectedResources
        {
            get => GetValue<List<ResourceViewModel>>();
            set => SetValue(value);
        }

        #endregion

        /// <summary>
        /// Columns are built before loading because LoadResourcesAsync hands AttributeColumns to
        /// LoadAttributeDisplayValues; the grid key is refreshed before the new rows arrive; the
        /// action menu is updated only after loading finishes. A null selection nulls Resources and
        /// AttributeColumns.
        /// </summary>
        public override async void OnSelectedItemChanged()
        {
            base.OnSelectedItemChanged();

            if (SelectedItem != null)
            {
                lastSelectedItem = SelectedItem;

                // Columns come from the type's own Fields, restricted to attributes flagged as
                // visible in lists.
                InitializeAttributeColumns(SelectedItem);
                UpdateGridSettings();

                await StartLoadResources(SelectedItem);

                UpdateActionMenu();
            }
            else
            {
                Clear();
            }
        }

        private void UpdateGridSettings()
        {
            RaisePropertyChanged(nameof(GridSettingsName));
        }

        private void InitializeAttributeColumns(ResourceTypeViewModel resourceType)
        {
            var attributeIds = resourceType.Fields.Select(f => f.ID).ToArray();
            AttributeColumns = MerkmaleManager.GetAttributeColumns(x => attributeIds.Contains(x.ID) && x.InListenSichtbar);
        }

        /// <summary>
        /// Wraps the load in the busy indicator text shown while resources are fetched.
        /// </summary>
        private async Task StartLoadResources(ResourceTypeViewModel resourceType)
        {
            SetBusy("Ressourcen werden abgerufen...");
            await LoadResourcesAsync(resourceType);
            ClearBusy();
        }

        /// <summary>
        /// Loads all resources of the type first, then resolves names, occupancies and products in
        /// batched lookups rather than one query per resource.
        /// </summary>
        private async Task LoadResourcesAsync(ResourceTypeViewModel resourceType)
        {
            if (resourceType != null)
            {
                var loadedResources = await ResourceManager.Instance.LoadResourcesAsync(resourceType.Id);

                // Collects all four nullable person references of every resource into one array;
                // duplicates stay, e.g. two resources sharing KreditorPersonID 12 put 12 into the
                // array twice.
                var loadedPersonIds = loadedResources
                    .Select(x => x.KreditorAnsprechpartnerID)
                    .Concat(loadedResources.Select(x => x.DebitorAnsprechpartnerID))
                    .Concat(loadedResources.Select(x => x.KreditorPersonID))
                    .Concat(loadedResources.Select(x => x.DebitorPersonID))
                    .Where(x => x != null)
                    .Select(x => x.Value)
                    .ToArray();
                var loadedPersonNames = await ResourceManager.Instance.LoadPersonDisplayValues(loadedPersonIds);

                // Same batching for the two company references.
                var loadedCompanyIds = loadedResources
                    .Select(x => x.KreditorFirmaID)
                    .Concat(loadedResources.Select(x => x.DebitorFirmaID))
                    .Where(x => x != null)
                    .Select(x => x.Value)
                    .ToArray();
                var loadedCompanyNames = await ResourceManager.Instance.LoadCompanyDisplayValues(loadedCompanyIds);

                // Stays null when the occupancy calculation is off, so the ?. below passes null to
                // every ResourceViewModel.
                ResourceOccupancyInfoModel[] loadedOccupancies = null;

                if (App.Settings.IsResourceOccupancyCalcActivated)
                {
                    loadedOccupancies = await ResourceManager.Instance.LoadOccupanciesAsync(loadedResources, ReferenceDate);
                }

                var loadedProductIds = loadedResources.Where(x => x.ProduktId != null).Select(x => x.ProduktId.Value).ToArray();
                var loadedProducts = await ResourceManager.Instance.LoadProductsAsync(loadedProductIds);

                // Occupancy and product are matched per resource with SingleOrDefault, so a
                // missing match yields null and a second match with the same Id throws; resources
                // without ProduktId always get a null product.
                var resources = loadedResources.Select(x => new ResourceViewModel(
                    resourceType,
                    x,
                    loadedCompanyNames,
                    loadedPersonNames,
                    loadedOccupancies?.SingleOrDefault(y => y.ResourceId == x.ID),
                    loadedProducts.SingleOrDefault(y => x.ProduktId != null && y.Id == x.ProduktId.Value))).ToArray();

                // Attribute display values for all resources are resolved in one call on a
                // thread-pool thread, using the columns built for this type.
                await Task.Run(() =>
                {
                    var allAttributeFields = resources.SelectMany(x => x.AttributeFields).ToArray();
                    MerkmaleManager.LoadAttributeDisplayValues(AttributeColumns.ToArray(), allAttributeFields);
                });

                // A new collection replaces the old one so bindings receive a new reference rather
                // than many single add notifications.
                Resources = new ObservableCollection<ResourceViewModel>(resources);
            }
            else
            {
                // A null type empties the existing collection but keeps the instance.
                ClearResources();
            }
        }

        private void ClearResources()
        {
            Resources?.Clear();
        }

        /// <summary>
        /// Setting Items and then SelectedItem triggers OnSelectedItemChanged, whose resource load
        /// runs without being awaited here, so the busy state is cleared while that load may still
        /// be running.
        /// </summary>
        public override async void LoadData(LoadEventMessage data)
        {
            SetBusy("Ressourcenarten werden abgerufen...");

            var loadedResourceTypes = await LoadDataAsync(data);
            // Fresh view model instances on every load, which is why selection is restored by Id
            // and not by reference.
            Items = new ObservableCollection<ResourceTypeViewModel>(loadedResourceTypes.Select(x => new ResourceTypeViewModel(x)));

            EvaluateSelectedItem();

            EnsureDefaultAttributeFieldsAsync();

            ClearBusy();
        }

        /// <summary>
        /// When the manager reports true, the cached filter fields are cleared so later listings
        /// read the current field set.
        /// </summary>
        private static void EnsureDefaultAttributeFieldsAsync()
        {
            if (MerkmaleManager.CheckOrCreateDefaultResourceFields(IdentityManager.ClientId))
            {
                Listings.ClearCache(CachedListToClear.Filterfelder);
            }
        }

        /// <summary>
        /// Precedence is the exclusive type, then the last selection by Id, then the first item; an
        /// empty Items leaves null, which clears the page. Example: last selected Id 4 no longer
        /// loaded gives null, so the first type is chosen.
        /// </summary>
        private void EvaluateSelectedItem()
        {
            if (ExclusiveResourceTypeId != null)
            {
                SelectedItem = Items.Single(x => x.Id == ExclusiveResourceTypeId.Value);
            }
            else if (lastSelectedItem != null)
            {
                SelectedItem = Items.SingleOrDefault(x => x.Id == lastSelectedItem.Id);
            }

            if (SelectedItem == null)
            {
                SelectedItem = Items.FirstOrDefault();
            }
        }

        private async Task<Ressourcenarten[]> LoadDataAsync(LoadEventMessage data)
        {
            return await ResourceManager.Instance.LoadResourceTypesAsync(null);
        }

        /// <summary>
        /// Every load request is accepted.
        /// </summary>
        public override bool LoadDataRequested(LoadEventMessage data)
        {
            return true;
        }

        public override bool SaveData(SaveEventMessage data)
        {
            throw new NotImplementedException();
        }

        public override bool SaveDataRequested(SaveEventMessage data)
        {
            throw new NotImplementedException();
        }

        #region ResourceType

        /// <summary>
        /// The entry is built for the current client with empty enhanced properties. In the loop,
        /// the inner break leaves the switch and the outer break ends the loop, while continue
        /// reopens the dialog with the entered values after a failed save.
        /// </summary>
        internal async void AddResourceTypeByDialog()
        {
            var NewEntry = new ResourceTypeViewModel
            {
                MandantId = IdentityManager.ClientId,
                Properties = new ResourceTypeEnhancedProperties()
            };

            var Dialog = GetDialogService("ResourceTypeEditDialog");
            var EditItem = new ResourceTypeEditViewModel(NewEntry);

            while (true)
            {
                switch (Dialog.ShowDialog([OkDialogCommand, CancelDialogCommand], "Ressourcenart hinzufügen", EditItem).Id)
                {
                    case MessageResult.OK:
                        if (await AddResourceTypeAsync(NewEntry))
                        {
                            // Selecting the new type triggers OnSelectedItemChanged and so loads
                            // its (empty) resource list.
                            SelectedItem = NewEntry;
                            break;
                        }

                        continue;

                    case MessageResult.Cancel:
                        SelectedItem?.RestoreOriginalValues();
                        break;
                }

                break;
            }
        }

        /// <summary>
        /// Each attempt uses its own data context; the item is added to Items only after the save
        /// succeeds. A failed save shows a retry prompt, Retry loops, any other answer returns
        /// false.
        /// </summary>
        private async Task<bool> AddResourceTypeAsync(ResourceTypeViewModel Item)
        {
            while (true)
            {
                try
                {
                    await using (var db = ConnectionManager.NewDataContext())
                    {
                        var DbItem = new Ressourcenarten();
                        Item.WriteValues(DbItem);

                        db.Ressourcenarten.Add(DbItem);

                        await db.SaveChangesAsync();

                        // Reading back after saving picks up the database generated Id used by the
                        // log line and later selection; OriginalItem makes later
                        // RestoreOriginalValues revert to this saved state.
                        Item.ReadValues(DbItem);
                        Item.OriginalItem = DbItem;
                    }

                    Items.Add(Item);

                    Log.Info($"ResourceType added with Id {Item.Id}");

                    return true;
                }
                catch (Exception exc)
                {
                    Log.Info("AddResourceTypeAsync-Exception: " + exc.Message);

                    var Dialog = Msg.Show("Vorgang bearbeiten", "Fehler beim Speichern", SaveErrorText, MsgButtons.RetryCancel, MsgIcons.ExclamationCircle, MsgResult.Retry, exc);

                    if (Dialog != MsgResult.Retry) break;
                }
            }

            return false;
        }

        /// <summary>
        /// The dialog edits SelectedItem directly, so Cancel has to restore its original values;
        /// Properties is created first so the dialog never gets a null property set.
        /// </summary>
        internal async void EditResourceTypeByDialog()
        {
            var Dialog = GetDialogService("ResourceTypeEditDialog");

            if (SelectedItem.Properties == null)
            {
                SelectedItem.Properties = new ResourceTypeEnhancedProperties();
            }

            var EditItem = new ResourceTypeEditViewModel(SelectedItem);

            while (true)
            {
                switch (Dialog.ShowDialog([OkDialogCommand, CancelDialogCommand], "Ressourcenart bearbeiten", EditItem).Id)
                {
                    case MessageResult.OK:
                        // A failed save falls to continue and reopens the dialog instead of
                        // discarding the edits.
                        if (await UpdateResourceTypeAsync(SelectedItem)) break;
                        continue;

                    case MessageResult.Cancel:
                        SelectedItem.RestoreOriginalValues();
                        break;
                }

                break;
            }
        }

        /// <summary>
        /// One data context is shared across retries. The entity is loaded with its Filterfelder so
        /// that WriteValues can change the field assignment on a tracked graph; change date and
        /// user are stamped only when the context reports changes, and true is returned even when
        /// nothing changed.
        /// </summary>
        private async Task<bool> UpdateResourceTypeAsync(ResourceTypeViewModel Item)
        {
            await using var db = ConnectionManager.NewDataContext();

            while (true)
            {
                try
                {
                    var DbItem = await db.Ressourcenarten.Include(nameof(Ressourcenarten.Filterfelder)).SingleAsync(b => b.ID == Item.Id);

                    Item.WriteValues(DbItem);

                    if (db.HasChanges(true))
                    {
                        DbItem.TechDaten.GeaendertDatum = DateTime.Now;
                        DbItem.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;

                        await db.SaveChangesAsync();

                        Log.Info($"ResourceType updated with Id {Item.Id}");

                        Item.ReadValues(DbItem);
                        Item.OriginalItem = DbItem;
                    }

                    return true;
                }
                catch (Exception exc)
                {
                    Log.Info("RessourcenPageViewModel-UpdateItem-Exception: " + exc.Message);

                    var Dialog = Msg.Show("Vorgang bearbeiten", "Fehler beim Speichern", SaveErrorText, MsgButtons.RetryCancel, MsgIcons.ExclamationCircle, MsgResult.Retry, exc);

                    if (Dialog != MsgResult.Retry) break;
                }
            }

            return false;
        }

        internal async void DeleteResourceTypeByDialog()
        {
            // Captured before the await so a selection change during deletion cannot change which
            // entry is removed.
            var itemToDelete = SelectedItem;

            // Items is touched only when the manager reports success; the new selection then
            // triggers a resource reload.
            if (await ResourceManager.Instance.DeleteResourceTypeAsync(itemToDelete.Id))
            {
                Items.Remove(itemToDelete);
                SelectedItem = Items.FirstOrDefault();
            }
        }

        #endregion

        #region Resource

        /// <summary>
        /// New entities default to a count of 1, the current client as both creditor and debtor
        /// company, and availability mode and product taken from the selected type. A template
        /// copies only the listed fields, and the Id stays 0 so the dialog treats the entry as new.
        /// </summary>
        internal void StartAddResource(ResourceViewModel template = null)
        {
            var newDbItem = new Priletra.life.data.EntityClasses.Ressourcen
            {
                AnzahlStandard = 1,
                KreditorFirmaID = IdentityManager.ClientId,
                DebitorFirmaID = IdentityManager.ClientId,
                VerfügbarkeitsmodusStandard = (int)SelectedItem.DefaultAvailabilityMode,
                RessourcenartID = SelectedItem.Id,
                ProduktId = SelectedItem.ProduktId,
            };

            var addItem = new ResourceViewModel(SelectedItem, newDbItem);

            if (template != null)
            {
                addItem.AnzahlStandard = template.AnzahlStandard;
                addItem.Kürzel = template.Kürzel;
                addItem.Bezeichnung = template.Bezeichnung;
                addItem.BeschreibungKurz = template.BeschreibungKurz;
                addItem.BeschreibungLang = template.BeschreibungLang;
                addItem.ProduktId = template.ProduktId;
                addItem.VerfügbarkeitsmodusStandard = template.VerfügbarkeitsmodusStandard;
                addItem.ParentResource = template.ParentResource;
                addItem.Trägerart = template.Trägerart;
                addItem.KreditorId = template.KreditorId;
                addItem.KreditorAnsprechpartnerId = template.KreditorAnsprechpartnerId;
            }

            EditResource(addItem);
        }

        internal void StartEditResource()
        {
            EditResource(SelectedResource);
        }

        private void EditResource(ResourceViewModel item)
        {
            EditResourceByDialog(item);
        }

        internal async void EditResourceByDialog(ResourceViewModel item)
        {
            // Evaluated before saving because a successful save assigns the Id, which would turn a
            // new entry into an existing one.
            var isNewEntry = item.Id == 0;
            var dialog = GetDialogService("ResourceEditDialog");
            var dialogTitle = SelectedItem.DisplayTextSingular + " " + (isNewEntry ? "hinzufügen" : "bearbeiten");

            // Trägerart and the type's fields are prepared before the dialog opens so it shows
            // current values.
            await item.DetermineTrägerart();
            item.SyncResourceTypeFields();

            var editItem = new ResourceEditViewModel(item);

            while (true)
            {
                switch (dialog.ShowDialog([OkDialogCommand, CancelDialogCommand], dialogTitle, editItem).Id)
                {
                    case MessageResult.OK:
                        // Requirements are checked before any database work; a failed check or a
                        // failed save reopens the dialog. The background processing call is
                        // started without awaiting it.
                        if (CheckUpdateResourceRequirements(item) && await UpdateResourceAsync(editItem))
                        {
                            ResourceManager.Instance.StartProcessResourceAsync(item.Id);

                            if (isNewEntry)
                            {
                                // New entries are added to the list only after a successful save,
                                // so the list never holds unsaved rows.
                                Resources.Add(editItem.Data);
                            }

                            break;
                        }

                        continue;

                    case MessageResult.Cancel:
                        item.RestoreOriginalValues();
                        break;
                }

                break;
            }
        }

        private bool CheckUpdateResourceRequirements(ResourceViewModel item)
        {
            // Each availability needs both start and end; one open end on any period blocks the
            // save with a warning.
            if (item.Availabilities.Any(x => x.Zeitraum.Von == null || x.Zeitraum.Bis == null))
            {
                Msg.Show(SelectedItem.DisplayTextSingular + " bearbeiten", "Fehlende Angaben", "Die Zeiträume der jeweiligen Verfügbarkeit müssen vollständig sein.<br/><br/>Vervollständigen Sie die Angaben oder brechen Sie den Vorgang ab.", MsgButtons.Ok, MsgIcons.Warning, MsgResult.Ok, null);
                return false;
            }

            return true;
        }

        /// <summary>
        /// New resources add the entity built in StartAddResource; existing ones load the entity
        /// with its filter field entries plus its not yet deleted availabilities. Availabilities
        /// are then merged by Id: matches are updated, unmatched ones are added, and database rows
        /// missing from the view model are flagged deleted. Example: database 1, 2, 3 and view
        /// model 2, 3 plus a new one gives 2 and 3 updated, one added, 1 flagged.
        /// </summary>
        private async Task<bool> UpdateResourceAsync(ResourceEditViewModel editItem)
        {
            var item = editItem.Data;

            await using var db = ConnectionManager.NewDataContext();

            while (true)
            {
                try
                {
                    // Empty for a new resource, so every availability counts as new and none is
                    // flagged deleted.
                    var dbAvailabilities = new RessourcenVerfügbarkeiten[0];
                    Priletra.life.data.EntityClasses.Ressourcen dbItem;

                    if (item.Id == 0)
                    {
                        dbItem = item.OriginalItem;
                        db.Ressourcen.Add(dbItem);
                    }
                    else
                    {
                        dbItem = await db.Ressourcen.Include("FilterfelderEinträge").SingleAsync(b => b.ID == item.Id);
                        dbAvailabilities = await db.RessourcenVerfügbarkeiten.Where(x => x.RessourceID == item.Id && !x.TechDaten.Geloescht).ToArrayAsync();
                    }

                    foreach (var availability in item.Availabilities)
                    {
                        var dbAvailability = dbAvailabilities.SingleOrDefault(x => x.ID == availability.Id);

                        if (dbAvailability != null)
                        {
                            availability.WriteValues(dbAvailability);
                        }
                        else
                        {
                            dbItem.Verfügbarkeiten.Add(availability.DbEntry);
                        }
                    }

                    foreach (var removedAvailability in dbAvailabilities.Where(x => !item.Availabilities.Any(y => y.Id == x.ID)))
                    {
                        removedAvailability.TechDaten.Geloescht = true;
                        removedAvailability.TechDaten.GeloeschtDatum = DateTime.Now;
                        removedAvailability.TechDaten.GeloeschtUser = IdentityManager.User.Acronym;
                    }

                    item.WriteValues(dbItem);

                    // Saved only when the item reports changes; afterwards values are read back,
                    // display values refreshed for ReferenceDate and the change tracker reset so
                    // the next edit starts from the saved state.
                    if (item.HasChanges)
                    {
                        dbItem.TechDaten.ChangedNow();

                        await db.SaveChangesAsync();

                        Log.Info($"Resource updated with Id {item.Id}");

                        item.ReadValues(dbItem);
                        item.OriginalItem = dbItem;

                        await item.UpdateDisplayValuesAsync(true, ReferenceDate);

                        item.ResetChangeTracker();
                    }

                    return true;
                }
                catch (Exception exc)
                {
                    Log.Info("RessourcenPageViewModel-UpdateResourceAsync-Exception: " + exc.Message);

                    var dialogResult = Msg.Show("Vorgang bearbeiten", "Fehler beim Speichern", SaveErrorText, MsgButtons.RetryCancel, MsgIcons.ExclamationCircle, MsgResult.Retry, exc);

                    if (dialogResult != MsgResult.Retry) break;
                }
            }

            return false;
        }

        /// <summary>
        /// The selection is copied to an array before the await so rows removed afterwards are
        /// exactly those that were sent for deletion.
        /// </summary>
        internal async void DeleteResourceByDialog()
        {
            var itemsToDelete = SelectedResources.ToArray();
            var idsToDelete = itemsToDelete.Select(x => x.Id).ToArray();

            if (await ResourceManager.Instance.DeleteResourcesAsync(idsToDelete, SelectedItem))
            {
                foreach (var item in itemsToDelete)
                {
                    Resources.Remove(item);
                }

                // Falls back to null when no resource remains.
                SelectedResource = Resources.FirstOrDefault();
            }
        }

        #endregion

        /// <summary>
        /// Unlike ClearResources, which empties the collection, this sets both collections to null.
        /// </summary>
        internal void Clear()
        {
            Resources = null;
            AttributeColumns = null;
        }

        /// <summary>
        /// Must run before LoadData so EvaluateSelectedItem sees the Id; the type picker is hidden
        /// because the selection is then fixed.
        /// </summary>
        internal void ApplyExclusiveResourceType(int exclusiveResourceTypeId)
        {
            ResourceTypeSelectionVisibility = Visibility.Collapsed;
            ExclusiveResourceTypeId = exclusiveResourceTypeId;
        }
    }
}
