namespace Priletra.emaw.Core.emaw215 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum HinweisTyp {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Zu diesem Teilnehmer ist die Lieferung teilnehmerbezogener Ereignisse nicht m" +
            "ehr moeglich")]
        ZudiesemTeilnehmeristdieLieferungteilnehmerbezogenerEreignissenichtmehrmoeglich,
    }
}
