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
        Auftrag = 4,
        Emaw = 5,
        EmawArchiv = 6,
        EmawTn = 7,
        EmawTN = 8,
        Massnahmepostfach = 9,
        Mn = 10,
        NeuenMassnahmen = 11,
        Tn = 12
    }
}
