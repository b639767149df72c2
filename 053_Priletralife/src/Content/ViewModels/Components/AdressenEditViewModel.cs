/*
 * A view model for editing the address list of a person or company, shown in a DevExpress grid
 * that can switch between automatic, table and card views. All actions run through one command
 * whose string parameter picks the action. Its CanExecute check looks at the grid selection, or at
 * the card last under the mouse when nothing is selected. Its execute path passes the matching
 * method, with a permission type, to the parent's CheckPermission. Add, duplicate and edit open
 * the parent's address dialog with shared save and cancel buttons; the main and correspondence
 * setters clear the flag on every address before marking one; delete refuses flagged addresses and
 * the last address, and for a Mandant parent also locations used by orders.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Grid;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Priletra.life.Content.Views.Components;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers.Cases;
using Priletra.life.Managers.Dialogs;
using Priletra.life.Resources;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using static Priletra.life.Content.Views.Components.AdressenEdit;

namespace Priletra.life.Content.ViewModels.Components
{
    /// <summary>
    /// ViewModel für die Adressenbearbeitung
    /// </summary>
    public class AdressenEditViewModel : Raldero.Components.UI.ViewModelBase
    {
        /// <summary>
        /// Parent view that supplies the address kind, the edit dialog, the permission check, the
        /// Mandant flag and the DeletedIds list; it is set once in the constructor.
        /// </summary>
        private readonly AdressenEdit Parent;

        #region Konstruktoren

        public AdressenEditViewModel(AdressenEdit parent)
        {
            Parent = parent;
            // The selection starts as an empty collection, so the Count checks in
            // ActionCommandCanExecute never meet null. Adressen is not set here and must be
            // assigned before any add, delete or flag action runs.
            SelectedAdressen = new ObservableCollection<IAdressenBaseViewModel>();
            ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
            // Any write to this property sets ViewMode to Automatic, so the grid starts in
            // automatic mode.
            IsAutomaticModeChecked = true;
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Alle Adressen
        /// </summary>
        public ObservableCollection<IAdressenBaseViewModel> Adressen
        {
            get => GetValue<ObservableCollection<IAdressenBaseViewModel>>();
            set => SetValue(value);
        }

        /// <summary>
        /// Im Raster ausgewählte Adressen
        /// </summary>
        public ObservableCollection<IAdressenBaseViewModel> SelectedAdressen
        {
            get => GetValue<ObservableCollection<IAdressenBaseViewModel>>();
            set => SetValue(value);
        }

        #region Datengitter-Ansicht 

        /// <summary>
        /// Ausgewählte Ansicht
        /// </summary>
        public DataGridViewMode ViewMode
        {
            get => GetValue<DataGridViewMode>();
            // UpdateViewMode is passed as the change callback, so the three derived mode flags are
            // re-announced together with ViewMode.
            set => SetValue(value, UpdateViewMode);
        }

        /// <summary>
        /// Diese Eigenschaft an das Active-Attribut eines <see cref="DevExpress.Xpf.Grid.TableView"/>-Objekts binden
        /// </summary>
        public bool IsAutomaticModeChecked
        {
            get => ViewMode == DataGridViewMode.Automatic;
            // The assigned value is ignored, and any write selects this mode. The three flags
            // therefore act like a radio group over ViewMode.
            set => ViewMode = DataGridViewMode.Automatic;
        }

        /// <summary>
        /// Diese Eigenschaft an das Active-Attribut eines <see cref="DevExpress.Xpf.Grid.TableView"/>-Objekts binden
        /// </summary>
        public bool IsTableModeChecked
        {
            get => ViewMode == DataGridViewMode.TableView;
            set => ViewMode = DataGridViewMode.TableView;
        }

        /// <summary>
        /// Diese Eigenschaft an das Active-Attribut eines <see cref="DevExpress.Xpf.Grid.CardView"/>-Objekts binden
        /// </summary>
        public bool IsCardModeChecked
        {
            get => ViewMode == DataGridViewMode.CardView;
            set => ViewMode = DataGridViewMode.CardView;
        }

        void UpdateViewMode()
        {
            // These three properties are computed from ViewMode and have no storage of their own,
            // so their change notifications are raised here by hand.
            Changed(nameof(IsAutomaticModeChecked), nameof(IsTableModeChecked), nameof(IsCardModeChecked));
        }

        #endregion Datengitter-Ansicht

        #endregion Eigenschaften

        #region Befehle 

        /// <summary>
        /// Master-Befehl für Aktionsbefehle
        /// </summary>
        public RelayCommand<string> ActionCommand
        {
            get => GetValue<RelayCommand<string>>();
            set => SetValue(value);
        }

        /// <summary>
        /// Prüft, ob der Befehl ausgeführt werden kann 
        /// </summary>
        /// <exception cref="ArgumentException"></exception>
        bool ActionCommandCanExecute(string type)
        {
            // Each case checks the grid selection first and then falls back to the hovered card.
            // An unknown parameter throws instead of returning false.
            switch (type)
            {
                case "SetKa":
                    // Setting the correspondence address needs exactly one selected address that
                    // is not flagged yet. For example, with two selected rows this test fails and
                    // only the hovered-card check below can still enable the command.
                    if (SelectedAdressen.Count == 1)
                    {
                        var selectedAdresse = SelectedAdressen.First();
                        if (selectedAdresse is not null && selectedAdresse.IstKorrespondenzanschrift is false)
                            return true;
                    }
                    if (CurrentVisualCardItem is FirmenAdresseViewModel cardItem && cardItem.IstKorrespondenzanschrift is false)
                    {
                        return true;
                    }
                    return false;

                case "SetHa":
                    if (SelectedAdressen.Count == 1)
                    {
                        var selectedAdresse = SelectedAdressen.First();
                        if (selectedAdresse is not null && selectedAdresse.IstHauptanschrift is false)
                            return true;
                    }
                    if (CurrentVisualCardItem is FirmenAdresseViewModel haCardItem && haCardItem.IstHauptanschrift is false)
                    {
                        return true;
                    }
                    return false;

                case "Duplicate":
                    // If several rows are selected and a card is hovered, the command is still
                    // enabled, and the execute path then uses the first selected row.
                    if (SelectedAdressen.Count == 1 || CurrentVisualCardItem is not null)
                        return true;
                    return false;

                case "Edit":
                    if (SelectedAdressen.Count == 1 || CurrentVisualCardItem is not null)
                        return true;
                    return false;

                case "Add":
                    return true;

                case "Delete":
                    // Delete accepts any number of selected rows and falls back to the hovered
                    // card when none is selected.
                    if (SelectedAdressen.Count > 0 || CurrentVisualCardItem is not null)
                        return true;
                    return false;


                default:
                    throw new ArgumentException("Die angegebene Art wird nicht unterstützt.", nameof(type));
            }
        }

        void ActionCommandExecuted(string type)
        {
            // Add, duplicate, edit and delete are all checked as PermissionType.Edit, while
            // setting the main or correspondence address uses its own permission type.
            switch (type)
            {
                case "SetHa":
                    Parent.CheckPermission(PermissionType.SetHa, SetHauptanschrift);
                    break;

                case "SetKa":
                    Parent.CheckPermission(PermissionType.SetKa, SetKorrespondenzAnschrift);
                    break;

                case "Add":
                    Parent.CheckPermission(PermissionType.Edit, AddByDialog);
                    break;

                case "Duplicate":
                    Parent.CheckPermission(PermissionType.Edit, DuplicateSelectedItem);
                    break;

                case "Edit":
                    Parent.CheckPermission(PermissionType.Edit, EditSelectedItem);
                    break;

                case "Delete":
                    Parent.CheckPermission(PermissionType.Edit, DeleteSelectedItems);
                    break;


                default:
                    throw new ArgumentException("Die angegebene Art wird nicht unterstützt.", nameof(type));
            }
        }

        void AddByDialog()
        {
            // Creates an empty view model of the kind that matches the parent's owner type; any
            // other owner type throws before the dialog opens.
            IAdressenBaseViewModel newContact = Parent.AdressenType switch
            {
                AdressenOwnerType.Person => new PersonenAdresseViewModel(),
                AdressenOwnerType.Firma => new FirmenAdresseViewModel(),
                _ => throw new Exception("Adressenart nicht implementiert"),
            };

            // The id of the command that closed the dialog is cast to MessageResult; anything
            // other than OK discards the new address.
            if ((MessageResult)Parent.EditAdresseDialog.ShowDialog(DialogCommands, "Neue Adresse hinzufügen", newContact).Id is not MessageResult.OK)
                return;

            // With more than 10 addresses and a row selected, the new address goes right after the
            // first selected row; otherwise it goes after the hovered card, or else at the end.
            // For example, 12 addresses with the selection at index 4 give 5; 5 addresses with a
            // hovered card at index 2 give 3, because at this size the selection is ignored. If
            // IndexOf returns -1, the position becomes 0.
            int pos = Adressen.Count > 10 && SelectedAdressen.Any() ? 
                Adressen.IndexOf(SelectedAdressen.First()) + 1
                : CurrentVisualCardItem is not null ? 
                Adressen.IndexOf(CurrentVisualCardItem) + 1
                : Adressen.Count;

            Adressen.Insert(pos, newContact);
        }

        void SetHauptanschrift()
        {
            // The confirmed address is taken from the grid selection, or from the hovered card when
            // nothing is selected.
            var msg = SelectedAdressen.Count <= 0 ? CurrentVisualCardItem : SelectedAdressen.First();
            var result = Msg.Show("Adressen", "Hauptanschrift/Wohnort ändern?", "Sie sind im Begriff, die Anschrift \"" + msg.Anzeigename + "\" zur Hauptanschrift bzw. zum Wohnort zu machen. Möchten Sie fortfahren?", MsgButtons.YesNo, MsgIcons.Question);
            if (result != MsgResult.Yes)
                return;

            // The flag is cleared on every address before it is set on the chosen one, so
            // afterwards only that address is marked as main address.
            foreach (var data in Adressen)
                data.IstHauptanschrift = false;

            msg.IstHauptanschrift = true;
        }

        void SetKorrespondenzAnschrift()
        {
            // Uses the same target rule as SetHauptanschrift: the first selected row, or else the
            // hovered card.
            var msg = SelectedAdressen.Count <= 0 ? CurrentVisualCardItem : SelectedAdressen.First();
            var result = Msg.Show("Korrespondenzanschrift ändern", "Korrespondenzanschrift ändern?", "Sie sind im Begriff, die Anschrift \"" + msg.Anzeigename + "\" zur Korrespondenzanschrift zu machen. Möchten Sie fortfahren?", MsgButtons.YesNo, MsgIcons.Question);
            if (result != MsgResult.Yes)
                return;

            // Applies the same one-flag rule to the correspondence address.
            foreach (var data in Adressen)
                data.IstKorrespondenzanschrift = false;

            msg.IstKorrespondenzanschrift = true;
        }

        void DeleteSelectedItems()
        {
            // The selection is copied into an array so the loop below does not enumerate
            // SelectedAdressen while DeleteItem removes entries from Adressen.
            var tmp = SelectedAdressen.ToArray();
            // The whole operation is refused up front if any selected address is flagged as main
            // or correspondence address. The hovered card is tested only when nothing is selected,
            // which matches the item that would be deleted below.
            if (tmp.Any(x => x.IstHauptanschrift || x.IstKorrespondenzanschrift)
                || (tmp.Length == 0 && CurrentVisualCardItem is not null && (CurrentVisualCardItem.IstHauptanschrift || CurrentVisualCardItem.IstKorrespondenzanschrift)))
            {
                Msg.Show("Stammdaten", "Löschen nicht möglich", "Ihre Auswahl enthält Adressen, die als Hauptanschrift oder Korrespondenzanschrift markiert sind. Diese dürfen nicht gelöscht werden.<br/><br/>Der Vorgang wird abgebrochen.");
                return;
            }

            // DeleteItem checks and confirms each item separately, so a declined or blocked item
            // is skipped and the loop goes on with the rest.
            foreach(var item in tmp)
                DeleteItem(item);

            // The hovered card is deleted only when the selection was empty.
            if (tmp.Length == 0 && CurrentVisualCardItem is not null)
                DeleteItem(CurrentVisualCardItem);
        }

        void DeleteItem(IAdressenBaseViewModel item)
        {
            // For a Mandant parent, deletion is refused while any non-deleted order uses this
            // address id as its StandortID or lists it among its non-deleted Durchführungsorte.
            if (Parent.IsMandant)
            {
                // The data context is created with a using declaration and is disposed when the
                // method returns.
                using var ctx = ConnectionManager.NewDataContext();
                if (ctx.Auftraege.Any(x => (x.StandortID == item.Id || x.Durchführungsorte.Any(d => d.StandortID == item.Id && !d.TechDaten.Geloescht)) && !x.TechDaten.Geloescht))
                {
                    Msg.Show("Stammdaten", "Löschen nicht möglich", "Es existieren Aufträge an diesem Standort, daher ist eine Löschung nicht möglich.<br/><br/>Entfernen Sie den Standort bei den entsprechenden Aufträgen und wiederholen Sie den Vorgang.");
                    return;
                }
            }

            // The check uses the current count for each item. For example, deleting all three of
            // three selected addresses removes two and then refuses the third.
            if (Adressen.Count == 1)
            {
                Msg.Show("Stammdaten", "Löschen nicht möglich", "Die letzte Adresse kann nicht gelöscht werden.<br/><br/>Der Vorgang wird abgebrochen.");
                return;
            }

            if (Msg.Show("Stammdaten", "Adresse löschen", "Möchten Sie die ausgewählte Adresse \"" + item.Anzeigename + "\" wirklich löschen?", MsgButtons.YesNo, MsgIcons.Delete) is not MsgResult.Yes)
                return;

            // The address is removed from the list and its id is recorded in Parent.DeletedIds
            // only after the user confirms.
            Adressen.Remove(item);
            Parent.DeletedIds.Add(item.Id);
        }

        void DuplicateSelectedItem()
        {
            // Uses the same target rule: the first selected row, or else the hovered card.
            var src = SelectedAdressen.Count <= 0 ? CurrentVisualCardItem : SelectedAdressen.First();
            IAdressenBaseViewModel item;
            switch (src)
            {
                // Values are copied into a new entity and both flags are cleared, so the copy
                // never becomes a second main or correspondence address.
                case FirmenAdresseViewModel cardItem:
                    var data = new FirmenAdressen();
                    cardItem.CopyValues(data);
                    data.IstHauptanschrift = false;
                    data.IstKorrespondenzanschrift = false;
                    item = new FirmenAdresseViewModel(data);
                    break;

                case PersonenAdresseViewModel perAdr:
                    var perData = new PersonenAdressen();
                    perAdr.CopyValues(perData);
                    perData.IstHauptanschrift = false;
                    perData.IstKorrespondenzanschrift = false;
                    item = new PersonenAdresseViewModel(perData);
                    break;

                default:
                    throw new Exception("Adressen-Art für diese Operation nicht implementiert");
            }

            // Unlike AddByDialog, a confirmed duplicate is always appended at the end; cancelling
            // drops the copy.
            if ((MessageResult)Parent.EditAdresseDialog.ShowDialog(DialogCommands, "Duplizierte Adresse hinzufügen", item).Id is not MessageResult.OK)
                return;

            Adressen.Add(item);
        }

        void EditSelectedItem()
        {
            // The existing view model is edited in place, so cancelling must call
            // RestoreOriginalValues to undo the changes made in the dialog.
            var item = SelectedAdressen.Count <= 0 ? CurrentVisualCardItem : SelectedAdressen.First();

            if ((MessageResult)Parent.EditAdresseDialog.ShowDialog(DialogCommands, "Adresse bearbeiten", item).Id is not MessageResult.OK)
                item.RestoreOriginalValues();
        }

        #endregion Befehle 

        #region Interaktion mit Datengitter

        /// <summary>
        /// Aktuell im Kachelsicht ausgewähltes Element
        /// </summary>
        FirmenAdresseViewModel CurrentVisualCardItem;

        /// <summary>
        /// Ereignishandler für Mausbewegungen über den Kachelsichten
        /// </summary>
        /// <param name="sender">Relevante Kachelansicht</param>
        /// <param name="e">Relevante Event-Argumente</param>
        public void OnCardViewMouseMove(object sender, MouseEventArgs e)
        {
            // Only mouse moves from a CardView are handled.
            if (sender is not CardView cardView)
                return;

            var element = cardView.GetRowElementByMouseEventArgs(e);
            FirmenAdresseViewModel item;
            // A new item is stored only when the pointer is over a card whose row is a
            // FirmenAdresseViewModel other than the stored one. Moving off the cards keeps the
            // last hovered card, so it stays the fallback target for the commands.
            if (element is GridCard &&
                element.DataContext is CardData cardData &&
                cardData.Row is FirmenAdresseViewModel assignedItem &&
                CurrentVisualCardItem != assignedItem)
            {
                item = assignedItem;
            }
            else
                return;

            CurrentVisualCardItem = item;
            // Command availability depends on CurrentVisualCardItem, which raises no
            // notifications, so WPF is asked to query CanExecute again.
            CommandManager.InvalidateRequerySuggested();
        }

        #endregion Interaktion mit Datengitter

        #region Protected

        protected override bool ChangeTrackingEnabled => false;
        /// <summary>
        /// Shared save and cancel buttons for every address dialog in this class. Their Ids are the
        /// MessageResult values that callers compare with after ShowDialog, and OK is the default
        /// button.
        /// </summary>
        static readonly UICommand[] DialogCommands = [
            new UICommand {
                Id = MessageResult.OK,
                Caption = Strings.ButtonTextSaveAndClose,
                IsCancel = false,
                IsDefault = true,
            },
            new UICommand {
                Id = MessageResult.Cancel,
                Caption = Strings.ButtonTextCancelAndDiscard,
                IsCancel = true,
                IsDefault = false,
            },
        ];

        #endregion Protected
    }
}
