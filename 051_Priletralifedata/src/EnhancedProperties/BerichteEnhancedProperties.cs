/*
 * Holds EMAW document-kind strings and the nullable ids EmawKoopBetriebId, EmawKoopBetriebApId and
 * AusbildungId; null means unset.
 */
namespace Priletra.life.data.EnhancedProperties;

public class BerichteEnhancedProperties : EnhancedPropertiesBase
{
    public string? EmawArtDesDokuments{ get; set; }
    public string? EmawArtDokumentKoopBetrieb { get; set; }
    public int? EmawKoopBetriebId { get; set; }
    public int? EmawKoopBetriebApId { get; set; }
    public int? AusbildungId { get; set; }
}
