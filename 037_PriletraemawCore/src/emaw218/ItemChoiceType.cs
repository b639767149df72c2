namespace Priletra.emaw.Core.emaw218;

using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false, Namespace="http://ba.emaw.types")]
public enum ItemChoiceType {
    
    /// <remarks/>
    april,
    
    /// <remarks/>
    august,
    
    /// <remarks/>
    dezember,
    
    /// <remarks/>
    februar,
    
    /// <remarks/>
    januar,
    
    /// <remarks/>
    juli,
    
    /// <remarks/>
    juni,
    
    /// <remarks/>
    maerz,
    
    /// <remarks/>
    mai,
    
    /// <remarks/>
    november,
    
    /// <remarks/>
    oktober,
    
    /// <remarks/>
    september,
}
