namespace Priletra.emaw.Core.emaw218
{
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    public enum WochentagFehlzeitenTypTyp {
        
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Item,
        
        [System.Xml.Serialization.XmlEnumAttribute("Fehlzeit - krank - Erstbescheinigung")]
        FehlzeitkrankErstbescheinigung,
        
        [System.Xml.Serialization.XmlEnumAttribute("Fehlzeit - krank - Folgebescheinigung")]
        FehlzeitkrankFolgebescheinigung,
        
        [System.Xml.Serialization.XmlEnumAttribute("Fehlzeit - krank - Kind krank")]
        FehlzeitkrankKindkrank,
        
        [System.Xml.Serialization.XmlEnumAttribute("Fehlzeit - entschuldigtes Fehlen - ohne AU")]
        FehlzeitentschuldigtesFehlenohneAU,

        [System.Xml.Serialization.XmlEnumAttribute("Fehlzeit - unentschuldigtes Fehlen - Sachverhaltsaufklaerung den Grundsaetzen des §20 SGB X entsprechend erfolgt")]
        FehlzeitunentschuldigtesFehlenSachverhaltsaufklaerungdenGrundsaetzendes20SGBXentsprechenderfolgt,
        
        [System.Xml.Serialization.XmlEnumAttribute("Fehlzeit - unentschuldigtes Fehlen - Sachverhaltsaufklaerung den Grundsaetzen des §20 SGB X entsprechend nicht erfolgt")]
        FehlzeitunentschuldigtesFehlenSachverhaltsaufklaerungdenGrundsaetzendes20SGBXentsprechendnichterfolgt,
    }
}
