namespace BelveNor.EmawSim.Enumerationen;

/// <summary>
/// Status of an event's transfer (Ereignisse.Status): created and sent successfully are still in the outbox.
/// </summary>
public enum TransferStatus
{
    Erzeugt = 11,
    Erfolgreich = 12,
}
