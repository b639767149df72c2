/*
 * Shows one mailbox of a user as a view model. The constructor reads the mailbox kind's enum
 * attributes to get the caption, the description and the directory path templates, and SetUser
 * turns those templates into tree directories. MailBoxSelected, LoadMessages and the load-next
 * command then page messages in from the database in the background. Messages are held twice: in
 * load order in _LoadedMessages, and sorted by Datum descending in _Messages, which the UI binds
 * to. MinID and MaxID track the loaded ID range, and selection is coordinated with the parent page
 * through LastSelectedID and its IgnoreSelectionChange flag.
 */
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using DevExpress.Mvvm;
using seltania.controlsWPF;
using Raldero.Components.Threading;
using Priletra.Navigator;
using Raldero.Components.UI;
using Priletra.life.data;
using Priletra.life.Components.PostfachHelper;
using Priletra.life.Enumerations;
using System;
using System.Collections.Generic;
using Priletra.life.Collections;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel.DataAnnotations;
using Raldero.Components.Dialogs;

namespace Priletra.life
{
    public class MailBoxViewModel : ViewModelBase
    {
        private readonly MessengerPageViewModel Parent;
        private readonly PostfachAttribute PostfachData;

        #region Felder
        /// <summary>
        /// SetUser assigns this only when the mailbox resolves to exactly one path.
        /// </summary>
        internal TreeNode MailBoxMainDir; //Nur Hauptverzeichnis, kann null sein
        /// <summary>
        /// These are the IDs of the directories resolved in SetUser, handed to
        /// LoadPostfachMessage.Load as the directory set to read from.
        /// </summary>
        internal int[] MailBoxPfadIDs; // Alle relevanten MailBox-Pfade, auch die Unterverzeichnisse
        #endregion

        #region Öffentliche Eigenschaften

        #region Caption (String) - SQL und Anzeige ist Immer lese
        private string _Caption;

        public string Caption
        {
            get { return _Caption; }
            set
            {
                _Caption = value;
                Changed("Caption");
            }
        }
        #endregion

        #region Description (String) - SQL und Anzeige ist Immer lese
        private string _Description;

        public string Description
        {
            get { return _Description; }
            set
            {
                _Description = value;
                Changed("Description");
            }
        }
        #endregion

        #region MailBoxType (PostfachType) - SQL und Anzeige ist Immer lese

        private PostfachType _MailBoxType;

