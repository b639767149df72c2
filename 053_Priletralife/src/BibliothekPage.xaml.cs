/*
 * Code-behind for a WPF page that shows document libraries (online, local and participant-related)
 * in a tree and a file grid. It also works out which rights name, title, description and
 * responsibility kind apply to each way the page is opened. Every constructor chains down to the
 * parameterless one. That one builds the UI, takes the BibliothekViewModel from the DataContext,
 * starts in search mode and wires the focus, key, selection and drag-drop handlers. The other
 * constructors switch search mode off and set participant, modal, order or category state. The
 * rights members read that state and the head of Bibliotheken in a fixed branch order. A grid
 * filter hook rewrites single size comparisons into size ranges, and Clear detaches the hooks
 * again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Raldero.Components.Editors;
using Raldero.Components.GridControl;
using Raldero.Components.Shell;
using Raldero.Components.Threading;
using Priletra.ai.Desktop;
using Priletra.emaw.Core;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.TypedListClasses;
using Priletra.life.Identity;
using Priletra.life.Reporting.ExportExcel;
using Priletra.life.QueryLibrary;
using Priletra.Navigator;
using Priletra.Resources;
using Priletra.life.Resources;
using Priletra.life.Types;
using Raldero.Types.Enums;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Grid;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Priletra.life.data.EntityClasses;
using Priletra.life.Reporting.Template;
using DevExpress.Xpf.Grid.TreeList;
using ProcessExecutionMode = Raldero.Infrastructure.Threading.ProcessExecutionMode;
using TreeListView = DevExpress.Xpf.Grid.TreeListView;

namespace Priletra.life
{
    public partial class BibliothekPage : BasePage
    {
        /// <summary>
        /// Files are opened read-only while other processes may keep reading, writing and deleting
        /// them.
        /// </summary>
        public const FileShare DefaultFileShareMode = FileShare.ReadWrite | FileShare.Delete;
        public const FileAccess DefaultFileAccessMode = FileAccess.Read;
        public const FileMode DefaultFileMode = FileMode.Open;
        /// <summary>
        /// Assigned from the XAML DataContext in the parameterless constructor; most later members
        /// dereference it.
        /// </summary>
        public BibliothekViewModel ViewModel;
        private FirmenBase CurrentContact = null;
        /// <summary>
        /// Derives a rights name from a constructor argument array without building a page,
        /// returning the names the instance GetRightsName produces for the corresponding page
        /// state. The array length selects the argument shape, and counts above four throw.
        /// </summary>
        public static String GetRightsName(Object[] Params)
        {
            if (Params == null || !Params.Any())
            {
                return "Dokumentensuche";
            }
            else if (Params.Length == 1)
            {
                // Example: { true } gives "Teilnehmer" and { false } gives "Lokal". A non-Boolean
                // such as an Int64 order ID also gives "Teilnehmer", because that constructor
                // chains to the true case.
                if (Params[0] is Boolean)
                {
                    if ((Boolean)Params[0])
                    {
                        return "Teilnehmer";
                    }
                    else
                    {
                        return "Lokal";
                    }
                }
                else
                {
                    return "Teilnehmer";
                }
            }
            else if (Params.Length == 2)
            {
                // An InterneBibliotheksarten in either slot names a typed library. Otherwise the
                // first argument is read as a category ID, so { 17, "Akten" } gives "#17", and a
                // null first argument gives just "#".
                if (Params[0] is InterneBibliotheksarten)
                {
                    return ((InterneBibliotheksarten)Params[0]).ToString();
                }
                else if (Params[1] is InterneBibliotheksarten)
                {
                    return ((InterneBibliotheksarten)Params[1]).ToString();
                }
                return "#" + Params[0]?.ToString();
            }
            else if (Params.Length == 3)
            {
                // With a person first, the third argument must be a Boolean; the unboxing cast
                // throws InvalidCastException otherwise. False gives the Stammdaten name and true
                // the plain participant name.
                if (Params[0] is PersonenBase)
                {
                    if (!(Boolean)Params[2])
                    {
                        return "TeilnehmerStammdaten(Global)";
                    }
                    else
                    {
                        return "Teilnehmer(Global)";
                    }
                }
                else if (Params[0] is Boolean)
                {
                    if (!(Boolean)Params[0])
                    {
                        return "TeilnehmerStammdaten";
                    }
                    else
                    {
                        return "Auswahl";
                    }
                }
                // Other three-argument shapes, such as (KategorieID, Bezeichnung, rootID), fall
                // back to "#" plus the first argument.
                return "#" + Params[0]?.ToString();
            }
            else if (Params.Length == 4)
            {
                // Four arguments are either a participant shape with ShowSaveFileName or
                // AuftragID, or (KategorieID, Bezeichnung, Path, Filename), which ends in the "#"
                // branch.
                if (Params[0] is Boolean)
                {
                    if (!(Boolean)Params[0])
                    {
                        return "TeilnehmerStammdaten";
                    }
                    else
                    {
                        return "Auswahl";
                    }
                }
                return "#" + Params[0]?.ToString();
            }
            else
            {
                throw new Exception("Falsche Parameter Anzahl.");
            }
        }
        /// <summary>
        /// A "#" name carries only a numeric category ID, so the title shows the root tree node
        /// title of the head library instead. This cast requires that library to be an
        /// OnlineDokumentenBibliothek. The setter discards values.
        /// </summary>
        public override string RightsTitle { get { var s = this.GetRightsName(); if (s.StartsWith("#")) return "Bibliothek: " + ((OnlineDokumentenBibliothek)Bibliotheken.ElementAtOrDefault(0)).DirectoryRootTreeNode.Title; return "Bibliothek: " + s; } set { } }
        /// <summary>
        /// Uses the same branch order as GetRightsName, so each description belongs to the rights
        /// name of the same branch. Adding a case means changing both members in the same place.
        /// </summary>
        public override string RightsDescription
        {
            get
            {
                if (ViewModel != null && ViewModel.IsSearch)
                {
                    return "Dieser Programmbereich ermöglicht es in den angelegten Onlinebibliotheken nach Dateien zu suchen";
                }
                else if (Bibliotheken == null)
                {
                    return "";
                }
                else if (IsActualTeilnehmer)
                {
                    return "Dieser Programmbereich entspricht den Dokumenten der Teilnehmer erreichbar über den ausgewählten Teilnehmer im Teilnehmerfilter";
                }
                else if (ÜbergebenerTn != null || (ViewModel.IsEmbeddedInPage && !TnTvMode && !KategorieArt.HasValue))
                {
                    if (ViewModel.IsEmbeddedInPage)
                    {
                        return "Dieser Programmbereich entspricht den Dokumenten der Teilnehmer erreichbar über die Verwaltung";
                    }
                    return "Dieser Programmbereich entspricht den Dokumenten in den Teilnehmerstammdaten erreichbar über die Verwaltung";
                }
                else if (IsModal)
                {
                    return "Dieser Programmbereich entspricht der Dateiauswahl (Datei öffnen/Datei Speichern)";
                }
                else if (TnTvMode)
                {
                    return "Dieser Programmbereich entspricht den Dokumenten in den Teilnehmerstammdaten erreichbar über den ausgewählten Teilnehmer im Teilnehmerfilter";
                }
                else if (Bibliotheken.Count == 0 || Bibliotheken.First() is LocalDokumentenBibliothek)
                {
                    return "Dieser Programmbereich entspricht der Lokalen-Dokumentenbibliothek";
                }
                else if (Bibliotheken.Count == 1 && KategorieArt.GetValueOrDefault() != InterneBibliotheksarten.NichtKategorisiert)
                {
                    return "Dieser Programmbereich entspricht einer Online-Dokumentenbibliothek vom Typ " + Bibliotheken.First().KategorieArt.ToString();
                }
                else if (Bibliotheken.Count == 1)
                {
                    return "Dieser Programmbereich entspricht einer selbst angelegten Online-Dokumentenbibliothek";
                }
                else
                {
                    // Reached when two or more libraries are loaded and the head one is not a
                    // LocalDokumentenBibliothek.
                    throw new Exception("Fehler mehrere Bibliotheken in einer Page sind bis auf Ausnahmen(Lokal und Aktueller Teilnehmer) noch nicht Implementiert.");
                }
            }
            set { }
        }
        private Boolean _HasRights;
        public Boolean HasRights
        {
            get { return _HasRights; }
            // Raises PropChanged so bindings on HasRights refresh after each assignment.
            set { this._HasRights = value; this.PropChanged("HasRights"); }
        }
        /// <summary>
        /// When several flags hold, the branch order decides the name. Search comes first, then the
        /// current-participant mode, then a passed person or a plain embedded page, then modal,
        /// then participant-filter mode, then an empty or local list, then a single typed or custom
        /// library. Example: a page built with (true, tn, tv) and no ÜbergebenerTn has
        /// IsEmbeddedInPage false, so it returns "Auswahl" before the TnTvMode test is reached.
        /// </summary>
        public String GetRightsName()
        {
            if (ViewModel != null && ViewModel.IsSearch)
            {
                return "Dokumentensuche";
            }
            else if (Bibliotheken == null)
            {
                return "";
            }
            else if (this.IsActualTeilnehmer)
            {
                return "Teilnehmer";
            }
            else if (ÜbergebenerTn != null || (ViewModel.IsEmbeddedInPage && !TnTvMode && !KategorieArt.HasValue))
            {
                if (ViewModel.IsEmbeddedInPage)
                {
                    return "TeilnehmerStammdaten(Global)";
                }
                return "Teilnehmer(Global)";
            }
            else if (this.IsModal)
            {
                return "Auswahl";
            }
            else if (TnTvMode)
            {
                return "TeilnehmerStammdaten";
            }
            else if (Bibliotheken.Count == 0 || Bibliotheken.ElementAtOrDefault(0) is LocalDokumentenBibliothek)
            {
                return "Lokal";
            }
            else if (Bibliotheken.Count == 1 && KategorieArt.GetValueOrDefault() != InterneBibliotheksarten.NichtKategorisiert)
            {
                // ToString on the nullable enum yields the kind's member name.
                return KategorieArt.ToString();
            }
            else if (Bibliotheken.Count == 1)
            {
                // Custom category libraries get "#" plus their KategorieID, for example "#17";
                // RightsTitle turns this back into a readable title.
                return "#" + ((OnlineDokumentenBibliothek)Bibliotheken.First()).KategorieID.ToString();
            }
            else
            {
                throw new Exception("Fehler mehrere Bibliotheken in einer Page sind bis auf Ausnahmen(Lokal und Aktueller Teilnehmer) noch nicht Implementiert.");
            }
        }
        /// <summary>
        /// Works from a stored page name and title. A name ending in "[Teilnehmer]" wins before the
        /// title is looked at, a title containing "Auftrag" is order-bound, and everything else
        /// belongs to staff. Both strings must be non-null, since they are dereferenced without
        /// checks.
        /// </summary>
        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard, string PageTitle)
        {
            if (Pagename.EndsWith("[Teilnehmer]"))
            {
                return PageRightZuständigkeitart.Teilnehmer;
            }
            else if (PageTitle.Contains("Auftrag"))
            {
                return PageRightZuständigkeitart.PraktischeTätigkeit;
            }
            else
            {
                return PageRightZuständigkeitart.Mitarbeiter;
            }
        }
        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            // Any participant mode is tested first, so an order-bound library opened in such a
            // mode still counts as Teilnehmer.
            if (this.IsActualTeilnehmer || this.TnTvMode || this.ÜbergebenerTn != null)
            {
                return PageRightZuständigkeitart.Teilnehmer;
            }
            else if (this.KategorieArt == InterneBibliotheksarten.Auftragsbezogen)
            {
                return PageRightZuständigkeitart.PraktischeTätigkeit;
            }
            else
            {
                return PageRightZuständigkeitart.Mitarbeiter;
            }
        }

        /// <summary>
        /// The rights members read the head element. AddBibliothek inserts at the front, so the
        /// most recently added library is the head.
        /// </summary>
        internal LinkedList<DokumentenBibliothek> Bibliotheken = new LinkedList<DokumentenBibliothek>();

        private int lastTeilnehmerID = -1;
        private int lastTeilnehmerVID = -1;
        private int? lastAuftragID = -1;
        private object loadobject = new object();
        internal Dictionary<String, LinkedList<Dokumententypen>> AllowedExtensions = new Dictionary<String, LinkedList<Dokumententypen>>();
        private String FileFilter = String.Empty;

        /// <summary>
        /// Detaches the grid filter hook directly and the tree node handlers through the
        /// dispatcher. Dispatcher.Invoke is synchronous and waits until the dispatcher reaches
        /// ApplicationIdle priority, so base.Clear runs only after the handlers are removed.
        /// </summary>
        protected override void Clear()
        {
            FileList.SubstituteFilter -= SubstitudeFilter;
            Dispatcher.Invoke(() =>
            {
                var view = this.GetTreeView();
                // Same null test the constructor used when attaching, so nothing is detached that
                // was never attached.
                if (view != null)
                {
                    view.NodeCollapsing -= Tree_NodeCollapsing;
                    view.NodeExpanding -= Tree_NodeExpanding;
                }
            }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            base.Clear();
        }

        /// <summary>
        /// Returns null when Tree is not a DevExpress GridControl or its View is not a
        /// TreeListView, so every caller checks the result.
        /// </summary>
        private TreeListView GetTreeView()
        {
            return (this.Tree as DevExpress.Xpf.Grid.GridControl)?.View as TreeListView;
        }

        /// <summary>
        /// Handles the file grid's filter substitution. A filter that is exactly one Size
        /// comparison, such as "[Size] &gt; 2048L", has its operator dropped and its value turned
        /// into a range around it, so a typed size finds files of roughly that size rather than a
        /// strict bound.
        /// </summary>
        private void SubstitudeFilter(Object sender, SubstituteFilterEventArgs e)
        {
            // Rewriting happens only while the grid has a DokumenteninfoID column.
            if (FileList.Columns.FirstOrDefault(c => c.FieldName == "DokumenteninfoID" || c.FieldName == "DokumenteninfoID") != null)
            {
                if (e.Filter != null)
                {
                    // The pattern is anchored at both ends, so it matches only when the whole
                    // filter string is that single comparison.
                    var m = SizeColumnRegEx.Match(e.Filter.ToString());
                    // The value group can match zero characters; an empty value leaves the filter
                    // unchanged.
                    if (m.Success && !String.IsNullOrWhiteSpace(m.Groups["Value"].Value))
                    {
                        var v = m.Groups["Value"].Value.ToDoubleInvariant();
                        // A size of 0 becomes True, which removes the size restriction entirely.
                        if (v == 0)
                        {
                            e.Filter = CriteriaOperator.Parse(e.Filter.ToString().Replace(m.Value, "True"));
                        }
                        else
                        {
                            Int32 o = 0;
                            // Divides by 1024 while the value exceeds 1024 and counts the steps in
                            // o. Example: 2048 becomes 2 with o = 1.
                            while (v > 1024)
                            {
                                v /= 1024;
                                o++;
                            }
                            long v1;
                            long v2;
                            // Values up to 1024 are scaled by 10 instead, so the range width
                            // follows the leading decimal digit. Example: 500 becomes 5 with o =
                            // 2, giving bounds 400 and 600.
                            if (o == 0)
                            {
                                while (v > 10)
                                {
                                    v /= 10;
                                    o++;
                                }
                                // Below 2 the lower bound is floor(v) - 0.5, clamped at 0.
                                // Example: 1.5 with o = 0 gives Math.Round(0.5) = 0 under the
                                // default to-even rounding, and an upper bound of floor(2.5) = 2.
                                if (v < 2)
                                {
                                    v1 = (long)Math.Round(Math.Max(0.0, Math.Floor(v) - 0.5) * Math.Pow(10, o));
                                }
                                else
                                {
                                    v1 = (long)Math.Round(Math.Floor(v - 1) * Math.Pow(10, o));
                                }
                                v2 = (long)Math.Round((Math.Floor(v + 1)) * Math.Pow(10, o));
                            }
                            else
                            {
                                // Example: 1536 becomes 1.5 with o = 1, giving bounds round(0.5 *
                                // 1024) = 512 and 2 * 1024 = 2048.
                                if (v < 2)
                                {
                                    v1 = (long)Math.Round(Math.Max(0.0, Math.Floor(v) - 0.5) * Math.Pow(1024, o));
                                }
                                else
                                {
                                    // Example: 2048 (v = 2, o = 1) gives bounds 1 * 1024 = 1024
                                    // and 3 * 1024 = 3072.
                                    v1 = (long)Math.Round(Math.Floor(v - 1) * Math.Pow(1024, o));
                                }
                                v2 = (long)Math.Round((Math.Floor(v + 1)) * Math.Pow(1024, o));
                            }

                            // Both bounds are exclusive and written as long literals with the L
                            // suffix. Since the match spans the whole filter, the whole filter is
                            // replaced.
                            e.Filter = CriteriaOperator.Parse(e.Filter.ToString().Replace(m.Value, "([Size] > " + v1 + "L AND [Size] < " + v2 + "L)"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every other constructor chains down to this one. It leaves the page in search mode until
        /// a chained constructor switches that off.
        /// </summary>
        public BibliothekPage()
            : base()
        {
            // selectFile queues entries for SelectAndShowEntry. ClearSearchFile later empties the
            // view model's search text and checks for a missing ViewModel, because it is created
            // before ViewModel is assigned.
            selectFile = new DelayedProcess<DirectoryEntry>(ProcessExecutionMode.HaltAndReview, SelectAndShowEntry, 20, Int32.MaxValue, false, System.Windows.Threading.DispatcherPriority.Normal);
            this.ClearSearchFile = new DelayedSubProcess(ProcessExecutionMode.Single, () =>
            {
                if (this.ViewModel != null)
                {
                    this.ViewModel.SearchFile = String.Empty;
                }
            }, 2000, Int32.MaxValue, false, System.Windows.Threading.DispatcherPriority.Normal);
            // InitializeComponent must run first, because the named controls and the DataContext
            // used below exist only afterwards. If the DataContext is not a BibliothekViewModel,
            // the cast gives null and the next line throws.
            this.InitializeComponent();
            this.Properties.ParentPage = this;
            this.ViewModel = this.DataContext as BibliothekViewModel;
            this.ViewModel.Page = this;
            this.ViewModel.IsSearch = true;
            this.FileList.SubstituteFilter += SubstitudeFilter;
            // Node handlers are attached only when the tree has a TreeListView; Clear applies the
            // same test when detaching them.
            if (GetTreeView() != null)
            {
                GetTreeView().NodeCollapsing += Tree_NodeCollapsing;
                GetTreeView().NodeExpanding += Tree_NodeExpanding;
            }
            this.DocumentWindow.OkButtonClicked += this.DocumentWindow_OkButtonClicked;
            // EverFocusGrid runs on load and on several focus changes of the page, file grid,
            // search box and properties panel.
            this.Loaded += this.EverFocusGrid;
            this.GotKeyboardFocus += this.EverFocusGrid;
            this.FileList.GotKeyboardFocus += this.EverFocusGrid;
            this.FileList.LostKeyboardFocus += this.EverFocusGrid;
            this.Suche.LostKeyboardFocus += this.EverFocusGrid;
            this.Properties.LostFocus += this.EverFocusGrid;
            this.Properties.GotFocus += this.EverFocusGrid;
            this.FileList.KeyDown += this.FileList_KeyDown;
            this.FileList.SelectedItemChanged += FileList_ActiveRowChanged;
            this.FileList.MouseDown += this.FileList_MouseDown;
            this.FileList.MouseMove += this.FileList_MouseMove;
            this.FileList.DragOver += this.FileList_DragOver;
            this.FileList.Drop += this.FileList_Drop;
            this.Tree.ContextMenuOpening += this.Tree_ContextMenuOpening;
            // The tree reuses the file grid's MouseMove handler; DeactiveDragDrop removes both
            // registrations.
            this.Tree.MouseMove += this.FileList_MouseMove;
            this.Tree.MouseDown += this.Tree_MouseDown;
            this.Tree.DragOver += this.Tree_DragOver;
            this.Tree.Drop += this.Tree_Drop;
        }
        public override Boolean HasReadonlyCommands { get; set; } = true;
        /// <summary>
        /// These commands are static and so shared by every page instance. AddBibliothek passes
        /// several of them to the right manager to set what a library allows.
        /// </summary>
        public static RoutedCommand CreateDocCommand = new RoutedCommand();
        public static RoutedCommand CreateDirectoryCommand = new RoutedCommand();
        public static RoutedCommand RenameDirectoryCommand = new RoutedCommand();
        public static RoutedCommand CopyDirectoryCommand = new RoutedCommand();
        public static RoutedCommand CutDirectoryCommand = new RoutedCommand();
        public static RoutedCommand DeleteDirectoryCommand = new RoutedCommand();
        public static RoutedCommand ExtractCommand = new RoutedCommand();
        public static RoutedCommand FakeFileOpenCommand = new RoutedCommand();
        public static RoutedCommand FileOpenCommand = new RoutedCommand();
        public static RoutedCommand FileEditCommand = new RoutedCommand();
        public static RoutedCommand FilePrintCommand = new RoutedCommand();
        public static RoutedCommand FileMailCommand = new RoutedCommand();
        public static RoutedCommand AddFilesCommand = new RoutedCommand();
        public static RoutedCommand GotoCommand = new RoutedCommand();
        public static RoutedCommand RenameFileCommand = new RoutedCommand();
        public static RoutedCommand CopyFileCommand = new RoutedCommand();
        /// <summary>
        /// The copy and cut selections are static, so one selection is held for all page instances
        /// at once.
        /// </summary>
        private static readonly LinkedList<DirectoryEntry> FilesToCopy = new LinkedList<DirectoryEntry>();
        private static TreeNode DirectoryToCopy = null;
        public static RoutedCommand CutFileCommand = new RoutedCommand();
        private static readonly LinkedList<DirectoryEntry> FilesToCut = new LinkedList<DirectoryEntry>();
        private static TreeNode DirectoryToCut = null;
        public static RoutedCommand PasteCommand = new RoutedCommand();
        private BackgroundWorker PasteBackgroundWorker = null;
        private List<VirtualFileDataObject.FileData> ClipFileList = null;
        private IEnumerable<String> DropList = null;
        public static RoutedCommand DeleteFilesCommand = new RoutedCommand();
        public static RoutedCommand MetaFileOpenCommand = new RoutedCommand();
        public static RoutedCommand MetaFilePrintCommand = new RoutedCommand();
        public static RoutedCommand MetaFileMailCommand = new RoutedCommand();
        public static RoutedCommand MetaFileReplayCommand = new RoutedCommand();
        public static RoutedCommand AddMetaFilesCommand = new RoutedCommand();
        public static RoutedCommand DeleteMetaFilesCommand = new RoutedCommand();
        public static RoutedCommand ShowDetailsCommand = new RoutedCommand();
        internal Boolean SuppressRemoveBibliotheken = false;
        /// <summary>
        /// GotoPath and GotoFilename are set only by the constructor that takes a path and a file
        /// name.
        /// </summary>
        private String GotoPath;
        private String GotoFilename;
        public Action AfterLoadAction = null;
        private TreeNode LastDirectory = null;
        private readonly DelayedProcess<DirectoryEntry> selectFile;
        private readonly DelayedSubProcess ClearSearchFile;
        private BackgroundWorker AddFilesBackgroundWorker = null;
        private BackgroundWorker DeleteFilesBackgroundWorker = null;
        public Int64? PraktischeTätigkeitID = null;
        /// <summary>
        /// Chains through the participant constructor, so the page becomes a current-participant
        /// page before the order ID is stored.
        /// </summary>
        public BibliothekPage(Int64 TätigkeitsID)
            : this(true)
        {
            PraktischeTätigkeitID = TätigkeitsID;
        }
        public static readonly RoutedCommand AddRecipientCommand = new RoutedCommand();
        /// <summary>
        /// Leaves search mode. True makes it the current participant's page and requires
        /// participant or full registration status. False only sets a different status requirement
        /// and adds no library here, leaving Bibliotheken empty.
        /// </summary>
        public BibliothekPage(Boolean teilnehmer)
            : this()
        {
            ViewModel.IsSearch = false;
            ViewModel.UpdateTreeWidth();
            lokal = true;
            if (teilnehmer)
            {
                IsActualTeilnehmer = teilnehmer;
                NeededTnStatus = NeededTnTeilnahmestatus.TnOrFullRegistration;
            }
            else
            {
                NeededTnStatus = NeededTnTeilnahmestatus.None_WithFullActiveRegistrationsEvent;
            }
        }
        private Boolean lokal;
        public BibliothekPage(Boolean isModal, PersonenBase teilnehmer, Teilnahmeverlauf verlauf, Boolean ShowSaveFileName)
            : this(isModal, teilnehmer, verlauf)
        {
            // Runs after the whole participant setup of the chained constructor, so only the
            // save-file flag changes.
            ViewModel.IsInSaveFileMode = ShowSaveFileName;
        }
        public BibliothekPage(Boolean isModal, PersonenBase teilnehmer, Teilnahmeverlauf verlauf, int AuftragID, Boolean ShowSaveFileName)
            : this(isModal, teilnehmer, verlauf, AuftragID)
        {
            ViewModel.IsInSaveFileMode = ShowSaveFileName;
        }
        private static readonly Regex SizeColumnRegEx = new Regex(@"^\[Size\]\s+[<,>]\s+(?<Value>[0-9\.]*)L$");
        private PersonenBase Teilnehmer;
        private Teilnahmeverlauf Verlauf;
        private Boolean TnTvMode;
        private Int32? AuftragID;
        /// <summary>
        /// Participant-filter mode. A modal page serves as a file picker with drag-drop turned off,
        /// while a non-modal page is marked as embedded.
        /// </summary>
        public BibliothekPage(Boolean isModal, PersonenBase teilnehmer, Teilnahmeverlauf verlauf)
            : this()
        {
            ViewModel.IsSearch = false;
            ViewModel.UpdateTreeWidth();
            ViewModel.IsEmbeddedInPage = !isModal;
            TnTvMode = true;
            this.IsModal = isModal;
            Teilnehmer = teilnehmer;
            Verlauf = verlauf;
            if (IsModal)
            {
                DeactiveDragDrop();
            }
        }
        /// <summary>
        /// Turns off drag-drop in whichever views exist, then removes exactly the mouse and drag
        /// handlers the parameterless constructor attached. Removing a handler that is not attached
        /// does nothing.
        /// </summary>
        private void DeactiveDragDrop()
        {
            if (this.FileList.View != null)
            {
                this.FileList.View.AllowDragDrop = false;
            }
            if (this.Tree.View != null)
            {
                this.Tree.View.AllowDragDrop = false;
            }
            this.FileList.MouseDown -= this.FileList_MouseDown;
            this.FileList.MouseMove -= this.FileList_MouseMove;
            this.FileList.DragOver -= this.FileList_DragOver;
            this.FileList.Drop -= this.FileList_Drop;
            this.Tree.MouseMove -= this.FileList_MouseMove;
            this.Tree.MouseDown -= this.Tree_MouseDown;
            this.Tree.DragOver -= this.Tree_DragOver;
            this.Tree.Drop -= this.Tree_Drop;
        }
        private Boolean IsActualTeilnehmer = false;
        public BibliothekPage(Boolean isModal, PersonenBase teilnehmer, Teilnahmeverlauf verlauf, Int32 AuftragID)
            : this(isModal, teilnehmer, verlauf)
        {
            // Stored after the chained constructor has finished the participant setup.
            this.AuftragID = AuftragID;
        }
        /// <summary>
        /// An embedded page counts as a global participant page in the rights members only while
        /// this has no value.
        /// </summary>
        private InterneBibliotheksarten? KategorieArt;
        /// <summary>
        /// Adds the library first and then reads its command rights, because the rights depend on it.
        /// </summary>
        private void AddBibliothek(OnlineDokumentenBibliothek bibliothek)
        {
            // Inserted at the head so GetRightsName and RightsTitle read this library.
            Bibliotheken.AddFirst(bibliothek);
            bibliothek.AllowAddFilesCommand = MainModule.RightManager().AllowCommand(this, BibliothekPage.AddFilesCommand);
            bibliothek.AllowRenameFileCommand = MainModule.RightManager().AllowCommand(this, BibliothekPage.RenameFileCommand);
            bibliothek.AllowDeleteFilesCommand = MainModule.RightManager().AllowCommand(this, BibliothekPage.DeleteFilesCommand);
            bibliothek.AllowFileOpenCommand = MainModule.RightManager().AllowCommand(this, BibliothekPage.FileOpenCommand);
            bibliothek.AllowFileEditCommand = MainModule.RightManager().AllowCommand(this, BibliothekPage.FileEditCommand);
            bibliothek.AllowMetaFileOpenCommand = MainModule.RightManager().AllowCommand(this, BibliothekPage.MetaFileOpenCommand);
            bibliothek.AllowMetaFileReplayCommand = MainModule.RightManager().AllowCommand(this, BibliothekPage.MetaFileReplayCommand);
        }
        /// <summary>
        /// Opens one uncategorised online library for the given category.
        /// </summary>
        public BibliothekPage(Int32 KategorieID, String KategorieBezeichnung)
            : this()
        {
            ViewModel.IsSearch = false;
            ViewModel.UpdateTreeWidth();
            AddBibliothek(new OnlineDokumentenBibliothek(
              "Bibliothek: " + KategorieBezeichnung,
              MainModule.DbConnectionString,
              KategorieID,
              KategorieBezeichnung,
              InterneBibliotheksarten.NichtKategorisiert,
              IdentityManager.ClientId));
        }
        /// <summary>
        /// Static list of eight library kinds, shared by all page instances.
        /// </summary>
        private static readonly InterneBibliotheksarten[] ClientIndepedentLibs = new InterneBibliotheksarten[]
            {
                InterneBibliotheksarten.Anamnese,
                InterneBibliotheksarten.AnlageAnamnese,
                InterneBibliotheksarten.Vertragsklausel,
                InterneBibliotheksarten.Formulare,
                InterneBibliotheksarten.Logos,
                InterneBibliotheksarten.Übersetzungen,
                InterneBibliotheksarten.Aktenvorblätter,
                InterneBibliotheksarten.ICD10Lexikon
            };
        /// <summary>
        /// Same library as the two-argument constructor, plus a path and file name kept as the
        /// navigation target.
        /// </summary>
        public BibliothekPage(Int32 KategorieID, String KategorieBezeichnung, String Path, String Filename)
            : this()
        {
            ViewModel.IsSearch = false;
            ViewModel.UpdateTreeWidth();
            GotoPath = Path;
            GotoFilename = Filename;
            AddBibliothek(new OnlineDokumentenBibliothek(
              "Bibliothek: " + KategorieBezeichnung,
              MainModule.DbConnectionString,
              KategorieID,
              KategorieBezeichnung,
              InterneBibliotheksarten.NichtKategorisiert,
              IdentityManager.ClientId));
        }
        /// <summary>
        /// Same library as the two-argument constructor, with rootID passed to the library as an
        /// extra argument.
        /// </summary>
        public BibliothekPage(Int32 KategorieID, String KategorieBezeichnung, Int32 rootID)
            : this()
        {
            ViewModel.IsSearch = false;
            ViewModel.UpdateTreeWidth();
            AddBibliothek(new OnlineDokumentenBibliothek(
              "Bibliothek: " + KategorieBezeichnung,
              MainModule.DbConnectionString,
              KategorieID,
              KategorieBezeichnung,
              InterneBibliotheksarten.NichtKategorisiert,
              IdentityManager.ClientId, rootID));
        }
        private PersonenBase ÜbergebenerTn;
        private BackgroundWorker FileOperationsBw = null;
        private IEnumerable<DirectoryEntry> DragDropFiles;
        private Point DragDropStart;
        private FrameworkElement DragDropSource;
        /// <summary>
        /// Static, so one drag-drop selection is visible to all page instances.
        /// </summary>
        internal static IEnumerable<DirectoryEntry> DragDropList;
    }
}
