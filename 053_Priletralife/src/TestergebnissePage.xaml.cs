/*
 * Shows a participant's test results in a grid and lets the user add, edit, soft-delete, print and
 * transfer them. A background loader fills the page in phases: categories first, then
 * responsibilities, then result records, which are wrapped in TestergebnisViewModel objects. Add
 * and edit share one dialog whose DataContext is a view model. Closing that dialog in edit mode
 * rolls the entity back in the db context. Transfer builds a progress-entry text from the selected
 * result and opens a second dialog after a rights check, and SaveData pushes all context changes
 * to the database under a lock.
 */
using seltania.controlsWPF;
using Priletra.life.data.EntityClasses;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;

namespace Priletra.life
{
  /// <summary>
  /// Interaktionslogik für TestergebnissePage.xaml
  /// </summary>
  public partial class TestergebnissePage : BasePage
  {
    #region Kommandos
    /// <summary>Command für das Hinzufügen eines Eintrags in die Tabelle</summary>
    public static RoutedCommand AddEntryCommand = new RoutedCommand("Entry_ADD|Testergebnis hinzufügen|Ermöglicht das hinzufügen eines Testergebnisses.", typeof(TestergebnissePage));

    /// <summary>Command für das Bearbeiten eines Eintrags in der Tabelle</summary>
    public static RoutedCommand EditEntryCommand = new RoutedCommand("Entry_EDIT|Testergebnis bearbeiten|Ermöglicht das Bearbeiten eines Testergebnisses.", typeof(TestergebnissePage));

    /// <summary>Command für das Löschen eines Eintrags in der Tabelle</summary>
    public static RoutedCommand DeleteEntryCommand = new RoutedCommand("Entry_DEL|Testergebnis löschen|Ermöglicht das Löschen eines Testergebnisses.", typeof(TestergebnissePage));

    /// <summary>Command für das kopieren eines Eintrags</summary>
    public static RoutedCommand CopyEntryCommand = new RoutedCommand("Entry_COPY|Testergebnis kopieren|Übernimmt das Testergebnis in die Dokumentation anderer Tn.", typeof(TestergebnissePage));

    /// <summary>Command für das Bearbeiten eines Eintrags in die Verlaufsdokumentation</summary>
    public static RoutedCommand ÜbernahmeEntryCommand = new RoutedCommand("Entry_Übernahme|Testergebnis übernehmen|Ermöglicht die übernahme in die Verlaufs- und Erfolgskontrolle.", typeof(TestergebnissePage));

    #endregion Kommandos

    #region Felder


    /// <summary>
    /// Source of the "ErgebnisseVS" view. Items are added only in LoadDataAsyncPartial and removed
    /// on delete. Categories and Responsibilities hold the loader's objects as they arrive, so
    /// their element type is object; view models get only the EntryCategories items, through
    /// OfType.
    /// </summary>
    private readonly ObservableCollection<TestergebnisViewModel> ErgebnisListe = new ObservableCollection<TestergebnisViewModel>();
    private readonly ObservableCollection<string> ErgebnisKategorieListe = new ObservableCollection<string>();
    private readonly ObservableCollection<object> Categories = new ObservableCollection<object>();
    private readonly ObservableCollection<object> Responsibilities = new ObservableCollection<object>();

    /// <summary>
    /// Taken from the XAML resources in the constructor and given db and ÜbernahmeWindow there. Its
    /// SelectedEntry holds the pending transfer entry between the transfer command and the close of
    /// the transfer dialog.
    /// </summary>
    private readonly EintragÜbernahmeViewModel ÜbernahmeViewModel;

    #endregion Felder

    #region Konstruktor