        public PostfachType MailBoxType
        {
            get { return _MailBoxType; }
            set
            {
                _MailBoxType = value;
                Changed("MailBoxType");
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Lowest and highest message ID loaded so far, where 0 means nothing is loaded;
        /// MailBoxSelected resets both before a fresh load.
        /// </summary>
        private int MinID;
        private int MaxID;
        private readonly int PageSize;
        private IEnumerable<InternMessageViewModel> _LoadedMessages;
        /// <summary>
        /// Holds the message ID to select once the list is ready; it is parked here when a request
        /// comes in during loading or before that message is loaded.
        /// </summary>
        private int? LastSelectedID;

        public MailBoxViewModel(MessengerPageViewModel Parent, PostfachType PostfachType)
        {
            // The command can only execute while HasMoreMessages is true; LoadMessages clears it
            // at the start and sets it from the query result.
            LoadNextMessagesCommand = new ConditionCommand(new Action<object>(LoadNextMessages), this)
                .AddCondition(new BooleanCondition<MailBoxViewModel>(this, (x, p) => x.HasMoreMessages));

            var PostfachTypeAttribute = PostfachType.GetEnumDisplayAttribute();
            PostfachData = PostfachType.GetEnumAttribute<PostfachAttribute>();

            this.Parent = Parent;
            MailBoxType = PostfachType;
            Caption = PostfachTypeAttribute.Name;
            Description = PostfachTypeAttribute.Description;
        }

        private IMessenger Messenger { get; set; } = DevExpress.Mvvm.Messenger.Default;

        /// <summary>
        /// Registered for the inbox only, in RegisterEvents; it fetches just the new mail, with no
        /// busy indicator and no forced selection.
        /// </summary>
        private void MessageReceived(UserInfoMessage Data)
        {
            if (Data.MessageType == UserInfoMessageTypes.Mails)
            {
                LoadMessages(LoadOnlyNewMessages: true, SelectAfterLoad: false);
            }
        }

        public void SetUser(int UserID)
        {
            // Each template gets the user ID in place of {MaID}, so for user 7 a template ending
            // in {MaID} ends in 7. The directory under the parent's user directory is then fetched
            // or created.
            TreeNode[] NodeArray = PostfachData.Pfade
                .Select(Pfad => Parent.UserDir.GetOrCreateChildDirectory(Pfad.Replace("{MaID}", UserID.ToString())))
                .ToArray();

            MailBoxPfadIDs = NodeArray
                .Select(x => x.ID)
                .ToArray();

            if (NodeArray.Length == 1)
            {
                MailBoxMainDir = NodeArray.Single();
            }
            
            // Dropping both lists makes the next MailBoxSelected start a fresh load, and
            // AddMessages ignores input until then.
            _Messages = null;
            _LoadedMessages = null;
        }

        public ICommand LoadNextMessagesCommand { get; set; }

        #region HasMoreMessages (Boolean) - SQL und Anzeige ist Immer lese
        private bool _HasMoreMessages;

        public bool HasMoreMessages
        {
            get { return _HasMoreMessages; }
            set
            {
                _HasMoreMessages = value;
                Changed("HasMoreMessages");
            }
        }
        #endregion

        public void SelectMessageByID(int ID)
        {
            // A null Messages also fails this check, so the ID is parked and applied later by
            // LoadMessages or MailBoxSelected.
            if (IsBusy || Messages?.Any(x => x.ID == ID) != true)
            {
                LastSelectedID = ID;
                return;
            }

            //Gewünschte Nachricht auswählen
            Parent.SelectedMessage = Messages.FirstOrDefault(x => x.ID == ID) ?? Messages.FirstOrDefault();
        }

        /// <summary>
        /// Läd die Nachrichten dieser MailBox
        /// </summary>
        public void LoadMessages(bool LoadOnlyNewMessages, bool SelectAfterLoad)
        {
            // Only full loads show the busy indicator; quiet refreshes for new mail skip it.
            if (!LoadOnlyNewMessages)
            {
                SetBusy("Lade Nachrichten");
            }

            HasMoreMessages = false;

            // The first delegate runs the query and returns whether more pages exist. The second
            // receives that bool, or an exception, and applies the results to the UI state.
            ThreadHelper.BeginAsyncThenDispatcher(_nothing =>
            {
                using (var db = ConnectionManager.NewDataContext())
                {
                    // Loads one page bounded by the tracked ID range; for LoadOnlyNewMessages the
                    // lower bound is passed as 0 instead of MinID.
                    IEnumerable<LoadPostfachMessage> NewMessages = LoadPostfachMessage.Load(db, MailBoxPfadIDs,
                        MailBoxType == PostfachType.Archiv, MailBoxType == PostfachType.Gelöscht,
                        PageSize + 1, //Ein zusätzlicher wird geladen um zu erkennen, ob noch weitere Nachrichten vorhanden sind
                        LoadOnlyNewMessages ? 0 : MinID,
                        MaxID);

                    // With a page size of 20: up to 21 rows are requested, and if 21 arrive more
                    // exist, but only the first 20 are kept.
                    bool NowHasMoreMessages = NewMessages.Count() > PageSize;

                    NewMessages = NewMessages.Take(PageSize); //Ursprüngliche Anzahl wieder verwenden

                    if (NewMessages.Any())
                    {
                        // With MinID 50, MaxID 80 and a batch holding IDs 30 to 45, the result is
                        // MinID 30 and MaxID 80. A MinID of 0 counts as unset, so the batch
                        // minimum is taken directly.
                        MinID = MinID == 0 ? NewMessages.Min(x => x.ID) : Math.Min(MinID, NewMessages.Min(x => x.ID));
                        MaxID = Math.Max(MaxID, NewMessages.Max(x => x.ID));
                    }

                    // Drafts become editable view models and all other mailboxes read-only ones;
                    // on later pages, IDs already present are skipped so overlapping loads add no
                    // duplicates.
                    if (_LoadedMessages == null)
                    {
                        _LoadedMessages = NewMessages.Select(x => MailBoxType == PostfachType.Entwurf ? (InternMessageViewModel)new EditMessageViewModel(Parent, x) : new ReadOnlyMessageViewModel(Parent, x)).ToArray();
                    }
                    else
                    {
                        _LoadedMessages = _LoadedMessages.Concat(NewMessages
                            .Where(x => !_LoadedMessages.Any(y => y.ID == x.ID))
                            .Select(x => MailBoxType == PostfachType.Entwurf ? (InternMessageViewModel)new EditMessageViewModel(Parent, x) : new ReadOnlyMessageViewModel(Parent, x)))
                            .ToArray();
                    }

                    _Messages = _LoadedMessages.OrderByDescending(x => x.Datum).ToArray();

                    return NowHasMoreMessages;
                }
            }, HasMoreMessages =>
            {
                // The parameter shadows the property, so the result is tested here and the
                // property is written through this further down.
                if (HasMoreMessages is Exception ex)
                {
                    ClearBusy();
                    Msg.Show(
                        WindowTitle: "Postfach",
                        Caption: "Fehler beim Laden",
                        DetailText: "Beim Laden der Nachrichten im internen Postfach ist ein Fehler aufgetreten. Die Details geben weitere Auskunft über die Ursache der Fehlermeldung.",
                        MsgButton: MsgButtons.OK,
                        MsgIcon: MsgIcons.Exclamation,
                        DefaultButton: MsgResult.OK,
                        LastException: ex);
                }
                else
                {
                    try
                    {
                        // The messages are rebuilt as new objects, so the parent's multi-selection
                        // is restored by ID with its selection handling suppressed. The finally
                        // block resets the flag even if restoring throws.
                        Parent.IgnoreSelectionChange = true;

                        var LastSelectedMessageIDs = Parent.SelectedMessages.Select(x => x.ID).ToArray();

                        Changed(nameof(Messages));

                        Parent.SelectedMessages.Clear();

                        //Alle vorher selektierten Nachrichten mit neuen Objekten der entsprechenden ID wieder auswählen
                        foreach (int MessageID in LastSelectedMessageIDs)
                        {
                            var Message = Messages.FirstOrDefault(x => x.ID == MessageID);
                            if (Message != null) Parent.SelectedMessages.Add(Message);
                        }
                    }
                    finally
                    {
                        Parent.IgnoreSelectionChange = false;
                    }
                    
                    // A parked LastSelectedID wins, falling back to the first message if that ID
                    // isn't loaded. It is cleared only inside this branch, so it survives loads
                    // that don't select.
                    if (SelectAfterLoad || Parent.SelectedMessage == null) //Immer wen wir dazu aufgefordert wurden, oder keine Nachricht selektiert ist
                    { 
                        if (LastSelectedID != null)
                        {
                            if (Parent.SelectedMessage == null || Parent.SelectedMessage.ID != LastSelectedID.Value) //Nur wenn nicht bereits die gewünschte Nachricht selektiert ist
                            {
                                //Gewünschte Nachricht auswählen
                                Parent.SelectedMessage = Messages.FirstOrDefault(x => x.ID == LastSelectedID.Value) ?? Messages.FirstOrDefault();
                            }
                        }
                        else if (Parent.SelectedMessage == null)
                        {
                            //Erste Nachricht auswählen
                            Parent.SelectedMessage = Messages.FirstOrDefault();
                        }

                        LastSelectedID = null;
                    }

                    this.HasMoreMessages = (bool)HasMoreMessages;
                    ClearBusy();
                }
            }, null);
        }

        public void MailBoxSelected()
        {
            // CompareExchange returns the previous value, so only the first selection after
            // construction or SetUser sees null and starts a full load from a reset range.
            if (Interlocked.CompareExchange(ref _Messages, Array.Empty<InternMessageViewModel>(), null) == null) //Leere Liste zwischenspeichern, damit beim Laden keine zweite Abfrage ausgelöst wird
            {
                LastSelectedID = null;
                MinID = 0;
                MaxID = 0;
                LoadMessages(LoadOnlyNewMessages: false, SelectAfterLoad: Parent.SelectedMessage == null);
            }
            else
            {
                if (LastSelectedID != null)
                {
                    //Gewünschte Nachricht auswählen
                    Parent.SelectedMessage = Messages.FirstOrDefault(x => x.ID == LastSelectedID.Value) ?? Messages.FirstOrDefault();
                    LastSelectedID = null;
                }
                else
                {
                    if (Parent.SelectedMessage == null)
                    {
                        //Erste Nachricht auswählen
                        Parent.SelectedMessage = Messages.FirstOrDefault();
                    }
                    else if (!Messages.Contains(Parent.SelectedMessage))
                    {
                        // The selected message belongs to another mailbox, so the multi-selection
                        // is emptied without triggering the parent's selection handling.
                        try
                        {
                            Parent.IgnoreSelectionChange = true;
                            Parent.SelectedMessages.Clear();
                        }
                        finally
                        {
                            Parent.IgnoreSelectionChange = false;
                        }
                    }
                    else if (!Parent.SelectedMessages.Contains(Parent.SelectedMessage))
                    {
                        // The selected message is in this list but not in the multi-selection, so
                        // the parent's LoadSelection is called; MailBoxUnselected calls
                        // SaveSelection on the same parent.
                        Parent.LoadSelection();
                    }
                }
            }
        }

        internal void RegisterEvents()
        {
            // Only the inbox listens for UserInfoMessage; UnregisterEvents uses the same check and
            // handler to detach it.
            if (MailBoxType == PostfachType.Posteingang) Messenger.Register<UserInfoMessage>(this, MessageReceived);
        }

        internal void UnregisterEvents()
        {
            if (MailBoxType == PostfachType.Posteingang) Messenger.Unregister<UserInfoMessage>(this, MessageReceived);
        }

        public void MailBoxUnselected()
        {
            if (Messages.Contains(Parent.SelectedMessage))
            {
                Parent.SaveSelection();
            }
        }

        #region Messages - SQL: Kein Eintrag

        private IEnumerable<InternMessageViewModel> _Messages;

        /// <summary>
        /// The bound list is null until the first MailBoxSelected or after SetUser, and empty while
        /// that first load runs.
        /// </summary>
        public IEnumerable<InternMessageViewModel> Messages => _Messages;

        /// <summary>
        /// Fügt neue Nachrichten hinzu oder überschreibt bereits vorhandene mit anderen Änderungszeiten
        /// </summary>
        /// <param name="Messages"></param>
        public void AddMessages(IEnumerable<InternMessageViewModel> Messages)
        {
            // Nothing loaded yet: inserting now would mark the mailbox as loaded, so the
            // full load will pick them up instead.
            if (_Messages == null) return;

            // Incoming view models are converted to this mailbox's kind. ToArray fixes the
            // sequence for the repeated ID lookups below.
            if (MailBoxType != PostfachType.Entwurf)
            {
                Messages = Messages
                .OfType<ReadOnlyMessageViewModel>()
                .Concat(Messages.OfType<EditMessageViewModel>()
                    .Select(x => new ReadOnlyMessageViewModel(x)))
                .ToArray();
            }
            else
            {
                Messages = Messages
                   .OfType<EditMessageViewModel>()
                   .Concat(Messages.OfType<ReadOnlyMessageViewModel>()
                       .Select(x => new EditMessageViewModel(x)))
                   .ToArray();
            }

            // New entries replace existing ones with the same ID: loaded IDs 1,2,3 plus incoming
            // 2,4 give 2,4,1,3 before the display list is sorted by Datum.
            _LoadedMessages = Messages.Concat((_LoadedMessages ?? Array.Empty<InternMessageViewModel>()).Where(x => !Messages.Any(y => y.ID == x.ID))).ToArray();
            _Messages = Messages.Concat(_Messages.Where(x => !Messages.Any(y => y.ID == x.ID))).OrderByDescending(x => x.Datum).ToArray();

            Application.Current.Dispatcher.BeginInvoke(() =>
            {
                Changed(nameof(Messages));
            });
        }

        public void AddMessage(InternMessageViewModel Message)
        {
            AddMessages(new[] { Message });
        }

        /// <summary>
        /// Entfernt Nachrichten aus der Liste
        /// </summary>
        /// <param name="Messages"></param>
        public void RemoveMessages(IEnumerable<InternMessageViewModel> Messages)
        {
            // This does nothing before the first load. Unlike AddMessages, Except matches on the
            // view model objects' equality, not on their IDs.
            if (_Messages != null)
            {
                _LoadedMessages = _LoadedMessages?.Except(Messages).ToArray();
                _Messages = _Messages.Except(Messages).OrderByDescending(x => x.Datum).ToArray();

                Application.Current.Dispatcher.BeginInvoke(() =>
                {
                    Changed(nameof(Messages));
                });
            }
        }

        public void RemoveMessage(InternMessageViewModel Message)
        {
            RemoveMessages(new[] { Message });
        }
        #endregion

        protected override bool ChangeTrackingEnabled => false;

        /// <summary>
        /// Command target: loads the next page with the busy indicator shown and without changing
        /// the selection.
        /// </summary>
        private void LoadNextMessages(object p)
        {
            LoadMessages(LoadOnlyNewMessages: false, SelectAfterLoad: false);
        }
    }
}
