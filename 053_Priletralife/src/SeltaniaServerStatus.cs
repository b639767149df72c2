namespace Priletra.life
{
    /// <summary>
    /// Status of a message on the seltania server (Metadaten.Status), with the values that
    /// SeltaniaServerMessage colours and sorts by: refused ones (Reject, Verzicht, Verweigert),
    /// sent or accepted ones, and the rest.
    /// </summary>
    public enum StatusType
    {
        OK,
        gesendet,
        Sent,
        Info,
        Reject,
        Verzicht,
        Verweigert,
        Nicht_am_Turnus_Teilgenommen,
        AnmeldungAkzeptiert,
        AnmeldungAnTBHS,
        AbschlussVwPDF,
        PlanungTurnus,
        PlanungLaeuft,
        PlanungWartet,
        BitteNichtMehrVerwenden,
    }

    /// <summary>
    /// File type of a message on the seltania server (Metadaten.Dateityp): REJ is a rejection.
    /// </summary>
    public enum DateiTypCode
    {
        REJ,
    }
}
