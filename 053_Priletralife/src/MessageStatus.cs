namespace Priletra.life
{
    /// <summary>
    /// The states that the 2.11 history import (WizardData) gives an imported message and the
    /// registration it belongs to, by the numbers the two Status columns hold: a message's those of
    /// Raldero.Types.Enums.EreignisStatus (received, processed, sent, acknowledged), a registration's
    /// those of Raldero.Types.Enums.Teilnahmestatus (active, ended, waiting).
    /// </summary>
    public enum MessageStatus
    {
        // the message
        UnBearbeitet = 0,
        Archiviert = 2,
        ResponseSend = 11,
        ResponseWaiting = 12,
        MessageCompleted = 13,
        // the registration
        WirdGestartet = 0,
        Beendet = 3,
        HatAktion = 4,
        UnVerarbeitet = 4
    }
}
