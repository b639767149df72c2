/*
 * Backs the main window. It exposes the ribbon categories and open pages held by the controller
 * singletons, keeps the selected tab and the active page in step in both directions, saves the
 * window size and docking layout to App.Config, and handles file drag and drop. Dragging shares
 * one CanDrop flag: DragEnter decides it, DragOver only reports it, DragLeave clears it, and Drop
 * opens the files and clears it. DragEnter must therefore run before a drop can be accepted.
 * Ordinary file-path drops and virtual-file descriptor drops take separate branches.
 */
using Priletra.clip.Controller;
using DevExpress.Xpf.Core;
using Priletra.clip.Common;
using DevExpress.Xpf.Ribbon;
using System.Windows;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows.Controls;
using Priletra.clip.Interfaces;
using System.ComponentModel;
using System.Threading.Tasks;
using DevExpress.Xpf.Bars;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.PdfViewer.Themes;
using DevExpress.Xpf.PdfViewer.Internal;
using static Priletra.clip.Common.VirtualFileDataObject;
using System.Buffers.Text;
using System.Buffers;

using ViewModelBase = Priletra.clip.Common.ViewModelBase;

namespace Priletra.clip.ViewModels
{
    public class MainWindowViewModel : ViewModelBase, ISupportServices
    {
        /// <summary>
        /// Created lazily the first time the view asks for ISupportServices.ServiceContainer. Until
        /// then LayoutSerializationService below resolves to null.
        /// </summary>
        private IServiceContainer serviceContainer;
        IServiceContainer ISupportServices.ServiceContainer => serviceContainer ??= new ServiceContainer(this);
        private LayoutSerializationService LayoutSerializationService => serviceContainer?.GetService<ILayoutSerializationService>() as LayoutSerializationService;

        public ReadOnlyObservableCollection<Ribbon.RibbonCategoryViewModel> CategoriesSource => RibbonController.Instance.Categories;
        public ReadOnlyObservableCollection<IPage> PageSource => NavigationController.Instance.Pages;

        private static readonly Version version = Assembly.GetExecutingAssembly()?.GetName()?.Version ?? new Version();

        public double WindowWidth
        {
            // The stored double is capped at int.MaxValue. The setter writes to App.Config only
            // when SetValue reports a real change.
            get => Math.Min(App.Config.WindowWidth, int.MaxValue);
            set { if (SetValue(value)) { App.Config.WindowWidth = value; } }
        }
        public double WindowHeight
        {
            get => Math.Min(App.Config.WindowHeight, int.MaxValue);
            set { if (SetValue(value)) { App.Config.WindowHeight = value; } }
        }

        public string Version => $"{version.Major}.{version.Minor}.{version.Build}";

        public IPage SelectedTab
        {
            get => GetValue<IPage>();
            // Only null or a page that is already in PageSource is accepted. The page is activated
            // only when it differs from the controller's active page. When ActivePageChanged sets
            // this property back, SetValue returns false for the same value, so the two sides do
            // not call each other in a loop.
            set { if((value == null || PageSource.Contains(value)) && SetValue(value) && NavigationController.Instance.ActivePage != value) { NavigationController.Instance.ActivatePage(value); } }
        }
        public bool IsBackStageOpen { get => GetValue<bool>(); set => SetValue(value); }

        /// <summary>
        /// Points at the most recently constructed instance.
        /// </summary>
        internal static MainWindowViewModel Instance { get; private set; }
        public MainWindowViewModel()
        {
            Instance = this;
            NavigationController.Instance.ActivePageChanged += Instance_ActivePageChanged;
        }
        ~MainWindowViewModel()
        {
            NavigationController.Instance.ActivePageChanged -= Instance_ActivePageChanged;
        }
        /// <summary>
        /// Follows activation from the controller, so a page activated elsewhere also becomes the
        /// selected tab.
        /// </summary>
        private void Instance_ActivePageChanged(object sender, IPage e)
        {
            SelectedTab = e;
        }

        private static RelayCommand<IPage> _TabCloseCommand;
        public static RelayCommand<IPage> TabCloseCommand => _TabCloseCommand ??= new RelayCommand<IPage>(TabCloseCommandExecute);
        private static void TabCloseCommandExecute(IPage page)
        {
            // ClosePage runs on a thread-pool task that is not awaited, so the command returns
            // before the page is closed.
            Task.Run(() =>
            {
                NavigationController.Instance.ClosePage(page);
            });
        }

        private RelayCommand<CancelEventArgs> _ClosingCommand;
        public RelayCommand<CancelEventArgs> ClosingCommand => _ClosingCommand ??= new RelayCommand<CancelEventArgs>(ClosingCommandExecute);
        /// <summary>
        /// Any exception from layout serialization is swallowed, so a failed save still leads to
        /// Shutdown. The previously saved layout then stays in the config. The CancelEventArgs is
        /// never cancelled, and closing the window ends the whole application.
        /// </summary>
        private void ClosingCommandExecute(CancelEventArgs e)
        {
            try
            {
                App.Config.LayoutSerialized = LayoutSerializationService.Serialize();
            }
            catch (Exception) { }
            App.Current.Shutdown();
        }

        private ICommand tabSelectionChangedCommand;
        public ICommand TabSelectionChangedCommand => tabSelectionChangedCommand ??= new RelayCommand<SelectionChangedEventArgs>(TabSelectionChanged);
        /// <summary>
        /// Holding Shift adds newly selected pages to MainController's TabSelectedItems. Without
        /// Shift the list is first cleared, leaving only the pages in AddedItems. Pages in
        /// RemovedItems are never taken out here.
        /// </summary>
        private void TabSelectionChanged(SelectionChangedEventArgs e)
        {
            if (!Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))
            {
                MainController.Instance.TabSelectedItems.Clear();
            }
            foreach (var page in e.AddedItems.OfType<IPage>())
            {
                MainController.Instance.TabSelectedItems.Add(page);
            }
        }

