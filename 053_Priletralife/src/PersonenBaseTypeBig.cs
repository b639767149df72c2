/*
 * Lets the user edit a person's list of nationalities, one row per country, keeping the rows and
 * the person's Staatsangehörigkeiten records in step. The control takes its
 * StaatsangehörigkeitenViewModel from a XAML resource and hands it the PersonenBase from
 * DataContext whenever that changes. The Add and Del command handlers change the view model's
 * Einträge collection. Its CollectionChanged handler adds or soft-deletes the matching records.
 * Each row view model's SelectedLandId setter moves a record to the newly chosen country. After
 * each change every row's Liste is re-announced, so each dropdown offers only countries no other
 * row already holds.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.ValueConverter;
using Raldero.Components.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static Raldero.Components.Dialogs.Msg;

namespace Priletra.life
{
  /// <summary>
  /// Interaction logic for PersonenBaseTypeBig.xaml
  /// </summary>
  public partial class PersonenBaseTypeBig : UserControl
  {
    public static RoutedCommand AddCommand = new RoutedCommand();
    public static RoutedCommand DelCommand = new RoutedCommand();
    /// <summary>
    /// Resolved from the control's resources in the constructor, so it can only be used after
    /// InitializeComponent has run.
    /// </summary>
    private readonly StaatsangehörigkeitenViewModel ViewModel;

    private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        // Adding is blocked while any row has no country or a negative LandId. The null test must
        // come first: the second Any dereferences Eintrag and would throw on a row without one.
        e.CanExecute = DataContext != null && !ViewModel.Einträge.Any(x => x.Eintrag == null) && !ViewModel.Einträge.Any(x => x.Eintrag.LandId < 0);
    }
    private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        // Only the row is added here; the Add branch of EntryCollectionChanged creates the backing
        // record and preselects the first free country.
        ViewModel.Einträge.Add(new StaatsangehörigkeitViewModel(ViewModel));
    }

    private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      // A row may be deleted if it has no country yet or its country is not the "unbekannt" entry.
      // The cast throws if the parameter is not a row view model.
      e.CanExecute = e.Parameter != null && (((StaatsangehörigkeitViewModel)e.Parameter).Eintrag == null || !((StaatsangehörigkeitViewModel)e.Parameter).Eintrag.IsUnbekannt);
    }

    private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      StaatsangehörigkeitViewModel Entry = (StaatsangehörigkeitViewModel)e.Parameter;
      // The dialog defaults to Cancel; only an explicit Ok continues.
      if (Show("Stammdaten", "Löschen bestätigen", "Wollen Sie diese Staatsangehörigkeit wirklich löschen?", MsgButtons.OkCancel, MsgIcons.Question, MsgResult.Cancel) == MsgResult.Ok)
      {
        // Finds the active, not yet deleted record for this row's country before the row is
        // changed, because the steps below alter SelectedLandId.
        Staatsangehörigkeiten hist= ViewModel._Person.Staatsangehörigkeiten.FirstOrDefault(x => !x.TechDaten.Geloescht && x.LandID == Entry.SelectedLandId);
        // A person always keeps at least one row, so the last remaining row is reset instead of
        // removed.
        if (ViewModel.Einträge.Count > 1)
        {
          ViewModel.Einträge.Remove(Entry);
        }
        else
        {
          // Marking the record deleted must precede the next line: the SelectedLandId setter looks
          // for a non-deleted record with the old country, so it now finds none and adds a fresh
          // record for the unknown country instead of overwriting this one.
          if (hist != null) hist.TechDaten.Geloescht = true;
          // Single throws unless the listing contains exactly one unknown entry.
          Entry.SelectedLandId = Listings.Staatsangehörigkeiten.Single(x => x.IsUnbekannt).LandId;
        }
        
        // Stamps the user and time on the record in both branches; in the removal branch the
        // Remove handler has already flagged it.
        if (hist != null)
        {
          hist.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
          hist.TechDaten.GeloeschtDatum = DateTime.Now;
          hist.TechDaten.Geloescht = true;
        }

        // Re-announces every row's Liste so the freed country shows up again in the other
        // dropdowns.
        foreach (StaatsangehörigkeitViewModel x in ViewModel.Einträge) { x.Changed("Liste"); }

      }
    }

    public PersonenBaseTypeBig()
    {
      this.InitializeComponent();
      this.DataContextChanged += new DependencyPropertyChangedEventHandler(this.PersonenBaseTypeBig_DataContextChanged);


      // The view model is handed the current DataContext here; until a PersonenBase arrives its
      // Einträge stays null. A DataContext of another type makes the cast throw.
      ViewModel = (StaatsangehörigkeitenViewModel)this.FindResource("ViewModel");

      //bestehende Einträge holen
      ViewModel.SetPerson((PersonenBase)this.DataContext);

    }

    private void PersonenBaseTypeBig_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      // Each new DataContext rebuilds the rows from the new person.
      ViewModel.SetPerson((PersonenBase)this.DataContext);
    }
  }

  public class StaatsangehörigkeitenViewModel : Raldero.Components.UI.ViewModelBase
  {

    public StaatsangehörigkeitenViewModel() { }

    public StaatsangehörigkeitenViewModel(PersonenBase Person)
    {
      _Person = Person;
    }

    public void SetPerson(PersonenBase Person)
    {
      // Detaches the old collection first, so rows changed later cannot write into the previous
      // person's records.
      if (_Einträge != null)
        _Einträge.CollectionChanged -= EntryCollectionChanged;
      _Person = Person;
      _Einträge = null;
      Refresh();
    }

    public PersonenBase _Person;

    private ObservableCollection<StaatsangehörigkeitViewModel> _Einträge;
    public ObservableCollection<StaatsangehörigkeitViewModel> Einträge
    {
      get
      {
        if (_Person == null)
          return null;
        // The rows are built once per person and cached; SetPerson clears the cache.
        if (_Einträge == null)
        {
          _Einträge = new ObservableCollection<StaatsangehörigkeitViewModel>();
          // One row is created per Staatsangehörigkeit that the converter returns for the person.
          // The handler is attached only after this loop, so loading existing entries adds no new
          // records.
          foreach(Staatsangehörigkeit eintrag in (IEnumerable<Staatsangehörigkeit>)StaatsangehörigkeitenConverter.Instance.Convert(_Person, null, null, null))
          {
            _Einträge.Add(new StaatsangehörigkeitViewModel(this){Eintrag = eintrag });
          }

          // 3. Add CollectionChanged handler
          _Einträge.CollectionChanged += EntryCollectionChanged;
        }
        return _Einträge;
      }
    }


    // 5. Handle CollectionChanged
    private void EntryCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {

      switch (e.Action)
      {
        case NotifyCollectionChangedAction.Add:
          // Only the first item of an Add event is handled, which matches the one-at-a-time Add in
          // AddCommandExecuted.
          StaatsangehörigkeitViewModel NewItem = (StaatsangehörigkeitViewModel)e.NewItems[0];
          _Person.Staatsangehörigkeiten.Add(new Staatsangehörigkeiten());
          
          // The new row has no country yet, so its Liste offers every country not held by another
          // row. Setting Eintrag calls SelectedLandId with an equal value, so no record is touched
          // there. If the list is empty, Eintrag stays null and SelectedLandId is 0.
          NewItem.Eintrag = NewItem.Liste.FirstOrDefault();
          // Writes the chosen country into the blank record appended two lines above, which is
          // last in the collection.
          _Person.Staatsangehörigkeiten.Last().LandID = NewItem.SelectedLandId;

          break;
        case NotifyCollectionChangedAction.Remove:
          StaatsangehörigkeitViewModel RemoveItem = (StaatsangehörigkeitViewModel)e.OldItems[0];
          // Matches by country, since rows hold no reference to their record.
          Staatsangehörigkeiten ExistingItem = _Person.Staatsangehörigkeiten.FirstOrDefault(x => !x.TechDaten.Geloescht && x.LandID == RemoveItem.SelectedLandId);
          if (ExistingItem != null)
          {
            ExistingItem.TechDaten.Geloescht = true;
            // A record with ID 0 is removed from the collection outright rather than being kept as
            // a deleted entry.
            if (ExistingItem.ID == 0) _Person.Staatsangehörigkeiten.Remove(ExistingItem);
          }
          // Remove item from e.OldItems[0];
          break;
        default:
          break;
      }

    }

    protected override bool ChangeTrackingEnabled => false;
  }

  public class StaatsangehörigkeitViewModel : Raldero.Components.UI.ViewModelBase
  {
    public StaatsangehörigkeitViewModel(StaatsangehörigkeitenViewModel Parent)
    {
      _Parent = Parent;
    }

    private readonly StaatsangehörigkeitenViewModel _Parent;

    private Staatsangehörigkeit _Eintrag;
    public Staatsangehörigkeit Eintrag
    {
      get => _Eintrag;
      set
      {
        _Eintrag = value;
        Changed("Eintrag");
        // Keeps SelectedLandId in step. Because _Eintrag already holds the new value, the setter
        // sees no change and only raises notifications.
        if (_Eintrag != null) SelectedLandId = _Eintrag.LandId;
      }
    }

    public int SelectedLandId
    {
      get => _Eintrag != null ? _Eintrag.LandId : 0;
      set
      {
        // Records change only when the country really differs, or when the row had no country
        // before.
        if (Eintrag == null || value != Eintrag.LandId)
        {
          // The row's record is the active one with the old country, or with LandID 0 if the row
          // had none. SingleOrDefault throws if two active records match.
          Staatsangehörigkeiten Hist = _Parent._Person.Staatsangehörigkeiten.SingleOrDefault(x => !x.TechDaten.Geloescht && ((Eintrag == null && x.LandID == 0) || (Eintrag != null && x.LandID == (int)Eintrag.LandId)));
          if (Hist == null)
          {
            _Parent._Person.Staatsangehörigkeiten.Add(new Staatsangehörigkeiten() { LandID = value });
          } else
          {
            Hist.LandID = value;
          }

          // Single throws if the value is not in the nationality listing.
          _Eintrag = Listings.Staatsangehörigkeiten.Where(x => x.LandId == value).Single();
        };

        // Other rows must refresh their Liste because the set of taken countries has changed.
        foreach (StaatsangehörigkeitViewModel x in _Parent.Einträge) { x.Changed("Liste"); }
        Changed("SelectedLandId");
      }
    }

    public IEnumerable<Staatsangehörigkeit> Liste
    {
      get
      {
        // Collects the countries held by the other rows; this row's own country stays selectable.
        // For example, with rows for 1 and 2, the row holding 1 is offered the listing minus 2.
        List<int> IDs = _Parent.Einträge.Where(x => x.Eintrag != null && (Eintrag == null || x.Eintrag.LandId != Eintrag.LandId)).Select(x => x.Eintrag.LandId).ToList();
        return Listings.Staatsangehörigkeiten.Where(x => !IDs.Contains(x.LandId)).ToList();
      }
    }

    protected override bool ChangeTrackingEnabled => false;
  }
}
