namespace Priletra.emaw.Core.emaw216
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public enum AusbildungsformV2Typ
    {

        Integrativ,

        Kooperativ,

        [System.Xml.Serialization.XmlEnumAttribute("VAmB/betriebsnah")]
        VAmBbetriebsnah,

        [System.Xml.Serialization.XmlEnumAttribute("Betrieblich begleitet")]
        Betrieblichbegleitet,
    }
}
