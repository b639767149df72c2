/*
 * Shows a list of contract databases, loads it in the background and prints a summary of the rows
 * the user selects. The load first marks the view model busy and clears it, then reads matching
 * databases page by page on a worker. Each record is handed to the partial-load callback, which
 * wraps it for the view model and decides whether it starts checked. Completion clears the busy
 * state unless the load was cancelled, and a refresh command clears the view model and reloads it.
 */
using System.ComponentModel;
using System.Windows.Input;
using Raldero.Components.Dialogs;
using static Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enfi;
using Priletra.life.Infrastructure;
using Priletra.life.Printing;
using Priletra.life.Resources;
using BasePageCore = Priletra.Navigator.BasePageCore;

namespace Priletra.life;

/// <summary>
/// Interaction logic for BestandsPage.xaml
/// </summary>
public partial class BestandsPage : BasePage
{
    private readonly BestandsViewModel ViewModel;

    public BestandsPage()
    {
        InitializeComponent();
        // The resource must exist after InitializeComponent and be a BestandsViewModel, or
        // FindResource or the cast throws.
        ViewModel = (BestandsViewModel)FindResource("Bestand");
    }

    protected override void ActivateActionMenu()
    {
        AddMenuItem(CloseAndSaveActionMenu, Priletra.life.Resources.Strings.PopMenuCloseSave, BasePageCore.Icons.Save);
    }

    public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
    {
        // Returns FirmaLogo whatever the arguments are.
        return PageRightZuständigkeitart.FirmaLogo;
    }

    public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
    {
        return PageRightZuständigkeitart.FirmaLogo;
    }


    public static RoutedCommand DoCommand = new();

