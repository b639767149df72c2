namespace Priletra.emaw.Core.emawquit100
{
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emawquit.types")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    public enum StatusTyp {

        OK,

        NOK,
    }
}
