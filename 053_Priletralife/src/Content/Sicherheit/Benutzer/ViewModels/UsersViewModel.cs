/*
 * Drives the user administration page. It loads the accounts linked to Mitarbeiter, Mitglieder or
 * Teilnehmer, as chosen by the page mode, and lists them as UserViewModel items that the menu
 * actions work on. Every menu entry routes a string key through ActionCommand, which checks the
 * edit permission and dispatches to the add, edit, lock, unlock, delete, permission-level,
 * forced-password-change or rights-switch handler. Adding a user first picks a person in a
 * selection dialog and builds a new User with a generated Kürzel, then enters the same validation
 * loop used for editing. Changes are written per user through UserViewModel.SaveData, or directly
 * through a data context for deletion, so the page-level save has nothing to do.
 */
using DevExpress.Mvvm;
using Priletra.connect.core;
using Priletra.life.Content.FahrtenForm.ViewModels;
using Priletra.life.Content.Sicherheit.Benutzer.Models;
using Priletra.life.Content.Sicherheit.Benutzer.ViewModels.Dialogs;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers.Permissions;
using Priletra.life.ViewModels;
using static Priletra.Security.Password;
using Priletra.Navigator;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Priletra.life.Identity;
using Microsoft.EntityFrameworkCore;
using System.Collections.ObjectModel;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.ActionMenu;
using Raldero.Components.Dialogs;
using Priletra.life.Components.Passwordview;

namespace Priletra.life.Content.Sicherheit.Benutzer.ViewModels
{
	/// <summary>
	/// Items holds the listed users; SelectedItem and SelectedItems from the base class supply the
	/// targets of the menu actions.
	/// </summary>
	public class UsersViewModel : ListDataItemsViewModel<UserViewModel>, ISupportsActionMenu
	{
		/// <summary>
		/// Decides which person table is loaded, which selection page opens on add, and whether the
		/// Kürzel rules apply; set by the constructor and overwritten by LoadData when the load
		/// message carries a mode.
		/// </summary>
		private Priletra.life.Content.Sicherheit.Benutzer.Models.UsersPageMode PageMode;

		/// <summary>
		/// Username left out of the global-admin list, compared against the lower-cased username.
		/// </summary>
		private const string seltaniasupportName = "seltaniasupport";

		/// <summary>
		/// Checked together with UsersPageId before every editing command.
		/// </summary>
		public const string EditUserPermissionId = "AB603551-76C8-4F78-9387-1FC48D924354";

		private const string UsersPageId = "62E8753E-4996-4341-A7C2-AD25DD97AB98";

		/// <summary>
		/// Kürzel shared by every Teilnehmer account; outside Teilnehmer mode it counts as reserved
		/// like the two below.
		/// </summary>
		private const string TnReservedKürzel = "####";
		/// <summary>
		/// Also reserved; a logged-in user whose own Acronym is this value may assign any reserved
		/// Kürzel.
		/// </summary>
		private const string NSupReservedKürzel = "nsup";
		private const string AdmReservedKürzel = "adm";

		/// <summary>
		/// Passed into UserEditViewModel; LoadData sets it to true only in Mitarbeiter and
		/// Mitglieder mode.
		/// </summary>
		public bool IsKürzelVisible
		{
			get { return base.GetValue<bool>("IsKürzelVisible"); }
			set { base.SetValue<bool>(value, "IsKürzelVisible"); }
		}

		/// <summary>
		/// Creates the single command every menu item binds to; the string parameter selects the
		/// action, and the CanExecute delegate enables items according to the current selection.
		/// </summary>
		public UsersViewModel()
		{
			ActionCommand = new Raldero.Components.Commands.RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
		}

		public UsersViewModel(Priletra.life.Content.Sicherheit.Benutzer.Models.UsersPageMode mode) : this()
		{
			PageMode = mode;
		}

		public Raldero.Components.Commands.RelayCommand<string> ActionCommand { get; }

