/*
 * Lists stored database entries, loading them on a background worker into the view model's Items
 * one at a time, and acts on them through routed commands: edit dialogs, backups, dropping
 * databases on their servers, SQL password updates, copying connection strings and process starts.
 * Each command has a CanExecute handler, most of them gated on the view model's selection, and an
 * Executed handler. Removals and password updates change the shared db context and are written
 * through SavePage, which ends in SaveData. A database ID given to the constructor or to
 * NavigatedTo is held until loading completes, then that entry is selected and opened for editing
 * once.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using seltania.controlsWPF;
using Priletra.life.data.EntityClasses;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;
using Priletra.Navigator;
using Priletra.life.Content.SdKontakt;
using Priletra.life.Resources;

namespace Priletra.life;

/// <summary>
/// Interaction logic for DatenbankenPage.xaml
/// </summary>
public partial class DatenbankenPage : BasePage
{
    /// <summary>
    /// Static, so one command object serves every instance of the page; the menu items in
    /// ActivateActionMenu and the handler pairs below refer to these fields.
    /// </summary>
    public static RoutedCommand NavigateCommand = new();
    public static RoutedCommand SqlActionCommand = new();
    public static RoutedCommand AddCommand = new();
    public static RoutedCommand CopyConnectionStringCommand = new();
    public static RoutedCommand EditCommand = new();
    public static RoutedCommand DelCommand = new();
    public static RoutedCommand PriletraStartCommand = new();

    private readonly DatenbankenPageViewModel _viewModel;
    /// <summary>
    /// When null, LoadDataAsync loads entries of every VertragsNr; when set, only entries whose
    /// VertragsNr and VertragVersion both match this field and _vertragVersionLocal.
    /// </summary>
    private int? _vertragIdLocal;
    private int _vertragVersionLocal;
    /// <summary>
    /// Pending entry ID, read and then cleared in LoadDataAsyncComplete so it is opened only once.
    /// </summary>
    private int? _preSelectedDbId;

    #region Ctor

    public DatenbankenPage()
    {
        // DataContext is set before InitializeComponent so bindings in the markup resolve against
        // the view model; Parent gives the view model a reference back to this page.
        DataContext = _viewModel = new DatenbankenPageViewModel { Parent = this };
        InitializeComponent();
        // The OK handler clears the window's DataContext and closes it again.
        VerzeichnisWindow.OkButtonClicked += VerzeichnisWindow_OkButtonClicked;
        _preSelectedDbId = null;
    }

    /// <summary>
    /// Chains to the default constructor first, which sets the ID to null, and only then stores the
    /// given ID.
    /// </summary>
    public DatenbankenPage(int DbID) : this()
    {
        _preSelectedDbId = DbID;
    }

    #endregion

    #region Rights

    /// <summary>
    /// Ermittelt die Zuständigkeitsart eines Pages passend zum Pagenamen
    /// </summary>
    /// <param name="Pagename">Der Pagename, über den die Zuständigkeit eigniziert werden soll.</param>
    public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
    {
        // Both arguments are ignored; the result is the same for every page name.
        return PageRightZuständigkeitart.BezogenAufRollenID;
    }

    /// <summary>
    /// Returns the same value whatever ChangeRights is.
    /// </summary>
    public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
    {
        return PageRightZuständigkeitart.BezogenAufRollenID;
    }

    #endregion

    #region NavigatedTo

    public override void NavigatedTo(object[] Params)
    {
        base.NavigatedTo(Params);

        // A non-empty Params is read as carrying the ID in its second element, converted with
        // Convert.ToInt32, e.g. a value of "42" gives 42; an empty array clears the ID so one from
        // an earlier navigation is not applied again.
        if (Params.Length != 0)
        {
            _preSelectedDbId = Convert.ToInt32(Params[1]);
            return;
        }

        _preSelectedDbId = null;
    }

    #endregion

    #region Menü

    protected override void ActivateActionMenu()
    {
        AddMenuItem(CloseAndSaveActionMenu, Strings.MenuCloseVertragTitle);
        AddMenuItem(AddCommand, Strings.Add, Icons.Document);
        AddMenuItem(EditCommand, Strings.Edit, Icons.DocumentEdit);
        // BACKUP and DELETESERVERDB share DelCommand with the plain delete item;
        // DelCommandExecuted tells them apart by the string parameter.
        AddMenuItem(DelCommand, "BACKUP", "Datenbank Backup erstellen", Icons.DataBaseExport, true);
        AddMenuItem(DelCommand, "DELETESERVERDB", "Physische Datenbank löschen", Icons.DataBaseDelete, true);
        AddMenuItem(DelCommand, Strings.SystemAction_deleteselection, Icons.DocumentDelete);
        AddMenuItem(PfadSettings, Strings.Priletra_life_Startpfadekonfigurieren, Icons.Settings, true);
        AddMenuItem(MultiSqlManager, Strings.Priletra_life_MultiSqlMng, Icons.BulkDatabaseConnection, true);
        AddMenuItem(OpenLogViewer, Strings.Priletra_life_Logviewer_OpenPage, Icons.DataBaseSearch);
        // These items carry a parameter, which SqlActionCommandCanExecute requires to be non-null.
        AddMenuItem(SqlActionCommand, "UPDATESQLSEC", Strings.SqlActionUpdateSqlSecTitle, Icons.DatabaseText, true);
        AddMenuItem(SqlActionCommand, "UPDATEUSER", Strings.SqlActionUpdateUserTitle, Icons.DatabaseText, true);
    }

    protected void PfadSettings(object sender, RoutedEventArgs e)
    {
        // A fresh object is set as DataContext before showing; the OK handler resets it to null.
        VerzeichnisWindow.DataContext = new object();
        VerzeichnisWindow.Show();
    }

    private void MultiSqlManager(object sender, RoutedEventArgs e)
    {
        MainModule.NavigateTo(typeof(MultiScriptDatenbankenPage), [], "Multi SQL Manager", false);
    }


    private void OpenLogViewer(object sender, RoutedEventArgs e)
    {
        // With a selection, the log viewer receives the entry's DbName and a null second element;
        // without one, it gets an empty parameter array.
        if (_viewModel.SelectedItem != null)
        {
            var entry = _viewModel.SelectedItem;
            MainModule.NavigateTo(typeof(LogviewerPage), [entry.DbName, null],
                "Logbücher", false);
        }
        else
        {
            MainModule.NavigateTo(typeof(LogviewerPage), [], "Logbücher", false);
        }
    }

    #endregion

    #region Commands

    /// <summary>
    /// Wird aufgerufen, wenn das Dialogfenster der Pfad-Einstellungen abgeschlossen wird.
    /// </summary>
    private void VerzeichnisWindow_OkButtonClicked(object sender, EditDialogWindow e)
    {
        VerzeichnisWindow.DataContext = null;
        VerzeichnisWindow.Close();
    }

    /// <summary>
    /// Builds a connection string from the entry with ".de" in the server name replaced by ".net"
    /// (e.g. "sql1.de" becomes "sql1.net"), a 15 second timeout when none is stored and pooling on
    /// when unset, and returns it as a SecureString.
    /// </summary>
    public static System.Security.SecureString GetConnectionString(PriletraVerträgeDatenbanken Entry)
    {
        var connStr = new SqlConnectionStringBuilder()
        {
            DataSource = Entry.Server.Replace(".de", ".net"),
            InitialCatalog = Entry.DbName,
            UserID = Entry.Benutzername,
            Password = Entry.Passwort,
            ConnectTimeout = Entry.Timeout ?? 15,
            Pooling = Entry.UseConnectionPooling ?? true
        };
        return connStr.ConnectionString.ToSecure();
    }

    private void NavigateCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        // Needs both a command parameter and a selected entry, since the handler reads both.
        e.CanExecute = e.Parameter != null && _viewModel?.SelectedItem != null;
    }

    private void NavigateCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        var entry = _viewModel.SelectedItem;
        var item = e.Parameter.ToString();

        // The parameter "VERTRAG" opens the edit page with false, VNr and VertragVersion; any
        // other parameter opens SdKontaktPage for the entry's KontaktID.
        if (item == "VERTRAG")
        {
            MainWindow.PageManager.OpenPage(typeof(VertragBearbeitenPage),
                [false, entry.VNr, entry.VertragVersion],
                "Vertrag bearbeiten", PageManager.NewTabOption.NewEditPage);
        }
        else
        {
            MainWindow.PageManager.OpenPage(typeof(SdKontaktPage), [entry.KontaktID],
                entry.Kunde + " bearbeiten", PageManager.NewTabOption.NewEditPage);
        }
    }

    private void SqlActionCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        // Enabled only when at least one entry is in SelectedItems, which the handler passes on.
        e.CanExecute = e.Parameter != null && _viewModel?.SelectedItems != null && _viewModel.SelectedItems.Count > 0;
    }

    /// <summary>
    /// Gives the SQL users of the selected databases new passwords on their servers and saves them
    /// with the entries.
    /// </summary>
    private async void SqlActionCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        // The result array carries a success flag at index 0 and message texts at 1 and 2; on
        // failure index 3 holds the exception shown in the dialog. Only on success is the context
        // saved through SavePage.
        var result = (object[])await _viewModel.UpdateSqlPasswordsAsync(_viewModel.SelectedItems.Select(x => x.OriginalItem).ToArray());
        if ((bool)result[0])
        {
            SavePage(false);
            Msg.Show("Datenbanken", (string)result[1], (string)result[1], MsgButtons.OK, MsgIcons.Information);
        }
        else
            Msg.Show("Datenbanken", (string)result[1], (string)result[2], MsgButtons.OK, MsgIcons.Error, MsgResult.OK, (Exception)result[3]);
    }

    private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        _viewModel.AddByDialog();
    }


    private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
    }

    private void CopyConnectionStringCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        // The entity is read again from db by ID; Single throws unless exactly one row matches.
        var EntryID = _viewModel.SelectedItem.ID;
        var entry = db.PriletraVerträgeDatenbanken.Where(x => x.ID == EntryID).Single();

        // Unlike GetConnectionString, the server name is used as stored and an ApplicationName is
        // added.
        var sb = new SqlConnectionStringBuilder
        {
            DataSource = entry.Server,
            InitialCatalog = entry.DbName,
            UserID = entry.Benutzername,
            Password = entry.Passwort,
            ConnectTimeout = entry.Timeout ?? 15,
            ApplicationName = "Priletra:emaw Server"
        };

        // Pooling is turned off in the copied string only when the entry stores false and the user
        // answers Yes; null or true leave the builder's default.
        if (entry.UseConnectionPooling.HasValue)
        {
            if (!entry.UseConnectionPooling.Value)
            {
                if (Msg.Show("Kopieren", "SQL Connectionpooling deaktiviert",
                        "Achtung! Bei dieser DB wurde das Pooling deaktiviert. Soll diese Einstellung in die Verbindungszeichenfolge aufgenommen werden? Dies hat negativen Einfluss auf die Performance.",
                        MsgButtons.YesNo, MsgIcons.Warning) == MsgResult.Yes)
                {
                    sb.Pooling = false;
                }
            }
        }

        // Clipboard access can throw, so the error is shown in a dialog instead of leaving the
        // handler.
        try
        {
            var cnnStr = sb.ConnectionString;
            System.Windows.Clipboard.SetText(cnnStr);
        }
        catch (Exception ex)
        {
            Msg.Show("Kopieren", "Fehler beim Kopieren in die Zwischenablage",
                "Es ist ein Fehler beim Kopieren der Daten in die Zwischenablage aufgetreten.", MsgButtons.OK,
                MsgIcons.Error, MsgResult.OK, ex);
        }
    }

    private void CopyConnectionStringCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = _viewModel?.SelectedItem != null;
    }

    private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        // In modal mode Edit returns the selected entry to the caller instead of opening the
        // dialog; with no selection ModalReturnValue is left as it was.
        if (IsModal)
        {
            var entry = _viewModel.SelectedItem;

            if (entry != null)
            {
                ModalReturnValue = entry;
            }
        }
        else
        {
            EditActiveDatenbank();
        }
    }

    private void EditActiveDatenbank()
    {
        _viewModel.EditByDialog();
    }

    private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = _viewModel?.SelectedItem != null;
    }

    private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = _viewModel?.SelectedItem != null;
    }

    /// <summary>
    /// BACKUP writes a backup of each selected database into a chosen folder, DELETESERVERDB
    /// drops the selected databases on their servers, and without a parameter the selected
    /// entries leave the list.
    /// </summary>
    private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        // A multi-selection wins; otherwise the single SelectedItem is used, which
        // DelCommandCanExecute ensures is not null.
        DatabaseEntryViewModel[] entries = _viewModel.HasSelectedItems ? [.. _viewModel.SelectedItems] : [_viewModel.SelectedItem];
        switch (e.Parameter as string)
        {
            case "BACKUP":
                var folder = new Microsoft.Win32.OpenFolderDialog { Title = "Datenbank Backup erstellen" };
                if (folder.ShowDialog() != true)
                    return;
                // All stops at the first CreateBackup that returns false, and the success message
                // appears only if every call returned true, e.g. with three entries and a failing
                // second one, the third is not attempted and no message is shown.
                if (entries.All(entry => DatabaseManager.Instance().CreateBackup(entry, folder.FolderName)))
                    Msg.Show("Datenbanken", "Backup erstellt", $"Das Backup wurde unter {folder.FolderName} erstellt.", MsgButtons.OK, MsgIcons.Information);
                break;
            case "DELETESERVERDB":
                // The dialog defaults to No, so nothing is dropped unless Yes is chosen.
                if (Msg.Show("Datenbanken", "Physische Datenbank löschen", $"Wollen Sie {entries.Length} Datenbank(en) auf dem Server wirklich löschen?", MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No) != MsgResult.Yes)
                    return;
                foreach (var entry in entries)
                    DatabaseManager.Instance().DeleteDbInServer(entry);
                break;
            default:
                if (Msg.Show("Datenbanken", Strings.SystemAction_deleteselection, $"Wollen Sie {entries.Length} Eintrag/Einträge wirklich löschen?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) != MsgResult.Yes)
                    return;
                // Entities are removed from the context first; the rows leave the visible list
                // only after SavePage reports success.
                foreach (var entry in entries)
                    db.PriletraVerträgeDatenbanken.Remove(entry.OriginalItem);
                if (SavePage(false))
                {
                    foreach (var entry in entries)
                        _viewModel.Items.Remove(entry);
                }
                break;
        }
    }

    private void PriletraStartCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        var entry = _viewModel.SelectedItem;
        var param = e.Parameter.ToString();

        // StartsWith lets the parameter carry text after RELEASE or DEBUG; DEBUG passes true to
        // StartQlProcess, and any other parameter does nothing.
        if (param.StartsWith("RELEASE"))
        {
            DatabaseManager.Instance().StartQlProcess(false, entry.ID);
        }
        else if (param.StartsWith("DEBUG"))
        {
            DatabaseManager.Instance().StartQlProcess(true, entry.ID);
        }
    }

    private void PriletraStartCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = e.Parameter != null && _viewModel?.SelectedItem != null;
    }

    #endregion

    #region LoadData

    protected override bool LoadDataAsyncBegin(object Argument)
    {
        _viewModel.SetBusy("Datenbestände werden abgerufen...");
        // Items is cleared before the worker starts so a reload does not add entries twice.
        _viewModel.Items.Clear();
        return true;
    }

    protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
    {
        // The context is renewed before querying, and cancellation is checked before the query and
        // again for each entry.
        RenewContext(worker);

        if (worker.CancellationPending)
            return null;

        // The lock covers the query and the loop, since the final Select is lazy and the view
        // models are built inside the foreach.
        using (dbLock.EnterScope())
        {
            // Keeps entries not flagged as deleted, filtered by contract only when _vertragIdLocal
            // is set, ordered by Bezeichnung; KundenNr is the value of the first non-deleted
            // DebitorNr reference of the contract's KundeID, or null when there is none. ToArray
            // runs the database query once, and the view models are then built in memory.
            var entries = db.PriletraVerträgeDatenbanken
                .Where(x => x.TechDaten.Geloescht == false && (_vertragIdLocal == null ||
                                                               (_vertragIdLocal == x.VertragsNr &&
                                                                _vertragVersionLocal == x.VertragVersion))).OrderBy(x=>x.Bezeichnung)
                .Select(x => new
                {
                    x,
                    KundeAnzeigename =
                        x.Vertrag
                            .Kunde.Anzeigename,
                    Vertrag = x.Vertrag,
                    KundenNr = db.Referenznummern.Where(r => r.FirmaID == x.Vertrag.KundeID && r.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.DebitorNr && r.TechDaten.Geloescht==false).Select(r=>r.Wert).FirstOrDefault()
                })
                .ToArray()
                .Select(item => new DatabaseEntryViewModel(item.x, item.Vertrag, item.KundeAnzeigename, item.KundenNr));

            foreach (var entry in entries)
            {
                if (worker.CancellationPending)
                    return null;

                // Each entry is passed on one at a time and arrives in LoadDataAsyncPartial, which
                // adds it to Items.
                base.PartialdataLoaded(entry);
            }
        }

        return null;
    }

    protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData,
        int PercentageLoaded)
    {
        // The cast matches the DatabaseEntryViewModel objects that LoadDataAsync passes to
        // PartialdataLoaded.
        _viewModel.Items.Add((DatabaseEntryViewModel)PartialLoadedData);
    }

    protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData,
        Exception Exception, bool Canceled)
    {
        // On a load error, Retry returns false without clearing the busy state; Cancel, the
        // dialog's default, falls through to ClearBusy and returns true.
        if (Exception != null)
        {
            var result = Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden,
                MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Cancel, Exception);

            if (result != MsgResult.Cancel && result == MsgResult.Retry)
            {
                return false;
            }
        }
        else if (!Canceled)
        {
            // The preselected ID is matched against the loaded Items, the edit dialog is opened,
            // and the ID is cleared so later reloads do not open it again.
            if (_preSelectedDbId != null)
            {
                _viewModel.SelectedItem =
                    _viewModel.Items.Where(x => x.ID == _preSelectedDbId).FirstOrDefault();
                EditActiveDatenbank();
                _preSelectedDbId = null;
            }
        }

        _viewModel.ClearBusy();
        return true;
    }

    #endregion

    #region SaveData

    protected override bool SaveData(bool Cancel, bool Closing = false)
    {
        bool success;

        // Retry in the error dialog runs SaveChanges again; Cancel returns false, and Ignore
        // returns true even though the save failed. With Cancel set, nothing is saved and the
        // result is true at once.
        while (true)
        {
            try
            {
                if (!Cancel)
                {
                    db.SaveChanges();
                }

                success = true;
                break;
            }
            catch (Exception ex)
            {
                var result = Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle,
                    Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Error,
                    MsgResult.Cancel, ex);

                if (result == MsgResult.Cancel)
                {
                    success = false;
                    break;
                }

                if (result == MsgResult.Ignore)
                {
                    success = true;
                    break;
                }
            }
        }

        return success;
    }

    #endregion

    public override void Print(bool Preview, bool Design)
    {
    }

    /// <summary>
    /// Returns the same view model object that EditCommand assigns to ModalReturnValue in modal
    /// mode, or null without a selection.
    /// </summary>
    public override object GetReturnValue()
    {
        if (_viewModel.SelectedItem != null)
            return _viewModel.SelectedItem;

        return null;
    }
}
