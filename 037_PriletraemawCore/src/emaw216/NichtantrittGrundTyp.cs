namespace Priletra.emaw.Core.emaw216;

using System.CodeDom.Compiler;
using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    public enum NichtantrittGrundTyp {
        
        [System.Xml.Serialization.XmlEnumAttribute("Mehrfache Kontaktversuche erfolglos")]
        MehrfacheKontaktversucheerfolglos,
        
        [System.Xml.Serialization.XmlEnumAttribute("Fehlende Mitwirkung")]
        FehlendeMitwirkung,
        
        Arbeitsstelle,
        
        Ausbildungsstelle,
        
        Selbstaendigkeit,
        
        [System.Xml.Serialization.XmlEnumAttribute("Weiterer Schulbesuch (Allg. / BBS)")]
        WeitererSchulbesuchAllgBBS,
        
        [System.Xml.Serialization.XmlEnumAttribute("Andere Massnahmen")]
        AndereMassnahmen,
        
        [System.Xml.Serialization.XmlEnumAttribute("Bundeswehr/Zivildienst")]
        BundeswehrZivildienst,
        
        Mutterschutz,
        
        Elternzeit,
        
        Umzug,
        
        [System.Xml.Serialization.XmlEnumAttribute("Krankheit / Tod")]
        KrankheitTod,
        
        [System.Xml.Serialization.XmlEnumAttribute("Ohne Angabe von Gruenden")]
        OhneAngabevonGruenden,
    }
