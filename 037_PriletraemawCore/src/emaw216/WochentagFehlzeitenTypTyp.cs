using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Priletra.emaw.Core.emaw216;

[GeneratedCode("xsd", "4.8.3928.0")]
[Serializable]
[XmlType(Namespace = "http://ba.emaw.types")]
public enum WochentagFehlzeitenTypTyp
{
    [XmlEnum("")] Item,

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
}
