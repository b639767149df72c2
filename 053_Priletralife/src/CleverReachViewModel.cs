/*
 * Compares a set of local receivers with the receivers of a remote group and sends the differences
 * to that group. The constructor opens the login panel. A successful login loads the groups, and
 * choosing a group or replacing ReceiverSource rebuilds MailList in the background. Each
 * MailUpdate row in MailList carries one SyncAction and a check box, which can be set per row or
 * in bulk through the All* properties. FinishCommand creates the group if needed, then adds,
 * updates and deletes the checked rows, and rebuilds the list while keeping the result texts.
 * PrepareSettingsAsync loads Zuständigkeiten from the database independently of that flow.
 */
using Microsoft.EntityFrameworkCore;
using seltania.controlsWPF;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Types.Enums;
using Priletra.cleverReach;
using Priletra.cleverReach.Model;
using Priletra.life.Extensions;
using Priletra.life.Identity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.ConstrainedExecution;
using System.Threading.Tasks;
using System.Windows.Input;
using static Priletra.cleverReach.Model.Group;

namespace Priletra.life
{
    /// <summary>
    /// T is constrained to ICleverReachReceiver, and the nested MailUpdate refers back to this
    /// closed type through its Parent field.
    /// </summary>
    public class CleverReachViewModel<T> : ViewModelBase where T : ICleverReachReceiver
    {
        /// <summary>
        /// Holds the array left after removing duplicates, built in the ReceiverSource setter.
        /// </summary>
        private IEnumerable<ICleverReachReceiver> _ReceiverSource;
        private string _Passwort;
        private bool _IsLoggedIn = false;
        private bool _LoginOpen = false;
        private bool _GroupOpen = false;
        private bool _MailsOpen = false;
        private IEnumerable<Group> _Groups;
        /// <summary>
        /// Set only after a successful login; FinishAsync uses it to create groups and read global
        /// attribute ids.
        /// </summary>
        private Client Client;
        /// <summary>
        /// Backing field for SelectedGroupId; FinishAsync writes it directly to skip the setter's
        /// side effects.
        /// </summary>
        private int? _GroupId;
        /// <summary>
        /// The name for a new group; it is only read while no group id is selected.
        /// </summary>
        private string _GroupName;
        private IEnumerable<MailUpdate> _MailList;

        public CleverReachViewModel()
        {
            // Login is possible only with a non-blank password. Finish needs HasGroup and a
            // non-null MailList, so it stays disabled while a check is rebuilding the list.
            LoginCommand = new ConditionCommand(LoginAsync).AddCondition(new BooleanCondition<CleverReachViewModel<T>>(this, (vm, parameter) => !string.IsNullOrWhiteSpace(vm.Passwort)));
            FinishCommand = new ConditionCommand(FinishAsync).AddCondition(new BooleanCondition<CleverReachViewModel<T>>(this, (vm, parameter) => vm.HasGroup))
                .AddCondition(new BooleanCondition<CleverReachViewModel<T>>(this, (vm, parameter) => vm.MailList != null));
            // Starting on the login panel also closes the other two panels through the setter.
            LoginOpen = true;
        }

        public IEnumerable<ICleverReachReceiver> ReceiverSource
        {
            get => _ReceiverSource;
            set
            {
                _ReceiverSource = value.GroupBy(x => x.EmailAddress).Select(y => y.First()).ToArray();
                if (HasGroup) StartMailCheckAsync();
                Changed();
            }
        }

        /// <summary>
        /// Name is the attribute key on the remote receiver, Path is the property read by
        /// reflection from the local source, and Global picks global_attributes over attributes.
        /// Every entry here is Global, so the per-group dictionaries built in FinishAsync are
        /// empty.
        /// </summary>
        private static readonly IEnumerable<CleverReachAttributeModel> Attributes = new CleverReachAttributeModel[]
        {
            new() { Name = "firstname", Path = "Firstname", Global = true },
            new() { Name = "lastname", Path = "Lastname", Global = true },
            new() { Name = "salutation", Path = "Salutation", Global = true },
            new() { Name = "title", Path = "Title", Global = true },
            new() { Name = "zip", Path = "Zip", Global = true },
            new() { Name = "city", Path = "City", Global = true },
            new() { Name = "company", Path = "Company", Global = true },
            new() { Name = "kundennummer", Path = "Kundennummer", Global = true },
        };

