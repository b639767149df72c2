/*
 * Shows and edits the medication list of the current participant (TnData.ID) in a WPF page.
 * Loading runs on a background worker. It first pages two lookup lists into Categories and
 * Responsibilities, then the participant's non-deleted MedDatMedikation entries, and hands each
 * row to LoadDataAsyncPartial, which routes it by its channel number. The add, edit and delete
 * commands work on ViewModel.SelectedItem through the EditWindow dialog, whose OK and close
 * handlers either save through SavePage or detach and roll back the pending changes. Deleting only
 * marks entries as deleted in TechDaten, and printing flattens the filtered grid rows into
 * printmedikament records with doctor and placement data via PrintDo.
 */
using Raldero.Components.Dialogs;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using System.Windows;
using System.Windows.Input;
using Priletra.life.Identity;
using Priletra.life.Resources;
using Strings = Priletra.life.Resources.Strings;
using Raldero.Components.AutoComplete.ViewModels;
using System.Collections.ObjectModel;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using seltania.controlsWPF;

namespace Priletra.life
{
  public partial class MedikationPage : BasePage {
    /// <summary>
    /// Lookup rows from the first shallow query (channel 1). Each MedikationViewModel receives them
    /// filtered to EntryCategories, so they must be loaded before any entry is created.
    /// </summary>
    ObservableCollection<object> Categories = new ObservableCollection<object>();
    /// <summary>
    /// Rows from QueryZuständigkeitenSmall (channel 2), passed as this same collection instance to
    /// each MedikationViewModel.
    /// </summary>
    ObservableCollection<object> Responsibilities = new ObservableCollection<object>();
    /// <summary>
    /// Taken from the page resources in the constructor; all commands and dialog handlers read and
    /// set the selection through it.
    /// </summary>
    MedikationPageViewModel ViewModel;

    public MedikationPage()
    {
      InitializeComponent();
      EditWindow.OkButtonClicked += EditWindow_OkButtonClicked;
      EditWindow.CloseButtonClicked += EditWindow_CloseButtonClicked;
      // The lookup follows InitializeComponent, after which the page's XAML resources are
      // available.
      ViewModel = (MedikationPageViewModel)FindResource("ViewModel");
    }

    #region Rights

    /// <summary>
    /// Both overloads ignore their arguments and return TeilnehmerBezogen, so rights for this page
    /// are always bound to a participant.
    /// </summary>
    public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
    {
      return Raldero.Types.Enums.PageRightZuständigkeitart.TeilnehmerBezogen;
    }

    public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
    {
      return Raldero.Types.Enums.PageRightZuständigkeitart.TeilnehmerBezogen;
    }

    #endregion

    #region ActionMenu

    /// <summary>
    /// Registers the close action and the three entry commands; each command's CanExecute handler
    /// decides when its menu item is usable.
    /// </summary>
    protected override void ActivateActionMenu(){
      AddMenuItem(CloseAndSaveActionMenu, Strings.iconClosePage, Priletra.Navigator.BasePageCore.Icons.close, false);
      
      AddMenuItem(AddEntryCommand, Strings.itemADDMedikation, Priletra.Navigator.BasePageCore.Icons.add);
      AddMenuItem(EditEntryCommand, Strings.itemEditMedikation, Priletra.Navigator.BasePageCore.Icons.edit, false, Priletra.Navigator.BasePageCore.IconColors.appIconsEdit);
      AddMenuItem(DeleteEntryCommand, Strings.itemDeleteMedikation, Priletra.Navigator.BasePageCore.Icons.Loeschen, false, Priletra.Navigator.BasePageCore.IconColors.waring);
    }    

    /// <summary>
    /// The command name packs three pipe-separated parts; the edit and delete commands follow the
    /// same pattern.
    /// </summary>
    public static RoutedCommand AddEntryCommand = new RoutedCommand("Medikation_ADD|Medikation hinzufügen|Gestattet das Hinzufügen einer Medikation", typeof(MedikationPage));

    private void AddEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) {
      // Blocks a second add while the dialog is editing, because adding would replace SelectedItem
      // with another pending entity.
      e.CanExecute = EditWindow != null && !EditWindow.InEditMode;
    }

