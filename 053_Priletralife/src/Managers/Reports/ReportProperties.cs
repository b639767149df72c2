/*
 * Extends EnhancedPropertiesBase with one settable SourceDocumentId integer.
 */
using Ql;

using Priletra.life.data.EnhancedProperties;

namespace Priletra.life.Managers.Reports
{
    public class ReportProperties : EnhancedPropertiesBase
    {
        public int SourceDocumentId { set; get; }
    }
}
