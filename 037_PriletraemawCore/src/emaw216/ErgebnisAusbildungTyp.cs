namespace Priletra.emaw.Core.emaw216;

using System.CodeDom.Compiler;
using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    public enum ErgebnisAusbildungTyp {
        
        [System.Xml.Serialization.XmlEnumAttribute("Abschluss erreicht")]
        Abschlusserreicht,
        
        [System.Xml.Serialization.XmlEnumAttribute("Abschluss nicht erreicht")]
        Abschlussnichterreicht,
        
        [System.Xml.Serialization.XmlEnumAttribute("Teilnahme vor Abschlusspruefung beendet")]
        TeilnahmevorAbschlusspruefungbeendet,
    }
