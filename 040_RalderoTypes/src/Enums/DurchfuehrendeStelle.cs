namespace Raldero.Types.Enums
{
    /// <summary>
    /// Emaw 248 - In welcher Weise werden die Angaben zur Person der
    /// persönlich Durchführenden dargestellt.
    /// </summary>
    public enum DurchfuehrendeStelle
    {
        /// <summary>
        /// Träger
        /// </summary>
        Träger = 0,

        /// <summary>
        /// Einsatzstelle
        /// </summary>
        Einsatzstelle = 1,
    }
}
