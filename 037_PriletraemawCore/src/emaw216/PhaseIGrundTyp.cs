namespace Priletra.emaw.Core.emaw216;

using System.CodeDom.Compiler;
using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    public enum PhaseIGrundTyp {
        
        [System.Xml.Serialization.XmlEnumAttribute("Verlaengerung ueber urspruengliche Teilnahmedauer")]
        VerlaengerungueberurspruenglicheTeilnahmedauer,
    }