        /// <summary>
        /// LoginAsync parses this with int.Parse; a non-numeric value throws and ends up in its
        /// catch block.
        /// </summary>
        public string Kundennr
        {
            get => App.ClientDbSettings.CleverReachCustomerNo;
        }
        public string Username
        {
            get => App.ClientDbSettings.CleverReachUsername;
        }
        public string Passwort
        {
            get => _Passwort;
            set
            {
                // Changing the password after a login logs the user out again, which also lowers
                // HasGroup and disables Finish. Assigning the same non-null value keeps the login.
                if (IsLoggedIn && (value is null || _Passwort != value))
                    IsLoggedIn = false;
                _Passwort = value;
                Changed();
            }
        }

        public bool IsLoggedIn
        {
            get => _IsLoggedIn;
            set
            {
                _IsLoggedIn = value;
                Changed();
                // HasGroup is derived from IsLoggedIn, so bindings must be told it changed.
                Changed(nameof(HasGroup));
            }
        }
        public bool HasGroup
        {
            // True once logged in and either an existing group is selected or a name for a new
            // group has been typed.
            get => IsLoggedIn && (SelectedGroupId.HasValue || !string.IsNullOrWhiteSpace(GroupName));
        }

        public bool LoginOpen
        {
            get => _LoginOpen;
            set
            {
                _LoginOpen = value;
                // The three panel flags act as one choice: setting one to true clears the other
                // two. Setting a flag to false opens nothing else. The nested false assignments do
                // not recurse further because they skip this branch.
                if (value)
                {
                    GroupOpen = false;
                    MailsOpen = false;
                }
                Changed();
            }
        }
        public bool GroupOpen
        {
            get => _GroupOpen;
            set
            {
                _GroupOpen = value;
                if (value)
                {
                    LoginOpen = false;
                    MailsOpen = false;
                }
                Changed();
            }
        }
        public bool MailsOpen
        {
            get => _MailsOpen;
            set
            {
                _MailsOpen = value;
                if (value)
                {
                    LoginOpen = false;
                    GroupOpen = false;
                }
                Changed();
            }
        }

        public IEnumerable<Group> Groups
        {
            get => _Groups;
            set
            {
                _Groups = value;
                Changed();
            }
        }

        public int? SelectedGroupId
        {
            get => _GroupId;
            set
            {
                _GroupId = value;
                // Any assignment, including null, starts a background rebuild of MailList. With
                // null, every local address becomes a Hinzufügen row.
                StartMailCheckAsync();
                // The mails panel opens only if it was closed and an id is set. Example: closed
                // with id 5 gives open; open with id 7 gives closed; a null id gives closed.
                MailsOpen = !MailsOpen && value.HasValue;
                Changed();
                Changed(nameof(HasGroup));
                Changed(nameof(GroupName));
            }
        }

        public Group SelectedGroup
        {
            // Looks the group up by the selected id, and uses 0 when no id is selected.
            get => Groups?.SingleOrDefault(x => x.id == (SelectedGroupId ?? 0));
        }

        public string GroupName
        {
            // Shows the selected group's name while an id is set; otherwise shows the typed name
            // for a new group.
            get => SelectedGroupId.HasValue ? Groups.Where(x => x.id == SelectedGroupId.Value).First().name : _GroupName;
            set
            {
                // Typed text is ignored while a group is selected. The change notification still
                // fires, so the binding reads the group name back.
                if (!SelectedGroupId.HasValue)
                {
                    _GroupName = value;
                    Changed(nameof(HasGroup));
                }
                Changed(nameof(GroupName));
            }
        }

