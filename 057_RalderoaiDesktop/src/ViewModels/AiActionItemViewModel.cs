/*
 * Holds the fixed data for one selectable action: a label, a command with the parameter to pass
 * it, a description and two flags, all set once in the constructor.
 */
using System.Windows.Input;
using Raldero.Components.UI;

namespace Raldero.ai.Desktop.ViewModels;

public class AiActionItemViewModel : ViewModelBase
{
    public AiActionItemViewModel(string label, ICommand command, object commandParameter = null, string description = null, bool isPrimary = false, bool isDestructive = false)
    {
        Label = label;
        Command = command;
        CommandParameter = commandParameter;
        // A missing description falls back to the label, so Description is null only when the
        // label is.
        Description = description ?? label;
        IsPrimary = isPrimary;
        IsDestructive = isDestructive;
    }

    public string Label { get; }
    public string Description { get; }
    public ICommand Command { get; }
    public object CommandParameter { get; }
    public bool IsPrimary { get; }
    public bool IsDestructive { get; }
    protected override bool ChangeTrackingEnabled => false;
}
