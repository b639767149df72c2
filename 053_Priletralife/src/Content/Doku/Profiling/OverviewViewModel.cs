/*
 * Runs the overview page of a parent profiling page. It lists the person's existing analyses and
 * the templates that can start a new one, both read through stored-procedure results on background
 * threads. Opening or creating an analysis loads the full entity with its forms and categories and
 * stores it on the parent page. It then shows a modal dialog whose result leads to a save, a
 * discard of changes, or navigation to a form, notes or average view. Saves and soft deletes go
 * through UpdateItemAsync, and NavigatedTo must run first so the parent view model is set before
 * PersonData is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.Doku.Profiling.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.StoredProcedureClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Infrastructure;
using Priletra.life.Managers.Permissions;
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.HamburgerMenu;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Messages;
using Priletra.common;
using LoadEventMessage = Raldero.Infrastructure.Messages.LoadEventMessage;
using SaveEventMessage = Raldero.Infrastructure.Messages.SaveEventMessage;

namespace Priletra.life.Content.Doku.Profiling
{
    public partial class OverviewViewModel : NavigationAwareDataViewModelBase
    {
        /// <summary>
        /// Permission ids passed to PermissionManager. ViewPermissionId acts as the page id, and
        /// the other three name the edit, analysis-delete and form-delete commands under it.
        /// </summary>
        internal const string ViewPermissionId = "241E3278-20FE-40DA-A34D-25F190117135";
        internal const string EditPermissionId = "C4C08D15-6C33-4A93-A464-911F3E4814D7";
        internal const string DelPermissionId = "4B93FB65-4537-4A18-BAF5-0F8C5E7D669F";
        internal const string DelFormsPermissionId = "5089E16F-D557-4007-9FBC-A92856CB9294";

        /// <summary>
        /// The analysis shown in the analysis dialog, set by OpenAnalysisDialog. All action menu
        /// handlers act on it, and it stays set after the dialog closes.
        /// </summary>
        private AnalysisViewModel EditedAnalysis;
        /// <summary>
        /// Button pair for the analysis dialog. OpenAnalysisDialog restores its Id and Tag to plain
        /// values before each showing.
        /// </summary>
        private readonly UICommand OkDialogCommand;
        private readonly UICommand Ok2DialogCommand;
        private readonly UICommand CancelDialogCommand;
        private readonly UICommand Cancel2DialogCommand;

        public OverviewViewModel()
        {
            // A null CanExecute argument disables Select and OpenSum. Open accepts null here but
            // throws in its Execute handler.
            NavigateCommand = new RelayCommand<NavigationItem>(NavigateCommandExecuted, NavigateCommandCanExecute);
            AddCommand = new RelayCommand<OverviewTemplateViewModel>(AddCommandExecuted, AddCommandCanExecute);
            OpenCommand = new RelayCommand<OverviewAnalysisViewModel>(OpenCommandExecuted, OpenCommandCanExecute);
            OpenSumCommand = new RelayCommand<OverviewAnalysisViewModel>(OpenSumCommandExecuted, OpenSumCommandCanExecute);
            SelectCommand = new RelayCommand<DevExpress.Xpf.WindowsUI.Internal.ISelectable>(SelectCommandExecuted, SelectCommandCanExecute);

            OkDialogCommand = new UICommand { Id = MessageResult.OK, Caption = Resources.Strings.ButtonTextSaveAndClose, IsCancel = false, IsDefault = true };
            CancelDialogCommand = new UICommand { Id = MessageResult.Cancel, Caption = "Abbre_chen", IsCancel = true, IsDefault = false };
            // All four menu entries share one handler pair. The string given as the last argument
            // becomes the command parameter that picks the action.
            ActionMenuCommand = ActionMenuUiCommand.Create(
                                new ActionHeaderItem("Analyse"),
                                new ActionItem("Stammdaten bearbeiten", "tool-pencil-small", new RelayCommand(EditAnalysisCommandExecuted, EditAnalysisCommandCanExecute), "Edit"),
                                new ActionItem("Löschen...", "trash-small", new RelayCommand(EditAnalysisCommandExecuted, EditAnalysisCommandCanExecute), "Delete"),
                                new ActionHeaderItem("Ausgewählte Formulare"),
                                new ActionItem("Vergleichen", "chart-line-2d-dots-small", new RelayCommand(EditAnalysisCommandExecuted, EditAnalysisCommandCanExecute), "Ok"),
                                new ActionItem("Löschen...", "trash-small", new RelayCommand(EditAnalysisCommandExecuted, EditAnalysisCommandCanExecute), "DeleteForms")
            );
            // Separate button pair for the base data dialog, so that dialog never shares instances
            // with the analysis dialog.
            Ok2DialogCommand = new UICommand { Id = MessageResult.OK, Caption = Resources.Strings.ButtonTextSaveAndClose, IsCancel = false, IsDefault = true };
            Cancel2DialogCommand = new UICommand { Id = MessageResult.Cancel, Caption = "Abbre_chen", IsCancel = true, IsDefault = false };
        }

        public ActionMenuUiCommand ActionMenuCommand { get; set; }

        /// <summary>
        /// Compare and DeleteForms need at least one selected form, and Edit and Delete need only
        /// an open analysis. A null SelectedForms counts as none through the == true test, and any
        /// other parameter is disabled.
        /// </summary>
        private bool EditAnalysisCommandCanExecute(object arg)
        {
            return arg switch
            {
                "Ok" => EditedAnalysis?.SelectedForms?.Any() == true,
                "Edit" => EditedAnalysis is not null,
                "Delete" => EditedAnalysis is not null,
                "DeleteForms" => EditedAnalysis?.SelectedForms?.Any() == true,
                _ => false
            };
        }

        private void EditAnalysisCommandExecuted(object arg)
        {
            switch (arg)
            {
                // Closing the analysis dialog with OK makes OpenAnalysisDialog save the analysis
                // and, if forms are selected, navigate to AverageView.
                case "Ok":
                    ((ISupportServices)EditedAnalysis).ServiceContainer.GetService<ICurrentDialogService>().Close(MessageResult.OK);
                    break;
                case "Edit":
                    OpenAnalysisBaseDataDialog(EditedAnalysis);
                    break;
                case "Delete":
                    DeleteAnalysis(EditedAnalysis);
                    break;
                case "DeleteForms":
                    DeleteSelectedForms();
                    break;
            }
        }

        private async void DeleteSelectedForms()
        {
            // The confirmation lists the names of the selected forms. On Yes the analysis dialog
            // is closed with Cancel after the loop, so OpenAnalysisDialog resets the change
            // tracker and reloads the overview. On any other answer the dialog window is activated
            // again.
            if (Msg.Show("Dokumentation","Stärken-/Schwächenanalyse löschen", $"Möchten Sie folgende Formulare mit enthaltenen Daten wirklich löschen?<br><br/>{string.Join("<br/>",EditedAnalysis.SelectedForms.Select(x => x.Bezeichnung))}") == MsgResult.Yes)
            {
                // The selection is copied first, so the loop runs over a fixed list while forms
                // are removed from Formulare.
                foreach (var item in EditedAnalysis.SelectedForms.ToArray())
                {
                    // A form with Id 0 was never stored. It is only removed from the list, with no
                    // permission check and no database write.
                    if (item.Id != 0)
                    {
                        // Checked per saved form. A PermissionException on a later form leaves
                        // earlier forms in this loop already soft-deleted.
                        if (!PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId) || !PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId) || !PermissionManager.ProtectCommand(ViewPermissionId, DelFormsPermissionId, false))
                            throw new PermissionException($"Ihre Berechtigungen reichen nicht aus, um diese Stärken--/Schwächenanalyse zu löschen.");

                        // Soft delete: the record is flagged with time and user acronym and then
                        // updated, not removed from the database.
                        item.TechDaten.Geloescht = true;
                        item.TechDaten.GeloeschtDatum = DateTime.Now;
                        item.TechDaten.GeloeschtUser = IdentityManager.User.Acronym;
                        // This uses the analysis view model's own UpdateItemAsync, not the one in
                        // this class. Only a successful update is logged, but the form leaves
                        // Formulare either way.
                        if (await EditedAnalysis.UpdateItemAsync(item))
                        {
                            Log.Info($"Profiling: Bei Analyse {EditedAnalysis.Id} wurden vom Benutzer folgendes Formular gelöscht: {item.Id} ({item.Bezeichnung})");
                        }
                    }
                    EditedAnalysis.Formulare.Remove(item);
                }
                ((ISupportServices)EditedAnalysis).ServiceContainer.GetService<ICurrentDialogService>().Close(MessageResult.Cancel);
            }
            else
            {
                ((ISupportServices)EditedAnalysis).ServiceContainer.GetService<ICurrentWindowService>().Activate();
            }
        }

        /// <summary>
        /// An unsaved analysis (Id 0) skips the confirmation and the database and only closes the
        /// dialog. The form count picks the phrase that SelectCase adds to the question.
        /// </summary>
        private async void DeleteAnalysis(AnalysisViewModel analysis)
        {
            if (analysis.Id == 0 || Msg.Show("Dokumentation", "Stärken-/Schwächenanalyse löschen", $"Möchten Sie die ausgewählte Analyse \"{analysis.Bezeichnung}\"{analysis.Formulare.Count.SelectCase("", "mit Formular und enthaltenen Daten", "mit {} Formularen und enthaltenen Daten")} wirklich löschen?") == MsgResult.Yes)
            {
                if (analysis.Id != 0)
                {
                    if (!PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId) || !PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId) || !PermissionManager.ProtectCommand(ViewPermissionId, DelPermissionId, false))
                        throw new PermissionException($"Ihre Berechtigungen reichen nicht aus, um diese Stärken--/Schwächenanalyse zu löschen.");

                    analysis.TechDaten.Geloescht = true;
                    analysis.TechDaten.GeloeschtDatum = DateTime.Now;
                    analysis.TechDaten.GeloeschtUser = IdentityManager.User.Acronym;
                    // On success the overview list drops the entry whose TnProfileId equals the
                    // deleted Id, before the reload that follows the dialog's Cancel result.
                    if (await UpdateItemAsync(analysis))
                    {
                        Log.Info($"Profiling: Analyse {analysis.Id} wurde vom Benutzer gelöscht. Bezeichnung: {analysis.Bezeichnung}");
                        Analyses = Analyses.Where(x => x.TnProfileId != analysis.Id).ToArray();
                    }
                }
                ((ISupportServices)analysis).ServiceContainer.GetService<ICurrentDialogService>().Close(MessageResult.Cancel);
            }
            else
            {
                ((ISupportServices)EditedAnalysis).ServiceContainer.GetService<ICurrentWindowService>().Activate();
            }
        }

        /// <summary>
        /// Shows the base data dialog until it ends. OK repeats the dialog only when
        /// UpdateItemAsync returns false, and otherwise invokes the callback. Cancel resets the
        /// change tracker, and any other result returns with changes kept.
        /// </summary>
        private async void OpenAnalysisBaseDataDialog(AnalysisViewModel analysis, Action<AnalysisViewModel>? OkCallback = null)
        {
            while (true)
            {
                // An Id of 0 marks a new, unsaved analysis and selects the creation title.
                var result = GetDialogService("AnalysisBaseDataDialog").ShowDialog(new[] {Ok2DialogCommand, Cancel2DialogCommand}, analysis.Id == 0 ? "Neue Analyse" : "Analyseeigenschaften bearbeiten", analysis).Id;
                switch (result)
                {
                    case MessageResult.OK:
                        if (await UpdateItemAsync(analysis))
                        {
                            OkCallback?.Invoke(analysis);
                            return;
                        }

                        break;
                    case MessageResult.Cancel:
                        analysis.ResetChangeTracker();
                        return;
                    default:
                        return;
                }
            }
        }

        #region Add
        public RelayCommand<OverviewTemplateViewModel> AddCommand { get; set; }

        /// <summary>
        /// Runs only with edit permission on the profiling page. The new entity belongs to the
        /// active registration, takes the chosen template's id and name, and reaches CreateAnalysis
        /// only after a successful save.
        /// </summary>
        private void AddCommandExecuted(OverviewTemplateViewModel profile)
        {
            PermissionManager.ProtectCommand<Views.ProfilingPage>(EditPermissionId, () =>
            {
                AnalysisViewModel newAnalysis = new(new ProfilingTn { TeilnahmeverlaufID = ParentData.PersonData.ActiveRegistration.ID, ProfilvorlageID = profile.TemplateId, Bezeichnung = profile.Bezeichnung }, ParentData.Categories);
                OpenAnalysisBaseDataDialog(newAnalysis, CreateAnalysis);
            }, false);
        }

        /// <summary>
        /// The overview reload makes the new analysis appear in the list. The full analysis is then
        /// loaded by the Id that UpdateItemAsync copied back after saving, and AnalysisLoaded opens
        /// it and clears the busy state set here.
        /// </summary>
        private void CreateAnalysis(AnalysisViewModel newAnalysis)
        {
            LoadData(LoadEventMessage.DefaultSelfRequest(this));
            SetBusy("Analyse wird erstellt...");
            
            LoadAnalysis(newAnalysis.Id, AnalysisLoaded);
        }

        private bool AddCommandCanExecute(OverviewTemplateViewModel arg)
        {
            return true;
        }
        #endregion

        #region Select
        public RelayCommand<DevExpress.Xpf.WindowsUI.Internal.ISelectable> SelectCommand { get; set; }

        /// <summary>
        /// Toggles selection, so a second call on the same item deselects it.
        /// </summary>
        private void SelectCommandExecuted(DevExpress.Xpf.WindowsUI.Internal.ISelectable oAnalysis)
        {
            oAnalysis.IsSelected = !oAnalysis.IsSelected;
        }

        private bool SelectCommandCanExecute(DevExpress.Xpf.WindowsUI.Internal.ISelectable oAnalysis)
        {
            return oAnalysis != null;
        }
        #endregion

        #region OpenSum
        public RelayCommand<OverviewAnalysisViewModel> OpenSumCommand { get; set; }

        /// <summary>
        /// The menu item's parameter is set so later menu navigation to NotesSumView carries the
        /// same analysis. Single throws unless exactly one such item exists.
        /// </summary>
        private void OpenSumCommandExecuted(OverviewAnalysisViewModel oAnalysis)
        {
            ((HamburgerMenuViewModelBase)NavigationViewModel).HamburgerMenuItems.OfType<NavigationItem>().Single(x => x.NavigationTarget == typeof(Views.NotesSumView)).NavigationTargetParameter = oAnalysis;
            ParentData.SelectedAnalysis = oAnalysis;
            NavigationService.Navigate("NotesSumView", oAnalysis, this);
        }

        private bool OpenSumCommandCanExecute(OverviewAnalysisViewModel oAnalysis)
        {
            return oAnalysis != null;
        }
        #endregion

        #region Open
        public RelayCommand<OverviewAnalysisViewModel> OpenCommand { get; set; }

        /// <summary>
        /// Sets the busy state, which AnalysisLoaded clears once the full analysis arrives.
        /// </summary>
        private void OpenCommandExecuted(OverviewAnalysisViewModel oAnalysis)
        {
            if (oAnalysis is null)
                throw new ArgumentNullException(nameof(oAnalysis));

            SetBusy("Analyse wird abgerufen...");
            
            ParentData.SelectedAnalysis = oAnalysis;

            LoadAnalysis(oAnalysis.TnProfileId, AnalysisLoaded);
        }

        /// <summary>
        /// Wraps the loaded entity with the parent's categories. Expanded state is copied from the
        /// previous full analysis, so open sections stay open. Profile takes the template that
        /// UpdateItemAsync later assigns to saved analyses.
        /// </summary>
        private void AnalysisLoaded(ProfilingTn Analysis)
        {
            var parent = ParentData;
            AnalysisViewModel analysis = new(Analysis, parent.Categories);
            if (parent.SelectedFullAnalysis != null)
            {
                Priletra.life.Content.Doku.Profiling.ViewModels.ProfilingPageViewModel.CopyExpandedStatus(parent.SelectedFullAnalysis, analysis);
            }
            parent.SelectedFullAnalysis = analysis;
            Profile = analysis.Profilvorlage;

            ClearBusy();
            
            OpenAnalysisDialog(analysis);
        }

        /// <summary>
        /// Template of the most recently loaded analysis. UpdateItemAsync writes it into
        /// Profilvorlage of every analysis it saves.
        /// </summary>
        public ProfileViewModel Profile { get; set; }

        /// <summary>
        /// Loads the analysis with its forms and categories from a context of its own and hands it
        /// to the callback (the overview, the page and its view model rebuild their view of it).
        /// </summary>
        internal static async Task LoadAnalysisCore(long analysisId, Action<ProfilingTn> LoadCallback)
        {
            // A context of its own, disposed after the callback returns. SingleAsync throws when
            // no row, or more than one row, has the id.
            await using var db = ConnectionManager.NewDataContext();
            var analysis = await db.ProfilingTn.Include("FormulareTn").Include("Categories").SingleAsync(x => x.ID == analysisId);
            LoadCallback?.Invoke(analysis);
        }

        /// <summary>
        /// Fire-and-forget wrapper, so callers continue before the analysis is loaded and get the
        /// result only through the callback.
        /// </summary>
        private async void LoadAnalysis(long analysisId, Action<ProfilingTn> LoadCallback)
        {
            await LoadAnalysisCore(analysisId, LoadCallback);
        }

        /// <summary>
        /// Shows the analysis dialog and acts on the returned command. Afterwards the overview is
        /// reloaded whatever the outcome.
        /// </summary>
        private async void OpenAnalysisDialog(AnalysisViewModel analysis)
        {
            EditedAnalysis = analysis;

            IDialogService dialogService = GetDialogService("AnalysisDialog");
            // Without edit permission the save button is left out of the dialog.
            bool bEditPermission = PermissionManager.ProtectCommand(ViewPermissionId, EditPermissionId, false);
            OkDialogCommand.Id = MessageResult.OK;
            OkDialogCommand.Tag = null;
            CancelDialogCommand.Id = MessageResult.Cancel;
            CancelDialogCommand.Tag = null;
            // SkipWhile drops only leading nulls. That removes the save button when it is null,
            // because it is first in the array. The title says begin for an unsaved analysis and
            // continue otherwise.
            var OK = dialogService.ShowDialog([.. (new UICommand?[] { bEditPermission ? OkDialogCommand : null, CancelDialogCommand, ActionMenuCommand, analysis.HandlungsbedarfDialogCommand, analysis.MarkierungenDialogCommand }).SkipWhile(x => x == null)], $"{analysis.Bezeichnung} {(analysis.Id == 0 ? "beginnen" : "fortsetzen")}", analysis);
            // OK saves, and Cancel discards tracked changes. Any other result is a command whose
            // Id is a form and whose Tag names the target view.
            switch (OK.Id)
            {
                case MessageResult.OK:
                    // Navigation to AverageView happens only when the save succeeds and at least
                    // one form is selected.
                    if (await UpdateItemAsync(analysis))
                        if (analysis.SelectedForms.Any())
                        {
                            ((HamburgerMenuViewModelBase)NavigationViewModel).HamburgerMenuItems.OfType<NavigationItem>().Single(x => x.NavigationTarget == typeof(Views.AverageView)).NavigationTargetParameter = analysis;
                            NavigationService.Navigate("AverageView", analysis, this);
                        }
                    break;
                case MessageResult.Cancel:
                    analysis.ResetChangeTracker();
                    break;
                default:
                    {
                        switch (OK.Tag)
                        {
                            // For Form or Sum the form is selected and stored on the parent. The
                            // matching menu item gets it as parameter, and the page navigates to
                            // FormsView or NotesView. Other tags navigate nowhere.
                            case "Form" when OK.Id is AnalysisFormViewModel form:
                                form.IsSelected = true;
                                ((HamburgerMenuViewModelBase)NavigationViewModel).HamburgerMenuItems.OfType<NavigationItem>().Single(x => x.NavigationTarget == typeof(Views.FormsView)).NavigationTargetParameter = form;
                                ParentData.SelectedForm = form;
                                NavigationService.Navigate("FormsView", form, this);
                                break;
                            case "Sum" when OK.Id is AnalysisFormViewModel form:
                                form.IsSelected = true;
                                ((HamburgerMenuViewModelBase)NavigationViewModel).HamburgerMenuItems.OfType<NavigationItem>().Single(x => x.NavigationTarget == typeof(Views.NotesView)).NavigationTargetParameter = form;
                                ParentData.SelectedForm = form;
                                NavigationService.Navigate("NotesView", form, this);
                                break;
                        }
                    }
                    break;
            }
            // Runs after every outcome, including navigation, so the list reflects saves and
            // deletes.
            LoadData(LoadEventMessage.DefaultSelfRequest(this));
        }

        private bool OpenCommandCanExecute(OverviewAnalysisViewModel arg)
        {
            return true;
        }
        #endregion

        /// <summary>
        /// Returns true or throws. A new analysis is added through EntryBase, and an existing one
        /// is reloaded with forms and categories so WriteValues can update related rows. After
        /// saving, the database Id is copied back: a new analysis starts at 0 and afterwards
        /// carries, for example, 57, which CreateAnalysis then loads.
        /// </summary>
        private async Task<bool> UpdateItemAsync(AnalysisViewModel editedAnalysis)
        {
            bool bNew = editedAnalysis.Id == 0;
            // An unchanged saved analysis counts as a successful save without opening a database
            // context or asking for edit rights, so comparing forms needs none; new analyses are
            // always written.
            if (!bNew && !editedAnalysis.HasChanges)
                return true;

            // Needs write access to the view plus the edit command. A failure throws instead of
            // returning false, so callers never see a failed save as false.
            if (!PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId) || !PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId) || !PermissionManager.ProtectCommand(ViewPermissionId, EditPermissionId, false))
                throw new PermissionException($"Ihre Berechtigungen reichen nicht aus, um diese Stärken--/Schwächenanalyse zu ändern.");
            Log.Info($"Profiling Profil Id {editedAnalysis.Id} hat Änderungen.");
            await using var db = ConnectionManager.NewDataContext();
            // Related forms and categories are loaded along with the entity, as in
            // LoadAnalysisCore.
            var a = bNew ? new ProfilingTn() : await db.ProfilingTn.Include("FormulareTn").Include("Categories").SingleAsync(x => x.ID == editedAnalysis.Id);
            if (bNew) db.EntryBase.Add(a);

            editedAnalysis.WriteValues(a);
            
            await db.SaveChangesAsync();
            editedAnalysis.Id = a.ID;
            editedAnalysis.Profilvorlage = Profile;
            Log.Info($"Profiling Profil Id {editedAnalysis.Id} gespeichert.");
            return true;
        }
        #region Navigate
        public RelayCommand<NavigationItem> NavigateCommand { get; private set; }
        private bool NavigateCommandCanExecute(NavigationItem Item) { return true; }
        /// <summary>
        /// Only sets the parent's selected menu item, and the parent page handles the move.
        /// </summary>
        private void NavigateCommandExecuted(NavigationItem Item)
        {
            ParentData.HamburgerMenuSelectedItem = Item;
        }
        #endregion

        /// <summary>
        /// Reads NavigationViewModel and yields null when it is not a ProfilingPageViewModel.
        /// Members that dereference it then throw.
        /// </summary>
        private Profiling.ViewModels.ProfilingPageViewModel ParentData => (NavigationViewModel as Profiling.ViewModels.ProfilingPageViewModel);

        public string HeadlineTextNew => "Neue Analyse erstellen";

        /// <summary>
        /// The wording depends on whether any analysis exists. It is refreshed whenever Analyses is
        /// set.
        /// </summary>
        public string DescriptionTextNew => Analyses?.Any() == true ? "Erstellen Sie eine weitere Analyse, in dem Sie das gewünschte Analyseprofil auswählen:" : "Aktuell ist bei dieser Person noch keine Analyse erstellt worden. Beginnen Sie, in dem Sie das gewünschte Analyseprofil auswählen:";

        public string HeadlineTextOpen => "Bestehende Analyse bearbeiten";

        /// <summary>
        /// More than one analysis gives plural wording, and one or none gives singular. For
        /// example, 2 analyses produce "sind … Analysen … eine" and 1 produces "ist … Analyse …
        /// die". The person's name is shown surname first.
        /// </summary>
        public string DescriptionTextOpen => $"Aktuell {(Analyses?.Count() > 1 ? "sind" : "ist")} bei {ParentData.PersonData.Data.Name.ToString(NameType.NameFormat.NachnameVorname)} folgende {(Analyses?.Count() > 1 ? "Analysen" : "Analyse")} erstellt worden. Wählen Sie {(Analyses?.Count() > 1 ? "eine" : "die")} Analyse aus, um die Bearbeitung fortzusetzen:";

        /// <summary>
        /// Hidden when there are no usable templates, and refreshed by the Profiles setter.
        /// </summary>
        public Visibility NewVisibility => (Profiles?.Any() == true).ToVisibility();

        public Visibility OpenVisibility => (Analyses?.Any() == true).ToVisibility();

        /// <summary>
        /// Setting the templates raises NewVisibility, and setting Analyses raises the three
        /// members derived from it.
        /// </summary>
        public OverviewTemplateViewModel[] Profiles { get => GetValue<OverviewTemplateViewModel[]>(); private set => SetValue(value, () => RaisePropertyChanged(nameof(NewVisibility))); }

        public OverviewAnalysisViewModel[] Analyses
        {
            get => GetValue<OverviewAnalysisViewModel[]>();
            private set =>
                SetValue(value, () =>
                {
                    RaisePropertiesChanged(nameof(OpenVisibility), nameof(DescriptionTextOpen), nameof(DescriptionTextNew));
                });
        }

        public EntryCategories[] Categories { get => GetValue<EntryCategories[]>(); private set => SetValue(value); }

        public NavigationItem[] Items { get => GetValue<NavigationItem[]>(); set => SetValue(value); }

        /// <summary>
        /// The parameter must be the parent ProfilingPageViewModel, or the cast throws. Setting it
        /// as ParentViewModel feeds PersonData. The selection state is cleared and every form
        /// deselected, so the overview starts with nothing chosen.
        /// </summary>
        public override void NavigatedTo(DevExpress.Xpf.WindowsUI.Navigation.NavigationEventArgs e)
        {
            var profilePage = (ProfilingPageViewModel)e.Parameter;
            Categories = profilePage.Categories;
            ((DevExpress.Mvvm.ISupportParentViewModel)this).ParentViewModel = profilePage;
            profilePage.SelectedAnalysis = null;
            profilePage.SelectedForm = null;
            profilePage.SelectedFullAnalysis = null;
            profilePage.SelectedForms?.ForEach(f => f.IsSelected = false);
            base.NavigatedTo(e);
        }

        /// <summary>
        /// The busy state spans the whole reload, and LoadDataRequested accepts every request.
        /// </summary>
        public override async void LoadData(LoadEventMessage data)
        {
            SetBusy("Die Übersicht wird aktualisiert...");
            await LoadDataAsync();
            ClearBusy();
        }

        /// <summary>
        /// Analyses and templates are loaded one after the other on the thread pool, each through
        /// its own data context. The properties are assigned back on the awaiting context.
        /// </summary>
        private async Task LoadDataAsync()
        {
            Log.Debug($"OverviewViewModel::LoadDataAsync() begin");

            await using var db = ConnectionManager.NewDataContext();

            Analyses = CreateAnalysisViewModel(await Task.Run(LoadProfilingAnalysis));
            Profiles = CreateTemplatesViewModel(await Task.Run(LoadProfilingTemplates));
        }
        /// <summary>
        /// Templates without indicators or without forms are left out, and the rest are sorted by
        /// name.
        /// </summary>
        private OverviewTemplateViewModel[] CreateTemplatesViewModel(ProfilingTemplate[] data) => data.Select(x => new OverviewTemplateViewModel(x)).Where(x => x.IndicatorCount > 0 && x.FormCount > 0).OrderBy(x => x.Bezeichnung).ToArray();

        private OverviewAnalysisViewModel[] CreateAnalysisViewModel(ProfilingTnAnalysis[] data) => data.Select(x => new OverviewAnalysisViewModel(x)).ToArray();

        private ProfilingTemplate[] LoadProfilingTemplates()
        {
            using var db = ConnectionManager.NewDataContext();
            return db.GetProfilingTemplatesResults(IdentityManager.ClientId, false);
        }
        /// <summary>
        /// Active registration ids are joined with semicolons, so ids 12 and 15 become "12;15" for
        /// the stored procedure.
        /// </summary>
        private ProfilingTnAnalysis[] LoadProfilingAnalysis()
        {
            using var db = ConnectionManager.NewDataContext();
            return db.GetProfilingTnAnalsysisResults(string.Join(";", PersonData.GetActiveRegistrationIDs()), false);
        }
        /// <summary>
        /// Reads the ParentViewModel set in NavigatedTo. Before that it is null.
        /// </summary>
        private AutoLoadPerson PersonData => ((ProfilingPageViewModel)((DevExpress.Mvvm.ISupportParentViewModel)this).ParentViewModel)?.PersonData;

        public override bool LoadDataRequested(LoadEventMessage data) => true;

        /// <summary>
        /// Declines save requests, and SaveData reports success without writing because saves
        /// happen in the dialogs through UpdateItemAsync.
        /// </summary>
        public override bool SaveDataRequested(SaveEventMessage data) => false;

        public override bool SaveData(SaveEventMessage data) => true;
    }
}
