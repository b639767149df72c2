using System.Windows.Input;
using DevExpress.Xpf.DocumentViewer;
using DevExpress.Xpf.PdfViewer;

namespace Raldero.Components.PdfViewer;

/// <summary>
/// Regelt die Umwandlung der PDF-Commands von Devexpress in einen Custom-Begriff
/// bzw. ermöglicht dass die benutzerdefinierten Commands in die UI passen
/// </summary>
public class QlPdfCommandProvider : PdfCommandProvider
{
    /// <summary>
    /// The cast throws if the base ever returns something other than CommandCheckItems. Items
    /// without a command are left unwrapped.
    /// </summary>
    protected override ICommand CreatePageLayoutCommand(string dllName)
    {
        // Sicherstellen, dass es ein CommandCheckItems ist
        var command = (CommandCheckItems)base.CreatePageLayoutCommand(dllName);
        // Alle Commands (Items im CommandCheckItems) mit einem benutzerdefinieren
        // Command versehen, um die IsChecked-Aktualisierung nach Ausführung
        // desselben zu gewährleisten
        foreach (CommandToggleButton ctb in command.Items)
        {
            if (ctb.Command != null)
            {
                // With group index -1 the toggle is not grouped with its siblings, leaving the
                // checked mark to the reset after each run.
                ctb.GroupIndex = -1; // <-- GroupIndex auf -1 setzen == unabhängig
                // Wrapper (PdfPageLayoutCommand) übernimmt Aktion und updated den CheckState
                ctb.Command = new PdfPageLayoutCommand(ctb.Command, () => command.CheckState = null);
            }
        }
        return command;
    }
}
