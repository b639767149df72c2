/*
 * Page view model for examinations that routes the ADD, EDIT and DELETE action parameters to the
 * data view model. It creates that data view model and its controller on the first load and reuses
 * them afterwards. The action menu offers only ADD and is built once, then cached.
 */
using System.Linq;
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Infrastructure.Messages;

namespace Priletra.life.Content.MedDat
{
    public class UntersuchungenViewModel : NavigationAwareDataViewModelBase, ISupportsActionMenu
    {
        #region ' Permissions '

        public const string ViewPermissionId   = "59911F72-24A9-4276-9886-BAD279A1C3ED";
        public const string EditPermissionId   = "BB18102C-7054-4932-A1B1-F454AD513EE2";
        public const string DeletePermissionId = "170ADA54-8F66-4D05-958D-3AE3D9E43505";
        public const string ChangePermissionId = "8526572F-DBE3-4B76-A954-A85D19B40AC5";
        #endregion

        public UntersuchungenViewModel() {

            // The command is created once. Its CanExecute reads Data on each query, so it reflects
            // the current selection.
            ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);

        }

        public UntersuchungenDataViewModel Data {
            get => GetValue<UntersuchungenDataViewModel>();
            set => SetValue(value);
        }

        #region ' Action Menu '
        public RelayCommand<string> ActionCommand { get; }

        /// <summary>
        /// These parameter strings must match those in ActionCommandCanExecute and the menu items.
        /// This page uses DELETE, not DEL.
        /// </summary>
        private void ActionCommandExecuted(string parameter) {
            switch (parameter)
            {
                case "ADD":
                    Data.StartAdd();
                    break;
                case "EDIT":
                    Data.StartEdit();
                    break;
                case "DELETE":
                    Data.StartDelete();
                    break;
                default:
                    throw new System.ArgumentException("Parameter '" + parameter + "' is not supported !");
            }
        }

        private bool ActionCommandCanExecute(string parameter) {
            // EDIT needs a single selected item. DELETE accepts either a multi-selection or a
            // single one. Unknown parameters return false.
            return parameter switch {
                        "ADD"     => true,
                        "EDIT"    => Data.SelectedItem != null,
                        "DELETE"  => Data.SelectedItems.Any() || Data.SelectedItem != null,
                        _         => false
            };
        }
        #endregion

        /// <summary>
        /// The list and its controller are built on the first load for the active person and
        /// registration (as the anamnesis does); later loads repoint the controller at the ones
        /// active now.
        /// </summary>
        public override void LoadData(LoadEventMessage data)
        {
            var person = MainModule.TeilnehmerOperations.GetActive();
            var registration = MainModule.TeilnehmerOperations.GetActiveRegistration();
            if (Data == null)
            {
                // DialogService is passed as a lambda, so the controller reads the current service
                // each time it uses it.
                Data = new UntersuchungenDataViewModel(new Controller.UntersuchungenDataController(person.ID, registration, () => DialogService));
            }
            else
            {
                // On later loads the controller is switched to the active registration before the
                // active person.
                Data.Controller.ActivateTn(registration);
                Data.Controller.ActivatePerson(person.ID);
            }
            // The person id is put into the message before it goes to Data.LoadData, which hands
            // the message to the controller.
            data.Parameters = person.ID;
            Data.LoadData(data);
        }

        public override bool LoadDataRequested(LoadEventMessage data) => true;

        public override bool SaveDataRequested(SaveEventMessage data) => true;

        /// <summary>
        /// The data view model always returns true.
        /// </summary>
        public override bool SaveData(SaveEventMessage data) => Data.SaveData(data);

        #region ' Action Menu handling '

        public ActionItemBase[] ActionMenuItems => GetActionItems();
        /// <summary>
        /// No context menu entries are offered.
        /// </summary>
        public ActionItemBase[] ContextMenuItems => [];

        public System.Action<ISupportsActionMenu>? UpdateActionMenuItems { get; set; }

        private ActionItemBase[]? actionMenuItems;

        /// <summary>
        /// The array is built on the first call and the same instance is returned afterwards. Only
        /// ADD is listed, so EDIT and DELETE are reached through the command alone.
        /// </summary>
        private ActionItemBase[] GetActionItems()
        {
            if (actionMenuItems != null) {
                return actionMenuItems;
            }

            actionMenuItems = new ActionItemBase[] {
                new ActionItem("Untersuchung hinzufügen...", "symbol-add-small", ActionCommand, "ADD")
            };

            return actionMenuItems;
        }
        #endregion
    }
}
