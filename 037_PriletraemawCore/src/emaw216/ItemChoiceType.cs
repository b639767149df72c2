namespace Priletra.emaw.Core.emaw216;

using System.CodeDom.Compiler;
using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types", IncludeInSchema=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    public enum ItemChoiceType {
        
        april,
        
        august,
        
        dezember,
        
        februar,
        
        januar,
        
        juli,
        
        juni,
        
        maerz,
        
        mai,
        
        november,
        
        oktober,
        
        september,
    }
