/*
 * Builds choice items for AI functions. Create returns six choices that share one fresh group
 * name, and each is selected when its key equals selectedFunction. CreateSingle returns one choice
 * whose key is also its selection. Each item passes its function key as the command parameter and
 * takes its description from AiFunctionDescriptions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Raldero.ai.Desktop.Constants;

namespace Raldero.ai.Desktop.ViewModels;

public sealed class AiFunctionChoiceViewModel : AiActionItemViewModel
{
    private AiFunctionChoiceViewModel(string function, string label, string groupName, string selectedFunction, ICommand command)
        : base(label, command, function, AiFunctionDescriptions.GetDescription(function), false, false)
    {
        Function = function;
        GroupName = groupName;
        // Selection is set once here from the constructor argument; afterwards only
        // UpdateSelection can change it.
        UpdateSelection(selectedFunction);
    }

    public string Function { get; }
    public string GroupName { get; }
    public bool IsSelected
    {
        get => GetValue<bool>();
        private set => SetValue(value);
    }
    /// <summary>
    /// Plain string equality: passing null or an unknown key clears the selection on every item of
    /// a Create list.
    /// </summary>
    internal void UpdateSelection(string function) => IsSelected = Function == function;
    internal static IReadOnlyList<AiFunctionChoiceViewModel> CreateSingle(string function, string label, ICommand command = null)
    {
        return new[]
        {
            new AiFunctionChoiceViewModel(function, label, Guid.NewGuid().ToString("N"), function, command)
        };
    }

    internal static IReadOnlyList<AiFunctionChoiceViewModel> Create(string selectedFunction = null, ICommand command = null)
    {
        // A new GUID per call keeps each list's group name separate from other lists; format "N"
        // yields 32 hex digits without hyphens.
        string group = Guid.NewGuid().ToString("N");
        return new[]
        {
            new AiFunctionChoiceViewModel("summarize", "Zusammenfassen", group, selectedFunction, command),
            new AiFunctionChoiceViewModel("expand", "Ausformulieren", group, selectedFunction, command),
            new AiFunctionChoiceViewModel("proofread", "Korrekturlesen", group, selectedFunction, command),
            new AiFunctionChoiceViewModel("translate", "Übersetzen", group, selectedFunction, command),
            new AiFunctionChoiceViewModel("rephrase", "Umformulieren", group, selectedFunction, command),
            new AiFunctionChoiceViewModel("ask-ai", "+", group, selectedFunction, command),
        };
    }
}
