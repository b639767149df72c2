/*
 * Edits the shared person data of cases, staff and contact persons. ReadValues copies the entity's
 * fields, nationalities and reference numbers into tracked properties and child view models.
 * WriteValues copies back only changed values, appending new child entities or marking existing
 * ones as changed. Nationality rows are kept consistent with each other: each row's selectable
 * countries leave out those taken by sibling rows. The add and delete commands run through the
 * permission callback before they touch the list, and neither ReadValues nor the delete command
 * leaves the list empty.
 */
using Priletra.life.Content.ViewModels;
using Priletra.life.Content.ViewModels.Items;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.PrintHandler;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Priletra.life.Content.Stammdaten.ViewModels.Items;

public class PersonenBaseViewModel : SingleDbDataItemViewModel<PersonenBase>
{
    /// <summary>
    /// Receives the action to continue with; the callback decides whether and when to invoke it.
    /// </summary>
    public delegate void CheckPermissionDelegate(Action continueExecution);

    private readonly CheckPermissionDelegate CheckPermission;

    /// <summary>
    /// IDs of removed nationality rows that were already stored (ID not 0). It stays null until the
    /// first such deletion, and rows that were never saved are not recorded.
    /// </summary>
    public List<int>? DeletedStaatsangehörigkeitenIDs;

    public PersonenBaseViewModel(PersonenBase item, CheckPermissionDelegate checkPermission) : base(item)
    {
        AddStaatsangehörigkeitCommand = new RelayCommand<StaatsangehörigkeitViewModel>(AddStaatsangehörigkeitExecuted, AddStaatsangehörigkeitCanExecute);
        DeleteStaatsangehörigkeitCommand = new RelayCommand<StaatsangehörigkeitViewModel>(DeleteStaatsangehörigkeitExecuted, DeleteStaatsangehörigkeitCanExecute);
        // A null callback is replaced by one that runs the action at once, so the commands then
        // work without any check.
        CheckPermission = checkPermission ?? ((Action a) => a());
        ResetChangeTracker();
    }

    public override bool SupportsTechDaten => true;

    public int ID
    {
        get => GetValue<int>(nameof(ID));
        set => SetValue(value, nameof(ID));
    }

    public NameTypeViewModel Name
    {
        get => GetValue<NameTypeViewModel>(nameof(Name));
        set => SetValue(value, nameof(Name));
    }
    public string? Geburtsname
    {
        get => GetValue<string?>(nameof(Geburtsname));
        set => SetValue(value, nameof(Geburtsname));
    }

    public DateTime? Geburtsdatum
    {
        get => GetValue<DateTime?>(nameof(Geburtsdatum));
        set => SetValue(value, nameof(Geburtsdatum));
    }

    public string? Geburtsort
    {
        get => GetValue<string?>(nameof(Geburtsort));
        set => SetValue(value, nameof(Geburtsort));
    }
    public Geschlecht? Geschlecht
    {
        get => GetValue<Geschlecht?>(nameof(Geschlecht));
        set => SetValue(value, nameof(Geschlecht));
    }

    public string? Ausweisnummer
    {
        get => GetValue<string?>(nameof(Ausweisnummer));
        set => SetValue(value, nameof(Ausweisnummer));
    }

    public string? Abteilung
    {
        get => GetValue<string?>(nameof(Abteilung));
        set => SetValue(value, nameof(Abteilung));
    }

    public string? Bemerkungen
	{
		get => GetValue<string?>(nameof(Bemerkungen));
	    set => SetValue(value, nameof(Bemerkungen));
	}

    public ObservableCollection<ReferenznummerViewModel> Referenznummern
    {
        get => GetValue<ObservableCollection<ReferenznummerViewModel>>(nameof(Referenznummern));
        set => SetValue(value, nameof(Referenznummern));
    }

