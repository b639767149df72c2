/*
 * Manages the competences of one KompetenzGruppen value, held in an ObservableCollection supplied
 * by the caller, through a delete command and an add command. Delete asks for confirmation and,
 * when the row has a nonzero ID, removes it from the database at once, then drops it from the
 * collection. Add opens AddSkillEditViewModel through the injected dialog service and, on OK,
 * inserts a new EigenschaftViewModel with ID 0. Both commands are gated by PermissionManager, and
 * add is also capped at five entries.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Raldero.Components.Commands;
using Raldero.Components.UI;
using Raldero.Types.Enums;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using Priletra.life.data.EntityClasses;
using Raldero.Components.Dialogs;
using Priletra.life.Managers.Permissions;
using Priletra.life.Content.Bewerberprofil.Editing;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;

namespace Priletra.life.Content.Bewerberprofil.ViewModels.Items
{
    /// <summary>
    /// Viewmodel für die Eigenschaften/Kompetenzen
    /// </summary>
    public class EigenschaftenGroupViewModel : Raldero.Components.UI.ViewModelBase
    {
        /// <summary>
        /// Shared by every instance. OK is the default button and Cancel the cancel button.
        /// AddEigenschaftCommandExecuted compares the returned command's Id with MessageResult.OK.
        /// </summary>
        private static readonly UICommand[] DialogCommands = new UICommand[]
        {
            new UICommand{ Id = MessageResult.OK, Caption = Resources.Strings.ButtonTextSaveAndClose, IsCancel = false, IsDefault = true },
            new UICommand{ Id = MessageResult.Cancel, Caption = Resources.Strings.ButtonTextCancelAndDiscard, IsCancel = true, IsDefault = false}
        };

        /// <summary>
        /// Supplied by the caller and used only by the add command to show the selection dialog.
        /// </summary>
        private IDialogService AddDialog;

        /// <summary>
        /// ctor
        /// </summary>
        public EigenschaftenGroupViewModel(KompetenzGruppen kompetenz, ObservableCollection<EigenschaftViewModel> teilkompetenzenListe, IDialogService addDialog)
        {
            Kompetenz = kompetenz;
            AddDialog = addDialog;
            TeilkompetenzenListe = teilkompetenzenListe;
            DeleteEigenschaftCommand = new RelayCommand<EigenschaftViewModel>(DeleteEigenschaftCommandExecuted, DeleteEigenschaftCommandCanExecute);
            AddEigenschaftCommand = new RelayCommand<object>(AddEigenschaftCommandExecuted, AddEigenschaftCommandCanExecute);
        }

        /// <summary>
        /// Zum Editing von zusätzliche Eigenschaften werden die Kompetenzen der Reihenfolge nach im Editing geladen:
        /// 1. Social Kompetenz
        /// 2. Methodisch Kompetenz
        /// 3. Fachkompetenz
        /// 4. Persönlichkeitsmerkmale
        /// 5. Freitext, stattdessen wurde aber der Kenntnisspiegel implementiert.
        /// </summary>
        public KompetenzGruppen Kompetenz { get => GetValue<KompetenzGruppen>(); set => SetValue(value); }

        /// <summary>
        /// Liste aller Teilkompetenzen der in Kompetenz benannten Gruppe
        /// </summary>
        public ObservableCollection<EigenschaftViewModel> TeilkompetenzenListe { get => GetValue<ObservableCollection<EigenschaftViewModel>>(); set => SetValue(value); }

        /// <summary>
        /// Eigenschaft/Kompetenz löschen
        /// </summary>
        public RelayCommand<EigenschaftViewModel> DeleteEigenschaftCommand { get; set; }

        /// <summary>
        /// Depends only on the permission check; the item argument is not inspected.
        /// </summary>
        private bool DeleteEigenschaftCommandCanExecute(EigenschaftViewModel item)
        {
            return PermissionManager.AllowCommand<BewerberprofilPage>(BewerberprofilPage.DeleteEigenschaftCommand);
        }
        private void DeleteEigenschaftCommandExecuted(EigenschaftViewModel item)
        {
            // Any answer other than OK returns before the database or the list is changed.
            if (Msg.Show("Eigenschaft/Kompetenz löschen", 
                         "Eigenschaft/Kompetenz löschen", 
                         "Möchten Sie die gewählte Eigenschaft/Kompetenz wirklich löschen?", 
                         MsgButtons.OKCancel, 
                         MsgIcons.Question) !=  MsgResult.OK) return;

            // ID 0 marks an entry created by the add command and not yet stored, so only the list
            // entry has to go.
            if (item.ID != 0)
            {
                using var dc = ConnectionManager.NewDataContext();
                // SingleOrDefault throws if more than one row has this ID.
                var enitity = dc.TeilnehmerprofilEigenschaften.SingleOrDefault(x =>item.ID == x.ID); 

                dc.TeilnehmerprofilEigenschaften.Remove(enitity);
                // A RetryLimitExceededException from EF Core's execution strategy is unwrapped, so
                // callers see the underlying database error when one is attached. Any other
                // exception is rethrown unchanged.
                try
                {
                    dc.SaveChanges();
                }
                catch (RetryLimitExceededException e)
                {
                    if (e.InnerException != null)
                        throw e.InnerException;
                    else
                        throw;
                }
                catch
                {
                    throw;
                }
            }
            // The list is only changed after SaveChanges succeeded, because any exception above
            // leaves the method before this line.
            TeilkompetenzenListe.Remove(item);
        }

        /// <summary>
        /// Eigenschaft/Kompetenz hinzufügen
        /// </summary>
        public RelayCommand<object> AddEigenschaftCommand { get; set; }

        /// <summary>
        /// Each group's catalogue has five entries, so the limit of five matches the most that can
        /// be chosen without duplicates.
        /// </summary>
        private bool AddEigenschaftCommandCanExecute(object item)
        {
            return PermissionManager.AllowCommand<BewerberprofilPage>(BewerberprofilPage.AddEigenschaftCommand) &&  TeilkompetenzenListe.Count < 5;
        }
        private void AddEigenschaftCommandExecuted(object item)
        {
            // The current list is passed so that the dialog offers only competences not yet
            // present in this group.
            var addVM = new AddSkillEditViewModel(Kompetenz, TeilkompetenzenListe);
            var result = AddDialog.ShowDialog(
                DialogCommands,
                "Eigenschaft hinzufügen",
                addVM
                );
            // Cancel, or any result other than OK, discards the selection without changing the
            // list.
            if ((MessageResult)result.Id != MessageResult.OK) return;
            // Without a list item as parameter, the new entry goes before the last one: with three
            // entries the index is 2, and an empty list gives 0. With an item at index 1, it is
            // inserted at index 2. An item that is not in the list makes IndexOf return -1, which
            // gives index 0.
            var count = TeilkompetenzenListe.Count > 0 ? TeilkompetenzenListe.Count - 1 : 0;
            if (item is EigenschaftViewModel)
            {
                count = TeilkompetenzenListe.IndexOf(item as EigenschaftViewModel) + 1;
            }
            // The new entry has ID 0, so it exists only in the list until it is stored by other
            // code.
            TeilkompetenzenListe.Insert(count, new EigenschaftViewModel(Kompetenz, addVM.Teilkompetenz));
        }

        /// <inheritdoc/>
        protected override bool ChangeTrackingEnabled { get => false; }
    }
}
