namespace Priletra.emaw.Core.emawquit100_216
{
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emawquit.types")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    public enum StatusTyp {

        OK,

        NOK,
    }
}
