/*
 * Models a tree of mailboxes whose messages come either from a document-library directory or from
 * a database query of Ereignisse, plus the abstract Message base those mailboxes hold. A MailBox
 * is itself the collection of its child mailboxes. Its Mails collection is created on first read
 * and then filled in the background: for directory mailboxes by per-file callbacks, and for query
 * mailboxes by one static BackgroundWorker that they all share, which pages through the query and
 * hands rows back to the thread that started it. Only one query mailbox loads at a time: a request
 * that arrives while a run is busy cancels that run and queues the newest mailbox, and a
 * superseded mailbox drops its collection so it reloads on its next read. Save and Reload walk the
 * tree recursively, and each Message loads its content stream lazily on its own worker.
 */
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Priletra.life {
    /// <summary>
    /// Each node is both a mailbox and the list of its sub-mailboxes. Parent is set whenever a
    /// child is inserted or replaced.
    /// </summary>
    public class MailBox : ObservableCollection<MailBox> {
        /// <summary>
        /// When false, newMail may create messages. The value is also passed to every MessageIntern
        /// loaded from the directory.
        /// </summary>
        public bool WriteProtected;
        /// <summary>
        /// Directory source. It is null for mailboxes built from a query or from a plain name.
        /// </summary>
        private readonly DirectoryEntryDirectory Path;
        /// <summary>
        /// Database source of Ereignisse. When it is set and a mandant is active, Mails is filled
        /// by the shared query worker instead of by the directory.
        /// </summary>
        private readonly IQueryable<data.EntityClasses.Ereignisse> Query;
        private readonly OnlineDokumentenBibliothek QueryLibary;
        /// <summary>
        /// Together with _id, this holds a request from getMail that waits for a message not yet
        /// loaded. Both fields are read and written under lock(this).
        /// </summary>
        private Action<MessageIntern> _action;
        /// <summary>
        /// Null means no request is waiting.
        /// </summary>
        private int? _id;
        /// <summary>
        /// Data context shared with the messages. LoadQuery, HasMessage and DeleteMessage lock on
        /// it before querying.
        /// </summary>
        public data.QlDataContext db;

        /// <summary>
        /// With a Prefix, creates three fixed sub-folders below Path: inbox and sent are read-only
        /// and drafts is writable. Without a Prefix, wraps every existing child node of Path, and
        /// each of those does the same for its own children, all read-only.
        /// </summary>
        public MailBox(DirectoryEntryDirectory Path, string Prefix = null, bool WriteProtected = true) {
            this._Bezeichnung = Path.Bezeichnung;
            this.Path = Path;
            if (!string.IsNullOrWhiteSpace(Prefix)) {
                this.Children.Add(new MailBox(Path.GetOrCreateChildDirectory("[intern] " + Prefix + "\\Eingang(Posteingang)").ToDirectoryEntry(), null, true) { db = db });
                this.Children.Add(new MailBox(Path.GetOrCreateChildDirectory("[intern] " + Prefix + "\\Ausgang(Entwürfe)").ToDirectoryEntry(), null, false) { db = db });
                this.Children.Add(new MailBox(Path.GetOrCreateChildDirectory("[intern] " + Prefix + "\\Gesendet(Gesendet)").ToDirectoryEntry(), null, true) { db = db });
            } else {
                foreach (var n in Path.TreeNode.Children) {
                    this.Children.Add(new MailBox(n.ToDirectoryEntry(), null, true) { db = db });
                }
            }
            // Set after the children are built, so it affects only this node.
            this.WriteProtected = WriteProtected;
        }
        /// <summary>
        /// Query-based mailbox with no Path and no children, so Mails is loaded through LoadQuery.
        /// </summary>
        public MailBox(string Bezeichnung, IQueryable<data.EntityClasses.Ereignisse> Ereignisse, OnlineDokumentenBibliothek library) {
            this._Bezeichnung = Bezeichnung;
            Query = Ereignisse;
            QueryLibary = library;
        }

        /// <summary>
        /// Looks for an already loaded internal message whose online file ID equals id and calls
        /// action at once. Otherwise it stores action and id so getChild can call it when that file
        /// arrives. A new call replaces any earlier waiting request, and reading Mails here may
        /// itself start the load.
        /// </summary>
        public void getMail(int id, Action<MessageIntern> action) {
            lock (this) {
                _id = null;
                var found = Mails.OfType<MessageIntern>().Where(m => (m._StreamFile as OnlineDirectoryEntryFile).ID == id).FirstOrDefault();
                if (found != null) {
                    action(found);
                } else {
                    this._action = action;
                    _id = id;
                }
            }
        }

        /// <summary>
        /// Callback from Path.GetFilesAsync for each entry. Parameter is the collection that was
        /// current when the listing started. If _Mails has since been dropped or replaced, the
        /// entry belongs to a stale listing and is ignored; directories are skipped as well.
        /// </summary>
        private void getChild(DirectoryEntry file, object Parameter) {
            if (_Mails == Parameter &&
                file is DirectoryEntryFile existfile) {
                MessageIntern newmail = new MessageIntern(existfile, WriteProtected);
                Mails.Add(newmail);
                // getMail searches under the same lock. A request stored there before this file
                // was added is matched here, and one made after the add is found by getMail's own
                // search.
                lock (this) {
                    if (_id != null && (file as OnlineDirectoryEntryFile).ID == _id) {
                        _action(newmail);
                    }
                }
            }

        }
        /// <summary>
        /// End callback of the directory listing, again ignored for stale listings. On cancel the
        /// partial collection is dropped so the next read of Mails starts over. On completion a
        /// Mails change is raised so bindings pick up the filled collection.
        /// </summary>
        private void getChildEnd(bool canceled, object Parameter) {
            if (_Mails == Parameter) {
                if (canceled) {
                    if (_Mails != null) {
                        if (MailsHasHandle) {
                            _Mails.CollectionChanged -= MailsChanged;
                            MailsHasHandle = false;
                        }
                        _Mails = null;
                    }
                } else {
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(Mails)));
                }
            }

        }
        /// <summary>
        /// Name-only mailbox whose collection exists from the start and forwards its changes. With
        /// no source attached, it holds only what is added, and Reload leaves it unchanged.
        /// </summary>
        public MailBox(string Bezeichnung) {
            this._Bezeichnung = Bezeichnung;
            _Mails = new ObservableCollection<Message>();
            _Mails.CollectionChanged += MailsChanged;
            MailsHasHandle = true;
        }

        /// <summary>
        /// Exposes the node itself as its child list so tree views can bind to Children.
        /// </summary>
        new public ObservableCollection<MailBox> Children => this;

        private MailBox _Parent;
        public MailBox Parent { get => _Parent; private set => _Parent = value; }

        /// <summary>
        /// Both insert paths set Parent, so any child added through the collection knows its node.
        /// </summary>
        protected override void InsertItem(int index, MailBox item) {
            base.InsertItem(index, item);
            item.Parent = this;
        }
        protected override void SetItem(int index, MailBox item) {
            base.SetItem(index, item);
            item.Parent = this;
        }
        /// <summary>
        /// Goes through Mails, so on an unloaded mailbox this first starts its load and then adds
        /// to the new collection.
        /// </summary>
        public void Add(Message Item) {
            Mails.Add(Item);
        }

        /// <summary>
        /// Returns null on write-protected mailboxes. Otherwise it builds a FlowDocument, either
        /// empty or from original, stores it as a XamlPackage file in Path with the .mail document
        /// type, and adds the new MessageIntern to Mails.
        /// </summary>
        public MessageIntern newMail(string Titel, MessageIntern original = null, bool asnew = false) {
            if (WriteProtected == false) {
                FlowDocument flowdoc = new FlowDocument();
                TextRange textRange = new TextRange(flowdoc.ContentStart, flowdoc.ContentEnd);
                if (original == null) {
                    // Blank document: loads empty text, then sets the font to Segoe UI at size 12,
                    // or to the first system family if Segoe UI is not installed.
                    var mem = new MemoryStream();
                    StreamWriter writer = new StreamWriter(mem);
                    writer.Write("");
                    writer.Flush();
                    mem.Position = 0;
                    textRange.Load(mem, DataFormats.Text);
                    writer.Close();
                    var family = Fonts.SystemFontFamilies.Where(f => !string.IsNullOrWhiteSpace(f.Source) && f.Source.ToLower() == "segoe ui").FirstOrDefault();
                    if (family != null) {
                        flowdoc.FontFamily = family;
                    } else {
                        flowdoc.FontFamily = Fonts.SystemFontFamilies.First();
                    }
                    flowdoc.FontSize = 12;
                } else {
                    // The original body is read as a XamlPackage from its loaded Stream. If the
                    // background load has not finished yet, it is read straight from its file.
                    textRange.Load(original.Stream ?? original._StreamFile?.ToStream(true, true, true) as Stream, DataFormats.XamlPackage);
                    // For a reply-style copy (asnew false), a header with sender and date,
                    // preceded by two line breaks, is placed before the original blocks in a fresh
                    // document. With asnew true, the original content is reused unchanged.
                    if (!asnew) {
                        FlowDocument flowdoc2 = new FlowDocument();
                        var family = Fonts.SystemFontFamilies.Where(f => !string.IsNullOrWhiteSpace(f.Source) && f.Source.ToLower() == "segoe ui").FirstOrDefault();
                        if (family != null) {
                            flowdoc.FontFamily = family;
                        } else {
                            flowdoc.FontFamily = Fonts.SystemFontFamilies.First();
                        }
                        flowdoc2.FontSize = 12;
                        var block = flowdoc2.Blocks;
                        Run run = new Run(Environment.NewLine + Environment.NewLine + "-------------------- Orginal Nachricht von: " + original.Sender + " Datum: " + original.Datum.ToString() + " --------------------");
                        run.FontFamily = flowdoc.FontFamily;
                        run.FontSize = 12;
                        Paragraph para = new Paragraph(run);
                        para.FontFamily = flowdoc.FontFamily;
                        para.FontSize = 12;
                        block.Add(para);
                        // ToList takes a snapshot of the blocks before they are added to the other
                        // document.
                        foreach (var l in flowdoc.Blocks.ToList()) {
                            flowdoc2.Blocks.Add(l);
                        }
                        flowdoc = flowdoc2;
                        textRange = new TextRange(flowdoc.ContentStart, flowdoc.ContentEnd);
                    }
                }
                // Saved to memory and rewound to 0 so CreateFile reads the whole package.
                var messagemem = new MemoryStream();
                textRange.Save(messagemem, DataFormats.XamlPackage);
                messagemem.Position = 0;
                var message = new MessageIntern(Path.CreateFile(messagemem, Titel, Path.Bibliothek.GetDokumententypId(".mail").First), false);
                Mails.Add(message);
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Mails)));
                return message;
            }
            return null;
        }
        /// <summary>
        /// Null means not loaded. Mails creates the collection on first read, and several paths
        /// reset it to null to force a reload.
        /// </summary>
        private ObservableCollection<Message> _Mails;
        /// <summary>
        /// Returns at once; the collection is filled later. A PropertyChanged for Mails signals
        /// that loading has finished.
        /// </summary>
        public ObservableCollection<Message> Mails {
            get {
                if (_Mails == null) {
                    _Mails = new ObservableCollection<Message>();
                    // Query mailboxes load only while a mandant is active and while this mailbox
                    // is not already the one being loaded. Otherwise, a mailbox with a Path starts
                    // its file listing, passing _Mails as the token that getChild and getChildEnd
                    // compare against.
                    if (Query != null && WorkingMailbox != this && MainModule.ActMandant != null) {
                        // The worker is static and created once, so its three handlers are
                        // attached only once for all mailboxes.
                        if (QueryBW == null) {
                            QueryBW = new BackgroundWorker();
                            QueryBW.WorkerReportsProgress = true;
                            QueryBW.WorkerSupportsCancellation = true;
                            QueryBW.DoWork += LoadQuery;
                            QueryBW.ProgressChanged += AddMails;
                            QueryBW.RunWorkerCompleted += QueryComplete;
                        }
                        lock (QueryBW) {
                            // While a run is busy, it is cancelled and this mailbox becomes the
                            // queued next one. A previously queued mailbox loses its collection,
                            // so only the latest request is served and the other reloads on its
                            // next read; QueryComplete starts the queued mailbox.
                            if (QueryBW.IsBusy) {
                                QueryBW.CancelAsync();
                                if (NextMailbox != null) NextMailbox._Mails = null;
                                NextMailbox = this;
                            } else {
                                NextMailbox = null;
                                WorkingMailbox = this;
                                // The start is posted to the dispatcher, and busy is checked again
                                // there because another request may have started a run in between.
                                // The worker then raises progress and completion on the dispatcher
                                // thread.
                                App.Current.Dispatcher.BeginInvoke(() => {
                                    if (QueryBW.IsBusy) {
                                        QueryBW.CancelAsync();
                                        if (NextMailbox != null) NextMailbox._Mails = null;
                                        NextMailbox = this;
                                    } else {
                                        if (WorkingMailbox != null) QueryBW.RunWorkerAsync(this);
                                    }
                                    return;
                                });
                            }
                        }
                    } else {
                        if (Path != null)
                            Path.GetFilesAsync(getChild, getChildEnd, false, _Mails);
                    }
                }
                return _Mails;
            }
        }
        /// <summary>
        /// Shared by all query mailboxes. WorkingMailbox is the one being loaded, and NextMailbox
        /// is the one waiting for the current run to stop.
        /// </summary>
        private static MailBox NextMailbox;
        private static MailBox WorkingMailbox;
        private static BackgroundWorker QueryBW;

        /// <summary>
        /// Runs on the worker thread and pages through mb.Query. The page size doubles before every
        /// query while it is under 1000, giving 16, 32, 64, up to 512 and 1024, and then stays at
        /// 1024. The loop ends on a page shorter than requested, a cancel request, a missing
        /// worker, or any exception from the query.
        /// </summary>
        private static void LoadQuery(object sender, DoWorkEventArgs e) {
            var bw = sender as BackgroundWorker;
            if (e.Argument != null) {
                var mb = (MailBox)e.Argument;
                int offset = 0;
                int count = 8;
                // The mailbox is passed back as the result so QueryComplete knows which one
                // finished, also after a cancel.
                e.Result = e.Argument;
                IEnumerable<data.EntityClasses.Ereignisse> ereignisse = null;
                do {
                    if (count < 1000) {
                        count *= 2;
                    }
                    if (bw?.CancellationPending ?? true) break;
                    try {
                        // The data context is shared with the UI thread, so the query runs under
                        // its lock.
                        lock (mb.db) {
                            ereignisse = mb.Query
                            .Skip(offset)
                            .Take(count)
                            .ToArray();
                        }
                    } catch (Exception) {
                        break;
                    }
                    if (ereignisse != null) {
                        // Pages of fewer than 100 rows are reported one message at a time, and
                        // larger pages as a single batch. With the doubling sizes, the first three
                        // full pages (16, 32, 64) arrive row by row and later full pages arrive in
                        // batches.
                        if (ereignisse.Count() < 100) {
                            foreach (data.EntityClasses.Ereignisse e1 in ereignisse) {
                                if (bw?.CancellationPending ?? true) break;
                                if (e1 != null && mb?.QueryLibary != null && mb?.db != null) {
                                    bw.ReportProgress(0, new Tuple<MailBox, MessageEmaw>(mb, new MessageEmaw(e1, mb.QueryLibary) { db = mb.db }));
                                }
                            }
                        } else {
                            if (bw?.CancellationPending ?? true) break;
                            var _ereignisse = new List<MessageEmaw>();
                            foreach (data.EntityClasses.Ereignisse e1 in ereignisse) {
                                if (e1 != null && mb?.QueryLibary != null && mb?.db != null) {
                                    _ereignisse.Add(new MessageEmaw(e1, mb.QueryLibary) { db = mb.db });
                                }
                            }
                            bw.ReportProgress(0, new Tuple<MailBox, IEnumerable<MessageEmaw>>(mb, _ereignisse));
                        }
                        // Advances by the rows actually returned. The loop repeats only when the
                        // page was full; for example, 40 rows on a 64-row request ends it.
                        offset += ereignisse.Count();
                    }
                } while (ereignisse != null && ereignisse.Count() == count);
            }
        }
        /// <summary>
        /// Runs on the thread that started the worker. Adds a single message or a batch to the
        /// target mailbox, and skips this when that mailbox's collection has been dropped in the
        /// meantime.
        /// </summary>
        private static void AddMails(object sender, ProgressChangedEventArgs e) {
            if (e.UserState is Tuple<MailBox, MessageEmaw>) {
                var e1 = (Tuple<MailBox, MessageEmaw>)e.UserState;
                if (e1.Item1._Mails != null) {
                    e1.Item1._Mails.Add(e1.Item2);
                }
            } else {
                var e1 = (Tuple<MailBox, IEnumerable<MessageEmaw>>)e.UserState;
                if (e1.Item1._Mails != null) {
                    foreach (var e2 in e1.Item2) {
                        e1.Item1._Mails.Add(e2);
                    }
                }
            }
        }
        /// <summary>
        /// If another mailbox is queued, the finished one's collection, possibly cut short by the
        /// cancel, is dropped so it reloads on its next read, and the queued mailbox starts.
        /// Otherwise the change handler is attached to the filled collection, the worker is marked
        /// idle and a Mails change is raised.
        /// </summary>
        private static void QueryComplete(object sender, RunWorkerCompletedEventArgs e) {
            lock (QueryBW) {
                var mb = (MailBox)e.Result;
                if (NextMailbox != null) {
                    if (mb._Mails != null) {
                        if (mb.MailsHasHandle) {
                            mb._Mails.CollectionChanged -= mb.MailsChanged;
                            mb.MailsHasHandle = false;
                        }
                        mb._Mails = null;
                    }
                    WorkingMailbox = NextMailbox;
                    NextMailbox = null;
                    QueryBW.RunWorkerAsync(WorkingMailbox);
                } else {
                    if (mb._Mails != null) {
                        mb._Mails.CollectionChanged += mb.MailsChanged;
                        mb.MailsHasHandle = true;
                    }
                    WorkingMailbox = null;
                    mb.OnPropertyChanged(new PropertyChangedEventArgs(nameof(Mails)));
                }
            }
        }
        private string _Bezeichnung;
        /// <summary>
        /// Raised through the collection's protected OnPropertyChanged so bindings on the node
        /// refresh.
        /// </summary>
        public string Bezeichnung { get => _Bezeichnung; set { _Bezeichnung = value; OnPropertyChanged(new PropertyChangedEventArgs(nameof(Bezeichnung))); } }
        private bool _IsExpanded;
        public bool IsExpanded { get => _IsExpanded; set { _IsExpanded = value; OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsExpanded))); } }
        /// <summary>
        /// Forwards every change of the message list as a change of Mails, so bindings on the
        /// property refresh too.
        /// </summary>
        private void MailsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) {
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Mails)));
        }

        /// <summary>
        /// Does nothing unless message is in the loaded collection. A database message is marked
        /// deleted with time and user, detached from participant records and saved, and its file
        /// and attachment documents are deleted. Any other message just has its file deleted; in
        /// both cases it then leaves the list.
        /// </summary>
        public void DeleteMessage(Message message) {
            if (_Mails.Contains(message)) {
                if (message.IsEmawMessage) {
                    (message as MessageEmaw).Data.Ereignis.TechDatenGeloescht = true;
                    (message as MessageEmaw).Data.Ereignis.TechDatenGeloeschtDatum = System.DateTime.Now;
                    (message as MessageEmaw).Data.Ereignis.TechDatenGeloeschtUser = MainModule.ActUser.Acronym;

                    // Under the data context lock, finds participants with an open (not Erledigt)
                    // slot pointing at this event, in any of six slot kinds.
                    IEnumerable<data.EntityClasses.TeilnehmerEmawDaten> teilnehmerArray;
                    lock(db) {
                        teilnehmerArray = db.TeilnehmerEmawDaten
                            .Where(t => (!t.AnmeldungKontakt.Erledigt && t.AnmeldungKontakt.ID == (message as MessageEmaw).Data.Ereignis.EreignisID == true) ||
                                        (!t.RueckmeldungKontakt.Erledigt && t.RueckmeldungKontakt.ID == (message as MessageEmaw).Data.Ereignis.EreignisID == true) ||
                                        (!t.Anmeldung.Erledigt && t.Anmeldung.ID == (message as MessageEmaw).Data.Ereignis.EreignisID == true) ||
                                        (!t.Eintritt.Erledigt && t.Eintritt.ID == (message as MessageEmaw).Data.Ereignis.EreignisID == true) ||
                                        (!t.Austritt.Erledigt && t.Austritt.ID == (message as MessageEmaw).Data.Ereignis.EreignisID == true) ||
                                        (!t.AsaPhase1Ende.Erledigt && t.AsaPhase1Ende.ID == (message as MessageEmaw).Data.Ereignis.EreignisID == true))
                            .OrderByDescending(t => t.ID)
                            .ToArray();
                    }
                    // For each participant, only the first matching slot in this order has its ID
                    // and Datum cleared, and the view is asked to refresh.
                    foreach (var teilnehmer in teilnehmerArray) {
                        if (!teilnehmer.AnmeldungKontakt.Erledigt && teilnehmer.AnmeldungKontakt.ID == (message as MessageEmaw).Data.Ereignis.EreignisID) {
                            teilnehmer.AnmeldungKontakt.ID = null;
                            teilnehmer.AnmeldungKontakt.Datum = null;
                            BasePage.NotifyRefreshEmawView();
                        } else if (!teilnehmer.RueckmeldungKontakt.Erledigt && teilnehmer.RueckmeldungKontakt.ID == (message as MessageEmaw).Data.Ereignis.EreignisID) {
                            teilnehmer.RueckmeldungKontakt.ID = null;
                            teilnehmer.RueckmeldungKontakt.Datum = null;
                            BasePage.NotifyRefreshEmawView();
                        } else if (!teilnehmer.Anmeldung.Erledigt && teilnehmer.Anmeldung.ID == (message as MessageEmaw).Data.Ereignis.EreignisID) {
                            teilnehmer.Anmeldung.ID = null;
                            teilnehmer.Anmeldung.Datum = null;
                            BasePage.NotifyRefreshEmawView();
                        } else if (!teilnehmer.Eintritt.Erledigt && teilnehmer.Eintritt.ID == (message as MessageEmaw).Data.Ereignis.EreignisID) {
                            teilnehmer.Eintritt.ID = null;
                            teilnehmer.Eintritt.Datum = null;
                            BasePage.NotifyRefreshEmawView();
                        } else if (!teilnehmer.Austritt.Erledigt && teilnehmer.Austritt.ID == (message as MessageEmaw).Data.Ereignis.EreignisID) {
                            teilnehmer.Austritt.ID = null;
                            teilnehmer.Austritt.Datum = null;
                            BasePage.NotifyRefreshEmawView();
                        } else if (!teilnehmer.AsaPhase1Ende.Erledigt && teilnehmer.AsaPhase1Ende.ID == (message as MessageEmaw).Data.Ereignis.EreignisID) {
                            teilnehmer.AsaPhase1Ende.ID = null;
                            teilnehmer.AsaPhase1Ende.Datum = null;
                            BasePage.NotifyRefreshEmawView();
                        }
                    }
                    (message as MessageEmaw).Data.Ereignis.Save(db);
                    (message as MessageEmaw).Data.emawFile.Delete();
                    // Each attachment is deleted through a new OnlineDirectoryEntryFile built from
                    // its document and its first metadata entry.
                    foreach (var a in (message as MessageEmaw).Data.Anlagen) {
                        new OnlineDirectoryEntryFile { File = a.Dokument, LastMeta = a.Dokument.Metadaten.FirstOrDefault(), DbConnectionString = MainModule.DbConnectionString }.Delete();
                    }
                } else {
                    message._StreamFile.Delete();
                }
                _Mails.Remove(message);
            }
        }

        /// <summary>
        /// Saves the whole subtree first so pending edits are written before the collections are
        /// dropped.
        /// </summary>
        public void Reload() {
            Save();
            RekReload();
        }

        /// <summary>
        /// Only loaded mailboxes with a source are reset, and reading Mails right after restarts
        /// the load. Children are reached through Reload, so each subtree is saved again before it
        /// reloads.
        /// </summary>
        private void RekReload() {
            if (_Mails != null) {
                if ((Path != null || Query != null)) {
                    if (MailsHasHandle) {
                        _Mails.CollectionChanged -= MailsChanged;
                        MailsHasHandle = false;
                    }
                    _Mails = null;
                    var h = Mails;
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(Mails)));
                }
            }
            foreach (var c in Children) {
                c.Reload();
            }
        }

        /// <summary>
        /// Only loaded messages are saved, and unloaded mailboxes are skipped without starting a
        /// load. Both loops iterate over array snapshots.
        /// </summary>
        public void Save() {
            if (_Mails != null) {
                foreach (var m in _Mails.ToArray()) {
                    m.Save(db);
                }
            }
            foreach (var c in Children.ToArray()) {
                c.Save();
            }
        }
        /// <summary>
        /// Before the mailbox is loaded, this asks the database query directly. Once a collection
        /// exists, it answers only from what has arrived so far, which may be partial while loading
        /// runs.
        /// </summary>
        public bool HasMessage(Guid EreignisID) {
            if (_Mails == null) {
                lock (db) {
                    return Query.Where(e => e.EreignisID == EreignisID).Any();
                }
            } else {
                return _Mails.Where(m => m.IsEmawMessage && (m as MessageEmaw).Data.EreignisID == EreignisID).Any();
            }
        }
        /// <summary>
        /// True as soon as a collection exists, even while it is still being filled.
        /// </summary>
        public bool HasLoaded => _Mails != null;
        /// <summary>
        /// Records whether MailsChanged is attached to _Mails, so the detach paths remove it only
        /// when it was attached.
        /// </summary>
        private bool MailsHasHandle;
    }
    /// <summary>
    /// Base of all messages held by a MailBox. Content is read lazily from _StreamFile, and the
    /// display name is kept in the file's name.
    /// </summary>
    public abstract class Message : INotifyPropertyChanged {
        public abstract DateTime Datum { get; }
        public abstract void Save(data.QlDataContext db);
        /// <summary>
        /// Created on the first read of Stream and never reset, so the file is loaded at most once
        /// per message.
        /// </summary>
        private BackgroundWorker bw;
        internal DirectoryEntryFile _StreamFile;
        internal Stream _Stream;
        private void LoadStream(object sender, DoWorkEventArgs e) {
            e.Result = _StreamFile.ToStream(true, this.IsReadOnly, true);
        }
        private void StreamLoaded(object sender, RunWorkerCompletedEventArgs e) {
            Stream = e.Result as Stream;
        }
        /// <summary>
        /// Returns null until the background load completes. StreamLoaded then sets the stream and
        /// raises a change so bindings read again, and every later read rewinds to position 0 so
        /// each consumer starts at the beginning.
        /// </summary>
        public Stream Stream {
            get {
                if (_Stream == null) {
                    if (_StreamFile != null && bw == null) {
                        bw = new BackgroundWorker();
                        bw.DoWork += LoadStream;
                        bw.RunWorkerCompleted += StreamLoaded;
                        bw.RunWorkerAsync();
                    }
                } else {
                    _Stream.Position = 0;
                }
                return _Stream;
            }
            private set {
                // Streams that cannot seek are copied into memory, because the getter rewinds on
                // each read.
                if (value.CanSeek) {
                    _Stream = value;
                } else {
                    _Stream = new MemoryStream();
                    value.CopyTo(_Stream);
                }
                NotifyPropertyChanged("Stream");
            }
        }

        private string _Bezeichnung;
        public string Bezeichnung {
            get {
                if (_StreamFile != null) {
                    // The file name may carry a suffix after the unit separator character, and
                    // only the part before it is shown.
                    return _StreamFile.Bezeichnung.Split('\u001F')[0];
                } else {
                    return _Bezeichnung;
                }
            }
            set {
                _Bezeichnung = value;
                if (_StreamFile != null) {
                    // When the stored name has a suffix, the separator and the part after it are
                    // appended to the new name. Only in that case is the result cut to 252 characters plus
                    // "…", which gives 253.
                    var test = _StreamFile.Bezeichnung.Split('\u001F');
                    if (test.Length > 1) {
                        value += '\u001F' + test[1];
                        if (value.Length > 255) {
                            value = value.Substring(0, 252) + "…";
                        }
                    }
                    _StreamFile.Bezeichnung = value;
                }
                NotifyPropertyChanged(nameof(Bezeichnung));
            }
        }
        internal string _Sender;
        public string Sender => _Sender;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Nothing in this class assigns these, so they stay null unless a subclass overrides them.
        /// </summary>
        public virtual string TraegerNr { get; private set; }
        public virtual string MassnahmeNr { get; private set; }

        public virtual EreignisStatus Status { get; set; }
        /// <summary>
        /// The two flags are negations of each other and are derived from the runtime type.
        /// </summary>
        public bool IsNotEmawMessage => !IsEmawMessage;

        public bool IsEmawMessage => this is MessageEmaw;

        /// <summary>
        /// Messages start read-only.
        /// </summary>
        private bool _ReadOnly = true;
        public bool IsReadOnly { get => _ReadOnly; set { _ReadOnly = value; NotifyPropertyChanged(nameof(IsReadOnly)); } }

        /// <summary>
        /// Internal so subclasses and MailBox code in the assembly can raise change events.
        /// </summary>
        internal void NotifyPropertyChanged(string Propertyname) {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(Propertyname));
        }
    }
}
