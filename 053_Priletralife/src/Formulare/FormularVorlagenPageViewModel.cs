namespace Priletra.life.Formulare
{
    using DevExpress.Mvvm;

    using Priletra.life.Identity;
    using Priletra.life.Resources;

    /// <summary>
    /// ViewModel für die FormularVorlagenPage verantwortlich.
    /// </summary>
    internal class FormularVorlagenPageViewModel : Raldero.Components.BaseClasses.ListDataItemsViewModel<FormularVorlageViewModel>
    {
        /// <summary>
        /// Gets or sets an welche Dialogfunktionalität soll eine Vorlage im Editdialog einsetzbar sein. Diese sind nur verfügbar, wenn der Datensatz nur als Ausgabeformular zur Verfügung steht, ansonsten muss von der Nutzung abgesehen werden.
        /// </summary>
        public IEnumerable<VorlagenModus> AllowedModi { get; set; }

        /// <summary>
        /// Extra options are exposed only to users flagged as support.
        /// </summary>
        public bool SeltaniaMode => IdentityManager.User.IsSeltaniaSupport;

        public bool IsDuplicating { get; set; }

        public FormularVorlageViewModel TemplateToDuplicate { get; set; }

        private static readonly UICommand OkDialogCommand = new UICommand()
        {
            Id = MessageResult.OK,
            Caption = Strings.ButtonTextSaveAndClose,
            IsCancel = false,
            IsDefault = true,
        };

        private static readonly UICommand CancelDialogCommand = new UICommand()
        {
            Id = MessageResult.Cancel,
            Caption = Strings.ButtonTextCancelAndDiscard,
            IsCancel = true,
            IsDefault = false,
        };

        /// <inheritdoc/>
        public override void LoadData(Raldero.Infrastructure.Messages.LoadEventMessage data)
        {
        }

        /// <inheritdoc/>
        public override bool LoadDataRequested(Raldero.Infrastructure.Messages.LoadEventMessage data)
        {
            return true;
        }

        /// <inheritdoc/>
        public override bool SaveDataRequested(Raldero.Infrastructure.Messages.SaveEventMessage data)
        {
            return true;
        }

        /// <inheritdoc/>
        public override bool SaveData(Raldero.Infrastructure.Messages.SaveEventMessage data)
        {
            return true;
        }

        /// <summary>
        /// Bearbeitet ein FormularVorlageViewModel per Dialog.
        /// </summary>
        /// <param name="Item">Das FormularVorlageViewModel zum Bearbeiten per Dialog.</param>
        internal async Task<bool> StartEditByDialog(FormularVorlageViewModel Item)
        {
            return await StartEditDialog("Formularvorlage bearbeiten", Item);
        }

        /// <summary>
        /// Bearbeitet ein FormularVorlageViewModel per Dialog.
        /// </summary>
        /// <param name="Item">Das FormularVorlageViewModel zum Hinzufügen per Dialog.</param>
        internal async Task<bool> StartAddByDialog(FormularVorlageViewModel Item)
        {
            return await StartEditDialog("Formularvorlage hinzufügen", Item);
        }

        /// <summary>
        /// Bearbeitet ein FormularVorlageViewModel per Dialog.
        /// </summary>
        /// <param name="DialogTitle">Titel des Dialogs.</param>
        /// <param name="Item">Das FormularVorlageViewModel zum Bearbeiten per Dialog.</param>
        private async Task<bool> StartEditDialog(string DialogTitle, FormularVorlageViewModel Item)
        {
            // The dialog reopens until the input passes validation or the user cancels, so an
            // invalid OK never closes it with data lost.
            while (true)
            {
                MessageResult result = (MessageResult)GetDialogService("EntryEditDialog").ShowDialog(
                    new[] { OkDialogCommand, CancelDialogCommand },
                    DialogTitle,
                    Item).Id;

                switch (result)
                {
                    case MessageResult.OK:
                        if (await this.RequiermentsFulfilled(DialogTitle, Item))
                        {
                            return true;
                        }

                        // Validation failed; break leaves the switch and the loop shows the dialog
                        // again with the current edits.
                        break;

                    case MessageResult.Cancel:
                        // Only items that have an original snapshot can be reverted; new items are
                        // just discarded.
                        if (Item.OriginalItem != null)
                        {
                            Item.RestoreOriginalValues();
                        }

                        return false;

                    // Closing by any other means, such as the window close button, counts as
                    // cancel but does not restore values.
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Only Bezeichnung is checked; an empty string fails the same as null.
        /// </summary>
        private async Task<bool> RequiermentsFulfilled(string ActionName, FormularVorlageViewModel EditItem)
        {
            // Bezeichnung darf nicht leer sein
            if (string.IsNullOrEmpty(EditItem.Bezeichnung))
            {
                Raldero.Components.Dialogs.Msg.Show(ActionName, "Fehlende Angaben", "Die Bezeichnung für die Vorlage wurde nicht angegeben. Hierbei handelt es sich um eine Pflichtangabe." + "<br/>" + "<br/>" + "Korrigieren Sie Ihre Eingabe oder brechen Sie den Vorgang ab.", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Information, Raldero.Components.Dialogs.MsgResult.Yes);
                return false;
            }

            // Keeps the method awaitable so asynchronous checks can be added without changing
            // callers.
            await Task.CompletedTask;

            return true;
        }

        /// <summary>
        /// True if at least one allowed mode is a participant mode: Except removes those, so the
        /// count drops. Example: three allowed modes, one of them for participants, give 2 &lt; 3.
        /// AllowedModi must not be null.
        /// </summary>
        public bool AllowedModiContainsTnModus => AllowedModi.Except(FormularVorlagenPage.TnVorlagenModi).Count() < AllowedModi.Count();

        public bool AllowedModiContainsAuftragModus => AllowedModi.Except(FormularVorlagenPage.AuftragVorlagenModi).Count() < AllowedModi.Count();
    }
}
