/*
 * WPF page that lists the current client's non-deleted Positionen and offers add, edit and delete
 * commands. Loading runs through the base page's background hooks. LoadDataAsyncBegin clears the
 * list and sets busy, LoadDataAsync pages through db and hands each entity to PartialdataLoaded,
 * and LoadDataAsyncPartial appends each item to the view model's collection. Add and Edit open
 * EditWindow on ViewModel.SelectedItem; its OK handler saves through SaveData, and its Close
 * handler rolls back edits. Every query and save on db runs under dbLock.
 */
using Raldero.Components;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure.Interfaces;
using Priletra.life.data.EntityClasses;
using Priletra.life.Resources;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using static Raldero.Components.Dialogs.Msg;
using static Priletra.Navigator.BasePageCore;

namespace Priletra.life;

public partial class PositionenPage : BasePage
{
    public PositionenPage()
    {
        InitializeComponent();
        EditWindow.OkButtonClicked += EditWindowOkClicked;
        EditWindow.CloseButtonClicked += EditWindowCloseClicked;
        // Runs after InitializeComponent, which loads the XAML resources this lookup depends on.
        ViewModel = (PositionenPageViewModel)FindResource("ViewModel");
    }
    /// <summary>
    /// Both overloads return NichtGeprüft whatever arguments they get.
    /// </summary>
    public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard) => Raldero.Types.Enums.PageRightZuständigkeitart.NichtGeprüft;
    public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) => Raldero.Types.Enums.PageRightZuständigkeitart.NichtGeprüft;
    public static RoutedCommand AddCommand = new("Position_ADD|Position hinzufügen|Erlaubt es eine neue Position hinzuzufügen.", typeof(PositionenPage));
    public static RoutedCommand EditCommand = new("Position_EDIT|Position bearbeiten|Erlaubt es eine Position zu bearbeiten.", typeof(PositionenPage));
    public static RoutedCommand DelCommand = new("Position_DEL|Position entfernen|Erlaubt es eine Position zu entfernen.", typeof(PositionenPage));
    private readonly PositionenPageViewModel ViewModel;

    private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = true;
    private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        // The new entity gets the current client ID so it matches the client filter in
        // LoadDataAsync. It is added to db only when OK is clicked.
        ViewModel.SelectedItem = new Positionen { MandantID = Identity.IdentityManager.ClientId };
        EditWindow.Show(seltania.controlsWPF.EditDialogWindow.EditModes.Add);
    }
    private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = ViewModel.SelectedItem != null;
    private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e) =>
        EditWindow.Show(seltania.controlsWPF.EditDialogWindow.EditModes.Edit);
    private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = ViewModel.SelectedItem != null;
    /// <summary>
    /// Deletion sets the Geloescht fields in TechDaten and saves. The row leaves the list only when
    /// SaveData returns true, which includes the Ignore choice.
    /// </summary>
    private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        var Position = ViewModel.SelectedItem;
        // Only Button1 ("Löschen") continues; any other result leaves the position untouched.
        if (Show("Position löschen",
                 "Position löschen",
                 "Wollen Sie diese Position wirklich löschen?",
                 new MsgCustomButtons
                 {
                     MsgButtons = MsgButtons.Button1Button2,
                     Button1Content = "Löschen",
                     Button2Content = "Abbrechen"
                 },
                 MsgIcons.Question,
                 MsgResult.Button2) == MsgResult.Button1)
        {
            var dbi = Position.TechDaten;
            dbi.Geloescht = true;
            dbi.GeloeschtDatum = DateTime.Now;
            dbi.GeloeschtUser = MainModule.ActUser.Acronym;
            if (SaveData(false))
                ViewModel.Positionen.Remove(Position);
        }
    }

    private void EditWindowOkClicked()
    {
        // In Add mode the entity joins the context only here, so closing an Add dialog leaves db
        // unchanged.
        if (EditWindow.EditMode == seltania.controlsWPF.EditDialogWindow.EditModes.Add)
            db.Positionen.Add(ViewModel.SelectedItem);
        if (SaveData(false))
        {
            // The list and dialog are updated only after a save that reports success; otherwise
            // the dialog stays open.
            if (EditWindow.EditMode == seltania.controlsWPF.EditDialogWindow.EditModes.Add)
                ViewModel.Positionen.Add(ViewModel.SelectedItem);
            EditWindow.Close();
        }
    }
    private void EditWindowCloseClicked()
    {
        // Edit mode rolls the tracked entity back to its stored values; Add mode needs nothing
        // because the entity never entered db.
        if (EditWindow.EditMode == seltania.controlsWPF.EditDialogWindow.EditModes.Edit)
            db.RejectChanges(ViewModel.SelectedItem);
    }

    public static string getTitle() => "Positionen";
    protected override void ActivateActionMenu()
    {
        AddMenuItem(CloseAndSaveActionMenu, Strings.MenuItemActActionMenuClose, Icons.SignOut, false);
        AddMenuItem(AddCommand, "Position hinzufügen", "add-button");
        AddMenuItem(EditCommand, "Position bearbeiten", "edit");
        AddMenuItem(DelCommand, "Position löschen", "trash");
    }
    protected override bool LoadDataAsyncBegin(object Argument)
    {
        ViewModel.SetBusy("Positionen werden vom Server abgerufen...");
        ViewModel.Positionen.Clear();
        return true;
    }
    /// <summary>
    /// Pages through the rows with a batch size that is doubled before each query while it is below
    /// 1000: 100, 200, 400, 800, then 1600 for good. Paging stops at the first batch shorter than
    /// the batch size. With 250 rows, the first query returns 100, and the second asks for 200 rows
    /// starting at offset 100, gets 150 and stops. The method returns null because the rows are
    /// delivered one at a time.
    /// </summary>
    protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
    {
        RenewContext(worker);
        var take = 50;
        var count = 0;
        int fetched;
        do
        {
            if (take < 1000) take *= 2;
            Positionen[] Positionens;
            // The cancellation check sits inside the lock, so a pending cancel stops the loop
            // before it queries again.
            lock(dbLock) {
                if (worker.CancellationPending) break;
                // Ordering by ID keeps Skip/Take pages from overlapping or skipping rows between
                // queries.
                Positionens = [.. db.Positionen.Where(l => Identity.IdentityManager.ClientId == l.MandantID && l.TechDaten.Geloescht == false).OrderBy(l => l.ID).Skip(count).Take(take)];
            }
            foreach (var Positionen1 in Positionens)
            {
                // A cancel between items returns at once, leaving the rows already delivered in
                // the list.
                if (worker.CancellationPending) return null;
                PartialdataLoaded(Positionen1);
            }
            fetched = Positionens.Count();
            count += fetched;
        } while (fetched == take);
        return null;
    }
    protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
    {
        ViewModel.Positionen.Add((Positionen)PartialLoadedData);
    }
    protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
    {
        if (Exception != null)
            switch (Show(Priletra.life.Resources.Strings.TopError, Priletra.life.Resources.Strings.TopFehlerLaden,
                   Priletra.life.Resources.Strings.TextFehlerLaden, MsgButtons.RetryCancel, MsgIcons.Error,
                   MsgResult.Cancel, Exception))
            {
                // After an error, Cancel clears busy and returns true, while Retry returns false
                // instead.
                case MsgResult.Cancel:
                    ViewModel.ClearBusy();
                    break;
                case MsgResult.Retry:
                    return false;
                default: break;
            }
        else if (Canceled) ViewModel.ClearBusy();
        else ViewModel.ClearBusy();
        return true;
    }
    /// <summary>
    /// Loops until the save succeeds or the user decides. With Cancel true, nothing is saved and
    /// the method returns true. When saving fails, Ignore returns true, so callers carry on as if
    /// the save worked. Cancel returns false, and Retry, like any other result, tries again.
    /// </summary>
    protected override bool SaveData(bool Cancel, bool Closing = false)
    {
        while (true)
        {
            ViewModel.SetBusy("Daten werden gespeichert");
            try
            {
                if (!Cancel) lock (dbLock) db.SaveChanges();
                ViewModel.ClearBusy();
                break;
            }
            catch (Exception E)
            {
                ViewModel.ClearBusy();
                switch (Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte,
                        Priletra.life.Resources.Strings.SaveErrorMessageTitle,
                        Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry,
                            MsgButtons.RetryIgnoreCancel, MsgIcons.Error, MsgResult.Cancel, E))
                {
                    case MsgResult.Ignore: return true;
                    case MsgResult.Cancel: return false;
                    case MsgResult.Retry: default: break;
                }
            }
        }
        return true;
    }
    /// <summary>
    /// Returns the selected ID, or null when nothing is selected.
    /// </summary>
    public override object GetReturnValue() => ViewModel.SelectedItem?.ID;
    /// <summary>
    /// Adapts the dialog's event signature to the parameterless handlers above.
    /// </summary>
    private void EditWindowOkClicked(object sender, seltania.controlsWPF.EditDialogWindow e) => EditWindowOkClicked();
    private void EditWindowCloseClicked(object sender, seltania.controlsWPF.EditDialogWindow e) => EditWindowCloseClicked();
}

/// <summary>
/// Holds the bound list of positions and the current selection. Setting SelectedItem raises Changed
/// so the bound controls update.
/// </summary>
public class PositionenPageViewModel : ViewModelBase
{
    public ObservableCollection<Positionen> Positionen { get; set; } = [];
    private Positionen _SelectedItem;
    public Positionen SelectedItem { get => _SelectedItem; set { _SelectedItem = value; Changed(nameof(SelectedItem)); } }
    protected override bool ChangeTrackingEnabled => false;
}
