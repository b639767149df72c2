/*
 * Shows the access rights of the application's pages as a searchable list and passes requests to
 * change rights through the application's rights guard. Rows arrive one at a time from the base
 * page's background load through LoadDataAsyncPartial into a PageCollection, which the XAML
 * reaches through the "Pages" data provider. The final loaded object goes to the "TeilnehmerData"
 * provider. Typing a page term or a node term starts a delayed BackgroundWorker pass that filters
 * rows by caption and by nested exception captions, then raises "Pages". Commands that change
 * rights ask RightsGuard first and are disabled while the page is read-only.
 */
namespace Priletra.life
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media.Effects;
    using Raldero.Components.Dialogs;
    using Raldero.Types.Enums;
    using Priletra.Navigator;
    using seltania.controlsWPF;
    using Priletra.life;
    using Priletra.life.Resources;

    /// <summary>
    /// Interaktionslogik für SecurityPage.xaml 
    /// </summary>
    public partial class SecurityPage : BasePage {
        /// <summary>
        /// Object that LoadDataAsyncComplete takes from the finished load; it is handed to
        /// TeilnehmerDataProvider so the bindings on that provider can show it.
        /// </summary>
        Priletra.life.data.EntityClasses.Objects TnRights;
        public static RoutedCommand PageRightsCommand = new RoutedCommand("Rights_CONFIG", typeof(SecurityPage));
        public static RoutedCommand TnRightsCommand = new RoutedCommand("TnRights_CONFIG", typeof(SecurityPage));
        /// <summary>
        /// Unlike the other command names, this one carries three segments separated by "|": an
        /// identifier, a caption and a description text.
        /// </summary>
        public static RoutedCommand CheckRightsCommand = new RoutedCommand("Rights_CHECK|Berechtigungen analysieren|\u00D6ffnet einen Assistenten um die Berechtigungen eines Benutzers zu Analysieren", typeof(SecurityPage));
        public static RoutedCommand MainWindowCommand = new RoutedCommand("MainWindowRights_CONFIG", typeof(SecurityPage));
        
        #region Pages
        /// <summary>
        /// Built once by reflection over the entry assembly: the name of every type assignable to
        /// BasePage, with BasePage itself left out.
        /// </summary>
        static IEnumerable<string> Pages = (from t in System.Reflection.Assembly.GetEntryAssembly().GetTypes() where typeof(BasePage).IsAssignableFrom(t) && t != typeof(BasePage) select t.Name).ToArray();
        /// <summary>
        /// Six fixed names, each in the form "BibliothekPage[...]" with a qualifier in brackets.
        /// </summary>
        static IEnumerable<string> LibPermissionNames = new string[] {"BibliothekPage[Dokumentensuche]", "BibliothekPage[Teilnehmer]", "BibliothekPage[TeilnehmerStammdaten]", "BibliothekPage[TeilnehmerStammdaten(Global)]", "BibliothekPage[Teilnehmer(Global)]", "BibliothekPage[Lokal]"};
        static Type[] ExceptedPageTypes = {typeof(BibliothekPage), typeof(SecurityPage), typeof(Content.Allgemein.StartPage), typeof(BasePageTestPage), typeof(MultiScriptDatenbankenPage), typeof(TRFRoutingPage), typeof(AktivierungenPage), typeof(BestandsPage), typeof(EreignissePage), typeof(TelefonjournalPage), typeof(QMStatistikPage)};
        
        /// <summary>
        /// One row of the tree: Caption is what the page search matches, and ExceptionRights holds
        /// child nodes that may nest to any depth.
        /// </summary>
        public class RightsTreeNode {
            /// <summary>
            /// Wahr wenn irgend ein Exceptions Common-Name enthält
            /// </summary>
            public bool HasExceptionWith(string Search) {
                // A null ExceptionRights means no children, so the result is false.
                if (this.ExceptionRights != null) {
                    foreach (RightsTreeNode r in this.ExceptionRights) {
                        // Search is not lowercased here, so it must already be lower case; the
                        // caller passes lastDeepSearch, which SearchDo stored lowercased. For
                        // example, "druck" matches a child captioned "Drucken erlauben".
                        if (r.Caption.ToLower().Contains(Search)) {
                            return true;
                        }
                    }
                    // Only after no direct child matched does it recurse, so the children on one
                    // level are checked before the deeper levels.
                    foreach (RightsTreeNode r in this.ExceptionRights) {
                        if (r.HasExceptionWith(Search)) {
                            return true;
                        }
                    }
                }
                return false;
            }
            public string Caption {
                get;
                set;
            }
            public string SubCaption {
                get;
                set;
            }
            public RightsTreeData PageRight {
                get;
                set;
            }
            public IEnumerable<RightsTreeData> CommandRights {
                get;
                set;
            }
            public IEnumerable<RightsTreeNode> ExceptionRights {
                get;
                set;
            }
            
            /// <summary>
            /// Data for one right. PageRight is the access-rights entity, and the command handlers
            /// read the object name they pass on from PageRight.Object.Objectname.
            /// </summary>
            public class RightsTreeData {
                public string Bezeichnung {
                    get;
                    set;
                }
                public string Rightstatus {
                    get;
                    set;
                }
                public Priletra.life.data.EntityClasses.AccessRights PageRight {
                    get;
                    set;
                }
            }

            
        }
        /// <summary>
        /// One list entry. PageTree is the node that the filters in PageCollection test; the two
        /// entity properties carry the page object and its command objects.
        /// </summary>
        public class PageRight {
            public Priletra.life.data.EntityClasses.Objects PageObject {
                get;
                set;
            }
            public IEnumerable<Priletra.life.data.EntityClasses.Objects> CommandObjects {
                get;
                set;
            }
            public RightsTreeNode PageTree {
                get;
                set;
            }
        }
        #endregion
        /// <summary>
        /// Holds every loaded row and exposes a filtered view as Pages. The BackgroundWorker
        /// instance also serves as the lock for the search terms.
        /// </summary>
        public class PageCollection : INotifyPropertyChanged {
            void OnPropChanged(string Name) {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(Name));
            }
            
            public event PropertyChangedEventHandler PropertyChanged;
            
            BackgroundWorker BW = new BackgroundWorker();
            /// <summary>
            /// The complete set of rows, which filtering never shrinks; each pass builds a new list
            /// from it.
            /// </summary>
            List<PageRight> Pagelist = new List<PageRight>();
            /// <summary>
            /// Result of the last filter pass. While it is null, Pages returns a copy of the full
            /// list.
            /// </summary>
            public IEnumerable<PageRight> _pages;
            /// <summary>
            /// The last two terms a pass used, stored in lower case, or null when that term was
            /// blank; PSearch and DSearch hold the text as typed.
            /// </summary>
            string lastSearch;
            string PSearch;
            string lastDeepSearch;
            string DSearch;
            
            public PageCollection() {
                this.BW.DoWork += new DoWorkEventHandler(this.SearchDo);
                this.BW.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.SearchDone);
            }
            
            public void Add(PageRight right) {
                this.Pagelist.Add(right);
            }
            public void Clear() {
                this.Pagelist.Clear();
            }
            public string PageSearch {
                get {
                    return this.PSearch;
                }
                set {
                    // Stores the term under the lock so a running pass and SearchDone see a
                    // consistent value, then asks for a new pass.
                    if (value != this.PSearch) {
                        lock (this.BW) {
                            this.PSearch = value;
                        }
                        this.Search();
                    }
                }
            }
            public string NodeSearch {
                get {
                    return this.DSearch;
                }
                set {
                    if (value != this.DSearch) {
                        lock (this.BW) {
                            this.DSearch = value;
                        }
                        this.Search();
                    }
                }
            }
            
            public void Search() {
                lock (this.BW) {
                    // Starts a pass only if a term differs from the one last used. Because the
                    // stored terms are lowercased, a typed term with capitals always differs and
                    // starts a pass; SearchDone compares without case. While the worker is busy
                    // nothing starts, and SearchDone picks up the change.
                    if (this.lastSearch != this.PSearch || this.lastDeepSearch != this.DSearch) {
                        if (!this.BW.IsBusy) {
                            this.BW.RunWorkerAsync();
                        }
                    }
                }
            }
            /// <summary>
            /// Runs on the worker thread. When at least one term is set it first waits 500 ms, so
            /// text typed during that pause is read in the same pass. It then records the
            /// lowercased terms and filters Pagelist.
            /// </summary>
            public void SearchDo(object sender, DoWorkEventArgs e) {
                // Both terms blank skips the wait, and the next steps copy the full list.
                if (string.IsNullOrWhiteSpace(this.PSearch)) {
                    this.lastSearch = null;
                    if (string.IsNullOrWhiteSpace(this.DSearch)) {
                        this.lastDeepSearch = null;
                    } else {
                        System.Threading.Thread.Sleep(500);
                        if ((this.DSearch == null)) {
                            this.lastDeepSearch = null;
                        } else {
                            this.lastDeepSearch = this.DSearch.ToLower();
                        }
                    }
                } else if (string.IsNullOrWhiteSpace(this.DSearch)) {
                    this.lastDeepSearch = null;
                    System.Threading.Thread.Sleep(500);
                    if ((this.PSearch == null)) {
                        this.lastSearch = null;
                    } else {
                        this.lastSearch = this.PSearch.ToLower();
                    }
                } else {
                    System.Threading.Thread.Sleep(500);
                    if ((this.PSearch == null)) {
                        this.lastSearch = null;
                    } else {
                        this.lastSearch = this.PSearch.ToLower();
                    }
                    if ((this.DSearch == null)) {
                        this.lastDeepSearch = null;
                    } else {
                        this.lastDeepSearch = this.DSearch.ToLower();
                    }
                }
                // Chooses one of four filters: none, nested exception captions only, page caption
                // only, or both combined with AND.
                if (string.IsNullOrWhiteSpace(this.lastSearch)) {
                    if (string.IsNullOrWhiteSpace(this.lastDeepSearch)) {
                        // ToList takes a snapshot, so later Add calls do not change the list the
                        // binding already holds.
                        this._pages = this.Pagelist.ToList();
                    } else {
                        this._pages = this.Pagelist.Where((SecurityPage.PageRight p) => {
                            return p.PageTree.HasExceptionWith(lastDeepSearch);
                        }).ToList();
                    }
                } else if (string.IsNullOrWhiteSpace(this.lastDeepSearch)) {
                    this._pages = this.Pagelist.Where((SecurityPage.PageRight p) => {
                        return p.PageTree.Caption.ToLower().Contains(lastSearch);
                    }).ToList();
                } else {
                    this._pages = this.Pagelist.Where((SecurityPage.PageRight p) => {
                        return (p.PageTree.Caption.ToLower().Contains(lastSearch) && p.PageTree.HasExceptionWith(lastDeepSearch));
                    }).ToList();
                }
            }
            /// <summary>
            /// Runs back on the thread that started the worker. If both terms it filtered on
            /// still match the current text (ignoring case, or both blank), it raises
            /// "Pages" so the binding reads the new list. Otherwise it starts another pass with the
            /// newer text. Because this runs under the same lock as Search, a change made during a
            /// pass is picked up here instead of being lost.
            /// </summary>
            public void SearchDone(object sender, RunWorkerCompletedEventArgs e) {
                lock (this.BW) {
                    // Example: the pass used "kurs" while the user has since typed "Kurse";
                    // "kurse" differs from "kurs", so the worker runs again. A term cleared to
                    // blank counts as matching a null stored term.
                    if (((this.lastSearch == null && string.IsNullOrWhiteSpace(this.PSearch)) || 
                                (this.lastSearch != null && this.PSearch != null && this.lastSearch == this.PSearch.ToLower())) && 
                                ((this.lastDeepSearch == null && string.IsNullOrWhiteSpace(this.DSearch)) || 
                                (this.lastDeepSearch != null && this.DSearch != null && this.lastDeepSearch == this.DSearch.ToLower()))) {
                        this.Changed("Pages");
                    } else {
                        this.BW.RunWorkerAsync();
                    }
                }
            }
            
            public IEnumerable<PageRight> Pages {
                get {
                    if (this._pages != null) {
                        return this._pages;
                    } else {
                        // Before any search has run, the binding gets a fresh copy of every row
                        // added so far.
                        IEnumerable<PageRight> ret = this.Pagelist.ToList();
                        return ret;
                    }
                }
            }
            
            public void Changed(string Propertyname) {
                this.OnPropChanged(Propertyname);
            }
        }
        #region Constructor
        PageCollection PageRights;
        ObjectDataProvider TeilnehmerDataProvider;
        Priletra.life.Managers.Permissions.RightsGuard RightsGuard;
        
        /// <summary>
        /// Expects two resources in the XAML: "TeilnehmerData" and "Pages". The ObjectInstance of
        /// "Pages" must be a PageCollection, and the rights manager must be a RightsGuard, or the
        /// casts throw.
        /// </summary>
        public SecurityPage() {
            this.InitializeComponent();
            this.RightsGuard = ((Priletra.life.Managers.Permissions.RightsGuard)(MainWindow.PageManager.RightManager));
            this.TeilnehmerDataProvider = ((ObjectDataProvider)(this.FindResource("TeilnehmerData")));
            this.PageRights = ((PageCollection)(((ObjectDataProvider)(this.FindResource("Pages"))).ObjectInstance));
        }
        #endregion
        #region Basepage logic
        /// <summary>
        /// Returns Benutzer whatever page name or flag is passed; the instance override below does
        /// the same.
        /// </summary>
        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard) {
            return PageRightZuständigkeitart.Benutzer;
        }
        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) {
            return PageRightZuständigkeitart.Benutzer;
        }
        /// <summary>
        /// Registers four menu entries: the close entry calls CloseAndSaveActionMenu directly, and
        /// the other three raise the routed commands declared above.
        /// </summary>
        protected override void ActivateActionMenu() {
            this.AddMenuItem(new RoutedEventHandler(this.CloseAndSaveActionMenu), "Schließen", Priletra.Navigator.BasePageCore.Icons.WriteTemplateIX16, false, Priletra.Navigator.BasePageCore.IconColors.Green, Priletra.Navigator.BasePageCore.IconColors.Global, false);
            this.AddMenuItem(CheckRightsCommand, "Berechtigungen analysieren", Priletra.Navigator.BasePageCore.Icons.CheckFormatIX16, true, Priletra.Navigator.BasePageCore.IconColors.Blue, Priletra.Navigator.BasePageCore.IconColors.Global, false);
            this.AddMenuItem(TnRightsCommand, "Zugriffsrechte auf Personen", Priletra.Navigator.BasePageCore.Icons.ExecFontIColorXIX16, true, Priletra.Navigator.BasePageCore.IconColors.Gold, Priletra.Navigator.BasePageCore.IconColors.Global, false);
            this.AddMenuItem(MainWindowCommand, "Berechtigungen im Menüband", Priletra.Navigator.BasePageCore.Icons.ExecFontIColorXIX16, false, Priletra.Navigator.BasePageCore.IconColors.Gold, Priletra.Navigator.BasePageCore.IconColors.Global, false);
        }
        
        private void PageRightsCommandExecuted(object sender, ExecutedRoutedEventArgs e) {
            // The CanExecute handler below makes sure the parameter is a RightsTreeNode. The
            // object name reached through PageRight.PageRight.Object is used both for the
            // permission check and as the argument to ChangeRightsCommand.
            if (this.RightsGuard.AllowChangeRights(((RightsTreeNode)(e.Parameter)).PageRight.PageRight.Object.Objectname, default(PageRightZuständigkeitart?))) {
                this.ChangeRightsCommand.Execute(((RightsTreeNode)(e.Parameter)).PageRight.PageRight.Object.Objectname, this);
            } else {
                this.RightsGuard.ShowNoAccess();
            }
        }
        
        private void PageRightsCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = ((this.IsReadOnly == false) && (e.Parameter is RightsTreeNode));
        }
        
        private void TnRightsCommandExecuted(object sender, ExecutedRoutedEventArgs e) {
            // Rights on persons are gated by a separate guard check and by their own denial
            // message.
            if (this.RightsGuard.AllowTnChangeRights()) {
                // Passes the Teilnehmer mode instead of a page name.
                this.ChangeRightsCommand.Execute(Priletra.Navigator.IPageRightsManager.NonePageModus.Teilnehmer, this);
            } else {
                this.RightsGuard.ShowNoTnAccess();
            }
        }
        
        private void TnRightsCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = (this.IsReadOnly == false);
        }
        private void CheckRightsCommandExecuted(object sender, ExecutedRoutedEventArgs e) {
            // Opens the analysis wizard. Its CanExecute is always true, so this works even on a
            // read-only page.
            new CheckUserRightsWizard().ShowDialog(false);
        }
        
        private void CheckRightsCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }
        
        private void MainWindowCommandExecuted(object sender, ExecutedRoutedEventArgs e) {
            // Uses the same guard check and denial message as the person-rights command, but
            // passes the fixed target "MainWindow".
            if (this.RightsGuard.AllowTnChangeRights()) {
                this.ChangeRightsCommand.Execute("MainWindow", this);
            } else {
                this.RightsGuard.ShowNoTnAccess();
            }
        }
        
        private void MainWindowCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = (this.IsReadOnly == false);
        }
        protected override bool LoadDataAsyncBegin(object Argument) {
            // Returns false whatever Argument holds.
            return false;
        }
        protected override bool LoadDataAsyncComplete(System.ComponentModel.BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled) {
            // On a load error the user gets Abort, Retry or Ignore, with Ignore as the default.
            // Only Retry returns false; Abort and Ignore fall through and return true.
            if ((Exception != null)) {
                Raldero.Components.Dialogs.MsgResult mr = Raldero.Components.Dialogs.Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, Raldero.Components.Dialogs.MsgButtons.AbortRetryIgnore, Raldero.Components.Dialogs.MsgIcons.Stop, Raldero.Components.Dialogs.MsgResult.Ignore, Exception);
                if ((mr != Raldero.Components.Dialogs.MsgResult.Ignore)) {
                    if ((mr == Raldero.Components.Dialogs.MsgResult.Retry)) {
                        return false;
                    }
                }
            } else {
                // On success LoadedData must be an Objects entity. Raising "Pages" afterwards
                // makes the binding read the rows that the partial updates added.
                this.TnRights = (Priletra.life.data.EntityClasses.Objects)LoadedData;
                this.TeilnehmerDataProvider.ObjectInstance = this.TnRights;
                this.PageRights.Changed("Pages");
            }
            return true;
        }
        protected override void LoadDataAsyncPartial(System.ComponentModel.BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded) {
            // Each progress report must carry one PageRight; it is added to the full list only,
            // and no change is raised here.
            this.PageRights.Add(((PageRight)(PartialLoadedData)));
        }
        
        /// <summary>
        /// Override this function to provide data to the Database in the background in case of saving
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false) {
            // The dialog maps Abort to true and Ignore to false; any other answer, such as Retry,
            // goes round the loop again.
            while (true) {
                try {
                    return true;
                } catch (System.Exception Exception) {
                    switch (Raldero.Components.Dialogs.Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, Raldero.Components.Dialogs.MsgButtons.AbortIgnoreRetry, Raldero.Components.Dialogs.MsgIcons.Stop, Raldero.Components.Dialogs.MsgResult.Ignore, Exception)) {
                        case Raldero.Components.Dialogs.MsgResult.Abort:
                            return true;
                        case Raldero.Components.Dialogs.MsgResult.Ignore:
                            return false;
                    }
                }
            }
        }
        // These Methods are for public use
        public override void Print(bool Preview, bool Design) {
        }
        #endregion
    }
}
