/*
 * Lets an entry that supports a linked Leistung show, add or edit its single linked record through
 * a dialog. The constructor starts initialization without awaiting it. A standalone
 * LeistungenPageViewModel first resolves the billing mode for the source's Tn, and then the
 * existing linked record is loaded from the database by source type and id. Data holds the loaded
 * or newly created view model, and a change to it switches the command text between editing and
 * adding. ActionCommand checks save rights, loads the page data once, creates a record when none
 * exists and shows the edit dialog. Cancelling that dialog undoes the edits or drops the new
 * record.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

using DevExpress.Mvvm;

using Microsoft.EntityFrameworkCore;

using Priletra.life.Content.Doku.Interfaces;
using Priletra.life.Content.Doku.Leistungserfassung;
using Priletra.life.Content.Doku.Views;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers;
using Priletra.Resources;
using Priletra.life.Resources;
using Priletra.life.Types;

using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Types;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Doku.ViewModels
{
    public class LinkLeistungEditViewModel
        : Raldero.Components.UI.ViewModelBase
    {
        /// <summary>
        /// Entry whose linked Leistung is edited; it supplies the Tn, the source type and id, the
        /// read-only flag and the hooks that prepare new records.
        /// </summary>
        private          ISupportsLinkedLeistung                 SourceItem;
        public           bool                                    IsAsaFlex;
        /// <summary>
        /// Page view model that provides the billing mode and the factories for Leistung view
        /// models and edit view models.
        /// </summary>
        private          LeistungenPageViewModel                 LeistungenVm;
        /// <summary>
        /// Set after the first dialog opens, so LoadDataAsync runs only once per instance.
        /// </summary>
        private          bool                                    IsLeistungenVmLoaded;
        /// <summary>
        /// Stops a second dialog from opening while one is still shown.
        /// </summary>
        private          bool                                    IsEditing;
        /// <summary>
        /// Default button; an OK result keeps the edits without any further step.
        /// </summary>
        private readonly UICommand                               OkDialogCommand     = new()
                                                                                       {
                                                                                           Id            = MessageResult.OK,
                                                                                           Caption       = Priletra.life.Resources.Strings.ButtonTextSaveAndClose,
                                                                                           IsCancel      = false,
                                                                                           IsDefault     = true
                                                                                       };
        /// <summary>
        /// A Cancel result makes EditByDialog roll back the edits or discard a new record.
        /// </summary>
        private readonly UICommand                               CancelDialogCommand = new()
                                                                                       {
                                                                                           Id            = MessageResult.Cancel,
                                                                                           Caption       = Priletra.life.Resources.Strings.ButtonTextCancelAndDiscard,
                                                                                           IsCancel      = true,
                                                                                           IsDefault     = false
                                                                                       };

        /// <summary>
        /// Initialization is not awaited, so Data may still be null and the command text unset when
        /// the constructor returns.
        /// </summary>
        public LinkLeistungEditViewModel(ISupportsLinkedLeistung sourceItem)
        {
            this.SourceItem   = sourceItem;
            this.ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
            this.InitializeAsync();
        }

        public RelayCommand<string> ActionCommand { get; }


        public string ActionCommandText
        {
            get => this.GetValue<string>();
            set => this.SetValue(value);
        }

        public LeistungBaseViewModel Data
        {
            get => this.GetValue<LeistungBaseViewModel>();
            // A changed value, including null on cancel, refreshes ActionCommandText through the
            // callback.
            set => this.SetValue(value, this.OnLinkedLeistungChanged);
        }


        private void OnLinkedLeistungChanged()
            => this.EvaluateActionCommandText();

        /// <summary>
        /// The text is also the dialog title: with Data present the dialog edits, otherwise it
        /// adds.
        /// </summary>
        private void EvaluateActionCommandText()
        {
            var isEdit = this.Data != null;
            ActionCommandText = isEdit
                                ? "Leistung bearbeiten"
                                : "Leistung hinzufügen";
        }


        /// <summary>
        /// Always enabled; rights are checked only on execution, in StartEdit.
        /// </summary>
        private bool ActionCommandCanExecute(string parameter)
            => true;


        private void ActionCommandExecuted(string parameter)
            => this.StartEdit();

        internal async void InitializeAsync()
        {
            this.LeistungenVm = new LeistungenPageViewModel(LeistungenPageMode.StandaloneDialog);
            // A source item whose controller returns no Tn ends initialization with an
            // ArgumentNullException.
            var teilnahmeverlauf = this.SourceItem.Controller.GetTn() ?? throw new ArgumentNullException();
            await this.LeistungenVm.ResolveTnAbrechnungModus(
                Tn: teilnahmeverlauf);

            // The linked record is loaded only after the billing mode has been resolved.
            await this.StartLoadLeistungAsync();
        }

        /// <summary>
        /// Entry point of ActionCommand; without save rights on the Leistungen page, a warning is
        /// shown and no dialog opens.
        /// </summary>
        private void StartEdit()
        {
            // Zugriffsberechtigungen prüfen
            if (!MainModule.GetRightsManager().AllowSavePage(typeof(Leistungserfassung.LeistungenPage)))
            {
                Msg.Show(
                    "Berechtigungen",
                    "Keine Berechtigung",
                    $"Sie besitzen keine ausreichenden Berechtigungen, um einen Eintrag in der Leistungserfassung zu erstellen. Sie benötigen mindestens Schreibberechtigung im Programmbereich Qualifizierung{'→'}Leistungen.",
                    MsgButtons.OK,
                    MsgIcons.Warn);
                return;
            }

            this.EditByDialog();
        }


        /// <summary>
        /// Loads the page data once, creates a record when adding, shows the modal dialog, then
        /// keeps or undoes the edits depending on the result.
        /// </summary>
        private async void EditByDialog()
        {
            if (this.IsEditing)
            {
                return;
            }

            this.IsEditing = true;

            var dialog         = GetService<IDialogService>("LeistungEditDialog");
            var dialogTitle    = this.ActionCommandText;
            // Captured before a new record is assigned to Data, so the cancel branch still knows
            // the dialog was adding.
            var isAdding       = this.Data == null;

            if (this.IsLeistungenVmLoaded == false)
            {
                await this.LeistungenVm.LoadDataAsync();
            }

            this.IsLeistungenVmLoaded = true;

            if (isAdding)
            {
                this.Data = await CreateNewLeistungAsync();
            }

            var itemVm = EvaluateItemEditViewModelAsync();

            // Blocks until the dialog closes; the title is the current command text.
            var result = dialog.ShowDialog(
                dialogCommands: new[] { this.OkDialogCommand, this.CancelDialogCommand },
                title: dialogTitle,
                viewModel: itemVm);

            switch (result.Id)
            {
                case MessageResult.OK:
                    break;
                case MessageResult.Cancel:
                    if (isAdding == false)
                    {
                        // Existing record: edits are rolled back to the stored values.
                        this.Data.RestoreOriginalValues();
                    }
                    else
                    {
                        // New record: dropped, which switches the command text back to adding.
                        this.Data = null;
                    }
                    break;
            }

            this.IsEditing = false;
        }

        /// <summary>
        /// Builds an unsaved Leistung view model of type IndirektKontakt from an empty template,
        /// using the page's default parameters.
        /// </summary>
        private async Task<LeistungBaseViewModel> CreateNewLeistungAsync()
        {
            var leistungenBase = new Leistungen();

            var vm                   = this.LeistungenVm.CurrentViewModel.CreateNewLeistungViewModel(
                                           Tn: null,
                                           Type: Leistungsart.IndirektKontakt,
                                           Parameter: this.LeistungenVm.CurrentViewModel.DefaultVmParameters,
                                           TemplateItem: leistungenBase);
            // Source type, Tn id and source-specific values are written to the template before
            // RestoreOriginalValues is called on the view model.
            PrepareNewLeistung(vm.OriginalItem);
            vm.RestoreOriginalValues();
            var tnAbrechnungModus    = this.LeistungenVm.CurrentTnAbrechnungModus;

            // For the two fixed-amount billing modes, the factory result is replaced by one that
            // LeistungenManager creates for the Tn, with PrepareNewLeistung passed as the
            // preparation step.
            if (tnAbrechnungModus is TnAbrechnungModus.FestbetragNebenkontakte or TnAbrechnungModus.FestbetragEinzelleistungen)
            {
                vm = await LeistungenManager.Instance.CreateTnSufLeistungAsync(this.SourceItem.TeilnahmeverlaufId, null, PrepareNewLeistung);
            }

            // Runs on both paths, so the source item gets the last say on the view model.
            this.SourceItem.PrepareLeistungVm(vm, true);

            return vm;
        }

        private void PrepareNewLeistung(Leistungen item)
        {
            item.TeilnahmeverlaufID = this.SourceItem.TeilnahmeverlaufId;
            item.Quelle             = (int)this.SourceItem.Leistungsquelle;

            this.SourceItem.PrepareLeistung(item, isAdd: true);
        }


        /// <summary>
        /// Builds the dialog's edit view model around the current Data.
        /// </summary>
        private DevExpress.Mvvm.ViewModelBase EvaluateItemEditViewModelAsync()
        {
            var itemVm = this.LeistungenVm.CurrentViewModel.CreateNewEditViewModel(this.Data, null);

            return itemVm;
        }


        internal async Task StartLoadLeistungAsync()
        {
            // The context is disposed when the method exits, including on the early return.
            await using QlDataContext lck = ConnectionManager.NewDataContext();
            {
                var permitReadOnly = this.SourceItem.LeistungIsReadOnly;

                try
                {
                    // Id 0 means the source is not saved yet, so there is nothing to query and the
                    // command offers adding.
                    if(this.SourceItem.Id == 0)
                    {
                        this.EvaluateActionCommandText();
                        return;
                    }

                    // Untracked lookup by source type and source id that ignores deleted rows;
                    // more than one match throws, and the catch block reports it.
                    var dataItem =  await lck
                                         .Leistungen
                                         .AsNoTracking()
                                         .SingleOrDefaultAsync(x =>
                                                    x.Quelle      == (int)this.SourceItem.Leistungsquelle
                                                 && x.QuelleID    == this.SourceItem.Id
                                                 && x.TechDaten.Geloescht == false);

                    if (dataItem != null)
                    {
                        // The frozen check runs on a thread-pool thread before the view model is
                        // created.
                        var isFrozen = await Task.Run(() => LeistungenManager.Instance.GetFrozenTnEntries(new[] { dataItem }).Any());

                        // Assigning Data switches the command text to editing.
                        this.Data = this.LeistungenVm.CurrentViewModel.GetLeistungViewModel(
                                        OriginalItem: dataItem,
                                        Parameter: this.LeistungenVm.CurrentViewModel.DefaultVmParameters);
                        this.Data.IsFrozen            = isFrozen;
                        this.Data.IsSourceTypeReadOnlyOverride = permitReadOnly;
                    }
                    else
                    {
                        // No linked record exists, so the command offers adding.
                        this.EvaluateActionCommandText();
                    }
                }
                catch (Exception e)
                {
                   // Database and query errors are shown to the user instead of propagating.
                   MsgDB.ShowDbException(e);
                }
            }
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
