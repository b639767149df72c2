/*
 * Drives a page that lists service orders, shows one order's form, and creates, corrects or
 * cancels orders through a ServicePageController. LoadDataAsync loads order types, states and
 * entries, and ServiceEntries shows that list through the chosen filter. Picking an order with a
 * TicketNo builds a read-only CustomPage from its stored description and loads its protocol text.
 * Creating, correcting or cancelling first asks the controller whether the step is allowed, then
 * sends the request and handles the result in a callback that reloads the list. The edit-mode flag
 * lives on the Parent page, and SelectedItem and SelectedFilter refuse changes while it is set.
 */
using Raldero.connect.core;
using Raldero.connect.core.DataModels;
using Priletra.life.Configurator;
using Priletra.life.Configurator.Tools;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using static Raldero.Components.Dialogs.Dialog;
using Raldero.Components.Miscellaneous;
using Raldero.Components.UI;
using Priletra.life.Resources;
using System.Windows.Threading;

namespace Priletra.life
{
    public class ServicePageViewModel : ViewModelBase
    {
        /// <summary>
        /// Hosting page; it holds the edit-mode flag and is used for rights checks, so it must be
        /// assigned before SelectedItemIsInEditMode is set or FillAvailableFilters runs.
        /// </summary>
        internal ServicePage Parent;
        private readonly ServicePageController ServiceController = new ServicePageController();

        /// <summary>
        /// Read once from the current user when the view model is built; it limits which order
        /// types and entries LoadDataAsync gets.
        /// </summary>
        internal ServiceOrderPermissionLevels UserPermissionLevel = (ServiceOrderPermissionLevels)MainModule.ActUser.PrivacyPermissionLevel;
        private IEnumerable<ServiceOrderTypes> _AviableOrderTypes;
        private IEnumerable<EnumMemberInfo> _AvailableFilters;
        /// <summary>
        /// Starts on User, so at first only active entries created by SelectedUserID (the current
        /// user by default) are shown.
        /// </summary>
        private ServiceFilters _SelectedFilter = ServiceFilters.User;
        private ObservableCollection<ServiceEntryViewModel> _SelectedItems = new ObservableCollection<ServiceEntryViewModel>();
        /// <summary>
        /// Full, unfiltered list; ServiceEntries returns it or a filtered copy of it.
        /// </summary>
        private ObservableCollection<ServiceEntryViewModel> _ServiceEntries = new ObservableCollection<ServiceEntryViewModel>();
        private int _SelectedUserID = MainModule.ActUser.UserId;
        private string _ProtocolText;
        private ServiceEntryViewModel _SelectedItem;
        private bool _UserSelectionIsEnabled = true;
        /// <summary>
        /// Form for the selected order; LoadOrderPage replaces it and ClearOrderPage sets it to
        /// null.
        /// </summary>
        private CustomPage _RequestPage;

        public ServicePageViewModel()
        {
            // OK and Cancel can only run in edit mode; OK first asks the controller for the
            // pre-send conditions.
            OkEditCommand = new RelayCommand(GetPresendInfo, (o) => SelectedItemIsInEditMode);
            CancelEditCommand = new RelayCommand((o) =>
            {
                // An entry with no Id is the placeholder that CreateOrder inserted; cancelling
                // removes it, while existing entries stay in the list.
                if (SelectedItem.Id == null && _ServiceEntries.Contains(SelectedItem))
                {
                    _ServiceEntries.Remove(SelectedItem);
                    Changed(nameof(ServiceEntries));
                }
                MoveFocusToRequestPage();
                // Edit mode must be turned off before SelectedItem is cleared, because the
                // SelectedItem setter ignores every change while in edit mode.
                SelectedItemIsInEditMode = false;
                SelectedItem = null;
            }, (o) => SelectedItemIsInEditMode);
        }

        public RelayCommand OkEditCommand { get; set; }

        /// <summary>
        /// async void: the conditions are loaded, then OkEditCommandExecute runs through Dispatch
        /// with the result.
        /// </summary>
        private async void GetPresendInfo(object Parameter)
        {
            var PreSendInfo = await ServiceController.LoadRequestInfoAsync(SelectedItem);
            Dispatch(() => OkEditCommandExecute(PreSendInfo));
        }