        /// <summary>
        /// Built on the first ribbon popup and reused, so each later popup adds this same item
        /// again rather than a new one.
        /// </summary>
        private BarButtonItem ResetLayoutButton;

        private RelayCommand<RibbonPopupMenuShowingEventArgs> _RibbonPopupMenuShowingCommand;
        public RelayCommand<RibbonPopupMenuShowingEventArgs> RibbonPopupMenuShowingCommand => _RibbonPopupMenuShowingCommand ??= new RelayCommand<RibbonPopupMenuShowingEventArgs>(RibbonPopupMenuShowingCommandExecute);
        private void RibbonPopupMenuShowingCommandExecute(RibbonPopupMenuShowingEventArgs e)
        {
            ResetLayoutButton ??= new BarButtonItem
            {
                Command = ResetLayoutCommand,
                Content = LocalizationController.Instance.GetString(x => nameof(x.ResetLayout))
            };
            e.Menu.Items.Add(ResetLayoutButton);
        }

        private RelayCommand _ResetLayoutCommand;
        public RelayCommand ResetLayoutCommand => _ResetLayoutCommand ??= new RelayCommand(ResetLayoutCommandExecute);
        /// <summary>
        /// Restores the layout captured as the service's InitialState, then resets the PDF viewer
        /// layout through MainController.
        /// </summary>
        private void ResetLayoutCommandExecute()
        {
            LayoutSerializationService.Deserialize(LayoutSerializationService.InitialState);

            MainController.Instance.ResetPdfViewerLayout();
        }

        private bool CanDrop;

        private RelayCommand<DragEventArgs> _DragEnterCommand;
        public RelayCommand<DragEventArgs> DragEnterCommand => _DragEnterCommand ??= new RelayCommand<DragEventArgs>(DragEnterCommandExecute);
        private void DragEnterCommandExecute(DragEventArgs e)
        {
            // Reset on every DragEnter so that a result from an earlier drag is never carried
            // over.
            CanDrop = false;

            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                var data = e.Data.GetData(DataFormats.FileDrop) as string[];
                // Acceptance needs at least one path that MainController.ValidFilePaths keeps.
                // With three dropped files of which one is valid, the whole drag is accepted.
                var valids = MainController.Instance.ValidFilePaths(data);
                if (valids.Any())
                {
                    CanDrop = true;
                }
            }
            else if (e.Data.GetDataPresent("FileGroupDescriptorW") || e.Data.GetDataPresent("FileGroupDescriptor"))
            {
                IEnumerable<FileData> filesDatas;
                try
                {
                    // Descriptors are read with the second argument false here and true on Drop. A
                    // failure to read them counts as no files.
                    filesDatas = GetFiles(e.Data, false);
                }
                catch (Exception)
                {
                    filesDatas = null;
                }
                foreach (var _filedata in filesDatas ?? Array.Empty<FileData>())
                {
                    // Directories are ignored. One file whose name has a registered processor is
                    // enough to accept the drag.
                    if (!_filedata.IsDirectory && MainController.Instance.HasProcessor(_filedata.Name))
                    {
                        CanDrop = true;
                        break;
                    }
                }
            }

            e.Handled = CanDrop;
            if (CanDrop)
            {
                e.Effects = DragDropEffects.Copy;
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }
        }

        private RelayCommand<DragEventArgs> _DragLeaveCommand;
        public RelayCommand<DragEventArgs> DragLeaveCommand => _DragLeaveCommand ??= new RelayCommand<DragEventArgs>(DragLeaveCommandExecute);
        private void DragLeaveCommandExecute(DragEventArgs e)
        {
            CanDrop = false;
        }

        private RelayCommand<DragEventArgs> _DragOverCommand;
        public RelayCommand<DragEventArgs> DragOverCommand => _DragOverCommand ??= new RelayCommand<DragEventArgs>(DragOverCommandExecute);
        /// <summary>
        /// Re-runs no checks and only reports the result of DragEnter on each move.
        /// </summary>
        private void DragOverCommandExecute(DragEventArgs e)
        {
            e.Handled = true;
            if (CanDrop)
            {
                e.Effects = DragDropEffects.Copy;
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }
        }

        private RelayCommand<DragEventArgs> _DropCommand;
        public RelayCommand<DragEventArgs> DropCommand => _DropCommand ??= new RelayCommand<DragEventArgs>(DropCommandExecute);
        private void DropCommandExecute(DragEventArgs e)
        {
            // A drop that another handler has already handled, or one that DragEnter rejected, is
            // ignored.
            if (e.Handled || !CanDrop)
            {
                return;
            }
            e.Handled = true;
            CanDrop = false;
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                var data = e.Data.GetData(DataFormats.FileDrop) as string[];
                // Every dropped path goes to OpenPaths, not just the paths that ValidFilePaths
                // accepted during DragEnter.
                MainController.Instance.OpenPaths(data);
            }
            else if (e.Data.GetDataPresent("FileGroupDescriptorW") || e.Data.GetDataPresent("FileGroupDescriptor"))
            {
                IEnumerable<FileData> filesDatas;
                try
                {
                    // If reading the descriptors or opening the files throws, the exception is
                    // swallowed and no error is shown.
                    filesDatas = GetFiles(e.Data, true);
                    MainController.Instance.OpenFileDatas(filesDatas.ToArray());
                }
                catch (Exception)
                {
                    filesDatas = null;
                }
            }
        }
    }
}
