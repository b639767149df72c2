namespace Raldero.Types.Enums
{
    /// <summary>
    /// Enum, welcher den Änderungsstatus eines Verfügbarkeit Datensatzes angibt.
    /// </summary>
    public enum VerfügbarkeitenStatus
    {
        /// <summary>
        /// Keine Änderungen für diese Verfügbarkeit
        /// </summary>
        None,

        /// <summary>
        /// Die Verfügbarkeit ist neu und wird gerade hinzugefügt
        /// </summary>
        Added,

        /// <summary>
        /// Die Verfügbarkeit wurde verändert
        /// </summary>
        Edited,

        /// <summary>
        /// Die Verfügbarkeit wird gelöscht (wenn noch neu) oder zur Löschung markiert.
        /// </summary>
        Deleted
    }
}
