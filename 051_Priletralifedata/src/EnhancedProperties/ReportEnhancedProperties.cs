/*
 * Holds SourceDocumentId, which reads as 0 when the stored JSON lacks it.
 */
namespace Priletra.life.data.EnhancedProperties;

public class ReportEnhancedProperties : EnhancedPropertiesBase
{
    public int SourceDocumentId { get; set; }
}
