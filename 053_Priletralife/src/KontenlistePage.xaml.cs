/*
 * Shows the accounts (Konten) of one year in a grid and lets the user pick one, which is returned
 * when the page runs modally. RefreshData starts a load for JahrID. LoadDataAsyncBegin shows the
 * busy indicator and empties the list. LoadDataAsync fetches the accounts on a background worker
 * under dbLock and reports them as progress, and LoadDataAsyncPartial swaps a new collection in as
 * the source of KontenVS. Filter is the grid view's search string, and NavigatedTo takes a new
 * year and filter from the navigation parameters.
 */
using Raldero.Components.Dialogs;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Infrastructure;
using Priletra.life.Resources;
using Priletra.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Priletra.Navigator;

namespace Priletra.life;

public partial class KontenlistePage : BasePage
{
    /// <summary>
    /// Only the constructor taking JahrID assigns this, so the load steps that rebind it need the
    /// page to be built through that constructor.
    /// </summary>
    private readonly CollectionViewSource KontenVS = null;
    /// <summary>
    /// Each load replaces this instance rather than filling it, so a reference taken before a load
    /// no longer matches the grid.
    /// </summary>
    private ObservableCollection<Konten> KontenListe = new ObservableCollection<Konten>();
    public int JahrID = 0;

    public static RoutedCommand ChooseCommand = new RoutedCommand();

    /// <summary>
    /// Both overloads ignore their arguments and return Moderator.
    /// </summary>
    public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) => PageRightZuständigkeitart.Moderator;
    public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard) => PageRightZuständigkeitart.Moderator;

    public string Filter
    {
        get 
        {
            // Returns an empty string, not null, until the grid and its view exist.
            if (this.KntGrid?.View == null)
                return string.Empty;

            return this.KntGrid?.View.SearchString;
        }
        set { this.KntGrid.View.SearchString = value; }
    }

    public KontenlistePage()
    {
        this.InitializeComponent();
    }

    public KontenlistePage(int JahrID, string Filter = null) : this()
    {
        this.KontenVS = (CollectionViewSource)this.FindResource("KontenVS");
        this.KontenVS.Source = this.KontenListe;
        this.Filter = Filter;
        this.JahrID = JahrID;
    }

    #region Navigation

    public override void NavigatedTo(object[] Params)
    {
        // Params[0] is the year ID and Params[1] the filter text. Init is set only when either one
        // differs from the current value.
        if (Convert.ToInt32(Params[0]) != this.JahrID || Params[1]?.ToString() != this.Filter)
        {
            this.JahrID = Convert.ToInt32(Params[0]);
            this.Filter = Params[1]?.ToString();
            this.Init = true;
        }
    }

    #endregion

    #region ActionMenu

    protected override void ActivateActionMenu()
    {
        base.AddMenuItem(this.CloseAndSaveActionMenu, Strings.ButtonTextSaveAndClose, Icons.ActionMenuSave, false, IconColors.ActionMenuSaveColor);
        base.AddMenuItem(this.CancelActionMenu, Strings.ButtonTextCancelAndDiscard, Icons.ActionMenuCancel, false, IconColors.ActionMenuCancelColor);
    }

    #endregion

    #region LoadData

    public override bool RefreshData(object Argument = null, bool ForceRefresh = false)
    {
        // Whatever the caller passes is replaced by JahrID, so every refresh loads the page's
        // current year.
        Argument = this.JahrID;

        return base.RefreshData(Argument, ForceRefresh);
    }

    protected override bool LoadDataAsyncBegin(object Argument)
    {
        this.BusyIndicator.BusyContent = "Konten und Kontorahmen werden abgerufen...";
        this.BusyIndicator.IsBusy = true;
        this.KontenListe.Clear(); 
        return true;
    }

    protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
    {
        this.RenewContext(worker);
        int JahrID = Convert.ToInt32(Argument);
        IEnumerable<Konten> LoadedData = default;

        using (dbLock.EnterScope())
        {
            // The fetch runs inside dbLock's scope, which is released when the using block is
            // left.
            LoadedData = Listings.GetFinanzKonten(JahrID);
        }

        // The result is passed through ReportProgress at 0 percent instead of through the return
        // value, which is null.
        worker.ReportProgress(0, LoadedData);

        return null;
    }

    protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
    {
        this.KontenListe = new ObservableCollection<Konten>((IEnumerable<Konten>)PartialLoadedData);
        // The view source is repointed because it would otherwise keep the collection that
        // LoadDataAsyncBegin cleared.
        this.KontenVS.Source = this.KontenListe;
    }

    protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
    {
        // On a load error, OK hides the busy indicator and falls through to true, while Cancel
        // returns false with the indicator still shown. Without an error, the indicator is hidden
        // only if the load was not cancelled.
        if (Exception != null)
        {
            switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.OKAbb, MsgIcons.Fehler, MsgResult.OK, Exception))
            {
                case MsgResult.OK:
                    this.BusyIndicator.IsBusy = false;
                    break;
                case MsgResult.Cancel:
                    return false;
            }
        }
        else
        {
            if (!Canceled)
            {
                this.BusyIndicator.IsBusy = false;
            }

        }

        return true;
    }

    #endregion

    #region SaveData

    protected override bool SaveData(bool Cancel, bool Closing = false)
    {
        // In the catch, Ignore yields true, OK yields false, and any other result continues the
        // loop for another attempt. The break inside the switch only leaves the switch, so the
        // break after the catch is what ends the loop.
        bool AllSaved = default;
        while (true)
        {
            this.BusyIndicator.BusyContent = life.Resources.Strings.BusySaveData;
            this.BusyIndicator.IsBusy = true;

            try
            {
                this.BusyIndicator.IsBusy = false;
                AllSaved = true;

                break;
            }
            catch (Exception Ex)
            {
                this.BusyIndicator.IsBusy = false;

                switch (Msg.Show(life.Resources.Strings.SaveErrorMessageDialogTilte, life.Resources.Strings.SaveErrorMessageTitle, life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.WiederholenAbbruch, MsgIcons.Fehler, MsgResult.OK, Ex))
                {
                    case MsgResult.Ignore:
                        AllSaved = true;
                        break;
                    case MsgResult.OK:
                        AllSaved = false;
                        break;
                    default:
                        continue;
                }
            }

            break;
        }

        return AllSaved;
    }

    #endregion
        
    #region GetReturnValue

    public override object GetReturnValue()
    {
        return (this.KntGrid.SelectedItem as Konten);
    }

    #endregion

    public override void Print(bool Preview, bool Design)
    {
    }

    #region Choose Commands

    private void ChooseCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = (this.KntGrid?.SelectedItem as Konten) != null;
    }

    private void ChooseCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        // Outside a modal run the command does nothing.
        if (this.IsModal)
        {
            this.ModalReturnValue = this.GetReturnValue();
        }
    }

    #endregion
}
