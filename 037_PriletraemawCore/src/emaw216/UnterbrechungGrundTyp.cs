namespace Priletra.emaw.Core.emaw216;

using System.CodeDom.Compiler;
using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    public enum UnterbrechungGrundTyp {
        
        [System.Xml.Serialization.XmlEnumAttribute("Elternzeit nach dem Gesetz zum Elterngeld und zur Elternzeit")]
        ElternzeitnachdemGesetzzumElterngeldundzurElternzeit,
        
        [System.Xml.Serialization.XmlEnumAttribute("Krankengeld nach § 44 ff. SGB V")]
        Krankengeldnach44ffSGBV,
    }
