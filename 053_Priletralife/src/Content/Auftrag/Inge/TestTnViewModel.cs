/*
 * Backs a list of the participants (Tn) of the active order whose language test is reported to the
 * BAMF, and sends that report. LoadData fills Items from the database, creating missing
 * Maßnahmedaten rows on the way. EvaluateNotes then rebuilds the Notes list from checks on the
 * user's DeBeV credentials, on the client's and the order's reference numbers, and on each
 * participant's fields and addresses. Error notes disable the Send action through
 * ActionCommandCanExecute. StartSend repeats the credential and reference-number checks, lets
 * TryGetTnToSend pick participants by selection and status, and hands them to
 * BamfSprachtestManager. Selection changes and edits feed back into the notes.
 */
using DevExpress.Mvvm;
using Raldero.Components;
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.Auftrag.InGe.Managers;
using Priletra.life.Content.Auftrag.InGe.Models;
using Priletra.life.Content.Stammdaten;
using Priletra.life.Content.Teilnahme.Views;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Managers.Permissions;
using Priletra.life.Navigation;
using Priletra.life.ValueConverter;
using Priletra.Navigator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Auftrag.InGe {
    /// <summary>
    /// Items holds one BamfSprachtestTnViewModel per Teilnahmeverlauf row of the active order, and
    /// the class also supplies the page's action menu.
    /// </summary>
    class TestTnViewModel : ListDataItemsViewModel<BamfSprachtestTnViewModel>, ISupportsActionMenu
    {
        /// <summary>
        /// Notes shown above the list. Their error items disable the Send action, so every check
        /// that adds an error note also blocks sending until its cause is resolved.
        /// </summary>
        public KursNotesCollection Notes { get; } = new KursNotesCollection();

        public TestTnViewModel()
        {
            // Created before the notes, because UnsentTnsNote's button runs this command with the
            // parameter "Send".
            ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
            // Added once at construction, before any data is loaded, since it depends only on
            // client settings.
            AddCommonNotes();
            // Kept as one instance so that UpdateUnsentTnNote can add and remove it by reference
            // with Contains and Remove.
            UnsentTnsNote = new KursNotesItem(KursNoteTypes.Warning, "Anmeldung noch nicht übermittelt", "In Ihrer Auswahl sind noch Tn, für die \"Sprachtest melden\" nicht gesendet wurde. Um die Anmeldung jetzt zu senden, klicken Sie auf \"Anmeldung senden\".<br/>Wenn Sie keinen Tn ausgewählt haben, werden alle Tn berücksichtigt.", false, "Anmeldung senden", ActionCommand, "Send", null!);
        }

        /// <summary>
        /// Target of the missing-order-number note's button. LoadData builds it, and it must be set
        /// before EvaluateNotes runs.
        /// </summary>
        private string AuftragNavLink;
        /// <summary>
        /// The placeholders {0} and {1} take the client id and the order id. For example, client 7
        /// and order 42 give the path segment m7/a42.
        /// </summary>
        private const string AuftragNavLinkTemplate = "priletra://app.priletra.life/Auftrag/m{0}/a{1}?titel=Auftragsstammdaten&param1b=False";
        /// <summary>
        /// Target of the test-environment note's button.
        /// </summary>
        private const string ClientNavLink = "priletra://app.priletra.life/Mandanteneinstellungen";
        private KursNotesItem UnsentTnsNote { get; init; }

		#region Properties

        /// <summary>
        /// Setting it through the binding runs SelectAllChanged, which selects or clears every
        /// item. Code that only reflects the current selection uses the SetValue overload without a
        /// callback instead, as SelectionChanged and LoadData do.
        /// </summary>
        public bool SelectAll 
        {
            get { return GetValue<bool>(); }
            set { SetValue(value, SelectAllChanged, nameof(SelectAll)); }
        }

        /// <summary>
        /// Compared with Visible in EvaluateNotes to decide whether the integration-course warning
        /// is added.
        /// </summary>
        public Visibility IsIntkVisibility
        {
            get { return GetValue<Visibility>(); }
            set { SetValue(value, nameof(IsIntkVisibility)); }
        }

        /// <summary>
        /// Derived from Items and not stored, so it raises no change by itself. LoadData raises
        /// PropertyChanged for it after replacing Items.
        /// </summary>
        public int TnCount 
        { 
            get { return Items.Count; } 
        }

        /// <summary>
        /// Recomputed on each read. UpdateUnsentTnNote raises its change notification, and
        /// EvaluateNotes ends with that call, so the value follows the notes added there.
        /// </summary>
        public Visibility NotesVisibility =>
            Notes.Any().ToVisibility();

		#endregion
		#region Commands

		public RelayCommand<string> ActionCommand { get; }

        /// <summary>
        /// Edit and TnStammdaten need a selected row. Send needs no error note and, per
        /// IsSendableSelectionState, an unreported participant among the selection or, when nothing
        /// is selected, among all rows. Unknown parameters are never executable.
        /// </summary>
        private bool ActionCommandCanExecute(string param)
        {
            return param switch
            {
                "Edit" => SelectedItem != null,
                "Send" => !Notes.HasErrorItems && IsSendableSelectionState(),
                "TnStammdaten" => SelectedItem != null,
                _ => false
            };
        }

        private void ActionCommandExecuted(string param)
        {
            switch(param)
            {
                case "Edit":
                    StartEditByDialog(SelectedItem);
                    break;
                case "Send":
                    // Sending goes on only when PermissionManager.ProtectCommand returns true for
                    // these two identifiers.
                    if(!PermissionManager.ProtectCommand("8057721F-978D-4DB2-802C-6622C6F3F636", "50AF2EE0-D27E-4510-95E9-697282184A44", false)) return;
                    // StartSend is async void, so this returns at its first await, and the checks
                    // and dialogs continue afterwards.
                    StartSend();
                    break;
                case "TnStammdaten":
                    var tnId = SelectedItem.TeilnehmerId;
                    var tnName = SelectedItem.Teilnehmername;
                    // Opens the participant's person master data, always in a new tab. The
                    // participant id is passed as the page parameter and the title is built from
                    // the name.
                    NavigationProvider.NavigateToPage(typeof(SdPersonPage), SdPersonPage.GetTitel(tnName), PageManager.NewTabOption.ForceNewTab, [tnId]);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(param));
            }
		}

        /// <summary>
        /// Checks run in a fixed order: DeBeV credentials, then the client's Trägerkennung, then
        /// the order number, then the choice of participants. The first failure shows its message
        /// and stops. The values sent are read here at send time rather than taken from the last
        /// note evaluation.
        /// </summary>
        private async void StartSend()
        {
            var deBeVdataResult = await GetValidatedDeBeVDataAsync();
            if (!deBeVdataResult.IsValid)
            {
                ShowErrorMsg((TestMeldenDataCheckErrors)deBeVdataResult.ErrorContent);
                return;
            }

            var mandantId = IdentityManager.ClientId;
            var trägerkennung = await GetTrägerkennungAsync(mandantId);
            if (string.IsNullOrEmpty(trägerkennung))
            {
                ShowErrorMsg(TestMeldenDataCheckErrors.TrägerkennungMissing);
                return;
            }

			// LoadDataAsync filters all rows by one order id, so the first row's AuftragId stands
			// for all of them. Send is only enabled while at least one row exists.
			var auftragId = Items.First().AuftragId;
			var auftragsnummer = await GetAuftragsnummerAsync(auftragId);
			if (string.IsNullOrEmpty(auftragsnummer))
			{
				ShowErrorMsg(TestMeldenDataCheckErrors.AuftragsnrMissing);
				return;
			}

			// Returns false when the user declines a confirmation or when nothing sendable
			// remains. The message for the latter is shown inside TryGetTnToSend.
			if (!TryGetTnToSend(out var toSend))
                return;

            var tnsToSend = toSend.ToArray();
            // The decrypted DeBeV credentials travel together with the participants, the order id,
            // the Trägerkennung and the order number.
            BamfSprachtestManager.Instance.SendSprachtestMelden(tnsToSend, auftragId, deBeVdataResult.Data, trägerkennung, auftragsnummer);
        }

        /// <summary>
        /// Maps each check failure to a dialog title and text. WrongPassword uses the warning icon
        /// and every other case the error icon. A value without a case shows an empty title and
        /// message.
        /// </summary>
        private void ShowErrorMsg(TestMeldenDataCheckErrors error)
        {
            var title = "";
            var message = "";
            var icon = MsgIcons.Error;
            switch (error)
            {
                case TestMeldenDataCheckErrors.DeBeVdataMissing:
                    title = "Benutzerdaten fehlen";
                    message =
                        $"Beim aktuellen Benutzer wurden keine Zugangsdaten aus der Delegierten Benutzerverwaltung (DeBeV) angelegt. Geben Sie Ihre Zugangsdaten in der Benutzerverwaltung ein. Ggfs. muss dies auch ein Administrator erledigen. Danach können Sie die Nachricht noch einmal versenden.";
                    break;
                case TestMeldenDataCheckErrors.UserdataIncomplete:
                    title = "Benutzerdaten unvollständig";
                    message = $"Beim aktuellen Benutzer wurden Zugangsdaten aus der Delegierten Benutzerverwaltung (DeBeV) angelegt, jedoch Benutzername oder Kennwort nicht eingegeben. Geben Sie Ihre Zugangsdaten in der Benutzerverwaltung ein. Ggfs. muss dies auch ein Administrator erledigen. Danach können Sie die Nachricht noch einmal versenden.";
                    break;
                case TestMeldenDataCheckErrors.WrongPassword:
                    title = "Falsches Kennwort";
                    message = $"Beim aktuellen Benutzer wurden Zugangsdaten aus der Delegierten Benutzerverwaltung (DeBeV) angelegt, jedoch konnte das Kennwort nicht entschlüsselt werden. Geben Sie Ihre Zugangsdaten in der Benutzerverwaltung erneut ein. Ggfs. muss dies auch ein Administrator erledigen. Danach können Sie die Nachricht noch einmal versenden.";
                    icon = MsgIcons.Warn;
                    break;
				case TestMeldenDataCheckErrors.TrägerkennungMissing:
					title = "Trägerkennung fehlt";
					message = $"Beim Kursträger (der aktuelle Mandant) wurde keine Trägerkennung (Kennziffer BAMF) hinterlegt. Diese ist jedoch unbedingt erforderlich. Öffnen Sie die Stammdaten des Mandanten und geben Sie in eines der 3 Referenznummernfelder die Trägerkennung ein. Ändern Sie die Beschreibung des Feldes auf \"Kennziffer BAMF\". Danach können Sie die Nachricht noch einmal versenden.";
					break;
                case TestMeldenDataCheckErrors.AuftragsnrMissing:
					title = "Auftragsnummer fehlt";
					message = $"Beim Sprachtest wurde keine Auftragsnummer hinterlegt. Diese ist jedoch unbedingt erforderlich.<br/><br/>Öffnen Sie die Auftragsdaten dieses Sprachtests und geben Sie in eines der Referenznummernfelder die Auftragsnummer ein.<br/>Danach können Sie die Nachricht noch einmal versenden.";
					break;
            }
            Msg.Show("Nachricht ans BAMF", title, message, MsgButtons.Ok, icon);
        }

        /// <summary>
        /// Rows whose status is MeldungserstellungAbgeschlossen count as reported and are never
        /// chosen. Example with 5 rows, 3 of them unreported: with no unreported row selected, it
        /// asks to report all 3. With exactly 1 unreported row selected, it asks whether only that
        /// one is meant. With 2 or more selected, it asks to report those. The last branch covers 1
        /// selected out of 1 unreported, which is sent without asking, and the case of no
        /// unreported rows, which ends in the error message.
        /// </summary>
        private bool TryGetTnToSend(out IEnumerable<BamfSprachtestTnViewModel>? toSend)
        {
            var tnsSelectedForSendButNotSent = Items
                .Where(i => i.IsSelected && i.DtzStatus != BamfDtzAnmeldungStatus.MeldungserstellungAbgeschlossen)
                .ToArray();
            var tnsNotSent = Items
                .Where(x => x.DtzStatus != BamfDtzAnmeldungStatus.MeldungserstellungAbgeschlossen)
                .ToArray();

            // Assigned up front because an out parameter must be set on every path, including the
            // early returns.
            toSend = null;

            if (!tnsSelectedForSendButNotSent.Any() && tnsNotSent.Any())
            {
                if (Msg.Show("Nachricht ans BAMF", "Sprachtest melden", $"Im Folgenden wird für alle Tn, zu denen der Sprachtest noch nicht gemeldet wurde, die Meldung durchgeführt.<br/><br/>Insgesamt betrifft dies {tnsNotSent.Length} Tn.<br/><br/>Fortfahren?", MsgButtons.YesNo) == MsgResult.No)
                    return false;
                toSend = tnsNotSent;
            }
            else if (tnsSelectedForSendButNotSent.Length == 1 && tnsNotSent.Length > 1)
            {
                if (Msg.Show("Nachricht ans BAMF", "Sprachtest melden", $"Möchten Sie, dass nur der selektierte Tn gemeldet wird?<br/><br/>Wenn nicht, brechen Sie den Vorgang ab und selektieren Sie alle Tn, die gemeldet werden sollen.", MsgButtons.OkCancel, MsgIcons.Question) == MsgResult.Cancel)
                    return false;
                toSend = tnsSelectedForSendButNotSent;
            }
            else if (tnsSelectedForSendButNotSent.Length > 1)
            {
                if (Msg.Show("Nachricht ans BAMF", "Sprachtest melden", $"Im Folgenden wird für alle selektierten Tn, zu denen der Sprachtest noch nicht gemeldet wurde, die Meldung durchgeführt.<br/><br/>Insgesamt betrifft dies {tnsSelectedForSendButNotSent.Length} Tn.<br/><br/>Fortfahren?", MsgButtons.YesNo) == MsgResult.No)
                    return false;
                toSend = tnsSelectedForSendButNotSent;
            }
            else
            {
                toSend = tnsSelectedForSendButNotSent;
            }

            // Empty when no row is unreported, because then only the final branch applies and
            // there are no selected unreported rows.
            if (toSend == null || !toSend.Any())
            {
                Msg.Show("Nachricht ans BAMF", "Sprachtest melden", $"Selektieren Sie mindestens einen Tn, zu dem noch kein Sprachtest gemeldet wurde.<br/><br/>Sie erkennen dies an der Spalte \"Status\".", MsgButtons.Ok, MsgIcons.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Uses the user from the rights manager, falling back to the logged-in user when that
        /// manager or its user is null. A differing id is logged so it is visible whose credentials
        /// are used. SingleOrDefaultAsync returns null when the user has no record and throws if
        /// there are several.
        /// </summary>
        private async Task<DeBeVUsers?> GetDeBeVDataAsync()
        {
            var userId = MainModule.GetRightsManager()?.User?.UserId ?? MainModule.ActUser.UserId;
            if (userId != MainModule.ActUser.UserId)
                Log.Info($"Benutze DeBeVDaten von anderem User: {userId}");

            // A new context per call, disposed asynchronously when the method ends. AsNoTracking
            // is used because the record is only read.
            await using var dataContext = ConnectionManager.NewDataContext(nameof(GetDeBeVDataAsync));
            var data = await dataContext.DeBeVUsers
                .AsNoTracking()
                .SingleOrDefaultAsync(u => u.UserID == userId);
            return data;
        }

        /// <summary>
        /// Order matters: first a missing record, then an empty username or password, then
        /// decryption. The first failing step decides the error. Any exception while decrypting the
        /// stored password is reported as WrongPassword.
        /// </summary>
        private async Task<DeBeVDataValidationResult> GetValidatedDeBeVDataAsync()
        {
            var dataset = await GetDeBeVDataAsync();
            if (dataset == null)
            {
                return new DeBeVDataValidationResult(TestMeldenDataCheckErrors.DeBeVdataMissing);
            }

            if (string.IsNullOrEmpty(dataset.Username) || string.IsNullOrEmpty(dataset.Password))
            {
                return new DeBeVDataValidationResult(TestMeldenDataCheckErrors.UserdataIncomplete);
            }

            var username = dataset.Username;
            string password;
            try
            {
                // Decrypts through the converter for encrypted text, and the result's ToString is
                // taken as the clear password.
                password = EncryptedToDecryptedTextConverter.Instance.Convert(dataset.Password, null, null, null)!.ToString()!;
            }
            catch (Exception)
            {
                return new DeBeVDataValidationResult(TestMeldenDataCheckErrors.WrongPassword);
            }
            return new DeBeVDataValidationResult(username, password);
        }

        /// <summary>
        /// Returns the value of the client's non-deleted reference number with ArtID 4, or null
        /// when there is none. More than one match makes SingleOrDefaultAsync throw.
        /// </summary>
        private async Task<string?> GetTrägerkennungAsync(int mandantId)
        {
            await using var dataContext = ConnectionManager.NewDataContext(nameof(GetTrägerkennungAsync));
            var data = await dataContext.Referenznummern
                .AsNoTracking()
                .SingleOrDefaultAsync(r => !r.TechDaten.Geloescht && r.FirmaID == mandantId && r.ArtID == 4);
            return data?.Wert;
        }

        /// <summary>
        /// Same lookup as GetTrägerkennungAsync, but for the order with ArtID 23. Callers treat
        /// null and an empty value alike as missing.
        /// </summary>
        private async Task<string?> GetAuftragsnummerAsync(int auftragId)
        {
            await using var dataContext = ConnectionManager.NewDataContext(nameof(GetAuftragsnummerAsync));
            var data = await dataContext.Referenznummern
                .AsNoTracking()
                .SingleOrDefaultAsync(r => !r.TechDaten.Geloescht && r.AuftragID == auftragId && r.ArtID == 23);
            return data?.Wert;
        }

        /// <summary>
        /// Reopens the dialog until the Bogennummer validates, so an invalid value cannot be
        /// confirmed. Cancel at any point restores the item's original values and saves nothing.
        /// </summary>
        private void StartEditByDialog(BamfSprachtestTnViewModel editItem)
        {
            var dialogService = GetDialogService("EditTnDialog");
            do
            {
                if (dialogService.ShowDialog(MessageButton.OKCancel, "Tn bearbeiten", editItem) == MessageResult.Cancel)
                {
                    editItem.RestoreOriginalValues();
                    return;
                }
            } while (!editItem.ValidateBogennummer());

            // Asks before saving only if the participant has a non-deleted reference number with
            // ArtID 3 and the Aktenzeichen field was left empty. Cancel restores the original
            // values.
            if (editItem.OriginalItem.Teilnehmer.Referenznummern.Any(r => r.ArtID == 3 && !r.TechDaten.Geloescht)
             && string.IsNullOrEmpty(editItem.Aktenzeichen) 
             && Msg.Show("Tn bearbeiten", "Aktenzeichen löschen", "Da Sie das Eingabefeld \"Aktenzeichen\" geleert haben, wird das Aktenzeichen gelöscht<br>Es wird die Referenznummer Bamf Aktenzeichen in den Teilnehmerstammdaten gelöscht.", MsgButtons.OkCancel, MsgIcons.Attention) == MsgResult.Cancel)
            {
                editItem.RestoreOriginalValues();
                return;
            }

            // Saves through the item, then rebuilds the notes, because the edited fields feed the
            // participant checks.
            editItem.SaveData();
            EvaluateNotes();
        }

        /// <summary>
        /// Applies SelectAll to every item through ChangeSelection, then updates the
        /// unsent-participant note once for the resulting selection.
        /// </summary>
        private void SelectAllChanged(bool obj)
        {
            foreach (var tn in Items)
            {
                tn.ChangeSelection(SelectAll);
            }
            UpdateUnsentTnNote();
        }

        /// <summary>
        /// SelectAll becomes true only if every item is selected, which is also true for an empty
        /// list. It is set without the change callback, so the items' own selections stay as they
        /// are.
        /// </summary>
        public void SelectionChanged()
        {
            SetValue(Items.All(i => i.IsSelected), nameof(SelectAll));
            UpdateUnsentTnNote();
        }

        /// <summary>
        /// True when some row is unreported and either nothing is selected or at least one selected
        /// row is unreported. Example: with row A reported and B unreported, selecting only A gives
        /// false, while selecting nothing or B gives true. With all rows reported it is always
        /// false.
        /// </summary>
        private bool IsSendableSelectionState() =>
            Items.Any(i => i.DtzStatus != BamfDtzAnmeldungStatus.MeldungserstellungAbgeschlossen) && (!Items.Any(i => i.IsSelected) || Items.Where(i => i.IsSelected).Any(i => i.DtzStatus != BamfDtzAnmeldungStatus.MeldungserstellungAbgeschlossen));

		#region laden 

		/// <summary>
		/// Sets busy, replaces Items with a new collection, builds the navigation link, resets
		/// SelectAll, announces TnCount, then evaluates the notes. EvaluateNotes is async void, so
		/// ClearBusy runs once that method reaches its first await, not when all notes are in.
		/// </summary>
		public override async void LoadData(LoadEventMessage data)
        {
            SetBusy("Teilnehmer werden abgerufen");
			var auftragId = AuftragContainer.AktivAuftragID;
			Items = new(await LoadDataAsync(auftragId));
			// Built before EvaluateNotes, which uses it for the missing-order-number note.
			AuftragNavLink = string.Format(AuftragNavLinkTemplate, IdentityManager.ClientId, auftragId);
            // Resets the header checkbox without running SelectAllChanged, so the item selections
            // are not touched.
            SetValue(false, nameof(SelectAll));
            RaisePropertyChanged(nameof(TnCount));
#pragma warning disable SL041	// override base.LoadData
			EvaluateNotes();
#pragma warning restore SL041
            ClearBusy();
		}

        public override bool LoadDataRequested(LoadEventMessage data)
        {
            return true;
        }

        /// <summary>
        /// Edits are saved per participant in StartEditByDialog, so the page requests no save and
        /// SaveData has nothing to write.
        /// </summary>
        public override bool SaveDataRequested(SaveEventMessage data)
        {
            return false;
        }

        public override bool SaveData(SaveEventMessage data)
        {
            return true;
		}

		/// <summary>
		/// Loads all Teilnahmeverlauf rows of the order, with the participant, its reference
		/// numbers and addresses, and the Maßnahmedaten, in split queries. Rows lacking
		/// Maßnahmedaten get a default record, which is saved. The query then runs again, so the
		/// view models, each given this instance, are built from the rows as stored after that
		/// save.
		/// </summary>
		public async Task<BamfSprachtestTnViewModel[]> LoadDataAsync(int auftragId)
        {
            await using var dataContext = ConnectionManager.NewDataContext(nameof(LoadDataAsync));
            var auftragsBeginn = await dataContext.Auftraege
                .Where(x => x.ID == auftragId)
                .Select(x => x.Zeitraum.Von)
                .FirstOrDefaultAsync();

            // Only defines the query; it executes at each of the two ToArrayAsync calls below.
            var tnvsForAuftrag = dataContext.Teilnahmeverlauf
                .Include(x => x.Teilnehmer).ThenInclude(t => t.Referenznummern)
                .Include(x => x.Teilnehmer).ThenInclude(t => t.Adressen)
                .Include(x => x.Maßnahmedaten)
                .AsSplitQuery()
                .Where(x => x.AuftragID == auftragId);

            var tnvsForAuftragArray = await tnvsForAuftrag.ToArrayAsync();

            var tnvMissingMaßnahmedaten = tnvsForAuftragArray.Where(x => x.Maßnahmedaten == null).ToArray();
            if (tnvMissingMaßnahmedaten.Length > 0)
                await CorrectMaßnahmedaten(tnvMissingMaßnahmedaten, dataContext);

            var dbItems = await tnvsForAuftrag.ToArrayAsync();
            var tns = dbItems.Select(x => new BamfSprachtestTnViewModel(x, this)).ToArray();

            return tns;
        }

        /// <summary>
        /// For rows whose test date is missing or after today and whose status is missing or 0,
        /// sets status 0 and the test date to the given order start. Changes are saved only when a
        /// row matched, and the participant page is then flagged for reload.
        /// </summary>
        private async Task CorrectTestdate(Teilnahmeverlauf[] dbItems, DateTime? auftragBeginn, QlDataContext db)
        {
            DateTime NowDate = DateTime.Now.Date;
            Teilnahmeverlauf[] array = dbItems.Where(x => (!x.Maßnahmedaten.DtzTestdatum.HasValue || x.Maßnahmedaten.DtzTestdatum.Value.Date > NowDate) && (!x.Maßnahmedaten.DtzStatus.HasValue || x.Maßnahmedaten.DtzStatus.Value == 0)).ToArray();
            if (array.Any())
            {
                foreach (Teilnahmeverlauf teilnahmeverlauf in array)
                {
                    teilnahmeverlauf.Maßnahmedaten.DtzStatus = 0;
                    teilnahmeverlauf.Maßnahmedaten.DtzTestdatum = auftragBeginn;
                }
                await db.SaveChangesAsync();
                BasePage.MustReload(typeof(TnPage));
            }
        }

        /// <summary>
        /// Gives each row without Maßnahmedaten a new record with both Abh flags false and
        /// DtzStatus 0. It saves through the caller's context and flags the participant page for
        /// reload. Nothing is saved when no row lacks data.
        /// </summary>
        private async Task CorrectMaßnahmedaten(Teilnahmeverlauf[] dbItems, QlDataContext db)
        {
            Teilnahmeverlauf[] array = dbItems.Where((Teilnahmeverlauf x) => x.Maßnahmedaten == null).ToArray();
            if (!array.Any())
            {
                return;
            }

            foreach (Teilnahmeverlauf teilnahmeverlauf in array)
            {
                teilnahmeverlauf.Maßnahmedaten = new TeilnehmerMaßnahmedaten
                {
                    TeilnahmeverlaufID = teilnahmeverlauf.ID,
                    AbhBerufspraktischeInhalte = false,
                    AbhSozPädBetreuung = false,
                    DtzStatus = 0
                };
            }
            await db.SaveChangesAsync();
            BasePage.MustReload(typeof(TnPage));
        }
        #endregion

        #region KursNotes

        private void AddCommonNotes()
        {
            AddTestNote();
        }

        /// <summary>
        /// Shown only while the client database settings enable the BAMF test environment. Its
        /// button navigates to the client settings.
        /// </summary>
        private void AddTestNote()
        {
			if (App.ClientDbSettings.EnableBamfTestEnvironment)
            {
                Notes.Add(
                    KursNoteTypes.Warning,
                    "Testumgebung aktiviert",
                    "Sie haben zurzeit die Testumgebung beim aktuellen Mandanten aktiviert. Dies sollte ein Testmandant sein. Alle Meldungen erfolgen ausschließlich an die Testserver des BAMF. Es dürfen keine produktiven Daten übermittelt werden.",
                    true,
                    "Mandanteneinstellungen öffnen",
                    MainCommands.NavigateLinkCommand,
                    ClientNavLink
                );
            }
        }

		/// <summary>
		/// Rebuilds the data-dependent notes in this order: integration-course hint, DeBeV
		/// credentials, Trägerkennung, order number, participant checks, and last the
		/// unsent-participant note. Being async void with several awaits, it keeps running after
		/// its caller returns. The Send button's state follows once the error notes are in.
		/// </summary>
		private async void EvaluateNotes()
        {
            Notes.RemoveNonCommonNotes();

			if (IsIntkVisibility == Visibility.Visible)
			{
				Notes.Add(KursNoteTypes.Warning, "Integrationskurs", "Sie bearbeiten aktuell einen Integrationskurs. Die Funktion \"Sprachtest melden\" steht normalerweise nur in Aufträgen vom Typ \"Deutschtest für Zuwanderer\" zur Verfügung. Es wird empfohlen, einen solchen Auftrag anzulegen und alle Test-Tn dort, zusätzlich zum aktuellen Kurs, einzubuchen. Sollten Sie diese Vorgehensweise nicht wünschen, kann der Sprachtest aber auch bei Integrationskursen gemeldet werden. In diesem Fall muss die Auftragsnummer zum Integratonskurs hinterlegt werden.");
			}

			var deBeVdataResult = await GetValidatedDeBeVDataAsync();
			AddDeBeVDataNotes(deBeVdataResult);

			var mandantId = IdentityManager.ClientId;
			var trägerkennung = await GetTrägerkennungAsync(mandantId);
			AddTrägerkennungNote(trägerkennung);

			var auftragId = AuftragContainer.AktivAuftragID;
			var auftragsnummer = await GetAuftragsnummerAsync(auftragId);
            AddAuftragsNrNote(auftragsnummer);

            await AddTnSpecificNotes();

            UpdateUnsentTnNote();
		}

		/// <summary>
		/// Adds the shared UnsentTnsNote while IsSendableSelectionState holds and removes it
		/// otherwise; Contains keeps it from being added twice. NotesVisibility is raised on every
		/// call, even when nothing changed.
		/// </summary>
		private void UpdateUnsentTnNote()			// Achtung: ggf. bei LoadData() beachten, da da eine SetValue ausgeführt wird, die sich auf SelectAll auswirkt.
        {
            if (IsSendableSelectionState())
            {
                if (!Notes.Contains(UnsentTnsNote))
                {
                    Notes.Add(UnsentTnsNote);
                }
			}
            else if (Notes.Contains(UnsentTnsNote))
                {
                    Notes.Remove(UnsentTnsNote);
                }
            RaisePropertyChanged(nameof(NotesVisibility));
		}

		/// <summary>
		/// Adds nothing for valid credentials. Otherwise it adds one error note per failure kind,
		/// whose button sends a backstage navigation message for the user account page. An error
		/// value without a case gives a note with an empty title and text.
		/// </summary>
		private void AddDeBeVDataNotes(DeBeVDataValidationResult result)
		{
            if (result.IsValid) return;

			var title = "";
			var message = "";
			switch (result.ErrorContent)
			{
				case TestMeldenDataCheckErrors.DeBeVdataMissing:
					title = "Benutzerdaten fehlen";
					message = $"Beim aktuellen Benutzer wurden keine Zugangsdaten aus der Delegierten Benutzerverwaltung (DeBeV) angelegt. Geben Sie Ihre Zugangsdaten in Ihrem Konto (PRILETRA&rarr;Mein Benutzerkonto) ein.";
					break;
				case TestMeldenDataCheckErrors.UserdataIncomplete:
					title = "Benutzerdaten unvollständig";
					message = $"Beim aktuellen Benutzer wurden Zugangsdaten aus der Delegierten Benutzerverwaltung (DeBeV) angelegt, jedoch Benutzername und/oder Kennwort nicht eingegeben. Geben Sie Ihre Zugangsdaten in Ihrem Konto (PRILETRA&rarr;Mein Benutzerkonto) ein.";
					break;
				case TestMeldenDataCheckErrors.WrongPassword:
					title = "Benutzerdaten ungültig";
					message = $"Beim aktuellen Benutzer wurden Zugangsdaten aus der Delegierten Benutzerverwaltung (DeBeV) angelegt, jedoch konnte das Kennwort nicht entschlüsselt werden. Geben Sie Ihre Zugangsdaten in Ihrem Konto (PRILETRA&rarr;Mein Benutzerkonto) erneut ein.";
					break;
			}
			Notes.Add(KursNoteTypes.Error, title, message, false, "Zugangsdaten eingeben", new RelayCommand(_ => Messenger.Default.Send(new BackstageNavigationMessage("Benutzerkonto")), _ => true));
			return;
		}

		/// <summary>
		/// A null and an empty value both count as missing. The button opens the client master
		/// data.
		/// </summary>
		private void AddTrägerkennungNote(string? trägerkennung)
		{
			if (string.IsNullOrEmpty(trägerkennung))
            {
                Notes.Add(KursNoteTypes.Error, "Trägerkennung fehlt", $"Beim Kursträger (der aktuelle Mandant) wurde keine Trägerkennung (Kennziffer BAMF) hinterlegt. Diese ist jedoch unbedingt erforderlich. Öffnen Sie die Stammdaten des Mandanten und fügen Sie die Trägerkennung als \"Kennziffer BAMF\" den Referenznummern hinzu.", false, "Stammdaten öffnen", MainCommands.NavigateLinkCommand, "priletra://app.priletra.life/Mandantenstammdaten?titel=Stammdaten%3a+Mandant");
			}
		}
        /// <summary>
        /// Uses AuftragNavLink for its button, which LoadData sets before the first evaluation.
        /// </summary>
        private void AddAuftragsNrNote(string? auftragsNr)
        {
			if (string.IsNullOrEmpty(auftragsNr))
			{
				Notes.Add(KursNoteTypes.Error, "Auftragsnummer fehlt", $"Beim Sprachtest wurde keine Auftragsnummer hinterlegt. Diese ist jedoch unbedingt erforderlich.<br/>Öffnen Sie die Auftragsdaten dieses Sprachtests und fügen Sie die Auftragsnummer als \"Auftrags-Nr\" den Referenznummern hinzu.", false, "Auftragsstammdaten öffnen", MainCommands.NavigateLinkCommand, AuftragNavLink);
			}
		}

		/// <summary>
		/// Each check collects the matching rows and adds at most one note naming all of them. The
		/// address checks query the database six times: for the main and the correspondence
		/// address, each checked for a missing address, street and house number.
		/// </summary>
		private async Task AddTnSpecificNotes()
		{
			var noTestDateStudents = Items.Where(x => x.DtzTestdatum == null).ToArray();
			AddTestdatumFehltNote(noTestDateStudents);

			// Uses the current time, not just the date, so a test date later today already counts
			// as being in the future.
			var frühzeitigeMeldung = DateTime.Now;
			var frühzeitigeMeldungStudents = Items.Where(x => x.DtzTestdatum != null && x.DtzTestdatum > frühzeitigeMeldung).ToArray();
			AddTestdatumZukunftNote(frühzeitigeMeldungStudents);

			var noBogennummerStudents = Items.Where(x => string.IsNullOrEmpty(x.DtzBogennummer)).ToArray();
			AddBogennummerNote(noBogennummerStudents);

			var noGeburtsdatumStudents = Items.Where(x => x.Geburtsdatum == null).ToArray();
			AddGeburtsdatumNote(noGeburtsdatumStudents);

			var noAktenzeichenStudents = Items.Where(x => string.IsNullOrEmpty(x.Aktenzeichen)).ToArray();
			AddAktenzeichenNote(noAktenzeichenStudents);

			var noAusweisnummerStudents = Items.Where(x => string.IsNullOrEmpty(x.Ausweisnummer)).ToArray();
			AddAusweisnummerNote(noAusweisnummerStudents);

			// In TnIdsMissingAddressData, checkStraße null and checkStraße true select the same
			// street condition. So this list and the next hold the same participants.
			var noAddressHaAnschriftTnIds = await TnIdsMissingAddressData(true);
			var noAddressHaAnschriftStudents = Items.Where(i => noAddressHaAnschriftTnIds.Contains(i.TeilnehmerId)).ToArray();

			var noAddressHaStraßeTnIds = await TnIdsMissingAddressData(true, true);
			var noAddressHaStraßeStudents = Items.Where(i => noAddressHaStraßeTnIds.Contains(i.TeilnehmerId)).ToArray();

			var noAddressHaNrTnIds = await TnIdsMissingAddressData(true, false);
			var noAddressHaNrStudents = Items.Where(i => noAddressHaNrTnIds.Contains(i.TeilnehmerId)).ToArray();

			AdressenNotes(noAddressHaAnschriftStudents, noAddressHaStraßeStudents, noAddressHaNrStudents, true);

			var noAddressKaAnschriftTnIds = await TnIdsMissingAddressData(false);
			var noAddressKaAnschriftStudents = Items.Where(i => noAddressKaAnschriftTnIds.Contains(i.TeilnehmerId)).ToArray();

			var noAddressKaStraßeTnIds = await TnIdsMissingAddressData(isHa: false, true);
			var noAddressKaStraßeStudents = Items.Where(i => noAddressKaStraßeTnIds.Contains(i.TeilnehmerId)).ToArray();

			var noAddressKaNrTnIds = await TnIdsMissingAddressData(isHa: false, false);
			var noAddressKaNrStudents = Items.Where(i => noAddressKaNrTnIds.Contains(i.TeilnehmerId)).ToArray();

			AdressenNotes(noAddressKaAnschriftStudents, noAddressKaStraßeStudents, noAddressKaNrStudents, false);
		}

		/// <summary>
		/// Each note adder returns without adding a note for an empty array, and words its note
		/// through GetTnText.
		/// </summary>
		private void AddTestdatumFehltNote(BamfSprachtestTnViewModel[] tns)
        {
            if (tns.Length == 0) return;

            var tnText = GetTnText(tns);

			Notes.Add(KursNoteTypes.Error, "Testdatum fehlt", $"{tnText} fehlt das Testdatum. Geben Sie das Datum des Tages, an dem der Test stattfindet oder stattfand ein, indem Sie in der Tn-Tabelle auf den betroffenen Tn doppelklicken.");
		}

		private void AddTestdatumZukunftNote(BamfSprachtestTnViewModel[] tns)
		{
			if (tns.Length == 0) return;

			var tnText = GetTnText(tns);
			Notes.Add(KursNoteTypes.Error, "Frühzeitige Meldung", $"{tnText} handelt es sich um eine frühzeitige Meldung. Das Testdatum darf nicht in der Zukunft liegen. Melden Sie den Sprachtest frühestens an dem Tag, an dem er stattfindet. Korrigieren Sie das Testdatum, indem Sie in der Tn-Tabelle auf den betroffenen Tn doppelklicken.");
		}

		private void AddBogennummerNote(BamfSprachtestTnViewModel[] tns)
		{
			if (tns.Length == 0) return;

			var tnText = GetTnText(tns);
			Notes.Add(KursNoteTypes.Error, "Bogennummer fehlt", $"{tnText} fehlt die Bogennummer. Geben Sie die Nummer des an diesen Tn ausgegebenen Prüfbogens ein, indem Sie in der Tn-Tabelle auf den betroffenen Tn doppelklicken.");
		}
		private void AddGeburtsdatumNote(BamfSprachtestTnViewModel[] tns)
		{
			if (tns.Length == 0) return;

			var tnText = GetTnText(tns);
			Notes.Add(KursNoteTypes.Error, "Geburtsdatum fehlt", $"{tnText} fehlt das Geburtsdatum. Geben Sie das Geburtsdatum des Tn ein, indem Sie in der Tn-Tabelle auf den betroffenen Tn doppelklicken.");
		}
		private void AddAktenzeichenNote(BamfSprachtestTnViewModel[] tns)
		{
			if (tns.Length == 0) return;

			var tnText = GetTnText(tns);
			Notes.Add(KursNoteTypes.Error, "BAMF-Aktenzeichen fehlt", $"{tnText} fehlt das BAMF-Aktenzeichen. Geben Sie das vom BAMF erhaltene Aktenzeichen ein, indem Sie in der Tn-Tabelle auf den betroffenen Tn doppelklicken.");
		}
		private void AddAusweisnummerNote(BamfSprachtestTnViewModel[] tns)
		{
			if (tns.Length == 0) return;

			var tnText = GetTnText(tns);
			Notes.Add(KursNoteTypes.Error, "Ausweisnummer fehlt", $"{tnText} fehlt die Ausweisnummer. Geben Sie die Nummer des Ausweise an, mit dem sich der Tn legitimiert hat, indem Sie in der Tn-Tabelle auf den betroffenen Tn doppelklicken.");
		}

		/// <summary>
		/// Adds up to three warnings for one address kind. isHa picks Wohnadresse or
		/// Korrespondenzadresse for titles and texts.
		/// </summary>
		private void AdressenNotes(BamfSprachtestTnViewModel[] addr, BamfSprachtestTnViewModel[] straße, BamfSprachtestTnViewModel[] hnr, bool isHa)
        {
            var addrStr = isHa ? "Wohnadresse" : "Korrespondenzadresse";

			if (addr.Length > 0)
            {
                var tnText = GetTnText(addr);
                Notes.Add(KursNoteTypes.Warning, $"{addrStr} fehlt", $"{tnText} ist die {addrStr} nicht angegeben. Für Testzwecke kann dies korrekt sein.");
            }

			if (straße.Length > 0)
            {
                var tnText = GetTnText(straße);
                Notes.Add(KursNoteTypes.Warning, $"{addrStr}: Straße fehlt", $"{tnText} fehlt in der {addrStr} die Angabe \"Straße\". Für Testzwecke kann dies korrekt sein.");
            }

			if (hnr.Length > 0)
            {
                var tnText = GetTnText(hnr);
                Notes.Add(KursNoteTypes.Warning, $"{addrStr}: Hausnummer fehlt", $"{tnText} fehlt in der {addrStr} die Angabe \"Hausnummer\". Bitte beachten Sie, dass die Hausnummer ein eigenes Feld hat. Für Testzwecke kann dies korrekt sein.");
            }
		}
		/// <summary>
		/// Returns the ids of listed participants with an address gap. If a participant has a main
		/// address, isHa chooses whether main or correspondence addresses are checked. Without a
		/// main address, any address is checked, whatever isHa is. checkStraße false checks the
		/// house number; null or true checks the street. A participant with no address at all
		/// matches no branch and is never returned.
		/// </summary>
		private async Task<int[]> TnIdsMissingAddressData(bool isHa, bool? checkStraße = null)
        {
            // Collected in memory first, so the query only looks at the participants in this list.
            var itemTnIds = Items.Select(i => i.TeilnehmerId).ToArray();
            await using var dataContext = ConnectionManager.NewDataContext(nameof(TnIdsMissingAddressData));
            var tnIds = await dataContext.Teilnehmer
                .Where(t => itemTnIds.Contains(t.ID))
                .Where(t => t.Adressen.Any(a=> a.IstHauptanschrift)
                    ? (isHa
                        ? checkStraße == null
                            ? t.Adressen.Any(a => a.IstHauptanschrift && string.IsNullOrWhiteSpace(a.Anschrift.Straße))
                            : checkStraße.Value
                                ? t.Adressen.Any(a => a.IstHauptanschrift && string.IsNullOrWhiteSpace(a.Anschrift.Straße))
                                : t.Adressen.Any(a => a.IstHauptanschrift && string.IsNullOrWhiteSpace(a.Anschrift.HausNr))
                        : checkStraße == null
                            ? t.Adressen.Any(a => a.IstKorrespondenzanschrift && string.IsNullOrWhiteSpace(a.Anschrift.Straße))
                            : checkStraße.Value
                                ? t.Adressen.Any(a => a.IstKorrespondenzanschrift && string.IsNullOrWhiteSpace(a.Anschrift.Straße))
                                : t.Adressen.Any(a => a.IstKorrespondenzanschrift && string.IsNullOrWhiteSpace(a.Anschrift.HausNr))
                    )
                    : checkStraße == null
                        ? t.Adressen.Any(a => string.IsNullOrWhiteSpace(a.Anschrift.Straße))
                        : checkStraße.Value
                            ? t.Adressen.Any(a => string.IsNullOrWhiteSpace(a.Anschrift.Straße))
                            : t.Adressen.Any(a => string.IsNullOrWhiteSpace(a.Anschrift.HausNr))
                )
                .Select(t => t.ID)
                .ToArrayAsync();
            return tnIds;
		}

		/// <summary>
		/// Joins the surnames with commas and uses the plural phrasing for more than one. For
		/// example, surnames X and Y give "Für die Tn X, Y", and a single X gives "Für den Tn X".
		/// </summary>
		private string GetTnText(BamfSprachtestTnViewModel[] tns)
		{
			var tnNames = string.Join(", ", tns.Select(t => t.OriginalItem.Teilnehmer.Name.Nachname));
			if (tns.Length > 1)
			{
				return $"Für die Tn {tnNames}";
			}
			else
			{
				return $"Für den Tn {tnNames}";
			}
		}

        #endregion

        #region Implementation (ISupportsActionMenu)

        /// <summary>
        /// Rebuilt on every read. Both entries run ActionCommand, so their enabled state comes from
        /// ActionCommandCanExecute.
        /// </summary>
        public ActionItemBase[] ActionMenuItems => GetActionMenu();

        public ActionItemBase[] ContextMenuItems { get; }

        public Action<ISupportsActionMenu>? UpdateActionMenuItems { get; set; }

        private ActionItemBase[] GetActionMenu() => [
            new ActionItem("Anmeldung senden...", "send", ActionCommand, "Send"),
            new ActionItem("Stammdaten des Tn öffnen...", "link-arrow-right-2-small", ActionCommand, "TnStammdaten")
        ];

        #endregion

        #endregion
    }
}
