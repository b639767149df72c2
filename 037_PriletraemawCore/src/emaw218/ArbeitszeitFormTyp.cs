using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Priletra.emaw.Core.emaw218;

[GeneratedCode("xsd", "4.8.3928.0")]
[Serializable]
[XmlType(Namespace = "http://ba.emaw.types")]
public enum ArbeitszeitFormTyp
{
    Vollzeit,

    [XmlEnum("Teilzeit - Vormittags")] TeilzeitVormittags,

    [XmlEnum("Teilzeit - Nachmittags")] TeilzeitNachmittags,

    [XmlEnum("Teilzeit - Abend")] TeilzeitAbend,

    [XmlEnum("Teilzeit Schicht")] TeilzeitSchicht,

    Wochenende,

    Nachtarbeit,

    Schicht
}
