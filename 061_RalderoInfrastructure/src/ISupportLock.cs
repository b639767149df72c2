namespace Raldero.Infrastructure;

/// <summary>
/// Schnittstelle, um das Ein- Ausblenden vom Feldern in einer Ansicht zu ermöglichen.
/// IsLocked = true blendet die Felder aus.
/// </summary>
public interface ISupportLock
{
    /// <summary>
    /// Hier können Sie, wenn gesetzt, das Ein- Ausblenden von Feldern aufrufen.
    /// </summary>
    bool IsLocked { get; set; }

    /// <summary>
    /// Grund, warum die Daten gesperrt sind.
    /// </summary>
    string LockReason { get; set; }

    /// <summary>
    /// There is no Unlock member; unlocking goes through IsLocked.
    /// </summary>
    void Lock(string Reason);
}
