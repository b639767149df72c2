/*
 * Acts as the application-wide hub for opening, merging, saving and deleting documents, and for
 * switching theme and language. At construction it finds every concrete IFileLoader type in the
 * assembly by reflection, orders them by their static Priority and keeps their static Extensions.
 * Open dialogs, command-line paths and dropped file data are all turned into processors through
 * that table, where the first matching entry wins. OpenProcessors then wraps each processor in a
 * page view model and hands it to NavigationController. The controller also tracks the selected
 * tabs to enable merging, builds the default ribbon page, and creates a per-process temp folder on
 * first request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Threading;

using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Pdf;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Dialogs;
using DevExpress.Xpf.DocumentViewer;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Grid;

using Microsoft.Win32;

using NLog;

using Raldero.Infrastructure.Extensions;

using Priletra.clip.Common;
using Priletra.clip.Common.BaseClasses;
using static Priletra.clip.Common.VirtualFileDataObject;
using Priletra.clip.Controller.DocumentManipulations;
using Priletra.clip.Controller.Documents;
using Priletra.clip.Interfaces;
using Priletra.clip.Localization.de;
using Priletra.clip.Models;
using Priletra.clip.ViewModels.Pages;
using Priletra.clip.ViewModels.Ribbon;
using Priletra.clip.Views.Pages;

using Window = System.Windows.Window;

namespace Priletra.clip.Controller {
    public class MainController {
        /// <summary>
        /// Created lazily by the Instance getter on first access and reused after that.
        /// </summary>
        private static MainController instance;

        /// <summary>
        /// Command-line switches that ask OpenPaths to combine all given files into one merged
        /// document instead of opening them separately.
        /// </summary>
        private static readonly string[] CombineArguments = { "/C", "/Combine" };
        private AddDocument _ClipBoard;

        /// <summary>
        /// Loader types paired with the extensions they accept, ordered by priority. Lookups take
        /// the first entry whose extensions contain the file's extension, so a lower Priority value
        /// wins when two loaders share an extension.
        /// </summary>
        private KeyValuePair<Type, string[]>[] FileTypes;

        /// <summary>
        /// Snapshot of TabSelectedItems after the last handled change. A Reset notification carries
        /// no old items, so this copy is the only way to know which pages to deselect.
        /// </summary>
        private IEnumerable<IPage> oldTabSelection;

        public static MainController Instance {
            get =>
                instance ?? (instance = new MainController());
        }

        /// <summary>
        /// Raises ClipBoardChanged only when a different value is assigned, so assigning the
        /// current value again notifies nobody.
        /// </summary>
        public AddDocument ClipBoard {
            get => _ClipBoard;
            set {
                if (_ClipBoard != value) {
                    _ClipBoard = value;
                    ClipBoardChanged?.Invoke(this, value);
                }
            }
        }

        /// <summary>
        /// Serialized layouts shared by all pages of the same kind. ResetPdfViewerLayout sets
        /// PdfViewerLayout to null, which listeners of PdfViewerLayoutChanged receive as the cue to
        /// use the default layout.
        /// </summary>
        public byte[] BrowserPageLayout;
        public byte[] PdfViewerLayout;

        private RelayCommand<string> _ChgThemeCommand;
        private RelayCommand<CultureInfo> _ChgLangCommand;

        private IEnumerable<FilePageViewModel> SelectedFilePages;

        private RelayCommand _SaveAllCommand;
        private string LastDirectory;

        /// <summary>
        /// Per-process working folder, filled on the first GetTempFolder call and returned
        /// unchanged afterwards.
        /// </summary>
        private string TempFolder;

        /// <summary>Globaler Temp-Ordner</summary>
        public string GlobalTempFolder;

        public event System.EventHandler<Priletra.clip.Interfaces.IDocumentManipulation> ClipBoardChanged;

        public event System.EventHandler PdfViewerLayoutChanged;


        /// <summary>
        /// Keeps each page's IsSelected flag in step with the tab selection and re-queries
        /// MergeCommand. Added pages are marked selected, and a Reset clears the flag on every page
        /// of the previous snapshot. Remove leaves the flags alone but still refreshes the
        /// snapshot. Replace and Move return early, so neither the snapshot nor the merge command
        /// is updated for them.
        /// </summary>
        private void TabSelectedItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            switch (e.Action) {
                case NotifyCollectionChangedAction.Add: {
                        IEnumerable<IPage> pagesAdded = e.NewItems.OfType<IPage>();
                        foreach (IPage page in pagesAdded) {
                            page.IsSelected = true;
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Reset: {
                        if (oldTabSelection != null) {
                            foreach (IPage page in oldTabSelection) {
                                page.IsSelected = false;
                            }
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    break;
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Move:
                default:
                    return;
            }
            // Copied with ToArray so the snapshot does not change when the collection changes
            // afterwards.
            this.oldTabSelection = this.TabSelectedItems.ToArray();
            // MergeCommand's CanExecute recomputes SelectedFilePages from this selection, so the
            // merge button follows each selection change.
            this.MergeCommand?.InvokeCanExecuteChanged(this);
        }

        public void RaisePdfViewerLayoutChanged() {
            if(PdfViewerLayoutChanged!=null)
            PdfViewerLayoutChanged.Invoke(this, null);
        }

        /// <summary>
        /// Expands the thumbnail pane again and drops the stored layout, then notifies listeners so
        /// open viewers can apply the reset.
        /// </summary>
        public void ResetPdfViewerLayout() {
            ThumbViewerExpandState = DevExpress.Xpf.Docking.Base.AutoHideExpandState.Expanded;

            PdfViewerLayout = null;
            RaisePdfViewerLayoutChanged();
        }

        /// <summary>
        /// Viewer settings shared across all PDF pages. They start at page-level zoom, one column,
        /// factor 1 and an expanded thumbnail pane.
        /// </summary>
        public ObservableCollection<IPage> TabSelectedItems = new();
        public DevExpress.Xpf.DocumentViewer.ZoomMode PdfViewerZoomMode = DevExpress.Xpf.DocumentViewer.ZoomMode.PageLevel;
        public PdfPageLayout PdfViewerPageLayout = DevExpress.Pdf.PdfPageLayout.OneColumn;
        public double PdfViewerZoomFactor = 1;
        public DevExpress.Xpf.Docking.Base.AutoHideExpandState ThumbViewerExpandState = DevExpress.Xpf.Docking.Base.AutoHideExpandState.Expanded;


        /// <summary>
        /// Each filter string is built once per enum value and reused. It keeps the localized text
        /// that was active when it was first built.
        /// </summary>
        private readonly Dictionary<FileManagerFilterEnum, string> FileManagerFilterCache = new();

        public readonly RibbonPageViewModel DefaultRibbonPage = new RibbonPageViewModel("DefaultRibbonTitle");

        /// <summary>
        /// InitFileTypes must run before any dialog or processor lookup, because every lookup reads
        /// FileTypes.
        /// </summary>
        public MainController() {
            this.OpenFileCommand = new RelayCommand(OpenFileCommandExecute);
            this.MergeCommand = new RelayCommand(MergeCommandExecute, MergeCommandCanExecute);

            TabSelectedItems.CollectionChanged += this.TabSelectedItems_CollectionChanged;

            // Re-queries SaveAllCommand each time the active page changes.
            NavigationController.Instance.ActivePageChanged += Instance_ActivePageChanged;

            InitFileTypes();
            InitRibbon();
        }

        private void Instance_ActivePageChanged(object sender, IPage e) {
            SaveAllCommand.InvokeCanExecuteChanged(null);
        }

        public RelayCommand<string> ChgThemeCommand =>
            _ChgThemeCommand ?? (_ChgThemeCommand = new RelayCommand<string>(ChgThemeCommandExecute));

        /// <summary>
        /// Stores the theme name in the config and applies it at once through the DevExpress theme
        /// helper.
        /// </summary>
        private void ChgThemeCommandExecute(string ThemeName) {
            App.Config.ThemeName = ThemeName;
            ApplicationThemeHelper.ApplicationThemeName = ThemeName;
        }

        public RelayCommand<CultureInfo> ChgLangCommand =>
            _ChgLangCommand ?? (_ChgLangCommand = new RelayCommand<CultureInfo>(ChgLangCommandExecute));

        /// <summary>
        /// Does nothing if the chosen culture's two-letter code already matches the configured
        /// language. Otherwise it saves the new language, releases the mutex and pipe, shuts the
        /// app down and starts a new instance of the same executable with the "/I" argument.
        /// </summary>
        private void ChgLangCommandExecute(CultureInfo info) {
            if (App.Config.Language.Equals(info.TwoLetterISOLanguageName)) {
                return;
            }

            App.Config.Language = info.TwoLetterISOLanguageName;
            LocalizationController.Instance.UpdateLang(info);

            // Released before the replacement process is started, so the new instance does not
            // find it still held.
            App.Mutex?.Dispose();

            // Settings
            App.Config.Save();

            App.Current.StopPipe();
            App.Current.Shutdown();

            Process.Start(Process.GetCurrentProcess().MainModule.FileName, "/I");
        }

        public RelayCommand MergeCommand { get; }

        /// <summary>
        /// Relies on SelectedFilePages having been set by MergeCommandCanExecute. That field holds
        /// a deferred query, so the selection is evaluated again here. The merged document is named
        /// by joining the file names, so "a.pdf" and "b.pdf" give "a.pdf + b.pdf", and its page is
        /// added and activated.
        /// </summary>
        private void MergeCommandExecute() {
            IDocumentProcessor[] files = this.SelectedFilePages?.Select(x => x.Document).ToArray();
            string[] names = this.SelectedFilePages?.Select(x => x.Document.Filename).ToArray();

            var newDoc = new MergedDocument(string.Join(" + ", names), files);
            NavigationController.Instance.AddOrActivatePage(new FilePageViewModel(newDoc), true);
        }

        /// <summary>
        /// Only file pages whose document loaded without error count, and at least two are needed.
        /// For example, with two PDFs and one failed load selected, the count is 2 and merging is
        /// allowed.
        /// </summary>
        private bool MergeCommandCanExecute() {
            this.SelectedFilePages = this.TabSelectedItems.OfType<FilePageViewModel>().Where(x => x.Document?.LoadError == LoadErrorEnum.None);

            return this.SelectedFilePages.Count() >= 2;
        }

        public RelayCommand OpenFileCommand { get; }

        /// <summary>
        /// ShowOpenFileDialog is an iterator, so the dialog opens only when ToArray enumerates it
        /// here.
        /// </summary>
        private void OpenFileCommandExecute() {
            var files = ShowOpenFileDialog();
            this.OpenProcessors(files.ToArray());
        }

        /// <summary>
        /// Adds every page without activating it, then activates only the last one. Processors
        /// matching no case, including null entries, are skipped. The order of the cases matters: a
        /// processor that implements IDocumentProcessor gets a file page even if it also fits a
        /// later case.
        /// </summary>
        public void OpenProcessors(params ProcessorBase[] processors) {
            IPage lastPage = null;
            foreach (ProcessorBase proc in processors) {
                switch (proc) {
                    case IDocumentProcessor fileProc: {
                            var newLastPage = new FilePageViewModel(fileProc);
                            NavigationController.Instance.AddOrActivatePage(newLastPage, false);
                            lastPage = newLastPage;
                        }
                        break;
                    case ArchiveProcessorBase archiveProc: {
                            var newLastPage = new ArchivePageViewModel(archiveProc);
                            NavigationController.Instance.AddOrActivatePage(newLastPage, false);
                            lastPage = newLastPage;
                        }
                        break;
                    case Controller.Documents.eInvoiceXmlProcessor xmlProc: {
                            var newLastPage = new BrowserPageViewModel(xmlProc);
                            NavigationController.Instance.AddOrActivatePage(newLastPage, false);
                            lastPage = newLastPage;
                        }
                        break;
                }
            }

            if (lastPage != null) {
                NavigationController.Instance.ActivatePage(lastPage);
            }
        }

        public RelayCommand SaveAllCommand =>
            _SaveAllCommand ?? (_SaveAllCommand = new RelayCommand(SaveAllCommandExecute, SaveAllCommandCanExecute));

        /// <summary>
        /// Saves every open file page flagged with changes. HasChanges is then read back from the
        /// document, so a page whose document still reports changes after saving stays flagged.
        /// </summary>
        private void SaveAllCommandExecute() {
            var hasChanges = NavigationController.Instance.Pages.OfType<FilePageViewModel>().Where(x => x != null && x.HasChanges && x.Document != null).ToArray();
            foreach (FilePageViewModel model in hasChanges) {
                model.Document.Save(false, false);
                model.HasChanges = model.Document.HasChanges;
            }
        }

        /// <summary>
        /// Enabled as soon as any file page is open, whether or not it has changes.
        /// </summary>
        private bool SaveAllCommandCanExecute() {
            return NavigationController.Instance.Pages.OfType<FilePageViewModel>().Any();
        }

        public record FileDialogResult(string Filepath, SaveFileTypes Filetype);

        public enum SaveFileTypes {
            PDF = 1,
            ZIP = 2,
        }

        /// <summary>
        /// The returned file type comes straight from the one-based FilterIndex. This works because
        /// the filter lists PDF first and ZIP second, matching the enum values 1 and 2. Returns
        /// null when the user cancels.
        /// </summary>
        public FileDialogResult ShowSaveFileDialog(string intialName) {
            var dialog = new SaveFileDialog();
            dialog.FileName = RemoveInvalidFilenameChars(intialName);
            string pdf = LocalizationController.Instance.GetString(x => nameof(x.pdf));
            dialog.Filter = $"{pdf} |*.pdf|zip |*.zip";
            var askForFile = dialog.ShowDialog() == true;

            if (askForFile) {
                return new FileDialogResult(dialog.FileName, (SaveFileTypes)dialog.FilterIndex);
            } else {
                return null;
            }
        }

        /// <summary>
        /// Removes every character the platform forbids in file names. On Windows, for example,
        /// "a/b:c" becomes "abc".
        /// </summary>
        private string RemoveInvalidFilenameChars(string value) {
            var chars = Path.GetInvalidFileNameChars();
            var filtered = value.ToArray().Where(x => !chars.Contains(x));
            return new string(filtered.ToArray());
        }

        public enum FileManagerFilterEnum {
            All,
            AllExtInDesc,
            Archives,
            ArchivesExtInDesc,
            Documents,
            DocumentsExtInDesc,
        }

        /// <summary>
        /// Builds a multi-select open dialog whose filter lists one entry per file type shown, then
        /// "supported file types", then "all files". It starts in the last used folder if that
        /// folder still exists, else in My Documents. As an iterator, it yields nothing on cancel
        /// and skips files for which no processor can be created.
        /// </summary>
        public IEnumerable<ProcessorBase> ShowOpenFileDialog(FileManagerFilterEnum types = FileManagerFilterEnum.AllExtInDesc) {
            var dialog = new DXOpenFileDialog();
            dialog.OpenFileDialogMode = OpenFileDialogMode.Open;
            dialog.Filter = this.GetFilterString(types);
            var shownTypes = this.GetFilterTypeIndexes(types);
            // shownTypes.Length + 1 is the "supported file types" entry, which GetFilterString
            // appends after one entry per listed file type; the filter index is one-based.
            dialog.FilterIndex = shownTypes.Length + 1;
            dialog.Multiselect = true;
            dialog.AppendExtensionsToFilterDescriptions = false;
            dialog.InitialDirectory = Path.Exists(this.LastDirectory) ? this.LastDirectory : System.Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            var result = dialog.ShowDialog(App.Current.MainWindow) ?? false;

            if (!result) {
                yield break;
            }

            var fileNames = dialog.FileNames;
            // A zero-based index below shownTypes.Length means the user picked one specific type,
            // and every file is forced to that processor; the summary entries fall back to
            // detection by extension.
            var index = dialog.FilterIndex - 1;

            // The folder of the first selected file becomes the start folder for the next dialog.
            LastDirectory = Path.GetDirectoryName(fileNames[0]);
            foreach (string file in fileNames) {
                ProcessorBase proc = null;
                if (index < shownTypes.Length) {
                    // shownTypes holds positions in FileTypes, which maps the filter position to
                    // the right loader type.
                    proc = this.GenerateProcessor(shownTypes[index], file);
                } else {
                    proc = this.GenerateProcessor(file);
                }

                if (proc != null) {
                    yield return proc;
                }
            }
        }


        /// <summary>
        /// Prüft, ob ein passender Processor für den Dateipfad existiert.
        /// </summary>
        /// <param name="filepath"></param>
        /// <returns></returns>
        public bool HasProcessor(string filepath, Type ofType = null) {
            if (string.IsNullOrWhiteSpace(filepath)) {
                return false;
            }

            string ext = Path.GetExtension(filepath).TrimStart('.');
            var type = FileTypes.Where(x => (ofType?.IsAssignableFrom(x.Key) ?? true) && x.Value.Contains(ext)).Select(x => x.Key).FirstOrDefault();

            return type != null;
        }

        /// <summary>
        /// Creates the first loader in priority order that lists the path's extension, using its
        /// parameterless constructor, and points it at the path. Returns null for blank paths,
        /// unknown extensions or loaders that do not derive from ProcessorBase.
        /// </summary>
        public ProcessorBase GenerateProcessor(string filepath) {
            if (string.IsNullOrWhiteSpace(filepath)) {
                return null;
            }

            string ext = Path.GetExtension(filepath).TrimStart('.');
            var type = FileTypes.Where(x => x.Value.Contains(ext)).Select(x => x.Key).FirstOrDefault();

            if (type == null) {
                return null;
            }

            var proc = Activator.CreateInstance(type) as IFileLoader;
            if (proc != null) {
                proc.SetPath(filepath);
            }

            return proc as ProcessorBase;
        }

        /// <summary>
        /// Prefers the file on disk if Path plus Name exists and loads it by path. Otherwise it
        /// picks the loader by Name's extension and hands it the FileData itself.
        /// </summary>
        public ProcessorBase GenerateProcessor(FileData fileData) {
            string filepath = Path.Combine(fileData.Path ?? "", fileData.Name);
            if (File.Exists(filepath)) {
                return this.GenerateProcessor(filepath);
            }

            if (string.IsNullOrWhiteSpace(fileData?.Name)) {
                return null;
            }

            string ext = Path.GetExtension(fileData.Name).TrimStart('.');
            var type = FileTypes.Where(x => x.Value.Contains(ext)).Select(x => x.Key).FirstOrDefault();

            if (type == null) {
                return null;
            }

            var proc = Activator.CreateInstance(type) as IFileLoader;
            if (proc != null) {
                proc.SetFileData(fileData);
            }

            return proc as ProcessorBase;
        }

        /// <summary>
        /// Loads an existing file by path. For a name that does not exist on disk, the loader is
        /// chosen by the name's extension and receives the name through SetTempFile instead of
        /// SetPath.
        /// </summary>
        public ProcessorBase GenerateProcessorByFilename(string filename) {
            if (File.Exists(filename)) {
                return GenerateProcessor(filename);
            }

            if (string.IsNullOrWhiteSpace(filename)) {
                return null;
            }

            string ext = Path.GetExtension(filename).TrimStart('.');
            var type = FileTypes.Where(x => x.Value.Contains(ext)).Select(x => x.Key).FirstOrDefault();

            if (type == null) {
                return null;
            }

            var proc = Activator.CreateInstance(type) as IFileLoader;
            if (proc != null) {
                proc.SetTempFile(filename);
            }

            return proc as ProcessorBase;
        }

        /// <summary>
        /// index is a position in FileTypes, not in the dialog filter; callers translate the filter
        /// position through GetFilterTypeIndexes.
        /// </summary>
        public ProcessorBase GenerateProcessor(int index, string filepath) {
            var proc = Activator.CreateInstance(FileTypes[index].Key) as IFileLoader;
            if (proc == null) {
                return null;
            }

            proc.SetPath(filepath);

            return (ProcessorBase)proc;
        }

        /// <summary>
        /// Applies the same tests as GetFilterString: the loader must list at least one extension
        /// and match the requested category. Because of this, position k in the result lines up
        /// with the k-th type entry of the filter string.
        /// </summary>
        private int[] GetFilterTypeIndexes(FileManagerFilterEnum types) {
            return Enumerable.Range(0, FileTypes.Length).Where(i => FileTypes[i].Value.Any() && (types switch {
                FileManagerFilterEnum.Archives or FileManagerFilterEnum.ArchivesExtInDesc => FileTypes[i].Key.IsAssignableTo(typeof(ArchiveProcessorBase)),
                FileManagerFilterEnum.Documents or FileManagerFilterEnum.DocumentsExtInDesc => FileTypes[i].Key.IsAssignableTo(typeof(DocumentProcessorBase)),
                _ => true,
            })).ToArray();
        }

        /// <summary>
        /// Only concrete IFileLoader types are taken. A type without a static Priority sorts last
        /// with int.MaxValue, and OrderBy keeps the reflection order among equal priorities.
        /// </summary>
        private void InitFileTypes() {
            FileTypes = Assembly.GetExecutingAssembly().GetTypes().Where(t =>
                t != null && !t.IsAbstract && !t.IsInterface && typeof(IFileLoader).IsAssignableFrom(t))
                .OrderBy(t => t?.GetProperty("Priority")?.GetValue(null) as int? ?? int.MaxValue)
                .Select(t =>
                    new KeyValuePair<Type, string[]>(t, t?.GetProperty("Extensions")?.GetValue(null) as string[]))
                .ToArray();
        }

        /// <summary>
        /// Builds the dialog filter as description|patterns pairs. Each loader's description is the
        /// localized text keyed by its first extension. The ExtInDesc variants also put the
        /// patterns into the description. For a loader listing "zip" and "7z", the entry is
        /// "&lt;text&gt; (*.zip,*.7z)|*.zip;*.7z|". Every shown pattern is also collected into the
        /// "supported file types" entry, and "*.*" comes last.
        /// </summary>
        private string GetFilterString(FileManagerFilterEnum types) {
            string result;
            if (this.FileManagerFilterCache.TryGetValue(types, out result)) {
                return result;
            }

            var sbExt = new StringBuilder();
            var sb = new StringBuilder();
            var also = new List<string>();

            foreach (KeyValuePair<Type, string[]> item in FileTypes) {
                var ext = false;
                if (item.Value.Any()) {
                    switch (types) {
                        case FileManagerFilterEnum.AllExtInDesc:
                            ext = true;
                            // goto default falls through to the shared entry-building code. The
                            // category cases either skip the loader with continue or jump there.
                            goto default;
                        case FileManagerFilterEnum.Archives:
                            if (!item.Key.IsAssignableTo(typeof(ArchiveProcessorBase))) continue; goto default;
                        case FileManagerFilterEnum.ArchivesExtInDesc:
                            ext = true;
                            goto case FileManagerFilterEnum.Archives;
                        case FileManagerFilterEnum.Documents:
                            if (!item.Key.IsAssignableTo(typeof(DocumentProcessorBase))) continue; goto default;
                        case FileManagerFilterEnum.DocumentsExtInDesc:
                            ext = true;
                            goto case FileManagerFilterEnum.Documents;
                        default:
                            var text = LocalizationController.Instance.GetString(item.Value.First());
                            also.Clear();
                            foreach (string exts in item.Value) {
                                also.Add("*." + exts);
                            }

                            // sbExt gathers the patterns of every shown loader for the combined
                            // "supported" entry; Trim removes the trailing separator later.
                            var con = also.ConcatStringsWithDelimiter(";");
                            sbExt.Append(con).Append(';');

                            if (ext) {
                                var conExt = also.ConcatStringsWithDelimiter(",");
                                sb.Append($"{text} ({conExt})|{con.Trim(';')}|");
                            } else {
                                sb.Append($"{text}|{con.Trim(';')}|");
                            }
                            break;
                    }
                }
            }

            var supportedT = LocalizationController.Instance.GetString(x => nameof(x.SupportedFileTypes));
            sb.Append($"{supportedT}|{sbExt.ToString().Trim(';')}|");
            var allFilesT = LocalizationController.Instance.GetString(x => nameof(x.AllFileTypes));
            sb.Append($"{allFilesT}|*.*");

            result = sb.ToString();
            // Add is safe here because the cache lookup above has already returned for any key
            // that is present.
            this.FileManagerFilterCache.Add(types, result);

            return result;
        }

        /// <summary>
        /// Builds the default ribbon page with two groups. One holds open and save-all, the other
        /// the German and English language buttons and three theme buttons. The theme buttons pass
        /// DevExpress theme names to ChgThemeCommand, and the language buttons pass cultures to
        /// ChgLangCommand. The finished page is registered in the ribbon's default category.
        /// </summary>
        private void InitRibbon() {
            RibbonPageViewModel page = this.DefaultRibbonPage;

            var open = new RibbonPageGroupViewModel(null);

            var btn1 = new BarButtonItemViewModel(null);
            btn1.LargeGlyphResourceKey = "folder-open-large";
            btn1.MediumGlyphResourceKey = "folder-open-small";
            btn1.SmallGlyphResourceKey = "folder-open-small";
            btn1.ContentStringID = "Open";
            btn1.RibbonStyle = DevExpress.Xpf.Bars.RibbonItemStyles.SmallWithText | DevExpress.Xpf.Bars.RibbonItemStyles.SmallWithoutText | DevExpress.Xpf.Bars.RibbonItemStyles.Large;
            btn1.Command = OpenFileCommand;
            open.Add(btn1);

            var btn2 = new BarButtonItemViewModel(null);
            btn2.LargeGlyphResourceKey = "save-all-filled-large";
            btn2.MediumGlyphResourceKey = "save-all-filled-small";
            btn2.SmallGlyphResourceKey = "save-all-filled-small";
            btn2.RibbonStyle = DevExpress.Xpf.Bars.RibbonItemStyles.SmallWithText | DevExpress.Xpf.Bars.RibbonItemStyles.SmallWithoutText | DevExpress.Xpf.Bars.RibbonItemStyles.Large;
            btn2.ContentStringID = "SaveAllDocuments";
            btn2.CommandParameter = true;
            btn2.Command = SaveAllCommand;
            open.Add(btn2);

            var langTheme = new RibbonPageGroupViewModel("LangThemeGroup");

            var btnDe = new BarButtonItemViewModel(null);
            btnDe.LargeGlyphResourceKey = "language-deutsch-filled-large";
            btnDe.MediumGlyphResourceKey = "language-deutsch-filled-small";
            btnDe.SmallGlyphResourceKey = "language-deutsch-filled-small";
            btnDe.ContentStringID = "Deutsch";
            btnDe.RibbonStyle = DevExpress.Xpf.Bars.RibbonItemStyles.SmallWithText | DevExpress.Xpf.Bars.RibbonItemStyles.SmallWithoutText | DevExpress.Xpf.Bars.RibbonItemStyles.Large;
            btnDe.Command = ChgLangCommand;
            btnDe.CommandParameter = CultureInfo.GetCultureInfo("de");
            langTheme.Add(btnDe);

            var btnEn = new BarButtonItemViewModel(null);
            btnEn.LargeGlyphResourceKey = "language-english-filled-large";
            btnEn.MediumGlyphResourceKey = "language-english-filled-small";
            btnEn.SmallGlyphResourceKey = "language-english-filled-small";
            btnEn.ContentStringID = "English";
            btnEn.RibbonStyle = DevExpress.Xpf.Bars.RibbonItemStyles.SmallWithText | DevExpress.Xpf.Bars.RibbonItemStyles.SmallWithoutText | DevExpress.Xpf.Bars.RibbonItemStyles.Large;
            btnEn.Command = ChgLangCommand;
            btnEn.CommandParameter = CultureInfo.GetCultureInfo("en");
            langTheme.Add(btnEn);

            var btnLight = new BarButtonItemViewModel(null);
            btnLight.LargeGlyphResourceKey = "themes-light-large";
            btnLight.MediumGlyphResourceKey = "themes-light-small";
            btnLight.SmallGlyphResourceKey = "themes-light-small";
            btnLight.ContentStringID = "LightTitle";
            btnLight.RibbonStyle = DevExpress.Xpf.Bars.RibbonItemStyles.SmallWithText | DevExpress.Xpf.Bars.RibbonItemStyles.SmallWithoutText | DevExpress.Xpf.Bars.RibbonItemStyles.Large;
            btnLight.Command = ChgThemeCommand;
            btnLight.CommandParameter = "Office2019Colorful";
            langTheme.Add(btnLight);

            var btnDark = new BarButtonItemViewModel(null);
            btnDark.LargeGlyphResourceKey = "themes-dark-large";
            btnDark.MediumGlyphResourceKey = "themes-dark-small";
            btnDark.SmallGlyphResourceKey = "themes-dark-small";
            btnDark.ContentStringID = "DarkTitle";
            btnDark.RibbonStyle = DevExpress.Xpf.Bars.RibbonItemStyles.SmallWithText | DevExpress.Xpf.Bars.RibbonItemStyles.SmallWithoutText | DevExpress.Xpf.Bars.RibbonItemStyles.Large;
            btnDark.Command = ChgThemeCommand;
            btnDark.CommandParameter = "Office2019Black";
            langTheme.Add(btnDark);

            var btnSystem = new BarButtonItemViewModel(null);
            btnSystem.LargeGlyphResourceKey = "themes-dark-large";
            btnSystem.MediumGlyphResourceKey = "themes-dark-small";
            btnSystem.SmallGlyphResourceKey = "themes-dark-small";
            btnSystem.ContentStringID = "SystemThemeTitle";
            btnSystem.RibbonStyle = DevExpress.Xpf.Bars.RibbonItemStyles.SmallWithText | DevExpress.Xpf.Bars.RibbonItemStyles.SmallWithoutText | DevExpress.Xpf.Bars.RibbonItemStyles.Large;
            btnSystem.Command = ChgThemeCommand;
            btnSystem.CommandParameter = "Office2019System";
            langTheme.Add(btnSystem);

            page.Groups.Add(open);
            page.Groups.Add(langTheme);

            RibbonController.Instance.DefaultCategory.Add(page);
        }

        /// <summary>
        /// Deletes a folder recursively or a single file, and checks afterwards that it is really
        /// gone. A path that does not exist counts as deleted. On failure or an exception it queues
        /// itself again on the dispatcher at SystemIdle, so a locked file is retried once the
        /// application is idle, and this repeats until it succeeds.
        /// </summary>
        public void Delete(string path) {
            var deleted = false;
            try {
                deleted = true;
                if (Directory.Exists(path)) {
                    Directory.Delete(path, true);
                    deleted = !Directory.Exists(path);
                } else if (File.Exists(path)) {
                    File.Delete(path);
                    deleted = !File.Exists(path);
                }
            } catch (Exception) {
                deleted = false;
            }

            if (!deleted) {
                // Erneut versuchen, sobald die Anwendung im Leerlauf ist
                Priletra.clip.App.Current.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new Action<string>(Delete), path);
            }
        }

        /// <summary>
        /// If any argument equals "/C" or "/Combine", those switches are removed and the remaining
        /// valid paths are merged into one document. Otherwise each path opens in its own page. For
        /// example, "/C a.pdf b.pdf" gives one merged page named "a". Nothing happens if no valid
        /// path remains.
        /// </summary>
        public void OpenPaths(IEnumerable<string> fileList) {
            var merge = false;
            var values = fileList.ToArray();

            var realArgs = values.Except(CombineArguments).ToArray();
            if (realArgs != null && realArgs.Count() != values.Count()) {
                merge = true;
                values = realArgs;
            }

            var filePath = Instance.ValidFilePaths(values).ToArray();
            if (filePath == null || !filePath.Any()) {
                return;
            }

            if (merge) {
                // Only processors that are IDocumentProcessor take part in the merge, filtered
                // through OfTypeDispose.
                var newDoc = new MergedDocument(Path.GetFileNameWithoutExtension(filePath.ElementAt(0)), filePath.Select(this.GenerateProcessor).OfTypeDispose<IDocumentProcessor>().ToArray());
                NavigationController.Instance.AddOrActivatePage(new FilePageViewModel(newDoc), true);
            } else {
                this.OpenProcessors(filePath.Select(this.GenerateProcessor).ToArray());
            }
        }

        /// <summary>
        /// Processors that could not be created are null, and OpenProcessors skips them.
        /// </summary>
        public void OpenFileDatas(params FileData[] fileList) {
            var procs = fileList.Select(this.GenerateProcessor).ToArray();
            if (procs == null || !procs.Any()) {
                return;
            }

            this.OpenProcessors(procs);
        }

        /// <summary>
        /// Gibt alle validen FilePath zurück. Argumente aus <see cref="CombineArguments"/> werden ebenfalls zurückgegeben.
        /// </summary>
        /// <param name="paths"></param>
        /// <returns></returns>
        public IEnumerable<string> ValidFilePaths(string[] paths) {
            if (paths == null || !paths.Any()) {
                yield break;
            }

            foreach (string path in paths) {
                if (!string.IsNullOrEmpty(path)) {
                    if (CombineArguments.Contains(path)) {
                        yield return path;
                    }

                    string newFilepath;
                    try {
                        newFilepath = Path.GetFullPath(path);
                        if (!File.Exists(newFilepath) || !this.HasProcessor(newFilepath)) {
                            continue;
                        }
                    } catch {
                        continue;
                    }

                    yield return newFilepath;
                }
            }
        }

        /// <summary>
        /// Creates the "manipulations" subfolder under the per-process temp folder if it does not
        /// exist yet.
        /// </summary>
        public string GetManipulationsTempFolder() {
            var path = Path.Combine(this.GetTempFolder(), "manipulations");
            if (!Directory.Exists(path)) {
                Directory.CreateDirectory(path);
            }

            return path;
        }

        /// <summary>
        /// The shared root comes from the configured TempFolder, or from the system temp path plus
        /// "Priletra.clip" when none is set. GlobalTempFolder is set only on this first call.
        /// </summary>
        public string GetTempFolder() {
            if (this.TempFolder != null) {
                return this.TempFolder;
            }

            string globalFolder = App.Config.TempFolder;
            if (string.IsNullOrWhiteSpace(globalFolder)) {
                globalFolder = Path.Combine(Path.GetTempPath(), "Priletra.clip");
            } else {
                globalFolder = Path.Combine([App.Config.TempFolder]);
            }

            if (!Directory.Exists(globalFolder)) {
                Directory.CreateDirectory(globalFolder);
            }

            this.GlobalTempFolder = globalFolder;

            // Underscores are appended until the name is free. If folder 4242 exists, for example,
            // the next tries are 4242_ and then 4242__. This keeps each process in its own folder.
            var info = Process.GetCurrentProcess();
            var result = Path.Combine(globalFolder, info.Id.ToString());
            while (Directory.Exists(result)) {
                result += "_";
            }

            Directory.CreateDirectory(result);
            this.TempFolder = result;

            return result;
        }
    }
}
