/*
 * Drives a profiling form screen. Loading takes the form, profile template and analysis from the
 * parent ProfilingPageViewModel, builds a filtered and ordered BaseCompetencies tree, and fills
 * its indicators with the form's stored values. Editing an indicator goes through
 * EditIndicatorCommand, which opens a dialog on the matching value in SelectedForm.Werte and
 * writes it to ProfilingTnWerte with UpdateItemAsync. The dialog repeats until the save succeeds
 * or the user leaves. Each database access opens its own data context and disposes it afterwards,
 * and SelectedForm must be set before an indicator can be edited.
 */
using DevExpress.Mvvm;
using DevExpress.Utils.Extensions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Priletra.life.Content.Doku.Profiling.Models;
using Priletra.life.Content.Doku.Profiling.Views;
using Priletra.life.Content.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace Priletra.life.Content.Doku.Profiling.ViewModels
{
    public class FormsViewModel : Raldero.Infrastructure.BaseClasses.NavigationAwareDataViewModelBase
    {
        /// <summary>
        /// Checked together with a second hard-coded id, both in the command's can-execute test and
        /// in UpdateItemAsync; write access needs both ProtectView calls to return true.
        /// </summary>
        internal const string ViewPermissionId = "5F32EE04-3629-4B0B-8ACE-1FFFBD526684";

        public FormsViewModel()
        {
            // The indicator row bound to the command becomes its parameter, and editing is enabled
            // only when EditFormDataCommandCanExecute passes.
            EditIndicatorCommand = new Raldero.Components.Commands.RelayCommand<ProfileIndicatorViewModel>(EditFormDataCommandExecuted, EditFormDataCommandCanExecute);
            // StartIndicatorEditDialog switches on the MessageResult ids of these two commands
            // after the dialog closes.
            OkDialogCommand = new UICommand() { Id = MessageResult.OK, Caption = Resources.Strings.ButtonTextSaveAndClose, IsCancel = false, IsDefault = true };
            CancelDialogCommand = new UICommand() { Id = MessageResult.Cancel, Caption = Resources.Strings.ButtonTextCancelAndDiscard, IsCancel = true, IsDefault = false };
        }

        /// <summary>
        /// Passes false as the last argument, while UpdateItemAsync passes true for the same two
        /// permissions at save time.
        /// </summary>
        private bool EditFormDataCommandCanExecute(ProfileIndicatorViewModel indicator) => PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "241E3278-20FE-40DA-A34D-25F190117135", false) && PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId, false);

        private void EditFormDataCommandExecuted(ProfileIndicatorViewModel indicator)
        {
            StartIndicatorEditDialog(indicator);
        }
        /// <summary>
        /// The dialog edits the value object stored in SelectedForm.Werte under the indicator's Id,
        /// and the same object is later saved or reset.
        /// </summary>
        private async void StartIndicatorEditDialog(ProfileIndicatorViewModel indicator)
        {
            var editValue = SelectedForm.Werte[indicator.Id];
            // Copies the row's current point selection into the value before the dialog opens.
            editValue.Punkte = indicator.Punkte;
            editValue.PunkteId = indicator.SelectedPointId;
            while (true)
            {
                // Normal users see the title "Indikator" alone. Client admins and support also see
                // ids, so FormularId 3, IndikatorId 12 and Id 40 give "Indikator #3-12-40".
                object result = GetDialogService("EditIndicatorDialog").ShowDialog([this.OkDialogCommand, this.CancelDialogCommand, editValue.HandlungsbedarfDialogCommand], "Indikator" + ($"{(IdentityManager.User.IsClientAdminOrSeltaniaSupport ? $" #{editValue.FormularId}-{editValue.IndikatorId}-{editValue.Id}" : "")}"), editValue).Id;
                // A result that is not a MessageResult skips the switch and reaches the final
                // break, which ends the loop without saving or resetting.
                if (result is MessageResult mr)
                {
                    switch (mr)
                    {
                        case MessageResult.OK:
                            bool saved;
                            try
                            {
                                saved = await UpdateItemAsync(editValue).ConfigureAwait(true);
                            }
                            catch (Exception ex) when (ex is not PermissionException)
                            {
                                // A missing right still goes to the application's permission
                                // handling; other errors are shown and the dialog comes back.
                                Log.Info($"Profiling Value Id {editValue.Id} konnte nicht gespeichert werden: {ex.Message}");
                                Raldero.Components.Dialogs.Msg.Show(Resources.Strings.SaveErrorMessageDialogTilte, Resources.Strings.SaveErrorMessageTitle, ex.Message, ex, Raldero.Components.Dialogs.MsgIcons.Error);
                                saved = false;
                            }
                            if (saved)
                            {
                                indicator.SetCurrentData(editValue, SelectedForm);
                                // This break only leaves the switch; the break after the switch
                                // ends the while loop.
                                break;
                            }
                            // The save failed, so the dialog is shown again instead
                            // of closing with unsaved edits.
                            continue;
                        case MessageResult.Cancel:
                            // Nothing is written to the database on Cancel; only
                            // ResetChangeTracker is called on the shared value.
                            editValue.ResetChangeTracker();
                            break;
                    }
                }
                break;
            }
        }

        /// <summary>
        /// Returns true after a save, and also when an existing value has no changes, in which case
        /// no data context is opened. Database errors and a missing record reach the caller as
        /// exceptions.
        /// </summary>
        internal async Task<bool> UpdateItemAsync(AnalysisFormValuesViewModel editedValue)
        {
            // If either permission fails, the method throws before touching the database, and the
            // dialog's catch filter lets that PermissionException pass through.
            if (!(PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "241E3278-20FE-40DA-A34D-25F190117135", true) && PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId, true)))
            {
                throw new PermissionException("Ihre Berechtigungen reichen nicht aus, um dieses Formular zu bearbeiten.");
            }

            // An Id of 0 marks a value that was never stored, so it is inserted even when
            // HasChanges is false.
            var isNew = editedValue.Id == 0;
            if (isNew || editedValue.HasChanges)
            {
                Log.Info($"Profiling Value Id {editedValue.Id} hat Änderungen.");
                var db = ConnectionManager.NewDataContext(nameof(UpdateItemAsync));
                try
                {
                    // SingleAsync throws when no record or more than one record has this Id, and
                    // the dialog reports that as a save error.
                    var record = isNew ? new ProfilingTnWerte() : await db.ProfilingTnWerte.SingleAsync(x => x.ID == editedValue.Id).ConfigureAwait(true);
                    if (isNew) //Neuer Datensatz
                    {
                        db.EntryBase.Add(record);
                    }

                    // Values go onto the entity only after it is attached for an insert or loaded
                    // and tracked for an update, so SaveChangesAsync picks them up.
                    editedValue.WriteValues(record);

                    await db.SaveChangesAsync().ConfigureAwait(true);
                    // Copies the saved record back into the view model after SaveChangesAsync has
                    // run.
                    editedValue.ReadValues(record);
                    Log.Info($"Profiling Value Id {editedValue.Id} gespeichert.");
                    return true;
                }
                finally
                {
                    // Runs on every path, including when the save throws.
                    if (db is not null)
                    {
                        await db.DisposeAsync().ConfigureAwait(true);
                    }
                }
            }

            return true;
        }

        public Raldero.Components.Commands.RelayCommand<ProfileIndicatorViewModel> EditIndicatorCommand { get; set; }
        readonly UICommand OkDialogCommand;
        readonly UICommand CancelDialogCommand;
        public ObservableCollection<AnalysisFormViewModel> Forms
        {
            get => GetValue<ObservableCollection<AnalysisFormViewModel>>()!;
            set => SetValue(value);
        }


        /// <summary>
        /// Assigning through this setter runs SelectedFormChanged. LoadFormAsync instead sets the
        /// property by name with SetValue and passes no callback.
        /// </summary>
        public AnalysisFormViewModel SelectedForm
        {
            get => GetValue<AnalysisFormViewModel>()!;
            set => SetValue(value, SelectedFormChanged);
        }
        private void SelectedFormChanged()
        {
            // This class's SaveDataRequested always returns false, so the save step is skipped and
            // only the load check decides what happens.
            var save = new Raldero.Infrastructure.Messages.SaveEventMessage(this, Raldero.Infrastructure.Messages.SaveReasons.FormSelected);
            var load = new Raldero.Infrastructure.Messages.LoadEventMessage(this, Raldero.Infrastructure.Messages.LoadReasons.FormSelected, SelectedForm);
            if (!SaveDataRequested(save) || SaveData(save))
            {
                // The load parameter is SelectedForm itself. Once IsLoaded is true, the form is
                // compared with its own Id and the check returns false, so only a first load
                // actually loads anything.
                if (LoadDataRequested(load))
                {
                    LoadData(load);
                }
            }
        }

        public ProfileViewModel Profile
        {
            get => GetValue<ProfileViewModel>()!;
            set => SetValue(value);
        }
        public BaseCompetencyViewModel[] BaseCompetencies
        {
            get => GetValue<BaseCompetencyViewModel[]>()!;
            // This setter also runs SelectedFormChanged; LoadFormAsync sets the property by name
            // without that callback.
            set => SetValue(value, SelectedFormChanged);
        }

        /// <summary>
        /// Dispatches on the type of the message parameter. After the switch, every form is linked
        /// back to this view model, and expanded states are copied from the previous analysis.
        /// </summary>
        public override async void LoadData(Raldero.Infrastructure.Messages.LoadEventMessage data)
        {
            // Set before any loading starts, so LoadDataRequested compares ids from here on even
            // if this load throws.
            IsLoaded = true;
            // *** Busy Indikation starten
            SetBusy("Analyseprofil wird abgerufen...");

            Log.Debug("FormsViewModel::LoadData begin");
            switch (data?.Parameters)
            {
                case ProfilingPageViewModel parentVm:
                    // LoadFormAsync reads the form from the parent's SelectedForm, which is the
                    // form whose Id is passed here.
                    await LoadFormAsync(parentVm.SelectedForm.Id);
                    break;
                case AnalysisViewModel a:
                    // Fills Forms only; SelectedForm and BaseCompetencies keep their earlier
                    // values.
                    await LoadFormsAsync(a);
                    break;
                case AnalysisFormViewModel a:
                    // A form with Id 0 has no stored values and is refused with an exception.
                    if (a.Id == 0)
                    {
                        throw new ArgumentException("Unsaved forms are not supported by this method. Id equals 0.");
                    }
                    else
                    {
                        await LoadFormAsync(a.Id);
                    }
                    break;
                case AutoLoadPerson _:
                    //Hamburger Menu
                    var hm = (Raldero.Components.HamburgerMenu.HamburgerMenuViewModelBase)NavigationViewModel!;
                    // Single needs exactly one menu item that targets OverviewView; with none or
                    // several it throws.
                    var navigatorItem = hm.HamburgerMenuItems.OfType<Raldero.Components.HamburgerMenu.NavigationItem>().Single(x => x.NavigationTarget == typeof(OverviewView));
                    hm.NavigationService.Navigate(nameof(OverviewView), navigatorItem.NavigationTargetParameter, this);
                    break;
                // A message without parameters reloads the current form, or does nothing when no
                // form is selected yet.
                case null:
                    if (SelectedForm is not null)
                    {
                        await LoadFormAsync(SelectedForm.Id);
                    }

                    break;
                default:
                    throw new ArgumentException();
            }

            //Referenz auf Formular im SelectedForm setzen
            if (SelectedForm is not null)
            {
                SelectedForm.Forms = this;
            }

            if (Forms is not null)
            {
                foreach (var form in Forms)
                {
                    form.Forms = this;
                }
            }

            if (NavigationViewModel is ProfilingPageViewModel dokuVm)
            {
                if (dokuVm.LastPreviousAnalyse is not null && SelectedForm is not null)
                {
                    // Matches the earlier analysis's form by Id. When none matches,
                    // lastForm?.Forms is null and that null is passed on to CopyExpandedStatus.
                    var lastForm = dokuVm.LastPreviousAnalyse!.Formulare.FirstOrDefault(x => x.Id == SelectedForm.Id);
                    Priletra.life.Content.Doku.Profiling.ViewModels.ProfilingPageViewModel.CopyExpandedStatus(lastForm?.Forms!, this);
                }
            }

            // *** Busy Indikation stoppen
            ClearBusy();
            Log.Debug("FormsViewModel::LoadData end");
        }

        /// <summary>
        /// Contains no await. It copies the parent's SelectedForms into a new collection, so adding
        /// to or removing from the parent's sequence later does not change Forms.
        /// </summary>
        async Task LoadFormsAsync(AnalysisViewModel Analysis)
        {
            Log.Debug("FormsViewModel:LoadFormAsync(AnalysisViewModel) begin");
            var parentVm = (ProfilingPageViewModel)NavigationViewModel!;
            SetValue(new ObservableCollection<AnalysisFormViewModel>(parentVm.SelectedForms), "Forms");
            Log.Debug("FormsViewModel:LoadFormAsync(AnalysisViewModel) end");
        }

        BaseCompetencyViewModel[] CreateFormViewModel(ProfileViewModel profileViewModel, data.EntityClasses.Kompetenzen[] compentencies, AnalysisFormViewModel Form)
        {
            // Keeps only competencies the profile links without a deleted flag, drops base
            // competencies that have no visible sub-competency, and orders by the first
            // sub-competency's Reihenfolge. Because of that filter, First() never meets an empty
            // list.
            return [.. compentencies.Where(x => profileViewModel.Kompetenzen!.Any(k => k.KompetenzId == x.ID && !k.TechDaten.Geloescht)).Select(x => new BaseCompetencyViewModel(x, profileViewModel, Form)).Where(x => x.Kompetenzen!.Any(IsVisibleCompetency)).OrderBy(x => x.Kompetenzen!.First().Reihenfolge)];

            // Visible means the sub-competency is not deleted and has at least one indicator that
            // is not deleted.
            static bool IsVisibleCompetency(ProfileCompetencyViewModel pcvm) => pcvm.Indikatoren!.Any(i => !i.TechDaten.Geloescht) && !pcvm.TechDaten.Geloescht;
        }

        /// <summary>
        /// Builds from the parent's SelectedForm, and builds nothing unless both that form and the
        /// parent's SelectedFullAnalysis are set.
        /// </summary>
        internal async Task LoadFormAsync(long FormId)
        {
            Log.Debug("FormsViewModel:LoadFormAsync(int) begin");
            SetBusy("Formulardaten werden abgerufen...");
            var db = ConnectionManager.NewDataContext(nameof(LoadFormAsync));
            try
            {
                var parentVm = (ProfilingPageViewModel)NavigationViewModel!;
                // The cast throws if NavigationViewModel is of another type. A null
                // NavigationViewModel gives null here, and then only the context is disposed.
                if (parentVm?.SelectedForm is not null)
                {
                    //Form auswählen
                    SetValue(parentVm.SelectedForm, "SelectedForm");
                    //Basis-Kompetenzen ermitteln
                    var comps = await db.Kompetenzen.AsNoTracking().Where(x => x.MandantID == null || x.MandantID == IdentityManager.ClientId).ToArrayAsync().ConfigureAwait(true);
                    if (parentVm.SelectedFullAnalysis is not null)
                    {
                        SetValue(parentVm.SelectedFullAnalysis.Profilvorlage, "Profile");
                        SetValue(CreateFormViewModel(Profile, comps, this.SelectedForm), "BaseCompetencies");
                        InjectValues(this.BaseCompetencies, SelectedForm!);
                        // A single base competency is opened right away; with two or more, the
                        // expanded state is left as the view models set it.
                        if (BaseCompetencies.Length == 1)
                        {
                            BaseCompetencies.First().IsExpanded = true;
                        }
                        // Busy state is cleared only on this path; LoadData clears it again when
                        // it finishes.
                        ClearBusy();
                        Log.Debug("FormsViewModel:LoadFormAsync(int) end");
                    }
                }
            }
            finally
            {
                if (db is not null)
                {
                    await db.DisposeAsync().ConfigureAwait(true);
                }
            }
        }

        /// <summary>
        /// Fills only the indicators listed in the form's template. Each of these needs a value in
        /// form.Werte, otherwise the whole load stops with an IndexOutOfRangeException. Indicators
        /// outside the template keep the data they had.
        /// </summary>
        private void InjectValues(BaseCompetencyViewModel[] baseCompetencies, AnalysisFormViewModel form)
        {
            foreach (var comp in baseCompetencies.SelectMany(c => c.Kompetenzen!))
            {
                foreach (var field in comp.Indikatoren!.Where(i => form.Vorlage.Indikatoren.Any(f => f.IndikatorId== i.Id)))
                {
                    if (form.Werte.TryGetValue(field.Id, out var val))
                    {
                        field.SetCurrentData(val, form);
                    }
                    else
                    {
                        throw new IndexOutOfRangeException($"Indikator {field.Id} ist nicht im Werte-Wörterbuch enthalten!");
                    }
                }
            }
        }

        /// <summary>
        /// Always true before the first load. After it, with form 7 selected: form 7 gives false,
        /// form 9 gives true, a form with Id 0 gives false, and any other parameter, null included,
        /// gives true.
        /// </summary>
        public override bool LoadDataRequested(Raldero.Infrastructure.Messages.LoadEventMessage data)
        {
            return IsLoaded == false
            || data.Parameters switch
            {
                AnalysisFormViewModel a => a.Id == default ? false : a.Id != SelectedForm.Id,
                ProfilingPageViewModel a => a.SelectedForm.Id != this.SelectedForm.Id,
                _ => true,
            };
        }
        /// <summary>
        /// Navigation messages never save anything; each value is written on its own by
        /// UpdateItemAsync from the edit dialog.
        /// </summary>
        public override bool SaveDataRequested(Raldero.Infrastructure.Messages.SaveEventMessage data) => false;
        /// <summary>
        /// Reports success, so SelectedFormChanged would go on to its load check even if the save
        /// step ran.
        /// </summary>
        public override bool SaveData(Raldero.Infrastructure.Messages.SaveEventMessage data) => true;

        /// <summary>
        /// True when x has the same Id as SelectedForm.
        /// </summary>
        bool und(AnalysisFormViewModel x) => x.Id == SelectedForm.Id;
    }
}
