/*
 * Shows an e-invoice file as a page. A processor is initialized off the UI thread, its generated
 * HTML path becomes the preview, and validation starts automatically once loading succeeds. The
 * same ValidateInvoice routine handles both the automatic run and the ValidateInvoiceCommand run,
 * which differ only in the flag passed to InvoiceValidationAsync. IsBusy and IsBusyValidation
 * together gate the command. Closing disposes the processor and unsubscribes from navigation
 * events.
 */
using Priletra.clip.Common;
using Priletra.clip.Controller;
using Priletra.clip.Controller.Documents;
using Priletra.clip.Interfaces;
using Priletra.clip.Models;

namespace Priletra.clip.ViewModels.Pages;

public class BrowserPageViewModel : PageViewModelBase, IValidationPanelVM
{
    private eInvoiceXmlProcessor _processor;

    static BrowserPageViewModel() => SetRibbon();

    private static void SetRibbon()
    {
    }

    public BrowserPageViewModel(eInvoiceXmlProcessor processor)
    {
        NavigationController.Instance.ActivePageChanged += Instance_ActivePageChanged;
        Header = processor.Filename;
        _processor = processor;

        // The initialization task is started on a thread pool thread and is not awaited.
        ThreadPool.QueueUserWorkItem(_ => { InitAsync(); });
    }

    private async Task InitAsync()
    {
        IsBusy = true;

        await _processor.InitAsync();

        // Only None shows the document. Any other result, including a missing processor (Unknown),
        // leaves IsBusy set and the preview empty.
        switch (_processor?.LoadError ?? LoadErrorEnum.Unknown)
        {
            case LoadErrorEnum.None:
            {
                Header = _processor?.Filename;

                PreviewHtml = _processor?.HtmlPath;
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    // Validation starts on another thread pool item, so loading finishes without
                    // waiting for it.
                    ValidateInvoice(_processor?.InvoiceValidationAsync(false));
                });
                // DescriptorVM only forwards the processor's value, so its change has to be
                // announced here by hand.
                RaisePropertyChanged("DescriptorVM");
                IsBusy = false;
                break;
            }
            case LoadErrorEnum.WrongFormat:
                break;
        }

        // Both error values are copied whichever branch was taken.
        LastLoadError = _processor?.LastError;
        LoadError = _processor?.LoadError ?? LoadErrorEnum.Unknown;
    }

    private void Instance_ActivePageChanged(object sender, IPage e)
    {
        OnViewChanged();
    }

    public InvoiceDescriptorViewModel DescriptorVM => _processor.DescriptorVM;

    public bool IsBusyValidation
    {
        get => GetValue<bool>();
        // Changes go through the OnIsBusyChanged override, so the validate command is requeried
        // whenever validation starts or stops.
        set => SetValue(value, changedAction: OnIsBusyChanged);
    }
    protected override void OnIsBusyChanged(bool newValue, bool oldValue)
    {
        base.OnIsBusyChanged(newValue, oldValue);
        ValidateInvoiceCommand.InvokeCanExecuteChanged(this);
    }

    public string ValidationHtmlText
    {
        get => GetValue<string>();
        set => SetValue(value);
    }
    public string ValidationHtmlPath
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public LocalizationController.FormattedText LastValidationError
    {
        get => GetValue<LocalizationController.FormattedText>();
        set => SetValue(value);
    }

    public bool? HasValidationWarning
    {
        get => GetValue<bool?>();
        set => SetValue(value);
    }

    private RelayCommand _ValidateInvoiceCommand;
    public RelayCommand ValidateInvoiceCommand => _ValidateInvoiceCommand ??= new RelayCommand(ValidateInvoiceCommandExecute, ValidateInvoiceCommandCanExecute);

    private async void ValidateInvoiceCommandExecute()
    {
        ValidateInvoice(_processor.InvoiceValidationAsync(true));
    }

    private bool ValidateInvoiceCommandCanExecute()
    {
        // Enabled only while the page is neither loading nor validating and a processor exists.
        return IsNotBusy && !IsBusyValidation && _processor != null;
    }

    /// <summary>
    /// Clears the previous assessment and warning, then waits for the validation task. Results are
    /// copied only when the task returns true and the processor is still open. A true warning sets
    /// Assessment to eInvoice_reject, false sets it to eInvoice_accept, and null leaves it cleared.
    /// The finally block releases the busy flag even if the task throws.
    /// </summary>
    private async void ValidateInvoice(Task<bool> task)
    {
        try
        {
            IsBusyValidation = true;

            if (_processor.DescriptorVM != null)
                _processor.DescriptorVM.Assessment = null;

            HasValidationWarning = null;

            if (await task && _processor is { } processor)
            {
                LastValidationError = processor.LastValidationError;
                ValidationHtmlPath = processor.ValidationHtmlFilePath;

                HasValidationWarning = processor.HasValidationWarning;

                if (processor.DescriptorVM != null && HasValidationWarning is { } vw)
                    processor.DescriptorVM.Assessment =
                        vw
                            ? "eInvoice_reject"
                            : "eInvoice_accept";
            }
        }
        finally
        {
            IsBusyValidation = false;
        }
    }

    public LocalizationController.FormattedText LastLoadError
    {
        get => GetValue<LocalizationController.FormattedText>();
        set => SetValue(value);
    }

    public LoadErrorEnum LoadError
    {
        get => GetValue<LoadErrorEnum>();
        set => SetValue(value);
    }

    public string PreviewHtml
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    private void SetRibbonCommands()
    {
    }

    private void OnViewChanged()
    {
        if (ReferenceEquals(NavigationController.Instance.ActivePage, this))
        {
            SetRibbonCommands();
        }
    }

    public override void OnIsFocusedChanged()
    {
        base.OnIsFocusedChanged();

        if (IsFocused)
        {
            NavigationController.Instance.ActivatePage(this);
        }
    }

    private bool ForceClose;
    public override bool CanClose()
    {
        // Closing is never refused; the request flag is reset unless the close was forced.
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

    private RelayCommand<bool> _CloseRequestedCommand;
    public override RelayCommand<bool> CloseRequestedCommand => _CloseRequestedCommand ??= new RelayCommand<bool>(CloseRequestedCommandExecute);

    private void CloseRequestedCommandExecute(bool forceClose)
    {
        // A forced request closes the page through navigation and makes CanClose return true at
        // once.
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
}
