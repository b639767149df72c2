namespace Priletra.emaw.Core.emaw216;

using System.CodeDom.Compiler;
using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    public enum GrundTyp {
        
        [System.Xml.Serialization.XmlEnumAttribute("Integration in Arbeit")]
        IntegrationinArbeit,
        
        [System.Xml.Serialization.XmlEnumAttribute("Integration in Ausbildung")]
        IntegrationinAusbildung,
        
        Pruefungswiederholung,
        
        [System.Xml.Serialization.XmlEnumAttribute("Verlaengerung ueber urspruengliche Teilnahmedauer")]
        VerlaengerungueberurspruenglicheTeilnahmedauer,
        
        [System.Xml.Serialization.XmlEnumAttribute("Weiterbewilligung ausserbetriebliche Ausbildung")]
        WeiterbewilligungausserbetrieblicheAusbildung,
        
        [System.Xml.Serialization.XmlEnumAttribute("weitere Ausbildungsplatzsuche")]
        weitereAusbildungsplatzsuche,
    }