    public TestergebnissePage()
    {
      InitializeComponent();
      // The dialog fields come from the XAML, so these subscriptions must follow
      // InitializeComponent.
      ÜbernahmeWindow.OkButtonClicked += new EditDialogWindow.OkButtonClickedEventHandler(ÜbernahmeWindow_OkButtonClicked);
      EditWindow.OkButtonClicked += new EditDialogWindow.OkButtonClickedEventHandler(EditWindow_OkButtonClicked);
      EditWindow.CloseButtonClicked += new EditDialogWindow.CloseButtonClickedEventHandler(EditWindow_CloseButtonClicked);
      ÜbernahmeWindow.CloseButtonClicked += new EditDialogWindow.CloseButtonClickedEventHandler(ÜbernahmeWindow_CloseButtonClicked);

      // VS mit Source füllen
      ((CollectionViewSource)FindResource("ErgebnisseVS")).Source = ErgebnisListe;
      ((CollectionViewSource)FindResource("ErgebnisKategorieVS")).Source = ErgebnisKategorieListe;

      ((CollectionViewSource)FindResource("ResponsibilityViewSource")).Source = Responsibilities;
      ((CollectionViewSource)FindResource("CategoriesViewSource")).Source = Categories;
      // The cast throws if the resource is missing or has another type.
      ÜbernahmeViewModel = (EintragÜbernahmeViewModel)FindResource("ÜbernahmeViewModel");
      ÜbernahmeViewModel.DataContext = db;
      ÜbernahmeViewModel.EditWindow = ÜbernahmeWindow;
    }
    #endregion Konstruktor

    #region PageRightManagment

    /// <summary>Gibt Zuständigkeit zurück</summary>
    public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
    {
      // Both overloads ignore their arguments and always report course-related responsibility.
      return Raldero.Types.Enums.PageRightZuständigkeitart.Kursbezogen;
    }

    /// <summary>Gibt Zuständigkeit zurück</summary>
    public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
    {
      return Raldero.Types.Enums.PageRightZuständigkeitart.Kursbezogen;
    }

    #endregion PageRightManagment
    #region Event-Handler

    public static string getTitle(params object[] Params)
    {
      return "Testergebnisse";
    }

    private void AddEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      // Adding needs an active registration, because the new record takes ActiveRegistration.ID.
      e.CanExecute = MainModule.ActMandant != null && HasActiveRegistration;
    }

