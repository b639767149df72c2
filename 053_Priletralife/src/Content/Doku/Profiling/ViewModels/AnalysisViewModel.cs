/*
 * Manages one profiling analysis record: it loads and saves its fields, lists its non-deleted
 * results and forms, and offers commands to add, edit, select and open forms. Adding a form builds
 * a new entity from a template form, runs the same edit dialog loop as editing, and opens the form
 * once it is saved. The edit loop saves through UpdateItemAsync, which checks write permissions,
 * writes into a fresh data context and keeps the dialog open while saving fails. Opening a form
 * closes the current dialog and hands the form, tagged "Form" or "Sum", back through the dialog's
 * first UI command. ReadValues keeps the form selection across a reload by matching Ids.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.WindowsUI.Internal;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.Doku.Interfaces;
using Priletra.life.Content.Doku.ViewModels;
using Priletra.life.Managers.Permissions;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Raldero.Components.Commands;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Priletra.life.Resources;
using Priletra.common;

namespace Priletra.life.Content.Doku.Profiling.ViewModels
{
    public class AnalysisViewModel : EntryBaseDataItemViewModel<ProfilingTn>
    {
        #region dialog buttons for access form
        /// <summary>
        /// Created once in the constructor and passed to every edit dialog.
        /// BeginEditFormDataByDialog branches on their Ids (Continue or Cancel), so those Ids must
        /// stay in step with its switch.
        /// </summary>
        readonly UICommand OkDialogCommand;
        readonly UICommand CancelDialogCommand;
        #endregion

        public AnalysisViewModel(ProfilingTn Item, EntryCategories[] Categories) : base(Item, Categories, false, false)
        {
            AddCommand = new RelayCommand<ProfileFormViewModel>(AddCommandExecuted, AddCommandCanExecute);
            OpenCommand = new RelayCommand<AnalysisFormViewModel>(OpenCommandExecuted, OpenCommandCanExecute);
            OpenSumCommand = new RelayCommand<AnalysisFormViewModel>(OpenSumCommandExecuted, OpenSumCommandCanExecute);
            EditCommand = new RelayCommand<AnalysisFormViewModel>(EditCommandExecuted, EditCommandCanExecute);
            SelectCommand = new RelayCommand<ISelectable>(SelectCommandExecuted, SelectCommandCanExecute);
            #region dialog buttons for access form
            // Marked as the default button. Its Continue Id is what makes the edit loop try to
            // save.
            OkDialogCommand = new UICommand()
            {
                Id = MessageResult.Continue,
                Caption = Strings.ButtonTextSaveAndClose,
                IsCancel = false,
                IsDefault = true
            };
            CancelDialogCommand = new UICommand()
            {
                Id = MessageResult.Cancel,
                Caption = Strings.ButtonTextCancelAndDiscard,
                IsCancel = true,
                IsDefault = false
            };
            #endregion
        }

        #region Command - OpenSum
        public RelayCommand<AnalysisFormViewModel> OpenSumCommand { get; set; }
        /// <summary>
        /// Does not open anything itself. It closes the current dialog so that the code that showed
        /// it can read the chosen form from the result's Id and see the "Sum" tag.
        /// </summary>
        void OpenSumCommandExecuted(AnalysisFormViewModel Form)
        {
            if (Form == null)
                throw new ArgumentNullException("Form");

            var oDialog = GetService<ICurrentDialogService>();
            // Reuses the dialog's first registered command and overwrites its Id and Tag. The
            // dialog must have at least one UI command, or First() throws.
            var oResult = oDialog.UICommands.First();
            oResult.Id = Form;
            oResult.Tag = "Sum";
            oDialog.Close(oResult);
        }
        private bool OpenSumCommandCanExecute(AnalysisFormViewModel Form)
        {
            return Form != null;
        }
        #endregion

        #region Command - Select
        public RelayCommand<ISelectable> SelectCommand { get; set; }
        /// <summary>
        /// With an argument, it toggles only that item. With null, it inverts each form on its own
        /// rather than selecting all of them: if forms A and B are selected and C is not, the
        /// result is only C selected.
        /// </summary>
        void SelectCommandExecuted(ISelectable oAnalysis)
        {
            if (oAnalysis != null)
            {
                oAnalysis.IsSelected = !oAnalysis.IsSelected;
                return;
            }

            Formulare.ForEach(x => x.IsSelected = !x.IsSelected);
        }
        private bool SelectCommandCanExecute(ISelectable oAnalysis)
        {
            // Disabled when the form list is null or empty, so the null-argument branch always has
            // forms to toggle.
            return Formulare?.Any() ?? false;
        }
        #endregion

        #region Command - Edit
        public RelayCommand<AnalysisFormViewModel> EditCommand { get; set; }
        void EditCommandExecuted(AnalysisFormViewModel form)
        {
            BeginEditFormDataByDialog(form);
        }
        private bool EditCommandCanExecute(AnalysisFormViewModel from)
        {
            return true;
        }
        /// <summary>
        /// Shows the edit dialog repeatedly until the user cancels, picks another command, or a
        /// save succeeds. OkCallback runs only after a successful save.
        /// </summary>
        private async void BeginEditFormDataByDialog(AnalysisFormViewModel form, Action<AnalysisFormViewModel> OkCallback = null)
        {
            var bProceed = true;
            while (bProceed)
            {
                // New forms have Id 0 and are not reset. Existing forms are reset on every pass,
                // including a retry after a failed save.
                if (form.Id != 0)
                    form.ResetChangeTracker();

                var result = GetDialogService("FormBaseDataDialog").ShowDialog(
                    dialogCommands: new[] { OkDialogCommand, CancelDialogCommand,
                        form.HandlungsbedarfDialogCommand, form.MarkierungenDialogCommand
                    },
                    title: form.Id == 0 ? "Neues Formular" : "Formulareigenschaften",
                    viewModel: form);

                // The result Id is cast to MessageResult, so the four dialog commands must carry
                // MessageResult Ids.
                switch ((MessageResult)result.Id)
                {
                    case MessageResult.Continue:
                        var success = await UpdateItemAsync(form);
                        // If the save returns false (the error was already shown to the user),
                        // bProceed stays true and the same form object is shown again. Example: a
                        // database error on the first save brings the dialog back, and a second
                        // successful save ends the loop.
                        bProceed = !success;
                        if (success)
                            OkCallback?.Invoke(form);
                        break;
                    case MessageResult.Cancel:
                        form.ResetChangeTracker();
                        return;
                    // Any other command result ends the loop without saving and without resetting
                    // the change tracker.
                    default:
                        return;
                }
            }
        }

        /// <summary>
        /// Returns true when the form was saved or had nothing to save, and false when saving
        /// threw. Permission failures are raised as exceptions instead of returning false.
        /// </summary>
        internal async Task<bool> UpdateItemAsync(AnalysisFormViewModel editedForm)
        {
            // These checks run before the try block, so a PermissionException reaches the caller
            // and is not turned into the error dialog.
            if (!PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "241E3278-20FE-40DA-A34D-25F190117135", true) ||
                !PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "241E3278-20FE-40DA-A34D-25F190117135", true) ||
                !PermissionManager.ProtectCommand("241E3278-20FE-40DA-A34D-25F190117135", "C4C08D15-6C33-4A93-A464-911F3E4814D7", suppressMessage: true))
                throw new PermissionException("Ihre Berechtigungen reichen nicht aus, um diese Stärken--/Schwächenanalyse zu ändern.");

            var blncNewItem = editedForm.Id == 0;
            Log.Info($"Profiling Formular Id {editedForm.Id} hat Änderungen.");
            using (var context = ConnectionManager.NewDataContext())
                try
                {
                    ProfilingTnFormulare? disentangledItem;
                    if (blncNewItem)
                    {
                        disentangledItem = new ProfilingTnFormulare();
                    }
                    else
                    {
                        // SingleAsync throws if no row, or more than one row, matches the Id. That
                        // throw is caught below and reported as a failed save.
                        disentangledItem = await context.ProfilingTnFormulare
                            .Include(x => x.Categories)
                            .SingleAsync(x => x.ID == editedForm.Id);
                    }

                    // Only a new entity has to be attached to the context. A loaded entity is
                    // already tracked.
                    if (blncNewItem)
                        context.EntryBase.Add(disentangledItem);

                    editedForm.WriteValues(disentangledItem);
                    // An existing form with no changes returns success without calling
                    // SaveChanges. A new form is always saved.
                    if (!blncNewItem && !editedForm.HasChanges)
                        return true;

                    await context.SaveChangesAsync();

                    // Reads the saved entity back so that the form takes on its database-generated
                    // Id. Later saves then follow the existing-item path.
                    if (blncNewItem)
                        editedForm.ReadValues(disentangledItem);

                    Log.Info($"Profiling Formular Id {editedForm.Id} gespeichert.");
                    return true;
                }
                catch (Exception ex)
                {
                    // Shows the error to the user. Returning false makes the edit loop reopen the
                    // dialog.
                    Raldero.Components.Dialogs.Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, ex.Message, ex, Raldero.Components.Dialogs.MsgIcons.Error);
                    return false;
                }
        }
        #endregion

        #region Command - Add
        public RelayCommand<ProfileFormViewModel> AddCommand { get; set; }

        /// <summary>
        /// Builds an unsaved form (Id 0) linked to this analysis and to the chosen template form,
        /// with the template's name as its default name. It is saved only if the user confirms the
        /// dialog.
        /// </summary>
        void AddCommandExecuted(ProfileFormViewModel templForm)
        {
            var oNewForm = new ProfilingTnFormulare()
            {
                ProfilTnID = Id,
                ProfilvorlageFormularID = templForm.Id,
                Bezeichnung = templForm.Bezeichnung
            };
            // FormAdded runs only after the first successful save, so OpenCommand always receives
            // a form that already has a database Id.
            BeginEditFormDataByDialog(new AnalysisFormViewModel(oNewForm, AvailableTags?.Select(x => x.OriginalItem).ToArray())
            {
                Vorlage = templForm
            }, FormAdded);
        }
        private void FormAdded(AnalysisFormViewModel newForm)
        {
            OpenCommand.Execute(newForm);
        }

        private bool AddCommandCanExecute(ProfileFormViewModel templForm)
        {
            return templForm != null;
        }
        #endregion

        #region Command - Open
        public RelayCommand<AnalysisFormViewModel> OpenCommand { get; set; }
        /// <summary>
        /// Works like OpenSum but tags the result "Form". Its CanExecute always allows execution,
        /// so a null argument reaches this method and throws.
        /// </summary>
        void OpenCommandExecuted(AnalysisFormViewModel Form)
        {
            if (Form == null)
                throw new ArgumentNullException("Form");

            var oDialog = GetService<ICurrentDialogService>();
            var oResult = oDialog.UICommands.First();
            oResult.Id = Form;
            oResult.Tag = "Form";
            oDialog.Close(oResult);
        }
        private bool OpenCommandCanExecute(AnalysisFormViewModel arg)
        {
            return true;
        }
        #endregion

        public override DokuDataType DataType => DokuDataType.ProfilingTn;

        public override void ReadValues(ProfilingTn Item)
        {
            base.ReadValues(Item);
            TnId = Item.TeilnahmeverlaufID;
            TemplateId = Item.ProfilvorlageID;
            Bezeichnung = Item.Bezeichnung;

            Eigenschaften = Item.EnhancedProps;

            // Soft-deleted results (TechDaten.Geloescht) are left out. A null source collection
            // gives null rather than an empty list.
            Ergebnisse = Item.Ergebnisse == null ? null : new ObservableCollection<AnalysisResultsViewModel>(
                Item.Ergebnisse.Where(x => !x.TechDaten.Geloescht).Select(x => new AnalysisResultsViewModel(x,
                AvailableTags?.Select(y => y.OriginalItem).ToArray())));

            // The selection is remembered across a reload by Id. A previously selected form that
            // no longer appears among the reloaded non-deleted forms is skipped.
            var oTemp = this.Formulare?.Where(x => x.IsSelected).ToArray();
            this.Formulare = Item.FormulareTn == null ? null : new ObservableCollection<AnalysisFormViewModel>(
                Item.FormulareTn.Where(x => !x.TechDaten.Geloescht).Select(x => new AnalysisFormViewModel(this, x,
                AvailableTags?.Select(y => y.OriginalItem).ToArray())));
            // Example: forms 4 and 7 were selected and the reload returns forms 4 and 9. Only form
            // 4 is selected afterwards.
            if (this.Formulare != null && oTemp != null && oTemp.Any())
                foreach (var Form in oTemp)
                    foreach (var oMatch in this.Formulare.Where(x => x.Id == Form.Id))
                        oMatch.IsSelected = true;

            // A null template leaves the previously loaded Profilvorlage in place, so the property
            // is never cleared here.
            if (Item.Profilvorlage != null)            
                Profilvorlage = new ProfileViewModel(Item.Profilvorlage);
        }

        /// <summary>
        /// Writes back only the name, the participation Id and the template Id, plus the enhanced
        /// properties. Results and forms are not written from here.
        /// </summary>
        public override void WriteValues(ProfilingTn Item)
        {
            base.WriteValues(Item);

            WriteValue(Bezeichnung, Item.Bezeichnung, v => Item.Bezeichnung = v);
            WriteValue(TnId, Item.TeilnahmeverlaufID, v => Item.TeilnahmeverlaufID = v);
            WriteValue(TemplateId, Item.ProfilvorlageID, v => Item.ProfilvorlageID = v);

            // Stores Eigenschaften back on the entity, mirroring ReadValues, which reads it from
            // Item.EnhancedProps.
            PropertyManager.SetPropertyString<ProfilingTn, ProfilingAnalysisEnhancedProperties>(Item, Eigenschaften);
        }

        #region Properties
        public int TnId
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }

        public int TemplateId
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }

        public string? Bezeichnung
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// A null form list counts as zero forms, and a missing template is shown as "(kein
        /// Profil!)".
        /// </summary>
        public string GeneratedDescription => $"Basiert auf dem Profil \"{Profilvorlage?.Bezeichnung ?? "(kein Profil!)"}\" und enthält " +
            $"{(Formulare?.Count() ?? 0).SelectCase("kein Formular", "ein Formular", "{} Formulare")}.";

        public ProfilingAnalysisEnhancedProperties? Eigenschaften
        {
            get { return GetValue<ProfilingAnalysisEnhancedProperties>(); }
            private set { SetValue(value); }
        }
        public ObservableCollection<AnalysisResultsViewModel>? Ergebnisse
        {
            get { return GetValue<ObservableCollection<AnalysisResultsViewModel>>(); }
            set { SetValue(value); }
        }
        public ObservableCollection<AnalysisFormViewModel>? Formulare
        {
            get { return GetValue<ObservableCollection<AnalysisFormViewModel>>(); }
            set { SetValue(value, FormulareChanged); }
        }

        public string HeadlineTextNew => "Neues Formular hinzufügen";
        public string DescriptionTextNew => (Formulare?.Any() ?? false) ? "oder erstellen Sie ein weiteres Formular aus einer Vorlage:" : "Erstellen Sie das erste Formular aus einer Vorlage:";
        public string HeadlineTextOpen => "Formular bearbeiten";
        public string DescriptionTextOpen => "Wählen Sie das zu bearbeitende Formular aus:";

        /// <summary>
        /// The "new form" area is visible only when the template has at least one form to copy
        /// from.
        /// </summary>
        public Visibility NewVisibility => (Profilvorlage?.Formulare.Any() ?? false).ToVisibility();
        public Visibility OpenVisibility => (Formulare?.Any() ?? false).ToVisibility();

        /// <summary>
        /// Computed from IsSelected on every read. Bindings learn about changes only through
        /// SelectedFormsChanged.
        /// </summary>
        public AnalysisFormViewModel[]? SelectedForms => Formulare?.Where(x => x.IsSelected).ToArray();

        void FormulareChanged()
        {
            // Runs whenever the form list is replaced, so that the description and the open area
            // follow the new count.
            RaisePropertiesChanged(nameof(GeneratedDescription), nameof(OpenVisibility));
        }
        public ProfileViewModel Profilvorlage
        {
            get { return GetValue<ProfileViewModel>(); }
            set { SetValue(value, ProfilvorlageChanged); }
        }
        void ProfilvorlageChanged()
        {
            RaisePropertiesChanged(nameof(GeneratedDescription), nameof(NewVisibility));
        }
        #endregion

        public override void OnErledigungProzentChanged()
        {
            base.OnErledigungProzentChanged();
        }

        /// <summary>
        /// Forms call this after their selection changes. The sender is not used, and only the
        /// SelectedForms notification is raised.
        /// </summary>
        public void SelectedFormsChanged(AnalysisFormViewModel senderForm)
        {
            RaisePropertyChanged(nameof(SelectedForms));
        }
    }
}
