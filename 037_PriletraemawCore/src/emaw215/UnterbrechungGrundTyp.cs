namespace Priletra.emaw.Core.emaw215 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum UnterbrechungGrundTyp {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Elternzeit nach dem Gesetz zum Elterngeld und zur Elternzeit")]
        ElternzeitnachdemGesetzzumElterngeldundzurElternzeit,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Krankengeld nach § 44 ff. SGB V")]
        Krankengeldnach44ffSGBV,
    }
}
