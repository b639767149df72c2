namespace Priletra.emaw.Core.emaw218;

using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
public enum AustrittsgrundAGHTyp {
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("Teilnehmer/in ist unbekannt verblieben")]
    Teilnehmerinistunbekanntverblieben,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("Teilnehmer/in erscheint nicht mehr beim AGH-Traeger und reagiert auf eine schriftliche" +
        " oder telefonische Kontaktaufnahme nicht")]
    TeilnehmerinerscheintnichtmehrbeimAGHTraegerundreagiertaufeineschriftlicheodertelefonischeKontaktaufnahmenicht,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("Teilnehmer/in hat Arbeit aufgenommen")]
    TeilnehmerinhatArbeitaufgenommen,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("Teilnehmer/in hat Ausbildung aufgenommen")]
    TeilnehmerinhatAusbildungaufgenommen,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("Teilnehmer/in hat selbststaendige Taetigkeit")]
    TeilnehmerinhatselbststaendigeTaetigkeit,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("Wechsel der Einsatzstelle")]
    WechselderEinsatzstelle,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("persoenliche Gruende (z.B. Umzug)")]
    persoenlicheGruendezBUmzug,
}