    /// <summary>
    /// The entity is registered with the context at once, so the save after OK writes it; if the
    /// dialog is closed instead, EditWindow_CloseButtonClicked detaches it again.
    /// </summary>
    private void AddEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e) {
      var medi = new MedDatMedikation();
      // The participant's MedDat parent is looked up. If none exists, a new one is created and
      // added so the entry always has a parent.
      var medDat = db.MedDat.OfType<MedDat>().Where(MedDat => MedDat.PersonId == TnData.ID).SingleOrDefaultSafe();
      if (medDat == null) {
        medDat = new MedDat { PersonId = TnData.ID };
        db.MedDat.Add(medDat);
      }
      medi.MedDat = medDat;

      db.EntryBase.Add(medi);

      // The new view model becomes the selection but is not yet in MedikationEntries; the OK
      // handler adds it only after a successful save.
      ViewModel.SelectedItem = new MedikationViewModel(medi, Categories.OfType<EntryCategories>(), Responsibilities);
      EditWindow.Show(EditDialogWindow.EditModes.New);
    }

    public static RoutedCommand EditEntryCommand = new RoutedCommand("Medikation_EDIT|Medikation bearbeiten|Gestattet das Bearbeiten einer Medikation", typeof(MedikationPage));

    private void EditEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) {
      // Edit and delete both need a selection, since the dialog and the delete loop work on the
      // selected items.
      e.CanExecute = ViewModel != null && ViewModel.SelectedItem != null;
    }

    private void EditEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e) {
      EditWindow.Show(EditDialogWindow.EditModes.Edit);
    }

    public static RoutedCommand DeleteEntryCommand = new RoutedCommand("Medikation_DEL|Medikation löschen|Gestattet das Löschen einer Medikation", typeof(MedikationPage));

    private void DeleteEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) {
      e.CanExecute = ViewModel != null && ViewModel.SelectedItem != null;
    }

    /// <summary>
    /// Asks for confirmation with a warning dialog that defaults to Cancel; only OK continues to
    /// the soft delete.
    /// </summary>
    private void DeleteEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e) {
      MsgResult result = Msg.Show("Medikation löschen", "Einträge aus dem Medikationsblatt löschen",
        "Sie haben eine Medikation oder mehrere Medikationen zum Löschen markiert. Es wird empfohlen statt eine Medikation zu löschen, das Absetzungsdatum des Medikaments einzutragen. Wollen Sie die ausgewählte(n) Medikation(en) wirklich löschen?",
        new MsgCustomButtons { MsgButtons = MsgButtons.OKCancel, Button1Content = "Medikation(en) löschen", Button2Content = "Abbrechen" },
        MsgIcons.Warning, MsgResult.Cancel, null);

      if (result == MsgResult.OK) {
        // ToList copies the selection first, because removing rows from MedikationEntries can
        // change SelectedItems while it is being enumerated.
        foreach (var entry in ViewModel.SelectedItems.OfType<MedikationViewModel>().ToList()) {
          var tech = entry.TechDaten;
          // Entries are marked deleted and stamped with time and user instead of being removed.
          // The load query filters on Geloescht, so they do not come back.
          tech.Geloescht = true;
          tech.GeloeschtDatum = DateTime.Now;
          tech.GeloeschtUser = MainModule.ActUser.Acronym;
          ViewModel.MedikationEntries.Remove(entry);
        }

        // The list is reloaded only if the save succeeded.
        if (SavePage(false)) RefreshData();
      }
    }

    #endregion ActionMenu

    #region EditWindow

    /// <summary>
    /// If the save fails, the dialog stays open so the user can correct the entry or try again.
    /// </summary>
    private void EditWindow_OkButtonClicked(object sender, EditDialogWindow e) {
      if (SavePage(false)) {
        EditWindow.Close();
        if (EditWindow.EditMode == EditDialogWindow.EditModes.New) {
          // New entries join the visible list only now that they are saved; edited ones just
          // re-read their values from the entity.
          ViewModel.MedikationEntries.Add(ViewModel.SelectedItem);
        }
        else {
          ViewModel.SelectedItem.Refresh();
        }
      }
    }
    /// <summary>
    /// Does nothing when the dialog has no bound entry.
    /// </summary>
    private void EditWindow_CloseButtonClicked(object sender, EditDialogWindow e) {
      if (EditWindow.DataContext != null) {
        EditWindow.Close();
        if (EditWindow.EditMode == EditDialogWindow.EditModes.New) {
          var newMedDat = ViewModel.SelectedItem.DbEntry.MedDat;
          // Detaching drops the pending insert, so a later save does not write the abandoned
          // entry.
          db.Detach(ViewModel.SelectedItem.DbEntry);
          // A MedDat created together with the entry is not written either.
          if (newMedDat != null && db.GetState(newMedDat) == EntityState.Added) db.Detach(newMedDat);
          ViewModel.SelectedItem = null;
        }
        else {
          // For an existing entry, the unsaved edits are rolled back on the entity and the view
          // model is reloaded from it.
          db.RejectChanges((CommonEntityBase)ViewModel.SelectedItem.DbEntry);
          ViewModel.SelectedItem.Refresh();
        }
      }
    }

    #endregion EditWindow

    #region LoadData

    /// <summary>Provides the loading process of the page's data</summary>
    protected override bool LoadDataAsyncBegin(object Argument) {
      // All three collections are cleared before the worker starts, because LoadDataAsyncPartial
      // only appends.
      ViewModel.SetBusy("Medikationen werden abgerufen...");
      ViewModel.MedikationEntries.Clear();
      Responsibilities.Clear();
      Categories.Clear();

      return true;
    }

    protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close) {
      RenewContext(worker);

      // The page size starts at 50 and is doubled before each query while below 1000. This gives
      // batches of 100, 200, 400 and 800, then 1600 for every later batch.
      int takecount = 50, count = 0, totalcount = 0;


      // Element i-1 of this array is loaded under channel i, which leaves channel 0 for medication
      // entries: the first query fills Categories and the second fills Responsibilities.
      Func<QlDataContext, int, IEnumerable<object>>[] dataquerys = new[] {
        // [0] 
        MainModule.Queries.QueryMarkierungenForMedikationPage,
        // [1] 
        MainModule.Queries.QueryZuständigkeitenSmall
      };

      // shallow loading
      for (var i = 1; i <= dataquerys.Length; i++) {
        while (true) {
          if (takecount < 1000) takecount *= 2;
          IEnumerable<object> data;
          // The shared context is locked for each query; SaveData and PrintDo lock the same
          // object.
          lock (db) {
            data = dataquerys[i-1](db, IdentityManager.ClientId).Skip(totalcount).Take(takecount).ToArray();
          }
          foreach (var entry in data) {
            // A pending cancellation ends the whole load here with a null result.
            if (worker.CancellationPending) return null;
            PartialdataLoaded(entry, i);
          }
          count = data.Count();
          totalcount += count;
          // A batch shorter than the page size means the source is exhausted. An exactly full
          // batch causes one more query, which may return nothing.
          if (count != takecount) break;
        }
        // Paging state is reset so the next query starts at offset 0 with size 50 again.
        takecount = 50;
        count = 0;
        totalcount = 0;
      }

      // deep loading
      while (true) {
        if (takecount < 1000) takecount *= 2;
        IEnumerable<MedDatMedikation> data;
        lock (db) {
          // Loads only non-deleted entries of this participant, with their Categories, ordered by
          // ID so that successive Skip/Take pages do not overlap or skip rows.
          data = db.EntryBase.OfType<MedDatMedikation>().Include("Categories")
            .Where((MedDatMedikation Medi) => !Medi.TechDaten.Geloescht && Medi.MedDatTeilnehmerID == TnData.ID)
            .OrderBy((MedDatMedikation Medi) => Medi.ID)
            .Skip(totalcount).Take(takecount).ToArraySafe();
        }
        foreach (var entry in data) {
          if (worker.CancellationPending) break;
          PartialdataLoaded(entry, 0);
        }
        count = data.Count();
        totalcount += count;
        if (count != takecount) break;
      }
      return null;
    }

    /// <summary>
    /// PercentageLoaded carries the channel number given to PartialdataLoaded, not a percentage: 0
    /// is an entry, 1 a category, 2 a responsibility, and other values are ignored.
    /// </summary>
    protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded) {
      if (PercentageLoaded == 0) {
        ViewModel.MedikationEntries.Add(new MedikationViewModel(
          (MedDatMedikation)PartialLoadedData, 
          Categories.OfType<EntryCategories>(), 
          Responsibilities));
      }
      else if (PercentageLoaded == 1) {
        Categories.Add(PartialLoadedData);
      }
      else if (PercentageLoaded == 2) {
        Responsibilities.Add(PartialLoadedData);
      }
    }

    /// <summary>
    /// After an error the user picks Cancel, which clears the busy state, or Retry, which returns
    /// false. A canceled load without an error leaves the busy state as it is, and every other path
    /// returns true.
    /// </summary>
    protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled) {
      if (Exception != null) {
        switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.CancelRetry, MsgIcons.Error, MsgResult.Cancel, Exception)) {
          case MsgResult.Cancel:
            ViewModel.ClearBusy();
            break;
          case MsgResult.Retry:
            return false;
        }
      }
      else if (!Canceled) {
        ViewModel.ClearBusy();
      }

      return true;
    } 

    #endregion LoadData

    #region SaveData

    /// <summary> Speichert alle Änderungen der Seite in die Datenbank </summary>
    protected override bool SaveData(bool Cancel, bool Closing = false) {
      // The loop repeats only when Retry is chosen in the error dialog; Ignore reports success and
      // Cancel reports failure.
      while (true) {
        ViewModel.SetBusy(Strings.BusySaveData);
        try {
          // With Cancel set nothing is written, but the method still clears the busy state and
          // returns true.
          if (!Cancel) {
            lock (db) {
              var entry = (MedDatMedikation)EditWindow.DataContext;
              // Only a changed entry in the dialog gets the change stamp. The stamp is set before
              // DetectChanges and SaveData, so it is written in the same save.
              if (entry != null && db.GetState(entry) != Microsoft.EntityFrameworkCore.EntityState.Unchanged) {
                entry.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
                entry.TechDaten.GeaendertDatum = DateTime.Now;
              }
              db.DetectChanges();
              db.FixRemovedEntryBaseCategoryLinks();
              db.FixHandlungsbedarfe();
              db.SaveData();
            }
          }
          ViewModel.ClearBusy();
          return true;
        }
        catch (Exception ex) {
          ViewModel.ClearBusy();
          switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Cancel, ex)) {
            case MsgResult.Ignore: return true;
            case MsgResult.Cancel: return false;
          }
        }
      }
    } 

    #endregion SaveData  

    /// <summary>
    /// Fixed message for the page while an entry is still open in the dialog.
    /// </summary>
    public override string InEditModeText {
      get
      {
        return "Medikation wird noch bearbeitet";
      }
    }



    /// <summary>
    /// Flat records for the medication report, filled by PrintDo: printmedikament holds one
    /// medication row, with each doctor as a printArzt holding name, company name and main address.
    /// </summary>
    public class printAdresse {
      public AdressenType Anschrift { get; set; }
      public KommunikationType Kommunikation { get; set; }
    }

    public class printArzt {
      public NameType Name { get; set; }
      public FirmennameType Firmenname { get; set; }
      public printAdresse Adresse { get; set; }
    }

    public class printmedikament {
      public long ID { get; set; }
      public string Medikament { get; set; }
      public bool Depotpraeparat { get; set; }
      public string Darreichungsform { get; set; }
      public DateTime? VerordnetAm { get; set; }
      public printArzt VerordnungArzt { get; set; }
      public string DosisF { get; set; }
      public string DosisM { get; set; }
      public string DosisA { get; set; }
      public string DosisN { get; set; }
      public string Bemerkungen { get; set; }
      public string Bedarfsmedikation { get; set; }
      public DateTime? AbsetzungAm { get; set; }
      public printArzt AbsetzungArzt { get; set; }
      public bool IstAbgesetzt { get; set; }
    }

    /// <summary>
    /// Print takes the rows currently left by the grid filter, not the whole list.
    /// </summary>
    public override void Print(bool Preview, bool Design) {
      // ToArray only after selection, because otherwise a problem can occur when an existing entry has been modified
      IEnumerable<MedDatMedikation> data = Grid.GetFilteredRows().OfType<MedikationViewModel>().Select(x=>x.DbEntry).ToArray();

      var middle = PrintDo(data, db, TnData.ID);

      var data2 = (List<printmedikament>)middle[0];
      var np = (EntityDataProvider.NavigationProperties)middle[1];
      var navBindProperties = (Dictionary<string, object>)middle[2];


      // While the dialog shows an entry, only the row with that entry's ID is printed; otherwise
      // all filtered rows are printed.
      if (EditWindow.IsWindowOpen && EditWindow.DataContext != null) {
        var data3 = data2.Where(a => a.ID == ((MedDatMedikation)EditWindow.DataContext).ID).ToList();
        Print(Raldero.Types.Enums.PrintDocument.Medikation, data3, np, navBindProperties, Preview, Design);
      }
      else Print(Raldero.Types.Enums.PrintDocument.Medikation, data2, np, navBindProperties, Preview, Design);
    }


    /// <summary>
    /// Returns three elements in a fixed order: the print rows, the navigation tree rooted at
    /// "Medikation", and the placement values keyed by binding path. Print casts them back in that
    /// order.
    /// </summary>
    public static object[] PrintDo(IEnumerable<MedDatMedikation> Data, QlDataContext db, int TnID) {
      EntityDataProvider.NavigationProperties np = new EntityDataProvider.NavigationProperties("Medikation");

      // Declares the nested objects the report can bind into, matching the printArzt.Adresse chain
      // for both doctors.
      np.Add("VerordnungArzt").Add("Adresse");
      np.Add("AbsetzungArzt").Add("Adresse");

      var navBindProperties = new Dictionary<string, object>();

      var data2 = new List<printmedikament>();
      // Each medication runs two contact queries. A doctor is the non-deleted contact whose ID
      // equals the stored address ID, together with its first non-deleted main address, and stays
      // null if nothing matches.
      foreach (var TempMed in Data) {
        data2.Add(new printmedikament {
          AbsetzungAm = TempMed.AbsetzungAm,
          IstAbgesetzt = TempMed.AbsetzungAm.HasValue,
          Bedarfsmedikation = TempMed.Bedarfsmedikation ? "Ja" : "Nein",
          Bemerkungen = TempMed.Bemerkungen,
          Darreichungsform = TempMed.Darreichungsform,
          Depotpraeparat = TempMed.Depotpraeparat,
          DosisA = TempMed.DosisA,
          DosisF = TempMed.DosisF,
          DosisM = TempMed.DosisM,
          DosisN = TempMed.DosisN,
          ID = TempMed.ID,
          Medikament = TempMed.Medikament,
          VerordnetAm = TempMed.VerordnetAm,
          VerordnungArzt = (from k in db.FirmenBase.OfType<Kontakte>()
                            where
                              (!k.TechDaten.Geloescht &&
                               TempMed.VerordnungArztAdressID == (int?)k.ID)
                            select new printArzt {
                              Name = k.Name,
                              Firmenname = k.Firmenname,
                              Adresse = (from a in k.Adressen
                                         where (!a.TechDaten.Geloescht && a.IstHauptanschrift)
                                         select 
                                          new printAdresse {
                                            Anschrift = a.Anschrift,
                                            Kommunikation = a.Kommunikation
                                          }
                                         ).FirstOrDefault()
                            }).FirstOrDefaultSafe(),
          AbsetzungArzt = (from k in db.FirmenBase.OfType<Kontakte>()
                           where
                             (!k.TechDaten.Geloescht &&
                               TempMed.AbsetzungArztAdressID == (int?)k.ID)
                           select new printArzt {
                             Name = k.Name,
                             Firmenname = k.Firmenname,
                             Adresse = (from a in k.Adressen
                                        where (!a.TechDaten.Geloescht && a.IstHauptanschrift)
                                        select  new printAdresse {
                                          Anschrift = a.Anschrift,
                                          Kommunikation = a.Kommunikation
                                        }
                                       ).FirstOrDefault()
                           }).FirstOrDefaultSafe()
        });
      }
      lock (db) {
        // Placement data of the participant; at most one row is expected.
        var Unterbringung = (from x in db.TeilnehmerInfos
                             where x.TeilnehmerID == TnID
                             select
                             new {
                               x.UnterbringungEinheit,
                               x.UnterbringungGruppenleiter,
                               x.UnterbringungHaus,
                               Anzeigename = x.Unterbringungseinrichtung.Anzeigename,
                               x.Unterbringungsform,
                               x.UnterbringungZimmer,
                              }
                             ).SingleOrDefaultSafe();
        // The same five keys are added on both branches, with empty strings when no placement row
        // exists, so the report bindings resolve in either case.
        if (Unterbringung != null) {
          navBindProperties.Add("Unterbringung.Einheit", Unterbringung.UnterbringungEinheit);
          navBindProperties.Add("Unterbringung.Gruppenleiter", Unterbringung.UnterbringungGruppenleiter);
          navBindProperties.Add("Unterbringung.Haus", Unterbringung.UnterbringungHaus);
          navBindProperties.Add("Unterbringung.Einrichtung", Unterbringung.Anzeigename);
          navBindProperties.Add("Unterbringung.Zimmer", Unterbringung.UnterbringungZimmer);
        }
        else {
          navBindProperties.Add("Unterbringung.Einheit", "");
          navBindProperties.Add("Unterbringung.Gruppenleiter", "");
          navBindProperties.Add("Unterbringung.Haus", "");
          navBindProperties.Add("Unterbringung.Einrichtung", "");
          navBindProperties.Add("Unterbringung.Zimmer", "");
        }
      }

      return new object[] { data2, np, navBindProperties };

    }
  }
}
