/*
 * Edit view model for one medication entry. Its two commands let the user pick a doctor from the
 * contacts and write that address's ID and trimmed display name into either the prescribing fields
 * or the stopping fields of Data. Both commands share SelectArzt and differ only in the callback
 * they pass.
 */
using DevExpress.Mvvm;
using Raldero.Components.UI;
using Priletra.life.Content.Doku;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Personen.Medikation.ViewModels
{
    public class MedikationEditViewModel : EntryBaseEditViewModel<MedikationViewModel, MedDatMedikation>
    {
        public MedikationEditViewModel(MedikationViewModel data)
        {
            this.Data = data;
            SelectVerordnungArztCommand = new DelegateCommand(() => SelectArzt((id, name) => { Data.VerordnungArztAdressId = id; Data.VerordnungArztAnzeigename = name; }));
            SelectAbsetzungArztCommand = new DelegateCommand(() => SelectArzt((id, name) => { Data.AbsetzungArztAdressId = id; Data.AbsetzungArztAnzeigename = name; }));
        }

        /// <summary>
        /// Chooses the doctor who prescribed ("Verordnet von") or stopped ("Abgesetzt von") the
        /// medication in the address book's address choice; the address's company names him.
        /// </summary>
        public DelegateCommand SelectVerordnungArztCommand { get; }

        public DelegateCommand SelectAbsetzungArztCommand { get; }

        /// <summary>
        /// Opens a modal address picker. If the dialog yields no address, apply is never called and
        /// Data keeps its earlier doctor. A null display name stays null through ?.Trim().
        /// </summary>
        private static void SelectArzt(Action<int, string> apply)
        {
            if (Dialog.ShowSelectDialog<AdresseDataModel>(typeof(KontaktePage), "Arzt auswählen", KontaktePage.ModalModus.Adresse, false) is { } adresse)
                apply(adresse.ID, adresse.Anzeigename?.Trim());
        }
    }
}
