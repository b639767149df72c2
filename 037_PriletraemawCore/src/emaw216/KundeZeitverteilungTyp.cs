namespace Priletra.emaw.Core.emaw216;

using System.CodeDom.Compiler;
using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    public enum KundeZeitverteilungTyp {
        
        [System.Xml.Serialization.XmlEnumAttribute("1-Tage-Woche")]
        Item1TageWoche,
        
        [System.Xml.Serialization.XmlEnumAttribute("2-Tage-Woche")]
        Item2TageWoche,
        
        [System.Xml.Serialization.XmlEnumAttribute("3-Tage-Woche")]
        Item3TageWoche,
        
        [System.Xml.Serialization.XmlEnumAttribute("4-Tage-Woche")]
        Item4TageWoche,
        
        [System.Xml.Serialization.XmlEnumAttribute("5-Tage-Woche")]
        Item5TageWoche,
        
        [System.Xml.Serialization.XmlEnumAttribute("6-Tage-Woche")]
        Item6TageWoche,
        
        [System.Xml.Serialization.XmlEnumAttribute("7-Tage-Woche")]
        Item7TageWoche,
    }
