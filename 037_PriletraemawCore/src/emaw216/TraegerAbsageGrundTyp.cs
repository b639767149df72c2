namespace Priletra.emaw.Core.emaw216;

using System.CodeDom.Compiler;
using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    public enum TraegerAbsageGrundTyp {
        
        [System.Xml.Serialization.XmlEnumAttribute("TN nicht erschienen")]
        TNnichterschienen,
        
        [System.Xml.Serialization.XmlEnumAttribute("TN lehnt ab")]
        TNlehntab,
        
        [System.Xml.Serialization.XmlEnumAttribute("Traeger lehnt ab")]
        Traegerlehntab,
        
        [System.Xml.Serialization.XmlEnumAttribute("TN hat Arbeit aufgenommen")]
        TNhatArbeitaufgenommen,
        
        [System.Xml.Serialization.XmlEnumAttribute("TN hat Ausbildung aufgenommen")]
        TNhatAusbildungaufgenommen,
        
        [System.Xml.Serialization.XmlEnumAttribute("Teilnehmer/in nicht erschienen")]
        Teilnehmerinnichterschienen,
        
        [System.Xml.Serialization.XmlEnumAttribute("Teilnehmer/in lehnt ab")]
        Teilnehmerinlehntab,
        
        [System.Xml.Serialization.XmlEnumAttribute("Teilnehmer/in hat Arbeit aufgenommen")]
        TeilnehmerinhatArbeitaufgenommen,
        
        [System.Xml.Serialization.XmlEnumAttribute("Teilnehmer/in hat Ausbildung aufgenommen")]
        TeilnehmerinhatAusbildungaufgenommen,
        
        [System.Xml.Serialization.XmlEnumAttribute("Mehrfache Kontaktversuche erfolglos")]
        MehrfacheKontaktversucheerfolglos,
    }
