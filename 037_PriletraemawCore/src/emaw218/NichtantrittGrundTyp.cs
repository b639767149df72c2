namespace Priletra.emaw.Core.emaw218;

using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
public enum NichtantrittGrundTyp {
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("Mehrfache Kontaktversuche erfolglos")]
    MehrfacheKontaktversucheerfolglos,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("Fehlende Mitwirkung")]
    FehlendeMitwirkung,
    
    /// <remarks/>
    Arbeitsstelle,
    
    /// <remarks/>
    Ausbildungsstelle,
    
    /// <remarks/>
    Selbstaendigkeit,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("Weiterer Schulbesuch (Allg. / BBS)")]
    WeitererSchulbesuchAllgBBS,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("Andere Massnahmen")]
    AndereMassnahmen,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("Bundeswehr/Zivildienst")]
    BundeswehrZivildienst,
    
    /// <remarks/>
    Mutterschutz,
    
    /// <remarks/>
    Elternzeit,
    
    /// <remarks/>
    Umzug,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("Krankheit / Tod")]
    KrankheitTod,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("Ohne Angabe von Gruenden")]
    OhneAngabevonGruenden,
}
