/*
 * Edits a Mandanten entity: ReadValues copies its fields, name parts and reference numbers into
 * child view models, and WriteValues copies back only the fields that differ or whose child
 * reports changes. The company name and the person name are built with callbacks to
 * UpdateAnzeigenameItems, so editing either one rebuilds the list of display-name suggestions.
 * Club data (Vereinsdaten) is loaded only when the entity already has such a record. MakeVerein
 * creates a new one, and the MadeVerein flag tells WriteValues to attach it to the entity instead
 * of looking up an existing record by ID.
 */
using Priletra.life.Content.ViewModels.Items;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using DevExpress.Mvvm;
using DevExpress.Utils;
using Msg = Raldero.Components.Dialogs.Msg;
using MsgButton = Raldero.Components.Dialogs.MsgButtons;
using MsgIcon = Raldero.Components.Dialogs.MsgIcons;
using MsgResult = Raldero.Components.Dialogs.MsgResult;
using Raldero.Components.Extensions;
using Raldero.Enums;
using Priletra.life.Content.Stammdaten;
using Priletra.life.Content.Stammdaten.ViewModels;
using Priletra.life.Content.ViewModels;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.IxraLix.ViewModels.Items;

public class MandantViewModel: SingleDbDataItemViewModel<Mandanten> {
    /// <summary>
    /// Handed to each VereinsdatenViewModel through a lambda and used to open the sport edit
    /// dialog.
    /// </summary>
    private IDialogService SportartEditDialog;
    
    /// <summary>
    /// Set only by MakeVerein; WriteValues then adds the new club record to the entity rather than
    /// updating one by ID.
    /// </summary>
    private bool MadeVerein = false;

    public MandantViewModel(Mandanten item, IDialogService sportartEditDialog) : base(item)
    {
        SportartEditDialog = sportartEditDialog;

        // The list starts empty here; ReadValues and WriteValues in this class do not touch it.
        DeletedRefNumIds = new();
        
        ResetChangeTracker();
    }

    public override bool SupportsTechDaten
    {
        get => true;
    }
    
    public bool IstInterneBg {
        get => GetValue<bool>(); 
        set => SetValue(value);
    }

    public bool IstBg {
        get => GetValue<bool>(); 
        set => SetValue(value);
    }

    public VereinsdatenViewModel? Vereinsdaten {
        get => GetValue<VereinsdatenViewModel?>(); 
        set => SetValue(value);
    }
    
    public ObservableCollection<ReferenznummerViewModel> Referenznummern {
        get => GetValue<ObservableCollection<ReferenznummerViewModel>>(); 
        set => SetValue(value);
    }

    public List<long> DeletedRefNumIds
    {
        get => GetValue<List<long>>();
        set => SetValue(value);
    }
    
    public string? Bemerkungen {
        get => GetValue<string>(); 
        set => SetValue(value);
    }
    
    public FirmennameTypeViewModel Firmenname
    {
        get => GetValue<FirmennameTypeViewModel>(); 
        set => SetValue(value);
    }
    
    public NameTypeViewModel Name
    {
        get => GetValue<NameTypeViewModel>(); 
        set => SetValue(value);
    }
    
    public ObservableCollection<string> AnzeigenameItems
    {
        get => GetValue<ObservableCollection<string>>(); 
        set => SetValue(value);
    }

    public string Anzeigename
    {
        get => GetValue<string>(); 
        set => SetValue(value);
    }
    
    public Gesellschaftsform? Gesellschaftsform {
        get => GetValue<Gesellschaftsform?>(); 
        set => SetValue(value);
    }
    
    public BildungOrganisationsform? BildungOrganisationsform {
        get => GetValue<BildungOrganisationsform?>(); 
        set => SetValue(value);
    }
    
    public bool IsVerein {
        get => GetValue<bool>(); 
        set => SetValue(value);
    }

    public Visibility VereinVisibility {
        get => GetValue<Visibility>(); 
        set => SetValue(value);
    }

    public override void ReadValues(Mandanten item)
    {
        // Firmenname takes the parameterless method directly, while Name's callback receives an
        // argument that is ignored; both end in a rebuild of AnzeigenameItems.
        Firmenname = new(item.Firmenname, UpdateAnzeigenameItems);
        Name = new(item.Name, _ => UpdateAnzeigenameItems());
        Anzeigename = item.Anzeigename;
        Gesellschaftsform = item.Gesellschaftsform;
        BildungOrganisationsform = item.BildungOrganisationsform;
        IstInterneBg = item.IstInterneBg;
        IstBg = item.IstBg;
        Bemerkungen = item.Bemerkungen;
        // Each reference number gets its own view model tagged with RefNumOwnerType.AktMandant.
        Referenznummern = new(item.Referenznummern.Select(x => new ReferenznummerViewModel(x, RefNumOwnerType.AktMandant)));
        // Only the first club record is loaded. With none, IsVerein is false, Vereinsdaten is not
        // set here, and VereinVisibility collapses the club section.
        IsVerein = item.Vereinsdaten.Any();
        if (IsVerein)
        {
            Vereinsdaten = new VereinsdatenViewModel(
                item.Vereinsdaten.First(),
                () => SportartEditDialog
            );
        }
        VereinVisibility = IsVerein.ToVisibility();
        // Runs after Name, Firmenname and Anzeigename are set, so the suggestions see the loaded
        // values and a stored display name is not replaced by the first suggestion.
        UpdateAnzeigenameItems();
        ResetChangeTracker();
    }

