using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Priletra.emaw.Core.emaw216;

[GeneratedCode("xsd", "4.8.3928.0")]
[Serializable]
[XmlType(Namespace = "http://ba.emaw.types")]
public enum ZusageAbsageTyp
{
    Zusage,

    Absage
}
