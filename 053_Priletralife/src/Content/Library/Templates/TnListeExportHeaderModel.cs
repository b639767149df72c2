using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Library.Templates
{
    /// <summary>
    /// Has no header fields; it exists only to fill the THeader parameter.
    /// </summary>
    public class TnListeExportHeaderModel
    :IExportHeaderModel
    {
        /// <summary>
        /// Erstellt eine neue Instanz.
        /// </summary>
        public TnListeExportHeaderModel()
        {
            
        }
    }
}
