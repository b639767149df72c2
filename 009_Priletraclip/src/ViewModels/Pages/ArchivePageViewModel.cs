/*
 * Shows the contents of one archive as a page. A processor is initialized off the UI thread, and
 * its flat entry tree is split into a directory list and the files of the selected directory.
 * Selected files are handed back to the processor to open. Load failures are published through
 * LoadError, and a password the user enters reruns the same initialization with that password. One
 * ribbon group and one Open button are static and shared by every archive page; whichever archive
 * page becomes active rebinds the button to its own OpenCommand and puts the group on the default
 * ribbon page.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Threading;

using DevExpress.Mvvm;

using DevExpress.Xpf.Bars;

using Priletra.clip.Common;
using Priletra.clip.Common.BaseClasses;
using Priletra.clip.Controller;
using Priletra.clip.Interfaces;
using Priletra.clip.Models;
using Priletra.clip.ViewModels.Ribbon;

namespace Priletra.clip.ViewModels.Pages;

public class ArchivePageViewModel : PageViewModelBase, ISupportServices, IPasswordEntry
{
    /// <summary>
    /// Close disposes this processor and sets it to null, which is why later reads go through
    /// null-conditional access.
    /// </summary>
    private ArchiveProcessorBase _processor;

    /// <summary>
    /// Full entry tree from the processor. DirectoryTreeNodes and FileTreeNodes are deferred LINQ
    /// filters over it.
    /// </summary>
    private IEnumerable<ArchiveProcessorBase.ITreeEntry> ArchiveTreeNodes;

    private ObservableCollection<ArchiveProcessorBase.ITreeEntry> _SelectedFiles;

    public static readonly string OpenFilesBarItemName = nameof(OpenFilesBarItem);

    /// <summary>
    /// Static, so label and command changes show on every archive page. The label switches between
    /// Open and OpenPlural as the file selection changes.
    /// </summary>
    private static readonly BarButtonItemViewModel OpenFilesBarItem = new(OpenFilesBarItemName)
        { LargeGlyphResourceKey = "folder-open-large", MediumGlyphResourceKey = "folder-open-small", SmallGlyphResourceKey = "folder-open-small", RibbonStyle = RibbonItemStyles.All, ContentStringID = "Open" };

    private static readonly RibbonPageGroupViewModel RibbonPageMainGroup = new("ArchiveBarMainGroup");

    /// <summary>
    /// The static constructor runs once per type, so the button is added to the shared group only
    /// once.
    /// </summary>
    static ArchivePageViewModel() => SetRibbon();

    private static void SetRibbon()
    {
        RibbonPageMainGroup.Add(OpenFilesBarItem);
    }

    public static MainWindow MainWindow => Application.Current.MainWindow as MainWindow;

    public ArchivePageViewModel(ArchiveProcessorBase processor)
    {
        NavigationController.Instance.ActivePageChanged += Instance_ActivePageChanged;
        Header = processor.Filename;
        _processor = processor;

        // Initialization runs on a thread pool thread and the returned task is not awaited, so the
        // constructor returns before the archive is read.
        ThreadPool.QueueUserWorkItem(_ =>
        {
            InitAsync();
        });
    }

    private async Task InitAsync(string password = null)
    {
        IsBusy = true;

        // A blank or whitespace password counts as none and uses the parameterless overload.
        if (string.IsNullOrWhiteSpace(password))
        {
            await _processor.InitAsync();

        }
        else
        {
            await _processor.InitAsync(password);
        }

        // A missing processor is treated as Unknown. The error cases below leave IsBusy set and
        // the tree empty; only the default branch builds the tree.
        switch (_processor?.LoadError ?? LoadErrorEnum.Unknown)
        {
            case LoadErrorEnum.RestoreError: //Ошибка восстановления файла
                // Changes are cleared before the page is removed from navigation and closed.
                HasChanges = false;

                NavigationController.Instance.Remove(this);

                Close();
                break;
            case LoadErrorEnum.WrongFormat:
            case LoadErrorEnum.IncorrectPassword:
            case LoadErrorEnum.LoginError:
            case LoadErrorEnum.Unknown:
                break;
            default:
            {
                Header = _processor?.Filename;

                ArchiveTreeNodes = _processor?.CreateTree();

                DirectoryTreeNodes = ArchiveTreeNodes?.OfType<ArchiveProcessorBase.TreeDirectory>();

                // Defaults to the first directory only when nothing is selected yet.
                if (SelectedTreeNode == null)
                {
                    ArchiveProcessorBase.ITreeEntry selected = DirectoryTreeNodes?.FirstOrDefault();

                    SelectedTreeNode = selected;
                }

                IsBusy = false;

                break;
            }
        }

        // Set after the branches above, from the processor's final state.
        LoadError = _processor?.LoadError ?? LoadErrorEnum.Unknown;
    }

    private void Instance_ActivePageChanged(object sender, IPage e)
    {
        OnViewChanged();
    }

    public LoadErrorEnum LoadError
    {
        get => GetValue<LoadErrorEnum>();
        set => SetValue(value);
    }

    public IEnumerable<ArchiveProcessorBase.ITreeEntry> DirectoryTreeNodes
    {
        get => GetValue<IEnumerable<ArchiveProcessorBase.ITreeEntry>>();
        set => SetValue(value);
    }

    public ArchiveProcessorBase.ITreeEntry SelectedTreeNode
    {
        get => GetValue<ArchiveProcessorBase.ITreeEntry>();
        set
        {
            // Null is ignored, so the selection can't be cleared. Only a changed value refilters
            // the file list, keeping files whose ParentFullName equals the node's FullName; files
            // with a null parent never match.
            if (value == null) return;

            if (SetValue(value))
            {
                FileTreeNodes = ArchiveTreeNodes?.OfType<ArchiveProcessorBase.TreeFile>().Where(x => x.ParentFullName?.Equals(value.FullName) ?? false);
            }
        }
    }

    public ObservableCollection<ArchiveProcessorBase.ITreeEntry> SelectedFiles
    {
        // Created on first access, with the change handler attached only that once.
        get
        {
            if (_SelectedFiles != null)
                return _SelectedFiles;

            _SelectedFiles = [];

            _SelectedFiles.CollectionChanged += _SelectedFiles_CollectionChanged;

            return _SelectedFiles;
        }
    }

    private void _SelectedFiles_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        // Counts only file entries: two files give OpenPlural, while one file plus any number of
        // directories gives Open. OpenCommand is then requeried because its answer depends on the
        // selection.
        OpenFilesBarItem.ContentStringID = _SelectedFiles.OfType<ArchiveProcessorBase.TreeFile>().Count() > 1 ? "OpenPlural" : "Open";

        OpenCommand.InvokeCanExecuteChanged(this);
    }

    public IEnumerable<ArchiveProcessorBase.ITreeEntry> FileTreeNodes
    {
        get => GetValue<IEnumerable<ArchiveProcessorBase.ITreeEntry>>();
        set => SetValue(value);
    }

    public IEnumerable<ArchiveProcessorBase.OpeningError> EntryErrors
    {
        get => GetValue<IEnumerable<ArchiveProcessorBase.OpeningError>>();
        set => SetValue(value);
    }

    private RelayCommand<string> _PasswordEnterCommand;
    public RelayCommand<string> PasswordEnterCommand => _PasswordEnterCommand ??= new RelayCommand<string>(PasswordEnterCommandExecute);

    private void PasswordEnterCommandExecute(string password)
    {
        // Reset to None before the retry, so the old error does not persist while loading runs on
        // the thread pool.
        LoadError = LoadErrorEnum.None;

        Task.Run(() => InitAsync(password));
    }

    private RelayCommand _OpenCommand;
    public RelayCommand OpenCommand => _OpenCommand ??= new RelayCommand(OpenCommandExecute, OpenCommandCanExecute);

    private void OpenCommandExecute()
    {
        // Files take precedence: if any file is selected, the directories in the selection are
        // ignored.
        ArchiveProcessorBase.TreeFile[] selected = SelectedFiles.OfType<ArchiveProcessorBase.TreeFile>().ToArray();

        if (selected.Any())
        {
            ArchiveProcessorBase.OpeningError[] errors = _processor?.TryOpeningFiles(selected)?.ToArray();

            // No errors, or no result from the processor, means nothing is reported.
            if (!(errors?.Any() ?? false))
            {
                return;
            }

            LoadError = LoadErrorEnum.EntryIncorrectPassword;

            EntryErrors = errors;

            return;
        }

        // With only directories selected, Open navigates into the first one instead of opening
        // anything.
        if (SelectedFiles.OfType<ArchiveProcessorBase.TreeDirectory>().FirstOrDefault() is { } dTmp)
        {
            SelectedTreeNode = dTmp;
        }
    }

    private bool OpenCommandCanExecute()
    {
        // An empty selection disables Open. With files selected, Open is enabled only if
        // MainController reports a processor for at least one file's full name; a selection of
        // directories alone is always enabled.
        if (!SelectedFiles.Any())
        {
            return false;
        }

        if (SelectedFiles.OfType<ArchiveProcessorBase.TreeFile>().Select(x => x.FullName).ToArray() is { } x && x.Any())
        {
            foreach (string fName in x)
            {
                if (MainController.Instance.HasProcessor(fName))
                {
                    return true;
                }
            }

            return false;
        }

        return true;
    }

    public override void OnIsFocusedChanged()
    {
        base.OnIsFocusedChanged();

        if (IsFocused)
        {
            NavigationController.Instance.ActivatePage(this);
        }
    }

    public override bool CanClose()
    {
        // Closing is never refused. Without a forced close, the pending close-request flag is just
        // reset.
        if (ForceClose)
            return true;

        CloseRequested = false;
        return true;
    }

    public override void Close()
    {
        base.Close();

        // The dispatcher call is synchronous, so the handler is removed before the processor is
        // disposed.
        App.Current.Dispatcher.Invoke(() =>
        {
            IsBusy = true;

            NavigationController.Instance.ActivePageChanged -= Instance_ActivePageChanged;
        });

        _processor?.Dispose();

        _processor = null;
    }

    private void SetRibbonCommands()
    {
        OpenFilesBarItem.Command = OpenCommand;
    }

    private void OnViewChanged()
    {
        // When this page is active, the shared button is bound to this page's command and the
        // group is added. When another archive page is active, nothing is removed because that
        // page rebinds the group; for any other page the group is removed.
        if (ReferenceEquals(NavigationController.Instance.ActivePage, this))
        {
            SetRibbonCommands();

            MainController.Instance.DefaultRibbonPage.Groups.Add(RibbonPageMainGroup);
        }
        else
        {
            if (NavigationController.Instance.ActivePage is ArchivePageViewModel)
                return;

            MainController.Instance.DefaultRibbonPage.Groups.Remove(RibbonPageMainGroup);
        }
    }

    private bool ForceClose;

    private RelayCommand<bool> _CloseRequestedCommand;
    public override RelayCommand<bool> CloseRequestedCommand => _CloseRequestedCommand ??= new RelayCommand<bool>(CloseRequestedCommandExecute);

    private void CloseRequestedCommandExecute(bool forceClose)
    {
        // Stored so that CanClose returns true at once. A forced request also closes the page
        // through navigation, and the request flag is reset either way.
        ForceClose = forceClose;

        if (forceClose)
            NavigationController.Instance.ClosePage(this);

        CloseRequested = false;
    }

    public override string Header
    {
        get => GetValue<string>();
        protected set => SetValue(value);
    }

    private IServiceContainer _serviceContainer;

    private IServiceContainer ServiceContainer => _serviceContainer ??= new ServiceContainer(this);

    IServiceContainer ISupportServices.ServiceContainer 
    {
        get
        {
            // Each read of the interface property schedules ServiceContainerChanged at background
            // priority before returning the lazily created container.
            App.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(ServiceContainerChanged));
            
            return ServiceContainer;
        }
    }

    private void ServiceContainerChanged()
    {
    }
}
