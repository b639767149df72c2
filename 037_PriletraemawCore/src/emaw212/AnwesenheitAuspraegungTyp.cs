namespace Priletra.emaw.Core.emaw212
{
    using System;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum AnwesenheitAuspraegungTyp {
        
        /// <remarks/>
        [XmlEnumAttribute("kein Termin")]
        keinTermin,
        
        /// <remarks/>
        Anwesenheit,
        
        /// <remarks/>
        [XmlEnumAttribute("Anwesenheit - Praesenz")]
        AnwesenheitPraesenz,
        
        /// <remarks/>
        [XmlEnumAttribute("Anwesenheit - Online")]
        AnwesenheitOnline,
        
        /// <remarks/>
        Ferien,
        
        /// <remarks/>
        Berufsschule,
        
        /// <remarks/>
        Praktikum,
        
        /// <remarks/>
        Pruefungstag,
        
        /// <remarks/>
        [XmlEnumAttribute("Bekanntgabe Pruefungsergebnis")]
        BekanntgabePruefungsergebnis,
        
        /// <remarks/>
        [XmlEnumAttribute("Fehlzeit - krank - Erstbescheinigung")]
        FehlzeitkrankErstbescheinigung,
        
        /// <remarks/>
        [XmlEnumAttribute("Fehlzeit - krank - Folgebescheinigung")]
        FehlzeitkrankFolgebescheinigung,
        
        /// <remarks/>
        [XmlEnumAttribute("Fehlzeit - krank - Kind krank")]
        FehlzeitkrankKindkrank,
        
        /// <remarks/>
        [XmlEnumAttribute("Fehlzeit - entschuldigtes Fehlen - ohne AU")]
        FehlzeitentschuldigtesFehlenohneAU,
        
        /// <remarks/>
        [XmlEnumAttribute("Fehlzeit - unentschuldigtes Fehlen - Sachverhaltsaufklaerung den Grundsaetz" +
            "en des §20 SGB X entsprechend erfolgt")]
        FehlzeitunentschuldigtesFehlenSachverhaltsaufklaerungdenGrundsaetzendes20SGBXentsprechenderfolgt,
        
        /// <remarks/>
        [XmlEnumAttribute("Fehlzeit - unentschuldigtes Fehlen - Sachverhaltsaufklaerung den Grundsaetz" +
            "en des §20 SGB X entsprechend nicht erfolgt")]
        FehlzeitunentschuldigtesFehlenSachverhaltsaufklaerungdenGrundsaetzendes20SGBXentsprechendnichterfolgt,
        
        /// <remarks/>
        [XmlEnumAttribute("MuSchG / Elternzeit")]
        MuSchGElternzeit,
    }
}