    public override void WriteValues(Mandanten item)
    {
        // Child view models write only when they report changes; scalar fields are compared with
        // Equals and assigned only when different.
        if (Firmenname.HasChanges)
        {
            Firmenname.WriteValues(item.Firmenname);
        }
        if (Name.HasChanges)
        {   
            Name.WriteValues(item.Name);
        }
        if (!Equals(item.Anzeigename, Anzeigename))
        {   
            item.Anzeigename = Anzeigename;
        }
        if (!Equals(item.Gesellschaftsform, Gesellschaftsform))
        {   
            item.Gesellschaftsform = Gesellschaftsform;
        }
        if (!Equals(item.BildungOrganisationsform, BildungOrganisationsform))
        {   
            item.BildungOrganisationsform = BildungOrganisationsform;
        }
        if (!Equals(item.IstInterneBg, IstInterneBg))
        {   
            item.IstInterneBg = IstInterneBg;
        }
        if (!Equals(item.IstBg, IstBg))
        {
            item.IstBg = IstBg;
        }
        if (!Equals(item.Bemerkungen, Bemerkungen))
        {   
            item.Bemerkungen = Bemerkungen;
        }

        // A club created by MakeVerein is written into the OriginalItem built there, and that
        // entity is added to the Mandant's collection.
        if (MadeVerein)
        {
            var vd = Vereinsdaten.OriginalItem;
            Vereinsdaten.WriteValues(vd);
            item.Vereinsdaten.Add(vd);
        }
        else if (IsVerein && Vereinsdaten.HasChanges)
        {
            // An existing club record is found by ID with Single, which throws if the collection
            // holds no match or more than one.
            Vereinsdaten.WriteValues(item.Vereinsdaten.Single(x => x.ID == Vereinsdaten.Id));
        }
        ResetChangeTracker();
    }
    
    /// <summary>
    /// Builds a fresh list each time rather than editing the bound one, in this order: company-name
    /// forms, the company name combined with the person's name, then the person's name alone.
    /// Example: with Name1, Name2 and a surname set there are up to four entries, the combined one
    /// being skipped when its name string is empty.
    /// </summary>
    private void UpdateAnzeigenameItems()
    {
        var newItems = new ObservableCollection<string>();

        AddFirmennameChoices(newItems);
        AddNameChoice(newItems);

        this.AnzeigenameItems = newItems;

        // Fills an empty or whitespace display name with the first suggestion; a name already
        // entered is never overwritten.
        if (string.IsNullOrWhiteSpace(Anzeigename) && newItems.Count > 0)
        {
            Anzeigename = newItems[0];
        }
    }
    
    private void AddFirmennameChoices(ObservableCollection<string> newItems)
    {
        // Without Name1 no company-based suggestion is offered, even when Name2 or a surname is
        // set.
        if (!string.IsNullOrEmpty(Firmenname.Name1))
        {
            newItems.Add(Firmenname.ToString(true));
            if (!string.IsNullOrEmpty(Firmenname.Name2))
            {
                newItems.Add(Firmenname.ToString(false));
            }

            AddFirmennameWithNameChoice(newItems);
        }
    }
    
    private void AddFirmennameWithNameChoice(ObservableCollection<string> newItems)
    {
        if (!string.IsNullOrEmpty(Name.Nachname))
        {
            // The combined entry needs a surname and a non-empty name string for this use case;
            // otherwise nothing is added.
            var firmenname = Name.ToString(NameUseCases.MandantenstammdatenFirmennameKombo);
            if (string.IsNullOrEmpty(firmenname))
            {
                return;
            }
            newItems.Add(Firmenname.ToString(firmenname));
        }
    }

    private void AddNameChoice(ObservableCollection<string> newItems)
    {
        if (!string.IsNullOrEmpty(Name.Nachname))
        {
            // Offered whenever a surname exists, whether or not a company name is set.
            newItems.Add(Name.ToString(NameUseCases.MandantenstammdatenName));
        }
    }
    
    public void MakeVerein()
    {
        // The new record is not yet in the entity's collection; it stays in the child view model
        // until WriteValues attaches it.
        var item = new Vereinsdaten()
        {
            Gemeinnützig = false,
            Vereinsart = 99
        };
        Vereinsdaten = new(
            item,
            () => SportartEditDialog
        );
        IsVerein = true;
        MadeVerein = true;
        // Shows the club section at once, matching what ReadValues derives from IsVerein.
        VereinVisibility = Visibility.Visible;
    }
}
