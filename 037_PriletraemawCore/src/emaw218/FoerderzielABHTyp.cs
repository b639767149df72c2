namespace Priletra.emaw.Core.emaw218;

using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
public enum FoerderzielABHTyp {
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("")]
    Item,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("1: Integration in Ausbildung")]
    Item1IntegrationinAusbildung,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("2: Verbleib in Ausbildung")]
    Item2VerbleibinAusbildung,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("3: Wiederaufnahme der Ausbildung")]
    Item3WiederaufnahmederAusbildung,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("4: Festigung des Arbeitsverhältnisses")]
    Item4FestigungdesArbeitsverhältnisses,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("5: Erfolgreicher Verlauf Einstiegsqualifizierung")]
    Item5ErfolgreicherVerlaufEinstiegsqualifizierung,
}
