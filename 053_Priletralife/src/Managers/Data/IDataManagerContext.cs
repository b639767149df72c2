using System.Collections.ObjectModel;

namespace Priletra.life.Managers.Data;

/// <summary>
/// Interface für den DataManager-Kontext.
/// </summary>
public interface IDataManagerContext
{
    /// <summary>
    /// Design switches to the print-designer mode used by CreateDesignPrintContextAsync.
    /// </summary>
    bool Design { get; set; }
    /// <summary>
    /// Null when the current view has no print sub-id.
    /// </summary>
    int? PrintSubId { get; }
    /// <summary>
    /// Gibt an, ob der Kontext über editierbare Eigenschaften verfügt.
    /// </summary>
    bool HasEditableProperties { get; }

    /// <summary>
    /// Liste der editierbaren Eigenschaften.
    /// </summary>
    List<EditableProperty> EditableProperties { get; }

    /// <summary>
    /// Gibt an, ob der TN-Filter verwendet wird.
    /// </summary>
    bool UseTnFilter { get; }

    /// <summary>
    /// Gibt an, ob gelöschte Einträge angezeigt werden.
    /// </summary>
    bool ShowDeletedEntries { get; }

    /// <summary>
    /// Gibt an, ob die Löschen-Aktion sichtbar ist.
    /// </summary>
    bool IsDeleteVisible { get; }

    /// <summary>
    /// Gibt an, ob die Wiederherstellen-Aktion sichtbar ist.
    /// </summary>
    bool IsRestoreVisible { get; }

    /// <summary>
    /// Liste aller Elemente im Manager.
    /// </summary>
    List<DataManagerRowEntry> Items { get; }

    /// <summary>
    /// Sammlung der sichtbaren Elemente.
    /// </summary>
    ObservableCollection<DataManagerRowEntry> VisibleItems { get; }

    /// <summary>
    /// Das aktuell ausgewählte Element.
    /// </summary>
    DataManagerRowEntry SelectedItem { get; }

    /// <summary>
    /// Liste der aktuell ausgewählten Elemente.
    /// </summary>
    List<DataManagerRowEntry> SelectedItems { get; }

    /// <summary>
    /// Busy-Indikatortext.
    /// </summary>
    string BusyText { get; }

    /// <summary>
    /// Das aktuell ausgewählte editierbare Property.
    /// </summary>
    EditableProperty SelectedEditableProperty { get; set; }

    // Methoden

    /// <summary>
    /// Lädt Daten asynchron.
    /// </summary>
    Task LoadDataAsync();

    /// <summary>
    /// Löscht ausgewählte Einträge asynchron.
    /// </summary>
    Task DeleteEntriesAsync();

    /// <summary>
    /// Stellt gelöschte Einträge asynchron wieder her.
    /// </summary>
    Task RestoreEntriesAsync();

    /// <summary>
    /// Bearbeitet mehrere Einträge als Batch asynchron.
    /// </summary>
    /// <param name="context">Der Kontext für die Batch-Bearbeitung.</param>
    Task BatchEditEntriesAsync(BatchEditContext context);

    /// <summary>
    /// Gibt EMAW-Einträge asynchron frei.
    /// </summary>
    Task FreeEmawEntriesAsync();

    /// <summary>
    /// Switches between the view modes the context supports.
    /// </summary>
    Task SwitchActiveView();

    /// <summary>
    /// Builds a print context for the report designer rather than for an actual print run.
    /// </summary>
    Task<PrintContext> CreateDesignPrintContextAsync();
}
