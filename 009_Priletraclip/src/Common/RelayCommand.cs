/*
 * Adapts a parameterless action and an optional predicate to the object-parameter RelayCommand
 * base. The wrappers ignore the parameter, a missing predicate counts as always executable, and a
 * null action throws at construction.
 */
namespace Priletra.clip.Common;

using System;

public class RelayCommand: RelayCommand<object>
{
    private Action execute;
    private Func<bool> canExecute;
    
    private void ExecuteWithoutParams(object _)
    {
        execute();
    }

    private bool CanExecuteWithoutParams(object _)
    {
        return canExecute?.Invoke() ?? true;
    }
    
    public RelayCommand(Action execute, Func<bool> canExecute = null) 
    {
        this.execute = execute ?? throw new ArgumentException(nameof(execute));
        this.canExecute = canExecute;
        Init(ExecuteWithoutParams, CanExecuteWithoutParams);
    }
}
