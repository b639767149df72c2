namespace Priletra.emaw.Core.emaw211
{
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum RechtskreisTyp {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SGB II")]
        SGBII,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SGB III")]
        SGBIII,
    }
}
