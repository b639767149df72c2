namespace Priletra.emaw.Core.emaw216;

using System.CodeDom.Compiler;
using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    public enum HSAZielTyp {
        
        [System.Xml.Serialization.XmlEnumAttribute("HSA nicht angestrebt")]
        HSAnichtangestrebt,
        
        [System.Xml.Serialization.XmlEnumAttribute("HSA angestrebt aber nicht erworben")]
        HSAangestrebtabernichterworben,
        
        [System.Xml.Serialization.XmlEnumAttribute("HSA erworben")]
        HSAerworben,
    }
