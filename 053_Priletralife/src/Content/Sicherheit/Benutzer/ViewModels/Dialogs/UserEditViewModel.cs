/*
 * Backs a dialog for creating or editing a user: it edits the wrapped UserViewModel, checks a
 * typed password against the PasswordController, and manages the user's company (Mandant) access
 * entries. The constructor loads the selectable companies in the background with
 * LoadMandantenAsync, and the add and edit commands later filter that list. Add and edit both open
 * the "EditMandantAccessDialog" service and only apply or keep changes when it returns OK. The
 * password mode is kept in step with the UserMustChangePw checkbox while the box is shown, and
 * again when SetNewPassword stores a new hash and salt.
 */
using ViewModelBase = DevExpress.Mvvm.ViewModelBase;
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.BusinessPartners.Persons.Models;
using Priletra.life.Content.Sicherheit.Benutzer.Models;
using Priletra.life.data;
using Priletra.life.Identity;
using Priletra.life.Managers.Permissions;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using static Priletra.Security.Password;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using Raldero.Infrastructure;
using Raldero.Types.Enums;
using System.Security;
using System.Windows;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Components.Passwordview;

namespace Priletra.life.Content.Sicherheit.Benutzer.ViewModels.Dialogs
{
  internal class UserEditViewModel : ViewModelBase
  {
    /// <summary>
    /// Permission id passed as the second argument to PermissionManager.ProtectCommand by the add,
    /// edit and remove company-access actions; if the check returns false the action does nothing.
    /// </summary>
    public const string MandantPermissionId = "90097231-511B-49F9-B04E-ACC747B97125";

    public UserEditViewModel(UserViewModel data, UsersPageMode PageMode, bool isKürzelVisible, bool isKürzelReadOnly = true)
    {
      Data = data;
      // A zero Id is treated as a new, unsaved user, so IsEditUser is false for it.
      IsEditUser = data.Id != 0;
      Username = data.Username;
      KürzelVisibility = isKürzelVisible ? Visibility.Visible : Visibility.Collapsed;
      DeBeVVisibility = PageMode == UsersPageMode.DeBeVAd ? Visibility.Visible : Visibility.Collapsed;
      UserMustChangePwVisibility = Visibility.Visible; // 017's password modes have no Windows mode: every user can be made to change it
      // Sets the backing value by name instead of through the property setter, so
      // OnUserMustChangePwChanged does not run and the loaded PasswordMode is not rewritten while
      // the dialog opens.
      SetValue(data.PasswordMode == PasswortModus.UTF16_Temp, nameof(UserMustChangePw));
      IsKürzelReadOnly = isKürzelReadOnly;
      KürzelWarnungVisibility = Visibility.Collapsed;

      ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
      EditMandantCommand = new RelayCommand<MandantAccessViewModel>(EditMandantCommandExecuted, EditMandantCommandCanExecute);
      RemoveMandantCommand = new RelayCommand<MandantAccessViewModel>(RemoveMandantCommandExecuted, RemoveMandantCommandCanExecute);

      // Not awaited: SelectableMandanten stays null until the query finishes and raises its change
      // notification.
      LoadMandantenAsync();

      // TimespanVisibility is computed from Data and has no backing value, so the view is told to
      // read it once Data is set.
      RaisePropertyChanged(nameof(TimespanVisibility));
    }

    public UserViewModel Data
    {
      get => GetValue<UserViewModel>();
      set => SetValue(value);
    }

    public string Username
    {
      get => GetValue<string>();
      set => SetValue(value);
    }

    public string UserSec
    {
      get => GetValue<string>();
      set => SetValue(value);
    }

    public string UserSecAgain
    {
      get => GetValue<string>();
      set => SetValue(value);
    }

    public Visibility KürzelVisibility
    {
      get => GetValue<Visibility>();
      set => SetValue(value);
    }

    public bool IsKürzelReadOnly
    {
      get => GetValue<bool>();
      set => SetValue(value);
    }

