/*
 * Lists the occasions for an assessment with explicit values 0 to 21, each tied by XmlEnum to the
 * exact text XmlSerializer writes and expects in place of the member name. Matching goes by that
 * text character for character, including leading asterisks and bracketed notes, so changing a
 * text makes documents holding the old text fail to deserialize.
 */
using System.Xml.Serialization;

namespace Priletra.life.emawUi;

public enum BeurteilungAnlass
{
    [XmlEnum("*zum Ende der EA [BVB / BVB-Reha]")]
    mzumEndederEA = 0,

    /// <summary>
    /// The text, not the member name, decides the match: ozumEndederGS carries the FS text and
    /// nzumEndederFS the GS text.
    /// </summary>
    [XmlEnum("*zum Ende der FS [BVB / BVB-Reha]")]
    ozumEndederGS = 1,

    [XmlEnum("*zum Ende der GS [BVB / BVB-Reha]")]
    nzumEndederFS = 2,

    [XmlEnum("*Zwischenprüfung [abH, BaE, Reha-Ausbildung]")]
    pZwischenpruefung = 3,

    [XmlEnum("*Abschlussprüfung [BaE, Reha-Ausbildung]")]
    qAbschlusspruefung = 4,

    [XmlEnum("SonstigerAnlass")] iSonstigerAnlass = 5,

    [XmlEnum("Maßnahmeaustritt/-ende")] kMassnahmeaustrittende = 6,

    [XmlEnum("Maßnahmeverlängerung")] lMassnahmeverlaengerung = 7,

    [XmlEnum("*nach Abschluss 1. Ausbildungsjahr [BaE, Reha-Ausbildung]")]
    rnachAbschluss1Ausbildungsjahr = 8,

    [XmlEnum("*nach Abschluss 2. Ausbildungsjahr [BaE, Reha-Ausbildung]")]
    snachAbschluss2Ausbildungsjahr = 9,

    [XmlEnum("*nach Abschluss 3. Ausbildungsjahr [BaE, Reha-Ausbildung]")]
    tnachAbschluss3Ausbildungsjahr = 10,

    [XmlEnum("Ende der Vorabgangsklasse [nur BerEb]")]
    dEndederVorabgangsklasse = 11,

    [XmlEnum("Ende des ersten Schulhalbjahres Abgangsklasse [nur BerEb]")]
    eEndedeserstenSchulhalbjahresAbgangsklasse = 12,

    [XmlEnum("Beendigung der Schulzeit / Schulabschluss [nur BerEb]")]
    fBeendigungderSchulzeitSchulabschluss = 13,

    [XmlEnum("6 Monate nach Aufnahme der Ausbildung [nur BerEb]")]
    gItem6MonatenachAufnahmederAusbildung = 14,

    [XmlEnum("12 Monate nach Beendigung der Schulzeit [nur BerEb]")]
    hItem12MonatenachBeendigungderSchulzeit = 15,

    [XmlEnum("*Ende Einstiegsphase [AH §46neu]")]
    uEndeEinstiegsphase = 16,

    [XmlEnum("*4 Wochen vor Ende [AH §46neu]")]
    vItem4WochenvorEnde = 17,

    [XmlEnum("Entscheidungsvorschlag")] jEntscheidungsvorschlag = 18,

    /// <summary>
    /// The leading letters of the member names, a to v, do not follow the numeric values: aStartLuV
    /// is 19 while mzumEndederEA is 0.
    /// </summary>
    [XmlEnum("Start-LuV")] aStartLuV = 19,

    [XmlEnum("Verlaufs-LuV")] bVerlaufsLuV = 20,

    [XmlEnum("Abschluss-LuV")] cAbschlussLuV = 21
}