    public ObservableCollection<StaatsangehörigkeitViewModel> Staatsangehörigkeiten
    {
        get => GetValue<ObservableCollection<StaatsangehörigkeitViewModel>>(nameof(Staatsangehörigkeiten));
        set => SetValue(value, nameof(Staatsangehörigkeiten));
    }

    public PersonenBaseType Type
    {
        get => GetValue<PersonenBaseType>(nameof(Type));
        set => SetValue(value, nameof(Type));
    }

    public string StaatsangehörigkeitenLabelText
    {
        get => GetValue<string>(nameof(StaatsangehörigkeitenLabelText));
        set => SetValue(value, nameof(StaatsangehörigkeitenLabelText));
    }

    public RelayCommand<StaatsangehörigkeitViewModel> AddStaatsangehörigkeitCommand
    {
        get => GetValue<RelayCommand<StaatsangehörigkeitViewModel>>(nameof(AddStaatsangehörigkeitCommand));
        set => SetValue(value, nameof(AddStaatsangehörigkeitCommand));
    }

    public RelayCommand<StaatsangehörigkeitViewModel> DeleteStaatsangehörigkeitCommand
    {
        get => GetValue<RelayCommand<StaatsangehörigkeitViewModel>>(nameof(DeleteStaatsangehörigkeitCommand));
        set => SetValue(value, nameof(DeleteStaatsangehörigkeitCommand));
    }

    public override void ReadValues(PersonenBase Item)
    {
        ID = Item.ID;
        // The name gets its own view model, which WriteValues later copies back through
        // Name.WriteValues.
        Name = new NameTypeViewModel(Item.Name);
        Geburtsname = Item.Geburtsname;
        Geburtsdatum = Item.Geburtsdatum;
        Geburtsort = Item.Geburtsort;
        // The entity stores the gender as a nullable int; it is cast to the enum here and back to
        // int? in WriteValues.
        Geschlecht = (Geschlecht?)Item.Geschlecht;
        Abteilung = Item.Abteilung;
        Bemerkungen = Item.Bemerkungen;
        Ausweisnummer = Item.Ausweisnummer;
        Staatsangehörigkeiten = new ObservableCollection<StaatsangehörigkeitViewModel>(Item.Staatsangehörigkeiten.Select(x => new StaatsangehörigkeitViewModel(x, this)));
        // A person with no stored nationality gets one unsaved placeholder row set to the unknown
        // country. Single throws unless exactly one listing entry is flagged IsUnbekannt.
        if (Staatsangehörigkeiten.Count < 1)
        {
            Staatsangehörigkeiten.Add(new StaatsangehörigkeitViewModel(this)
            {
                LandID = Enumerations.Listings.Staatsangehörigkeiten.Single(x => x.IsUnbekannt).LandId
            });
        }
        // Available lists are computed only after the whole collection exists, because each row
        // excludes its siblings' countries. The placeholder's LandID was set before the row was
        // added, so its own list was not yet built then.
        foreach (var item2 in Staatsangehörigkeiten)
        {
            item2.UpdateAvailableStaatsangehörigkeiten();
        }
        // Keeps the singular or plural label in step with adds and removals. The handler is
        // attached to this newly created collection, and the call below sets the initial text.
        Staatsangehörigkeiten.CollectionChanged += delegate
        {
            UpdateStaatsangehörigkeitenLabelText();
        };
        UpdateStaatsangehörigkeitenLabelText();
        // Reference numbers are always created with the person owner type, whatever the concrete
        // entity is.
        Referenznummern = new ObservableCollection<ReferenznummerViewModel>(Item.Referenznummern.Select(x => new ReferenznummerViewModel(x, RefNumOwnerType.Person)));
        // Maps the runtime entity type to PersonenBaseType; any other subtype falls back to
        // PersonenBase.
        PersonenBaseType type = Item switch
        {
            Fälle => PersonenBaseType.Fälle, 
            Mitarbeiter => PersonenBaseType.Mitarbeiter, 
            KontakteAnsprechpartner => PersonenBaseType.KontakteAnsprechpartner, 
            _ => PersonenBaseType.PersonenBase, 
        };
        Type = type;
    }

