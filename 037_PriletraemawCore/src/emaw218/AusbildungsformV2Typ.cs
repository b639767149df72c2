using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Priletra.emaw.Core.emaw218;

[GeneratedCode("xsd", "4.8.3928.0")]
[Serializable]
[XmlType(Namespace = "http://ba.emaw.types")]
public enum AusbildungsformV2Typ
{
    Integrativ,

    Kooperativ,

    [XmlEnum("VAmB/betriebsnah")] VAmBbetriebsnah,
    
    [XmlEnum("Betrieblich begleitet")] Betrieblichbegleitet,
    // Forms Priletra.life's cooperating-company data maps its own training forms to; the schemas here have no text for them.
    Ausbildungsform_vollzeitschulisch,
    Ausbildungsformausbildungsbegleitend,
    VAE,
    Se87,
}
