/*
 * Code-behind for the service order page. It declares the routed commands, binds add, edit and
 * cancel to the ServicePageViewModel instance taken from the page's XAML resources, and fills the
 * action menu. Loading runs entirely in LoadDataAsyncBegin: it fills the available filters and, if
 * any exist, refreshes the data; if none exist, it tells the user and closes the page. The
 * background-worker load hooks, saving and printing do no work.
 */
using Raldero.Components.Dialogs;
using Raldero.Types.Enums;
using Priletra.Navigator;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Priletra.life;

public partial class ServicePage : BasePage
{
    /// <summary>
    /// Both overloads return Unbenutzbar whatever arguments they receive.
    /// </summary>
    public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        => PageRightZuständigkeitart.Unbenutzbar;

    public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        => PageRightZuständigkeitart.Unbenutzbar;

    #region Actions

    // Im in dieser Form vorhandenem Layout bleibt wenig Platz zum Schreiben.
    // Aus diesem Grunde verzichte ich auf Mnemonics, da sonst noch eine Kollision mit den Short-Cuts
    // (insbesondere für die ungeübten Benutzer) bestehen kann.
    public static RoutedCommand AddCommand = new("ServiceOrder_ADD|Serviceauftrag erstellen|Ermöglicht es einen Serviceauftrag anzulegen.", typeof(ServicePage));
    /// <summary>
    /// Like AddCommand, each command name packs an identifier, a title and a description, separated
    /// by '|'.
    /// </summary>
    public static RoutedCommand EditCommand = new("ServiceOrder_EDIT|Serviceauftrag korrigieren|Ermöglicht es einen laufenden Serviceauftrag zu bearbeiten.", typeof(ServicePage));
    public static RoutedCommand CancelCommand = new("ServiceOrder_DEL|Serviceauftrag stornieren|Ermöglicht es einen Serviceauftrag zu stornieren.", typeof(ServicePage));
    public static RoutedCommand ServiceFiltersNoneCommand = new("ServiceFilters_NONE|Alle Aufträge einsehen|Ermöglicht es alle Aufträge zu sehen.", typeof(ServicePage));
    public static RoutedCommand ServiceFiltersUserCommand = new("ServiceFilters_USER|Eigene Aufträge einsehen|Ermöglicht es die eigenen Aufträge einzusehen.", typeof(ServicePage));
    public static RoutedCommand ServiceFiltersSwitchUserCommand = new("ServiceFilters_SWUSER|Aufträge anderer Benutzer einsehen|Ermöglicht es den ausgewählten Benutzer zu wechseln.", typeof(ServicePage));
    public static RoutedCommand ServiceFiltersActiveOnlyCommand = new("ServiceFilters_ACTIVE|Alle aktiven Aufträge einsehen|Ermöglicht es alle aktiven Aufträge zu sehen.", typeof(ServicePage));
    #endregion

    private readonly ServicePageViewModel ViewModel;

    public ServicePage()
    {
        InitializeComponent();
        // Has to run after InitializeComponent so the XAML resources exist. FindResource throws if
        // the key is missing, and the cast requires a ServicePageViewModel. Setting Parent gives
        // the view model a reference back to this page.
        ViewModel = (ServicePageViewModel)FindResource("ViewModel");
        ViewModel.Parent = this;
    }

    #region ActionMenu
    #region CommandBindings
    private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e) => ViewModel.CreateOrder();
    /// <summary>
    /// Add is enabled unless the selection is in edit mode; while ViewModel is null, the
    /// null-conditional yields null, null != true is true, and Add stays enabled.
    /// </summary>
    private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = ViewModel?.SelectedItemIsInEditMode != true;
    private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e) => ViewModel.EditSelectedOrder();
    /// <summary>
    /// The ! is lifted over bool?, so a null edit-mode flag stays null and compares false with
    /// true, which disables the command; the same test guards Cancel below.
    /// </summary>
    private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = ViewModel?.SelectedItem != null && !ViewModel?.SelectedItemIsInEditMode == true;
    private void CancelCommandExecuted(object sender, ExecutedRoutedEventArgs e) => ViewModel.CancelSelectedOrder();
    private void CancelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = ViewModel?.SelectedItem != null && !ViewModel?.SelectedItemIsInEditMode == true;
    #endregion

    /// <summary>
    /// The close-and-save entry is added first, then the three order commands in add, edit, cancel
    /// order.
    /// </summary>
    protected override void ActivateActionMenu() 
    {
        AddMenuItem(CloseAndSaveActionMenu, "Schließen", BasePageCore.Icons.BtnClose);

        AddMenuItem(AddCommand, "Serviceauftrag erstellen", "document-order-add-small");
        AddMenuItem(EditCommand, "Serviceauftrag korrigieren", "document-order-edit-small");
        AddMenuItem(CancelCommand, "Serviceauftrag stornieren", "document-order-del-small");
    }
    #endregion

    #region Data Management 
    /// <summary>
    /// Returns true on both paths; the work happens here rather than in LoadDataAsync.
    /// </summary>
    protected override bool LoadDataAsyncBegin(object Argument)
    {
        if (ViewModel.FillAvailableFilters())
        {
            ViewModel.RefreshData();
        }
        else
        {
            Msg.Show
            (
                "Serviceaufträge einsehen",
                "Fehlende Berechtigungen",
                "Es stehen Ihnen keine Filterarten zur Verfügung. Sie können daher keine Aufträge einsehen oder erstellen. Die Seite wird nun geschlossen.",
                MsgButtons.Ok,
                MsgIcons.DbLocked
            );

            // Called after the message box returns, so the page closes only once the user has
            // acknowledged the missing-permission message.
            ClosePage(true);
        }
        return true;
    }

    /// <summary>
    /// Returns null, and the partial and complete hooks below do nothing, because all data was
    /// already requested in LoadDataAsyncBegin.
    /// </summary>
    protected override object? LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close) => null;
    protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded) { }
    protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled) => true;
    /// <summary>
    /// Reports success without writing anything; changes go to the server through the controller
    /// calls.
    /// </summary>
    protected override bool SaveData(bool Cancel, bool Closing = false) => true;
    #endregion

    #region Print
    public override void Print(bool Preview, bool Design) { }
    #endregion
}