        /// <summary>
        /// When Condition is true, the user confirms only if ShowMessage asks for it, and then the
        /// order is sent. When it is false, a notice is shown only if ShowMessage is set, and
        /// nothing is sent.
        /// </summary>
        private void OkEditCommandExecute(ServiceOrderConditionDetailModel PresendInfo)
        {
            if (PresendInfo.Condition)
            {
                if (!PresendInfo.ShowMessage || Msg.Show("Serviceauftrag senden", PresendInfo.HeaderText, PresendInfo.DetailText, MsgButtons.YesNo) == MsgResult.Yes)
                {
                    // Focus is moved to the page before its model is read and saved; the saved
                    // result becomes the order's PageDescription.
                    MoveFocusToRequestPage();
                    var Model = (CustomPageModel)RequestPage.DataContext;
                    SetOrderNameByNameField(Model.Tools);
                    SelectedItem.PageDescription = Model.Save();
                    // An order with an Id already exists, so it is corrected: a reason dialog
                    // appears and the update is sent only if the dialog returns Ok. Without an Id,
                    // a new order is created.
                    if (SelectedItem.Id != null)
                    {
                        var Settings = Dialog.Settings;
                        Settings.Width = 500;
                        Settings.Height = 150;
                        Settings.ResizeMode = ResizeMode.NoResize;
                        if (Raldero.Components.Dialogs.Dialog.ShowEditDialog("Serviceauftrag korrigieren", new ServiceOrderEditReasonView(), this) == Raldero.Components.Dialogs.DialogResult.Ok)
                        {
                            SetBusy("Anfrage wird gesendet...");
                            ServiceController.UpdateOrderAsync(SelectedItem, UpdateOrderCallBack);
                        }
                    }
                    else
                    {
                        SetBusy("Anfrage wird gesendet...");
                        ServiceController.CreateOrderAsync(SelectedItem, CreateOrderCallBack);
                    }
                }
            }
            else if (PresendInfo.ShowMessage)
            {
                Msg.Show("Serviceauftrag senden", PresendInfo.HeaderText, PresendInfo.DetailText);
            }
        }

        public RelayCommand CancelEditCommand { get; set; }

        /// <summary>
        /// Runs on the dispatcher at Input priority. If focus is inside the page, keyboard focus is
        /// cleared and moved to the page itself, so the focused child loses it; otherwise only the
        /// logical focus is set.
        /// </summary>
        private void MoveFocusToRequestPage()
        {
            Dispatcher.CurrentDispatcher.Invoke(() =>
            {
                if (RequestPage.IsKeyboardFocusWithin)
                {
                    Keyboard.ClearFocus();
                    FocusManager.SetFocusedElement(RequestPage, RequestPage);
                    Keyboard.Focus(RequestPage);
                }
                else
                    FocusManager.SetFocusedElement(RequestPage, RequestPage);
            }, DispatcherPriority.Input);
        }

        /// <summary>
        /// Walks the tools and goes into every ExpanderTool. Each tool named "Name" overwrites
        /// SelectedItem.Name, so the last one found wins, and a null Value gives a null name.
        /// </summary>
        private void SetOrderNameByNameField(IEnumerable<ToolBase> Tools)
        {
            foreach (var Tool in Tools.ToArray())
            {
                if (Tool is ExpanderTool ExpanderTool)
                    SetOrderNameByNameField(ExpanderTool.Tools);
                else if (Tool.FieldName == "Name")
                    SelectedItem.Name = Tool.Value?.ToString();
            }
        }

        /// <summary>
        /// A null TicketNo means creation failed; the entry then stays in edit mode. On success the
        /// number is shown after "#NST" and the list is reloaded.
        /// </summary>
        private void CreateOrderCallBack(int? TicketNo)
        {
            ClearBusy();
            if (TicketNo != null)
            {
                SelectedItemIsInEditMode = false;
                Msg.Show("Serviceauftrag erstellen", "Serviceauftrag erfolgreich", "Der Serviceauftrag wurde an den Support übermittelt.<br />Für Nachfragen beim Support geben Sie bitte folgende Ticket-Nr. an: <b>#NST" + TicketNo + "</b><br /><br />Bei E-Mail-Anfragen sollte diese Nummer im Betreff stehen.", MsgButtons.OK, MsgIcons.Success);
                RefreshData();
            }
            else
                Msg.Show("Serviceauftrag erstellen", "Serviceauftrag fehlgeschlagen", "Ihr Serviceauftrag konnte nicht übermittelt werden. Es gab einen Fehler bei der Übermittlung.<br />Dies deutet auf ein technisches Problem hin.<br />Versuchen Sie es später noch einmal oder wenden Sie sich ggfs. an den Support.", MsgButtons.OK, MsgIcons.Error);
        }