    /// <summary>
    /// Each scalar is assigned only when it differs from the entity, so unchanged entity properties
    /// are left untouched.
    /// </summary>
    public override void WriteValues(PersonenBase Item)
    {
        Name.WriteValues(Item.Name);
        if (!object.Equals(Geburtsname, Item.Geburtsname))
        {
            Item.Geburtsname = Geburtsname;
        }
        if (!object.Equals(Geburtsdatum, Item.Geburtsdatum))
        {
            Item.Geburtsdatum = Geburtsdatum;
        }
        if (!object.Equals(Geburtsort, Item.Geburtsort))
        {
            Item.Geburtsort = Geburtsort;
        }
        // The enum is converted to int? before comparing. object.Equals on a boxed enum and a
        // boxed int returns false even for equal numbers, so without this cast the gender would be
        // assigned on every write.
        int? geschlecht = (int?)Geschlecht;
        if (!object.Equals(geschlecht, Item.Geschlecht))
        {
            Item.Geschlecht = geschlecht;
        }
        if (!object.Equals(Abteilung, Item.Abteilung))
        {
            Item.Abteilung = Abteilung;
        }
        if (!object.Equals(Bemerkungen, Item.Bemerkungen))
        {
            Item.Bemerkungen = Bemerkungen;
        }
        if (!object.Equals(Ausweisnummer, Item.Ausweisnummer))
        {
            Item.Ausweisnummer = Ausweisnummer;
        }
        // Only rows whose tracker reports changes are written. vm.WriteValues resets that tracker,
        // so a repeated save skips them.
        var array = Staatsangehörigkeiten.Where(x => x.HasChanges).ToArray();
        foreach (StaatsangehörigkeitViewModel vm in array)
        {
            // Finds the stored entity by ID. A row with ID 0 never matches, and the x.ID != 0
            // guard also keeps unsaved entities from matching, so such a row gets a fresh entity.
            // SingleOrDefault throws if two entities share the ID.
            var staatsangehörigkeiten = Item.Staatsangehörigkeiten.SingleOrDefault(x => x.ID == vm.ID && x.ID != 0) ?? new Staatsangehörigkeiten();
            vm.WriteValues(staatsangehörigkeiten);
            // A new entity still has ID 0 after vm.WriteValues, which copies only LandID. It is
            // linked to this person and added, while an existing one is marked through
            // TechDaten.ChangedNow.
            if (staatsangehörigkeiten.ID == 0)
            {
                staatsangehörigkeiten.PersonID = ID;
                Item.Staatsangehörigkeiten.Add(staatsangehörigkeiten);
            }
            else
            {
                staatsangehörigkeiten.TechDaten.ChangedNow();
            }
        }
        // Reference numbers with a null or empty Value are skipped even if changed, so blank rows
        // never create or update an entity. The rest follow the same match-or-add rule as the
        // nationalities.
        var array2 = Referenznummern.Where(x => x.HasChanges && !string.IsNullOrEmpty(x.Value)).ToArray();
        foreach (ReferenznummerViewModel vm2 in array2)
        {
            var referenznummer = Item.Referenznummern.SingleOrDefault(x => x.ID == vm2.ID && x.ID != 0) ?? new Referenznummern();
            vm2.WriteValues(referenznummer);
            if (referenznummer.ID == 0)
            {
                referenznummer.PersonID = ID;
                Item.Referenznummern.Add(referenznummer);
            }
            else
            {
                referenznummer.TechDaten.ChangedNow();
            }
        }
    }

    public void UpdateStaatsangehörigkeitenLabelText()
    {
        // Example: two or more rows give the plural label; one row, or none, gives the singular.
        StaatsangehörigkeitenLabelText = ((Staatsangehörigkeiten.Count > 1) ? "Staatsangehörigkeiten:" : "Staatsangehörigkeit:");
    }

