namespace Priletra.emaw.Core.emaw209prot {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emawprot.types")]
    public enum AnredeTyp {
        
        ohne,
        
        Herr,
        
        Frau,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emawprot.types")]
    public enum StatusTyp {
        
        SENT,
        
        OK,
        
        NOK,
    }
}
