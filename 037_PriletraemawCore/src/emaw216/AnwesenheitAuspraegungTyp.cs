namespace Priletra.emaw.Core.emaw216
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public enum AnwesenheitAuspraegungTyp
    {

        [System.Xml.Serialization.XmlEnumAttribute("kein Termin")]
        keinTermin,

        Anwesenheit,

        [System.Xml.Serialization.XmlEnumAttribute("Anwesenheit - Praesenz")]
        AnwesenheitPraesenz,

        [System.Xml.Serialization.XmlEnumAttribute("Anwesenheit - Online")]
        AnwesenheitOnline,

        Ferien,

        Berufsschule,

        Praktikum,

        Pruefungstag,

        [System.Xml.Serialization.XmlEnumAttribute("Bekanntgabe Pruefungsergebnis")]
        BekanntgabePruefungsergebnis,

        [System.Xml.Serialization.XmlEnumAttribute("Fehlzeit - krank - Erstbescheinigung")]
        FehlzeitkrankErstbescheinigung,

        [System.Xml.Serialization.XmlEnumAttribute("Fehlzeit - krank - Folgebescheinigung")]
        FehlzeitkrankFolgebescheinigung,

        [System.Xml.Serialization.XmlEnumAttribute("Fehlzeit - krank - Kind krank")]
        FehlzeitkrankKindkrank,

        [System.Xml.Serialization.XmlEnumAttribute("Fehlzeit - entschuldigtes Fehlen - ohne AU")]
        FehlzeitentschuldigtesFehlenohneAU,

        [System.Xml.Serialization.XmlEnumAttribute("Fehlzeit - unentschuldigtes Fehlen - Sachverhaltsaufklaerung den Grundsaetzen des §20 SGB X" +
            " entsprechend erfolgt")]
        FehlzeitunentschuldigtesFehlenSachverhaltsaufklaerungdenGrundsaetzendes20SGBXentsprechenderfolgt,

        [System.Xml.Serialization.XmlEnumAttribute("Fehlzeit - unentschuldigtes Fehlen - Sachverhaltsaufklaerung den Grundsaetzen des §20 SGB X" +
            " entsprechend nicht erfolgt")]
        FehlzeitunentschuldigtesFehlenSachverhaltsaufklaerungdenGrundsaetzendes20SGBXentsprechendnichterfolgt,

        [System.Xml.Serialization.XmlEnumAttribute("MuSchG / Elternzeit")]
        MuSchGElternzeit,
    }
}
