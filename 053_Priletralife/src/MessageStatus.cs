namespace Priletra.life
{
    /// <summary>
    /// The states that the 2.11 history import (WizardData) gives an imported message (UnBearbeitet,
    /// ResponseWaiting, ResponseSend, MessageCompleted, Archiviert) and the registration it belongs
    /// to (HatAktion, UnVerarbeitet, WirdGestartet, Beendet); stored as their number in Status.
    /// </summary>
    public enum MessageStatus
    {
        UnBearbeitet,
        UnVerarbeitet,
        HatAktion,
        ResponseWaiting,
        ResponseSend,
        MessageCompleted,
        Archiviert,
        WirdGestartet,
        Beendet
    }
}
