using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Priletra.emaw.Core.emaw218;

[GeneratedCode("xsd", "4.8.3928.0")]
[Serializable]
[XmlType(Namespace = "http://ba.emaw.types")]
public enum AustrittAblehnungAGHTyp
{
    [XmlEnum("das Austrittsdatum liegt nicht im Teilnahmezeitraum")]
    dasAustrittsdatumliegtnichtimTeilnahmezeitraum,

    [XmlEnum("fuer jeweiligen Monat wurde bereits eine Monatsabrechnung verschickt")]
    fuerjeweiligenMonatwurdebereitseineMonatsabrechnungverschickt
}
