namespace Priletra.sdk.DataAccess
{
    /// <summary>
    /// Basis-Zugriff auf alles
    /// </summary>
    public interface BaseAccess
    {
        /// <summary>
        /// Implementations must supply both members, and both are read-only.
        /// </summary>
        DatenbankAccess Datenbank { get; }
        string ApiUrl { get; }
    }
}