    private void DoCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        // Clears the content before reloading so the new load does not add to the old entries.
        ViewModel.ClearContent();
        ViewModel.Load();
    }

    private void DoCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        // The refresh command is always enabled.
        e.CanExecute = true;
    }


    protected override bool LoadDataAsyncBegin(object? Argument)
    {
        ViewModel.SetBusy("Datenbanken werden abgerufen...");

        // Clears the list before the worker starts, because the partial callbacks only ever add
        // entries.
        ViewModel.Clear();
        return true;
    }

    protected override object? LoadDataAsync(BackgroundWorker worker, object? Argument, ref bool Close)
    {
        RenewContext(worker);

        int pagesize = 1000;
        int count = 0;
        int plen = 0;

        // Pages continue while a page comes back full. With 2500 matching rows, pages of 1000,
        // 1000 and 500 are read and the loop stops at the 500. With exactly 2000 rows, a third
        // query returns 0 rows and ends the loop.
        do
        {
            if (pagesize < 1000)
            {
                pagesize *= 2;
            }

            // Cancellation is checked before each page and before each record, and the load
            // returns null at once.
            if (worker.CancellationPending)
            {
                return null;
            }

            IEnumerable<PriletraVerträgeDatenbanken> Arry;
            // ToArray runs the query while dbLock is held, so the database is not touched after
            // the lock is released. The records are handed on only after the lock is gone.
            using (var scope = dbLock.EnterScope())
            {
                Arry = (from l in db.PriletraVerträgeDatenbanken.OfType<PriletraVerträgeDatenbanken>()
                        where l.TechDaten.Geloescht == false && l.Vertrag.TechDaten.Geloescht == false &&
                            l.IstQL6 == true && l.Status == 1
                        orderby l.Bezeichnung
                        select l).Skip(count).Take(pagesize).ToArray();
            }

            foreach (PriletraVerträgeDatenbanken a in Arry)
            {
                if (worker.CancellationPending)
                {
                    return null;
                }

                PartialdataLoaded(a);
            }

            // plen is the size of this page. It advances the Skip offset for the next query and
            // decides whether another page is read.
            plen = Arry.Count();
            count += plen;

        } while (plen == pagesize);

        // Returns null because every record has already been delivered through PartialdataLoaded.
        return null;
    }



    /// <summary>
    /// These names are matched exactly and case-sensitively, unlike the lower-cased substring tests
    /// below.
    /// </summary>
    private static readonly IEnumerable<string> StandardDeselectedDbs = [
        "KD11111-LIFE",
        "KD111112-LIFE",
        "KD111114-LIFE",
        "KD111115-LIFE"
        ];

    protected override void LoadDataAsyncPartial(BackgroundWorker worker, object? PartialLoadedData, int PercentageLoaded)
    {
        if (PartialLoadedData is PriletraVerträgeDatenbanken d)
        {
            // A database starts checked only if it is not in the list above, contains none of the
            // excluded words and ends with "-life" or starts with "bmsqualli". For example,
            // "ABC-DEMO-LIFE" ends with "-life" but contains "demo", so it starts unchecked.
            ViewModel.AddDb(new BestandsViewModel.DbClass()
            {
                Bestand = ViewModel,
                Name = d.DbName,
                db = d,
                IsChecked = !StandardDeselectedDbs.Contains(d.DbName) &&
                            !d.DbName.ToLower().Contains("demo") &&
                            !d.DbName.ToLower().Contains("prototype") &&
                            !d.DbName.ToLower().Contains("intern") &&
                            !d.DbName.ToLower().Contains("seminar") &&
                            (d.DbName.ToLower().EndsWith("-life") || d.DbName.ToLower().StartsWith("bmsqualli"))

            }); ;
        }
    }

    protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object? Argument, object? LoadedData, Exception? Exception, bool Canceled)
    {
        if (Exception is not null)
        {
            // On error the user chooses between retry and abort. Retry clears the busy state and
            // returns true, abort returns false, and any other answer returns true.
            switch (Msg.Show(Strings.TopError,
                Strings.TopFehlerLaden,
                Strings.TextFehlerLaden,
                MsgButtons.RetryAbort, MsgIcons.Error, MsgResult.Retry, Exception))
            {
                case MsgResult.Retry:
                    {
                        ViewModel.ClearBusy();
                        return true;
                    }
                case MsgResult.Abort:
                    return false;
                default:
                    return true;
            }
        }

        // After a cancelled load the busy state is left as it is.
        if (!Canceled)
        {
            ViewModel.ClearBusy();
        }

        return true;
    }

    protected override bool SaveData(bool Cancel, bool Closing = false)
    {
        bool f;

        do
        {
            // Shows the save message and clears it again, then reports success.
            ViewModel.SetBusy(Strings.BusySaveData);
            try
            {
                ViewModel.ClearBusy();
                f = true;
                break;
            }
            catch (Exception fail)
            {
                ViewModel.ClearBusy();
                switch (Msg.Show(Strings.SaveErrorMessageDialogTilte,
                            Strings.SaveErrorMessageTitle,
                            Strings.SaveErrorMessageIgnoreCancelRetry,
                            MsgButtons.AbortRetryIgnore, MsgIcons.Error,
                            MsgResult.Retry, fail))
                {
                    case MsgResult.Ignore:
                        f = true;
                        break;
                    case MsgResult.Abort:
                        continue;
                    case MsgResult.Retry:
                        f = false;
                        break;
                    default:
                        continue;
                }
                break;
            }
        } while (true);

        return f;
    }


    /// <summary>
    /// Führt einen Ausdruck von Stammdaten aus
    /// </summary>
    /// <param name="Preview">Ausdruck anzeigen</param>
    /// <param name="Design">Ausdruck im Designer anzeigen</param>
    public override void Print(bool Preview, bool Design)
    {
        // Nothing is printed without a selection. A message explains how to select rows, including
        // STRG+A to select all.
        if (ViewModel.SelectedItems is null || ViewModel.SelectedItems.Count() == 0)

        {
            Msg.Show("Drucken", "Keine Daten zum Drucken",
                "Wählen Sie in der Liste der Aufträge diejenigen aus, die gedruckt werden sollen." +
                "<br/><br/>Mit STRG+A können alle Aufträge selektiert werden.");
            return;
        }
        // The view model's reference date goes to the print document under the key "Datum".
        Dictionary<string, object> arg = new()
        {
            { "Datum", ViewModel.ReferenceDate }
        };

        NavigationProperties n = new NavigationProperties("Maßnahmen");

        Print(PrintDocument.DbÜbersicht, ViewModel.SelectedItems,
            n, arg,
                  Preview, Design);
    }
}
