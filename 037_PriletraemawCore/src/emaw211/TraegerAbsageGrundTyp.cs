namespace Priletra.emaw.Core.emaw211
{
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum TraegerAbsageGrundTyp {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("TN nicht erschienen")]
        TNnichterschienen,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("TN lehnt ab")]
        TNlehntab,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Traeger lehnt ab")]
        Traegerlehntab,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("TN hat Arbeit aufgenommen")]
        TNhatArbeitaufgenommen,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("TN hat Ausbildung aufgenommen")]
        TNhatAusbildungaufgenommen,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Teilnehmer/in nicht erschienen")]
        Teilnehmerinnichterschienen,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Teilnehmer/in lehnt ab")]
        Teilnehmerinlehntab,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Teilnehmer/in hat Arbeit aufgenommen")]
        TeilnehmerinhatArbeitaufgenommen,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Teilnehmer/in hat Ausbildung aufgenommen")]
        TeilnehmerinhatAusbildungaufgenommen,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Mehrfache Kontaktversuche erfolglos")]
        MehrfacheKontaktversucheerfolglos,
    }
}
