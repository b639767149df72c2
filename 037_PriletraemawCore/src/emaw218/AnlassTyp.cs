using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Priletra.emaw.Core.emaw218;

[GeneratedCode("xsd", "4.8.3928.0")]
[Serializable]
[XmlType(Namespace = "http://ba.emaw.types")]
public enum AnlassTyp
{
    [XmlEnum("zum Ende der EA")] zumEndederEA,

    [XmlEnum("zum Ende der GS")] zumEndederGS,

    [XmlEnum("zum Ende der FS")] zumEndederFS,

    Zwischenpruefung,

    Abschlusspruefung,

    [XmlEnum("Sonstiger Anlass")] SonstigerAnlass,

    [XmlEnum("Massnahmeaustritt/-ende")] Massnahmeaustrittende,

    Massnahmeverlaengerung,

    [XmlEnum("nach Abschluss 1. Ausbildungsjahr")]
    nachAbschluss1Ausbildungsjahr,

    [XmlEnum("nach Abschluss 2. Ausbildungsjahr")]
    nachAbschluss2Ausbildungsjahr,

    [XmlEnum("nach Abschluss 3. Ausbildungsjahr")]
    nachAbschluss3Ausbildungsjahr,

    [XmlEnum("Ende der Vorabgangsklasse")] EndederVorabgangsklasse,

    [XmlEnum("Ende des ersten Schulhalbjahres Abgangsklasse")]
    EndedeserstenSchulhalbjahresAbgangsklasse,

    [XmlEnum("Beendigung der Schulzeit / Schulabschluss")]
    BeendigungderSchulzeitSchulabschluss,

    [XmlEnum("6 Monate nach Aufnahme der Ausbildung")]
    Item6MonatenachAufnahmederAusbildung,

    [XmlEnum("12 Monate nach Beendigung der Schulzeit")]
    Item12MonatenachBeendigungderSchulzeit,
    
    [XmlEnum("Ende Einstiegsphase")]  EndeEinstiegsphase,
    
    [XmlEnum("4 Wochen vor Ende")]  Item4WochenvorEnde,

    Entscheidungsvorschlag,

    [XmlEnum("Start-LuV")] StartLuV,

    [XmlEnum("Verlaufs-LuV")] VerlaufsLuV,
    
    [XmlEnum("Abschluss-LuV")] AbschlussLuV
}
