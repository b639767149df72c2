/*
 * Lists approval states with explicit integers, so each member is identified by its number rather
 * than its position. States below zero come before any application, zero means none was requested,
 * and 1 to 9 cover application, decision and early end, each labelled through a Description
 * attribute.
 */
using System.ComponentModel;

namespace Raldero.Types.Enums;

public enum BamfZulassungsstatus
{
    /// <summary>
    /// At -10 this lies below -2 and -1, so any list sorted by value puts a cancelled plan first.
    /// </summary>
    [Description("Kurs storniert")]
    PlanungStorno = -10,

    [Description("Abschnitt übersprungen")]
    AbschnittÜbersprungen = -2,

    [Description("Kursplanung übermittelt")]
    Planung = -1,

    /// <summary>
    /// This is zero, so a default or uninitialised field of this type reads as NichtBeantragt.
    /// </summary>
    [Description("Keine Zulassung beantragt")]
    NichtBeantragt = 0,

    [Description("Zulassung online beantragt")]
    BeantragtAutomatisch = 1,

    [Description("Zulassung bei Sachbearbeiter beantragt")]
    BeantragtManuell = 2,

    [Description("Online-Zulassung liegt vor")]
    ZugelassenAutomatisch = 3,

    [Description("Online-Zulassung abgelehnt")]
    NichtZugelassenAutomatisch = 4,

    [Description("Online-Zulassung wg. Fehler abgelehnt")]
    NichtZugelassenAutomatischFehler = 5,

    [Description("Zulassung durch Sachbearbeiter liegt vor")]
    ZugelassenManuell = 6,

    [Description("Zulassung durch Sachbearbeiter abgelehnt")]
    NichtZugelassenManuell = 7,

    [Description("Vorzeitiges Ende angekündigt")]
    VorzeitigsEndeAngekündigt = 8,

    [Description("Vorzeitiges Ende gemeldet")]
    VorzeitigsEndeGemeldet = 9,
    /// <summary>
    /// From here up to 33 the members carry no Description, so a lookup of that attribute finds
    /// nothing for them.
    /// </summary>
    Abgebrochen = 10,
    Abgeschlossen = 11,
    AlsIntensivintegrationskursZugelassen = 12,
    AlsUnterrichtsstundeZugelassen = 13,
    Ausstehend = 14,
    Beantragt = 15,
    Beendet = 16,
    Falsch = 17,
    Gemeldet = 18,
    Genehmigt = 19,
    ImportEnddatum = 20,
    keine = 21,
    KeineAktion = 22,
    ManuellAbgebrochen = 23,
    MkdsEndmeldung = 24,
    NichtDurchgefuehrt = 25,
    Nichteroeffnet = 26,
    Storniert = 27,
    StorniertTnErfolg = 28,
    Ungültig = 29,
    Zugelassen = 30,
    ErforderlicheAktualisierung = 31,
    ManuellAbgeschlossen = 32,
    Spezial_KursstuffeUnbekannt = 33
}
