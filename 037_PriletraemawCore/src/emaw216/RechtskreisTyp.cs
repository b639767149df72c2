namespace Priletra.emaw.Core.emaw216;

using System.CodeDom.Compiler;
using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    public enum RechtskreisTyp {
        
        [System.Xml.Serialization.XmlEnumAttribute("SGB II")]
        SGBII,
        
        [System.Xml.Serialization.XmlEnumAttribute("SGB III")]
        SGBIII,
    }
