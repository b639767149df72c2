namespace Priletra.emaw.Core.emaw215 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum GrundTyp {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Integration in Arbeit")]
        IntegrationinArbeit,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Integration in Ausbildung")]
        IntegrationinAusbildung,
        
        /// <remarks/>
        Pruefungswiederholung,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Verlaengerung ueber urspruengliche Teilnahmedauer")]
        VerlaengerungueberurspruenglicheTeilnahmedauer,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Weiterbewilligung ausserbetriebliche Ausbildung")]
        WeiterbewilligungausserbetrieblicheAusbildung,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("weitere Ausbildungsplatzsuche")]
        weitereAusbildungsplatzsuche,
    }
}
