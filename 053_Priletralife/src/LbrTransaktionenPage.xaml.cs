/*
 * Lists LBR transmission files from an online library directory as rows of
 * LbrTransaktionViewModel, offers commands to open the selected entry, and prints the filtered
 * grid rows. Loading runs in stages: LoadDataAsyncBegin sets the busy text and empties the list,
 * LoadDataAsync relabels every file from the database under dbLock and passes the list to
 * PartialdataLoaded, LoadDataAsyncPartial adds one row per file version, and LoadDataAsyncComplete
 * shows errors and clears the busy state. The view model is looked up from the page resources and
 * shared by all handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using seltania.controlsWPF;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Types;
using Raldero.Components;
using Raldero.Components.Dialogs;
using Raldero.Components.GridControl;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Printing;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Priletra.Navigator;
using Priletra.Resources;
using Raldero.Types.Enums;
using Strings = Priletra.life.Resources.Strings;

namespace Priletra.life;

public partial class LbrTransaktionenPage : BasePage
{
    /// <summary>
    /// Assigned once in the constructor; the CanExecute handlers use ?. so a missing view model
    /// disables commands instead of throwing.
    /// </summary>
    private readonly LbrTransaktionenPageViewModel ViewModel;

    public LbrTransaktionenPage()
    {
        InitializeComponent();
        EditWindow.OkButtonClicked +=
            EditWindow_OkButtonClicked;

        // Runs after InitializeComponent, because the resource it looks up comes from the page's
        // loaded XAML.
        ViewModel = (LbrTransaktionenPageViewModel)FindResource("ViewModel");
    }

    /// <summary>
    /// Returns Ohne whatever page name or flag is passed; the instance override below does the
    /// same.
    /// </summary>
    public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard) => PageRightZuständigkeitart.Ohne;

    public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) => PageRightZuständigkeitart.Ohne;

    public static string getTitle(params object[] Params) => "LBR-Transaktionen";

    protected override void ActivateActionMenu()
    {
        AddMenuItem(CloseAndSaveActionMenu, Strings.MenuSchließenDialog, Icons.Close);

        AddMenuItem(OpenCommand, "Transaktionsmeldungen anzeigen", Icons.Document);
    }

    #region Öffne-Button

    public static RoutedCommand OpenCommand = new();

    private void OpenCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        // Enabled only while a row is selected, which OpenCommandExecuted relies on.
        e.CanExecute = ViewModel?.SelectedItem != null;
    }

    private void OpenCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        // The selected item's data is loaded before the edit window opens.
        ViewModel.LoadSelectedData();

        EditWindow.Show(EditDialogWindow.EditModes.EditNew);
    }
    #endregion

    #region CopyTransaktion-Button

    public static RoutedCommand CopyTransaktionCommand = new();

    private void CopyTransaktionCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        // Depends only on a command parameter being present, not on the current selection.
        e.CanExecute = e.Parameter is not null;
    }

    private void CopyTransaktionCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
    }
    #endregion

    #region ShowTransaktion-Button

    public static RoutedCommand ShowTransaktionCommand = new();

    private void ShowTransaktionCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = ViewModel?.SelectedItem != null;
    }

    private void ShowTransaktionCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        // SelectedItem is non-null here because ShowTransaktionCommandCanExecute requires it.
        ViewModel.SelectedItem.Open();
    }
    #endregion

    private void EditWindow_OkButtonClicked(object sender, EditDialogWindow e)
    {
        // The OK button only closes the dialog.
        EditWindow.Close();
    }

    protected override bool LoadDataAsyncBegin(object Argument)
    {
        ViewModel.SetBusy( "Transaktionen werden abgerufen...");
        // Emptied before each load so a reload does not append duplicate rows.
        ViewModel.Transaktionen.Clear();
        return true;
    }

    protected override object LoadDataAsync(BackgroundWorker worker, object? Argument, ref bool Close)
    {
        RenewContext(worker);

        // Keeps names without '~' or not ending in ".xml"; "a~b~c~d.xml" is skipped, while
        // "report.xml" and "a~b.txt" are kept.
        var files = ViewModel.Library.DirectoryRootTreeNode.GetFileList(false)
            .OfType<OnlineDirectoryEntryFile>()
            .Where(x => x.Bezeichnung.Split('~').Length == 1 || !x.Bezeichnung.EndsWith(".xml"))
            .ToList();

        foreach (var File in files)
        {
            // Each file's queries run while holding dbLock, so this loop never uses db
            // concurrently with other code that takes the same lock.
            lock (dbLock)
            {
                // When several Leistungen reference this file, the one with the latest
                // LbrÜbermittlungZeit decides the label.
                if (db.Leistungen.Where(x => x.LbrÜbermittlungDocumentID.HasValue && x.LbrÜbermittlungDocumentID.Value == File.ID).OrderByDescending(x => x.LbrÜbermittlungZeit).FirstOrDefault() is Leistungen Leistung)
                {
                    // Single throws if the referenced Teilnahmeverlauf is missing, which surfaces
                    // as the load error.
                    var tn = db.Teilnahmeverlauf.Where(d => d.ID == Leistung.TeilnahmeverlaufID)
                        .Select(d => new { d.ID, Anzeigename = d.Auftrag.Anzeigename, Name = d.Teilnehmer.Name }).Single();
                    // Builds "Nachname~Vorname~Anzeigename~Status.xml"; any '~' inside a part
                    // becomes '-' so the name keeps exactly four '~'-separated fields.
                    File.Bezeichnung = $"{tn.Name.Nachname.Replace("~","-")}~{tn.Name.Vorname.Replace("~", "-")}~{tn.Anzeigename.TrimString(140,0,' ').Replace("~", "-")}~{Leistung.LbrÜbermittlungStatus.Value}.xml";
                }
                else
                {
                   // Files that no Leistungen row references get placeholder fields and status
                   // kein.
                   File.Bezeichnung = $"unbekannt~unbekannt~unbekannt~{LbrStatus.kein}.xml";
                }
            }
        }

        PartialdataLoaded(files);

        // The rows are delivered through PartialdataLoaded, so nothing is returned as the final
        // result.
        return null;
    }

    protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
    {
        // The cast throws if the partial data is not a sequence of OnlineDirectoryEntryFile.
        foreach (OnlineDirectoryEntryFile file in (IEnumerable<OnlineDirectoryEntryFile>)PartialLoadedData)
        {
            ViewModel.Transaktionen.Add(new LbrTransaktionViewModel(file, file.LastMeta));
            // PrevVersion moves the entry back one version, so a file with two earlier versions
            // yields three rows, each built from LastMeta at that point.
            while (file.HasPrevVersion(false))
            {
                file.PrevVersion();
                ViewModel.Transaktionen.Add(new LbrTransaktionViewModel(file, file.LastMeta));
            }
        }
    }

    protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object? Argument, object? LoadedData, Exception? Exception, bool Canceled)
    {
        if (Exception is not null)
        {
            // On Retry, returns false before ClearBusy, so the busy state stays set; Cancel falls
            // through like success.
            if (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.RetryCancel, MsgIcons.System, MsgResult.Cancel, Exception) == MsgResult.Retry) return false;
        }
        ViewModel.ClearBusy();
        return true;
    }

    protected override bool SaveData(bool Cancel, bool Closing = false)
    {
        bool Continue;

        // The loop only repeats when the error dialog returns something other than Ignore or
        // Cancel.
        for (; ; )
        {
            try
            {
                Continue = true;
                break;
            }
            catch (Exception e)
            {
                MsgResult Result = Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.System, MsgResult.Cancel, e);
                if (Result == MsgResult.Ignore)
                {
                    Continue = true;
                    break;
                }
                if (Result == MsgResult.Cancel)
                {
                    Continue = false;
                    break;
                }
            }
        }


        // False only when the user cancelled after a save error.
        return Continue;
    }

    public override void Print(bool Preview, bool Design)
    {
        var NavProp = new EntityDataProvider.NavigationProperties("Transaktionen", "");
        var Parameters = new Dictionary<string, object?>();
        // Only the rows left by the grid's current filter are printed, in grid order.
        var rows = Grid.GetFilteredRows().OfType<LbrTransaktionViewModel>().ToList();
        Print(PrintDocument.Qualifizierung_eValidierung_Auswertung, rows, NavProp, Parameters, Preview, Design);
    }
}
