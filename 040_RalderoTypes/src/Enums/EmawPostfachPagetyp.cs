namespace Raldero.Types.Enums
{
    /// <summary>
    /// Aufzählung für den Pagetyp in der Nachrichtenpostfachverwaltung
    /// </summary>
    public enum EmawPostfachPagetyp
    {
        /// <summary>
        /// Teilnehmer
        /// </summary>
        Teilnehmer = 0,

        /// <summary>
        /// Maßnahme
        /// </summary>
        Maßnahme,

        /// <summary>
        /// Mandant
        /// </summary>
        Mandant,

        /// <summary>
        /// Archiv
        /// </summary>
        Archiv,
    }
}
