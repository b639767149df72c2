
namespace Priletra.life.Managers.Data;

using System.Collections.ObjectModel;

/// <summary>
/// Hostdaten für das Änderungsprotokoll
/// </summary>
public class ProtocolModel
{
    /// <summary>
    /// Zeitpunkt der Änderungsvorgang
    /// </summary>
    public DateTime Time { get; set; }

    /// <summary>
    /// Wird das Element gelöscht oder wiederhergestellt
    /// </summary>
    public ProtocolAction Action { set; get; }

    /// <summary>
    /// Spezifischer Hinweis
    /// </summary>
    public string? Reason { get; set; }
    

    /// <summary>
    /// Ursprüngliches Element
    /// </summary>
    public ProtocolTargetType TargetType {set;get;}

    /// <summary>
    /// Nutzer, der den Vorgang ausgelöst hat
    /// </summary>
    public string? Initiator{ get; set; }

    /// <summary>
    /// Datenobjekte
    /// </summary>
    public ObservableCollection<PersonProtocolEntryModel> Entries { get; set; } = [];
}

/// <summary>
/// Whether a protocol entry records a deletion or a restoration.
/// </summary>
public enum ProtocolAction
{
    Delete,
    Restore
}