        public int AddedCount
        {
            get => GetMailsCount(MailUpdate.SyncAction.Hinzufügen);
        }

        public int EditedCount
        {
            get => GetMailsCount(MailUpdate.SyncAction.Aktualisieren);
        }

        public int DeletedCount
        {
            get => GetMailsCount(MailUpdate.SyncAction.Entfernen);
        }

        /// <summary>
        /// Counts only the checked rows of one action, and gives 0 when there is no list.
        /// </summary>
        private int GetMailsCount(MailUpdate.SyncAction SyncAction) => MailList?.Count(x => x.Action == SyncAction && x.IsChecked) ?? 0;

        /// <summary>
        /// True when no row of that action is unchecked; this includes an empty or missing list.
        /// </summary>
        private bool GetAllMailsChecked(MailUpdate.SyncAction SyncAction) => !(MailList?.Any(x => x.Action == SyncAction && !x.IsChecked) ?? false);

        private void SetAllMailsChecked(MailUpdate.SyncAction SyncAction, bool CheckState)
        {
            if (MailList is not null)
            {
                // ToArray snapshots the matching rows before their IsChecked values change the
                // filter result.
                foreach (MailUpdate Item in MailList.Where(x => x.Action == SyncAction && x.IsChecked != CheckState).ToArray())
                {
                    // Turning ChangeParent off stops each row from raising six parent
                    // notifications; InformFinishCommand is then called once after the loop.
                    Item.ChangeParent = false;
                    Item.IsChecked = CheckState;
                    Item.ChangeParent = true;
                }
                InformFinishCommand();
            }
        }

        public bool AllAdded
        {
            get => GetAllMailsChecked(MailUpdate.SyncAction.Hinzufügen);
            set
            {
                SetAllMailsChecked(MailUpdate.SyncAction.Hinzufügen, value);
                Changed();
                // The bulk setter raises only the flag and its count; the other actions' counts
                // are unchanged.
                Changed(nameof(AddedCount));
            }
        }
        public bool AllEdited
        {
            get => GetAllMailsChecked(MailUpdate.SyncAction.Aktualisieren);
            set
            {
                SetAllMailsChecked(MailUpdate.SyncAction.Aktualisieren, value);
                Changed();
                Changed(nameof(EditedCount));
            }
        }
        public bool AllDeleted
        {
            get => GetAllMailsChecked(MailUpdate.SyncAction.Entfernen);
            set
            {
                SetAllMailsChecked(MailUpdate.SyncAction.Entfernen, value);
                Changed();
                Changed(nameof(DeletedCount));
            }
        }

        public IEnumerable<MailUpdate> MailList
        {
            get => _MailList;
            set
            {
                // Replacing the list refreshes the three counts. The All* flags are not raised
                // here.
                _MailList = value;
                Changed();
                Changed(nameof(AddedCount));
                Changed(nameof(EditedCount));
                Changed(nameof(DeletedCount));
            }
        }

        private void ResetMailList()
        {
            MailList = null;
        }

        public ICommand LoginCommand { get; private set; }
        /// <summary>
        /// An async void command handler: every failure, including a bad customer number, is caught
        /// and shown in a message box, and the busy overlay is cleared on both paths.
        /// </summary>
        private async void LoginAsync(object parameter)
        {
            SetBusy("Verbindung wird hergestellt...");

            try
            {
                Connector Clever = new Connector();
                await Clever.LoginAsync(int.Parse(Kundennr), Username, Passwort);
                Client = await Clever.GetClientAsync();

                // Logging in switches to the group panel. Resetting SelectedGroupId starts a
                // rebuild that lists all local addresses as additions; this runs before the group
                // list has been fetched.
                IsLoggedIn = true;
                GroupOpen = true;
                SetBusy("Empfängergruppen werden abgerufen...");
                SelectedGroupId = null;
                Groups = await Client.GetGroupListAsync();

                ClearBusy();
            }
            catch (Exception ex)
            {
                ClearBusy();
                Msg.Show("CleverReach-Schnittstelle", "Verbindungsfehler", ex.Message,
                    MsgButtons.OK, MsgIcons.Information, MsgResult.OK, ex);
            }
        }

