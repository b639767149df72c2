namespace Priletra.emaw.Core.emaw216
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public enum ArbeitszeitFormTyp
    {

        Vollzeit,

        [System.Xml.Serialization.XmlEnumAttribute("Teilzeit - Vormittags")]
        TeilzeitVormittags,

        [System.Xml.Serialization.XmlEnumAttribute("Teilzeit - Nachmittags")]
        TeilzeitNachmittags,

        [System.Xml.Serialization.XmlEnumAttribute("Teilzeit - Abend")]
        TeilzeitAbend,

        [System.Xml.Serialization.XmlEnumAttribute("Teilzeit Schicht")]
        TeilzeitSchicht,

        Wochenende,

        Nachtarbeit,

        Schicht,
    }
}
