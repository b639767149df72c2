/*
 * Records one finished AI action: its running number, optional request id, function key, input,
 * instructions and the response. The constructor derives a display label, a one-item choice list
 * and the request text. The response is stored twice: OriginalResponse stays fixed while
 * ResultText can be changed through its setter. IsLatest starts true, and IsReadOnly is always its
 * inverse.
 */
using System;
using System.Collections.Generic;
using Raldero.Components.UI;
using Raldero.ai.core.Models;

namespace Raldero.ai.Desktop.ViewModels;

public sealed class AiActionResultViewModel : ViewModelBase
{
    public AiActionResultViewModel(int number, string function, string input, string instructions, string result, string actionLabel = null, Guid? requestId = null)
    {
        Number = number;
        RequestId = requestId;
        Function = function;
        ActionLabel = actionLabel ?? GetActionLabel(function);
        // Passing the same key as function and as selection makes this single choice selected, for
        // example "proofread" labelled "Korrekturlesen".
        FunctionChoices = AiFunctionChoiceViewModel.CreateSingle(function, ActionLabel);
        InputText = input;
        Instructions = instructions;
        RequestContent = "Gewählte Aktion: " + GetActionLabel(function) + "\n\n" + AiUserMessage.Create(input, instructions);
        OriginalResponse = result;
        ResultText = result;
        IsLatest = true;
    }

    public int Number { get; }

    public Guid? RequestId { get; }
    public string Function { get; }
    public IReadOnlyList<AiFunctionChoiceViewModel> FunctionChoices { get; }
    public string InputText { get; }
    public string Instructions { get; }
    public string RequestContent { get; }
    public string OriginalResponse { get; }
    public string ActionLabel { get; }

    /// <summary>
    /// Known keys map to German labels, for example "shorten" gives "Kürzer"; any other key, such
    /// as "custom", is returned unchanged.
    /// </summary>
    private static string GetActionLabel(string function)
    {
        return function switch
        {
            "summarize" => "Zusammenfassen",
            "shorten" => "Kürzer",
            "expand" => "Ausformulieren",
            "proofread" => "Korrekturlesen",
            "translate" => "Übersetzen",
            "rephrase" => "Umformulieren",
            "ask-ai" => "Individuelle Anweisung",
            _ => function
        };
    }
    public string Title => $"Ergebnis Aktion {Number}:";
    public string ActionTitle => $"Aktion {Number}:";
    public string ResultText
    {
        get => GetValue<string>();
        set => SetValue(value);
    }
    public bool IsLatest
    {
        get => GetValue<bool>();
        // IsReadOnly is computed and has no setter of its own, so this callback passes its name to
        // Changed whenever IsLatest is set.
        set => SetValue(value, () => Changed(nameof(IsReadOnly)));
    }
    public bool IsReadOnly => !IsLatest;
    public bool HasInstructions => !string.IsNullOrWhiteSpace(Instructions);
    protected override bool ChangeTrackingEnabled => false;
}
