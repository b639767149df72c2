/*
 * Lists the addresses of the parent view model and opens modal dialogs to edit the selected
 * address or add a new one. Both dialog methods wrap an AdresseEditViewModel and show the dialog
 * again until the user cancels, or enters a display name and the save succeeds, or gives up after
 * a failed save. Saving first copies the dialog values into the data model with SaveChanges, then
 * calls Save with a fresh data context from ConnectionManager. A new address joins the selected
 * category and becomes the selection only after it has been saved.
 */
#region Using Directives

using System.Collections.ObjectModel;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using Priletra.life.data;
using Priletra.life.Resources;

#endregion

namespace Priletra.life;

public class AdressenViewViewModel : KontakteViewViewModelBase<AdresseDataModel>
{
    public AdressenViewViewModel() : base("Adressen", x => x.AdresseMerkmale) { }

    /// <summary>
    /// The dialog service of the view that shows this list (the edit dialogs below).
    /// </summary>
    private IDialogService DialogService => this.GetService<IDialogService>();

    /// <summary>
    /// Both commands are shared by every instance. Their Id is a MessageResult, which is what the
    /// dialog's returned command is cast back to.
    /// </summary>
    private static readonly UICommand OkDialogCommand = new()
    {
        Id = MessageResult.OK,
        Caption = Strings.ButtonTextSaveAndClose,
        IsCancel = false,
        IsDefault = true
    };

    private static readonly UICommand CancelDialogCommand = new()
    {
        Id = MessageResult.Cancel,
        Caption = Strings.ButtonTextCancelAndDiscard,
        IsCancel = true,
        IsDefault = false
    };

    /// <summary>
    /// Null when no parent view model is set.
    /// </summary>
    public override ObservableCollection<AdresseDataModel>? Items => ParentViewModel?.Adressen;

    public void EditByDialog()
    {
        // SelectedItem must be set. The view model is created once, so the user's input survives
        // each new showing of the dialog.
        var viewModel = new AdresseEditViewModel(SelectedItem!);
        MessageResult r;
        // Set once a save has failed and the user chose Retry. By then SaveChanges has already
        // written the edited values into SelectedItem, so leaving the dialog must call Restore on
        // it.
        var saveFailed = false;
        while (true)
        {
            r = (MessageResult)DialogService.ShowDialog(
                dialogCommands: new[] { OkDialogCommand, CancelDialogCommand },
                title: "Adresse bearbeiten",
                viewModel: viewModel).Id!;
            if (r != MessageResult.OK)
            {
                if (saveFailed)
                {
                    SelectedItem!.Restore();
                }
                return;
            }

            if (string.IsNullOrWhiteSpace(viewModel.Adresse.Anzeigename))
            {
                Raldero.Components.Dialogs.Msg.Show("Adresse bearbeiten", "Fehlender Anzeigename",
                    "Geben Sie einen Anzeigenamen für die Adresse ein.");
                // Shows the same dialog again with the input kept.
                continue;
            }

            try
            {
                viewModel.SaveChanges(SelectedItem!);
                // The context is disposed when the try block ends, whether Save succeeds or
                // throws.
                using var subContext = ConnectionManager.NewDataContext();
                SelectedItem!.Save(subContext);
            }
            catch (Exception ex)
            {
                Log.Info("AdressenDataModel-Update-Exception: " + ex.Message);
                if (Raldero.Components.Dialogs.Msg.Show("Adresse bearbeiten", "Fehler beim Speichern",
                        "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
                        Raldero.Components.Dialogs.MsgButtons.RetryCancel, Raldero.Components.Dialogs.MsgIcons.Error,
                        Raldero.Components.Dialogs.MsgResult.Retry, ex) == Raldero.Components.Dialogs.MsgResult.Retry)
                {
                    saveFailed = true;
                    continue;
                }

                // Cancel after a failed save: Restore is called on the item that SaveChanges had
                // written to, and the loop then ends.
                SelectedItem!.Restore();
            }

            break;
        }
    }

    public void AddByDialog(AdresseDataModel newDataModel)
    {
        var viewModel = new AdresseEditViewModel(newDataModel);
        MessageResult r;
        while (true)
        {
            r = (MessageResult)DialogService.ShowDialog(
                dialogCommands: new[] { OkDialogCommand, CancelDialogCommand },
                title: "Adresse hinzufügen",
                viewModel: viewModel).Id!;
            if (r != MessageResult.OK)
            {
                // Nothing was saved, so the new model is not added anywhere.
                return;
            }

            if (string.IsNullOrWhiteSpace(viewModel.Adresse.Anzeigename))
            {
                Raldero.Components.Dialogs.Msg.Show("Adresse bearbeiten", "Fehlender Anzeigename",
                    "Geben Sie einen Anzeigenamen für die neue Adresse ein.");
                continue;
            }

            try
            {
                viewModel.SaveChanges(newDataModel);
                using var subContext = ConnectionManager.NewDataContext();
                newDataModel.Save(subContext);
            }
            catch (Exception ex)
            {
                Log.Info("AdressenDataModel-Update-Exception: " + ex.Message);
                if (Raldero.Components.Dialogs.Msg.Show("Adresse bearbeiten", "Fehler beim Speichern",
                        "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
                        Raldero.Components.Dialogs.MsgButtons.RetryCancel, Raldero.Components.Dialogs.MsgIcons.Error,
                        Raldero.Components.Dialogs.MsgResult.Retry, ex) == Raldero.Components.Dialogs.MsgResult.Retry)
                {
                    continue;
                }

                // Giving up on a failed save returns before the model is added to the category or
                // selected. Unlike in editing, nothing is restored here.
                return;
            }

            break;
        }

        ParentViewModel!.SelectedKategorie!.AddAdresse(newDataModel);
        SelectedItem = newDataModel;
    }
}
