/*
 * Backs the dialog that edits one Kursnet account and its list of responsible employees. The
 * constructor wires three commands to private handlers and keeps the given account view model,
 * whose Responsibilities collection the add and delete handlers change in place. Adding opens an
 * employee selection and appends each picked employee with the role Gesamtansprechpartner.
 * Deleting asks for confirmation and refuses to remove the last remaining entry. The register
 * command closes the current dialog window before opening the registration page in the navigation
 * provider.
 */
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using System.Collections.Generic;
using System.Linq;

using DevExpress.Mvvm;

using Raldero.Components.Commands;
using Raldero.Components.UI;

using Priletra.life.Navigation;

namespace Priletra.life
{
  public class KursnetAccountEditViewModel : ViewModelBase
  {
    public KursnetAccountEditViewModel(KursnetAccountViewModel Account)
    {
      NavigateToRegisterPageCommand = new RelayCommand(NavigateToRegisterPage);
      AddCommand = new RelayCommand(AddCommandExecuted);
      DeleteCommand = new RelayCommand(DeleteCommandExecuted);

      this.Account = Account;

    }

    /// <summary>
    /// Resolved through the service lookup on each access; the register command uses it to close
    /// the window that hosts this dialog.
    /// </summary>
    protected ICurrentWindowService DialogWindowService => this.GetService<ICurrentWindowService>();

    public KursnetAccountViewModel Account { get; set; }

    public RelayCommand NavigateToRegisterPageCommand { get; private set; }

    private void NavigateToRegisterPage(object obj)
    {
      DialogWindowService.Close();

      NavigationProvider.NavigateLink("https://www.kursnet-online.arbeitsagentur.de/onlinekurs/registrierung", true);
    }

    public RelayCommand AddCommand { get; private set; }

    private void AddCommandExecuted(object Parameter)
    {
      // IDs of employees who are already assigned are passed to the selection dialog; entries
      // without a MitarbeiterID are skipped.
      int[] IDs = Account.Responsibilities.Where(x => x.MitarbeiterID.HasValue).Select(x => x.MitarbeiterID.Value).ToArray();

      object res = Dialog.ShowSelectDialog<object>(typeof(MitarbeiterPage), "Mitarbeiter auswählen", IDs, false);

      // The selection dialog may return one SimpleMitarbeiter or a sequence of them; both add
      // entries with role Gesamtansprechpartner.
      if (res != null)
      {
        if (res is MitarbeiterPage.SimpleMitarbeiter m)
        {
          AddEmployee(Priletra.openQcat.Enumerations.AnsprechpartnerRollen.Gesamtansprechpartner, m.ID);
        }
        else
        {
          foreach (MitarbeiterPage.SimpleMitarbeiter n in (IEnumerable<MitarbeiterPage.SimpleMitarbeiter>)res)
          {
            AddEmployee(Priletra.openQcat.Enumerations.AnsprechpartnerRollen.Gesamtansprechpartner, n.ID);
          }
        }
      }
    }

    private void AddEmployee(Priletra.openQcat.Enumerations.AnsprechpartnerRollen Rolle, int ID)
    {
      KursnetAccountZuständigkeitViewModel newZuständigkeit = new KursnetAccountZuständigkeitViewModel(Rolle, ID);

      Account.Responsibilities.Add(newZuständigkeit);
    }

    public RelayCommand DeleteCommand { get; }

    private void DeleteCommandExecuted(object Parameter)
    {
      // When exactly one entry is left, nothing is removed and a hint is shown instead; the
      // parameter is read only when more than one entry remains.
      if (Account.Responsibilities.Count != 1)
      {
        KursnetAccountZuständigkeitViewModel Item = (KursnetAccountZuständigkeitViewModel)Parameter;

        // No is the default answer, so only an explicit Yes removes the entry.
        if (Raldero.Components.Dialogs.Msg.Show("Zuständigkeit löschen", "Zuständigkeit löschen", "Wollen Sie die Zuständigkeit wirklich löschen?", Raldero.Components.Dialogs.MsgButtons.YesNo, Raldero.Components.Dialogs.MsgIcons.Question, Raldero.Components.Dialogs.MsgResult.No) == Raldero.Components.Dialogs.MsgResult.Yes)
        {
          Account.Responsibilities.Remove(Item);
        }
      }
      else
      {
        Raldero.Components.Dialogs.Msg.Show("Zuständigkeit löschen", "Löschen nicht möglich", "Es muss mindestens eine Zuständigkeit vorhanden sein. Ändern Sie stattdessen den zuständigen Mitarbeiter über das Lupe-Symbol.");
      }
    }

    protected override bool ChangeTrackingEnabled => false;
  }

}