    private void AddEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      // The new record is tied to the active registration and gets the categories and
      // responsibilities loaded so far.
      var NewEntry = new Testergebnisse() { TeilnahmeverlaufID = ActiveRegistration.ID };
      EditWindow.DataContext = new TestergebnisViewModel(NewEntry,Categories.OfType<EntryCategories>(),Responsibilities);
      ReloadErgebisKategorien();
      EditWindow.Show(EditDialogWindow.EditModes.Add);
    }

    private void EditEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = Grid.SelectedItem != null && MainModule.ActMandant != null && HasActiveRegistration;
    }

    private void EditEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      // The selected view model itself becomes the context, so dialog edits change the live
      // entity. Cancelling relies on EditWindow_CloseButtonClicked to reject them.
      EditWindow.DataContext = (TestergebnisViewModel)Grid.SelectedItem;
      ReloadErgebisKategorien();
      EditWindow.Show(EditDialogWindow.EditModes.Edit);
    }

    private void DeleteEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = Grid.SelectedItem != null && MainModule.ActMandant != null && HasActiveRegistration;
    }
    private void ÜbernahmeEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = Grid.SelectedItem != null && MainModule.ActMandant != null && HasActiveRegistration;
    }

    private void ÜbernahmeEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      // The cast assumes every grid item is a TestergebnisViewModel. CanExecute guarantees only
      // that something is selected.
      var TestergebnisEntry = ((TestergebnisViewModel)Grid.SelectedItem).DbEntry; // Selektierten Eintrag als Ursprung holen

      // Example: Bezeichnung "X", Testurteil "gut" and Testwert 12.5 give "Hat bei dem Test X das
      // Testurteil 'gut' mit dem Testwert '12.5' erhalten.", with the number formatted by the
      // current culture. With a null Testwert the optional part is empty, leaving a double space
      // before "erhalten".
      string Eintrag = $"Hat bei dem Test {TestergebnisEntry.Bezeichnung} das Testurteil '{TestergebnisEntry.Testurteil}' {(TestergebnisEntry.Testwert != null ? $"mit dem Testwert '{TestergebnisEntry.Testwert.Value}'" : "")} erhalten.";
      // The UE factor of the result's registration is passed on as ÜbernahmeUE of the new entry.
      int ueFaktor = MerkmaleManager.GetUeFaktorTnv(TestergebnisEntry.TeilnahmeverlaufID);

      ÜbernahmeViewModel.SelectedEntry = new EintragViewModel(new EintraegeVerlaufsErfolgskontrolle() // neuen Eintrag über das EintragÜbernahmeViewModel anlegen
      {
        TeilnahmeverlaufID = TestergebnisEntry.TeilnahmeverlaufID,
        Datum = DateTime.Now,
        Thema = string.IsNullOrEmpty(TestergebnisEntry.Kategorie) ? TestergebnisEntry.Bezeichnung : TestergebnisEntry.Kategorie,
        Eintrag = Eintrag,                      
      }, Categories.OfType<EntryCategories>(), Responsibilities)
      {
        ÜbernahmeArbeitszeiten = new ArbeitszeitenContainer(TestergebnisEntry.TeilnahmeverlaufID),
        ÜbernahmeUE = ueFaktor,
      };

      // The check needs the entry's Eintragsart, so it runs after SelectedEntry is built. On
      // failure SelectedEntry is reset to null so no half-prepared transfer remains, and the
      // dialog is not shown.
      if (!Navigator.RightManager.AllowSavePage(typeof(EintraegePage),new object[] { ÜbernahmeViewModel.SelectedEntry.Eintragsart}))
      {
        Raldero.Components.Dialogs.Msg.Show("Berechtigungen", "Keine Berechtigung",$"Sie besitzen keine ausreichenden Berechtigungen, um den markierten Eintrag in die {ÜbernahmeViewModel.SelectedEntry.EintragsartString} zu übernehmen. Sie benötigen mindestens Schreibberechtigung im Programmbereich {ÜbernahmeViewModel.SelectedEntry.EintragsartString}.",Raldero.Components.Dialogs.MsgButtons.Ok,Raldero.Components.Dialogs.MsgIcons.Information);
        ÜbernahmeViewModel.SelectedEntry = null;
        return;
      }

      ÜbernahmeWindow.Show(EditDialogWindow.EditModes.Add);
    }
      

    private void CopyEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      // Copy allows multiple selection and only needs at least one selected row, unlike edit,
      // which uses SelectedItem.
      e.CanExecute = MainModule.ActMandant != null && HasActiveRegistration && Grid.SelectedItems.Count > 0;
    }

    private void ReloadErgebisKategorien()
    {
      // Queues an empty action at ApplicationIdle priority and returns at once, without waiting
      // for it to run.
      Dispatcher.BeginInvoke(new Action(() => { }), System.Windows.Threading.DispatcherPriority.ApplicationIdle, null);
    }

    private void DeleteEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      // The default answer is No, so only an explicit Yes deletes.
      if (Raldero.Components.Dialogs.Msg.Show("Testergebnisse löschen", "Testergebnisse löschen", "Wollen Sie die ausgewählten Testergebnisse wirklich löschen?", Raldero.Components.Dialogs.MsgButtons.YesNo, Raldero.Components.Dialogs.MsgIcons.Question, Raldero.Components.Dialogs.MsgResult.No) == Raldero.Components.Dialogs.MsgResult.Yes)
      {
        // The selection is copied with ToList first, because removing rows from ErgebnisListe
        // changes Grid.SelectedItems while it is being enumerated.
        foreach (TestergebnisViewModel x in Grid.SelectedItems.OfType<TestergebnisViewModel>().ToList())
        {
          // Rows without TechDaten are skipped and stay in the list.
          if (x != null && x.TechDaten != null)
          {
            var TechDaten = x.TechDaten;
            // This is a soft delete: the record is flagged with a timestamp and the user's acronym
            // and only leaves the grid. The database learns of it at the next SaveData.
            TechDaten.Geloescht = true;
            TechDaten.GeloeschtDatum = DateTime.Now;
            TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
            ErgebnisListe.Remove(x);
          }
        }
      }
    }

    #endregion Event-Handler
    #region PopUps
    private void EditWindow_CloseButtonClicked(object sender, EditDialogWindow e)
    {
      // Only edit mode rejects changes. In add mode the new entity is left untouched, and the
      // context is cleared either way.
      if (EditWindow.DataContext != null)
      {
        var vTestergebnisse = ((TestergebnisViewModel)EditWindow.DataContext).DbEntry;
        if (EditWindow.EditMode == EditDialogWindow.EditModes.Edit)
        {
          db.RejectChanges(vTestergebnisse);
        }
        EditWindow.DataContext = null;
        Grid.Focus();
      }
    }
    #endregion

    #region Lade- und Speichermthoden

    /// <summary>
    /// In Abhängigkeit von PercentageLoaded Teilinformationen in die Oberflächenkomponenten laden, dabei müssen die Testergebnisse geladen werden.
    /// </summary>
    protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
    {
      // PercentageLoaded works as a phase code here, not a percentage: 1 is a category, 2 is a
      // responsibility, and anything else is treated as a result. Objects of other types in that
      // last phase are ignored.
      if (PercentageLoaded == 1)
      {
        Categories.Add(PartialLoadedData);
      }
      else if (PercentageLoaded == 2)
      {
        Responsibilities.Add(PartialLoadedData);
      }
      // alle anderen (PercentageLoaded >= 3):
      else
      {
        if (PartialLoadedData is Testergebnisse ew)
        {
          ErgebnisListe.Add(new TestergebnisViewModel(ew, Categories.OfType<EntryCategories>(),Responsibilities));
        }
      }
    }

    /// <summary>
    /// Wird nach abschluss des Ladevorgangs aufgerufen
    /// </summary>
    protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
    {
      if (Exception != null)
      {
        // Returns false only on Retry and true in every other case. Cancel hides the busy
        // indicator. A load that was cancelled without an exception also returns true, but leaves
        // the indicator visible.
        var msgResult = Raldero.Components.Dialogs.Msg.Show(Resources.Strings.TopError, Resources.Strings.TopFehlerLaden, Resources.Strings.TextFehlerLaden, Raldero.Components.Dialogs.MsgButtons.RetryCancel, Raldero.Components.Dialogs.MsgIcons.Error, Raldero.Components.Dialogs.MsgResult.Cancel, Exception);
        if (msgResult == Raldero.Components.Dialogs.MsgResult.Cancel)
        {
          BusyIndicator.IsBusy = false;
        }
        else if (msgResult == Raldero.Components.Dialogs.MsgResult.Retry) return false;
      }
      else { if (!Canceled) BusyIndicator.IsBusy = false; }
      return true;
    }

    /// <summary>
    /// Speichert alle geänderten Daten in der Datenbank
    /// </summary>
    /// <param name="Cancel">Gibt an ob die Speicheroperation abgebrochen werden soll</param>
    protected override bool SaveData(bool Cancel, bool Closing = false)
    {
      // The loop repeats only when the error dialog yields Retry or a result not matched above.
      // Success, Ignore and Cancel all return.
      while (true)
      {
        BusyIndicator.BusyContent = Resources.Strings.BusySaveData;
        BusyIndicator.IsBusy = true;
        try
        {
          // With Cancel set, nothing is written, yet the method still reports success.
          if (!Cancel)
          {
            // The lock on db serializes this save with any other code that locks the same context.
            lock (db)
            {
              // DetectChanges runs first so the two follow-up fixes see the current entity state
              // before SaveData writes it.
              db.DetectChanges();
              // Followup-Probleme: Entfernens von Kategorien, die im KontextMenu zugewiesen wurden
              db.FixRemovedEntryBaseCategoryLinks();
              // notwendige To-Dos für Handlungsbedarf anlegen
              db.FixHandlungsbedarfe();
              db.SaveData();
            }
          }
          BusyIndicator.IsBusy = false;
          return true;
        }
        catch (Exception ex)
        {
          BusyIndicator.IsBusy = false;
          var msgResult = Raldero.Components.Dialogs.Msg.Show(Resources.Strings.SaveErrorMessageDialogTilte, Resources.Strings.SaveErrorMessageTitle,
            Resources.Strings.SaveErrorMessageIgnoreCancelRetry, Raldero.Components.Dialogs.MsgButtons.AbortRetryIgnore, Raldero.Components.Dialogs.MsgIcons.Error, Raldero.Components.Dialogs.MsgResult.Cancel, ex);
          switch (msgResult)
          {
            // Ignore returns true as if the save had worked, so the caller proceeds. Cancel
            // returns false.
            case Raldero.Components.Dialogs.MsgResult.Ignore:
              //Ignore / Save-Fehler ignorieren
              return true;
            case Raldero.Components.Dialogs.MsgResult.Cancel:
              //Cancel / Save-Fehler nicht ignoriern (Abbruch)
              return false;
            // Every other answer, including Abort from the AbortRetryIgnore buttons, falls through
            // here and the save is attempted again.
            case Raldero.Components.Dialogs.MsgResult.Retry:
            default:
              //Retry / Speichern wiederholen
              break;
          }
        }
      }
    }
    #endregion Lade- und Speichermthoden
    public override void Print(bool Preview, bool Design)
    {
      var PrintTestresults = new List<Testergebnisse>();
      Dictionary<string, object> Params = new Dictionary<string, object>();
      Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider.NavigationProperties Relations =
        new Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider.NavigationProperties("Testergebnisse", "", null);

      // Only the rows passing the grid's current filter are printed, in the order the grid returns
      // them.
      var GridRows = Grid.GetFilteredRows<TestergebnisViewModel>();
      foreach (var row in GridRows)
        PrintTestresults.Add(row.DbEntry);

      base.Print(Raldero.Types.Enums.PrintDocument.Testergebnis, PrintTestresults, Relations, Params, Preview, Design);
    }


    #region Model

    private void ÜbernahmeWindow_CloseButtonClicked(object sender, EditDialogWindow e)
    {
      // neuen Eintrag löschen
      if (ÜbernahmeViewModel.SelectedEntry?.IsNewLeistung ?? false)
      {
        if(ÜbernahmeViewModel.SelectedEntry?.LinkedLeistung?.DbEntry != null && db.IsInContext(ÜbernahmeViewModel.SelectedEntry.LinkedLeistung.DbEntry))
        {
          db.DeleteObject(ÜbernahmeViewModel.SelectedEntry.LinkedLeistung.DbEntry);
        }
      }

      // The link is dropped and the entry refreshed whether or not the Leistung was new.
      if (ÜbernahmeViewModel?.SelectedEntry != null)
      { 
        ÜbernahmeViewModel.SelectedEntry.LinkedLeistung = null;
        ÜbernahmeViewModel.SelectedEntry.Refresh();
      }
    }

    #endregion Model
  }

  public class TestergebnisViewModel : EntryViewModelBase<TestergebnisViewModel>
  {
    /// <summary>
    /// The wrapped entity that all properties below read and write. Every accessor tolerates a null
    /// DbEntry.
    /// </summary>
    public Testergebnisse DbEntry { get; set; }

    public TestergebnisViewModel(Testergebnisse Entry, IEnumerable<EntryCategories> Categories, IEnumerable<object> Responsibilities) : base(Categories,Responsibilities)
    {
      DbEntry = Entry;
    }
    public string Kategorie
    {
      get { return DbEntry?.Kategorie; }
      // Changed is raised even when DbEntry is null, in which case the value is discarded and the
      // getter returns null. The other setters behave the same way.
      set { if (DbEntry != null) DbEntry.Kategorie = value; Changed(nameof(Kategorie)); }
    }
    public DateTime? Datum
    {
      get { return DbEntry?.Datum; }
      set { if (DbEntry != null) DbEntry.Datum = value; Changed(nameof(Datum)); }
    }
    public string Bezeichnung
    {
      get { return DbEntry?.Bezeichnung; }
      set { if (DbEntry != null) DbEntry.Bezeichnung = value; Changed(nameof(Bezeichnung)); }
    }
    public double? Testwert
    {
      get { return DbEntry?.Testwert; }
      set { if (DbEntry != null) DbEntry.Testwert = value; Changed(nameof(Testwert)); }
    }
    public string Testurteil
    {
      get { return DbEntry?.Testurteil; }
      set { if (DbEntry != null) DbEntry.Testurteil = value; Changed(nameof(Testurteil)); }
    }

  }
}