        /// <summary>
        /// On failure edit mode stays on, so the form can be sent again; on success edit mode ends
        /// and the list is reloaded.
        /// </summary>
        private void UpdateOrderCallBack(bool Success)
        {
            ClearBusy();
            if (Success)
            {
                SelectedItemIsInEditMode = false;
                Msg.Show("Serviceauftrag aktualisieren", "Serviceauftrag aktualisiert", "Ihr Serviceauftrag mit der Ticket-Nr. <b>#NST" + SelectedItem.TicketNo + "</b> wurde erfolgreich aktualisiert.", MsgButtons.OK, MsgIcons.Success);
                RefreshData();
            }
            else
                Msg.Show("Serviceauftrag aktualisieren", "Aktualisierung fehlgeschlagen", "Ihr Serviceauftrag mit der Ticket-Nr. <b>#NST" + SelectedItem.TicketNo + "</b> konnte nicht aktualisiert werden.<br />Dies deutet auf ein technisches Problem hin.<br />Versuchen Sie es später noch einmal oder wenden Sie sich ggfs. an den Support.", MsgButtons.OK, MsgIcons.Error);
        }

        /// <summary>
        /// Does nothing until order types are loaded. The new entry starts with the first order
        /// type, and it is assigned before edit mode is set, so the setter accepts it; with no
        /// TicketNo, the setter neither loads nor clears a page.
        /// </summary>
        internal void CreateOrder()
        {
            if (AviableOrderTypes != null && AviableOrderTypes.Any())
            {
                SelectedItem = new ServiceEntryViewModel() { OrderType = AviableOrderTypes.First(), CreatedUserID = MainModule.ActUser.UserId, CreatedDate = DateTime.Now, Name = "Neuer Auftrag", IsActive = true };
                {
                    var Settings = Dialog.Settings;
                    Settings.Width = 600;
                    Settings.Height = 350;
                    Settings.ResizeMode = ResizeMode.CanResize;
                    if (Raldero.Components.Dialogs.Dialog.ShowEditDialog("Serviceauftrag erstellen", new ServiceOrderRequestView(), this) == Raldero.Components.Dialogs.DialogResult.Ok)
                    {
                        // Edit mode goes on first, then the placeholder is put at the top of the
                        // full list, and the form for its order type is loaded asynchronously.
                        SelectedItemIsInEditMode = true;
                        _ServiceEntries.Insert(0, SelectedItem);
                        Changed(nameof(ServiceEntries));
                        Changed(nameof(SelectedItem));
                        SetBusy("Anfrage wird gesendet...");
                        ServiceController.LoadPageConfigByOrderTypeAsync(SelectedItem.OrderType, SendOrderTypeCallBack);
                    }
                    else
                        SelectedItem = null;
                }
            }
        }

        /// <summary>
        /// Single() throws unless the returned page has exactly one version; that version's Id is
        /// stored on the order, and its XML builds a new, editable form.
        /// </summary>
        private void SendOrderTypeCallBack(ServiceOrderCustomPage CustomPage)
        {
            var CustomPageVersion = CustomPage.Versions.Single();
            SelectedItem.CustomPageVersion = CustomPageVersion.Id;
            LoadOrderPage(CustomPageVersion.ConfigXml, true);
            ClearBusy();
        }

        /// <summary>
        /// async void. The local Page is compared with _RequestPage after the await, so if a newer
        /// call replaced the page meanwhile, this stale one is dropped. The wait cursor set here is
        /// reset by the RequestPage getter at idle priority.
        /// </summary>
        private async void LoadOrderPage(string PageDescription, bool IsNew)
        {
            _RequestPage = new CustomPage();
            var Page = _RequestPage;
            await Page.InitializeViewModel(new PageConfiguration() { PageDescription = PageDescription }, true);
            if (Page != _RequestPage) return;
            _RequestPage.PageLoadedExternal = true;
            var Model = (CustomPageModel)_RequestPage.DataContext;
            Model.SaveMode = CustomPageSaveModes.Local;
            Mouse.OverrideCursor = Cursors.Wait;
            // Existing orders open read-only with their transfer values loaded; new orders get the
            // page's default values.
            if (!IsNew)
            {
                Model.SetReadOnly(true);
                CustomPageModel.LoadTransferValues(Model);
            }
            else
                Model.ApplyDefaultValues();
            Changed(nameof(RequestPage));
        }

