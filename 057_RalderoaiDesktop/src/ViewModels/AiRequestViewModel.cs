/*
 * Drives a dialog for AI-assisted text editing. Items holds the original entry first, then one
 * entry per completed result step, then the action-selection entry last. Each request sends the
 * current text and the chat history of earlier steps to an IAiService. Every command and setter
 * funnels through RefreshState, which re-raises CanExecute and the derived property notifications.
 * CompleteSessionAsync reports the outcome at most once, and only if a request was attempted.
 * Dispose cancels the lifetime token that running requests observe.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using Raldero.ai.core.Enums;
using Raldero.ai.core.Exceptions;
using Raldero.ai.core.Interfaces;
using Raldero.ai.core.Managers;
using Raldero.ai.core.Models;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using System.Collections.ObjectModel;
using System.Net.Http;

namespace Raldero.ai.Desktop.ViewModels;

public sealed class AiRequestViewModel : Components.UI.ViewModelBase, IDisposable
{
    private readonly IAiService aiService;
    /// <summary>
    /// Cancelled by Dispose, and every request passes its token to the service. Dispose disposes
    /// the source itself only when no request is running; otherwise the running request's finally
    /// block disposes it.
    /// </summary>
    private readonly CancellationTokenSource lifetimeCancellation = new();
    /// <summary>
    /// Stays at Items[0] for the model's lifetime, and its Text backs OriginalText.
    /// </summary>
    private readonly AiOriginalEntryViewModel originalEntry = new();
    private bool isClosed;
    private bool isInitialized;
    /// <summary>
    /// Set when a request error is shown. While it is set, CanSelectFunction lets the user pick a
    /// different function even though one is already selected.
    /// </summary>
    private bool lastRequestFailed;
    /// <summary>
    /// Pre-incremented as each request is built, so it counts attempted steps, including ones whose
    /// response later fails. While it is zero, CompleteSessionAsync sends nothing.
    /// </summary>
    private int sessionStepNumber;
    /// <summary>
    /// Caches the first completion task, so the session outcome is reported no more than once.
    /// </summary>
    private Task? sessionCompletion;

    public AiRequestViewModel() : this(AiManager.Instance)
    {
    }

    public Guid SessionId { get; } = Guid.NewGuid();
    /// <summary>
    /// Result steps are inserted before the last element, which keeps the action-selection entry at
    /// the end.
    /// </summary>
    public ObservableCollection<object> Items { get; } = new();

    public AiRequestViewModel(IAiService aiService)
    {
        this.aiService = aiService ?? throw new ArgumentNullException(nameof(aiService));
        InitializeCommand = new AsyncRelayCommand(InitializeAsync);
        FunctionsCommand = new AsyncRelayCommand<string>(function => SelectFunctionAsync(function), CanSelectFunction);
        ResultFunctionCommand = new AsyncRelayCommand<string>(function => SelectResultFunctionAsync(function), CanSelectResultFunction);
        // Runs the function already picked in the selection panel. Translate and ask-ai use this
        // after the user supplies a language or an instruction.
        ExecuteSelectedCommand = new AsyncRelayCommand(() => ExecuteFunctionAsync(Function), () => CanExecuteSelection);
        ActionCommand = new RelayCommand<string>(ExecuteAction, CanExecuteAction);
        AcceptCommand = new RelayCommand(_ => Accept(), _ => CanAccept);
        RemoveLastActionCommand = new RelayCommand(_ => RemoveLastAction(), _ => CanRemoveLastAction);
        // Closing is driven by CloseRequested: the dialog buttons below set AllowCloseWindow to
        // false and only run Accept or Cancel.
        CancelCommand = new RelayCommand(_ => Cancel(), _ => !isClosed);
        DialogCommands =
        [
            new UICommand(MessageResult.OK, "Übernehmen", AcceptCommand, false, false) { AllowCloseWindow = false },
            new UICommand(MessageResult.Cancel, "Abbrechen", CancelCommand, false, false) { IsCancel = true, AllowCloseWindow = false }
        ];
        // Must be assigned before the setters at the end of this constructor, because their
        // RefreshState callback iterates FunctionChoices.
        FunctionChoices = AiFunctionChoiceViewModel.Create(null, FunctionsCommand);
        ResultActions =
        [
            new AiActionItemViewModel("Übernehmen", AcceptCommand, null, "Ersetzt den ursprünglichen Eintrag durch das aktuelle Ergebnis und schließt die KI-Bearbeitung."),
            new AiActionItemViewModel("Kürzer", ResultFunctionCommand, "shorten", "Strafft den Text und entfernt Wiederholungen. Wesentliche Informationen bleiben erhalten."),
            new AiActionItemViewModel("Länger", ResultFunctionCommand, "expand", "Formuliert vorhandene Inhalte ausführlicher und in vollständigen Sätzen, ohne neue Sachverhalte hinzuzufügen."),
            new AiActionItemViewModel("Weitere Aktion", ActionCommand, "MORE", "Öffnet die Funktionsauswahl für die weitere Bearbeitung des aktuellen Ergebnisses."),
            new AiActionItemViewModel("Löschen", RemoveLastActionCommand, null, "Entfernt die letzte Aktion samt Ergebnis aus diesem Verlauf. Danach gilt wieder der vorherige Text.", false, true)
        ];
        Items.Add(originalEntry);
        Items.Add(new AiActionSelectionViewModel(this));
        IsActionSelectionVisible = true;
        TargetLanguage = "Deutsch";
    }

    public AiRequestViewModel(string function) : this(function, null, null)
    {
    }

    public AiRequestViewModel(string function, string? text, string? scope = null) : this(AiManager.Instance, function, text, scope)
    {
    }

    /// <summary>
    /// Only records the starting function; InitializeAsync runs it later, unless it is translate or
    /// ask-ai, which first need user input.
    /// </summary>
    public AiRequestViewModel(IAiService aiService, string function, string? text, string? scope = null) : this(aiService)
    {
        OriginalText = text ?? string.Empty;
        Scope = scope;
        Function = function;
        ShowTranslation = function == "translate";
        ShowCustomInstructions = function == "ask-ai";
    }

    /// <summary>
    /// Runs once. For example, "summarize" executes at once, while "translate" just leaves the
    /// language field shown until the user triggers ExecuteSelectedCommand.
    /// </summary>
    private async Task InitializeAsync()
    {
        if (isInitialized || isClosed)
            return;

        isInitialized = true;
        if (Function is not ("translate" or "ask-ai"))
            await ExecuteFunctionAsync(Function);
    }

    public event EventHandler? CloseRequested;
    public IReadOnlyList<UICommand> DialogCommands { get; }
    public AsyncRelayCommand InitializeCommand { get; }
    public AsyncRelayCommand<string> FunctionsCommand { get; }
    public AsyncRelayCommand<string> ResultFunctionCommand { get; }
    public AsyncRelayCommand ExecuteSelectedCommand { get; }
    public RelayCommand<string> ActionCommand { get; }
    public RelayCommand AcceptCommand { get; }
    public RelayCommand RemoveLastActionCommand { get; }
    public RelayCommand CancelCommand { get; }
    /// <summary>
    /// Rebuilt from Items on every access, so each History[^1] or Count reads a fresh snapshot.
    /// </summary>
    public IReadOnlyList<AiActionResultViewModel> History => Items.OfType<AiActionResultViewModel>().ToList();
    public IReadOnlyList<AiFunctionChoiceViewModel> FunctionChoices { get; private set; }
    public IReadOnlyList<AiActionItemViewModel> ResultActions { get; }
    public string OriginalText
    {
        get => originalEntry.Text;
        private set
        {
            originalEntry.Text = value;
            Changed(nameof(OriginalText));
            RefreshState();
        }
    }
    public string CurrentText
    {
        // The latest step's result, or the original text when no step exists yet.
        get => History.LastOrDefault()?.ResultText ?? OriginalText;
        set
        {
            // Edits go to the original entry before the first result exists, and to the latest
            // result afterwards.
            if (History.Count == 0)
            {
                OriginalText = value ?? string.Empty;
                return;
            }

            History[^1].ResultText = value;
        }
    }
    public string? Scope { get => GetValue<string?>(); set => SetValue(value); }
    public ParticipantGender? ParticipantGender { get => GetValue<ParticipantGender?>(); set => SetValue(value); }
    public string? Function { get => GetValue<string?>(); set => SetValue(value, RefreshState); }
    public string? UserInstructions { get => GetValue<string?>(); set => SetValue(value, RefreshState); }
    public string? TargetLanguage { get => GetValue<string?>(); set => SetValue(value, RefreshState); }
    public bool HasResults => History.Count > 0;
    public string NextActionTitle => HasResults ? "Nächste Aktion:" : "Ihre Aktion:";
    public bool IsActionSelectionVisible { get => GetValue<bool>(); private set => SetValue(value, RefreshState); }
    public bool ShowTranslation { get => GetValue<bool>(); private set => SetValue(value); }
    public bool ShowCustomInstructions { get => GetValue<bool>(); private set => SetValue(value); }
    public bool IsRequestRunning { get => GetValue<bool>(); private set => SetValue(value, RefreshState); }
    public bool CanEdit => !isClosed && !IsRequestRunning;
    public bool CanUseResultActions => CanEdit && !IsActionSelectionVisible;
    public bool HasSelectedFunction => IsKnownFunction(Function);
    /// <summary>
    /// Requires at least one result, so the unchanged original can never be accepted.
    /// </summary>
    public bool CanAccept => CanEdit && HasResults && !string.IsNullOrWhiteSpace(CurrentText);
    private bool CanRemoveLastAction => CanEdit && HasResults;
    public bool IsAccepted { get; private set; }
    public string? AcceptedText { get; private set; }
    /// <summary>
    /// Translate also needs a target language and ask-ai an instruction, in addition to the general
    /// run conditions.
    /// </summary>
    private bool CanExecuteSelection => CanRunFunction(Function) && (Function != "translate" || !string.IsNullOrWhiteSpace(TargetLanguage)) && (Function != "ask-ai" || !string.IsNullOrWhiteSpace(UserInstructions));
    private bool CanRunFunction(string? function) => CanEdit && !string.IsNullOrWhiteSpace(CurrentText) && IsKnownFunction(function);
    /// <summary>
    /// While the selection panel shows an already chosen function, only that same function stays
    /// enabled, unless the last request failed. For example, with "translate" selected and the
    /// panel open, "summarize" is disabled until an error occurs or the selection is reset.
    /// </summary>
    private bool CanSelectFunction(string? function) => CanRunFunction(function) && (!IsActionSelectionVisible || !HasSelectedFunction || function == Function || lastRequestFailed);
    private bool CanSelectResultFunction(string? function) => CanUseResultActions && CanSelectFunction(function);

    private static bool IsKnownFunction(string? function)
    {
        return function is "summarize" or "proofread" or "translate" or "shorten" or "expand" or "ask-ai" or "rephrase";
    }

    /// <summary>
    /// Translate and ask-ai only reveal their input fields and keep the panel open; every other
    /// known function runs immediately.
    /// </summary>
    private async Task SelectFunctionAsync(string? function)
    {
        if (!CanSelectFunction(function))
            return;

        lastRequestFailed = false;
        Function = function;
        ShowTranslation = function == "translate";
        ShowCustomInstructions = function == "ask-ai";
        if (ShowTranslation || ShowCustomInstructions)
        {
            IsActionSelectionVisible = true;
            return;
        }

        await ExecuteFunctionAsync(function);
    }

    private async Task SelectResultFunctionAsync(string? function)
    {
        if (!CanSelectResultFunction(function))
            return;

        // Only "expand" maps to "Länger"; every other function, including "shorten", gets
        // "Kürzer".
        var actionLabel = function == "expand" ? "Länger" : "Kürzer";
        // Narrows the choices to the single refinement function, so the panel shows just that step
        // while it runs.
        FunctionChoices = AiFunctionChoiceViewModel.CreateSingle(function, actionLabel, ResultFunctionCommand);
        Changed(nameof(FunctionChoices));
        ShowTranslation = false;
        ShowCustomInstructions = false;
        await ExecuteFunctionAsync(function, actionLabel: actionLabel);
    }

    private bool CanExecuteAction(string? action) => CanUseResultActions && HasResults && action == "MORE";

    private void ExecuteAction(string? action)
    {
        if (!CanExecuteAction(action))
            return;

        // Clears the previous function and instructions before reopening the full function list
        // for the current result.
        ResetActionSelection();
        IsActionSelectionVisible = true;
    }

    private void ResetActionSelection()
    {
        lastRequestFailed = false;
        FunctionChoices = AiFunctionChoiceViewModel.Create(null, FunctionsCommand);
        Changed(nameof(FunctionChoices));
        Function = null;
        ShowCustomInstructions = false;
        ShowTranslation = false;
        UserInstructions = string.Empty;
    }

    /// <summary>
    /// Unsubscribes the removed step and marks the previous step as latest. The panel reopens only
    /// when no results remain, so the original text is editable again.
    /// </summary>
    private void RemoveLastAction()
    {
        if (!CanRemoveLastAction)
            return;

        var lastResult = History.Last();
        lastResult.PropertyChanged -= OnResultChanged;
        Items.Remove(lastResult);
        var previousResult = History.LastOrDefault();
        if (previousResult is not null)
            previousResult.IsLatest = true;

        ResetActionSelection();
        IsActionSelectionVisible = !HasResults;
        RefreshState();
    }

    /// <summary>
    /// Validates, builds an AiChatRequest with the prior steps as history, and appends the result
    /// as a new step. An explicit userInstructions value skips the translate and ask-ai derivation
    /// below.
    /// </summary>
    public async Task ExecuteFunctionAsync(string? function, string? userInstructions = null, string? actionLabel = null)
    {
        if (!CanRunFunction(function))
            return;

        var instructions = userInstructions;
        if (function == "translate" && string.IsNullOrWhiteSpace(instructions))
        {
            if (string.IsNullOrWhiteSpace(TargetLanguage))
            {
                ShowRequestError("Geben Sie die Zielsprache ein.");
                return;
            }

            // For example, with TargetLanguage " Englisch " the instruction ends in "Zielsprache:
            // Englisch.".
            instructions = $"Übersetze den Text in die folgende Zielsprache: {TargetLanguage.Trim()}.";
        }
        else if (function == "ask-ai" && string.IsNullOrWhiteSpace(instructions))
        {
            instructions = UserInstructions?.Trim();
            if (string.IsNullOrWhiteSpace(instructions))
            {
                ShowRequestError("Geben Sie Ihre Anweisung ein.");
                return;
            }
        }

        // Captured once, so the request and the stored step record the same input even if
        // CurrentText changes during the await.
        var textToProcess = CurrentText;
        // Input text is limited to 32000 characters and instructions to 4000; either limit reports
        // an error without sending anything.
        if (textToProcess?.Length > 32000)
        {
            ShowRequestError($"Der zu bearbeitende Text darf höchstens {32000:N0} Zeichen enthalten.");
            return;
        }

        if (instructions?.Length > 4000)
        {
            ShowRequestError($"Die Anweisung darf höchstens {4000:N0} Zeichen enthalten.");
            return;
        }

        lastRequestFailed = false;
        // Set before the first await, so the commands are disabled while the request is in flight.
        IsRequestRunning = true;
        IsActionSelectionVisible = true;
        Function = function;
        var cancellationToken = lifetimeCancellation.Token;
        string? errorMessage = null;
        Exception? errorException = null;
        try
        {
            SetBusy("Anfrage wird verarbeitet...");
            // Yields at background priority so the busy indicator can render before the request is
            // built and sent.
            await System.Windows.Threading.Dispatcher.Yield(System.Windows.Threading.DispatcherPriority.Background);
            cancellationToken.ThrowIfCancellationRequested();

            var request = new AiChatRequest
            {
                SessionId = SessionId,
                SessionOriginalText = OriginalText,
                StepNumber = ++sessionStepNumber,
                Scope = Scope,
                ParticipantGender = ParticipantGender,
                Function = function,
                UserInput = textToProcess,
                UserInstructions = instructions,
                History = CreateChatHistory()
            };

            var response = await aiService.CompleteChatAsync(request, cancellationToken);
            cancellationToken.ThrowIfCancellationRequested();
            // Takes the first non-blank text of the response; none at all counts as an error.
            var result = response?.Texts?.FirstOrDefault(text => !string.IsNullOrWhiteSpace(text));
            if (string.IsNullOrWhiteSpace(result))
            {
                errorMessage = "Die KI hat keinen Text zurückgegeben. Versuchen Sie es erneut.";
                return;
            }

            if (History.Count > 0)
                History[^1].IsLatest = false;

            // A response Id that is not a GUID is stored as null.
            var responseId = Guid.TryParse(response.Id, out var parsedResponseId) ? parsedResponseId : (Guid?)null;
            // The step number is one-based: with two existing results the new step gets 3.
            var action = new AiActionResultViewModel(History.Count + 1, function, textToProcess, instructions, result, actionLabel, responseId);
            action.PropertyChanged += OnResultChanged;
            // Inserted before the selection entry, which stays last.
            Items.Insert(Items.Count - 1, action);
            IsActionSelectionVisible = false;
            ShowCustomInstructions = false;
            ShowTranslation = false;
            UserInstructions = string.Empty;
        }
        catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
        {
        }
        catch (OperationCanceledException exception)
        {
            errorMessage = "Die Anfrage hat zu lange gedauert. Versuchen Sie es erneut.";
            errorException = exception;
        }
        catch (AiServiceException exception)
        {
            errorMessage = exception.Message;
            errorException = exception;
        }
        catch (HttpRequestException exception)
        {
            errorMessage = "Der KI-Dienst ist nicht erreichbar. Prüfen Sie die Verbindung und versuchen Sie es erneut.";
            errorException = exception;
        }
        catch (Exception exception)
        {
            Log.Error(exception, "KI-Textbearbeitung fehlgeschlagen.");
            errorMessage = "Die KI-Anfrage konnte nicht verarbeitet werden. Versuchen Sie es erneut oder wenden Sie sich an den Support.";
            errorException = exception;
        }
        finally
        {
            ClearBusy();
            IsRequestRunning = false;
            // Dispose ran during this request and skipped disposing the source because a request
            // was running, so it is disposed here.
            if (isClosed)
                lifetimeCancellation.Dispose();
            RefreshState();
            // Shown only after the busy state is cleared and the commands are refreshed.
            if (errorMessage is not null)
                ShowRequestError(errorMessage, errorException);
        }
    }

    private void ShowRequestError(string message, Exception? exception = null)
    {
        // Suppressed after close, and then lastRequestFailed also stays unchanged.
        if (isClosed)
            return;

        lastRequestFailed = true;
        RefreshState();
        Msg.Show("KI-Bearbeitung", "KI-Anfrage fehlgeschlagen", System.Net.WebUtility.HtmlEncode(message), MsgButtons.Ok, MsgIcons.Error, LastException: exception);
    }

    /// <summary>
    /// Each step contributes two messages: its request content as the user turn, then its original
    /// response as the assistant turn.
    /// </summary>
    private List<AiChatMessage> CreateChatHistory()
    {
        var history = new List<AiChatMessage>();
        foreach (var result in History)
        {
            history.Add(new AiChatMessage { Role = AiChatRole.User, Content = result.RequestContent });
            history.Add(new AiChatMessage { Role = AiChatRole.Assistant, Content = result.OriginalResponse });
        }

        return history;
    }

    private void OnResultChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs args)
    {
        // A user edit of a result's text can change CanAccept and CanRunFunction, so the commands
        // are re-evaluated.
        if (args.PropertyName == nameof(AiActionResultViewModel.ResultText))
            RefreshState();
    }

    public Task CompleteSessionAsync(bool accepted)
    {
        // Only the first call decides: later calls return the cached task, even if they pass a
        // different accepted value.
        return sessionCompletion ??= sessionStepNumber == 0 ? Task.CompletedTask : SendSessionCompletionAsync(accepted);
    }

    /// <summary>
    /// Bounded to five seconds; any failure is only logged at debug level and never reaches the
    /// caller.
    /// </summary>
    private async Task SendSessionCompletionAsync(bool accepted)
    {
        using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(5));
        try
        {
            await aiService.CompleteSessionAsync(new AiSessionCompletionRequest
            {
                SessionId = SessionId,
                Status = accepted ? AiSessionCompletionStatus.Accepted : AiSessionCompletionStatus.Discarded,
                CompletedSteps = sessionStepNumber,
                SessionOriginalText = OriginalText
            }, timeout.Token);
        }
        catch (Exception exception)
        {
            Log.Debug(exception, "KI-Sitzungsabschluss konnte nicht übermittelt werden.");
        }
    }

    /// <summary>
    /// The dialog was closed while a request ran: the request is dropped and the model closed.
    /// </summary>
    public Task CancelCurrentRequestAsync()
    {
        Dispose();
        return Task.CompletedTask;
    }

    /// <summary>
    /// Does not dispose; it only stores the accepted text and asks the owner to close.
    /// </summary>
    private void Accept()
    {
        if (!CanAccept)
            return;

        AcceptedText = CurrentText;
        IsAccepted = true;
        CloseRequested?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Disposes first, so a running request is cancelled before CloseRequested is raised.
    /// </summary>
    private void Cancel()
    {
        if (isClosed) return;
        IsAccepted = false;
        Dispose();
        CloseRequested?.Invoke(this, EventArgs.Empty);
    }

    private void RefreshState()
    {
        foreach (var choice in FunctionChoices)
            choice.UpdateSelection(Function);

        Changed(nameof(CurrentText), nameof(HasResults), nameof(NextActionTitle), nameof(CanEdit), nameof(CanAccept), nameof(CanUseResultActions), nameof(HasSelectedFunction));
        FunctionsCommand?.RaiseCanExecuteChanged();
        ResultFunctionCommand?.RaiseCanExecuteChanged();
        ExecuteSelectedCommand?.RaiseCanExecuteChanged();
        ActionCommand?.RaiseCanExecuteChanged();
        AcceptCommand?.RaiseCanExecuteChanged();
        RemoveLastActionCommand?.RaiseCanExecuteChanged();
        CancelCommand?.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Idempotent through isClosed. It cancels the lifetime token and detaches the result handlers,
    /// and it leaves disposal of the token source to a running request if there is one.
    /// </summary>
    public void Dispose()
    {
        if (isClosed)
            return;

        isClosed = true;
        lifetimeCancellation.Cancel();

        foreach (var result in History)
            result.PropertyChanged -= OnResultChanged;

        if (!IsRequestRunning)
            lifetimeCancellation.Dispose();

        RefreshState();
    }

    protected override bool ChangeTrackingEnabled => false;
}
