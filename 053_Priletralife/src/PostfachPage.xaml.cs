using seltania.controlsWPF;
using Priletra.life.data;
using seltania.extensions;
using seltania.util;
using Priletra.life.data.EntityClasses;
using Priletra.life.emawUi;
using Priletra.life.Infrastructure;
using Priletra.life.Printing;
using Raldero.Components.Dialogs;
using Raldero.Components.Editors;
using Raldero.Infrastructure.Extensions;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Priletra.life.DataModel;
using Priletra.life.UserControls;
using DevExpress.Xpf.Grid;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Raldero.Types.Enums;
using Priletra.life.emawUi.BusinessLogic;
using Priletra.life.emawUi.DataClasses.Shared;
using Priletra.life.emawUi.DataClasses.Impf;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life
{
    public partial class PostfachPage : BasePage
    {
        public PostfachPage(bool isEmawPostfach)
        {
            InitializeComponent();

            MailBoxTree.ActiveNodeChanged += changedMailBox;
            SendWindow.OkButtonClicked += SendWindow_OkButtonClicked;
            ((System.Windows.Data.CollectionViewSource) FindResource("MailBoxes")).Source = RootMailBox;
            ((System.Windows.Data.CollectionViewSource) FindResource("Messages")).Source = Messages;
            ViewModel = (PostfachPageViewModel) FindResource("ViewModel");

            ((System.Windows.Data.ObjectDataProvider) FindResource("IsEmaw")).ObjectInstance = isEmawPostfach;
            // Tag holds "not EMAW" for bindings in the page's XAML.
            Tag = !isEmawPostfach;
            IsNotEmawMailBox = !isEmawPostfach;
            if (isEmawPostfach)
            {
                ViewModel.LoadTimeSpanVisibility = Visibility.Visible;
            }

            Messages.CollectionChanged += MailsChanged;

            MessageList.SelectedItemChanged += changedMessage;
        }

        private readonly PostfachPageViewModel ViewModel;
        private bool IsMessageOnly = false;
        private IEnumerable<int> UserIds;
        private Message lastselected;

        public PostfachPage(Message message)
        {
            Messages = new ObservableCollection<Message>();
            RootMailBox = new ObservableCollection<MailBox>();
            // This constructor builds the collections again before InitializeComponent, as the
            // other constructors do through the field initialisers.
            BackList = new LinkedList<Tuple<XamDataTreeNode, Message>>();

            InitializeComponent();

            ((System.Windows.Data.CollectionViewSource) FindResource("MailBoxes")).Source = RootMailBox;
            ((System.Windows.Data.CollectionViewSource) FindResource("Messages")).Source = Messages;
            ((System.Windows.Data.ObjectDataProvider) FindResource("IsEmaw")).ObjectInstance = message.IsEmawMessage;
            ViewModel = (PostfachPageViewModel) FindResource("ViewModel");

            Messages.CollectionChanged += MailsChanged;

            MessageList.SelectedItemChanged += changedMessage;
            Tag = message.IsNotEmawMessage;
            IsNotEmawMailBox = message.IsNotEmawMessage;
            IsMessageOnly = true;
            if (IsNotEmawMailBox)
            {
                ViewModel.LoadTimeSpanVisibility = Visibility.Hidden;
            }

            Messages.Add(message);
            MessageList.SelectedItem = message;
            PostBox.Focus();
            AddMenuItem(CloseAndSaveActionMenu, "Schließen", Icons.HeaderBackArrow);
        }

        public PostfachPage(IEnumerable<int> UserIds)
        {
            InitializeComponent();

            ((System.Windows.Data.CollectionViewSource) FindResource("MailBoxes")).Source = RootMailBox;
            ((System.Windows.Data.CollectionViewSource) FindResource("Messages")).Source = Messages;
            ((System.Windows.Data.ObjectDataProvider) FindResource("IsEmaw")).ObjectInstance = false;
            ViewModel = (PostfachPageViewModel) FindResource("ViewModel");
            Tag = true;
            IsNotEmawMailBox = true;
            ViewModel.LoadTimeSpanVisibility = Visibility.Hidden;

            this.UserIds = UserIds;

            Messages.CollectionChanged += MailsChanged;

            MessageList.SelectedItemChanged += changedMessage;
        }

        //Zuständigkeiten
        public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return Raldero.Types.Enums.PageRightZuständigkeitart.Abteilung;
        }

        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return Raldero.Types.Enums.PageRightZuständigkeitart.Abteilung;
        }

        protected override void Clear()
        {
            if (Messages != null)
                Messages.CollectionChanged -= MailsChanged;
            if (MessageList != null)
                MessageList.SelectedItemChanged -= changedMessage;

            base.Clear();
        }

        public override void NavigatedTo(object[] Params)
        {
            if (Params.Length == 1)
            {
                if (Params[0] is Message)
                {
                    // In message-only mode the single message is replaced only when a different
                    // one is passed in.
                    if (!IsMessageOnly)
                    {
                        IsMessageOnly = true;
                        Messages.Clear();
                        Messages.Add((Message) Params[0]);
                    }
                    else if (Messages.First() != Params[0])
                    {
                        Messages.Clear();
                        Messages.Add((Message) Params[0]);
                    }
                }
                else if (Params[0] is bool)
                {
                    if (IsMessageOnly)
                    {
                        IsMessageOnly = false;
                        Init = true;
                    }
                    else if (UserIds != null)
                    {
                        UserIds = null;
                        Init = true;
                    }
                    else if (!(bool) Params[0] && MailBoxTree.ActiveNode == null)
                    {
                        XamDataTreeNode EingangNode = FindMailBoxNodeByName("Posteingang", MailBoxTree.Nodes);

                        if (EingangNode != null)
                        {
                            MailBoxTree.ActiveNode = EingangNode;
                            EingangNode.IsSelected = true;
                        }
                    }
                }
                else if (Params[0] is IEnumerable<int>)
                {
                    IsMessageOnly = false;
                    UserIds = (IEnumerable<int>) Params[0];
                    Init = true;
                }
            }
        }

        public override string RightsTitle
        {
            get
            {
                return IsNotEmawMailBox ? "Postfach" : "EMAW-Postfach";
            }
            set { }
        }

        public override string RightsDescription
        {
            get
            {
                return IsNotEmawMailBox ? "Dieser Programmbereich dient dem internen Nachrichtenaustausch" : "Dieser Programmbereich stellt den EMAW-Datenaustausch in Form eines Postfaches dar";
            }
            set { }
        }

        public static RoutedCommand NewMessageCommand = new RoutedCommand(";Mail_NEW", typeof(PostfachPage));
        public static RoutedCommand AnswerMessageCommand = new RoutedCommand(";Mail_REPLY", typeof(PostfachPage));
        public static RoutedCommand RelayMessageCommand = new RoutedCommand(";Mail_RESEND", typeof(PostfachPage));
        public static RoutedCommand GotoRelatedMessageCommand = new RoutedCommand();
        public static RoutedCommand GoBackMessageCommand = new RoutedCommand();
        public static RoutedCommand NewTabMessageCommand = new RoutedCommand();

        #region Helpers

        private XamDataTreeNode FindNode(MailBox Box, IEnumerable<XamDataTreeNode> NodeList)
        {
            foreach (XamDataTreeNode node in NodeList)
            {
                if (node.Data == Box)
                    return node;

                XamDataTreeNode tnode = FindNode(Box, node.Nodes);

                if (tnode != null)
                    return tnode;
            }

            return null;
        }

        private MailBox FindMailBoxByName(string name, IEnumerable<XamDataTreeNode> NodeList)
        {
            foreach (XamDataTreeNode node in NodeList)
            {
                if (node.Data is MailBox && ((MailBox) node.Data).Bezeichnung == name)
                    return (MailBox) node.Data;

                MailBox box = FindMailBoxByName(name, node.Nodes);

                if (box != null)
                    return box;
            }

            return null;
        }

        private XamDataTreeNode FindMailBoxNodeByName(string name, IEnumerable<XamDataTreeNode> NodeList)
        {
            foreach (XamDataTreeNode node in NodeList)
            {
                if (node.Data is MailBox && ((MailBox) node.Data).Bezeichnung == name)
                    return node;

                XamDataTreeNode tnode = FindMailBoxNodeByName(name, node.Nodes);

                if (tnode != null)
                    return tnode;
            }

            return null;
        }

        #endregion

        #region Commands

        private void NewMessageCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            newmail("neue Nachricht");
        }

        private void NewMessageCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void newmail(string Titel, MessageIntern orginal = null, bool asnew = false)
        {
            // A new mail is always created in the first non-write-protected child of the first
            // root mailbox. The code expects at least one such child to exist.
            MailBox rec = RootMailBox.First().Children.Where(box => !box.WriteProtected).FirstOrDefault();
            MessageIntern mes = rec.newMail(Titel, orginal, asnew);

            if (mes != null)
            {
                rec.Reload();

                XamDataTreeNode recnode = FindNode(rec, MailBoxTree.Nodes);

                if (recnode != null)
                {
                    if (MailBoxTree.ActiveNode != null)
                        MailBoxTree.ActiveNode.IsSelected = false;
                    MailBoxTree.ActiveNode = recnode;
                    recnode.IsSelected = true;
                    // The new mail's file ID is remembered so that MailsChanged can select it once
                    // the reloaded folder hands it over.
                    toloadID = ((OnlineDirectoryEntryFile) mes._StreamFile).ID;
                    MessageList.SelectedItem = null;
                    // A manual notification is raised because the folder switch may not fire
                    // CollectionChanged with the new mail in it.
                    MailsChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, rec.Mails, new List()));
                }
            }
        }

        private void AnswerMessageCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            MessageIntern mes = (MessageIntern)MessageList.SelectedItem;
            // In an answer title the original sender follows \x1f, so the reply is addressed to
            // that sender.
            newmail("AW: " + mes.Bezeichnung + "\x1f" + mes.SenderIntern, mes);
        }

        private void AnswerMessageCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = MessageList?.SelectedItem != null && MessageList.SelectedItem is MessageIntern && (((MessageIntern)MessageList.SelectedItem).Status == EreignisStatus.Ungelesen || ((MessageIntern)MessageList.SelectedItem).Status == EreignisStatus.Gelesen);
        }
        
        private void RelayMessageCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            MessageIntern mes = (MessageIntern)MessageList.SelectedItem;
            // A mail with the Message status (an already sent one) is forwarded as a fresh mail
            // rather than linked to the original.
            newmail("WG: " + mes.Bezeichnung, mes, mes.Status == EreignisStatus.Message);
        }

        private void RelayMessageCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = MessageList?.SelectedItem != null && MessageList.SelectedItem is MessageIntern && ((MessageIntern)MessageList.SelectedItem).IsReadOnly;
        }
        
        private void GotoRelatedMessageCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            XamDataTreeNode newnode = null;
            Message nmes = null;

            // The referenced EMAW message is looked for first in the current folder, then in the
            // sibling folders, then in the whole tree.
            if (MailBoxTree.ActiveNode != null)
                nmes = ((MailBox) MailBoxTree.ActiveNode.Data).Mails.Where(mes => mes.IsEmawMessage && ((MessageEmaw) mes).Data.EreignisID == ((MessageEmaw) MessageList.SelectedItem).Data.BezugsID).FirstOrDefault();

            Guid EreignisID = ((MessageEmaw) MessageList.SelectedItem).Data.BezugsID.Value;

            if (nmes == null)
            {
                if (MailBoxTree.ActiveNode != null)
                    newnode = FindNodeAndMessage(MailBoxTree.Nodes.Where(no => no.Nodes.Contains(MailBoxTree.ActiveNode)).Select(no => no.Nodes).FirstOrDefault() ?? Enumerable.Empty<XamDataTreeNode>(), EreignisID);
            }

            if (nmes == null && newnode == null)
                newnode = FindNodeAndMessage(MailBoxTree.Nodes, EreignisID);

            if (nmes != null || newnode != null)
            {
                // The current folder and message are pushed onto BackList so GoBackMessageCommand
                // can return to them.
                BackList.AddFirst(new Tuple<XamDataTreeNode, Message>(MailBoxTree.ActiveNode, (Message) MessageList.SelectedItem));

                if (newnode != null)
                {
                    MailBoxTree.ActiveNode.IsSelected = false;
                    MailBoxTree.ActiveNode = newnode;
                    newnode.IsSelected = true;

                    toloadEreigniss = EreignisID;
                    MessageList.SelectedItem = null;
                    MailsChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, ((MailBox) newnode.Data).Mails, new List()));
                }
                else
                    MessageList.SelectedItem = nmes;
            }
        }

        private XamDataTreeNode FindNodeAndMessage(IEnumerable<XamDataTreeNode> NodeList, Guid EreignisID)
        {
            XamDataTreeNode ret = null;

            foreach (XamDataTreeNode node in NodeList)
            {
                // No early return: when several folders hold the message, the last match in tree
                // order wins.
                if (((MailBox)node.Data).HasMessage(EreignisID))
                    ret = node;

                XamDataTreeNode node2 = FindNodeAndMessage(node.Nodes, EreignisID);

                if (node2 != null)
                    ret = node2;
            }

            return ret;
        }

        private void GotoRelatedMessageCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = MessageList?.SelectedItem != null && MessageList.SelectedItem is Message && ((Message)MessageList.SelectedItem).IsEmawMessage && ((MessageEmaw)MessageList.SelectedItem).Data.BezugsID.HasValue;
        }

        private void GoBackMessageCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Tuple<XamDataTreeNode, Message> s = BackList.ElementAtOrDefault(0);

            BackList.RemoveFirst();

            if (MailBoxTree.ActiveNode != s.Item1)
            {
                MailBoxTree.ActiveNode = s.Item1;
                MailBoxTree.ActiveNode.IsSelected = true;
            }

            MessageList.SelectedItem = s.Item2;
        }

        private void GoBackMessageCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BackList.Count > 0;
        }

        private void NewTabMessageCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            MainModule.NavigateTo(typeof(PostfachPage), new object[] { (Message) MessageList.SelectedItem }, ((Message)MessageList.SelectedItem).IsEmawMessage ? "EMAW-Nachricht: " + ((Message)MessageList.SelectedItem).Bezeichnung + "(" + ((MessageEmaw)MessageList.SelectedItem).Data.EreignisID.ToString() + ")" : "Nachricht: " + ((Message)MessageList.SelectedItem).Bezeichnung);
        }

        private void NewTabMessageCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = MessageList?.SelectedItem != null && MessageList.SelectedItem is Message;
        }
        #endregion

        #region Ereignisse

        private ObservableCollection<Message> Messages = new ObservableCollection<Message>();
        private readonly ObservableCollection<MailBox> RootMailBox = new ObservableCollection<MailBox>();
        private readonly LinkedList<Tuple<XamDataTreeNode, Message>> BackList = new LinkedList<Tuple<XamDataTreeNode, Message>>();
        private Guid? toloadEreigniss;
        private int? toloadID;

        private void changedMailBox(object sender, seltania.controlsWPF.XamDataTree.ActiveNodeChangedEventArgs e)
        {
            if (e.NewActiveTreeNode != null)
            {
                if (Messages != null)
                    Messages.CollectionChanged -= MailsChanged;

                Messages = ((MailBox)e.NewActiveTreeNode.Data).Mails;
                ((System.Windows.Data.CollectionViewSource) FindResource("Messages")).Source = Messages;
                Messages.CollectionChanged += MailsChanged;
            }
        }

        /// <summary>
        /// Selects a mail that is waiting to be reselected, named by toloadEreigniss or toloadID,
        /// once it arrives. An added batch may come as a single enumerable item, and this is
        /// unwrapped below.
        /// </summary>
        private void MailsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsNotEmawMailBox || toloadEreigniss != null)
            {
                if (toloadEreigniss != null || toloadID != null)
                {
                    if (MessageList?.SelectedItem == null && e.NewItems != null && e.NewItems.Count > 0)
                    {
                        IEnumerable<Message> NewMessages;

                        if (e.NewItems.Count == 1 && e.NewItems[0] is IEnumerable)
                            NewMessages = ((IEnumerable) e.NewItems[0]).OfType<Message>();
                        else
                            NewMessages = e.NewItems.OfType<Message>();

                        Message mes = NewMessages.Where(m => (toloadEreigniss != null && m.IsEmawMessage && ((MessageEmaw) m).Data.EreignisID == toloadEreigniss) || (toloadID != null && m.IsNotEmawMessage && m._StreamFile != null && ((OnlineDirectoryEntryFile) m._StreamFile).ID == toloadID)).FirstOrDefault();

                        if (mes != null)
                        {
                            MessageList.SelectedItem = mes;
                        }
                    }
                }
            }
        }

        private void changedMessage(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.NewItem != null && e.NewItem != lastselected)
            {
                if (MailBoxTree.ActiveNode != null)
                    MailBoxTree.ActiveNode.IsSelected = true;
                lastselected = (Message) e.NewItem;
                // BackList is kept only while the user stays on the original of the top entry. Any
                // other selection clears the history.
                if (BackList.Count > 0 && !(lastselected is MessageEmaw && !BackList.ElementAtOrDefault(0).Item2.IsNotEmawMessage && ((MessageEmaw) BackList.ElementAtOrDefault(0).Item2).Data.BezugsID == ((MessageEmaw) lastselected).Data.EreignisID))
                    BackList.Clear();
            }
        }

        #endregion

        protected override void ActivateActionMenu()
        {
            if (IsMessageOnly)
            {
                Message mes = Messages.First();

                if (IsNotEmawMailBox)
                {
                    AddMenuItem(NewMessageCommand, "Neue Nachricht erstellen", Icons.Add, true);
                    if (mes.IsReadOnly)
                        AddMenuItem(AnswerMessageCommand, "Antworten", Icons.HeaderRight);
                    if (mes.IsReadOnly)
                        AddMenuItem(RelayMessageCommand, "Weiterleiten", Icons.HeaderLeft);
                }
            }
            else
            {
                AddMenuItem(CloseAndSaveActionMenu, "Schließen", Icons.HeaderBackArrow);
                if (IsNotEmawMailBox)
                {
                    AddMenuItem(NewMessageCommand, "Neue Nachricht erstellen", Icons.Add, true);
                    AddMenuItem(AnswerMessageCommand, "Antworten", Icons.HeaderRight);
                    AddMenuItem(RelayMessageCommand, "Weiterleiten", Icons.HeaderLeft);
                }
                else
                {
                    AddMenuItem(GotoRelatedMessageCommand, "Zur Originalnachricht", Icons.Link, false, IconColors.Danger);
                    AddMenuItem(GoBackMessageCommand, "Zurück zur Ursprungsnachricht", Icons.Back, false, IconColors.Danger);
                }
            }
        }

        protected override bool LoadDataAsyncBegin(object Argument)
        {
            BusyIndicator.BusyContent = "Postfächer werden abgerufen...";
            BusyIndicator.IsBusy = true;
            RootMailBox.Clear();

            if (!IsMessageOnly)
            {
                // The selected mail's key is saved before the folders are cleared, so MailsChanged
                // can select it again after reloading.
                if (MessageList?.SelectedItem != null && ((Message) MessageList.SelectedItem).IsEmawMessage)
                {
                    toloadEreigniss = ((MessageEmaw) MessageList.SelectedItem).Data.EreignisID;
                    MessageList.SelectedItem = null;
                }
                else if (MessageList?.SelectedItem != null && ((Message) MessageList.SelectedItem).IsNotEmawMessage)
                {
                    toloadID = ((OnlineDirectoryEntryFile) ((Message) MessageList.SelectedItem)._StreamFile).ID;
                    MessageList.SelectedItem = null;
                }

                Messages.Clear();
            }

            return true;
        }

        private static OnlineDokumentenBibliothek _MitarbeiterLib;
        private static OnlineDokumentenBibliothek MitarbeiterLib
        {
            get
            {
                if (_MitarbeiterLib == null)
                    _MitarbeiterLib = new OnlineDokumentenBibliothek("Mitarbeiterlibold", MainModule.DbConnectionString, "[intern] MitarbeiterPostfach_(Mitarbeiter-Postfächer)", InterneBibliotheksarten.MitarbeiterPostfächer);
                return _MitarbeiterLib;
            }
        }

        private static OnlineDokumentenBibliothek _EmawLib;
        private static OnlineDokumentenBibliothek EmawLib
        {
            get
            {
                if (_EmawLib == null)
                    _EmawLib = new OnlineDokumentenBibliothek("EmawVerlauflib", MainModule.DbConnectionString, "[intern] emaw_(EMAW-Nachrichten)", InterneBibliotheksarten.EmawVerlauf);
                return _EmawLib;
            }
        }

        /// <summary>
        /// Reports the root mailbox: the user's own, with inbox, drafts and sent folders; on the
        /// eM@w mailbox the client's events of the chosen period, received ones in the inbox and
        /// outgoing ones in the outbox. A message shown alone needs none.
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            if (IsMessageOnly)
                return null;
            RenewContext(worker);
            MailBox Root;
            if (IsNotEmawMailBox)
            {
                var User = MainModule.ActUser;
                var UserID = (int)User.UserId;
                var UserDir = MitarbeiterLib.DirectoryRootTreeNode.GetOrCreateChildDirectory("[intern] MitarbeiterPostfach_" + UserID + "(" + (User.FullName ?? User.UserName) + ")", UserID);
                Root = new MailBox(UserDir.ToDirectoryEntry(), "MitarbeiterPostfach_" + UserID) { db = db };
            }
            else
            {
                Root = new MailBox("EMAW-Postfach") { db = db };
                foreach (var (Bezeichnung, Eingang) in new[] { ("Posteingang", true), ("Postausgang", false) })
                    Root.Add(new MailBox(Bezeichnung, PostfachManager.EmawEreignisse(db, Identity.IdentityManager.ClientId, ViewModel.LoadTimeSpan, Eingang), EmawLib) { db = db });
            }
            worker.ReportProgress(0, Root);
            return null;
        }

        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            RootMailBox.Add((MailBox) PartialLoadedData);
        }

        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            if (Exception != null)
            {
                BusyIndicator.IsBusy = false;

                if (Msg.Show(Priletra.life.Resources.Strings.TopError, Priletra.life.Resources.Strings.TopFehlerLaden, Priletra.life.Resources.Strings.TextFehlerLaden, MsgButtons.RetryOK, MsgIcons.Warn, MsgResult.OK, Exception) == MsgResult.Retry)
                {
                    BusyIndicator.IsBusy = true;
                    return false;
                }
            }
            else
            {
                BusyIndicator.IsBusy = false;

                if (UserIds != null)
                {
                    // Recipient list format for the compose dialog: title, then \x1f, then user
                    // IDs each followed by \x1e. Example: IDs 7 and 12 give "Neue
                    // Nachricht\x1f7\x1e12\x1e".
                    string ToUserIDs = "Neue Nachricht\x1f";
                    foreach (int id in UserIds)
                        ToUserIDs += id.ToString() + "\x1E";

                    // Longer than 256 characters, the list is cut back to a whole ID so that no
                    // recipient ID is split in half.
                    if (ToUserIDs.Length > 256)
                    {
                        // When the character at index 256 is a separator, cutting at 255 drops
                        // that separator together with the character before it.
                        if (ToUserIDs[256] == '\x1E')
                            ToUserIDs = ToUserIDs.Substring(0, 255);
                        else
                        {
                            int lastp = 0;
                            int ch = ToUserIDs.IndexOf('\x1E');

                            // Walks forward to the last separator that lies before index 255. The
                            // text is cut there, so the result never ends in a separator or in a
                            // partial ID.
                            while (ch < 255)
                            {
                                lastp = ch;
                                ch = ToUserIDs.IndexOf('\x1E', ch + 1);
                            }

                            ToUserIDs = ToUserIDs.Substring(0, lastp);
                        }
                    }
                    else
                        ToUserIDs = ToUserIDs.Substring(0, ToUserIDs.Length - 1);

                    newmail(ToUserIDs);
                }
                else if (MailBoxTree.ActiveNode == null)
                {
                    XamDataTreeNode EingangNode = FindMailBoxNodeByName("Posteingang", MailBoxTree.Nodes);

                    if (EingangNode != null)
                    {
                        MailBoxTree.ActiveNode = EingangNode;
                        EingangNode.IsSelected = true;
                    }
                }
            }

            return true;
        }

        public override void Print(bool Preview, bool Design)
        {
            if (MessageList?.SelectedItem != null && MessageList.SelectedItem is Message)
            {
                var props = new EntityDataProvider.NavigationProperties("Nachricht");
                var email = props.Add("Emawdaten");
                email.Add("Content").Add("Content"); // eMail data
                email.Add("Details").Add("Content"); // eMail details
                email.Add("Anlagen"); // eMail attachments

                Message mes = (Message) MessageList.SelectedItem;

                // Build the message to print
                FlowDocument fc = new FlowDocument();
                TextRange tr = new TextRange(fc.ContentStart, fc.ContentEnd);
                if (!mes.IsEmawMessage)
                    tr.Load(mes.Stream, DataFormats.XamlPackage);

                printmessage msg = new printmessage
                {
                    Text = mes.IsEmawMessage ? "" : tr.Text,
                    IstEmawnachricht = mes.IsEmawMessage,
                    Datum = mes.Datum,
                    Sender = mes.Sender,
                    Bezeichnung = mes.Bezeichnung
                };

                // if EMAW Message - add the EMAW data record
                Dictionary<string, object> displayFilters = new Dictionary<string, object>();
                if (mes.IsEmawMessage)
                {
                    MessageEmaw iMes = (MessageEmaw) mes;
                    msg.Emawdaten = iMes.Data;
                }

                base.Print(PrintDocument.Postfach_Nachricht, msg, props, displayFilters, Preview, Design);
            }
        }

        public class printmessage
        {
            public bool IstEmawnachricht { get; set; }
            public emawMessageData Emawdaten { get; set; }
            public string Text { get; set; }
            public DateTime Datum { get; set; }
            public string Sender { get; set; }
            public string Bezeichnung { get; set; }
        }

        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            try
            {
                if (!Cancel)
                {
                    foreach (MailBox mb in RootMailBox.ToArray())
                        mb.Save();
                    // Changes held in the mailboxes are written first and committed in one call
                    // under dbLock.
                    using (dbLock.EnterScope())
                        db.SaveChanges();
                }

                return true;
            }
            catch (Exception ex)
            {
                // Choosing Ignore treats the save as done and lets the page close even though the
                // data was not saved.
                if (Msg.Show(Priletra.life.Resources.Strings.TopError, "Fehler beim Speichern", "Die Daten konnten nicht gespeichert werden. Dies kann u.a. vorkommen, wenn Ihre Netzwerkverbindung instabil ist.", MsgButtons.IgnoreOK, MsgIcons.Warn, MsgResult.OK, ex) == MsgResult.Ignore)
                    return true;

                return false;
            }
        }

        public override bool RefreshData(object Argument = null, bool ForceRefresh = false)
        {
            foreach (MailBox mb in RootMailBox)
                mb.Reload();

            return base.RefreshData(Argument, ForceRefresh);
        }

        private void SendWindow_OkButtonClicked(object sender, seltania.controlsWPF.EditDialogWindow e)
        {
            Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

            SendMessageList sml = (SendMessageList) SendWindow.DataContext;
            List<int> Empfänger = new List<int>();

            // The same user can be reached through several selected rows, such as a person and a
            // group. Each ID is added only once, so nobody gets the mail twice.
            foreach (List<int> ids in sml.Mitarbeiter.Where(m => m.Send).Select(m => m.IDs).ToList())
                foreach (int ID in ids)
                    if (!Empfänger.Contains(ID))
                        Empfänger.Add(ID);

            if (Empfänger.Any())
            {
                string tousers = "";

                foreach (int ID in Empfänger)
                {
                    tousers += ID.ToString() + "\x1E";
                    // Each recipient's personal folder and inbox are created on demand. The mail
                    // is filed with the ".mail" type, which GetNewMailsCount counts as new.
                    MitarbeiterLib.DirectoryRootTreeNode.GetOrCreateChildDirectory("[intern] MitarbeiterPostfach_" + ID.ToString() + "()", ID).GetOrCreateChildDirectory("[intern] MitarbeiterPostfach_" + ID.ToString() + "\\Eingang(Posteingang)").CreateFile(sml.Message.Stream, sml.Message.Bezeichnung, null, MitarbeiterLib.GetDokumententypId(".mail").First);
                }

                if (tousers.Length > 0)
                    tousers = tousers.Substring(0, tousers.Length - 1);

                TreeNode node = sml.Message._StreamFile.ParentTreeNode.Parent.GetOrCreateChildDirectory("[intern] MitarbeiterPostfach_" + sml.SenderID.ToString() + "\\Gesendet(Gesendet)");

                // The title stored in the sent folder is the subject, then \x1f, then the
                // recipient IDs separated by \x1e. It is kept within 255 characters.
                string title = sml.Message.Bezeichnung + "\x1f" + tousers;
                if (title.Length > 255)
                {
                    // If the subject alone is already too long, the recipient part is dropped and
                    // only the subject, trimmed to 252, is stored.
                    if (sml.Message.Bezeichnung.Length > 255)
                        title = sml.Message.Bezeichnung.TrimString(252);
                    else
                    {
                        int laststop = 0;
                        // The search starts at the \x1f so that separators only inside the
                        // recipient part are taken as cut points.
                        int ch = title.IndexOf('\x1E', title.IndexOf('\x1f'));
                        while (ch < 255 && ch > 0)
                        {
                            laststop = ch;
                            ch = title.IndexOf('\x1E', ch + 1);
                        }
                        // If no separator is found before index 255, the sent copy keeps only the
                        // subject, with no recipients.
                        if (laststop > 0)
                            title = title.Substring(0, laststop);
                        else
                            title = sml.Message.Bezeichnung;
                    }
                }

                ((MessageIntern) sml.Message).Status = EreignisStatus.Message;
                // A sent message is moved out of the current folder. When Entwurf is set, a copy
                // is placed in the sent folder and the original stays.
                if (!sml.Entwurf)
                {
                    sml.Message._StreamFile.Move(node, title);
                    ((MailBox) MailBoxTree.ActiveNode.Data).Mails.Remove(sml.Message);
                }
                else
                    sml.Message._StreamFile.Copy(node, null, title, null);

                MailBox gesendetbox = FindMailBoxByName("Gesendet", MailBoxTree.Nodes);

                if (gesendetbox != null)
                    gesendetbox.Reload();

                Mouse.OverrideCursor = null;
                Msg.Show("Postfach", "Nachricht verschickt", "Die Nachricht wurde an " + Empfänger.Count.ToString() + " Mitarbeiter versendet.");
            }

            SendWindow.Close();
        }

        public partial class SendMessageList: INotifyPropertyChanged
        {
            private string _Suche;
            private BackgroundWorker _SearchBW;
            public int SenderID;
            public Message Message;
            public bool Entwurf { get; set; }
            private readonly QlDataContext db = ConnectionManager.NewDataContext("db");
            private readonly List<SendMessageListObject> _Mitarbeiter = new List<SendMessageListObject>();

            public class SendMessageListObject
            {
                public string Bezeichnung { get; set; }
                public bool Send { get; set; }
                public List<int> IDs = new List<int>();
            }

            private class SendMessageListLoadObject
            {
                public string Bezeichnung;
                public int ID;
            }

            public SendMessageList(int SenderID, Message Message)
            {
                SearchBW = new BackgroundWorker {WorkerSupportsCancellation = true};
                this.SenderID = SenderID;
                this.Message = Message;

                Thread Ereignisse = new Thread(new ThreadStart(delegate
                {
                    int count = 0;
                    int loaded = 0;
                    int anzahl = 250;

                    do
                    {
                        // The page size doubles on each pass, capped at 10000: 500, 1000, 2000 and
                        // so on. Loading stops at the first page that comes back short.
                        anzahl = Math.Min(10000, anzahl * 2);
                        IEnumerable<SendMessageListLoadObject> items;

                        lock (db)
                        {
                            var users = db.User
                                .Where(u => u.Person.TechDaten.Geloescht == false && u.ID != SenderID && u.Username.ToLower() != "seltaniasupport" &&
                                            (u.ActiveTimespan.Von == null || u.ActiveTimespan.Von <= DateTime.Now == true) &&
                                            (u.ActiveTimespan.Bis == null || u.ActiveTimespan.Bis >= DateTime.Now == true)).OrderBy(u => u.ID);

                            items = users.Select(u => new SendMessageListLoadObject
                                {
                                    Bezeichnung = u.Person.Name.Nachname + ", " + u.Person.Name.Vorname,
                                    ID = u.ID
                                })
                                .Skip(count).Take(anzahl).ToArray();
                        }

                        foreach (SendMessageListLoadObject sa in items)
                        {
                            SendMessageListObject mob = new SendMessageListObject {Bezeichnung = sa.Bezeichnung};

                            mob.IDs.Add(sa.ID);
                            // Recipients already named in the draft title (the part after \x1f,
                            // split on \x1e, ID before '|') come up pre-ticked.
                            string[] splits = Message._StreamFile.Bezeichnung.Split('\x1F');
                            if (splits.Length > 1)
                                foreach (string s in splits[1].Split('\x1E'))
                                    if (s.Split('|')[0] == sa.ID.ToString())
                                    {
                                        mob.Send = true;
                                        break;
                                    }

                            // Items are added to _Mitarbeiter on the UI thread at ContextIdle
                            // priority. The PropertyChanged below is queued at the same priority,
                            // so it runs after the items of that page are added.
                            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, (Action)delegate
                            {
                                lock (_Mitarbeiter)
                                    _Mitarbeiter.Add(mob);
                            });
                        }

                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, (Action)delegate
                        {
                            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Mitarbeiter)));
                        });

                        loaded = items.Count();
                        count += loaded;
                    }
                    while (loaded == anzahl);
                }));

                Ereignisse.Start();

                Thread Gruppen = new Thread(new ThreadStart(LoadGruppen));
                Gruppen.Start();
            }

            /// <summary>
            /// Offers the client's teams as recipient groups: one entry per team with the IDs of its
            /// members who are users (a user's ID is its person's), the sender left out; a team
            /// without such a member is not offered.
            /// </summary>
            private void LoadGruppen()
            {
                SendMessageListObject[] gruppen;
                int mandantId = MainModule.ActMandant?.ID ?? 0;
                lock (db)
                {
                    var userIds = db.User.Where(u => u.Person.TechDaten.Geloescht == false && u.ID != SenderID).Select(u => u.ID);
                    gruppen = db.Teams.Where(t => t.MandantenID == mandantId && t.TechDaten.Geloescht == false)
                        .Select(t => new { t.Bezeichnung, IDs = t.Zuordnungen.Select(z => z.PersonID).Where(id => userIds.Contains(id)).ToList() })
                        .ToArray()
                        .Where(t => t.IDs.Any())
                        .Select(t => new SendMessageListObject { Bezeichnung = "Team " + t.Bezeichnung, IDs = t.IDs })
                        .ToArray();
                }

                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, (Action)delegate
                {
                    lock (_Mitarbeiter)
                        _Mitarbeiter.AddRange(gruppen);
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Mitarbeiter)));
                });
            }

            public string Suche
            {
                get
                {
                    return _Suche;
                }
                set
                {
                    _Suche = value;

                    // Typing while a wait is running cancels it. SearchBWDone then restarts the
                    // wait, so the filter only refreshes once input has paused.
                    lock (SearchBW)
                    {
                        if (SearchBW.IsBusy)
                            SearchBW.CancelAsync();
                        else
                            SearchBW.RunWorkerAsync();
                    }
                }
            }

            private BackgroundWorker SearchBW
            {
                [MethodImpl(MethodImplOptions.Synchronized)]
                get { return _SearchBW; }
                [MethodImpl(MethodImplOptions.Synchronized)]
                set
                {
                    if (_SearchBW != null)
                    {
                        _SearchBW.DoWork -= SearchBWWait;
                        _SearchBW.RunWorkerCompleted -= SearchBWDone;
                    }

                    _SearchBW = value;

                    if (_SearchBW != null)
                    {
                        _SearchBW.DoWork += SearchBWWait;
                        _SearchBW.RunWorkerCompleted += SearchBWDone;
                    }
                }
            }

            private void SearchBWWait(object sender, DoWorkEventArgs e)
            {
                e.Result = false;

                // The wait is 31 steps of 25 ms each, about 775 ms of quiet before the list is
                // filtered again.
                for (int i = 0; i <= 30; i++)
                {
                    Thread.Sleep(25);

                    if (SearchBW.CancellationPending)
                    {
                        e.Result = true;
                        return;
                    }
                }
            }

            private void SearchBWDone(object sender, RunWorkerCompletedEventArgs e)
            {
                lock (SearchBW)
                {
                    // A cancelled wait means a newer keystroke came in, so the wait starts over
                    // instead of refreshing.
                    if ((bool) e.Result)
                        SearchBW.RunWorkerAsync();
                    else
                        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Mitarbeiter)));
                }
            }

            public IEnumerable<SendMessageListObject> Mitarbeiter
            {
                get
                {
                    if (string.IsNullOrWhiteSpace(Suche))
                        return _Mitarbeiter.OrderBy(m => m.Bezeichnung).ToList();
                    else
                        return _Mitarbeiter.Where(m => m.Bezeichnung.ToLower().Contains(Suche.ToLower())).OrderBy(m => m.Bezeichnung).ToList();
                }
            }

            public event PropertyChangedEventHandler PropertyChanged;
        }

        private static int EingangsUserID;
        private static TreeNode EingangsPfad;
        private static int NewMailTypeID;
        private static int HandlungsbedarfMailTypeID;
        public bool IsNotEmawMailBox;
        public static int LastRet;

        /// <summary>
        /// Counts mails of the ".mail" type in the signed-in user's inbox. The inbox folder and
        /// type IDs are cached statically and looked up again when the user changes.
        /// </summary>
        public static int GetNewMailsCount()
        {
            // A value of -1 means "not yet decided". Every path that finds no inbox sets it to 0,
            // so the query below runs only once the inbox is resolved.
            int ret = -1;

            if (MainModule.ActUser != null)
            {
                if (EingangsPfad == null)
                {
                    if (MitarbeiterLib.DirectoryRootTreeNode == null)
                        ret = 0;
                    else
                    {
                        TreeNode node = MitarbeiterLib.DirectoryRootTreeNode.GetChildDirectoryIfExist(MainModule.ActUser.UserId);
                        if (node == null)
                            ret = 0;
                        else
                        {
                            EingangsPfad = node.GetChildDirectoryIfExist("[intern] MitarbeiterPostfach_" + MainModule.ActUser.UserId.ToString() + "\\Eingang(Posteingang)", false);
                            if (EingangsPfad == null)
                                ret = 0;
                            else
                            {
                                HandlungsbedarfMailTypeID = MitarbeiterLib.GetDokumententypId(".mailread").First;
                                NewMailTypeID = MitarbeiterLib.GetDokumententypId(".mail").First;
                                EingangsUserID = MainModule.ActUser.UserId;
                            }
                        }
                    }
                }
                else if (EingangsUserID != MainModule.ActUser.UserId)
                {
                    if (MitarbeiterLib.DirectoryRootTreeNode == null)
                    {
                        EingangsPfad = null;
                        ret = 0;
                    }
                    else
                    {
                        TreeNode node = MitarbeiterLib.DirectoryRootTreeNode.GetChildDirectoryIfExist(MainModule.ActUser.UserId);
                        if (node == null)
                            ret = 0;
                        else
                        {
                            EingangsPfad = node.GetChildDirectoryIfExist("[intern] MitarbeiterPostfach_" + MainModule.ActUser.UserId.ToString() + "\\Eingang(Posteingang)", false);
                            if (EingangsPfad == null)
                                ret = 0;
                            else
                                EingangsUserID = MainModule.ActUser.UserId;
                        }
                    }
                }

                if (ret < 0)
                {
                    using (QlDataContext ctx = ConnectionManager.NewDataContext("NewMailsCount", MitarbeiterLib.GetContext()))
                    {
                        try
                        {
                            ret = ctx.Dokumente.Where(f => f.PfadId == EingangsPfad.ID && f.TechDaten.Geloescht == false && f.DokumententypId == NewMailTypeID).Count();
                        }
                        catch (Exception)
                        {
                            // If the query fails, the last known count is kept, so a brief
                            // database error does not show as zero mail.
                            ret = LastRet;
                        }
                    }
                }
            }
            else
                ret = 0;

            // PostfachInternPage is marked for reload only when the count actually changes.
            if (ret != LastRet)
            {
                LastRet = ret;
                BasePage.MustReload(typeof(MessengerPage), null);
            }

            return ret;
        }

        /// <summary>
        /// Works like GetNewMailsCount but counts ".mailread" documents, and does not catch query
        /// errors.
        /// </summary>
        public static int GetHandlungsbedarfMailsCount()
        {
            if (MainModule.ActUser != null)
            {
                if (EingangsPfad == null)
                {
                    if (MitarbeiterLib.DirectoryRootTreeNode == null)
                        return 0;

                    TreeNode node = MitarbeiterLib.DirectoryRootTreeNode.GetChildDirectoryIfExist(MainModule.ActUser.UserId);

                    if (node == null)
                        return 0;

                    EingangsPfad = node.GetChildDirectoryIfExist("[intern] MitarbeiterPostfach_" + MainModule.ActUser.UserId.ToString() + "\\Eingang(Posteingang)", false);

                    if (EingangsPfad == null)
                        return 0;

                    HandlungsbedarfMailTypeID = MitarbeiterLib.GetDokumententypId(".mailread").First;
                    NewMailTypeID = MitarbeiterLib.GetDokumententypId(".mail").First;
                    EingangsUserID = MainModule.ActUser.UserId;
                }
                else if (EingangsUserID != MainModule.ActUser.UserId)
                {
                    if (MitarbeiterLib.DirectoryRootTreeNode == null)
                    {
                        EingangsPfad = null;
                        return 0;
                    }

                    TreeNode node = MitarbeiterLib.DirectoryRootTreeNode.GetChildDirectoryIfExist(MainModule.ActUser.UserId);

                    if (node == null)
                        return 0;

                    EingangsPfad = node.GetChildDirectoryIfExist("[intern] MitarbeiterPostfach_" + MainModule.ActUser.UserId.ToString() + "\\Eingang(Posteingang)", false);

                    if (EingangsPfad == null)
                        return 0;

                    EingangsUserID = MainModule.ActUser.UserId;
                }

                using (QlDataContext ctx = ConnectionManager.NewDataContext("HandlungsbedarfMailCount2", MitarbeiterLib.GetContext()))
                    return ctx.Dokumente.Where(f => f.PfadId == EingangsPfad.ID && f.TechDaten.Geloescht == false && f.DokumententypId == HandlungsbedarfMailTypeID).Count();
            }
            else
                return 0;
        }

        private void FocusMe(object sender, EventArgs e)
        {
            Keyboard.Focus((FrameworkElement) sender);
            ((TextEdit) sender).SelectAll();
        }

        private void PleaseSave(object sender, EventArgs e)
        {
            SavePage();
        }

        private void ZeitraumTypeBig_SelectedValueChanged(object sender, EventArgs e)
        {
            // A reload happens only once both ends of the time span are set.
            if (ViewModel.LoadTimeSpan.Von != null && ViewModel.LoadTimeSpan.Bis != null)
                RefreshData(null, true);
        }
    }
}
