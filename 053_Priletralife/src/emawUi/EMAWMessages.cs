/*
 * Declares the types around messages: SpecialTyp and EmawSendTypes hold numeric codes,
 * EmawMessageDirection and EreignisType plain states, and IEmawData the contract a message object
 * meets. An IEmawData parses its content into emawMessageDataElement lists, processes itself
 * against a QlDataContext into an EmawProcess, exposes its event fields and can be written to a
 * MemoryStream.
 */
using System.Collections.Generic;
using System.IO;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.emawUi;

/// <summary>
/// Values are explicit and skip 0 and 4, so default(SpecialTyp) is 0 and matches no named member;
/// casting a stored 4 gives an unnamed value instead of failing.
/// </summary>
public enum SpecialTyp
{
    EintrittNichtantritt = 1,
    Anfang = 2,
    Verlauf = 3,
    Anwesenheit = 5
}

public interface IEmawData
{
    List<emawMessageDataElement> ParseData();
    List<emawMessageDataElement> ParseEreignis();

    EmawProcess Process(QlDataContext db, EmawMessagePage.DataClass Settings = null);

    string Version { get; }
    string Ereignisart { get; }
    string Verfahrenszweig { get; }
    string Message { get; }

    string NamenZusatz { get; }
    string Bemerkung { get; }

    object EreignisObject { get; }

    Guid EreignisID { get; }
    Guid? BezugsID { get; }
    DateTime EreignisDatum { get; }
    KundeTyp Kunde { get; }
    TraegerTyp Träger { get; }
    MassnahmeTyp Maßnahme { get; }

    Type EreignisTyp { get; }

    T Ereignis<T>(bool ForceCopy = false) where T : class;
    Teilnahmeverlauf GetTn(QlDataContext db, EmawProcess todo = null);
    TeilnehmerEmawDaten GetTnEmawDaten(QlDataContext db);
    ZeitraumType GetFörderzeitraum();

    MemoryStream ToStream();
    void FillEreignis(AghAbrechnungenEreignisse Ereignis, AghAbrechnungen Abrechnung = null, QlDataContext db = null);

    bool SetSendAGHMonatsAbrechnungTN(AghAbrechnungenTn[] Tn, bool SetTo);
    void KorrektAGHMonatsabrechnung(QlDataContext db, AghAbrechnungen Abrechnung);
}

/// <summary>
/// Codes are grouped by topic rather than ordered by value, so a new member's number must be
/// checked against all others, because a repeated number silently makes an alias.
/// </summary>
public enum EmawSendTypes
{
    AGHZusageTraeger = 40,
    AGHAbsageTraeger = 39,
    AGHAustrittVorzeitigVonTraeger = 51,
    AGHMassnahmebericht = 47,
    AGHMonatsabrechnung = 55,
    AGHKorrekturMonatsabrechnung = 57,
    AGHNeuMonatsabrechnung = 59,
    AGHNeuKorrekturMonatsabrechnung = 61,
    AGHNichtantrittVonTraeger = 65,

    Anwesenheit = 11,
    Austritt = 17,

    FragebogenESF = 26,

    WechselAusbildungsform = 28,
    WechselAusbildungsformV2 = 29,

    KooperationBetrieb = 24,
    KooperationBetriebV2 = 25,

    AustrittBNF = 18,
    AustrittBVB = 19,

    BestaetigungAufstockungPlatzkapazitaet = 23,

    AblehnungAufstockungPlatzkapazitaet = 76,

    Beurteilung = 13,
    Eintritt = 9,
    Korrektur = 32,
    Mitteilung = 33,
    MitteilungPraktikumsverguetung = 27,
    Nichtantritt = 10,
    RueckmeldungKontakt = 1,
    Verlaengerung = 15,
    PhaseIVerlaengerung = 14,
    PhaseIEnde = 16,
    AusbildungsvertragVonTraeger = 30,
    AusbildungsvertragVonTraegerV2 = 31,

    AsAZustimmungAenderungStundenanzahl = 74,
    AsAAblehnungAenderungStundenanzahl = 75,
    AsAAenderungStundenFoerderdauer = 80,

    AsAZustimmungMeldungBegleitungsstunden = 78,
    AsAAblehnungMeldungBegleitungsstunden = 79,
    AsABegleitungsstunden = 72,

    UebermittlungMassnahmeDokumente = 70,
    UebermittlungTeilnehmerDokumente = 69,

    NachweisFörderzielbereich = 82,

    Unterbrechungszeitraum = 81,

    // The report page's document kinds go out as the transfers they name; the two OAB kinds (with a
    // cooperating company) have no event kind in the schemas, so their codes lie far outside them.
    TeilnehmerdokumentAusbildungPraktikumFachpraktikum = UebermittlungTeilnehmerDokumente,
    /// <summary>
    /// Because the three alias members share values with other members, a switch cannot list an
    /// alias and its target as separate cases, and ToString on 69 or 31 may return either name.
    /// </summary>
    TeilnehmerdokumentFachdienstKompetenzfeststellungBeschäftigung = UebermittlungTeilnehmerDokumente,
    AusbildungsRelevantesDokument = AusbildungsvertragVonTraegerV2,
    OabMassnahme = 1000,
    OabKleinmassnahme = 1001
}

/// <summary>
/// Unknown is 0, so it is the value of any uninitialised field of this type.
/// </summary>
public enum EmawMessageDirection
{
    Unknown,
    Received,
    Sended
}

#region Ereignisse

public enum EreignisType
{
    Kooperationsbetrieb,
    WechselAusbildunbgsform
}
#endregion