        private void ClearOrderPage()
        {
            _RequestPage = null;
            Changed(nameof(RequestPage));
        }

        /// <summary>
        /// Enters edit mode only if the controller allows it; otherwise a reason is shown when
        /// ShowMessage is set.
        /// </summary>
        internal async void EditSelectedOrder()
        {
            SetBusy("Anfrage wird gesendet...");
            var PresendInfo = await ServiceController.CanUpdateOrderAsync(SelectedItem);
            ClearBusy();
            if (PresendInfo.Condition)
                SelectedItemIsInEditMode = true;
            else if (PresendInfo.ShowMessage)
                Msg.Show("Serviceauftrag bearbeiten", PresendInfo.HeaderText, PresendInfo.DetailText);
        }

        /// <summary>
        /// Same check-then-act flow as OkEditCommandExecute: if allowed, a warning confirmation is
        /// shown when ShowMessage is set, then the cancel request is sent with CancelOrderCallBack.
        /// </summary>
        internal async void CancelSelectedOrder()
        {
            SetBusy("Anfrage wird gesendet...");
            var PresendInfo = await ServiceController.CanCancelOrderAsync(SelectedItem);
            ClearBusy();
            if (PresendInfo.Condition)
            {
                if (!PresendInfo.ShowMessage || (Msg.Show("Serviceauftrag stornieren", PresendInfo.HeaderText, PresendInfo.DetailText, MsgButtons.YesNo, MsgIcons.Warning) == MsgResult.Yes))
                {
                    SetBusy("Anfrage wird gesendet...");
                    ServiceController.CancelOrderAsync(SelectedItem, CancelOrderCallBack);
                }
            }
            else if (PresendInfo.ShowMessage)
            {
                Msg.Show("Serviceauftrag stornieren", PresendInfo.HeaderText, PresendInfo.DetailText);
            }
        }

        private void CancelOrderCallBack(bool Success)
        {
            ClearBusy();
            if (Success)
            {
                Msg.Show("Serviceauftrag stornieren", "Serviceauftrag storniert", "Ihr Serviceauftrag mit der Ticket-Nr. <b>#NST" + SelectedItem.TicketNo + "</b> wurde storniert.", MsgButtons.OK, MsgIcons.Success);
                RefreshData();
            }
            else
                Msg.Show("Serviceauftrag stornieren", "Stornierung fehlgeschlagen", "Ihr Serviceauftrag mit der Ticket-Nr. <b>#NST" + SelectedItem.TicketNo + "</b> konnte nicht storniert werden.<br />Dies deutet auf ein technisches Problem hin.<br />Versuchen Sie es später noch einmal oder wenden Sie sich ggfs. an den Support.", MsgButtons.OK, MsgIcons.Error);
        }

        /// <summary>
        /// Loads in order: order types, then states and active state ids, then entries built from
        /// all of them. An empty type list shows a notice and closes the page. A null entry list
        /// leaves the current list as it is.
        /// </summary>
        private async void LoadDataAsync()
        {
            try
            {
                var LoadedOrderTypes = await ServiceController.LoadOrderTypesAsync(UserPermissionLevel);
                if (LoadedOrderTypes.Any())
                {
                    Dispatch(() => { _AviableOrderTypes = LoadedOrderTypes; Changed(nameof(AviableOrderTypes)); });
                    var LoadedOrderStates = await ServiceController.LoadOrderStatesAsync();
                    var ActiveStates = await ServiceController.LoadActiveStateIdsAsync();
                    var LoadedEntries = await ServiceController.LoadEntriesAsync(IdentityManager.ClientId, LoadedOrderTypes, LoadedOrderStates, ActiveStates, UserPermissionLevel);
                    if (LoadedEntries != null) Dispatch(() => { _ServiceEntries = new ObservableCollection<ServiceEntryViewModel>(LoadedEntries); Changed(nameof(ServiceEntries)); });
                }
                else
                {
                    Dispatch(() =>
                    {
                        Msg.Show("Serviceaufträge einsehen", "Unzureichende Weisungsbefugnis", "Bei Ihrer aktullen Befugnisstufe stehen keine Auftragsarten zur Verfügung. Sie können daher keine Serviceaufträge einsehen oder erteilen.<br />Die Seite wird nun geschlossen.<br /><br />Die Weisungsbefugnis kann für jeden Benutzer in der der Benutzerverwaltung konfiguriert werden. Kontaktieren Sie hierzu Ihren Administrator.", MsgButtons.OK, MsgIcons.Information);
                        Parent.ClosePage(false);
                    });
                }
            }
            catch (Exception ex)
            {
                // Retry calls LoadDataAsync again from inside this handler; Exit only clears the
                // busy state.
                Dispatch(() =>
                {
                    if (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, ex.Message + "<br /><br />Etwaige weitere Angaben finden Sie  in den Fehlerdetails.", MsgButtons.RetryExit, MsgIcons.Error, MsgResult.Exit, ex) == MsgResult.Retry)
                        LoadDataAsync();
                    ClearBusy();
                });
            }
            // Also runs after the catch block, so the busy state is cleared on every path that
            // does not throw again.
            Dispatch(() => { ClearBusy(); });
        }

