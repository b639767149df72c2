/*
 * Edits one profiling template form. ReadValues copies the entity's id, template id, label, tech
 * data, extended properties and indicator links into observable properties, and WriteValues copies
 * the scalar values, properties and tech data back. UpdateItemAsync checks write permission, opens
 * a fresh data context and either inserts a new entity (Id 0) or loads the existing row by Id. It
 * then writes the values, saves and reads the entity back into the view model. Replacing the
 * indicator collection refreshes TabCaption and GeneratedDescription, while item changes inside it
 * are reported as a change of Indikatoren.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;
using Raldero.Components.Commands;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;
using Priletra.common;

namespace Priletra.life.Content.Doku.Profiling.ViewModels;

public class ProfileFormViewModel : SingleDbDataItemViewModel<ProfilingVorlagenFormulare>
{
    public const string EditPermissionId = "45A02F0C-3DE8-404D-B792-8F3DDC1C75DC";
   
    public ProfileFormViewModel(ProfilingVorlagenFormulare formular)
        : base(formular)
    {
        ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
    }

    public RelayCommand<string> ActionCommand { get; private set; }

    private void ActionCommandExecuted(string obj)
    {
    }

    internal Task<bool> UpdateItemAsync()
    {
        return UpdateItemAsync(this);
    }

    private async Task<bool> UpdateItemAsync(ProfileFormViewModel editedForm)
    {
        // Both checks must pass: write access to the page and the edit command permission. If
        // either fails, the method throws PermissionException instead of returning false.
        if (!PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "1F79C298-13BF-4AD7-875A-53C0F7A7F089", true)
            || !PermissionManager.ProtectCommand("1F79C298-13BF-4AD7-875A-53C0F7A7F089", EditPermissionId, false))
        {
            throw new PermissionException("Ihre Berechtigungen reichen nicht aus, um dieses Analyseprofil zu ändern.");
        }

        // An Id of 0 marks a form not yet stored. An existing form without changes returns true
        // before any data context is opened.
        var isAdd = editedForm.Id == 0;
        if (!isAdd && !editedForm.HasChanges) return true; // nix zu tun

        Log.Info($"Profiling Formular Id {editedForm.Id} hat Änderungen.");

        await using var db = ConnectionManager.NewDataContext("UpdateItemAsync");

        // SingleAsync throws if no row, or more than one row, has this ID.
        var dbItem = isAdd ? new ProfilingVorlagenFormulare() : await db.ProfilingVorlagenFormulare.SingleAsync(x => x.ID == editedForm.Id);
        if (isAdd) db.ProfilingVorlagenFormulare.Add(dbItem);
        editedForm.WriteValues(dbItem);

        await db.SaveChangesAsync();
        // Reading the saved entity back updates Id from the stored row, which matters after an
        // insert, and also assigns a fresh indicator collection.
        editedForm.ReadValues(dbItem);
        Log.Info($"Profiling Formular Id {editedForm.Id} gespeichert.");

        return true;

    }

    private bool ActionCommandCanExecute(string obj)
    {
        // Only "Edit" and "Del" enable the command. Any other parameter, including null, disables
        // it.
        return obj is "Edit" or "Del";
    }

    public override void ReadValues(ProfilingVorlagenFormulare Item)
    {
        Id = Item.ID;
        VorlageId = Item.ProfilvorlageID;
        Bezeichnung = Item.Bezeichnung;
        // Each read assigns a new collection, so OnIndikatorenChanged runs and subscribes to that
        // collection's changes.
        Indikatoren = new ObservableCollection<ProfileFormIndicatorViewModel>(
            Item.Indikatoren.Select(x => { return new ProfileFormIndicatorViewModel(x); }));
        TechDaten = Item.TechDaten;
        Eigenschaften = Item.EnhancedProps;

        ResetChangeTracker();
    }

    public override void WriteValues(ProfilingVorlagenFormulare Item)
    {
        // Only the scalar values, extended properties and tech data are written back; indicator
        // links are not written here.
        WriteValue(Id, Item.ID, v => Item.ID = v);
        WriteValue(VorlageId, Item.ProfilvorlageID, v => Item.ProfilvorlageID = v);
        WriteValue(Bezeichnung, Item.Bezeichnung, v => Item.Bezeichnung = v);
        PropertyManager.SetPropertyString(Item, Eigenschaften);
        WriteTechDaten(Item.TechDaten, TechDaten);
    }
    
    
    #region Database Properties

    public int Id
    {
        get => GetValue<int>();
        private set => SetValue(value);
    }

    public int VorlageId
    {
        get => GetValue<int>();
        private set => SetValue(value);
    }

    public string Bezeichnung
    {
        get => GetValue<string>();
        // TabCaption embeds Bezeichnung, so a label change also raises TabCaption.
        set => SetValue(value, () => RaisePropertyChanged(nameof(TabCaption)));
    }

    /// <summary>
    /// For example, Bezeichnung "Basis" with 3 indicators gives "Basis (3)".
    /// </summary>
    public string TabCaption => $"{Bezeichnung} ({Indikatoren.Count})";
    /// <summary>
    /// If SelectCase returns null, the property yields an empty string.
    /// </summary>
    public string GeneratedDescription => Indikatoren.Count.SelectCase("kein Indikator", "ein Indikator", "{} Indikatoren") ?? "";

    public TechDatenType TechDaten
    {
        get => GetValue<TechDatenType>();
        set => SetValue(value);
    }
    #endregion

    public ObservableCollection<ProfileFormIndicatorViewModel> Indikatoren
    {
        get => GetValue<ObservableCollection<ProfileFormIndicatorViewModel>>();
        set => SetValue(value, OnIndikatorenChanged);
    }

    public ProfilingVorlagenFormulareEnhancedProperties Eigenschaften
    {
        get => GetValue<ProfilingVorlagenFormulareEnhancedProperties>();
        private set => SetValue(value);
    }
  
    private void OnIndikatorenChanged()
    {
        RaisePropertiesChanged(nameof(GeneratedDescription), nameof(TabCaption));

        // Adds, removes and replacements inside the collection are forwarded by
        // IndikatorenCollectionChanged as a change of Indikatoren itself.
        Indikatoren.CollectionChanged += IndikatorenCollectionChanged;
    }

    private void IndikatorenCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        RaisePropertiesChanged(nameof(Indikatoren));
    }
    
    public override bool SupportsTechDaten => true;
}
