namespace Raldero.Types.Enums
{
    /// <summary>
    /// Betrachtungsmodus für vergebene Einträge
    /// </summary>
    public enum EntryViewMode
    {
        /// <summary>
        /// Einzelansicht für Bearbeitung
        /// </summary>
        SingleView = 0,

        /// <summary>
        /// Listenansicht für Kontrolle
        /// </summary>
        MultipleView = 1,
        OnlyOwnerWriteable = 2,
        ReadWrite = 3
    }
}