        /// <summary>
        /// Fire-and-forget wrapper for the property setters, which cannot await. It shows errors
        /// instead of letting them escape.
        /// </summary>
        private async void StartMailCheckAsync()
        {
            SetBusy("E-Mail-Adressen werden abgerufen...");

            try
            {
                await CheckMailsAsync(true);
                ClearBusy();
            }
            catch (Exception ex)
            {
                ClearBusy();
                Msg.Show("CleverReach-Schnittstelle", "Fehler beim Datenabruf", ex.Message,
                    MsgButtons.OK, MsgIcons.Information, MsgResult.OK, ex);
            }
        }

        /// <summary>
        /// Rebuilds MailList. When ClearResult is true, old Result texts are dropped. When it is
        /// false, they are copied onto the new rows, which FinishAsync uses to keep the sync
        /// outcomes visible.
        /// </summary>
        private async Task CheckMailsAsync(bool ClearResult)
        {
            // The previous list is captured before ResetMailList clears it, so its Result texts
            // can still be copied over.
            IEnumerable<MailUpdate> LocalExistingMails = MailList;
            ResetMailList();
            if (SelectedGroupId is null)
            {
                // Without a group, every local receiver with a non-blank address becomes a
                // Hinzufügen row. Rows are checked by default and marked as pending.
                MailUpdate[] Updates = (ReceiverSource ?? Array.Empty<ICleverReachReceiver>()).Where(x => !string.IsNullOrWhiteSpace(x.EmailAddress))
                    .Select(x => new MailUpdate { Parent = this,
                        Action = MailUpdate.SyncAction.Hinzufügen,
                        Source = x,
                        Result = "Prüfung ausstehend" })
                    .ToArray();

                if (!ClearResult && LocalExistingMails.Any())
                    foreach (MailUpdate ListItem in Updates)
                        ListItem.Result = LocalExistingMails.Where(x => x.EMail == ListItem.EMail)
                            .Select(x => x.Result).FirstOrDefault();

                MailList = Updates;
            }
            else
            {
                // A working copy of the local receivers: each match with a remote receiver is
                // removed, and whatever is left becomes additions.
                List<ICleverReachReceiver> SourceMailList = ReceiverSource.Where(x => !string.IsNullOrWhiteSpace(x.EmailAddress)).ToList();
                List<MailUpdate> UpdateMailList = new List<MailUpdate>();

                // Pages of 1000 are fetched until a page comes back shorter. Example: 2350
                // receivers are read as 1000, 1000 and 350 on pages 0 to 2. Exactly 1000 costs one
                // extra empty page.
                int ActualPage = 0;
                const int MaxPageSize = 1000;
                int Count = 0;

                do
                {
                    IEnumerable<Receiver> Mails = await SelectedGroup.GetReceiverListAsync(
                        pagesize: MaxPageSize, page: ActualPage);
                    // The count is taken before filtering, so the paging decision uses the raw
                    // page size.
                    Count = Mails.Count();
                    // Only receivers with IsOwnSource are compared; all others are neither updated
                    // nor offered for removal.
                    Mails = Mails.Where(x => x.IsOwnSource).ToArray();
                    foreach (Receiver Item in Mails)
                    {
                        // Addresses match after trimming and ignoring case under the current
                        // culture; a null address on either side never matches.
                        ICleverReachReceiver SourceMail = SourceMailList.FirstOrDefault(x => x.EmailAddress?.Trim().Equals(Item.email?.Trim(), StringComparison.CurrentCultureIgnoreCase) ?? false);
                        if (SourceMail is not null)
                        {
                            bool Changed = false;
                            string UpdateResult = string.Empty;
                            // Attributes are compared in table order; the first difference sets
                            // the reason text and ends the loop.
                            foreach (CleverReachAttributeModel CurrentAttrib in Attributes.ToArray())
                            {
                                string ActualVal = CurrentAttrib.GetValue(SourceMail);

                                Dictionary<string, string> CompareAttribs = CurrentAttrib.Global ? Item.global_attributes : Item.attributes;

                                // An attribute missing on the remote side counts as a change only
                                // when the local value is non-empty.
                                if (!CompareAttribs.ContainsKey(CurrentAttrib.Name) &&
                                    !string.IsNullOrEmpty(ActualVal))
                                {
                                    UpdateResult = $"Attribut '{CurrentAttrib.Name}' nicht vorhanden.";
                                    Changed = true;
                                    break;
                                }
                                else if (CompareAttribs.ContainsKey(CurrentAttrib.Name))
                                {
                                    // Empty strings are turned into null on both sides and the
                                    // values are trimmed before comparing. So remote "" equals
                                    // local null, and remote " Berlin" equals "Berlin". The empty
                                    // remote entry is also overwritten with null in the receiver's
                                    // dictionary.
                                    if (CompareAttribs[CurrentAttrib.Name] == string.Empty)
                                        CompareAttribs[CurrentAttrib.Name] = default;
                                    if (ActualVal == string.Empty)
                                        ActualVal = default;

                                    if (CompareAttribs[CurrentAttrib.Name]?.Trim() != ActualVal?.Trim())
                                    {
                                        UpdateResult = $"Wert von '{CurrentAttrib.Name}' unterschiedlich.";
                                        Changed = true;
                                        break;
                                    }
                                }
                            }

                            // A matched receiver becomes a pre-checked Aktualisieren row when an
                            // attribute differs, and otherwise an unchecked Keine row.
                            UpdateMailList.Add(new MailUpdate { Parent = this,
                                Result = UpdateResult,
                                IsChecked = Changed,
                                Action = Changed ? MailUpdate.SyncAction.Aktualisieren : MailUpdate.SyncAction.Keine,
                                Source = SourceMail,
                                Empfänger = Item });

                            // Removes every local receiver with this address, so none of them is
                            // offered as an addition later.
                            SourceMailList.RemoveAll(x => x.EmailAddress?.Trim().Equals(Item.email?.Trim(), StringComparison.CurrentCultureIgnoreCase) ?? false);
                        }
                        else if (UpdateMailList.All(x => x.Empfänger.id.GetValueOrDefault() != Item.id.GetValueOrDefault()))
                        {
                            // A remote receiver with no local counterpart and not yet listed by id
                            // becomes an Entfernen row. It starts unchecked, so deletions must be
                            // chosen explicitly. Null ids compare as 0.
                            MailUpdate NewMailUpdate = new MailUpdate { Parent = this,
                                Action = MailUpdate.SyncAction.Entfernen,
                                Empfänger = Item,
                                IsChecked = false,
                                Result = "Adresse lokal nicht vorhanden" };
                            UpdateMailList.Add(NewMailUpdate);
                        }
                    }
                    ActualPage++;
                } while(Count == MaxPageSize);

                // Local receivers left unmatched become Hinzufügen rows, checked by default and
                // without a result text.
                MailUpdate[] AddMailList =
                    SourceMailList.Select(x => new MailUpdate { Parent = this,
                        Action = MailUpdate.SyncAction.Hinzufügen,
                        Source = x })
                    .ToArray();

                // Carries the old result texts over: remote-backed rows are matched by receiver
                // id, additions by the normalized EMail.
                if (!ClearResult && LocalExistingMails.Any())
                {
                    foreach (MailUpdate Item in UpdateMailList)
                        Item.Result = LocalExistingMails.Where(x => x.Empfänger?.id.HasValue is true &&
                            x.Empfänger.id.Value == Item.Empfänger.id.Value).Select(x => x.Result).FirstOrDefault();

                    foreach (MailUpdate Item in AddMailList)
                        Item.Result = LocalExistingMails.Where(x => x.EMail == Item.EMail)
                            .Select(x => x.Result).FirstOrDefault();
                }

                // Additions are placed after all rows built from the remote pages.
                UpdateMailList.AddRange(AddMailList);

                MailList = UpdateMailList;
            }
        }

