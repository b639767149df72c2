namespace Raldero.Components.Dialogs
{
    /// <summary>
    /// Stellt eine Hilfeverknüpfung zur Behebung eines Fehlers dar.
    /// </summary>
    public class ErrorSolutionModel
    {
        /// <summary>
        /// Hyperlink auf die Lösung.
        /// </summary>
        public string? SolutionLink { get; set; }

        /// <summary>
        /// Stammnummer, zu der der Fehler aufgetreten ist.
        /// </summary>
        public string? DocumentNo { get; set; }

        /// <summary>
        /// Fehlercode von Priletra.
        /// </summary>
        public string? ErrorCode { get; set; }

        /// <summary>
        /// Gibt an, ob der Fehler in der Oberfläche ignoriert werden kann (User)
        /// </summary>
        public bool IsIgnorableInUI { get; set; }
    }
}
