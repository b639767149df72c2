using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Priletra.emaw.Core.emaw218;

[GeneratedCode("xsd", "4.8.3928.0")]
[Serializable]
[XmlType(Namespace = "http://ba.emaw.types")]
public enum AGHProgrammTyp
{
    [XmlEnum("0")] Item0,

    [XmlEnum("1")] Item1,

    [XmlEnum("2")] Item2,

    [XmlEnum("3")] Item3,

    [XmlEnum("4")] Item4,

    [XmlEnum("5")] Item5,

    [XmlEnum("6")] Item6,

    [XmlEnum("7")] Item7,

    [XmlEnum("8")] Item8,

    [XmlEnum("9")] Item9,

    [XmlEnum("10")] Item10,

    [XmlEnum("11")] Item11,

    [XmlEnum("12")] Item12
}
