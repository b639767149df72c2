/*
 * View models for a course's class-book screens. A single day holds an observable list of entry
 * models and a command that passes the day to its parent course model's SwitchKursbuchView. A
 * content item builds a short display label from its database row. An attendance row reads and
 * writes status and lateness directly on its entity. Each turns off the base change tracking.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components.Commands;
using Raldero.Components.UI;
using Raldero.Infrastructure.Attributes;
using Raldero.Infrastructure.Extensions;
using Raldero.Types;
using Raldero.Types.Enums;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Priletra.life
{
  public class KursbuchSingleDayViewModel : ViewModelBase
  {
    private KursViewModel _Parent;
    private DateTime _Datum;
    private ObservableCollection<KursbuchDayEntryViewModel> __Entries;

    public KursbuchSingleDayViewModel(KursViewModel Parent, DateTime Datum)
    {
      // The lambda captures the constructor argument, not the Parent property, and passes this day
      // to the parent.
      ActionCommand = new RelayCommand(Parameter => Parent.SwitchKursbuchView(this));
      // Assigned through the private property so the CollectionChanged handler is attached before
      // any entry is added.
      _Entries = new ObservableCollection<KursbuchDayEntryViewModel>();
      this.Datum = Datum;
      this.Parent = Parent;
    }

    public KursViewModel Parent
    {
      get => _Parent;
      set
      {
        _Parent = value;
        Changed();
      }
    }

    public DateTime Datum
    {
      get => _Datum;
      set
      {
        _Datum = value;
        Changed();
      }
    }

    /// <summary>
    /// Replacing the collection unhooks the handler from the old one and hooks the new one, so only
    /// the current list drives visibility updates; both accessors lock on the instance.
    /// </summary>
    private ObservableCollection<KursbuchDayEntryViewModel> _Entries
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      get => __Entries;
      [MethodImpl(MethodImplOptions.Synchronized)]
      set
      {
        if(__Entries != null)
        {
          __Entries.CollectionChanged -= EntryCollectionChanged;
        }
        __Entries = value;
        if(__Entries != null)
        {
          __Entries.CollectionChanged += EntryCollectionChanged;
        }
      }
    }

    public ObservableCollection<KursbuchDayEntryViewModel> Entries => _Entries;

    /// <summary>
    /// Any add, remove or reset can change whether the list is empty, so the link visibility is
    /// re-announced.
    /// </summary>
    private void EntryCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      Changed("NewEntryLinkVisibility");
    }

    /// <summary>
    /// Visible only for an empty day while the parent is in Day mode; an empty day in any other
    /// mode, or any day with entries, gives Hidden.
    /// </summary>
    public Visibility NewEntryLinkVisibility => Entries.Any() || Parent.KursbuchViewMode != KursbuchViewModes.Day ? Visibility.Hidden : Visibility.Visible;

    public RelayCommand ActionCommand { get; set; }

    protected override bool ChangeTrackingEnabled => false;
  }

  public class KurseInhalteViewModel : ViewModelBase
  {
    private UnterrichteInhalte _DbEntry;

    public KurseInhalteViewModel()
    {
    }

    public KurseInhalteViewModel(UnterrichteInhalte Entry)
    {
      DbEntry = Entry;
    }

    public UnterrichteInhalte DbEntry
    {
      get => _DbEntry;
      set
      {
        _DbEntry = value;
        Changed();
      }
    }

    public int ID => DbEntry.ID;

    public string? Bezeichnung
    {
      get
      {
        string? SummaryText;
        // Falls back to the topic only when both section fields are blank.
        if(string.IsNullOrWhiteSpace(DbEntry.Abschnitt) && string.IsNullOrWhiteSpace(DbEntry.Abschnittsname))
        {
          SummaryText = DbEntry.Thema;
        }
        else
        {
          // Adds a period only if the section lacks one: "3" with "Basics" gives "3. Basics",
          // while "3." gives "3. Basics" too; a blank section leaves just the trimmed name.
          if(!string.IsNullOrWhiteSpace(DbEntry.Abschnitt) && !DbEntry.Abschnitt.Trim().EndsWith("."))
          {
            SummaryText = (DbEntry.Abschnitt + ". " + DbEntry.Abschnittsname).Trim();
          }
          else
          {
            SummaryText = (DbEntry.Abschnitt + " " + DbEntry.Abschnittsname).Trim();
          }
        }
        // Labels over 80 characters go through TrimString with a limit of 77, are trimmed, and get
        // a single ellipsis character.
        if(SummaryText != null && SummaryText.Length > 80)
        {
          SummaryText = SummaryText.TrimString(77, 0, ' ').Trim() + "…";
        }
        return SummaryText;
      }
    }

    /// <summary>
    /// A missing entry or status yields 0 cast to the enum.
    /// </summary>
    public MassnahmePlanungStatus Status => (MassnahmePlanungStatus?)DbEntry?.Status ?? 0;

    public TechDatenType? TechDaten => DbEntry?.TechDaten;

    protected override bool ChangeTrackingEnabled => false;
  }

  public class KurseKursbuchAnwesenheitenViewModel : ViewModelBase
  {
    private UnterrichteKlassenbuchAnwesenheiten _DbEntry;

    public KurseKursbuchAnwesenheitenViewModel()
    {
    }

    public KurseKursbuchAnwesenheitenViewModel(UnterrichteKlassenbuchAnwesenheiten DbEntry)
    {
      // Sets the field directly, so no change notification is raised here.
      _DbEntry = DbEntry;
    }

    public UnterrichteKlassenbuchAnwesenheiten DbEntry
    {
      get => _DbEntry;
      set
      {
        _DbEntry = value;
        Changed();
      }
    }
    public string Auftragname { get; set; }
    public NameType? TeilnehmerName { get; set; }
    public string Teilnehmer => TeilnehmerName?.ToString() ?? string.Empty;
    /// <summary>
    /// Both setters write into the entity itself, so edits change the tracked database row; DbEntry
    /// must not be null.
    /// </summary>
    public UnterrichtAnwesenheitenStatus State { get => (UnterrichtAnwesenheitenStatus)DbEntry.Status; set { DbEntry.Status = (int)value; this.RaisePropertyChanged(); } }
    public int? Verspätungszeit { get => DbEntry.Verspätungszeit; set { DbEntry.Verspätungszeit = value; this.RaisePropertyChanged(); } }

    protected override bool ChangeTrackingEnabled => false;
  }
}