    public Visibility KürzelWarnungVisibility
    {
      get => GetValue<Visibility>();
      set => SetValue(value);
    }

    public Visibility DeBeVVisibility
    {
      get => GetValue<Visibility>();
      set => SetValue(value);
    }

    public Visibility UserMustChangePwVisibility
    {
      get => GetValue<Visibility>();
      set => SetValue(value);
    }

    public bool UserMustChangePw
    {
      get => GetValue<bool>();
      set => SetValue(value, OnUserMustChangePwChanged);
    }

    public bool IsEditUser
    {
      get => GetValue<bool>();
      set => SetValue(value);
    }

    public bool IsPwVisible
    {
      get => GetValue<bool>();
      set => SetValue(value, OnIsPwVisibleChanged);
    }

    /// <summary>
    /// Showing the password in plain text switches off the confirmation rule and hides the confirm
    /// field; hiding it again turns both back on.
    /// </summary>
    private void OnIsPwVisibleChanged()
    {
      IgnoreConfirmation = IsPwVisible;
      ConfirmPasswordVisibility = (!IgnoreConfirmation).ToVisibility();
    }

    /// <summary>
    /// Visible when either end of the active time span is shown; LockReason's setter raises this
    /// too, so the view re-reads it after the reason changes.
    /// </summary>
    public Visibility TimespanVisibility => (Data.ActiveTimespan.IsFromVisible || Data.ActiveTimespan.IsToVisible).ToVisibility();

    public LockReason LockReason
    {
      get => Data.LockReason;
      set
      {
        Data.LockReason = value;
        RaisePropertyChanged();
        RaisePropertyChanged(nameof(TimespanVisibility));
      }
    }

    public bool IgnoreConfirmation
    {
      get => GetValue<bool>();
      set => SetValue(value);
    }

    public Visibility ConfirmPasswordVisibility
    {
      get => GetValue<Visibility>();
      set => SetValue(value);
    }

    /// <summary>
    /// Keeps Data.PasswordMode in step with the checkbox: checked gives UTF16_Temp, unchecked gives
    /// UTF16.
    /// </summary>
    private void OnUserMustChangePwChanged()
    {
      // Where the checkbox is hidden, toggling must not overwrite the password mode.
      if (UserMustChangePwVisibility == Visibility.Collapsed)
        return;

      Data.PasswordMode = UserMustChangePw ? PasswortModus.UTF16_Temp : PasswortModus.UTF16;
    }

    public RelayCommand<string> ActionCommand { get; }

    /// <summary>
    /// The command parameter picks the action. An unknown string throws here, while
    /// ActionCommandCanExecute returns false for it, so a bound control stays disabled.
    /// </summary>
    private void ActionCommandExecuted(string parameter)
    {
      switch (parameter)
      {
        case "CheckPassword":
          CheckPassword(UserSec, UserSecAgain);
          break;
        case "AddMandant":
          StartAddMandantAccess();
          break;
        default:
          throw new System.ArgumentOutOfRangeException(nameof(parameter));
      }
    }

    private bool ActionCommandCanExecute(string parameter)
    {
      switch (parameter)
      {
        case "CheckPassword":
          // The check is only offered once both fields hold text, even when the confirmation field
          // is hidden.
          return string.IsNullOrEmpty(UserSec) == false && string.IsNullOrEmpty(UserSecAgain) == false;
        case "AddMandant":
          return true;
        default:
          return false;
      }
    }

    public RelayCommand<MandantAccessViewModel> RemoveMandantCommand { get; }

    private void RemoveMandantCommandExecuted(MandantAccessViewModel maVm)
    {
      if (PermissionManager.ProtectCommand("62E8753E-4996-4341-A7C2-AD25DD97AB98", MandantPermissionId) == false)
        return;

      Data.RemoveMandantAccess(maVm);
    }

    private bool RemoveMandantCommandCanExecute(MandantAccessViewModel maVm) => maVm != null;

    public RelayCommand<MandantAccessViewModel> EditMandantCommand { get; }

