using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Priletra.emaw.Core.emaw218;

[GeneratedCode("xsd", "4.8.3928.0")]
[Serializable]
[XmlType(Namespace = "http://ba.emaw.types")]
public enum AGHBerichtTyp
{
    [XmlEnum("Zwischenbericht - nach der Haelfte der bewilligten Foerderzeit")]
    ZwischenberichtnachderHaelftederbewilligtenFoerderzeit,

    [XmlEnum("Ergebnisbericht - zum Ende der Massnahme")]
    ErgebnisberichtzumEndederMassnahme
}
