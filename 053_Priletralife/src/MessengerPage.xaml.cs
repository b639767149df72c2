/*
 * Runs the internal mailbox page: it loads the mailboxes for the current or substitute user, and
 * routed commands create, answer, forward, mark, delete, archive and restore messages. Each
 * command has a CanExecute handler that checks load state and the type and flags of the selected
 * message. Loading uses the base page's async pipeline. LoadDataAsyncBegin remembers the open box
 * type and message ID, LoadDataAsync hands the chosen user to the view model, and
 * LoadDataAsyncComplete restores the selection or opens an editor for preset recipients. Delete,
 * archive and restore all go through MoveMessages, which moves messages between box view models
 * and picks the next selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Raldero.Components.Dialogs;
using Raldero.connect.core.Identity;
using Raldero.Types.Enums;
using Priletra.Navigator;
using Priletra.life.Resources;
using Priletra.life.Managers.Permissions;

namespace Priletra.life
{
    public partial class MessengerPage : Priletra.life.BasePage {

         /// <summary>
         /// Shared routed commands handled by the Executed/CanExecute pairs below.
         /// ActivateActionMenu adds them to the page menu, some more than once with a string
         /// parameter that picks a variant.
         /// </summary>
         public static RoutedCommand NewMessageCommand = new RoutedCommand("#Mail_NEW", typeof(MessengerPage));
         public static RoutedCommand AnswerMessageCommand = new RoutedCommand("#Mail_REPLY", typeof(MessengerPage));
         public static RoutedCommand RelayMessageCommand = new RoutedCommand("#Mail_RELAY", typeof(MessengerPage));
         public static RoutedCommand UnReadMessageCommand = new RoutedCommand("#Mail_UNREAD", typeof(MessengerPage));
         public static RoutedCommand UnDelEntryCommand = new RoutedCommand("#Mail_UNDELETE", typeof(MessengerPage));
         public static RoutedCommand DelEntryCommand = new RoutedCommand("#Mail_DELETE", typeof(MessengerPage));
         public static RoutedCommand DelUserCommand = new RoutedCommand("#Mail_DELUSER", typeof(MessengerPage));
         public static RoutedCommand ArchiveEntryCommand = new RoutedCommand("#Mail_ARCHIVE", typeof(MessengerPage));
         public static RoutedCommand DeArchiveEntryCommand = new RoutedCommand("#Mail_DEARCHIVE", typeof(MessengerPage));


         /// <summary>
         /// Taken from the "ViewModel" resource by both constructors; every handler below assumes
         /// it is set.
         /// </summary>
         private readonly Priletra.life.MessengerPageViewModel ViewModel;
         /// <summary>
         /// Recipient IDs for a new message to open once loading completes; LoadDataAsyncComplete
         /// consumes them and sets this back to null.
         /// </summary>
         private IEnumerable<int> UserIds;
         /// <summary>
         /// Saved by LoadDataAsyncBegin and reset by LoadDataAsyncComplete, so a reload returns to
         /// the same box type and message.
         /// </summary>
         private PostfachType? lastOpenedBox = null;
         private int? lastOpenedMailID;

         private static int EingangsUserId;
         private static TreeNode EingangsPfad;
         private static int NewMailTypeId;
         private static int UnreadMailTypeId;
         public static int LastRet;

         /// <summary>
         /// Hooks Loaded/Unloaded so view-model events are registered only while the page is in the
         /// visual tree.
         /// </summary>
         public MessengerPage() {
             InitializeComponent();

             Loaded += MessengerPage_Loaded;
             Unloaded += MessengerPage_Unloaded;

             ViewModel = (MessengerPageViewModel)FindResource("ViewModel");
             // The delegate looks up the editor each time it runs, and does nothing when no edit
             // view is currently shown.
             ViewModel.UpdateInhalt = () => {
                 Editor?.UpdateInhalt();
             };

             // Removed again in Clear, so a cleared page no longer reacts to substitute list
             // changes.
             RightsGuard.SubstitutionUserListChanged += SubstitutionUserListChanged;
         }

         /// <summary>
         /// The page has no responsibility restriction, whatever arguments are passed.
         /// </summary>
         public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard) {
             return PageRightZuständigkeitart.Keine;
         }

         public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) {
             return PageRightZuständigkeitart.Keine;
         }

         /// <summary>
         /// A change in the substitute users triggers a forced refresh through the base page, which
         /// reruns the load pipeline.
         /// </summary>
         private void SubstitutionUserListChanged(object sender, EventArgs e) {
             RefreshData(null, true);
         }

         protected override void Clear() {
             RightsGuard.SubstitutionUserListChanged -= SubstitutionUserListChanged;

             base.Clear();
         }

         /// <summary>
         /// Stores the recipients so LoadDataAsyncComplete opens a new message addressed to them.
         /// </summary>
         public MessengerPage(IEnumerable<int> UserIds) {
             InitializeComponent();

             ViewModel = (MessengerPageViewModel)FindResource("ViewModel");
             ViewModel.UpdateInhalt = () => {
                 Editor?.UpdateInhalt();
             };

             this.UserIds = UserIds;
         }

         /// <summary>
         /// Searches for the edit view, but returns inside the loop on the first child, so it
         /// follows only the first child at each level. For children [A, B] it descends into A and
         /// never looks at B. Reaching a MessageView stops the search with null, and an element
         /// with no children also yields null.
         /// </summary>
         private MessageEditView FindEditor(DependencyObject Element) {
             for(int i = 0; i <= VisualTreeHelper.GetChildrenCount(Element) - 1; i++) {
                 DependencyObject o = VisualTreeHelper.GetChild(Element, i);
                 if(o is MessageEditView)
                     return (MessageEditView)o;
                 if(o is MessageView)
                     return null;
                 return FindEditor(o);
             }

             return null;
         }

         /// <summary>
         /// Evaluated on every access, so it reflects whatever view ContentView currently holds.
         /// </summary>
         private MessageEditView Editor => FindEditor(ContentView);

         /// <summary>
         /// The first parameter must be an IEnumerable&lt;int&gt; or null, or the cast throws. If
         /// UserIds was already set and Params is empty, FirstOrDefault yields null, which clears
         /// the preset recipients.
         /// </summary>
         public override void NavigatedTo(object[] Params) {
             if(UserIds != null || Params.Any()) {
                 UserIds = (IEnumerable<int>)Params.FirstOrDefault();
                 Init = true;
             }
         }

         /// <summary>
         /// Fixed texts; the setters ignore assigned values.
         /// </summary>
         public override string RightsTitle {
             get => "Postfach";
             set { }
         }
         public override string RightsDescription {
             get => "Dieser Programmbereich dient dem internen Nachrichtenaustausch";
             set { }
         }

         /// <summary>
         /// An int parameter starts a message addressed to that single user; any other parameter
         /// starts an empty new message.
         /// </summary>
         private void NewMessageCommandExecuted(object sender, ExecutedRoutedEventArgs e) {
             if(e.Parameter is int UserID)
                 ViewModel.SelectedMessage = new EditMessageViewModel(ViewModel, new[] { UserID });
             else
                 ViewModel.SelectedMessage = new EditMessageViewModel(ViewModel, EditMessageViewModel.NewMessageModes.NewAsEmpty);
         }

         /// <summary>
         /// A selected message with ID 0 blocks the command, while no selection counts as -1 and
         /// allows it. With a parameter such as a user ID, a read-only message must be selected.
         /// </summary>
         private void NewMessageCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) {
             e.CanExecute = IsLoadedComplete && ViewModel != null && (ViewModel.SelectedMessage?.ID ?? -1) != 0 &&
                            (e.Parameter == null || ViewModel.SelectedMessage is ReadOnlyMessageViewModel);
         }

         /// <summary>
         /// Only the string "All" selects answer-to-all; null, an int, "Sender" or any other value
         /// produce a plain answer.
         /// </summary>
         private void AnswerMessageCommandExecuted(object sender, ExecutedRoutedEventArgs e) {
             bool SenderAndAll = e.Parameter?.ToString() == "All";

             ViewModel.SelectedMessage = new EditMessageViewModel(ViewModel, 
                 e.Parameter == null || e.Parameter is int || !SenderAndAll
                     ? EditMessageViewModel.NewMessageModes.NewAsAnswer
                     : EditMessageViewModel.NewMessageModes.NewAsAnswerAll);

         }

         private void AnswerMessageCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) {
            // Answering is disabled for multi-selection or before loading has finished.
            if (ViewModel.SelectedMessages.Count>1 || !IsLoadedComplete)
            {
                e.CanExecute = false;
                return;
            }

            bool SenderAndAll = e.Parameter?.ToString() == "All";
             bool Sender = e.Parameter?.ToString() == "Sender";
             bool SelectedUser = e.Parameter?.ToString() == "SenderAll";

             // Without an int parameter, the selection must be a read-only message that is neither
             // deleted nor archived. With an int parameter, that ID must equal the sender's ID.
             e.CanExecute = (!(e.Parameter is int) && ViewModel?.SelectedMessage?.IstGelöscht != true &&
                                                ViewModel?.SelectedMessage?.IstArchiviert != true &&
                                                ViewModel?.SelectedMessage is ReadOnlyMessageViewModel) ||
                            e.Parameter is int UserID && ViewModel?.SelectedMessage is ReadOnlyMessageViewModel &&
                            ViewModel.SelectedMessage.Sender.ID == UserID;
             // Narrows by recipient count: "All"/"SenderAll" need more than one recipient and
             // "Sender" exactly one. For example, with three recipients "Antworten" is disabled
             // and "Allen antworten" enabled. A null recipient list compares as false.
             if(e.CanExecute)
             {
             if(SenderAndAll || SelectedUser)
                 e.CanExecute = ViewModel?.SelectedMessage?.Empfänger.Count > 1;
             else if(Sender)
                 e.CanExecute = ViewModel?.SelectedMessage?.Empfänger.Count == 1;
             }
         }

         private void RelayMessageCommandExecuted(object sender, ExecutedRoutedEventArgs e) {
             ViewModel.SelectedMessage = new EditMessageViewModel(ViewModel, EditMessageViewModel.NewMessageModes.NewAsRelay);
         }

         /// <summary>
         /// Forwarding requires exactly one selected read-only message that is neither deleted nor
         /// archived.
         /// </summary>
         private void RelayMessageCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) {
             e.CanExecute = IsLoadedComplete && ViewModel?.SelectedMessage?.IstGelöscht != true &&
                            ViewModel?.SelectedMessage?.IstArchiviert != true &&
                            ViewModel.SelectedMessage is ReadOnlyMessageViewModel &&
                            ViewModel.SelectedMessages.Count == 1;
         }


         /// <summary>
         /// Applies to every selected message; parameters other than "Unread" or "Read" do nothing.
         /// </summary>
         private void UnReadMessageCommandExecuted(object sender, ExecutedRoutedEventArgs e) {
             bool UnRead = e.Parameter.ToString() == "Unread";
             bool Read = e.Parameter.ToString() == "Read";

             if(UnRead) {
                 foreach(InternMessageViewModel IMVM in ViewModel.SelectedMessages)
                     IMVM.SetUngelesen();
             }
             else if(Read) {
                 foreach(InternMessageViewModel IMVM in ViewModel.SelectedMessages)
                     IMVM.SetGelesen();
             }

         }

         /// <summary>
         /// The state is judged only on the focused SelectedMessage, not on the whole
         /// multi-selection. "Unread" is enabled when it is read, "Read" when it is unread.
         /// </summary>
         private void UnReadMessageCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) {
             bool UnRead = e.Parameter.ToString() == "Unread";
             bool Read = e.Parameter.ToString() == "Read";

             InternMessageViewModel SelectedMessage = ViewModel?.SelectedMessage;
             if(SelectedMessage != null && IsLoadedComplete) {
                 e.CanExecute =
                     (!SelectedMessage.IstGelöscht && !SelectedMessage.IstArchiviert) &&
                     ((SelectedMessage.Gelesen && UnRead) || (!SelectedMessage.Gelesen && Read)) &&
                     ViewModel.SelectedMessage is ReadOnlyMessageViewModel;
             }
             else e.CanExecute = false;
         }

         /// <summary>
         /// The next selection is chosen before the action and removal run, because the item's grid
         /// row still exists at that point. A null target box only removes the messages from the
         /// current box.
         /// </summary>
         private void MoveMessages(InternMessageViewModel[] oldElements,
             MailBoxViewModel TargetMailBox,
             Action<InternMessageViewModel> action) {
             if (oldElements.Length==1)
             {
                 var item = oldElements.Single();
                 object nextItem = null;

                 // A negative handle means the item is not in the grid, so the fallback below is
                 // used.
                 int handl = tableView.Grid.FindRow(item);
                 if(handl >= 0) {

                     int oldPos = tableView.Grid.GetRowVisibleIndexByHandle(handl);

                     if(oldPos >= 0) {
                         // Prefers the row after the item, else the row before it. For example,
                         // with five visible rows (0–4) and the item at 4, index 5 gives a
                         // negative handle, so row 3 is taken.
                         int newPos = tableView.Grid.GetRowHandleByVisibleIndex(oldPos + 1);
                         if(newPos < 0 && oldPos > 0)
                             newPos = tableView.Grid.GetRowHandleByVisibleIndex(oldPos - 1);

                         if(newPos >= 0) {
                             nextItem = tableView.Grid.GetRow(newPos);
                         }
                     }
                 }

                 // With no neighbour found, the first visible row is used.
                 if(nextItem == null) {
                     int handl0 = tableView.Grid.GetRowHandleByVisibleIndex(0);
                     if(handl0 >= 0) {
                         nextItem = tableView.Grid.GetRow(handl0);
                     }
                 }

                 action(item);
                 ViewModel.SelectedMailBox.RemoveMessages(oldElements);
                 TargetMailBox?.AddMessages(oldElements);
                 ViewModel.SelectedMessage = (InternMessageViewModel)nextItem;
             }
             else
             {
                 // With several messages the grid neighbours are not computed; after moving, the
                 // selection resets to the first message left in the current box.
                 foreach(var item in oldElements)
                 {
                     action(item);
                 }
                 ViewModel.SelectedMailBox.RemoveMessages(oldElements);
                 TargetMailBox?.AddMessages(oldElements);
                 ViewModel.SelectedMessages.Clear();
                 ViewModel.SelectedMessage = ViewModel.SelectedMailBox.Messages.FirstOrDefault();
             }
         }

         private void UnDelEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e) {
             // The target is the first regular box whose path IDs contain the focused message's
             // MailBoxPfadID. That one path is used for all selected messages, and the target may
             // be null.
             MoveMessages(ViewModel.SelectedMessages.ToArray(), ViewModel.MailBoxes.FirstOrDefault(
                     x => x.MailBoxType != PostfachType.Archiv &&
                          x.MailBoxType != PostfachType.Gelöscht &&
                          x.MailBoxPfadIDs.Contains(ViewModel.SelectedMessage.MailBoxPfadID)),
                 x => x.UnDelete());
         }

         private void UnDelEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) {
             // A missing selection counts as not deleted, so the command is disabled.
             e.CanExecute = IsLoadedComplete && (ViewModel?.SelectedMessage?.IstGelöscht ?? false);
         }

         private void DelEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e) {
             MoveMessages(ViewModel.SelectedMessages.ToArray(), ViewModel.MailBoxes.FirstOrDefault(x => x.MailBoxType == PostfachType.Gelöscht),
                 x => x.Delete());
         }

         /// <summary>
         /// The XOR makes "DELNEW" the opposite case. For ID 0 with "DELNEW" the result is false ^
         /// true = true; for ID 5 with "DELNEW" it is true ^ true = false; with no selection and no
         /// parameter it is true ^ false = true.
         /// </summary>
         private void DelEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) {
             e.CanExecute = IsLoadedComplete && ViewModel?.SelectedMessage?.IstGelöscht != true &&
                            ViewModel?.SelectedMessage?.IstArchiviert != true &&
                            ((ViewModel.SelectedMessage?.ID ?? -1) != 0 ^
                            (e.Parameter as string == "DELNEW"));
         }

         private void DelUserCommandExecuted(object sender, ExecutedRoutedEventArgs e) {
             // The parameter holds the recipient list (Empfänger or Cc) first and the entry to
             // remove second. The list is found by reference comparison and replaced by a new
             // list, so the property setter runs. Except also drops duplicate entries.
             object[] p = ((IEnumerable)e.Parameter).OfType<object>().ToArray();
             var o = p[0];
             var del = p[1];

             if(ViewModel.SelectedMessage.Empfänger == o) {
                 ViewModel.SelectedMessage.Empfänger = ViewModel.SelectedMessage.Empfänger.Except(new[] { del }).ToList();
             }
             else if(ViewModel.SelectedMessage.Cc == o) {
                 ViewModel.SelectedMessage.Cc = ViewModel.SelectedMessage.Cc.Except(new[] { del }).ToList();
             }
         }

         private void DelUserCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) {
             // Enabled only while an edit message is selected and the parameter has at least two
             // elements, which DelUserCommandExecuted indexes.
             e.CanExecute = IsLoadedComplete && ViewModel?.SelectedMessage is EditMessageViewModel && (e.Parameter as IEnumerable)?.OfType<object>().Count() >= 2;
         }

         private void ArchiveEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e) {

             // Archived messages move to the archive box, which is null if the view model has
             // none.
             MoveMessages(ViewModel.SelectedMessages.ToArray(), ViewModel.MailBoxes.FirstOrDefault(x => x.MailBoxType == PostfachType.Archiv),
                 x => x.Archive());
         }

         /// <summary>
         /// Only a read-only message that is neither archived nor deleted can be archived.
         /// </summary>
         private void ArchiveEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) {
             e.CanExecute = IsLoadedComplete && ViewModel?.SelectedMessage?.IstArchiviert != true &&
                            ViewModel?.SelectedMessage?.IstGelöscht != true && ViewModel.SelectedMessage is ReadOnlyMessageViewModel;
         }

         private void DeArchiveEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e) {
             // The target is chosen the same way as for restoring deleted messages, via the
             // focused message's path ID.
             MoveMessages(ViewModel.SelectedMessages.ToArray(), ViewModel.MailBoxes.FirstOrDefault(
                     x => x.MailBoxType != PostfachType.Archiv &&
                          x.MailBoxType != PostfachType.Gelöscht &&
                          x.MailBoxPfadIDs.Contains(ViewModel.SelectedMessage.MailBoxPfadID)),
                 x => x.DeArchive());
         }

         private void DeArchiveEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) {
             e.CanExecute = IsLoadedComplete && (ViewModel?.SelectedMessage?.IstArchiviert ?? false);
         }

         /// <summary>
         /// The string parameters "Sender", "All" and "Unread" match the values the command
         /// handlers test; "Read" has no menu entry here.
         /// </summary>
         protected override void ActivateActionMenu() {
             AddMenuItem(CloseAndSaveActionMenu, "Schließen", BasePageCore.Icons.close, false);
             AddMenuItem(NewMessageCommand, "Neue Nachricht erstellen", "mail-back-add-small", true);
             AddMenuItem(AnswerMessageCommand, "Sender", "Antworten", "symbol-reply-small");
             AddMenuItem(AnswerMessageCommand, "All", "Allen antworten", "symbol-reply-all-small");
             AddMenuItem(RelayMessageCommand, "Weiterleiten", "symbol-forward-small");
             AddMenuItem(UnReadMessageCommand, "Unread", "Als ungelesen markieren", "mail-back-small", true);
             AddMenuItem(ArchiveEntryCommand, "Nachricht archivieren", "archive-mail-filled-small");
             AddMenuItem(DeArchiveEntryCommand, "Archivierung aufheben", "archive-mail-refresh-small");
             AddMenuItem(DelEntryCommand, "Nachricht löschen", "trash", true);
             AddMenuItem(UnDelEntryCommand, "Nachricht wiederherstellen", "trash-refresh");
         }



         /// <summary>
         /// Returning true lets the load continue; the saved box type and message ID are restored
         /// in LoadDataAsyncComplete.
         /// </summary>
         protected override bool LoadDataAsyncBegin(object Argument) {
             ViewModel.SetBusy("Postfächer werden abgerufen...");

             lastOpenedBox = ViewModel.SelectedMailBox?.MailBoxType;
             lastOpenedMailID = ViewModel.SelectedMessage?.ID;

             return true;
         }

         protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close) {
             // ?? binds tighter than ?:, so the rights manager's user is used only when
             // VertretungPostfach is true; otherwise the current user is used.
             QlUser user = MainModule.GetRightsManager()?.VertretungPostfach ?? false ? MainModule.GetRightsManager().User : MainModule.ActUser;
             if(user?.UserId is not null) {
                 string _fullName = user.FullName ?? user.UserName;
                 string _userName = $"{user.Firstname} {user.Lastname}";

                 ViewModel.SetUser((int)user.UserId, _fullName, _userName);
             }
             else {
                 // Without a user ID the page closes and the load reports false.
                 ClosePage(true);
                 return false;
             }


             // No data is handed to LoadDataAsyncComplete; the view model keeps the loaded state.
             return null;
         }

         protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData,
             int PercentageLoaded) {

         }

         protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData,
             Exception Exception, bool Canceled) {
             // On Retry, busy is resumed and false is returned. On Cancel, the code falls through
             // and returns true.
             if(Exception != null) {
                 ViewModel.ClearBusy();
                 MsgResult ret = Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Cancel, Exception);
                 if(ret == MsgResult.Retry) {
                     ViewModel.ResumeBusy();
                     return false;
                 }
             }
             else {
                 // With no box selected, a box of the remembered type is chosen, else the first
                 // box.
                 if(ViewModel.SelectedMailBox == null) {
                     if(lastOpenedBox != null) {
                         ViewModel.SelectedMailBox =
                             ViewModel.MailBoxes.FirstOrDefault(x => x.MailBoxType == lastOpenedBox.Value);
                     }

                     ViewModel.SelectedMailBox ??= ViewModel.MailBoxes.FirstOrDefault();
                 }
                 else {
                     // When the selected box's type differs from the remembered one, a box of the
                     // remembered type is chosen; DefaultIfEmpty keeps the current box if none
                     // matches.
                     if(lastOpenedBox != null && ViewModel.SelectedMailBox.MailBoxType !=
                                              lastOpenedBox.Value) {
                         ViewModel.SelectedMailBox =
                             ViewModel.MailBoxes.Where(x => x.MailBoxType == lastOpenedBox.Value).DefaultIfEmpty(ViewModel.SelectedMailBox).FirstOrDefault();
                     }


                     // MailBoxSelected is called only in this branch, for an already selected box.
                     ViewModel.SelectedMailBox?.MailBoxSelected();
                 }

                 // Preset recipients take precedence over restoring the last message and are
                 // cleared, so later reloads do not open another editor.
                 if(UserIds != null) {
                     ViewModel.SelectedMessage = new EditMessageViewModel(ViewModel, UserIds);
                     UserIds = null;
                 }
                 else if(lastOpenedMailID != null) {
                     ViewModel.SelectedMailBox?.SelectMessageByID((int)lastOpenedMailID);
                 }

                 lastOpenedBox = null;
                 lastOpenedMailID = null;

                 ViewModel.ClearBusy();
             }

             return true;
         }

         public override void Print(bool Preview, bool Design) {

         }

         /// <summary>
         /// With Cancel set, nothing is saved and true is returned.
         /// </summary>
         protected override bool SaveData(bool Cancel, bool Closing = false) {
             try {
                 if(!Cancel) {
                     ViewModel.SelectedMessage?.Save(true);
                 }

                 return true;
             }
             catch(Exception ex) {
                 // After a save error, OK still reports success so the caller proceeds, while
                 // Cancel returns false.
                 if(Msg.Show(Strings.TopError, "Fehler beim Speichern", "Die Daten konnten nicht gespeichert werden. Dies kann u.a. vorkommen, wenn Ihre Netzwerkverbindung instabil ist.",
                        MsgButtons.OKCancel, MsgIcons.Error, MsgResult.Cancel, ex) == MsgResult.OK) {
                     return true;
                 }

                 return false;
             }
         }

         /// <summary>
         /// Registration and unregistration are paired on Loaded/Unloaded.
         /// </summary>
         private void MessengerPage_Loaded(object sender, RoutedEventArgs e) {
             ViewModel.RegisterEvents();
         }

         private void MessengerPage_Unloaded(object sender, RoutedEventArgs e) {
             ViewModel.UnregisterEvents();
         }

     }
}
