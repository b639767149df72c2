namespace Priletra.life
{
    /// <summary>
    /// The states that the 2.11 history import (WizardData) gives an imported message and the
    /// registration it belongs to, by the numbers the two Status columns hold: a message's those of
    /// Raldero.Types.Enums.EreignisStatus (an incoming message is processed, 2; an outgoing one sent
    /// and acknowledged, 13: the numbers the import's direction switch reads), a registration's those
    /// of Raldero.Types.Enums.Teilnahmestatus (active, ended, waiting).
    /// </summary>
    public enum MessageStatus
    {
        // the message
        UnBearbeitet = 2,
        ResponseWaiting = 2,
        Archiviert = 13,
        ResponseSend = 13,
        MessageCompleted = 13,
        // the registration
        WirdGestartet = 0,
        Beendet = 3,
        HatAktion = 4,
        UnVerarbeitet = 4
    }
}
