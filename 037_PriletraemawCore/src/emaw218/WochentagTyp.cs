namespace Priletra.emaw.Core.emaw218
{
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    public enum WochentagTyp {
        
        Mo,
        
        Di,
        
        Mi,
        
        Do,
        
        Fr,
        
        Sa,
        
        So,
    }
}
