namespace Priletra.emaw.Core.emaw215 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum KundeZeitverteilungTyp {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1-Tage-Woche")]
        Item1TageWoche,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2-Tage-Woche")]
        Item2TageWoche,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3-Tage-Woche")]
        Item3TageWoche,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("4-Tage-Woche")]
        Item4TageWoche,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5-Tage-Woche")]
        Item5TageWoche,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6-Tage-Woche")]
        Item6TageWoche,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("7-Tage-Woche")]
        Item7TageWoche,
    }
}