        /// <summary>
        /// Runs the action synchronously on the dispatcher of the current thread.
        /// </summary>
        private void Dispatch(Action Action)
        {
            Dispatcher.CurrentDispatcher.Invoke(Action);
        }

        public IEnumerable<ServiceOrderTypes> AviableOrderTypes => _AviableOrderTypes;

        public IEnumerable<EnumMemberInfo> AvailableFilters => _AvailableFilters;

        /// <summary>
        /// Builds the filter choices from the ServiceFilters enum, checking each against user
        /// rights. None needs its own right. User is allowed by its own right or by the switch-user
        /// right, which also sets UserSelectionIsEnabled. ActiveOnly needs its right, and any other
        /// value is dropped. Returns false when no filter is allowed.
        /// </summary>
        public bool FillAvailableFilters()
        {
            var FilterEnum = new EnumItemsSource();
            FilterEnum.EnumType = typeof(ServiceFilters);
            List<EnumMemberInfo> FilterItems = new List<EnumMemberInfo>();
            _UserSelectionIsEnabled = MainModule.RightManager().AllowCommand(Parent, ServicePage.ServiceFiltersSwitchUserCommand);
            foreach (var item in (IEnumerable<EnumMemberInfo>)FilterEnum.ProvideValue(null))
            {
                var Filter = (ServiceFilters)item.Id;
                if (Filter == ServiceFilters.None)
                {
                    if (MainModule.RightManager().AllowCommand(Parent, ServicePage.ServiceFiltersNoneCommand))
                        FilterItems.Add(item);
                }
                else if ((Filter == ServiceFilters.User && (MainModule.RightManager().AllowCommand(Parent, ServicePage.ServiceFiltersUserCommand) || _UserSelectionIsEnabled)))
                    FilterItems.Add(item);
                else if (Filter == ServiceFilters.ActiveOnly && MainModule.RightManager().AllowCommand(Parent, ServicePage.ServiceFiltersActiveOnlyCommand))
                    FilterItems.Add(item);
            }
            _AvailableFilters = FilterItems;
            Changed(nameof(UserSelectionIsEnabled));
            Changed(nameof(AvailableFilters));
            return _AvailableFilters != null && _AvailableFilters.Any();
        }

        /// <summary>
        /// Read from and written to Parent; reads as false while Parent is null. Setting it also
        /// toggles the form's read-only state to the opposite value.
        /// </summary>
        public bool SelectedItemIsInEditMode
        {
            get
            {
                { return Parent?.PageIsInEditMode == true; }
            }
            set
            {
                Parent.PageIsInEditMode = value;
                ((CustomPageModel)RequestPage?.DataContext)?.SetReadOnly(!value);
                Changed(nameof(SelectedItemIsInEditMode));
                Changed(nameof(SelectedItemIsInEditModeVisibility));
            }
        }

        /// <summary>
        /// Reversed: visible while not in edit mode.
        /// </summary>
        public Visibility SelectedItemIsInEditModeVisibility => SelectedItemIsInEditMode.ToVisibilityReverse();

        public string ProtocolText => _ProtocolText;
        public Visibility ProtocolTextVisibility => (ProtocolText != null).ToVisibility();