    /// <summary>
    /// Adding needs a row to insert after, and is blocked while any row holds a negative LandID.
    /// </summary>
    private bool AddStaatsangehörigkeitCanExecute(StaatsangehörigkeitViewModel item)
    {
        return item != null && !Staatsangehörigkeiten.Any(x => x.LandID < 0);
    }

    private void AddStaatsangehörigkeitExecuted(StaatsangehörigkeitViewModel item)
    {
        CheckPermission(delegate
        {
            AddStaatsangehörigkeit(item);
        });
    }

    private void AddStaatsangehörigkeit(StaatsangehörigkeitViewModel item)
    {
        // The new row goes right after the clicked one. For rows [A, B] and item A, IndexOf gives
        // 0 and the row lands at index 1. An item not in the list gives -1 + 1 = 0, so the row
        // goes to the top.
        int index = Staatsangehörigkeiten.IndexOf(item) + 1;
        var staatsangehörigkeitViewModel = new StaatsangehörigkeitViewModel(this);
        Staatsangehörigkeiten.Insert(index, staatsangehörigkeitViewModel);
        // The list is refreshed after inserting, so it already leaves out all siblings' countries;
        // First throws when every country is taken. Setting LandID then refreshes every row's list
        // through OnLandIDChanged.
        staatsangehörigkeitViewModel.UpdateAvailableStaatsangehörigkeiten();
        staatsangehörigkeitViewModel.LandID = staatsangehörigkeitViewModel.AvailableStaatsangehörigkeiten.First().LandId;
        staatsangehörigkeitViewModel.IsFocused = true;
    }

    /// <summary>
    /// Rows with a negative LandID cannot be deleted.
    /// </summary>
    private bool DeleteStaatsangehörigkeitCanExecute(StaatsangehörigkeitViewModel item)
    {
        return item != null && item.LandID >= 0;
    }

    private void DeleteStaatsangehörigkeitExecuted(StaatsangehörigkeitViewModel item)
    {
        CheckPermission(delegate
        {
            DeleteStaatsangehörigkeit(item);
        });
    }

    private void DeleteStaatsangehörigkeit(StaatsangehörigkeitViewModel item)
    {
        // The row's own LandID stays in its available list, so this lookup finds it as long as the
        // country is in the listing; Single throws otherwise.
        string name = item.AvailableStaatsangehörigkeiten.Single((Enumerations.Staatsangehörigkeit x) => x.LandId == item.LandID).Name;
        // The default answer is No, and anything but Yes cancels the deletion.
        if (Msg.Show("Staatsangehörigkeiten", "Staatsangehörigkeit löschen", "Möchten Sie diese Staatsangehörigkeit (" + name + ") wirklich löschen?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) != MsgResult.Yes)
        {
            return;
        }
        // With several rows, the row is removed and, if it was stored, its ID is recorded. The
        // other rows are then refreshed so its country becomes selectable again.
        if (Staatsangehörigkeiten.Count > 1)
        {
            Staatsangehörigkeiten.Remove(item);
            if (item.ID != 0)
            {
                DeletedStaatsangehörigkeitenIDs = DeletedStaatsangehörigkeitenIDs ?? new List<int>();
                DeletedStaatsangehörigkeitenIDs.Add(item.ID);
            }
            StaatsangehörigkeitViewModel[] array = Staatsangehörigkeiten.ToArray();
            for (int i = 0; i < array.Length; i++)
            {
                StaatsangehörigkeitViewModel staatsangehörigkeitViewModel = array[i];
                staatsangehörigkeitViewModel.UpdateAvailableStaatsangehörigkeiten();
            }
        }
        else
        {
            // The last row is never removed. It is reset to the unknown country instead, and the
            // LandID setter refreshes the lists.
            item.LandID = Enumerations.Listings.Staatsangehörigkeiten.Single((Enumerations.Staatsangehörigkeit x) => x.IsUnbekannt).LandId;
        }
    }
}
