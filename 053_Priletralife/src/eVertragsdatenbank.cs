namespace Priletra.life
{
    /// <summary>
    /// Written from its callers: the status of a contract database (PriletraVerträgeDatenbanken.Status);
    /// MultiScriptDatenbankenPage selects the active ones with Status == 1.
    /// </summary>
    public enum eVertragsdatenbank
    {
        Aktiv = 1
    }
}
