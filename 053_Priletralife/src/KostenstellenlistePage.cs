/*
 * Lists the cost centres of one business year and can also serve as a modal picker, where the Edit
 * command hands back the selected cost centre. The year id comes from the constructor or
 * NavigatedTo, and RefreshData always passes JahrID to the loader. Loading uses the base class's
 * background-worker steps. Begin sets the busy state and clears the list, LoadDataAsync reports
 * each cost centre as progress, and Partial appends it to the view model. Complete clears the busy
 * state, or asks the user what to do when an error occurred.
 */
using System.Collections.ObjectModel;
using Raldero.Components.Dialogs;
using Raldero.Components.GridControl;
using Raldero.Components.UI;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Resources;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
namespace Priletra.life;
public partial class KostenstellenlistePage : BasePage
{
    #region Constructor
    public KostenstellenlistePage(int JahrID, string? Filter = null)
    {
        InitializeComponent();

        // The view model is looked up in the resource keyed ViewModel rather than created here;
        // FindResource throws if that key cannot be found.
        ViewModel = (KostenstellenlistePageViewModel)FindResource("ViewModel");

        // The optional filter pre-fills the grid's search text and is skipped when the grid or its
        // view is missing.
        if (DataGrid?.View != null)
        {
            DataGrid.View.SearchString = Filter;
        }

        // Nothing is loaded here; RefreshData later reads this field as the load argument.
        this.JahrID = JahrID;
    }

    #endregion Constructor
    #region Members
    private readonly KostenstellenlistePageViewModel ViewModel;
    public int JahrID;
    #endregion Members
    #region Commands