    private void EditMandantCommandExecuted(MandantAccessViewModel maVm)
    {
      if (PermissionManager.ProtectCommand("62E8753E-4996-4341-A7C2-AD25DD97AB98", MandantPermissionId) == false)
        return;

      StartEditMandantAccess(maVm);
    }

    private bool EditMandantCommandCanExecute(MandantAccessViewModel maVm) => maVm != null;

    /// <summary>
    /// The dialog edits maVm directly, so a cancelled dialog has to restore the values it held
    /// before opening.
    /// </summary>
    private void StartEditMandantAccess(MandantAccessViewModel maVm)
    {
      var success = EditMandantAccessByDialog(maVm, false);
      if (!success)
      {
        maVm.RestoreOriginalValues();
      }

      UpdateAccessName(maVm);
    }

    private void StartAddMandantAccess()
    {
      if (PermissionManager.ProtectCommand("62E8753E-4996-4341-A7C2-AD25DD97AB98", MandantPermissionId) == false)
        return;

      // Only companies the user has no access entry for yet can be added. If every selectable
      // company is already assigned, the user gets a message and nothing is created.
      var availableMandanten = SelectableMandanten
        .Where(s => Data.MandantenAccess.All(m => m.MandantId != s.Id))
        .ToArray();

      if (!availableMandanten.Any())
      {
        Msg.Show("Benutzerverwaltung", "Mandantzugriff hinzufügen", "Es können keine weiteren Mandantzugriffe hinzugefügt werden, weil der Benutzer bereits Zugriff auf alle Mandanten hat.");
        return;
      }

      // A user without any access entry starts with the current client from IdentityManager.
      // Otherwise the first free company is preselected, which is the first by display name
      // because the loaded list is ordered that way.
      var mandant = Data.MandantenAccess.Any()
        ? availableMandanten.First()
        : new MandantViewModel(IdentityManager.ClientId, IdentityManager.ClientName);

      // The new entry is valid from today and has no end date set here. It is added to Data only
      // after the dialog returns OK.
      var access = new MandantAccessViewModel(new MandantAccess
      {
        UserID = Data.Id,
        MandantID = mandant.Id,
        Gültigkeit = new ZeitraumType(DateTime.Today)
      }, mandant.Name);

      var success = EditMandantAccessByDialog(access, true);
      if (!success)
        return;

      Data.AddMandantenAccess(access);
      UpdateAccessName(access);
    }

    private void UpdateAccessName(MandantAccessViewModel access)
    {
      // Saved entries keep their stored display name; only unsaved ones get the "#0042: Name" form
      // from SelectableMandanten. If the chosen company is not in that list the name stays as it is.
      if (access.Id != 0)
        return;

      var mandant = SelectableMandanten?.FirstOrDefault(s => s.Id == access.MandantId);
      if (mandant == null)
        return;

      access.MandantAnzeigename = mandant.Name;
    }

    private async void CheckPassword(string userSec, string userSecAgain)
    {
      // The mismatch test is skipped while IgnoreConfirmation is set, that is while the password
      // is shown in plain text.
      if (IgnoreConfirmation == false && userSec != userSecAgain)
      {
        Msg.Show("Benutzerverwaltung", "Fehlende Übereinstimmung", "Die Prüfung kann nicht durchgeführt werden, da die angegebenen Kennwörter nicht übereinstimmen. Korrigieren Sie die Angaben und wiederholen Sie den Vorgang.", icon: MsgIcons.None);
        return;
      }

      // Only the first field is checked. The outcome is reported in a message box and nothing is
      // stored on Data.
      var result = await PasswordController.CheckAsync(userSec);
      if (result.IsValid)
      {
        Msg.Show("Benutzerverwaltung", "Erfolgreich", "Das Kennwort scheint nicht kompromittiert zu sein. Sie können dieses Kennwort verwenden.", icon: MsgIcons.OK);
      }
      else
      {
        Msg.Show("Benutzerverwaltung", "Kennwort kompromittiert", result.Description, icon: MsgIcons.Error);
      }
    }

