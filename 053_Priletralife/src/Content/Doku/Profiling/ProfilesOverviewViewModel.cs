/*
 * Lists the current client's profiling templates and lets the user open, configure, duplicate,
 * create or delete them. Loading runs a stored-procedure query on a worker thread, wraps each row
 * in an OverviewTemplateViewModel sorted by name, and appends a "Neues Profil" placeholder at the
 * end. Open and Settings both pass through StartLoadProfile and LoadOrCreateProfile. That path
 * either loads a stored template, or first saves a new blank or copied template and then loads it.
 * It then hands the entity graph to a callback that navigates through the parent page view model,
 * where busy state is cleared. Delete is reached through the action menu, asks for confirmation,
 * soft-deletes the row and reloads the list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.WindowsUI.Internal;
using DevExpress.Xpf.WindowsUI.Navigation;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.Doku.Profiling.ViewModels;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.StoredProcedureClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Identity;
using Priletra.life.Managers.Permissions;
using Priletra.life.Resources;
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.HamburgerMenu;
using Raldero.Components.UI;
using Raldero.Components.UI.DataErrorInfoSupport;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Messages;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Doku.Profiling;

public class ProfilesOverviewViewModel : NavigationAwareDataViewModelBase, ISupportsActionMenu
{
    /// <summary>
    /// These ids go to PermissionManager, with ViewPermissionId as the page id and the edit and
    /// delete ids as command ids checked under it.
    /// </summary>
    internal const string ViewPermissionId = "D63FBCF1-DA74-40ED-88FD-B1F93918ED92";
    internal const string EditPermissionId = "1C27C79D-E328-4047-8734-6EEE0634A692";
    internal const string DelPermissionId = "ADE394FB-BD58-4603-A608-FF14DAD6DD1A";

    public ProfilesOverviewViewModel()
    {
        OkDialogCommand = new UICommand { Id = MessageResult.OK, Caption = Strings.ButtonTextSaveAndClose, IsCancel = false, IsDefault = true };
        CancelDialogCommand = new UICommand { Id = MessageResult.Cancel, Caption = "Abbre_chen", IsCancel = true, IsDefault = false };
        NavigateCommand = new RelayCommand<NavigationItem>(NavigateCommandExecuted, NavigateCommandCanExecute);
        AddCommand = new RelayCommand<OverviewTemplateViewModel>(AddCommandExecuted, AddCommandCanExecute);
        OpenCommand = new RelayCommand<OverviewTemplateViewModel>(OpenCommandExecuted, OpenCommandCanExecute);
        // Settings reuses OpenCommandCanExecute, so the same entries enable both Open and
        // Settings.
        SettingsCommand = new RelayCommand<OverviewTemplateViewModel>(SettingsCommandExecuted, OpenCommandCanExecute);
        SelectCommand = new RelayCommand<ISelectable>(SelectCommandExecuted, SelectCommandCanExecute);
        ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
    }

    public new RelayCommand<OverviewTemplateViewModel> AddCommand { get; set; }

    private void AddCommandExecuted(OverviewTemplateViewModel profile)
        => PermissionManager.ProtectCommand(EditPermissionId, (Raldero.Infrastructure.Interfaces.ISupportViewPermission)NavigationViewModel, () =>
        {
        }, false);

    /// <summary>
    /// A copy needs the full template graph (forms, points, competences, indicators), so the
    /// template is loaded first and copying runs in the load callback. Without a template, creation
    /// starts at once.
    /// </summary>
    private void CreateProfile(OverviewTemplateViewModel templateProfile, Action<ProfilingVorlagen> createCallback)
    {
        var hasTemplate = templateProfile != null;
        SetBusy(hasTemplate ? "Profil wird dupliziert..." : "Profil wird erstellt...");

        if (hasTemplate)
        {
            LoadProfileCore(templateProfile.TemplateId, profile => CreateProfileCore(profile, createCallback));
            return;
        }

        CreateProfileCore(null, createCallback);
    }

    /// <summary>
    /// Exceptions are caught here because this method is async void. The whole new entity tree is
    /// saved with one SaveChangesAsync. It is then reloaded by its new ID, so the callback gets the
    /// same manually wired graph as a normal open.
    /// </summary>
    private async void CreateProfileCore(ProfilingVorlagen templateProfile, Action<ProfilingVorlagen> createCallback)
    {
        try
        {
            var newTemplate = new ProfilingVorlagen();

            await using var db = ConnectionManager.NewDataContext("CreateProfileCore");

            var userMandantId = IdentityManager.ClientId;

            newTemplate.MandantID = userMandantId;
            // A blank profile starts with Aufrunden true, and a copy keeps the source value.
            newTemplate.Aufrunden = templateProfile?.Aufrunden ?? true;
            newTemplate.Bezeichnung = templateProfile != null ? $"{templateProfile.Bezeichnung} (Kopie)" : "Neues SSA-Profil";
            newTemplate.Eigenschaften = templateProfile?.Eigenschaften;

            if (templateProfile != null)
            {
                #region Punkte kopieren
                // Punkte kopieren
                templateProfile.Punkte.ForEach(f => newTemplate.Punkte.Add(new ProfilingVorlagenPunkte
                {
                    Bezeichnung = f.Bezeichnung,
                    Eigenschaften = f.Eigenschaften,
                    Kuerzel = f.Kuerzel,
                    Reihenfolge = f.Reihenfolge
                }));
                #endregion

                #region Kompetenzen kopieren
                // Maps each source indicator instance to its copy. Every indicator referenced by a
                // source form must belong to one of the template's competences, or the lookup
                // below throws KeyNotFoundException and the catch block reports an error. An
                // indicator object appearing twice across competences makes Add throw.
                var oNewIndisLib = new Dictionary<ProfilingVorlagenIndikatoren, ProfilingVorlagenIndikatoren>();

                foreach (var oRes in templateProfile.Kompetenzen)
                {
                    var oNewRes = new ProfilingVorlagenKompetenzen
                    {
                        Bezeichnung = oRes.Bezeichnung,
                        Eigenschaften = oRes.Eigenschaften,
                        KompetenzID = oRes.KompetenzID,
                        Beschreibung = oRes.Beschreibung,
                        Reihenfolge = oRes.Reihenfolge
                    };
                    newTemplate.Kompetenzen.Add(oNewRes);

                    foreach (var oInd in oRes.Indikatoren)
                    {
                        var oNewInd = new ProfilingVorlagenIndikatoren
                        {
                            Bezeichnung = oInd.Bezeichnung,
                            Beschreibung = oInd.Beschreibung,
                            Eigenschaften = oInd.Eigenschaften,
                            Reihenfolge = oInd.Reihenfolge
                        };
                        oNewRes.Indikatoren.Add(oNewInd);

                        // Erstellte Indikatoren merken für das Mapping in den Formularen
                        oNewIndisLib.Add(oInd, oNewInd);
                    }
                }
                #endregion

                #region Formulare kopieren
                foreach (var oForm in templateProfile.Formulare)
                {
                    var oNewForm = new ProfilingVorlagenFormulare
                    {
                        Bezeichnung = oForm.Bezeichnung,
                        Eigenschaften = oForm.Eigenschaften,
                    };
                    newTemplate.Formulare.Add(oNewForm);

                    // Form links are rebuilt by object reference, so EF inserts the new indicators
                    // and link rows in the same save.
                    foreach (var oFormInd in oForm.Indikatoren)
                    {
                        // Nicht via ID, weil die neuen Indikatoren noch nicht gespeichert wurden und
                        // daher noch keine ID haben → daher das Dictionary oben, um das zu mappen...
                        oNewForm.Indikatoren.Add(new ProfilingVorlagenFormulareIndikatoren { Indikator = oNewIndisLib[oFormInd.Indikator] });
                    }
                }
                #endregion
            }
            else
            {
                #region Erstes Default-Formular erstellen
                // A blank profile gets one form and six grade points. Each point has Kuerzel "1"
                // to "6" and a Reihenfolge equal to its number.
                newTemplate.Formulare.Add(new ProfilingVorlagenFormulare
                {
                    Bezeichnung = "Erstes Formular",
                });
                // Default-Punkte erzeugen
                newTemplate.Punkte.Add(new ProfilingVorlagenPunkte { Bezeichnung = "Note 1", Kuerzel = "1", Reihenfolge = 1 });
                newTemplate.Punkte.Add(new ProfilingVorlagenPunkte { Bezeichnung = "Note 2", Kuerzel = "2", Reihenfolge = 2 });
                newTemplate.Punkte.Add(new ProfilingVorlagenPunkte { Bezeichnung = "Note 3", Kuerzel = "3", Reihenfolge = 3 });
                newTemplate.Punkte.Add(new ProfilingVorlagenPunkte { Bezeichnung = "Note 4", Kuerzel = "4", Reihenfolge = 4 });
                newTemplate.Punkte.Add(new ProfilingVorlagenPunkte { Bezeichnung = "Note 5", Kuerzel = "5", Reihenfolge = 5 });
                newTemplate.Punkte.Add(new ProfilingVorlagenPunkte { Bezeichnung = "Note 6", Kuerzel = "6", Reihenfolge = 6 });
                #endregion
            }

            db.ProfilingVorlagen.Add(newTemplate);
            // Saving assigns newTemplate.ID, which the reload below depends on.
            await db.SaveChangesAsync();

            LoadProfileCore(newTemplate.ID, createCallback);
        }
        catch (Exception exception)
        {
            Log.Error(exception, "ProfilesOverviewViewModel::CreateProfileCore() Exception");

            // Busy state is cleared here only on failure. On success the callback (Navigate)
            // clears it.
            ClearBusy();

            Msg.Show("Fehler", "Fehler beim Erstellen", "Es gab einen Fehler beim Erstellen des Profils!", MsgButtons.OK, MsgIcons.Error, MsgResult.OK, exception);
        }
    }

    private bool AddCommandCanExecute(OverviewTemplateViewModel arg) => true;

    public RelayCommand<string> ActionCommand { get; set; }

    private void ActionCommandExecuted(string arg)
    {
        switch (arg)
        {
            case "Delete":
                // Single holds because the CanExecute check requires a selected entry and
                // SelectCommandExecuted leaves at most one entry selected.
                StartDeleteProfile(Profiles.Single(p => p.IsSelected));
                break;
        }
    }

    /// <summary>
    /// The user must answer Yes in the HTML-formatted confirmation before any permission check or
    /// database work happens.
    /// </summary>
    private async void StartDeleteProfile(OverviewTemplateViewModel profile)
    {
        var sMsgText = "Sind Sie sicher, dass Sie das Analyseprofil \"<b>" + profile.Bezeichnung + "</b>\" löschen möchten?" +
            "<br/><br/>Beachten Sie dabei, dass das Profil dann für neue Analysen nicht mehr zur Verfügung steht. Vorhandene Analysen, " +
            "die auf dieses Profil aufbauen, bleiben jedoch bestehen. Diese müssen ggfs. bei jeder einzelnen Tn gelöscht werden.";

        if (Msg.Show("SSA-Profile", "Profil löschen", sMsgText, MsgButtons.YesNo, MsgIcons.Question) == MsgResult.Yes)
        {
            await DeleteProfile(profile);
        }
    }

    private async Task DeleteProfile(OverviewTemplateViewModel profile)
    {
        // If any check returns false, a PermissionException is thrown before the database is
        // touched.
        if (!PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId)
            || !PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId)
            || !PermissionManager.ProtectCommand(ViewPermissionId, DelPermissionId))
        {
            throw new PermissionException("Ihre Berechtigungen reichen nicht aus, um dieses Stärken--/Schwächen-Analyseprofil zu löschen.");
        }

        await using var db = ConnectionManager.NewDataContext("DeleteProfile");
        // The query is filtered by the current client, so only the client's own templates match.
        // SingleAsync throws when there is no match. The row is not removed: its TechDaten is
        // changed through DeletedNow and then saved.
        var technical = (await db.ProfilingVorlagen
            .SingleAsync(p => p.ID == profile.TemplateId
                && p.MandantID == IdentityManager.ClientId)).TechDaten;
        technical.DeletedNow();
        await db.SaveChangesAsync();

        // Reloads Profiles from the database so the list reflects the change.
        await LoadDataAsync();
    }

    private bool ActionCommandCanExecute(string arg)
    {
        // Delete is enabled only when a selected entry has a MandantID, so entries without one
        // cannot be deleted. A null argument disables the command, and any other action string
        // throws.
        return arg switch
        {
            "Delete" => Profiles?.Any(p => p.IsSelected && p.MandantID.HasValue) == true,
            null => false,
            _ => throw new ArgumentOutOfRangeException(nameof(arg), arg, null)
        };
    }

    public RelayCommand<ISelectable> SelectCommand { get; set; }

    /// <summary>
    /// Toggle selection. If A is selected and A is clicked, every entry becomes unselected. If B is
    /// clicked, only B becomes selected and all others are cleared.
    /// </summary>
    private void SelectCommandExecuted(ISelectable oAnalysis) => Profiles.ForEach(x => x.IsSelected = (oAnalysis == x) && !oAnalysis.IsSelected);

    private bool SelectCommandCanExecute(ISelectable oAnalysis) => oAnalysis != null;

    public RelayCommand<OverviewTemplateViewModel> OpenCommand { get; set; }

    public RelayCommand<OverviewTemplateViewModel> SettingsCommand { get; set; }

    private void OpenCommandExecuted(OverviewTemplateViewModel oProfile)
    {
        StartLoadProfile(oProfile, ProfileLoadedOpen);
    }

    private void SettingsCommandExecuted(OverviewTemplateViewModel oProfile)
    {
        StartLoadProfile(oProfile, ProfileLoadedSettings);
    }

    /// <summary>
    /// Busy state is set before loading. It is cleared later by Navigate or by a create failure.
    /// </summary>
    private void StartLoadProfile(OverviewTemplateViewModel oProfile, Action<ProfilingVorlagen> callbackAction)
    {
        if (oProfile == null)
        {
            throw new ArgumentNullException(nameof(oProfile));
        }

        SetBusy("Profil wird abgerufen...");

        LoadOrCreateProfile(oProfile.TemplateId, callbackAction);
    }

    private void ProfileLoadedOpen(ProfilingVorlagen profile)
    {
        Navigate(new ProfileViewModel(profile), "ProfileContentView");
    }

    private void ProfileLoadedSettings(ProfilingVorlagen profile)
    {
        Navigate(new ProfileViewModel(profile), "ProfileSettingsView");
    }

    /// <summary>
    /// Both casts require the parent to be a ProfilingProfilesPageViewModel. SelectedProfile is set
    /// before navigation, and the profile is also passed as the navigation parameter.
    /// </summary>
    private void Navigate(ProfileViewModel profile, string viewName)
    {
        ((ProfilingProfilesPageViewModel)NavigationViewModel).SelectedProfile = profile;

        ((ProfilingProfilesPageViewModel)NavigationViewModel).NavigationService.Navigate(viewName, profile);

        ClearBusy();
    }

    public ProfileViewModel Profile { get; set; }

    /// <summary>
    /// Static entry point that loads an existing template by id without this view model's create
    /// path.
    /// </summary>
    internal static void LoadProfile(long profileId, Action<ProfilingVorlagen> LoadCallback)
    {
        LoadProfileCore(profileId, LoadCallback);
    }

    /// <summary>
    /// Id 0 marks the placeholder entry. The currently selected entry, if any, becomes the template
    /// to duplicate, and with no selection a blank profile is created. SingleOrDefault throws if
    /// more than one entry is selected.
    /// </summary>
    internal void LoadOrCreateProfile(long profileId, Action<ProfilingVorlagen> LoadCallback)
    {
        if (profileId == 0)
        {
            CreateProfile(Profiles.SingleOrDefault(x => x.IsSelected), LoadCallback);
            return;
        }

        LoadProfileCore(profileId, LoadCallback);
    }

    /// <summary>
    /// Loads the template, then fetches base competences, indicators and form-indicator links in
    /// separate queries and wires their navigation properties by hand. Errors are logged and shown,
    /// and the callback is then not invoked.
    /// </summary>
    internal static async void LoadProfileCore(long profileId, Action<ProfilingVorlagen> LoadCallback)
    {
        try
        {
            await using var db = ConnectionManager.NewDataContext("LoadProfileById");

            // Template-ID
            var oTemplate = await db.ProfilingVorlagen.Include(x => x.Formulare.Select(y => y.Indikatoren))
                .Include(x => x.Punkte)
                .Include(x => x.Kompetenzen.Select(z => z.Indikatoren))
                .Include(x => x.Kompetenzen.Select(z => z.Basiskompetenz))
                .SingleAsync(x => x.ID == profileId);

            // compIds holds the referenced base competence ids. baseCompIds holds the template's
            // own competence row ids, which indicators point to through ProfilkompetenzID.
            var compIds = oTemplate.Kompetenzen.Select(x => x.KompetenzID).ToArray();
            var baseCompIds = oTemplate.Kompetenzen.Select(x => x.ID).ToArray();
            var formIds = oTemplate.Formulare.Select(x => x.ID).ToArray();

            var basicProfile = await db.Kompetenzen
                .Where(x => compIds.Contains(x.ID))
                .ToArrayAsync();

            var indis = await db.ProfilingVorlagenIndikatoren
                .Where(x => baseCompIds.Contains(x.ProfilkompetenzID))
                .ToArrayAsync();

            // Link rows are restricted to this template's forms and to indicators loaded above.
            var formIndis = await db.ProfilingVorlagenFormulareIndikatoren
                .Where(x => formIds.Contains(x.FormularID) && indis.Select(y => y.ID).Contains(x.IndikatorID))
                .ToArrayAsync();

            // Zuordnungen manuell zusammenbauen
            foreach (var k in oTemplate.Kompetenzen)
            {
                // Single throws if a referenced base competence row is missing, which ends in the
                // error message below.
                k.Basiskompetenz = basicProfile.Single(x => x.ID == k.KompetenzID);
            }

            foreach (var k in oTemplate.Kompetenzen)
            {
                // Each indicator gets its owning competence set and is added to that competence's
                // collection.
                foreach (var x in indis.Where(x => x.ProfilkompetenzID == k.ID))
                {
                    x.Profilkompetenz = k;
                    k.Indikatoren.Add(x);
                }
            }

            foreach (var f in oTemplate.Formulare)
            {
                foreach (var x in formIndis.Where(x => x.FormularID == f.ID))
                {
                    // Each link is resolved to the indicator instance in indis, so forms and
                    // competences share the same indicator objects.
                    x.Indikator = indis.Single(y => y.ID == x.IndikatorID);
                    x.Formular = f;
                    f.Indikatoren.Add(x);
                }
            }

            // The callback runs only after the graph is fully assembled.
            LoadCallback(oTemplate);
        }
        catch (Exception exception)
        {
            Log.Error(exception, "ProfilesOverviewViewModel::LoadProfileCore() Exception");

            Msg.Show("Fehler", "Fehler beim Laden", "Es gab einen Fehler beim Laden des Profils!", MsgButtons.OK, MsgIcons.Error, MsgResult.OK, exception);
        }
    }

    /// <summary>
    /// The command is enabled for the placeholder, for entries with a MandantID, or when the
    /// current user's IsSeltaniaDevDb flag is set.
    /// </summary>
    private bool OpenCommandCanExecute(OverviewTemplateViewModel arg) => arg.IsNewFakeEntry || arg.MandantID.HasValue || IdentityManager.User.IsSeltaniaDevDb;

    /// <summary>
    /// Permission checks come first. An existing analysis without changes returns true without
    /// touching the database. A new one (Id 0) is added through EntryBase, and an existing one is
    /// loaded with its FormulareTn and Categories before WriteValues copies the edited values into
    /// it.
    /// </summary>
    private async Task<bool> UpdateItemAsync(AnalysisViewModel editedAnalysis)
    {
        if (!PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "241E3278-20FE-40DA-A34D-25F190117135")
            || !PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId)
            || !PermissionManager.ProtectCommand(ViewPermissionId, EditPermissionId))
        {
            throw new PermissionException("Ihre Berechtigungen reichen nicht aus, um diese Stärken--/Schwächenanalyse zu ändern.");
        }

        var isNew = editedAnalysis.Id == 0;
        if (!isNew && !editedAnalysis.HasChanges)
        {
            return true;
        }

        Log.Info($"Profiling Profil Id {editedAnalysis.Id} hat Änderungen.");
        await using var db = ConnectionManager.NewDataContext("UpdateItemAsync");

        var profile = isNew ? new ProfilingTn() : await db.ProfilingTn.Include("FormulareTn").Include("Categories").SingleAsync(x => x.ID == editedAnalysis.Id);

        if (isNew)
        {
            db.EntryBase.Add(profile);
        }

        editedAnalysis.WriteValues(profile);

        await db.SaveChangesAsync();
        // After saving, the generated ID is written back, so a later call treats the analysis as
        // existing.
        editedAnalysis.Id = profile.ID;
        editedAnalysis.Profilvorlage = Profile;

        Log.Info($"Profiling Profil Id {editedAnalysis.Id} gespeichert.");
        return true;
    }

    private readonly UICommand OkDialogCommand;
    private readonly UICommand CancelDialogCommand;

    public RelayCommand<NavigationItem> NavigateCommand { get; private set; }

    private bool NavigateCommandCanExecute(NavigationItem Item) => true;

    /// <summary>
    /// Navigation is done by setting the parent page's hamburger menu selection to the chosen item.
    /// </summary>
    private void NavigateCommandExecuted(NavigationItem Item) => ((ProfilingProfilesPageViewModel)NavigationViewModel).HamburgerMenuSelectedItem = Item;

    private ProfilingPageViewModel ParentData => NavigationViewModel as ProfilingPageViewModel;

    public string HeadlineTextNew => "Stärken-/Schwächen-Analyseprofile";

    public string DescriptionTextNew => "Wählen Sie das zu bearbeitende Profil aus. " +
                                        "Standardprofile können nicht geändert werden. " +
                                        "Um ein neues Profil zu erstellen, duplizieren Sie ein vorhandenes Profil " +
                                        "oder erstellen Sie ein neues durch den Klick auf \"Neues Profil\":";

    /// <summary>
    /// After any load the placeholder is always present, so this is Visible once Profiles has been
    /// set. ProfilesChanged raises the change notification whenever Profiles is assigned.
    /// </summary>
    public Visibility NewVisibility => (Profiles?.Any() == true).ToVisibility();

    public OverviewTemplateViewModel[] Profiles
    {
        get => GetValue<OverviewTemplateViewModel[]>();
        private set => SetValue(value, ProfilesChanged);
    }

    private void ProfilesChanged()
    {
        RaisePropertyChanged(nameof(NewVisibility));
    }

    public EntryCategories[] Categories
    {
        get => GetValue<EntryCategories[]>();
        private set => SetValue(value);
    }

    public NavigationItem[] Items
    {
        get => GetValue<NavigationItem[]>();
        set => SetValue(value);
    }

    public override void NavigatedTo(NavigationEventArgs e)
    {
        // The navigation parameter must be a ProfilingProfilesPageViewModel. It is set as the
        // parent view model before the base handling runs.
        var navigationPage = (ProfilingProfilesPageViewModel)e.Parameter;
        ((ISupportParentViewModel)this).ParentViewModel = navigationPage;
        base.NavigatedTo(e);
    }

    /// <summary>
    /// async void override. Busy state wraps the reload and is cleared after Profiles has been
    /// replaced.
    /// </summary>
    public override async void LoadData(LoadEventMessage data)
    {
        SetBusy("Die Übersicht wird aktualisiert...");
        await LoadDataAsync();
        ClearBusy();
    }

    private async Task LoadDataAsync()
    {
        Log.Debug("OverviewViewModel::LoadDataAsync() begin");

        await using var db = ConnectionManager.NewDataContext("LoadDataAsync");

        // The stored-procedure call runs on the thread pool, and Profiles is assigned after the
        // await completes.
        Profiles = CreateTemplatesViewModel(await Task.Run(LoadProfilingTemplates));
    }

    private OverviewTemplateViewModel[] CreateTemplatesViewModel(ProfilingTemplate[] data)
    {
        // Rows are sorted by Bezeichnung and the placeholder is appended afterwards, so it always
        // stays last whatever its name.
        return data.Select(x => new OverviewTemplateViewModel(x))
            .OrderBy(x => x.Bezeichnung)
            .Append(CreateDefaultTemplateEntry())
            .ToArray();
    }

    private OverviewTemplateViewModel CreateDefaultTemplateEntry()
    {
        return new OverviewTemplateViewModel
        {
            Bezeichnung = "Neues Profil",
            IsNewFakeEntry = true
        };
    }

    private OverviewAnalysisViewModel[] CreateAnalysisViewModel(ProfilingTnAnalysis[] data)
    {
        return data.Select(x => new OverviewAnalysisViewModel(x)).ToArray();
    }

    private ProfilingTemplate[] LoadProfilingTemplates()
    {
        using var db = ConnectionManager.NewDataContext("LoadProfilingTemplates");
        // Templates are filtered by the current client id.
        return db.GetProfilingTemplatesResults(IdentityManager.ClientId, false);
    }

    /// <summary>
    /// Every load request is accepted. Save requests are declined, and SaveData reports success
    /// without writing anything.
    /// </summary>
    public override bool LoadDataRequested(LoadEventMessage data) => true;

    public override bool SaveDataRequested(SaveEventMessage data) => false;

    public override bool SaveData(SaveEventMessage data) => true;

    private ActionItemBase[] actionMenuItems;

    /// <summary>
    /// The menu is created on first access and then reused. Its single item sends "Delete" to
    /// ActionCommand, so ActionCommandCanExecute controls whether it is enabled.
    /// </summary>
    public ActionItemBase[] ActionMenuItems => actionMenuItems ??= new ActionItemBase[]
    {
        new ActionItem("Ausgewähltes Profil löschen...", "trash-small", ActionCommand, "Delete"),
    };
    public ActionItemBase[] ContextMenuItems { get; set; }
    public Action<ISupportsActionMenu> UpdateActionMenuItems { get; set; }
}
