/*
 * Keeps the ordered list of an order's execution locations, one entry view model per non-deleted
 * record, and handles adding and soft-deleting location changes. ApplyAuftrag has to run first,
 * because the commands and the entries' lookups use the associated order. Each entry asks this
 * list for its predecessor's location and start date by position. The order of Items therefore
 * defines the chain of changes, and the order's own location stands before the first entry. After
 * each add or removal, notifications are raised on all entries and on the label and visibility
 * properties.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

using DevExpress.Mvvm.Native;

using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

using Raldero.Components;
using Raldero.Components.UI;
using Raldero.Components.Extensions;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;

namespace Priletra.life
{
  public class AuftraegeStandortViewModel : ViewModelBase
  {
    #region Membervariablen

    readonly ObservableCollection<AuftraegeStandortEntryViewModel> _Items = new();
    Auftraege? _AssociatedAuftrag;
    #endregion

    #region Konstruktor
    public AuftraegeStandortViewModel()
    {
      AddCommand = new(AddCommandExecuted);
      DelCommand = new(DelCommandExecuted);
    }
    #endregion

    #region Public Properties
    public ObservableCollection<AuftraegeStandortEntryViewModel> Items => _Items;

    /// <summary>
    /// Adds the plural ending once more than one entry exists.
    /// </summary>
    public String LabelText => "Durchf.-Standort" + (Items.Count > 1 ? "e" : String.Empty) + ":";

    public RelayCommand<Object> AddCommand { get; private set; }
    private void AddCommandExecuted(Object Parameter)
    {
      // Adding from the panel itself requires the order's main location, since the first change
      // has to differ from it.
      if (Parameter is AuftraegeStandortViewModel)
      {
        if (!AssociatedAuftrag!.StandortID.HasValue)
        {
          Msg.Show("Standorte",
            "Standortwechsel hinzufügen",
            "Es kann kein Wechsel des Durchführungsstandorts durchgeführt werden, da noch kein Durchführungsstandort festgelegt wurde.<br/>" +
            "Geben Sie den ersten Durchführungsstandort an.");
          return;
        }
      }

      if (Parameter is AuftraegeStandortEntryViewModel Entry && Standorte.Where(x => x.ID != Entry.StandortID!.Value).Count() >= 1)
      {
        // A change has to start after the entry it follows. If that entry began before today, the
        // new one starts now; otherwise it starts the day after, so an entry starting in five days
        // gives a new start in six.
        var Dat = Entry!.GültigAb!.Value.Date < DateTime.Now.Date ? DateTime.Now : Entry!.GültigAb!.Value.AddDays(1);
        var Standort = new AuftraegeDurchführungsorte
        {
          StandortID = Standorte.Where(x => x.ID != Entry.StandortID!.Value).First().ID,
          Gültigkeitszeitraum = new ZeitraumType { Von = Dat }
        };
        AssociatedAuftrag.Durchführungsorte.Add(Standort);
        AddItem(Standort);
      }
      else if (Parameter is not AuftraegeStandortEntryViewModel && MainModule.ActMandant!.Adressen.OfType<FirmenAdressen>().Where(x => x.ID != AssociatedAuftrag.StandortID!.Value).Any())
      {
        var Standort = new AuftraegeDurchführungsorte
        {
          StandortID = MainModule.ActMandant!.Adressen.OfType<FirmenAdressen>().Where(x => x.ID != AssociatedAuftrag.StandortID!.Value).First().ID,
          Gültigkeitszeitraum = new ZeitraumType { Von = DateTime.Now }
        };
        AssociatedAuftrag.Durchführungsorte.Add(Standort);
        AddItem(Standort);
        Changed("ShowAddButtonVisibility");
      }
      else
      {
        var Standort = new AuftraegeDurchführungsorte
        {
          StandortID = 0,
          Gültigkeitszeitraum = new ZeitraumType { Von = DateTime.Now }
        };
        AssociatedAuftrag.Durchführungsorte.Add(Standort);
        AddItem(Standort);
        Changed("ShowAddButtonVisibility");
      }
    }

    internal void RefreshMinDates()
    {
      // Every entry is notified because changing one start date shifts the minimum date of the
      // entry after it.
      foreach (AuftraegeStandortEntryViewModel Item in Items.ToArray())
      {
        Item.Changed("MinDateValue");
      }
    }

    public RelayCommand<AuftraegeStandortEntryViewModel> DelCommand { get; private set; }
    private void DelCommandExecuted(AuftraegeStandortEntryViewModel Parameter)
    {
      if (Msg.Show("Standorte",
            "Standortwechsel entfernen",
            "Der aktuell gewählte Standortwechsel wird unwiderruflich gelöscht." +
            "<br/><br/>" +
            "Wollen Sie den Vorgang fortsetzen?",
            MsgButtons.YesNo,
            MsgIcons.Question,
            MsgResult.No) == MsgResult.Yes)
      {
        // Soft delete: the record stays in the order's collection, marked as deleted with time and
        // user acronym, and is only removed from Items.
        var Techdat = Parameter.DbEntry.TechDaten;
        Techdat.Geloescht = true;
        Techdat.GeloeschtDatum = DateTime.Now;
        Techdat.GeloeschtUser = MainModule.ActUser.Acronym;

        Items.Remove(Parameter);

        // Removing the last entry makes its predecessor the new last one, which gets the buttons
        // back and becomes editable again.
        Items.ForEach(x => x.Changed("ShowButtonsVisibility"));
        Items.ForEach(x => x.Changed("IsReadOnly"));
        Changed("IsFirstStandortReadOnly");

        Changed("LabelText");
        Changed("HasNoItemsVisibility");
        Changed("HasItemsVisibility");
        Changed("ShowAddButtonVisibility");
      }
    }

    public Boolean IsFirstStandortReadOnly => Items.Count > 0;

    public Auftraege AssociatedAuftrag
    {
      get => _AssociatedAuftrag!;
      set
      {
        _AssociatedAuftrag = value;
        Changed("AssociatedAuftrag");
      }
    }

    public IList<FirmenAdressen> Standorte
    {
      get
      {
        return MainModule.ActMandant.Adressen
          .Where(d => !d.TechDaten.Geloescht)
          .ToList();
      }
    }

    /// <summary>
    /// The add button shows only while the order has no non-deleted location.
    /// </summary>
    public Visibility ShowAddButtonVisibility => (AssociatedAuftrag == null || !AssociatedAuftrag.Durchführungsorte.Where(x => !x.TechDaten.Geloescht).Any()).ToVisibility();

    public void ApplyAuftrag(Auftraege Auftrag)
    {
      AssociatedAuftrag = Auftrag;
      Items.Clear();

      foreach (AuftraegeDurchführungsorte Standort in Auftrag.Durchführungsorte.Where(x => !x.TechDaten.Geloescht))
      {
        AddItem(Standort);
      }

      Changed("IsFirstStandortReadOnly");
      Changed("ShowAddButtonVisibility");
    }

    internal Int32 GetPrevStandortID(AuftraegeStandortEntryViewModel StandortEntry)
    {
      if (Items.Count == 0)
      {
        return 0;
      }

      var Pos = Items.IndexOf(StandortEntry);

      // An entry at position 2 gets the location of the entry at position 1. The first entry, or
      // one not found (IndexOf gives -1), falls back to the order's location, and missing values
      // become 0.
      if (Pos > 0)
      {
        var PrevEntry = Items[Pos - 1];
        return !PrevEntry.StandortID.HasValue ? 0 : PrevEntry.StandortID.Value;
      }
      return !AssociatedAuftrag!.StandortID.HasValue ? 0 : AssociatedAuftrag.StandortID!.Value;
    }

    internal DateTime? GetPrevItemDate(AuftraegeStandortEntryViewModel StandortEntry)
    {
      if (Items.Count == 0)
      {
        return null;
      }

      var Pos = Items.IndexOf(StandortEntry);

      // The first entry, or one not in the list, has no predecessor date.
      return Pos <= 0 ? null : Items[Pos - 1]?.GültigAb;
    }

    private void AddItem(AuftraegeDurchführungsorte Standort)
    {
      Items.Add(new(Standort, this));

      // All entries are notified because the new entry takes the last position, which hides the
      // buttons of the previous last entry and locks it.
      Items.ForEach(x => x.Changed("ShowButtonsVisibility"));
      Items.ForEach(x => x.Changed("IsReadOnly"));

      Changed("IsFirstStandortReadOnly");
      Changed("LabelText");
      Changed("HasNoItemsVisibility");
      Changed("HasItemsVisibility");
    }

    public Visibility HasNoItemsVisibility => (!Items.Any()).ToVisibility();
    public Visibility HasItemsVisibility => Items.Any().ToVisibility();
    protected override bool ChangeTrackingEnabled => false;
    #endregion
  }
}
