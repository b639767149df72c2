/*
 * Backs a WPF control that lists the addresses of a person or a company and offers add, copy,
 * edit, delete, and set-main or set-correspondence-address actions through static routed commands.
 * The control finds its parent page on the first layout pass, takes that page's data context, and
 * moves its own command bindings onto the page. Person or company is resolved from the DataContext
 * on demand by GetParentType before any action that needs it. Add, edit and delete only prepare
 * the entry and raise EditRequired or DelRequired for a handler to act on, while the two flag
 * commands save through the parent page themselves.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Xpf.Grid;
using Raldero.Components.Dialogs;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Resources;

namespace Priletra.life;

/// <summary>
///   Interaktionslogik für AdressenTyp.xaml
/// </summary>
public partial class AdressenTyp : UserControl
{
  /// <summary>
  /// When true, deleting an address is blocked while non-deleted orders still reference it as their
  /// location or as a place of execution.
  /// </summary>
  public bool IsMandant { get; set; }
  public delegate void EditRequiredEventHandler(AdressenBase Entry, seltania.controlsWPF.EditModeEventArgs Mode);

  public event EditRequiredEventHandler EditRequired;

  public delegate void DelRequiredEventHandler(AdressenBase Entry);

  public event DelRequiredEventHandler DelRequired;

  public delegate void DataChangedEventHandler();

  public event DataChangedEventHandler DataChanged;

  public delegate void ReloadEventHandler(object sender, object e);

  public event ReloadEventHandler Reload;
  public static RoutedCommand AddCommand = new("Adressen_ADD", typeof(AdressenTyp));
  public static RoutedCommand EditCommand = new("Adressen_EDIT", typeof(AdressenTyp));
  public static RoutedCommand DeleteCommand = new("Adressen_DEL", typeof(AdressenTyp));
  public static RoutedCommand SetKaCommand = new("Adressen_KA", typeof(AdressenTyp));
  public static RoutedCommand SetHaCommand = new("Adressen_HA", typeof(AdressenTyp));

  #region private variables

  /// <summary>
  /// Set by GetParentType and never reset there, so a value from an earlier call stays in place
  /// until overwritten.
  /// </summary>
  private FirmenBase Firma;
  private PersonenBase Person;
  private CollectionViewSource ContextViewSource;
  /// <summary>
  /// Taken from the parent page in AdressenTyp_Loaded; while it is null, each layout pass searches
  /// for the page again.
  /// </summary>
  internal QlDataContext db;
  private readonly CollectionViewSource AdressViewSource;
  private BasePage ParentPage;

  #endregion private variables

  /// <summary>
  /// Re-runs the view's filter and sorting, so entries soft-deleted since the last pass disappear
  /// from the list.
  /// </summary>
  public void Refresh()
  {
    AdressViewSource?.View?.Refresh();
  }

  /// <summary>
  /// Adds bindings for all five commands to the page up front; AdressenTyp_Loaded later replaces
  /// any page binding whose command matches one of the control's own bindings.
  /// </summary>
  public static void MountCommandBindingsToPage(BasePage page)
  {
    var bindings = new List<CommandBinding>
    {
      new(AddCommand),
      new(EditCommand),
      new(DeleteCommand),
      new(SetHaCommand),
      new(SetKaCommand)
    };

    page.CommandBindings.AddRange(bindings);
  }

  private void AddCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
  {
    var adr = AdressViewSource?.View?.CurrentItem as AdressenBase;
    // The parameter "ADD" is always allowed; any other parameter, such as "COPY", needs a selected
    // address to copy from.
    e.CanExecute = e.Parameter.ToString() == "ADD" || adr != null;
  }

  private void GetParentType()
  {
    // A CollectionViewSource context yields its current item, which is cast to FirmenBase whenever
    // it is not a PersonenBase.
    if (DataContext is CollectionViewSource contextViewSource)
    {
      ContextViewSource = contextViewSource;
      if (ContextViewSource.View.CurrentItem is PersonenBase)
      {
        Person = (PersonenBase)ContextViewSource.View.CurrentItem;
      }
      else
      {
        Firma = (FirmenBase)ContextViewSource.View.CurrentItem;
      }
    }
    else if (DataContext is PersonenBase)
    {
      Person = (PersonenBase)DataContext;
    }
    else
    if (DataContext is FirmenBase)
    {
      Firma = (FirmenBase)DataContext;
    }
  }

  private void AddCommand_Executed(object sender, ExecutedRoutedEventArgs e)
  {
    GetParentType();

    AdressenBase Entry;
    var tmpAdr = AdressViewSource?.View?.CurrentItem as AdressenBase;

    // A person takes precedence over a company; a company address gets FirmaId only when a company
    // was resolved.
    if (Person != null)
    {
      Entry = new PersonenAdressen
      {
        PersonID = Person.ID,
        TechDaten = new TechDatenType(),
        Anzeigename = "Weitere Adresse",
        Gueltigkeit = new ZeitraumType { Von = DateTime.Now }
      };
    }
    else
    {
      Entry = new FirmenAdressen
      {
        TechDaten = new TechDatenType(),
        Anzeigename = "Weitere Adresse",
        Gueltigkeit = new ZeitraumType { Von = DateTime.Now }
      };
      if (Firma != null)
      {
        ((FirmenAdressen)Entry).FirmaId = Firma.ID;
      }
    }

    // Copy takes the postal, communication, state and country fields plus the display name from
    // the selected address into the new entry.
    if (e.Parameter.ToString() == "COPY")
    {
      Entry.Anschrift.HausNr = tmpAdr.Anschrift.HausNr;
      Entry.Anschrift.Ort = tmpAdr.Anschrift.Ort;
      Entry.Anschrift.Plz = tmpAdr.Anschrift.Plz;
      Entry.Anschrift.Postfach = tmpAdr.Anschrift.Postfach;
      Entry.Anschrift.Straße = tmpAdr.Anschrift.Straße;
      Entry.Anschrift.Zustellzusatz = tmpAdr.Anschrift.Zustellzusatz;
      Entry.Anzeigename = tmpAdr.Anzeigename;
      Entry.BundeslandID = tmpAdr.BundeslandID;
      Entry.Kommunikation.EMail1 = tmpAdr.Kommunikation.EMail1;
      Entry.Kommunikation.EMail2 = tmpAdr.Kommunikation.EMail2;
      Entry.Kommunikation.Homepage = tmpAdr.Kommunikation.Homepage;
      Entry.Kommunikation.Mobil1 = tmpAdr.Kommunikation.Mobil1;
      Entry.Kommunikation.Mobil2 = tmpAdr.Kommunikation.Mobil2;
      Entry.Kommunikation.Telefax = tmpAdr.Kommunikation.Telefax;
      Entry.Kommunikation.Telefon1 = tmpAdr.Kommunikation.Telefon1;
      Entry.Kommunikation.Telefon2 = tmpAdr.Kommunikation.Telefon2;
      Entry.LandID = tmpAdr.LandID;
    }
    // The new entry is not added to any collection here; the EditRequired handler decides whether
    // it is kept.
    EditRequired?.Invoke(Entry, new seltania.controlsWPF.EditModeEventArgs(null, seltania.controlsWPF.EditModeEventArgs.Modes.ADD));
    Refresh();
  }

  private void EditCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
  {
    var Entry = AdressViewSource?.View?.CurrentItem as AdressenBase;
    e.CanExecute = Entry != null;
  }

  private void EditCommand_Executed(object sender, ExecutedRoutedEventArgs e)
  {
    var Entry = (AdressenBase)AdressViewSource?.View?.CurrentItem;

    // An address passed as parameter wins; otherwise, in card view, the card under the mouse
    // replaces the current item, and if the mouse is over no card the current item is used.
    if (e.Parameter is AdressenBase)
    {
      Entry = (AdressenBase)e.Parameter;
    }
    else if (GridControl.View is CardView)
    {
      var hit_info = ((CardView)GridControl.View).CalcHitInfo(Mouse.GetPosition((CardView)GridControl.View));
      // Check if this hit-test point is inside a certain row.
      if (hit_info.InRow)
      {
        Entry = (AdressenBase)GridControl.GetRow(hit_info.RowHandle);
      }
    }
    if (Entry != null)
    {
      EditRequired?.Invoke(Entry, new seltania.controlsWPF.EditModeEventArgs(null, seltania.controlsWPF.EditModeEventArgs.Modes.EDIT));
      Refresh();
    }
  }

  private void DeleteCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
  {
    var Actbea = AdressViewSource?.View?.CurrentItem as AdressenBase;

    // Main and correspondence addresses cannot be deleted; the flag has to be moved to another
    // address first.
    e.CanExecute = Actbea != null && !Actbea.IstHauptanschrift && !Actbea.IstKorrespondenzanschrift;
  }

  private void DeleteCommand_Executed(object sender, ExecutedRoutedEventArgs e)
  {
    var Entry = (AdressenBase)AdressViewSource?.View?.CurrentItem;

    var isUsed = false;
    if (IsMandant)
    {
      // Uses its own short-lived data context for the check rather than the page's db.
      using var db = ConnectionManager.NewDataContext("DeleteCommand_Executed", null);
      // An order counts if it is not deleted and either its location is this address or it has a
      // non-deleted place of execution pointing at it.
      isUsed = db.Auftraege.Where(x => (x.StandortID == Entry.ID || x.Durchführungsorte.Where(d => d.StandortID == Entry.ID && d.TechDaten.Geloescht == false).Any()) && x.TechDaten.Geloescht == false).Any();
    }
    if (isUsed)
    {
      //  Info  Only used at mandant
      Msg.Show("Adresse(n) Löschen", "Löschen nicht möglich", "Es existieren Aufträge an diesem Standort, daher ist eine Löschung nicht möglich.<br/><br/>Entfernen Sie den Standort bei den entsprechenden Aufträgen und wiederholen Sie den Vorgang.", MsgButtons.OK, MsgIcons.Info);
      return;
    }

    if (Msg.Show("Adresse(n) Löschen", "Adresse/Standort löschen", isUsed ? "Es existieren Maßnahmen an diesem Standort. Wenn Sie diese Adresse löschen, können Sie nach den entsprechenden Maßnahmen nicht mehr standortbezogen filtern. Es wird empfohlen, zuerst die Maßnahmen dem neuen Standort zuzuordnen. Wollen Sie dennoch mit dem Löschen fortfahren?" : "Möchten Sie die ausgewählte Adresse \"" + Entry.Anzeigename + "\" wirklich löschen?", MsgButtons.YesNo, MsgIcons.Warning) == MsgResult.Yes)
    {
      // Deletion is soft: the entry is marked deleted with time and user acronym, then handed to
      // DelRequired; the view filter hides it on Refresh.
      var techDaten = Entry.TechDaten;
      techDaten.Geloescht = true;
      techDaten.GeloeschtDatum = DateTime.Now;
      techDaten.GeloeschtUser = MainModule.ActUser.Acronym;
      DelRequired?.Invoke(Entry);
      Refresh();
    }
  }

  private void SetKaCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
  {
    var adr = AdressViewSource?.View?.CurrentItem as AdressenBase;
    e.CanExecute = adr != null && !adr.IstKorrespondenzanschrift;
  }

  private void SetKaCommand_Executed(object sender, ExecutedRoutedEventArgs e)
  {
    var adr = (AdressenBase)AdressViewSource?.View?.CurrentItem;
    if (Msg.Show("Korrespondenzanschrift ändern", "Korrespondenzanschrift ändern?", "Sie sind im Begriff, die Anschrift \"" + adr.Anzeigename + "\" zur Korrespondenzanschrift zu machen. Möchten Sie fortfahren?", MsgButtons.YesNo, MsgIcons.Question) == MsgResult.Yes)
    {
      GetParentType();
      IEnumerable<AdressenBase> tmpAdrs;
      if (Person != null)
      {
        // Clears the flag only on non-deleted correspondence addresses of the owner before setting
        // it on the selected one, so one active address holds it.
        tmpAdrs = Person.Adressen.Where((PersonenAdressen a) => a.IstKorrespondenzanschrift & !a.TechDaten.Geloescht).ToList();
      }
      else
      {
        tmpAdrs = Firma.Adressen.Where((FirmenAdressen a) => a.IstKorrespondenzanschrift & !a.TechDaten.Geloescht).ToList();
      }
      foreach (var tadr in tmpAdrs)
      {
        tadr.IstKorrespondenzanschrift = false;
      }
      adr.IstKorrespondenzanschrift = true;
      // Without a parent page the flag change stays in memory unsaved; with one, the list is
      // refreshed only if the save succeeds.
      if (ParentPage != null)
      {
        if (ParentPage.SavePage(false, false, null, 0))
        {
          Refresh();
        }
      }
    }
  }

  private void SetHaCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
  {
    var adr = AdressViewSource?.View?.CurrentItem as AdressenBase;
    e.CanExecute = adr != null && !adr.IstHauptanschrift;
  }

  private void SetHaCommand_Executed(object sender, ExecutedRoutedEventArgs e)
  {
    var adr = (AdressenBase)AdressViewSource?.View?.CurrentItem;
    if (Msg.Show("Hauptanschrift/Wohnort ändern", "Hauptanschrift/Wohnort ändern?", $"Sie sind im Begriff, die Anschrift \"{adr.Anzeigename}\" zur Hauptanschrift bzw. zum Wohnort zu machen. Möchten Sie fortfahren?", MsgButtons.YesNo, MsgIcons.Question) == MsgResult.Yes)
    {
      GetParentType();
      IEnumerable<AdressenBase> tmpAdrs;
      if (Person != null)
      {
        // Unlike the correspondence case, this clears the main-address flag on deleted addresses
        // as well.
        tmpAdrs = Person.Adressen.Where((PersonenAdressen a) => a.IstHauptanschrift).ToList();
      }
      else
      {
        tmpAdrs = Firma.Adressen.Where((FirmenAdressen a) => a.IstHauptanschrift).ToList();
      }
      foreach (var tadr in tmpAdrs)
      {
        tadr.IstHauptanschrift = false;
      }
      adr.IstHauptanschrift = true;
      if (ParentPage != null)
      {
        if (ParentPage.SavePage(false, false, null, 0))
        {
          Refresh();
        }
      }
    }
  }

  public AdressenTyp()
  {
    InitializeComponent();
    // LayoutUpdated fires on every layout pass; the handler is made idempotent by its db null
    // check.
    LayoutUpdated += AdressenTyp_Loaded;
    // Requires the XAML to define a CollectionViewSource resource with the key
    // "AdressenViewSource".
    AdressViewSource = (CollectionViewSource)FindResource("AdressenViewSource");
    AdressViewSource.Filter += FilterTechdaten;
  }

  private void FilterTechdaten(object sender, FilterEventArgs e)
  {
    // Rejects items that are not addresses as well as soft-deleted ones.
    e.Accepted = e.Item is AdressenBase && !((AdressenBase)e.Item).TechDaten.Geloescht;
  }

  private void AdressenTyp_Loaded(object sender, EventArgs e)
  {
    if (db == null)
    {
      var pu = Parent;
      // Walks up the visual tree, falling back to the logical tree where an element has no visual
      // parent, until a BasePage or the root is reached.
      while (pu != null && pu is not BasePage)
      {
        var pv = VisualTreeHelper.GetParent(pu);
        if (pv == null)
        {
          pu = LogicalTreeHelper.GetParent(pu);
        }
        else
        {
          pu = pv;
        }
      }

      if (pu is BasePage)
      {
        ParentPage = (BasePage)pu;
        db = ParentPage.db;

        var pageCommands = ParentPage.CommandBindings.OfType<CommandBinding>().ToArray();

        // Each own binding is moved to the page, replacing a page binding for the same command;
        // since the commands are static, with several such controls on one page the last one to
        // load handles them.
        foreach (CommandBinding cb in Enumerable.OfType<CommandBinding>(CommandBindings).ToList())
        {
          CommandBindings.Remove(cb);
          if (pageCommands.Any(x => x.Command == cb.Command))
          {
            var cb1 = pageCommands.First(x => x.Command == cb.Command);
            ParentPage.CommandBindings.Remove(cb1);
          }
          ParentPage.CommandBindings.Add(cb);
        }
      }
    }
  }

  private void CardView_MouseMove(object sender, MouseEventArgs e)
  {
    if (GridControl.View is CardView)
    {
      // Hovering over a card makes its row the current item, so the commands act on the card under
      // the mouse.
      if (((CardView)GridControl.View).GetRowElementByMouseEventArgs(e) is GridCard card)
      {
        if (card.DataContext is CardData)
        {
          if (AdressViewSource.View.CurrentItem != ((CardData)card.DataContext).Row)
          {
            AdressViewSource.View.MoveCurrentTo(((CardData)card.DataContext).Row);
            // Forces CanExecute to be re-evaluated, because the enabled state of edit, delete and
            // the flag commands depends on the current item.
            CommandManager.InvalidateRequerySuggested();
          }
        }
      }
    }
  }

}
