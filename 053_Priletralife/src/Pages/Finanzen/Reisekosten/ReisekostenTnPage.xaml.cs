/*
 * Shows and edits the person rows of one travel-cost list, chosen by KostenListeID, for
 * participants or staff. Loading runs on a background worker. It first reports the list header
 * with code 1, then pages through the rows not marked deleted in growing batches, reporting each
 * row with code 0 so that LoadDataAsyncPartial can put it into the view model. Commands add rows
 * through selection dialogs, copy the selected row with its absences and positions to other
 * people, soft-delete rows, open the edit page, and fill absence days in the background. Adds and
 * deletes go through SavePage and change the visible list only after a successful save; SaveData
 * calls db.SaveChanges under dbLock.
 */
using Microsoft.Win32;
using Ql;
using Raldero.Components;
using Raldero.Components.Attributes;
using Raldero.Components.Dialogs;
using Raldero.Components.Threading;
using Raldero.Reporting;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Reporting.Entites;
using Priletra.life.Resources;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Priletra.Navigator;

namespace Priletra.life.Pages.Finanzen.Reisekosten;

/// <summary>
/// Interaction logic for ReisekostenTnPage.xaml
/// </summary>
[BasePage("Kosten der Tn", "Ermöglicht den Kosten eines Tn zu bearbeiten", true, RightsGuardCall = true)]
public partial class ReisekostenTnPage : BasePage
{
    #region Commands
    public static RoutedCommand AddCommand = new RoutedCommand("TnKosten_ADD|Kosten hinzufügen|Ermöglicht es Kosten hinzuzufügen.", typeof(ReisekostenTnPage));
    public static RoutedCommand AwCommand = new RoutedCommand("TnKosten_UPD|Fehltage übernehmen|Ermöglicht es die Fehltage aller Teilnehmer in der Liste aus den Anwesenheiten zu Übernehmen.", typeof(ReisekostenTnPage));
    public static RoutedCommand EditCommand = new RoutedCommand("TnKosten_EDIT|Kosten bearbeiten|Ermöglicht es Kosten zu bearbeiten.", typeof(ReisekostenTnPage));
    public static RoutedCommand DelCommand = new RoutedCommand("TnKosten_DEL|Kosten löschen|Ermöglicht es Kosten zu löschen.", typeof(ReisekostenTnPage));
    public static RoutedCommand DupeCommand = new RoutedCommand("TnKosten_DUPE|Kosten duplizieren|Ermöglicht es Kosten zu duplizieren.", typeof(ReisekostenTnPage));
    #endregion
    /// <summary>
    /// Taken from the XAML resource named "ViewModel" in the constructor; every command handler and
    /// load step reads and writes its state.
    /// </summary>
    private readonly ReisekostenTnPageViewModel ViewModel;
    #region Constructors
    public ReisekostenTnPage(int KostenListeID)
    {
        InitializeComponent();
        // FindResource throws if the key is missing, and the 'as' cast gives null for a resource
        // of another type, so the assignment on the next line would then fail.
        ViewModel = (this.FindResource("ViewModel") as ReisekostenTnPageViewModel);
        ViewModel.KostenListeID = KostenListeID;
    }
    #endregion
    #region Page
    /// <summary>
    /// This static overload and the instance override below both return
    /// PageRightZuständigkeitart.Keine, whatever arguments they get.
    /// </summary>
    public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
    {
        return Raldero.Types.Enums.PageRightZuständigkeitart.Keine;
    }

    public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
    {
        return Raldero.Types.Enums.PageRightZuständigkeitart.Keine;
    }

    /// <summary>
    /// Only a single parameter replaces the list ID; any other count keeps the ID given to the
    /// constructor. Convert.ToInt32 accepts an int, a numeric string or another convertible value,
    /// and throws on text that is not a number.
    /// </summary>
    public override void NavigatedTo(object[] Params)
    {
        if (Params.Length == 1)
        {
            ViewModel.KostenListeID = Convert.ToInt32(Params[0]);
        }
    }
    #endregion
    #region Commands
    #region Add
    /// <summary>
    /// Reads the order (AuftragID) of the current list under dbLock; Single throws if no list has
    /// this ID. With an order, the picker gets the order ID and the TeilnahmeverlaufIDs already on
    /// the list; without one, it gets no parameters. TeilnehmerFilter decides which picker opens:
    /// staff (without parameters) or participants. If neither check is true, nothing opens.
    /// </summary>
    private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        int? AuftragID = null;
        string suffix;
        object[] parameters;