        public ConditionCommand FinishCommand { get; private set; }
        /// <summary>
        /// Re-evaluates Finish's conditions; it is called whenever row check states change.
        /// </summary>
        internal void InformFinishCommand() => FinishCommand.CanExecuteHasChanged();
        /// <summary>
        /// Runs in this order: resolve or create the group, split the checked rows, read the
        /// attribute ids, then add, update, delete, and finally rebuild the list.
        /// </summary>
        private async void FinishAsync(object parameter)
        {
            SetBusy("Adressen werden synchronisiert...");

            try
            {
                Group group;
                // If a new group has to be created, it is added to Groups and its id is stored
                // directly, so no background mail check is started.
                if (SelectedGroupId.HasValue)
                    group = Groups.FirstOrDefault(x => x.id == SelectedGroupId.Value);
                else
                {
                    group = await Client.AddGroupAsync(GroupName);
                    // The group list is replaced by a new array that includes the created group,
                    // so the notification fires and the GroupName getter can find it.
                    Groups = (Groups ?? Enumerable.Empty<Group>()).Append(group).ToArray();
                    _GroupId = group.id;
                }

                MailUpdate[] AddMails = MailList.Where(x => x.IsChecked &&
                    (x.Action == MailUpdate.SyncAction.Hinzufügen ||
                    (x.Action == MailUpdate.SyncAction.Aktualisieren && x.Empfänger.email != x.Source.EmailAddress))).ToArray();

                MailUpdate[] UpdateMails = MailList.Where(x => x.IsChecked &&
                    x.Action == MailUpdate.SyncAction.Aktualisieren && x.Empfänger.email == x.Source.EmailAddress).ToArray();

                MailUpdate[] DeleteMails = MailList.Where(x => x.IsChecked &&
                    (x.Action == MailUpdate.SyncAction.Entfernen ||
                    (x.Action == MailUpdate.SyncAction.Aktualisieren && x.Empfänger.email != x.Source.EmailAddress))).ToArray();

                IEnumerable<cleverReach.Model.Attribute> global_Attribs = await Client.GetAttributesAsync();
                IEnumerable<cleverReach.Model.Attribute> group_Attribs = await group.GetAttributesAsync();

                // Looks up each table entry's remote id by name, in the global list or the group's
                // list. A name that is not found yields no positive id and is skipped in the
                // update loop.
                IEnumerable<AttribID> AttribIds = Attributes.Select(x => new AttribID { ID = x.Global ? global_Attribs.Where(y => y.name == x.Name).Select(y => y.id).FirstOrDefault() : group_Attribs.Where(y => y.name == x.Name).Select(y => y.id).FirstOrDefault(), Attrib = x }); // Zuordnung der CleverReach-ID zu jedem Attribut
                AttribIds = AttribIds.Where(x => x.ID.HasValue || x.ID.HasValue == false).ToArray();

                // New receivers get their attribute values from the local source by reflection,
                // plus a fixed source tag and the current local time as registration time.
                if (AddMails.Any())
                    foreach (AddResult Result in (await group.AddReceiverRangeAsync(AddMails.Select(x => cleverReach.Model.Receiver.Create // E-Mail-Adressen zur Empfängerliste hinzufügen
                    (
                        email: x.EMail,
                        source: "Priletra.life",
                        attributes: Attributes.Where(y => !y.Global).Select(y => y).ToDictionary(y => y.Name, y => y.GetValue(x.Source)),
                        global_attributes: Attributes.Where(y => y.Global).Select(y => y).ToDictionary(y => y.Name, y => y.GetValue(x.Source)),
                        registered: DateTime.Now
                    )).ToArray())))
                    {
                        // Each add result is matched back to its row by e-mail. The returned
                        // receiver replaces Empfänger, and its status becomes the row's Result.
                        MailUpdate Mail = AddMails.FirstOrDefault(x => x.EMail == Result.Receiver.email); // Zum Ergebnis passende Empfängeradresse herausfinden
                        Mail.Empfänger = Result.Receiver;
                        Mail.Result = Result.Status;
                    }

                if (UpdateMails.Any())
                    foreach (MailUpdate Mail in UpdateMails)
                    {
                        System.Text.StringBuilder EditLog = new System.Text.StringBuilder();
                        // Writes only attributes with a positive id and a non-empty local value,
                        // and only when the remote value is missing or differs exactly, without
                        // trimming. Each write adds an OK or Fehler line to the log.
                        foreach (AttribID Attribut in AttribIds.Where(x => x.ID.GetValueOrDefault(0) > 0))
                        {
                            string value = Attribut.Attrib.GetValue(Mail.Source);
                            if (!string.IsNullOrEmpty(value))
                                if (Attribut.Attrib.Global && (!Mail.Empfänger.global_attributes.ContainsKey(Attribut.Attrib.Name) || Mail.Empfänger.global_attributes[Attribut.Attrib.Name] != value) ||
                                    !Attribut.Attrib.Global && (!Mail.Empfänger.attributes.ContainsKey(Attribut.Attrib.Name) || Mail.Empfänger.attributes[Attribut.Attrib.Name] != value))
                                    if (await Mail.Empfänger.SetAttributByIDAsync(Attribut.ID.Value, value)) // Variablen aktualisieren
                                        EditLog.Append($"Attribut {Attribut.Attrib.Name} = {value} - OK" + Environment.NewLine);
                                    else
                                        EditLog.Append($"Attribut {Attribut.Attrib.Name} = {value} - Fehler" + Environment.NewLine);
                        }

                        // Trailing newline characters are removed; the text is empty when nothing
                        // was written.
                        Mail.Result = EditLog.ToString().TrimEnd(Environment.NewLine.ToCharArray());
                    }

                if (DeleteMails.Any())
                {
                    // Only rows whose remote receiver has an id are sent for deletion.
                    var DeleteResults = (await group.DeleteRangeReceiverAsync(
                        (IEnumerable<int>)DeleteMails.Where(x => x.Empfänger.id.HasValue)
                        .Select(x => x.Empfänger.id.Value))).ToArray();

                    // Results are paired with rows by position, up to the shorter of the two
                    // lengths. A re-added Aktualisieren row keeps its add status and gets the
                    // delete result appended on a new line.
                    for (int i = 0, iEnd = Math.Min(DeleteMails.Length, DeleteResults.Count()) - 1; i <= iEnd; i++)
                        if (DeleteMails[i].Action == MailUpdate.SyncAction.Aktualisieren)
                            DeleteMails[i].Result += Environment.NewLine + DeleteResults.ElementAtOrDefault(i);
                        else
                            DeleteMails[i].Result = DeleteResults.ElementAtOrDefault(i);
                }

                // Rebuilds the list without clearing results, so the outcomes written above remain
                // visible.
                await CheckMailsAsync(false);
                ClearBusy();
            }
            catch (Exception ex)
            {
                ClearBusy();
                Msg.Show("CleverReach-Schnittstelle", "Fehler beim Synchronisieren", ex.Message,
                    MsgButtons.OK, MsgIcons.Information, MsgResult.OK, ex);
            }
        }

