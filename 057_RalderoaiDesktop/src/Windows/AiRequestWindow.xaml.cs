using System;
using System.Windows;
using Raldero.Components.Windows;
using Raldero.ai.Desktop.ViewModels;

namespace Raldero.ai.Desktop.Windows;

/// <summary>
/// Dialogfenster für eine AI-Anfrage.
/// </summary>
public partial class AiRequestWindow : ThemedDialogWindow
{
    private readonly AiRequestViewModel ViewModel;

    /// <summary>
    /// Erstellt ein neues Fenster für eine AI-Anfrage.
    /// </summary>
    /// <param name="vm">ViewModel mit Eingabetext, Anweisungen und Ergebnis.</param>
    public AiRequestWindow(AiRequestViewModel vm)
    {
        ViewModel = vm
        ?? throw new ArgumentNullException(nameof(vm));

        // The DataContext is set before InitializeComponent so that bindings created while the
        // XAML loads already see the view model.
        DataContext = ViewModel;

        InitializeComponent();

        // The window closes through this handler, which turns the view model's close request into
        // a DialogResult.
        ViewModel.CloseRequested += OnCloseRequested;
        Closed += OnClosed;
    }

    /// <summary>
    /// Reagiert auf einen ViewModel-Schließauftrag.
    /// Das ViewModel hat <c>IsAccepted</c> bereits gesetzt, bevor es diesen
    /// Schließauftrag auslöst.
    /// </summary>
    private void OnCloseRequested(object sender, EventArgs args)
    {
        // When the window was shown with ShowDialog, setting DialogResult also closes it.
        // IsAccepted becomes the return value of ShowDialog.
        DialogResult = ViewModel.IsAccepted;
    }

    /// <summary>
    /// Führt nach dem Schließen eventuell erforderliche Bereinigungen aus.
    /// </summary>
    private async void OnClosed(object sender, EventArgs args)
    {
        // Falls der Benutzer das Fenster über das normale X schließt, sollte die
        // laufende AI-Anfrage abgebrochen werden, damit kein unnötiger Request
        // im Hintergrund weiterläuft.
        if (ViewModel.IsRequestRunning)
        {
            await ViewModel.CancelCurrentRequestAsync();
        }
    }
}
