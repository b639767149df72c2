namespace Priletra.emaw.Core.emaw218
{
    using System;
    using System.Xml.Serialization;
    using System.Xml.Schema;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    public enum ZusageAbsageTyp {

        Zusage,

        Absage,
    }
}