        protected override bool ChangeTrackingEnabled { get => false; }

        public List<object> SelectedZuständigkeiten
        {
            // Stored through the base class's GetValue/SetValue under the property name, not in a
            // field.
            get => GetValue<List<object>>();
            set => SetValue(value);
        }

        public data.EntityClasses.Zustaendigkeiten[] Zuständigkeiten
        {
            get => GetValue<data.EntityClasses.Zustaendigkeiten[]>();
            set => SetValue(value);
        }

        /// <summary>
        /// Loads the non-deleted contract Zuständigkeiten of the current client without tracking.
        /// It preselects those whose InternArt equals one of the given kinds as an int; with no
        /// kinds given, nothing is selected.
        /// </summary>
        public async Task PrepareSettingsAsync(params Zuständigkeitsarten[] zuständigkeitsarten)
        {
            await using data.QlDataContext db = ConnectionManager.NewDataContext();

            Zuständigkeiten = await db.Zustaendigkeiten.AsNoTracking().Where
                (x => x.TechDaten.Geloescht == false && x.MandantID == IdentityManager.ClientId && x.IstVertragZust)
                .ToArrayAsync();
            int[] arten = zuständigkeitsarten.Cast<int>().ToArray();
            SelectedZuständigkeiten = Zuständigkeiten
                .Where(x => arten.Contains(x.InternArt.Value))
                .OfType<object>()
                .ToList();
        }

