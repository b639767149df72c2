using System.ComponentModel;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// ## Durchführungsform
    /// </summary>
    public enum Durchführungsform
    {
        /// <summary>
        /// Präsenzveranstaltung
        /// </summary>
        [Description("Präsenzveranstaltung")]
        Präsenzveranstaltung = 1,

        /// <summary>
        /// ausschließliche Durchführung mithilfe von Distanzformen des Lernens
        /// </summary>
        [Description("Digitale Durchführungsform")]
        DigitaleDurchführungsform = 2,

        /// <summary>
        /// Kombination  aus Distanzformen des Lernens und Präsenzveranstaltung
        /// </summary>
        [Description("Kombinierte Durchführungsform")]
        KombinierteDurchführungsform = 3
    }
}