    public static RoutedCommand EditCommand = new();
    /// <summary>
    /// Acts only when the page is modal, storing the selected cost centre as the modal result;
    /// outside modal use the command does nothing.
    /// </summary>
    private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        if (IsModal)
        {
            ModalReturnValue = GetReturnValue();
        }
    }
    private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = ViewModel?.SelectedItem != null;
    }
    #endregion Commands
    #region BasePage Implementation
    /// <summary>
    /// Returns EigeneAbteilung whatever the arguments are.
    /// </summary>
    public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
    {
        return PageRightZuständigkeitart.EigeneAbteilung;
    }

    public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
    {
        return PageRightZuständigkeitart.EigeneAbteilung;
    }
    /// <summary>
    /// Params must hold at least two entries: the year id first, then the search filter. Init is
    /// set only when either one differs from the current state; for example, navigating again with
    /// the same year and the same filter changes nothing. Without a grid view, CurFilter stays
    /// empty, so a null filter still counts as a difference.
    /// </summary>
    public override void NavigatedTo(object[] Params)
    {
        var CurFilter = string.Empty;
        if (DataGrid?.View != null)
        {
            CurFilter = DataGrid.View.SearchString;
        }
        if (Convert.ToInt32(Params[0]) != JahrID || Params[1]?.ToString() != CurFilter)
        {
            JahrID = Convert.ToInt32(Params[0]);
            if (DataGrid?.View != null)
            {
                DataGrid.View.SearchString = Params[1]?.ToString();
            }
            Init = true;
        }
    }

    protected override void ActivateActionMenu()
    {
        AddMenuItem(CloseAndSaveActionMenu, "Schließen", Icons.cancel, false, IconColors.Red, IconColors.DarkRed);
    }
    /// <summary>
    /// Whatever argument the caller passes is replaced by the page's year id.
    /// </summary>
    public override bool RefreshData(object? Argument = null, bool ForceRefresh = false)
    {
        Argument = JahrID;
        return base.RefreshData(Argument, ForceRefresh);
    }
    #endregion BasePage Implementation

    #region ILoader Implementation
    /// <summary>
    /// The list is emptied before each load so that a refresh replaces the entries instead of
    /// appending them.
    /// </summary>
    protected override bool LoadDataAsyncBegin(object? Argument)
    {
        ViewModel.SetBusy("Kostenstellen werden abgerufen...");
        ViewModel.Kostenstellen.Clear();
        return true;
    }
    /// <summary>
    /// Results are delivered through ReportProgress with 0 percent, one cost centre per report, so
    /// the method's own return value is always null. Cancellation is checked before each report,
    /// and the loop stops at the first pending cancellation.
    /// </summary>
    protected override object? LoadDataAsync(BackgroundWorker worker, object? Argument, ref bool Close)
    {
        RenewContext(worker);
        var wjid = Convert.ToInt32(Argument);

        Listings.GetFinanzKostenstellen(wjid);
        foreach (var item in Listings.GetFinanzKostenstellen(wjid))
        {
            if (worker.CancellationPending)
            {
                return null;
            }
            worker.ReportProgress(0, item);
        }

        return null;
    }
    protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
    {
        // Every progress report carries one cost centre, which is appended as it arrives.
        ViewModel.Kostenstellen.Add((data.EntityClasses.Kostenstellen)PartialLoadedData);
    }
    protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object? Argument, object? LoadedData, Exception? Exception, bool Canceled)
    {
        if (Exception != null)
        {
            switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden,
                                                                    MsgButtons.Ignore_Cancel_Retry, MsgIcons.Stop, MsgResult.Retry, Exception))
            {
                // Retry clears the busy state and returns true; Cancel returns false; Ignore or
                // any other answer clears the busy state and returns true.
                case MsgResult.Retry: ViewModel.ClearBusy(); return true;
                case MsgResult.Cancel: return false;
                default: ViewModel.ClearBusy(); return true;
            }
        }
        // After a cancellation the busy state is left as it is.
        if (!Canceled)
        {
            ViewModel.ClearBusy();
        }
        return true;
    }
    #endregion ILoader Implementation

    #region ISaver Implementation
    /// <summary>
    /// The loop repeats after Retry or any unlisted answer; Ignore reports success and Cancel
    /// reports failure.
    /// </summary>
    protected override bool SaveData(bool Cancel, bool Closing = false)
    {
        while (true)
        {
            ViewModel.SetBusy("Daten werden gespeichert...");
            try
            {
                ViewModel.ClearBusy();
                return true;
            }
            catch (Exception ex)
            {
                ViewModel.ClearBusy();

                switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry,
                                 MsgButtons.Ignore_Cancel_Retry, MsgIcons.Stop, MsgResult.Retry, ex))
                {
                    case MsgResult.Retry:
                        continue;
                    case MsgResult.Ignore:
                        return true;
                    case MsgResult.Cancel:
                        return false;
                    default:
                        continue;
                }
            }
        }
    }
    #endregion ISaver Implementation

    #region IReturnImplementation
    /// <summary>
    /// Returns null when there is no view model or no selection.
    /// </summary>
    public override object? GetReturnValue()
    {
        if (ViewModel?.SelectedItem == null)
        {
            return null;
        }
        return ViewModel.SelectedItem;
    }
    #endregion IReturnImplementation

    #region Print-Methods
    public override void Print(bool Preview, bool Design)
    {

    }
    #endregion Print-Methods

}

/// <summary>
/// Backs the cost-centre list with the loaded entries, a single selection and a multi-selection.
/// Neither selection setter checks for equality, so each assignment calls Changed().
/// </summary>
public class KostenstellenlistePageViewModel : ViewModelBase
{
    #region Properties
    public Kostenstellen? SelectedItem
    {
        get => _SelectedItem;
        set
        {
            _SelectedItem = value;
            Changed();
        }
    }
    public ObservableCollection<Kostenstellen> SelectedItems
    {
        get => _SelectedItems;
        set
        {
            _SelectedItems = value;
            Changed();
        }
    }
    #endregion Properties

    protected override bool ChangeTrackingEnabled => false;

    
    public ObservableCollection<Kostenstellen> Kostenstellen { get; set; } = new();

    private ObservableCollection<Kostenstellen> _SelectedItems = new();
    private Kostenstellen? _SelectedItem;
}
