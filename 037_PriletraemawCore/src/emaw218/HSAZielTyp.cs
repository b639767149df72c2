namespace Priletra.emaw.Core.emaw218;

using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
public enum HSAZielTyp {
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("HSA nicht angestrebt")]
    HSAnichtangestrebt,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("HSA angestrebt aber nicht erworben")]
    HSAangestrebtabernichterworben,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("HSA erworben")]
    HSAerworben,
}
