using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Priletra.emaw.Core.emaw218;

[GeneratedCode("xsd", "4.8.3928.0")]
[Serializable]
[XmlType(Namespace = "http://ba.emaw.types")]
public enum AnredeTyp
{
    ohne,

    Herr,

    Frau
}