        lock (dbLock)
        {
            AuftragID = db.Fahrkostenlisten.Where(x => x.ID == ViewModel.KostenListeID).Select(x => x.AuftragID).Single();
        }

        if (AuftragID != null)
        {
            // Rows without a TeilnahmeverlaufID are skipped; for example, rows with 10, null and
            // 12 give [10, 12].
            int[] TnListIds = ViewModel.Einträge.Where(x => x.DbEntry.TeilnahmeverlaufID != null).Select(x => x.DbEntry.TeilnahmeverlaufID.Value).ToArray();

            suffix = "(die Liste entspricht der zugrundeliegenden Maßnahme)";
            parameters = [AuftragID.Value, TnListIds];
        }
        else
        {
            suffix = "(die Liste entspricht den Einstellungen im Personenfilter)";
            parameters = [];
        }

        if (TeilnehmerFilter.IsMitarbeiter())
        {
            Dialog.ShowSelectDialog<object>(typeof(MitarbeiterPage), $"Mitarbeiter auswählen {suffix}", SelectMitarbeiter);
        }
        else if (TeilnehmerFilter.IsTeilnehmer())
        {
            Dialog.ShowSelectDialog<IEnumerable<TeilnehmerPage.TeilnehmerAnschrift>>(typeof(TeilnehmerPage), $"Tn auswählen {suffix}", SelectTn, parameters);
        }
    }
    /// <summary>
    /// Callback of the participant picker. Each chosen person gets a new row with zero totals and
    /// the list's current Zeitraum. Each row is saved on its own, so a failed save on the third
    /// person does not undo the first two.
    /// </summary>
    public void SelectTn(IEnumerable<TeilnehmerPage.TeilnehmerAnschrift> TnAnschriften)
    {
        if (TnAnschriften.Count() > 0)
        {
            foreach (var TnAnschrift in TnAnschriften)
            {
                var newEntry = new ReisekostenTnPageItemViewModel()
                {
                    DbEntry = new FahrkostenlistenTn
                    {
                        FahrkostenlisteID = ViewModel.KostenListeID,
                        Zeitraum = ViewModel.Zeitraum,
                        PersonID = TnAnschrift.ID,
                        GesamtFahrkosten = 0,
                        Gesamtsumme = 0,
                        GesamtVerpflKosten = 0
                    },
                    AuftragID = TnAnschrift.AuftragID,
                };

                // The TeilnahmeverlaufID is only set when the picked address carries one.
                if (TnAnschrift.TvID != null)
                {
                    newEntry.DbEntry.TeilnahmeverlaufID = TnAnschrift.TvID;
                }

                db.FahrkostenlistenTn.Add(newEntry.DbEntry);

                // The row enters Einträge only after SavePage succeeds, so the grid lists saved
                // rows only.
                if (SavePage(false))
                {
                    ViewModel.Einträge.Add(newEntry);

                    // The edit page opens in Add mode only when exactly one person was picked;
                    // with several picks the rows are just added to the list.
                    if (TnAnschriften.Count() == 1)
                    {
                        ViewModel.SelectedEntry = newEntry;

                        MainWindow.PageManager.OpenPage(typeof(ReisekostenBearbeitenPage), [ViewModel.SelectedEntry.DbEntry.ID, ReisekostenBearbeitenPage.PageEditModes.Add], $"Reisekosten {ViewModel.SelectedEntry.Name}");
                    }
                }
            }
        }
    }
    /// <summary>
    /// Callback of the staff picker. It accepts either a full Mitarbeiter or a SimpleMitarbeiter,
    /// which is looked up by ID in db. Any other result type, or an ID with no match, leaves
    /// newEntry null, and then nothing is added or saved. Staff rows get no AuftragID.
    /// </summary>
    public void SelectMitarbeiter(object r)
    {
        ReisekostenTnPageItemViewModel newEntry = null;
        if (r is Mitarbeiter)
        {
            var ma = (Mitarbeiter)r;
            newEntry = new ReisekostenTnPageItemViewModel()
            {
                DbEntry = new FahrkostenlistenTn
                {
                    FahrkostenlisteID = ViewModel.KostenListeID,
                    Zeitraum = ViewModel.Zeitraum,
                    PersonID = ma.ID,
                    GesamtFahrkosten = 0,
                    Gesamtsumme = 0,
                    GesamtVerpflKosten = 0,
                }
            };

            db.FahrkostenlistenTn.Add(newEntry.DbEntry);
        }
        else if (r is MitarbeiterPage.SimpleMitarbeiter)
        {
            var MaID = (r as MitarbeiterPage.SimpleMitarbeiter).ID;
            var ma = db.Mitarbeiter.Where(y => y.ID == MaID).FirstOrDefault();
            if (ma != null)
            {
                newEntry = new ReisekostenTnPageItemViewModel()
                {
                    DbEntry = new FahrkostenlistenTn
                    {
                        FahrkostenlisteID = ViewModel.KostenListeID,
                        Zeitraum = ViewModel.Zeitraum,
                        PersonID = ma.ID,
                        GesamtFahrkosten = 0,
                        Gesamtsumme = 0,
                        GesamtVerpflKosten = 0,
                    }
                };

                db.FahrkostenlistenTn.Add(newEntry.DbEntry);
            }
        }

        // A single staff row always goes on to the edit page in Add mode once its save succeeds.
        if (newEntry != null)
        {
            if (SavePage(false))
            {
                ViewModel.Einträge.Add(newEntry);

                ViewModel.SelectedEntry = newEntry;

                MainWindow.PageManager.OpenPage(typeof(ReisekostenBearbeitenPage), [ViewModel.SelectedEntry.DbEntry.ID, ReisekostenBearbeitenPage.PageEditModes.Add], $"Reisekosten {ViewModel.SelectedEntry.Name}");
            }
        }
    }
    private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        // Enabled as soon as the view model exists, whether or not the list has rows.
        e.CanExecute = ViewModel != null;
    }
    #endregion
    #region AddWochenenden
    /// <summary>
    /// Runs CalcFehlzeiten on a background thread with the command parameter and shows the outcome
    /// on the dispatcher. The parameter is upper-cased and searched for "ADD" and "DEL", so "add"
    /// gives add=true, del=false, and "ADD_DEL" sets both. The second lambda treats an Exception
    /// result as a failure and anything else as success. It clears the busy state before either
    /// message.
    /// </summary>
    private void AwCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        ViewModel.SetBusy("Fehlzeiten werden abgerufen...");
        ThreadHelper.BeginAsyncThenDispatcher(
            x =>
            {
                var sp = x?.ToString().ToUpper();

                ViewModel.CalcFehlzeiten(sp.Contains("ADD"), sp.Contains("DEL"));

                return x;
            },
            x =>
            {
                ViewModel.ClearBusy();

                if (x is Exception)
                {
                    Msg.Show("Fehlzeiten", "Fehlerhafte Übernahme", "Beim Ermitteln der Fehltage aus den Anwesenheiten ist ein Fehler aufgetreten. Die Details geben weitere Auskunft über die Ursache der Fehlermeldung.", MsgButtons.OK, MsgIcons.Warning, MsgResult.None, (Exception)x);
                }
                else
                {
                    Msg.Show("Fehlzeiten", "Erfolgreiche Übernahme", "Die Fehltage wurden aus den Anwesenheiten bei den jeweiligen Tn eingetragen.", MsgButtons.OK, MsgIcons.Info, MsgResult.OK);
                }
            },
            e.Parameter);
    }

    private void AwCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        // Requires a list header with an order, at least one row, and no work in progress, so a
        // second run cannot start while one is busy.
        e.CanExecute = ViewModel?.DbEntry?.AuftragID != null && ViewModel?.Einträge != null && ViewModel.Einträge.Any() && !ViewModel.IsBusy;
    }
    #endregion
    #region Edit
    private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        // Opens the edit page in Edit mode for the single selected entry, using its database ID.
        MainWindow.PageManager.OpenPage(typeof(ReisekostenBearbeitenPage), [ViewModel.SelectedEntry.DbEntry.ID, ReisekostenBearbeitenPage.PageEditModes.Edit], $"Reisekosten von {ViewModel.SelectedEntry.Name}");
    }
    private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        // Needs a selected entry with a DbEntry and a non-null TeilnehmerID.
        e.CanExecute = ViewModel?.SelectedEntry?.DbEntry != null && ViewModel?.SelectedEntry?.TeilnehmerID != null;
    }
    #endregion
    #region Delete
    private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        // Only Yes deletes; No, Cancel and closing the dialog (default No) leave everything as it
        // is.
        var res = Msg.Show("Kosten löschen", "Kosten löschen", "Wollen Sie die ausgewählten Kosten wirklich löschen?", MsgButtons.YesNoCancel, MsgIcons.Question, MsgResult.No);
        if (res == MsgResult.Yes)
        {
            foreach (var item in ViewModel.SelectedItems)
            {
                var entry = item as ReisekostenTnPageItemViewModel;
                // Soft delete: the row stays in the database with the flag, the acronym of the
                // current user and the time. The load query skips Geloescht rows, so they do not
                // come back on reload.
                entry.DbEntry.TechDaten.Geloescht = true;
                entry.DbEntry.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
                entry.DbEntry.TechDaten.GeloeschtDatum = DateTime.Now;
            }

            // If the save fails, the flagged rows stay visible in the grid.
            if (base.SavePage(false))
            {
                // Copied into an array first, so that removals from Einträge, which may change
                // SelectedItems, happen while iterating the copy and not the live selection.
                var Temp = ViewModel.SelectedItems.ToArray();
                foreach (var item in Temp)
                {
                    var entry = item as ReisekostenTnPageItemViewModel;
                    ViewModel.Einträge.Remove(entry);
                }
            }
        }
    }
    private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        // Enabled for one or more selected rows; a null selection counts as none.
        e.CanExecute = ViewModel?.SelectedItems?.Any() ?? false;
    }
    #endregion
    #region Duplicate
    /// <summary>
    /// Builds the picker parameters like AddCommandExecuted. Without an order, though, it passes
    /// the PersonIDs of all current rows. It always opens the participant picker, whatever the
    /// person filter says. Each picked person gets a copy of the selected row, with its totals,
    /// working days, remarks, absence days and positions, and each copy is saved on its own.
    /// </summary>
    private void DupeCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        int? AuftragID = null;
        string suffix;
        object[] parameters;

        lock (dbLock)
        {
            AuftragID = db.Fahrkostenlisten.Where(x => x.ID == ViewModel.KostenListeID).Select(x => x.AuftragID).Single();
        }

        if (AuftragID != null)
        {
            var TnListIds = ViewModel.Einträge.Where(x => x.DbEntry.TeilnahmeverlaufID != null).Select(x => x.DbEntry.TeilnahmeverlaufID.Value).ToList();

            suffix = "(die Liste entspricht der zugrundeliegenden Maßnahme)";
            parameters = [AuftragID.Value, TnListIds];
        }
        else
        {
            // Without an order, the only parameter is the array of PersonIDs already on the list.
            var TnvIds = ViewModel.Einträge.Select(d => d.DbEntry.PersonID).ToArray();
            suffix = "(die Liste entspricht den Einstellungen im Personenfilter)";
            parameters = [TnvIds];
        }

        Dialog.ShowSelectDialog<IEnumerable<TeilnehmerPage.TeilnehmerAnschrift>>(typeof(TeilnehmerPage), $"Tn auswählen {suffix}", (TnAnschriften) =>
        {
            // Read when the dialog returns, so the source is the row selected at that moment, not
            // at the moment the command ran.
            var src = ViewModel.SelectedEntry.DbEntry;

            if (TnAnschriften.Count() > 0)
            {
                foreach (var TnAnschrift in TnAnschriften)
                {
                    var newEntry = new ReisekostenTnPageItemViewModel()
                    {
                        DbEntry = new FahrkostenlistenTn
                        {
                            PersonID = TnAnschrift.ID,
                            TeilnahmeverlaufID = TnAnschrift.TvID,
                            AnzahlArbeitstage = src.AnzahlArbeitstage,
                            Bemerkungen = src.Bemerkungen,
                            FahrkostenlisteID = ViewModel.KostenListeID,
                            FehlzeitBegründung = src.FehlzeitBegründung,
                            GesamtFahrkosten = src.GesamtFahrkosten,
                            Gesamtsumme = src.Gesamtsumme,
                            GesamtVerpflKosten = src.GesamtVerpflKosten,
                            Zeitraum = src.Zeitraum,
                        },
                        AuftragID = TnAnschrift.AuftragID,
                    };

                    // Loads the absence and position collections of the source before copying;
                    // this repeats for each picked person.
                    db.LoadProperty(src, nameof(FahrkostenlistenTn.Fehlzeiten));
                    db.LoadProperty(src, nameof(FahrkostenlistenTn.Positionen));

                    // Only Schlüssel and Tag are copied; the new child rows get their keys when
                    // saved.
                    foreach (var item in src.Fehlzeiten)
                    {
                        newEntry.DbEntry.Fehlzeiten.Add(new FahrkostenlistenTnFehlzeiten()
                        {
                            Schlüssel = item.Schlüssel,
                            Tag = item.Tag,
                        });
                    }

                    // Reihenfolge is copied too, so the copied positions keep the order of the
                    // source.
                    foreach (var item in src.Positionen)
                    {
                        newEntry.DbEntry.Positionen.Add(new FahrkostenlistenTnPositionen()
                        {
                            Anzahl = item.Anzahl,
                            Art = item.Art,
                            Beförderungsmittel = item.Beförderungsmittel,
                            Bemerkungen = item.Bemerkungen,
                            Bezeichnung = item.Bezeichnung,
                            Einzelpreis = item.Einzelpreis,
                            Gesamtpreis = item.Gesamtpreis,
                            Reihenfolge = item.Reihenfolge,
                            Zeitraum = item.Zeitraum,
                        });
                    }

                    db.FahrkostenlistenTn.Add(newEntry.DbEntry);

                    if (SavePage(false))
                    {
                        ViewModel.Einträge.Add(newEntry);

                        // As in SelectTn, the edit page only opens when exactly one person was
                        // picked.
                        if (TnAnschriften.Count() == 1)
                        {
                            ViewModel.SelectedEntry = newEntry;

                            MainWindow.PageManager.OpenPage(typeof(ReisekostenBearbeitenPage), [ViewModel.SelectedEntry.DbEntry.ID, ReisekostenBearbeitenPage.PageEditModes.Add], $"Reisekosten von {ViewModel.SelectedEntry.Name}");
                        }
                    }
                }
            }
        }, parameters);
    }

    private void DupeCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        // Needs only a selected row.
        e.CanExecute = ViewModel?.SelectedEntry != null;
    }
    #endregion
    #endregion
    #region ActionMenu
    protected override void ActivateActionMenu()
    {
        // The close-and-save item comes first, followed by the row commands.
        AddMenuItem(this.CloseAndSaveActionMenu, "Schließen", BasePageCore.Icons.Tick, false, BasePageCore.IconColors.Standard, BasePageCore.IconColors.SchließenEbene);

        AddMenuItem(AddCommand, "Kosten hinzufügen", BasePageCore.Icons.Add, true);
        AddMenuItem(EditCommand, "Zeile bearbeiten", BasePageCore.Icons.Edit, false, BasePageCore.IconColors.Information);
        AddMenuItem(DelCommand, "Zeile(n) löschen", BasePageCore.Icons.Delete, false, BasePageCore.IconColors.Warning);

        // The absence item carries an extra "ADD" string, the token AwCommandExecuted searches its
        // parameter for.
        AddMenuItem(AwCommand, "ADD", "Fehltage aus den Anwesenheiten holen.", BasePageCore.Icons.Clock, true);
    }
    #endregion
    #region Data
    /// <summary>
    /// Runs before the worker starts. It empties the grid and the static FehlzeitartenDict, which
    /// all item view models share, so no stale rows or cached absence types survive a reload.
    /// Returning true lets the load go on.
    /// </summary>
    protected override bool LoadDataAsyncBegin(object Argument)
    {
        ViewModel.SetBusy("Daten werden vom Server abgerufen...");

        ViewModel.Einträge.Clear();
        ReisekostenTnPageItemViewModel.FehlzeitartenDict.Clear();
        return true;
    }
    /// <summary>
    /// RenewContext(worker) runs before any query. Batch sizes double before each query while below
    /// 1000: 100, 200, 400, 800, 1600, then 1600 each time. The loop stops when a batch returns
    /// fewer rows than requested. Example with 250 rows: skip 0 take 100 gives 100, then skip 100
    /// take 200 gives 150, and the loop stops. With exactly 300 rows, a third query (take 400)
    /// returns 0. Cancellation is checked before each query and before each item. The rows are
    /// delivered only through PartialdataLoaded; the return value is always null.
    /// </summary>
    protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref Boolean Close)
    {
        RenewContext(worker);

        lock (dbLock)
        {
            PartialdataLoaded(db.Fahrkostenlisten.Single(x => x.ID == ViewModel.KostenListeID), 1);
        }

        int take = 50;
        int size = 0;
        int page = 0;
        do
        {
            if (take < 1000)
            {
                take *= 2;
            }

            ReisekostenTnPageItemViewModel[] data;
            lock (dbLock)
            {
                if (worker.CancellationPending)
                {
                    return null;
                }

                // Sorting by surname and then by ID gives a stable total order, so Skip/Take
                // batches neither overlap nor leave gaps between queries.
                data = db.FahrkostenlistenTn
                                        .Where(x => (x.FahrkostenlisteID == ViewModel.KostenListeID) && (x.TechDaten.Geloescht == false))
                                        .OrderBy(x => x.Teilnahmeverlauf.Teilnehmer.Name.Nachname)
                                        .ThenBy(x => x.ID)
                                        .Skip(page)
                                        .Take(take)
                                        .Select(x => new ReisekostenTnPageItemViewModel
                                        {
                                            DbEntry = x,
                                            AuftragID = x.Teilnahmeverlauf.AuftragID,
                                        })
                                        .ToArray();
            }

            foreach (var item in data)
            {
                if (worker.CancellationPending)
                {
                    return null;
                }

                PartialdataLoaded(item, 0);
            }

            size = data.Count();
            page += size;
        } while (size == take);

        return null;
    }

    /// <summary>
    /// The "percentage" is a marker, not progress: 0 carries a row, 1 carries the list header. Any
    /// other value is ignored.
    /// </summary>
    protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
    {
        switch (PercentageLoaded)
        {
            case 0:
                ViewModel.Einträge.Add(PartialLoadedData as ReisekostenTnPageItemViewModel);
                break;
            case 1:
                ViewModel.DbEntry = PartialLoadedData as Fahrkostenlisten;
                break;
        }
    }

    /// <summary>
    /// The busy state is cleared after success, after cancellation, and after an error when the
    /// user picks Cancel. Every path that is reached returns true.
    /// </summary>
    protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
    {
        if (Exception != null)
        {
            switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.RetryCancel, MsgIcons.Warning, MsgResult.Cancel, Exception))
            {
                case MsgResult.Cancel:
                    ViewModel.ClearBusy();
                    break;
                    return false;
            }
        }
        else
        {
            if (Canceled)
            {
                ViewModel.ClearBusy();
            }
            else
            {
                ViewModel.ClearBusy();
            }
        }
        return true;
    }

    /// <summary>
    /// Loops until a save succeeds or the user ends it. With Cancel set, SaveChanges is skipped but
    /// the busy state is still cleared, and the method returns true.
    /// </summary>
    protected override bool SaveData(bool Cancel, bool Closing = false)
    {
        while (true)
        {
            ViewModel.SetBusy(Strings.BusySaveData);

            try
            {
                if (!Cancel)
                {
                    lock (dbLock)
                    {
                        // Am Ende der Datenverarbeitung (Einfügen, Ändern, Löschen etc.) immer SaveChanges aufrufen!
                        // Impementierungsdetail: Obwohl die verschiedenen Änderungen auf UI ebene zunächst im Cache vom DBContext gesichert werden,
                        // (Concurrent Lists), wird im Gegensatz zu SaveChangesAsync() hier im UI Thread gearbeitet, womit das UI für die Dauer 
                        // der Speicherung blockiert ist.
                        db.SaveChanges(); // Synchron! Beispiel für das "Warten" auf den Abschluss der Speicherung, jetzt aus dem UI Thread heraus!
                    }
                }

                ViewModel.ClearBusy();
                break;
            }
            catch (Exception ex)
            {
                ViewModel.ClearBusy();
                // Ignore returns true even though nothing was saved, a Cancel result returns
                // false, and any other answer, such as Retry, repeats the save attempt.
                switch (Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte, Priletra.life.Resources.Strings.SaveErrorMessageTitle,
                                    Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.AbortRetryIgnore, MsgIcons.Warning, MsgResult.Cancel, ex))
                {
                    case MsgResult.Ignore:
                        return true;

                    case MsgResult.Cancel:
                        return false;

                    default:
                        continue;
                }
            }
        }

        // Reached only through the break after a successful or skipped save.
        return true;
    }
    #endregion
}
