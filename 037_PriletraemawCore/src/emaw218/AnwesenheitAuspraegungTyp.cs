using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Priletra.emaw.Core.emaw218;

[GeneratedCode("xsd", "4.8.3928.0")]
[Serializable]
[XmlType(Namespace = "http://ba.emaw.types")]
public enum AnwesenheitAuspraegungTyp
{
    [XmlEnum("kein Termin")] keinTermin,

    Anwesenheit,

    [XmlEnum("Anwesenheit - Praesenz")] AnwesenheitPraesenz,

    [XmlEnum("Anwesenheit - Online")] AnwesenheitOnline,

    Ferien,

    Berufsschule,

    Praktikum,

    Pruefungstag,

    [XmlEnum("Bekanntgabe Pruefungsergebnis")]
    BekanntgabePruefungsergebnis,

    [XmlEnum("Fehlzeit - krank - Erstbescheinigung")]
    FehlzeitkrankErstbescheinigung,

    [XmlEnum("Fehlzeit - krank - Folgebescheinigung")]
    FehlzeitkrankFolgebescheinigung,

    [XmlEnum("Fehlzeit - krank - Kind krank")]
    FehlzeitkrankKindkrank,

    [XmlEnum("Fehlzeit - entschuldigtes Fehlen - ohne AU")]
    FehlzeitentschuldigtesFehlenohneAU,

    [XmlEnum(
        "Fehlzeit - unentschuldigtes Fehlen - Sachverhaltsaufklaerung den Grundsaetzen des §20 SGB X entsprechend erfolgt")]
    FehlzeitunentschuldigtesFehlenSachverhaltsaufklaerungdenGrundsaetzendes20SGBXentsprechenderfolgt,

    [XmlEnum(
        "Fehlzeit - unentschuldigtes Fehlen - Sachverhaltsaufklaerung den Grundsaetzen des §20 SGB X entsprechend nicht erfolgt")]
    FehlzeitunentschuldigtesFehlenSachverhaltsaufklaerungdenGrundsaetzendes20SGBXentsprechendnichterfolgt,

    [XmlEnum("MuSchG / Elternzeit")] MuSchGElternzeit
}
