namespace Priletra.emaw.Core.emaw211
{
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum WochentagTyp {
        
        /// <remarks/>
        Mo,
        
        /// <remarks/>
        Di,
        
        /// <remarks/>
        Mi,
        
        /// <remarks/>
        Do,
        
        /// <remarks/>
        Fr,
        
        /// <remarks/>
        Sa,
        
        /// <remarks/>
        So,
    }
}