		/// <summary>
		/// Every editing action returns early when PermissionManager.ProtectCommand refuses; the
		/// two rights-switch actions are not guarded here. An unknown key throws
		/// NotImplementedException, so a new menu key needs a case here and in
		/// ActionCommandCanExecute.
		/// </summary>
		private void ActionCommandExecuted(string parameter)
		{
			switch (parameter)
			{
				case "AddUser":
					{
						if (!PermissionManager.ProtectCommand(UsersPageId, EditUserPermissionId)) return;
						StartAddUser();
						break;
					}
				case "EditUser":
					{
						if (!PermissionManager.ProtectCommand(UsersPageId, EditUserPermissionId)) return;
						StartEditUser(base.SelectedItem);
						break;
					}
				case "DeactivateUser":
					{
						if (!PermissionManager.ProtectCommand(UsersPageId, EditUserPermissionId)) return;
						LockUser(base.SelectedItem);
						break;
					}
				case "ActivateUser":
					{
						if (!PermissionManager.ProtectCommand(UsersPageId, EditUserPermissionId)) return;
						ActivateUser(base.SelectedItem);
						break;
					}
				case "DeleteUser":
					{
						if (!PermissionManager.ProtectCommand(UsersPageId, EditUserPermissionId)) return;
						StartDeleteUsers(base.SelectedItems);
						break;
					}
				case "ChangePermissionLevel":
					{
						if (!PermissionManager.ProtectCommand(UsersPageId, EditUserPermissionId)) return;
						StartChangePermissionLevel(base.SelectedItems);
						break;
					}
				case "ForceChangePw":
					{
						if (!PermissionManager.ProtectCommand(UsersPageId, EditUserPermissionId)) return;
						StartForceChangePw(base.SelectedItems);
						break;
					}
				case "StartChangeRights":
					{
						StartChangeRights(base.SelectedItem);
						break;
					}
				case "StopChangeRights":
					{
						StopChangeRights();
						break;
					}
				default:
					throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Unknown keys return false, so their items stay disabled. Single-item actions need
		/// SelectedItem, multi-item actions need a non-empty SelectedItems, and deleting is also
		/// disabled when the focused item is a global admin.
		/// </summary>
		private bool ActionCommandCanExecute(string parameter)
		{
			switch (parameter)
			{
				case "AddUser":
					return true;
				case "EditUser":
					return base.SelectedItem != null;
				case "DeactivateUser":
					return base.SelectedItem != null;
				case "ActivateUser":
					return base.SelectedItem != null;
				case "DeleteUser":
					return base.SelectedItems?.Count > 0 && !base.SelectedItem.IsGlobalAdmin;
				case "ChangePermissionLevel":
					return base.SelectedItems?.Count > 0;
				case "ForceChangePw":
					return base.SelectedItems?.Count > 0;
				case "StartChangeRights":
					return base.SelectedItem != null;
				case "StopChangeRights":
					// Stopping is enabled only while a RightsGuard is active whose user differs
					// from the logged-in user, that is, while another user's rights are in effect.
					var guard = PageFrame.Manager.RightManager as RightsGuard;
					return guard != null && guard.User != MainModule.ActUser;

				default:
					return false;
			}
		}

		/// <summary>
		/// Switches back to the rights of the logged-in user.
		/// </summary>
		private void StopChangeRights()
		{
			Managers.UserManager.UserManager.Instance.SwitchUserRights(MainModule.ActUser!);
		}

		/// <summary>
		/// Sets IsAdmin on the underlying User before handing it to SwitchUserRights. A global
		/// admin is always admin; otherwise one access entry must belong to the current mandant, be
		/// not deleted, have a validity period containing the current time and carry IsAdmin.
		/// </summary>
		private void StartChangeRights(UserViewModel selectedItem)
		{
			var user = selectedItem.OriginalItem;
			var mandantId = IdentityManager.ClientId;
			user.IsAdmin = user.IsGlobalAdmin || 
				selectedItem.MandantenAccess.Any(m => m.MandantId == mandantId && ! m.Techdaten.Geloescht &&
				m.Gültigkeit.OriginalItem.Contains(DateTime.Now) && m.IsAdmin);

			Managers.UserManager.UserManager.Instance.SwitchUserRights(user);
		}

		/// <summary>
		/// Asks once for the whole selection and names every user when more than one is selected;
		/// any answer except Yes cancels. First() runs only for a single selection, and an empty
		/// selection cannot get here because DeleteUser is disabled without one.
		/// </summary>
		private async void StartDeleteUsers(List<UserViewModel> selectedItems)
		{
			var suffix = selectedItems.Count > 1;
			var caption = suffix ? "Benutzer löschen" : "Benutzer löschen";
			var text = suffix ? $"Sind Sie sicher das die Benutzer {string.Join(", ", selectedItems.Select(i => i.Username))} gelöscht werden sollen?"
				: $"Sind Sie sicher das der Benutzer {selectedItems.First().Username} gelöscht werden soll?";

			if (Raldero.Components.Dialogs.Msg.Show("Benutzerverwaltung", caption, text, Raldero.Components.Dialogs.MsgButtons.YesNo, Raldero.Components.Dialogs.MsgIcons.Question) !=
				Raldero.Components.Dialogs.MsgResult.Yes) return;

			// Iterates over a copy and awaits each delete in turn, so each user is removed with
			// its own data context.
			foreach (var user in selectedItems.ToArray())
			{
				await DeleteUser(user);
			}
		}

		/// <summary>
		/// Global admins are skipped silently. User messages, mandant access and DeBeV rows are
		/// marked for removal before the user row, and one SaveChangesAsync writes them together.
		/// The item leaves the list only after the save succeeds, and SingleAsync throws if the
		/// user row no longer exists.
		/// </summary>
		private async Task DeleteUser(UserViewModel user)
		{
			if (user.IsGlobalAdmin) return;

			Log.Info($"UserPage: Benutzer wird gelöscht: {user.Username} Lockstatus:{user.LockReason} ExterneID:{user.ExternalUserId?.ToString() ?? "- keine Angabe -"} InGe-Online-Name:{user.DeBeVUser?.Username}{(user.IsGlobalAdmin ? " globaler Administrator" : "")}!");
			await using (var db = ConnectionManager.NewDataContext("DeleteUser"))
			{
				var messages = await db.UserMessageReg.Where(u => u.UserID == user.Id).ToArrayAsync();
				foreach (var message in messages)
				{
					db.Remove(message);
				}

				var mandatAccess = await db.MandantAccess.Where(ma => ma.UserID == user.Id).ToArrayAsync();
				foreach (var message in mandatAccess)
				{
					db.Remove(message);
				}

				var deBeVUser = await db.DeBeVUsers.Where(de => de.UserID == user.Id).ToArrayAsync();
				foreach (var message in deBeVUser)
				{
					db.DeBeVUsers.Remove(message);
				}

				var userEntry = await db.User.SingleAsync(u => u.ID == user.Id);
				db.Remove(userEntry);

				await db.SaveChangesAsync();
				Items.Remove(user);
			}
		}

		/// <summary>
		/// Only users in plain UTF16 password mode are affected; switching them to UTF16_Temp makes
		/// them change their password. A single user gets a dialog that names them, several users
		/// get one dialog with the count, and No is the default button in both.
		/// </summary>
		private void StartForceChangePw(List<UserViewModel> selectedItems)
		{
			var usersMustForceChange = selectedItems.Where(x => x.PasswordMode == Priletra.Security.Password.PasswortModus.UTF16).ToList();

			var usernames = string.Join(", ", usersMustForceChange.Select(u => u.Username));
			Log.Info($"UserPage: Kennwortänderungen erzwingen { usernames }!");
			if (usersMustForceChange.Count > 1)
			{
				if (Msg.Show("Benutzerverwaltung", $"{usersMustForceChange.Count} Kennwortänderungen erzwingen", $"Wollen Sie die ausgewählten {usersMustForceChange.Count} Benutzer wirklich zu einer Kennwortänderung bei der nächsten Anmeldung zwingen?", Raldero.Components.Dialogs.MsgButtons.YesNo, Raldero.Components.Dialogs.MsgIcons.Error,
					Raldero.Components.Dialogs.MsgResult.No) == Raldero.Components.Dialogs.MsgResult.Yes)
				{
					foreach (var user in usersMustForceChange)
					{
						user.PasswordMode = Priletra.Security.Password.PasswortModus.UTF16_Temp;
					}
				}
			}
			else if (usersMustForceChange.Count == 1)
			{
				var user = usersMustForceChange.First();
				if (Msg.Show("Benutzerverwaltung", "Kennwortänderungen erzwingen", $"Wollen Sie den Benutzer \"{user.Username}\" bei der nächsten Anmeldung wirklich zu einer Kennwortänderung zwingen?", Raldero.Components.Dialogs.MsgButtons.YesNo, Raldero.Components.Dialogs.MsgIcons.Error, Raldero.Components.Dialogs.MsgResult.No) == Raldero.Components.Dialogs.MsgResult.Yes)
				{
					user.PasswordMode = Priletra.Security.Password.PasswortModus.UTF16_Temp;
				}
			}

			// Every filtered user is saved, also after a declined dialog; the mode written back is
			// then unchanged.
			foreach (var user in usersMustForceChange)
			{
				user.SaveData();
			}
		}

		/// <summary>
		/// Opens the level dialog once and applies the chosen level to all selected users; Cancel
		/// leaves them untouched. All values are set before any save, then each user is saved on
		/// its own.
		/// </summary>
		private void StartChangePermissionLevel(List<UserViewModel> selectedItems)
		{
			var service = GetDialogService("ChangePermissionLevelDialog");

			var data = new SelectServiceOrderPermissionLevelDialogViewModel();
			if (service.ShowDialog(MessageButton.OKCancel, "Weisungsbefugnis ändern", data) == MessageResult.Cancel)
			{
				return;
			}

			var newValue = data.PermissionLevel;
			foreach (var user in selectedItems)
			{
				user.PrivacyPermissionLevel = newValue;
			}

			foreach (var user in selectedItems)
			{
				user.SaveData();
			}
		}

		/// <summary>
		/// The page mode picks the selection page, its caption and its parameters. Mitarbeiter mode
		/// passes the IDs of the listed users plus false, the other modes pass only true, and any
		/// other mode throws NotSupportedException.
		/// </summary>
		private async void StartAddUser()
		{
			Type personPageType;
			string selectCaption;
			string selectLegend;
			object[] parameters;
			switch (PageMode)
			{
				case Models.UsersPageMode.Mitarbeiter:
					{
						personPageType = typeof(MitarbeiterPage);
						selectCaption = "Mitarbeiter auswählen";
						selectLegend = "";
						parameters = new object[] { Items.Select(u => u.Id).ToList(), false };
						break;
					}
				case Models.UsersPageMode.Mitglieder:
					{
						personPageType = typeof(MitgliederPage);
						selectCaption = "Mitglied auswählen";
						selectLegend = "(die Liste entspricht den Einstellungen im Personenfilter)";
						parameters = new object[] { true };
						break;
					}
				case Models.UsersPageMode.Teilnehmer:
					{
						personPageType = typeof(TeilnehmerPage);
						selectCaption = "Teilnehmer auswählen";
						selectLegend = "(die Liste entspricht den Einstellungen im Personenfilter)";
						parameters = new object[] { true };
						break;
					}
				default:
					{
						throw new NotSupportedException();
					}
			}

			var selected = Dialog.ShowSelectDialog<object>(personPageType, $"{selectCaption} {selectLegend}", parameters);
			// 0 means the dialog returned nothing recognisable and ends silently; -1 means an
			// empty selection and is reported to the user.
			var personId = GetPersonId(selected);
			if (personId == 0) return;

			string anspracheSolo = PageMode switch
			{
				Models.UsersPageMode.Mitarbeiter => "Mitarbeiter",
				Models.UsersPageMode.Mitglieder => "Mitglied",
				Models.UsersPageMode.Teilnehmer => "Tn",
				_ => throw new NotImplementedException()
			};

			if (personId == -1)
			{
				Msg.Show("Benutzerverwaltung", $"Kein {anspracheSolo} ausgewählt", $"Es wurde kein {anspracheSolo} ausgewählt. Der Vorgang wird abgebrochen.", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.None);
				return;
			}

			// The person is loaded together with its User; an existing account blocks a second
			// one, because a person can be linked to only one user.
			var person = await GetPerson(personId);

			string anspracheSingular = PageMode switch
			{
				Models.UsersPageMode.Mitarbeiter => "Dieser Mitarbeiter",
				Models.UsersPageMode.Mitglieder => "Dieses Mitglied",
				Models.UsersPageMode.Teilnehmer => "Dieser Tn",
				_ => throw new NotImplementedException()
			};

			if (person?.User != null)
			{
				Msg.Show("Benutzerverwaltung", "Benutzer bereits vorhanden", $"{anspracheSingular} wurde bereits als Benutzer mit dem Benutzernamen \"{person.User.Username}\" hinzugefügt. Ein {anspracheSolo} kann nur mit einem Benutzer verknüpft werden.", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Error);
				return;
			}

			CreateNewUser(person);
		}

		/// <summary>
		/// Accepts either a single row or a collection of rows from any of the three selection
		/// pages and returns the first row's ID. An empty collection yields -1; null or any other
		/// type matches no case and yields 0.
		/// </summary>
		private int GetPersonId(object personObject)
		{
			switch (personObject)
			{
				case MitarbeiterPage.SimpleMitarbeiter simpleMitarbeiter:
					return simpleMitarbeiter.ID;
				case MitgliederPage.MitgliederAnschrift mitgliederAnschrift:
					return mitgliederAnschrift.ID;
				case TeilnehmerPage.TeilnehmerAnschrift teilnehmerAnschrift:
					return teilnehmerAnschrift.ID;
				case IEnumerable<MitarbeiterPage.SimpleMitarbeiter> mitarbeiterItem:
					{
						var item = mitarbeiterItem.FirstOrDefault();
						return item == null ? -1 : item.ID;
					}
				case IEnumerable<MitgliederPage.MitgliederAnschrift> mitgliederItem:
					{
						var item = mitgliederItem.FirstOrDefault();
						return item == null ? -1 : item.ID;
					}
				case IEnumerable<TeilnehmerPage.TeilnehmerAnschrift> teilnehmerItem:
					{
						var item = teilnehmerItem.FirstOrDefault();
						return item == null ? -1 : item.ID;
					}
			}

			return 0;
		}


		/// <summary>
		/// SingleAsync throws when no person has this ID, so the nullable result is never null
		/// here. The read is untracked, so later changes to the entity are not tracked by this
		/// context.
		/// </summary>
		private async Task<PersonenBase?> GetPerson(int Id)
		{
			await using var db = ConnectionManager.NewDataContext("GetPerson");
			var person = await db.PersonenBase
				.Include(p => p.User)
				.AsNoTracking()
				.SingleAsync(p => p.ID == Id);

			return person;
		}

		/// <summary>
		/// Builds an unsaved User whose username is the lower-cased surname ("Müller" gives
		/// "müller") and whose ExternalUserID is a new GUID. Outside Teilnehmer mode it gets a
		/// generated Kürzel and, if it has no mandant access, one entry for the current mandant
		/// valid from today; Teilnehmer all get the reserved Kürzel. The new view model then runs
		/// through the edit loop in add mode.
		/// </summary>
		private void CreateNewUser(PersonenBase person)
		{
			person.User = new User()
			{
				Username = person.Name.Nachname.ToLower(),
				ExternalUserID = Guid.NewGuid(),
			};

			if (PageMode != Models.UsersPageMode.Teilnehmer)
			{
				if (string.IsNullOrWhiteSpace(person.User.Kürzel))
				{
					person.User.Kürzel = CreateUserKürzel(person.Name);
				}

				if (!person.User.MandantAccess.Any())
				{
					person.User.MandantAccess.Add(new MandantAccess
					{
						MandantID = IdentityManager.ClientId,
						Gültigkeit = new ZeitraumType(DateTime.Today),
					});
				}
			}
			else
			{
				person.User.Kürzel = TnReservedKürzel;
			}

			var user = new UserViewModel(person.User, new Models.UserModel { PersonId = person.ID, Name = person.Name, User = person.User }, person.User.MandantAccess.ToArray());
			StartEditUser(user, true);
		}

		/// <summary>
		/// Tries the first-name initial plus the surname initial; if that is taken, the first-name
		/// initial plus the first two surname letters. For "Anna Müller" this gives "AM", or "AMÜ"
		/// when "AM" exists. The second form is not checked again here; CheckKürzelUniqueness
		/// catches any clash after the dialog is confirmed.
		/// </summary>
		private string CreateUserKürzel(NameType name)
		{
			var kürzel = $"{name.Vorname.ToUpper().First()}{name.Nachname.ToUpper().First()}";
			if (CheckKürzelExists(kürzel))
			{
				var nameKürzel = name.Nachname.ToUpper().Take(2).ToArray();
				kürzel = $"{name.Vorname.ToUpper().First()}{nameKürzel.ElementAtOrDefault(0)}{nameKürzel.ElementAtOrDefault(1)}";
			}

			return kürzel;
		}

		/// <summary>
		/// Shows the edit dialog until username, Kürzel and password all pass, or until the user
		/// cancels. Every exit except success calls RestoreOriginalValues to undo changes on the
		/// view model. The same UserEditViewModel is reused on each pass, so earlier entries remain
		/// when the dialog reopens.
		/// </summary>
		private void StartEditUser(UserViewModel user, bool isAdd = false)
		{
			var service = GetDialogService("EditUserDialog");
			var userEditVm = new UserEditViewModel(user, PageMode, IsKürzelVisible, !isAdd);

			var checkUsername = false;
			var checkKürzel = false;
			var checkPassword = false;

			var caption = isAdd ? "Benutzer hinzufügen" : "Benutzer bearbeiten";
			do
			{
				if (service.ShowDialog(MessageButton.OKCancel, caption, userEditVm) == MessageResult.Cancel)
				{
					user.RestoreOriginalValues();
					return;
				}

				// A taken name reopens the dialog on any answer except Cancel; only Cancel
				// restores the values and leaves. An accepted name is copied to the user before
				// the remaining checks run.
				checkUsername = CheckUsernameUniqueness(user, userEditVm.Username);
				if (checkUsername)
				{
					user.Username = userEditVm.Username;
				}
				else
				{
					if (Msg.Show("Benutzerverwaltung", "Benutzername vergeben", "Der eingegebene Benutzername ist bereits vergeben.", Raldero.Components.Dialogs.MsgButtons.AbortRetryIgnore, Raldero.Components.Dialogs.MsgIcons.Error) != Raldero.Components.Dialogs.MsgResult.Cancel)
						continue;
					user.RestoreOriginalValues();
					return;
				}

				// The result only feeds the loop condition, so a failed Kürzel reopens the dialog
				// after the remaining checks have run.
				checkKürzel = CheckKürzelUniqueness(user);

				// With a DeBeV account enabled, a missing DeBeV username ends the edit on Abort,
				// reopens the dialog on Ignore and goes on to the next checks on Retry.
				if (userEditVm.Data.HasDeBeVUser)
				{
					if (string.IsNullOrEmpty(userEditVm.Data.DeBeVUser.Username))
					{
						var msg = Msg.Show("Benutzerverwaltung", "Fehlende Angaben", "Sie müssen einen DeBeV-Benutzernamen eingeben, um diesen Vorgang abzuschließen.<br/><br/>Geben Sie diesen erst hier ein, wenn der Zugang zur delegierten Benutzerverwaltung freigeschaltet ist.", Raldero.Components.Dialogs.MsgButtons.AbortRetryIgnore, Raldero.Components.Dialogs.MsgIcons.Error);
						if (msg == Raldero.Components.Dialogs.MsgResult.Abort)
						{
							user.RestoreOriginalValues();
							return;
						}
						else if (msg == Raldero.Components.Dialogs.MsgResult.Ignore)
						{
							// continue jumps to the while test, so flags left from an earlier pass
							// decide whether the loop ends or the dialog reopens.
							continue;
						}
					}

					// A missing DeBeV password reopens the dialog on any answer except Cancel.
					if (string.IsNullOrEmpty(userEditVm.Data.DeBeVUser.Password))
					{
						if (Msg.Show("Benutzerverwaltung", "Fehlende Angaben", "Sie müssen einen DeBeV-Kennwort eingeben, um diesen Vorgang abzuschließen.<br/><br/>Geben Sie diesen erst hier ein, wenn der Zugang zur delegierten Benutzerverwaltung freigeschaltet ist.", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Error) != Raldero.Components.Dialogs.MsgResult.Cancel) continue;
						user.RestoreOriginalValues();
						return;
					}
				}

				// When adding, an empty password always fails. When editing, an empty password
				// keeps the old one, and ValidatePassword only adjusts the forced-change mode. A
				// failed ValidatePassword leaves checkPassword at its value from the previous
				// pass.
				if (isAdd && string.IsNullOrWhiteSpace(userEditVm.UserSec))
				{
					Msg.Show("Benutzerverwaltung", "Kennwort fehlt", "Sie müssen ein Kennwort eingeben, um diesen Vorgang abzuschließen.", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Error);
					checkPassword = false;
				}
				else if (ValidatePassword(userEditVm))
				{
					checkPassword = true;
				}
			} while (!checkUsername || !checkKürzel || !checkPassword);

			// Saved only after all three checks pass; a new user joins the list only after it is
			// saved.
			user.SaveData();

			if (isAdd)
			{
				Items.Add(user);
			}
		}

		/// <summary>
		/// Fails on an empty Kürzel, on a reserved one ("####" only outside Teilnehmer mode, "nsup"
		/// and "adm" always, compared case-insensitively), and outside Teilnehmer mode on one used
		/// by another user. A reserved Kürzel passes when the logged-in user's Acronym equals it or
		/// equals "nsup"; for example, a user with Acronym "ADM" may assign "adm".
		/// </summary>
		private bool CheckKürzelUniqueness(UserViewModel user)
		{
			if (string.IsNullOrEmpty(user.Kürzel))
			{
				Msg.Show("Benutzerverwaltung", "Kürzel fehlt", "Sie müssen ein Kürzel eingeben, um diesen Vorgang abzuschließen.<br />Anhand des Kürzels wird ein Benutzer insbesondere in der Dokumentation identifiziert.", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Error);
				return false;
			}

			if ((PageMode != Models.UsersPageMode.Teilnehmer && string.Equals(user.Kürzel, TnReservedKürzel, StringComparison.CurrentCultureIgnoreCase)) ||
				string.Equals(user.Kürzel, NSupReservedKürzel, StringComparison.CurrentCultureIgnoreCase) ||
				string.Equals(user.Kürzel, AdmReservedKürzel, StringComparison.CurrentCultureIgnoreCase))
			{
				if (!string.Equals(MainModule.ActUser!.Acronym, user.Kürzel, StringComparison.CurrentCultureIgnoreCase) &&
					!string.Equals(MainModule.ActUser!.Acronym, NSupReservedKürzel, StringComparison.CurrentCultureIgnoreCase))
				{
					Msg.Show("Benutzerverwaltung", "Reserviertes Kürzel", "Die Kürzel '####', 'NSUP' und 'ADM' sind reserviert und können daher nicht vergeben werden.<br />" +
					  "<br />Wählen Sie ein anderes Kürzel oder brechen Sie den Vorgang ab.",
					  Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Error);
					return false;
				}
			}

			// Teilnehmer skip the duplicate test because they all share the same Kürzel.
			if (PageMode != Models.UsersPageMode.Teilnehmer && CheckKürzelExists(user))
			{
				Msg.Show("Benutzerverwaltung", "Kürzel bereits vorhanden", "Das Kürzel \"" + user.Kürzel + "\" wird bereits von einem anderen Benutzer verwendet.<br/>Jedes Kürzel kann nur einmal verwendet werden.<br/>Wählen Sie ein anderes Kürzel oder brechen Sie den Vorgang ab.", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Error);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Passes the user's Id so the user's own row is excluded and re-saving an unchanged Kürzel
		/// is not a clash.
		/// </summary>
		private bool CheckKürzelExists(UserViewModel user)
		{
			var result = CheckKürzelExists(user.Kürzel, user.Id);

			return result;
		}

		/// <summary>
		/// Compares lower-cased values, so "am" and "AM" clash; an id of 0 checks against every
		/// user.
		/// </summary>
		private bool CheckKürzelExists(string kürzel, int id = 0)
		{
			using (var db = ConnectionManager.NewDataContext("CheckKürzelExists"))
			{
				var result = this.GetUserQuery(db, id)
					.Any(u => u.Kürzel.ToLower() == kürzel.ToLower());

				return result;
			}
		}

		/// <summary>
		/// An id of 0 leaves every row in the query; any other id removes that user's row. The
		/// query is untracked because only reads follow.
		/// </summary>
		private IQueryable<User> GetUserQuery(Priletra.life.data.QlDataContext db, int id)
		{
			if (id == 0)
			{
				return db.User.AsNoTracking();
			}

			return db.User.AsNoTracking()
				.Where(u => u.ID != id);
		}

		/// <summary>
		/// Returns false only when a new password fails the confirmation, the minimum length or the
		/// compromise check. A valid password is salted, encoded in UTF16 mode and handed to
		/// SetNewPassword. With no new password, the forced-change flag switches between UTF16 and
		/// UTF16_Temp, and other modes are left alone.
		/// </summary>
		private bool ValidatePassword(UserEditViewModel userEditVm)
		{
			if (userEditVm.UserSec != null && userEditVm.UserSec.Length > 0)
			{
				// IgnoreConfirmation skips the comparison with the repeated entry.
				if (!userEditVm.IgnoreConfirmation && userEditVm.UserSec != userEditVm.UserSecAgain)
				{
					Msg.Show("Benutzerverwaltung", "Fehlerhafte Angaben", "Die Kennwörter stimmen nicht überein.<br/>Wiederholen Sie die Eingabe.", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Error);
					return false;
				}
				// Length counts UTF-16 chars; with a minimum of 8, a 7-character entry is
				// rejected.
				if (userEditVm.UserSec.Length < App.DbSettings.MinimalPasswordLenght)
				{
					Msg.Show("Benutzerverwaltung", "Fehlerhafte Angaben", $"Das Kennwort muss eine Länge von mindestens {App.DbSettings.MinimalPasswordLenght} Zeichen haben.", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Error);
					return false;
				}

				// Runs only when the database setting enables it; the Description of the check
				// result is shown as the reason.
				if (App.DbSettings.PasswordCheckCompromising)
				{
					var pwdCheckResult = PasswordController.Check(userEditVm.UserSec);
					if (!pwdCheckResult.IsValid)
					{
						Msg.Show("Benutzerverwaltung", "Kennwort kompromittiert", pwdCheckResult.Description, Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Warning, Raldero.Components.Dialogs.MsgResult.OK);
						return false;
					}
				}

				// A fresh salt is generated for every new password and passed to SetNewPassword
				// together with the encoded value.
				var salt = Priletra.Security.Password.GenerateSalt();
				var encodedPassword = Priletra.Security.Password.EncodePassword(Priletra.Security.Password.PasswortModus.UTF16, userEditVm.UserSec, salt);

				userEditVm.SetNewPassword(encodedPassword, salt);

				Log.Info("UserPage: neues Kennwort wird festgelegt!");
			}
			else if (userEditVm.UserMustChangePw && userEditVm.Data.PasswordMode == Priletra.Security.Password.PasswortModus.UTF16)
			{
				userEditVm.Data.PasswordMode = Priletra.Security.Password.PasswortModus.UTF16_Temp;
			}
			else if (!userEditVm.UserMustChangePw && userEditVm.Data.PasswordMode == Priletra.Security.Password.PasswortModus.UTF16_Temp)
			{
				userEditVm.Data.PasswordMode = Priletra.Security.Password.PasswortModus.UTF16;
			}

			return true;
		}

		/// <summary>
		/// Case-insensitive through ToLower on both sides, and the user's own row is excluded, so
		/// keeping the current name passes; returns true when the name is free.
		/// </summary>
		private bool CheckUsernameUniqueness(UserViewModel user, string username)
		{
			using (var db = ConnectionManager.NewDataContext("CheckUsernameUniqueness"))
			{
				var found = db.User.Any(x => x.ID != user.Id && x.Username.ToLower() == username.ToLower());
				return !found;
			}
		}

		/// <summary>
		/// Clears the lock, resets the failed-password counter to 0 and saves immediately.
		/// </summary>
		private void ActivateUser(UserViewModel selectedItem)
		{
			selectedItem.LockReason = Raldero.Types.Enums.LockReason.Unlocked;
			selectedItem.FailedPasswordAttemptCount = 0;
			selectedItem.SaveData();
		}

		/// <summary>
		/// Marks the lock as set by an administrator and saves immediately.
		/// </summary>
		private void LockUser(UserViewModel selectedItem)
		{
			base.SelectedItem.LockReason = Raldero.Types.Enums.LockReason.AdminLockedOut;
			selectedItem.SaveData();
		}

		/// <summary>
		/// A mode in the load message overrides the one from the constructor. Items is replaced by
		/// a new collection rather than refilled, and the busy indicator is cleared only after
		/// loading finishes.
		/// </summary>
		public override async void LoadData(Raldero.Infrastructure.Messages.LoadEventMessage data)
		{
			SetBusy("Benutzer werden geladen...");

			if (data.Parameters is Models.UsersPageMode pageMode)
			{
				PageMode = pageMode;
			}

			var users = await LoadDataAsync();

			Items = new ObservableCollection<UserViewModel>(users);

			IsKürzelVisible = PageMode is Models.UsersPageMode.Mitarbeiter or Models.UsersPageMode.Mitglieder;

			ClearBusy();
		}

		/// <summary>
		/// Always accepts loading; saving is never requested and SaveData reports success with
		/// nothing to write, because each action saves its users itself.
		/// </summary>
		public override bool LoadDataRequested(Raldero.Infrastructure.Messages.LoadEventMessage data)
		{
			return true;
		}

		public override bool SaveDataRequested(Raldero.Infrastructure.Messages.SaveEventMessage data)
		{
			return false;
		}

		public override bool SaveData(Raldero.Infrastructure.Messages.SaveEventMessage data)
		{
			return true;
		}
		
		/// <summary>
		/// Global admins, loaded only when the viewer is one and the page is in Mitarbeiter mode,
		/// are placed before the mode's users. DeBeV accounts are attached before that
		/// concatenation, so global-admin rows never get one. Mandant access for all listed users
		/// is then loaded in one query and split per user.
		/// </summary>
		private async Task<UserViewModel[]> LoadDataAsync()
		{
			int mandantId = IdentityManager.ClientId;
			bool userIsGlobalAdmin = IdentityManager.User.IsGlobalAdmin;

			var globalAdmins = await LoadGlobalAdminsAsync(userIsGlobalAdmin);

			var users = await LoadUsersAsync(mandantId, userIsGlobalAdmin);

			users = await AppendDeBeVUser(users);
			users = globalAdmins.Concat(users).ToArray();

			var userIds = users.Select(u => u.UserId).ToArray();
			var mandantenAccess = await LoadMandantAccessAsync(userIds);

			var result = users
				.Select(u => new UserViewModel(u, mandantenAccess.Where(m => m.UserID == u.UserId)))
				.ToArray<UserViewModel>();

			return result;
		}

		private async Task<MandantAccess[]> LoadMandantAccessAsync(int[] userIds)
		{
			await using (var db = ConnectionManager.NewDataContext("LoadUsersAsync"))
			{
				var mandantAccess = await db.MandantAccess
					.Where(m => userIds.Contains(m.UserID))
					.ToArrayAsync();

				return mandantAccess;
			}
		}

		/// <summary>
		/// Lists users whose ID matches no Mitarbeiter, Teilnehmer or Mitglieder row and leaves out
		/// the seltaniasupport account; in every other case the result is empty.
		/// </summary>
		private async Task<Models.UserModel[]> LoadGlobalAdminsAsync(bool userIsGlobalAdmin)
		{
			var globalAdmins = Array.Empty<User>();

			await using (var db = ConnectionManager.NewDataContext("LoadGlobalAdminsAsync"))
			{
				if (userIsGlobalAdmin && PageMode == Models.UsersPageMode.Mitarbeiter)
				{
					globalAdmins = await db.User.AsNoTracking()
						.Where(u => !db.Mitarbeiter.Any(m => m.ID == u.ID)
							&& !db.Teilnehmer.Any(t => t.ID == u.ID)
							&& !db.Mitglieder.Any(m => m.ID == u.ID)
							&& u.Username.ToLower() != seltaniasupportName)
						.ToArrayAsync();
				}
			}

			return globalAdmins.Select(gA => new Models.UserModel { User = gA }).ToArray();
		}

		/// <summary>
		/// A global-admin viewer sees the mode's users of every mandant, others only those of their
		/// own mandant. Deleted persons and persons without a User are excluded, and an unknown
		/// mode throws.
		/// </summary>
		private async Task<Models.UserModel[]> LoadUsersAsync(int mandantId, bool userIsGlobalAdmin)
		{
			var users = Array.Empty<Models.UserModel>();

			await using (var db = ConnectionManager.NewDataContext("LoadUsersAsync"))
			{
				switch (PageMode)
				{
					case Models.UsersPageMode.Mitglieder:
						{
							users = await db.Mitglieder.Include(nameof(User)).AsNoTracking()
								.Where(p => (userIsGlobalAdmin || p!.MandantID == mandantId) && !p.TechDaten.Geloescht && p.User != null)
								.Select(x => new Models.UserModel
								{
									PersonId = x.ID,
									Name = x.Name,
									User = x.User,
									MandantId = x!.Mandant!.ID,
									MandantAnzeigename = x!.Mandant!.Anzeigename,
								}).ToArrayAsync();
							break;
						}
					case Models.UsersPageMode.Teilnehmer:
						{
							users = await db.Teilnehmer.Include(nameof(User)).AsNoTracking()
								.Where(p => (userIsGlobalAdmin || p!.MandantenID == mandantId) && !p.TechDaten.Geloescht && p.User != null)
								.Select(x => new Models.UserModel
								{
									PersonId = x.ID,
									Name = x.Name,
									User = x.User,
									MandantId = x!.Mandant!.ID,
									MandantAnzeigename = x!.Mandant!.Anzeigename,
								}).ToArrayAsync();
							break;
						}
					case Models.UsersPageMode.Mitarbeiter:
						{
							users = await db.Mitarbeiter.Include(nameof(User)).AsNoTracking()
								.Where(p => (userIsGlobalAdmin || p!.MandantID == mandantId) && !p.TechDaten.Geloescht && p.User != null)
								.Select(x => new Models.UserModel
								{
									PersonId = x.ID,
									Name = x.Name,
									User = x.User,
									MandantId = x!.Mandant!.ID,
									MandantAnzeigename = x!.Mandant!.Anzeigename,
								}).ToArrayAsync();
							break;
						}
					default:
						throw new NotImplementedException();
				}
			}

			return users;
		}

		/// <summary>
		/// One query fetches the DeBeV rows for all given users, and each user gets the first
		/// matching row or null. The array is changed in place and returned.
		/// </summary>
		private async Task<Models.UserModel[]> AppendDeBeVUser(Models.UserModel[] users)
		{
			int[] userIds = users.Select(u => u.UserId).ToArray();

			var deBeVUsers = Array.Empty<DeBeVUsers>();
			await using (var db = ConnectionManager.NewDataContext())
			{
				deBeVUsers = await db.DeBeVUsers
					.Where(de => userIds.Contains(de.UserID))
					.ToArrayAsync();
			}

			foreach (var u in users)
			{
				u.DeBeVUser = deBeVUsers.FirstOrDefault(d => d.UserID == u.UserId);
			}

			return users;
		}

		public ActionItemBase[] ActionMenuItems => GetActionMenu();

		/// <summary>
		/// Builds the side menu: the context items first, then a separator and the two
		/// rights-switch items. The size 3 + footer length must match these three extra entries;
		/// the 10 context items give 13 entries.
		/// </summary>
		private ActionItemBase[] GetActionMenu()
		{
			var footerActions = this.ContextMenuItems;

			int pos = 0;

			var actions = new ActionItemBase[3 + footerActions.Length];

			((ReadOnlySpan<ActionItemBase>)footerActions).CopyTo(((Span<ActionItemBase>)actions).Slice(pos, footerActions.Length));
			pos += footerActions.Length;

			actions[pos] = new ActionSeparatorItem();
			pos++;

			actions[pos] = new ActionItem("Rechteübernahme starten", "security-ok-small", ActionCommand, "StartChangeRights");
			pos++;

			actions[pos] = new ActionItem("Rechteübernahme beenden", "security-danger-small", ActionCommand, "StopChangeRights");

			return actions;
		}

		/// <summary>
		/// A new array with new items on every read, each bound to ActionCommand with its key as
		/// the parameter.
		/// </summary>
		public ActionItemBase[] ContextMenuItems => [
			new ActionItem("Benutzer hinzufügen...", "symbol-add-small", ActionCommand, "AddUser"),
			new ActionItem("Benutzer bearbeiten...", "tool-pencil-small", ActionCommand, "EditUser"),

			new ActionSeparatorItem(),

			new ActionItem("Benutzer deaktivieren", "button-cancel-small", ActionCommand, "DeactivateUser"),
			new ActionItem("Benutzer aktivieren", "button-ok-small", ActionCommand, "ActivateUser"),

			new ActionSeparatorItem(),

			new ActionItem("Weisungsbefugnis ändern...", "share-small", ActionCommand, "ChangePermissionLevel"),
			new ActionItem("Kennwortänderung erzwingen", "tool-pencil-small", ActionCommand, "ForceChangePw"),
			new ActionSeparatorItem(),
			new ActionItem("Benutzer löschen...", "trash-small", ActionCommand, "DeleteUser")
			];

		public Action<ISupportsActionMenu>? UpdateActionMenuItems { get; set; }

	}
}
