namespace Raldero.Components.Dialogs
{
    /// <summary>
    /// Stellt eine Ausnahme mit schlüssigem Fehlerfenster unter Angabe des Fehlers in Klartext dar.
    /// </summary>
    [Serializable]
    public class MsgException : Exception
    {
        /// <summary>
        /// Beinhaltet das darzustellende Symbol.
        /// </summary>
        public MsgIcons Icon { get; private set; }

        /// <summary>
        /// Stellt den Titel des Nachrichtenfensters dar.
        /// </summary>
        public string WindowTitle { get; private set; }

        /// <summary>
        /// Stellt die Überschrift des Nachrichtenfensters dar.
        /// </summary>
        public string Caption { get; private set; }

        /// <summary>
        /// Erstellt den Text des Nachrichtenfensters in Form einer Fehlerbeschreibung bzw eines
        /// Tipps oder einer Hilfestellung.
        /// </summary>
        public string DetailText => Message;

        /// <summary>
        /// Beschreibt, ob der Fehler die Ausführung der Anwendung unterbrechen soll (<see langword="true"/>) 
        /// oder ob es sich um eine eher informative Meldung handelt.
        /// </summary>
        public bool CriticalError { get; private set; }

        /// <summary>
        /// Eine neue Instanz von <see cref="MsgException"/> initialisieren.
        /// </summary>
        /// <param name="WindowTitle">Titel des Nachrichtenfensters.</param>
        /// <param name="Caption">Überschrift des Nachrichtenfensters.</param>
        /// <param name="DetailText">Detailtext des Nachrichtenfensters.</param>
        /// <param name="CriticalError">Hervorheben als kritischer Fehler? Andernfalls wird es eher als Information dargestellt.</param>
        /// <param name="Exception">Ursprüngliche .NET-Ausnahme.</param>
        /// <param name="Icon">Enthält das darzustellende Symbol.</param>
        public MsgException(string WindowTitle, string Caption, string DetailText, bool CriticalError = true, Exception? Exception = null, MsgIcons Icon = MsgIcons.ErrorMsg) : base(DetailText, Exception)
        {
            // DetailText is not stored in a field of its own. It reaches the base class as
            // Message, and the DetailText property reads it back from there. The optional
            // Exception becomes InnerException. Title, caption, severity and icon use private
            // setters, so outside code cannot change them after construction. Unless given,
            // CriticalError defaults to true and Icon defaults to ErrorMsg. The shorter
            // constructor always supplies "Unbehandelte Ausnahme" as the window title.
            this.WindowTitle = WindowTitle;
            this.Caption = Caption;
            this.CriticalError = CriticalError;
            this.Icon = Icon;
        }

        /// <summary>
        /// Eine neue Instanz von <see cref="MsgException"/> initialisieren.
        /// </summary>
        /// <param name="Caption">Überschrift des Nachrichtenfensters.</param>
        /// <param name="DetailText">Detailtext des Nachrichtenfensters.</param>
        /// <param name="CriticalError">Hervorheben als kritischer Fehler? Andernfalls wird es eher als Information dargestellt.</param>
        /// <param name="Exception">Ursprüngliche .NET-Ausnahme.</param>
        /// <param name="Icon">Enthält das darzustellende Symbol.</param>
        public MsgException(string Caption, string DetailText, bool CriticalError = true, Exception? Exception = null, MsgIcons Icon = MsgIcons.ErrorMsg) :
            this("Unbehandelte Ausnahme", Caption, DetailText, CriticalError, Exception, Icon)
        {
        }
    }
}
