namespace Priletra.emaw.Core.emaw216;

using System.CodeDom.Compiler;
using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    public enum FoerderzielABHTyp {
        
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Item,
        
        [System.Xml.Serialization.XmlEnumAttribute("1: Integration in Ausbildung")]
        Item1IntegrationinAusbildung,
        
        [System.Xml.Serialization.XmlEnumAttribute("2: Verbleib in Ausbildung")]
        Item2VerbleibinAusbildung,
        
        [System.Xml.Serialization.XmlEnumAttribute("3: Wiederaufnahme der Ausbildung")]
        Item3WiederaufnahmederAusbildung,
        
        [System.Xml.Serialization.XmlEnumAttribute("4: Festigung des Arbeitsverhältnisses")]
        Item4FestigungdesArbeitsverhältnisses,
        
        [System.Xml.Serialization.XmlEnumAttribute("5: Erfolgreicher Verlauf Einstiegsqualifizierung")]
        Item5ErfolgreicherVerlaufEinstiegsqualifizierung,
    }
