/*
 * Dialog model for assigning a contact to filter categories. It builds one checkable row per
 * category, and a row is ticked when the shared registration collection already holds a
 * registration with that category's ID. Ticking or unticking a row calls OnRegIsCheckedChanged,
 * which edits the caller's registration collection and deleted-ID list directly, because both
 * references are stored rather than copied. The save button keeps the dialog open while no
 * registration remains; otherwise it closes the dialog through the DevExpress dialog service.
 */
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Mvvm;
using Raldero.Components.UI;
using Priletra.life.Content.SdKontakt.ViewModels.Items.Filter;
using Priletra.life.data.EntityClasses;
using Priletra.life.Resources;
using MsgBox = Raldero.Components.Dialogs.Msg;

namespace Priletra.life.Content.SdKontakt.ViewModels.Components
{
    public class FilterKategorieEditViewModel : ViewModelBase
    {
        /// <summary>
        /// Owned by the caller, so every tick change is visible to the caller at once.
        /// </summary>
        private readonly ICollection<IFilterRegViewModel> FilterKategorienReg;
        private readonly ICollection<int> DeletedFilterKatRegIds;

        public FilterKategorieEditViewModel(
          ICollection<IFilterRegViewModel> filterKategorienReg,
          IEnumerable<FilterCategoriesBase> filterKategorien,
          ICollection<int> deletedFilterKatRegIds)
        {
            FilterKategorienReg = filterKategorienReg;
            DeletedFilterKatRegIds = deletedFilterKatRegIds;
            // Set to an empty list first, so the list still exists if LoadCategories returns
            // early.
            Kategorien = [];
            LoadCategories(filterKategorien);
        }

        public ObservableCollection<FilterCategoryViewModel> Kategorien
        {
            get
            {
                return GetValue<ObservableCollection<FilterCategoryViewModel>>(nameof(Kategorien));
            }

            set
            {
                SetValue(value, nameof(Kategorien));
            }
        }

        /// <summary>
        /// Example: a saved registration with ID 17 that is unticked is removed and 17 is queued
        /// for deletion. Ticking it again takes 17 off the deleted list and adds the same
        /// registration back. A tick on a row already in the collection does nothing.
        /// </summary>
        private void OnRegIsCheckedChanged(FilterCategoryViewModel item)
        {
            if (item.IsChecked)
            {
                if (FilterKategorienReg.Contains(item.Reg))
                {
                    return;
                }
                if (DeletedFilterKatRegIds.Contains(item.Reg.ID))
                {
                    DeletedFilterKatRegIds.Remove(item.Reg.ID);
                }
                FilterKategorienReg.Add(item.Reg);
            }
            else
            {
                FilterKategorienReg.Remove(item.Reg);
                // ID 0 means the registration was never saved, so there is nothing to delete.
                if (item.Reg.ID != 0)
                {
                    DeletedFilterKatRegIds.Add(item.Reg.ID);
                }

            }
        }

        public UICommand[] CreateDialogCommands()
        {
            return new UICommand[]
            {
                new UICommand()
                {
                    // AllowCloseWindow is false, so the window stays open until
                    // OnCloseDialogExecuted closes it after validation. The cancel button closes
                    // the dialog normally.
                    Id = MessageResult.OK,
                    Caption = Strings.ButtonTextSaveAndClose,
                    IsCancel = false,
                    IsDefault = true,
                    AllowCloseWindow = false,
                    Command = new Raldero.Components.Commands.RelayCommand(OnCloseDialogExecuted)
                },
                new UICommand()
                {
                    Id = MessageResult.Cancel,
                    Caption = Strings.ButtonTextCancelAndDiscard,
                    IsCancel = true,
                    IsDefault = false,
                }
            };
        }

        private void OnCloseDialogExecuted(object a)
        {
            // A contact must keep at least one registration, so an empty collection shows a
            // warning and the dialog stays open.
            if (!FilterKategorienReg.Any())
            {
                MsgBox.Show("Adressbücher zuweisen", "Kein Adressbuch zugewiesen", "Ein Kontakt muss immer mindestens einem Adressbuch zugewiesen sein.", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Warning);
            }
            else
            {
                GetCurrentDialogService().Close();
            }
        }

        private void LoadCategories(IEnumerable<FilterCategoriesBase> filterKategorien)
        {
            // The check needs the runtime type to be generic, so an array passed as the collection
            // leaves Kategorien empty, as does a null argument.
            if (FilterKategorienReg == null || !FilterKategorienReg.GetType().IsGenericType || filterKategorien == null)
            {
                return;
            }

            // Categories whose IDs are not in the rights list are still created, but with their
            // visibility set to false.
            var visibleKategorieIDs = ((Managers.Permissions.RightsGuard)MainWindow.PageManager.RightManager).GetKategorieIDs().ToArray();

            // Select is lazy; the row models are created when the spread below fills Kategorien.
            var regs = filterKategorien.Select(f =>
            {
                return new FilterCategoryViewModel(f, FilterKategorienReg, visibleKategorieIDs.Contains(f.ID), FilterRegType.Kontakt, OnRegIsCheckedChanged);
            });

            Kategorien = [.. regs];
        }

        private ICurrentDialogService GetCurrentDialogService() => this.GetService<ICurrentDialogService>();

        protected override bool ChangeTrackingEnabled => false;
    }
}