        /// <summary>
        /// One row of the comparison: a local source, a remote receiver, or both, with the action
        /// to take, a check box and a result text.
        /// </summary>
        public class MailUpdate : ViewModelBase
        {
            /// <summary>
            /// Must be set before IsChecked changes while ChangeParent is true, because the setter
            /// notifies it; the initializers in CheckMailsAsync assign it first.
            /// </summary>
            public CleverReachViewModel<T> Parent;
            private string _Result;
            public bool ChangeParent = true;
            /// <summary>
            /// Rows start checked, so Entfernen and Keine rows are unchecked explicitly where they
            /// are built.
            /// </summary>
            private bool _IsChecked = true;

            public SyncAction Action { get; set; }

            public bool IsChecked
            {
                get => _IsChecked;
                set
                {
                    _IsChecked = value;
                    Changed();
                    if (ChangeParent)
                    {
                        Parent.Changed(nameof(AllAdded));
                        Parent.Changed(nameof(AllEdited));
                        Parent.Changed(nameof(AllDeleted));
                        Parent.Changed(nameof(AddedCount));
                        Parent.Changed(nameof(EditedCount));
                        Parent.Changed(nameof(DeletedCount));
                        Parent.InformFinishCommand();
                    }
                }
            }

            public string EMail
            {
                get => (Source?.EmailAddress ?? Empfänger.email).Trim().ToLower();
            }

