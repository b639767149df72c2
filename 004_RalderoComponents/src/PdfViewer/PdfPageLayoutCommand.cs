using System;
using System.Windows.Input;

namespace Raldero.Components.PdfViewer;

/// <summary>
/// Kapselt ein ICommand, um nach dessen Ausführung UI-abhängigen
/// Zustand (CheckState) zu aktualisieren. Wird verwendet, damit die UI-Elemente
/// sich richtig markieren
/// </summary>
sealed class PdfPageLayoutCommand(ICommand command, Action updateCheckState): ICommand
{
    public bool CanExecute(object parameter) 
        => command.CanExecute(parameter);

    /// <summary>
    /// Order matters: the wrapped command runs first, so the check state is refreshed against the
    /// layout it just applied.
    /// </summary>
    public void Execute(object parameter)
    {
        command.Execute(parameter);
        updateCheckState();
    }

    /// <summary>
    /// Subscriptions go straight to the wrapped command, so its requery notifications reach the
    /// menu item unchanged.
    /// </summary>
    public event EventHandler CanExecuteChanged
    {
        add => command.CanExecuteChanged += value;
        remove => command.CanExecuteChanged -= value;
    }
}