        /// <summary>
        /// Clears the old text at once and loads new text only for saved orders (with an Id). If
        /// the selection changed during the await, the result is discarded.
        /// </summary>
        private async void GenerateProtocolText()
        {
            _ProtocolText = null;
            Changed(nameof(ProtocolText));
            Changed(nameof(ProtocolTextVisibility));
            if (SelectedItem != null)
            {
                if (SelectedItem.Id != null)
                {
                    var Item = SelectedItem;
                    var Protokoll = await ServiceController.LoadProtocolTextAsync(Item.Id.Value);
                    if (Item != SelectedItem) return;
                    _ProtocolText = Protokoll;
                    Changed(nameof(ProtocolText));
                    Changed(nameof(ProtocolTextVisibility));
                }
            }
        }

        /// <summary>
        /// Ignored in edit mode; a new filter makes bindings read ServiceEntries again.
        /// </summary>
        public ServiceFilters SelectedFilter
        {
            get => _SelectedFilter;
            set
            {
                if (!SelectedItemIsInEditMode)
                {
                    _SelectedFilter = value;
                    Changed(nameof(SelectedFilter));
                    Changed(nameof(ServiceEntries));
                    Changed(nameof(ShowUserSelectionVisibility));
                }
            }
        }

        public ObservableCollection<ServiceEntryViewModel> SelectedItems
        {
            get => _SelectedItems;
            set
            {
                _SelectedItems = value;
                Changed(nameof(SelectedItems));
            }
        }

        /// <summary>
        /// The same value returns early, and any change is ignored in edit mode. An order with a
        /// TicketNo loads its stored form read-only plus its protocol; null clears the form. A
        /// non-null order without a TicketNo keeps the current form.
        /// </summary>
        public ServiceEntryViewModel SelectedItem
        {
            get => _SelectedItem;
            set
            {
                if (_SelectedItem == value) return;
                if (!SelectedItemIsInEditMode)
                {
                    _SelectedItem = value;
                    if (_SelectedItem != null && _SelectedItem.TicketNo != null) { LoadOrderPage(_SelectedItem.PageDescription, false); GenerateProtocolText(); }
                    else if (_SelectedItem == null) ClearOrderPage();
                    Changed(nameof(SelectedItem));
                    Changed(nameof(EmptyVisibility));
                }
            }
        }

        public Visibility EmptyVisibility => (SelectedItem == null).ToVisibility();

        /// <summary>
        /// Each read schedules the override cursor to be reset once the application is idle, which
        /// ends the wait cursor set in LoadOrderPage.
        /// </summary>
        public CustomPage RequestPage
        {
            get
            {
                Dispatcher.CurrentDispatcher.BeginInvoke(() =>
                {
                    Mouse.OverrideCursor = null;
                }, DispatcherPriority.ApplicationIdle);
                return _RequestPage;
            }
        }

        /// <summary>
        /// User and ActiveOnly build a new filtered copy on every read, so changes made to that
        /// copy do not reach _ServiceEntries. For example, with A (user 5, active), B (user 5,
        /// inactive) and C (user 7, active) and SelectedUserID 5: User gives A, ActiveOnly gives A
        /// and C, and None gives all three.
        /// </summary>
        public ObservableCollection<ServiceEntryViewModel> ServiceEntries
        {
            get
            {
                switch (SelectedFilter)
                {
                    case ServiceFilters.None:
                        return _ServiceEntries;
                    case ServiceFilters.User:
                        return new ObservableCollection<ServiceEntryViewModel>(_ServiceEntries.Where(x => x.CreatedUserID == SelectedUserID && x.IsActive).ToArray());
                    case ServiceFilters.ActiveOnly:
                        return new ObservableCollection<ServiceEntryViewModel>(_ServiceEntries.Where(x => x.IsActive).ToArray());
                    default:
                        return _ServiceEntries;
                }
            }
        }

        /// <summary>
        /// Changing the user makes the User filter read ServiceEntries again.
        /// </summary>
        public int SelectedUserID
        {
            get => _SelectedUserID;
            set
            {
                _SelectedUserID = value;
                Changed(nameof(SelectedUserID));
                Changed(nameof(ServiceEntries));
            }
        }

        public Visibility ShowUserSelectionVisibility => (SelectedFilter == ServiceFilters.User).ToVisibility();
        public bool UserSelectionIsEnabled => _UserSelectionIsEnabled;

        internal void Clear()
        {
            ServiceEntries.Clear();
        }

        /// <summary>
        /// Sets the busy text, empties the list, then reloads; LoadDataAsync clears the busy state
        /// when it finishes.
        /// </summary>
        internal void RefreshData()
        {
            SetBusy("Serviceaufträge werden abgerufen...");
            Clear();
            LoadDataAsync();
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