            public ICleverReachReceiver Source { get; set; }

            public Receiver Empfänger { get; set; }

            public string Result
            {
                get => _Result;
                set
                {
                    _Result = value;
                    Changed();
                }
            }

            protected override bool ChangeTrackingEnabled { get => false; }

            public Dictionary<cleverReach.Model.Attribute, string> Attributes { get; set; } = new Dictionary<cleverReach.Model.Attribute, string>();

            /// <summary>
            /// Keine rows are never picked by FinishAsync; the other three values decide which
            /// remote call a checked row goes into.
            /// </summary>
            public enum SyncAction
            {
                Keine = 0,
                Hinzufügen = 1,
                Aktualisieren = 2,
                Entfernen = 3,
            }
        }

        public class CleverReachAttributeModel
        {
            public string Name;
            public string Path;
            public bool Global;

            /// <summary>
            /// Reads the property named Path from the runtime type of source. A null path or a null
            /// source returns source itself.
            /// </summary>
            public object GetValue(object source, string Path)
            {
                if (Path is not null && source is not null)
                    return source.GetType().GetProperty(Path).GetValue(source);
                return source;
            }

            /// <summary>
            /// Converts the property value to text; a null property value gives null.
            /// </summary>
            public string GetValue(ICleverReachReceiver source) => GetValue((object)source, Path)?.ToString();
        }

        /// <summary>
        /// Pairs a table entry with the remote attribute id that FinishAsync uses to write its
        /// value.
        /// </summary>
        private class AttribID
        {
            public int? ID;
            public CleverReachAttributeModel Attrib;
        }
    }
}