    /// <summary>
    /// Stores an already computed hash and salt. The mode follows the checkbox even when it is
    /// hidden, the failed-attempt counter is reset to 0, and PasswordChanged marks the change on
    /// Data.
    /// </summary>
    public void SetNewPassword(string Pwd, string Salt)
    {
      Data.PasswordMode = UserMustChangePw ? PasswortModus.UTF16_Temp : PasswortModus.UTF16;
      Data.UserSec = Pwd;
      Data.UserSecSalt = Salt;
      Data.LastPasswordChangedDate = DateTime.Now;
      Data.FailedPasswordAttemptCount = 0;
      Data.PasswordChanged = true;
    }

    private bool EditMandantAccessByDialog(MandantAccessViewModel maVm, bool isAdd)
    {
      var serv = GetService<IDialogService>("EditMandantAccessDialog");
      // Passed to the dialog as true only when the Kürzel field is not shown.
      var canChange = KürzelVisibility != Visibility.Visible;
      // Companies already assigned are left out, but the entry's own company stays selectable, so
      // editing an existing entry can keep its current choice.
      var selectable = SelectableMandanten
        .Where(s => Data.MandantenAccess.All(m => m.MandantId != s.Id) || maVm.MandantId == s.Id)
        .ToArray();
      var allowMakeAdmin = GetAllowMakeAdmin(maVm);
      var dialogViewModel = new MandantAccessEditViewModel(maVm, canChange, selectable, allowMakeAdmin);
      var title = isAdd ? "Mandantzugriff hinzufügen" : "Mandantzugriff bearbeiten";

      return serv.ShowDialog(MessageButton.OKCancel, title, dialogViewModel) == MessageResult.OK;
    }

    private bool GetAllowMakeAdmin(MandantAccessViewModel maVm)
    {
      // Globale Admins dürfen alles
      if (IdentityManager.User!.IsGlobalAdmin)
        return true;

      // Admin dürfen sich nicht ändern
      return maVm.UserId != MainModule.ActUser.UserId
             // Admins dürfen nur admin-Rechte setzen, wenn sie auch Zugriff haben
             && SelectableMandanten.Any(m => m.Id == maVm.MandantId);
    }

    public MandantViewModel[]? SelectableMandanten { get; set; }

    private async void LoadMandantenAsync()
    {
      // The context is disposed once the query has run. AsNoTracking loads read-only entities,
      // since only ID and display name are copied.
      await using var ctx = ConnectionManager.NewDataContext(nameof(LoadMandantenAsync));

      var now = DateTimeHelper.Today();
      var till = DateTimeHelper.EndOfToday();

      // Deleted companies are never offered. A global admin gets all the others; any other user
      // only gets companies where they hold an admin access that is valid for the whole of today.
      // For example, an access whose Bis equals the end of today fails the "Bis > till" test and
      // is left out.
      var mandanten = await ctx.Mandanten.AsNoTracking()
        .Where(m => !m.TechDaten.Geloescht)
        .Where(m =>
          IdentityManager.User!.IsGlobalAdmin
          || m.MandantAccess.Any(a => a.IsAdmin && a.UserID == MainModule.ActUser.UserId
                                                         && (a.Gültigkeit!.Von == null || a.Gültigkeit.Von <= now) && (a.Gültigkeit.Bis == null || a.Gültigkeit.Bis > till)))
        .OrderBy(m => m.Anzeigename)
        .ToArrayAsync();

      // The display name is padded to four digits, so ID 7 with name "Nord" becomes "#0007: Nord";
      // longer IDs are not cut.
      SelectableMandanten = mandanten
        .Select(m => new MandantViewModel(m.ID, $"#{m.ID:0000}: {m.Anzeigename}"))
        .ToArray();
      RaisePropertyChanged(nameof(SelectableMandanten));
    }

    protected override bool ChangeTrackingEnabled => false;
  }
}
