/*
 * Lists printable documents as members with explicit integer codes, numbered in blocks per area
 * (101–121, 201–233, 301–305, 401–424 and so on), each tagged with a System.ComponentModel
 * Description. Each Description pairs a '->'-separated area path with a display title after a '|'.
 * The text is reachable only through the attribute on the field, for example by reflection; the
 * enum value itself is just the number. Nullable annotations are switched off for the whole file.
 */
#nullable disable

using System.ComponentModel;

namespace Raldero.Module.Infrastructure.Reporting;

/// <summary>
/// Members are declared out of numeric order (111 and 113 sit between 101 and 102). This is
/// harmless because every value is assigned explicitly. A new member needs a number not yet taken,
/// since two members with one value would become aliases of each other.
/// </summary>
public enum PrintDocument
{
    //-----Stammdaten
    [Description("Teilnehmer->Stammdaten|Teilnehmerstammdaten")]
    TnStammdaten = 101,
    /// <summary>
    /// Staff master data sits beside 101 in the listing but takes 111. Numbers, not positions,
    /// define members, so moving this line leaves its value unchanged.
    /// </summary>
    [Description("Mitarbeiter->Stammdaten|Mitarbeiterstammdaten")]
    TnStammdatenMitarbeiter = 111,
    /// <summary>
    /// Unlike the other paths, this one writes ' -&gt; ' with spaces, so splitting the text on
    /// '-&gt;' yields segments with surrounding blanks unless they are trimmed.
    /// </summary>
    [Description("Daten und Listen -> Kontakte -> Ansprechpartner|Ansprechpartnerdaten")]
    TnStammdatenAnsprechpartner = 113,
    /// <summary>
    /// Value 102 follows 113 above; this block is not sorted, so the next free code can't be read
    /// from the last line.
    /// </summary>
    [Description("Teilnehmer->Weitere Informationen|Teilnehmer-Zusatzinfos")]
    TnWeitereInfos = 102,
    /// <summary>
    /// The path starts with 'Fall' rather than 'Teilnehmer', although the member name carries the
    /// same Tn prefix as its neighbours.
    /// </summary>
    [Description("Fall->Stammdaten|Fallstammdaten")]
    TnStammdatenFälle = 103,
    [Description("Teilnehmer->Schule und Beruf|Schule und Beruf")]
    TnAusbildung = 104,
    [Description("Teilnehmer->Zeugnisse|Zeugnisse")]
    TnZeugnisse = 105,
    [Description("Teilnehmer->Maßnahmedaten|Maßnahmedaten")]
    TnMassnahmen = 106,
    /// <summary>
    /// 114 is a staff entry (its path starts with 'Mitarbeiter') placed among participant entries,
    /// like 111.
    /// </summary>
    [Description("Mitarbeiter->Arbeitsverhältnis|Arbeitsverhältnis")]
    Arbeitsverhaeltnis = 114,
    [Description("Teilnehmer->Gruppenzuordnung|Gruppenzuordnung")]
    TnGruppenzuordnung = 107,
    [Description("Teilnehmer->AU-Bescheinigungen|AU-Bescheinigungen")]
    TnAUB = 108,
    /// <summary>
    /// 108 and 118 share the title 'AU-Bescheinigungen'; only the first path segment tells them
    /// apart, so matching by title alone finds both.
    /// </summary>
    [Description("Mitarbeiter->AU-Bescheinigungen|AU-Bescheinigungen")]
    TnAUBMitarbeiter = 118,
    [Description("Teilnehmer->Jobnetzwerk|Jobnetzwerk")]
    TnJobnetzwerk = 109,
    /// <summary>
    /// The '/' here sits inside one path segment, as in several later entries, while '-&gt;' still
    /// separates the levels.
    /// </summary>
    [Description("Teilnehmer->Teilnehmerprofil/Teilnehmerprofil|Teilnehmerprofil")]
    TnProfil = 110,
    [Description("Teilnehmer->Einstufungstest/Kursanmeldung|Anmeldedaten für Integrationskurse")]
    TnBamfAnmeldedaten = 112,
    [Description("Teilnehmer->Stammdatenübersicht|Stammdatenübersicht")]
    Teilnehmerübersicht = 119,
    /// <summary>
    /// 119 and 120 share the title 'Stammdatenübersicht' and differ only in the first path segment.
    /// </summary>
    [Description("Mitarbeiter->Stammdatenübersicht|Stammdatenübersicht")]
    Mitarbeiterübersicht = 120,
    /// <summary>
    /// 121 is the highest code of the 1xx block.
    /// </summary>
    [Description("Teilnehmer->Ressourcenzuweisung|Ressourcenzuweisung")]
    TnRessourcenZuweisung = 121,
    //-----Qualifizierung/Betreuung
    [Description("Qualifizierung->Berufsorientierung|Berufsorientierung")]
    TnBerufsorientierung = 201,
    /// <summary>
    /// The 2xx block runs 201–233 with no gaps and in declaration order.
    /// </summary>
    [Description("Qualifizierung->Verlaufs-/Erfolgskontrolle|Verlaufs- und Erfolgskontrolle")]
    TnVerlaufsErfolgskontrolle = 202,
    [Description("Qualifizierung->Ausbildungsdokumentation|Ausbildungsdokumentation")]
    TnAusbildungsdokumentation = 203,
    [Description("Qualifizierung->Gesprächsnotizen|Gesprächsnotizen")]
    TnGesprächsnotizen = 204,
    [Description("Qualifizierung->Notizen|Notizen")]
    TnNotizen = 205,
    [Description("Qualifizierung->Psychologische Betreuung|Psychologische Betreuung")]
    TnPsychologischeBetreuung = 206,
    [Description("Qualifizierung->Sozialpädagogische Betreuung|Sozialpädagogische Betreuung")]
    TnSozpädbetreuung = 207,
    [Description("Qualifizierung->Therapeutische Betreuung|Therapeutische Betreuung")]
    TnTherapeutischeBetreuung = 208,
    [Description("Qualifizierung->Ziele und Kompetenzen->Zielvereinbarung|Zielvereinbarung")]
    TnZielvereinbarung = 209,
    [Description("Qualifizierung->Sozialanalyse|Sozialanalyse")]
    TnSozialanalyse = 210,
    /// <summary>
    /// 211–214 share the title 'Stärken- und Schwächenanalyse'; only the last path segment
    /// (Formularwerte, Formulartexte, Gesamtwerte, Gesamttexte) distinguishes the four.
    /// </summary>
    [Description("Qualifizierung->Stärken-/Schwächenanalyse->Formularwerte|Stärken- und Schwächenanalyse")]
    TnProfilingFormularWerte = 211,
    [Description("Qualifizierung->Stärken-/Schwächenanalyse->Formulartexte|Stärken- und Schwächenanalyse")]
    TnProfilingFormulartexte = 212,
    [Description("Qualifizierung->Stärken-/Schwächenanalyse->Gesamtwerte|Stärken- und Schwächenanalyse")]
    TnProfilingWerte = 213,
    [Description("Qualifizierung->Stärken-/Schwächenanalyse->Gesamttexte|Stärken- und Schwächenanalyse")]
    TnProfilingTexte = 214,
    [Description("Qualifizierung->Maßnahmeplanung|Maßnahmeplanung")]
    TnMaßnahmeplanung = 215,
    [Description("Qualifizierung->Testergebnisse|Testergebnisse")]
    TnTestergebnisse = 216,
    [Description("Qualifizierung->Praktika|Praktika")]
    TnPraktika = 217,
    [Description("Qualifizierung->Geplante Unterrichte|Geplante Unterrichte")]
    TnGeplanteUnterrichte = 218,
    [Description("Qualifizierung->Durchgeführte Unterrichte|Durchgeführte Unterrichte")]
    TnDurchgeführteUnterrichte = 219,
    [Description("Qualifizierung->Ergebnisse|Maßnahmeergebnis")]
    TnErgebnisse = 220,
    /// <summary>
    /// 217 and 221 have the same path 'Qualifizierung-&gt;Praktika' and differ only in the title,
    /// 'Praktika' versus 'Praktikum'.
    /// </summary>
    [Description("Qualifizierung->Praktika|Praktikum")]
    TnPraktikum = 221,
    [Description("Qualifizierung->Feinziele|Vereinbarung eines Feinziels")]
    TnFeinziele = 222,
    [Description("Qualifizierung->Übersichten->Kategorienübersicht|Kategorienübersicht")]
    TnKategorienOverview = 223,
    [Description("Qualifizierung->Übersichten->Handlungsbedarfübersicht|Handlungsbedarfübersicht")]
    TnHandlungsbedarfOverview = 224,
    [Description("Qualifizierung->Bausteine und Abschnitte|Bausteinübersicht")]
    TnBausteine = 225,
    [Description("Qualifizierung->Vita-Check|Vita-/Checkliste")]
    TnVitaCheck = 226,
    /// <summary>
    /// Bericht and BerichteUebersicht lack the Tn prefix used around them but belong to the 2xx
    /// block by value.
    /// </summary>
    [Description("Qualifizierung->Bericht|Bericht")]
    Bericht = 227,
    [Description("Qualifizierung->Berichte|Berichtübersicht")]
    BerichteUebersicht = 228,
    [Description("Qualifizierung->Berichtsheft|Berichtsheft")]
    TnBerichtsheft = 229,
    [Description("Qualifizierung->Doku-Logbuch|Dokumentationslogbuch")]
    TnEinträgeÜbersicht = 230,
    [Description("Qualifizierung->Übersichten->Qualifizierungslogbuch|Qualifizierungslogbuch")]
    TnÄnderungenÜbersicht = 231,
    [Description("Qualifizierung->Leistungen|Leistungen")]
    TnLeistungen = 232,
    /// <summary>
    /// 231 and 233 share the title 'Qualifizierungslogbuch'. The path of 233 starts with 'Auftrag',
    /// although its value lies in the 2xx block.
    /// </summary>
    [Description("Auftrag->Qualifizierungslogbuch|Qualifizierungslogbuch")]
    Qualifizierungslogbuch = 233,
    //-----Medizinische Daten
    [Description("Teilnehmer->Notfallinfo|Notfallinformationen")]
    TnNotfallinfo = 301,
    /// <summary>
    /// These medical entries share the 'Teilnehmer' path root with the 1xx block and are set apart
    /// only by their 3xx values.
    /// </summary>
    [Description("Teilnehmer->Personalbogen|Personalbogen")]
    TnPersonalbogen = 302,
    [Description("Teilnehmer->Medikationsblatt|Medikationsblatt")]
    TnMedikationsblatt = 303,
    [Description("Teilnehmer->Medizinische Stammdaten|Medizinische Stammdaten")]
    TnMediStammdaten = 304,
    /// <summary>
    /// 305 has the same title 'Medikationsblatt' as 303, under a different last path segment.
    /// </summary>
    [Description("Teilnehmer->Medikation|Medikationsblatt")]
    TnMedikation = 305,

    //-----Organisation
    [Description("Organisation->Stammdaten (Mandant)|Mandantenstammdaten")]
    VStammdaten = 401,
    /// <summary>
    /// The 4xx block runs 401–424 in order across the Organisation, Adressen and Ausschreibungen
    /// section comments; those comments don't restart the numbering.
    /// </summary>
    [Description("Organisation->Mitarbeiter->Liste|Personalliste")]
    VPersonalliste = 402,
    [Description("Organisation->Mitarbeiter->Stammblatt|Personalstammblatt")]
    VPersonalstammblatt = 403,
    [Description("Organisation->Debitoren->Liste|Debitorenliste")]
    VDebitorenliste = 404,
    [Description("Organisation->Debitoren->Stammblatt|Debitorenstammblatt")]
    VDebitorenstammblatt = 405,
    [Description("Organisation->Teilnehmer->Liste|Teilnehmerliste")]
    VTeilnehmerListe = 406,
    [Description("Organisation->Teilnehmer->Stammblatt|Teilnehmerstammblatt")]
    VTeilnehmerStammblatt = 407,
    //-----Adressen
    [Description("Organisation->Adressen->Liste|Kontaktliste")]
    VAdressenListe = 408,
    [Description("Organisation->Adressen->Stammblatt|Kontaktstammdaten")]
    VAdressenStammblatt = 409,
    //-----Ausschreibungen
    [Description("Organisation->Ausschreibungen->Liste|Ausschreibungen")]
    VAusschreibungenListe = 410,
    [Description("Organisation->Ausschreibungen->Stammblatt|Ausschreibung")]
    VAusschreibungenStammblatt = 411,
    [Description("Organisation->Angebote->Liste|Angebote")]
    VAngeboteListe = 412,
    [Description("Organisation->Angebote->Stammblatt|Angebot")]
    VAngeboteStammblatt = 413,
    [Description("Organisation->Aufträge->Liste|Aufträge/Maßnahmen")]
    VAufträgeListe = 414,
    [Description("Organisation->Aufträge->Stammblatt|Auftrag/Maßnahme")]
    VAufträgeStammblatt = 415,
    [Description("Organisation->Produkte->Liste|Produkte")]
    VProdukteListe = 416,
    [Description("Organisation->Produkte->Stammblatt|Produkt")]
    VProdukteStammblatt = 417,
    /// <summary>
    /// 418–420 extend the order sheet path with a fourth segment, one level deeper than the 414 and
    /// 415 entries.
    /// </summary>
    [Description("Organisation->Aufträge->Stammblatt->Kursbeginn melden|Kursbeginnmeldung")]
    VAufträgeBamfKursbeginn = 418,
    [Description("Organisation->Aufträge->Stammblatt->Kurs konfigurieren|Integrationskurskonfiguration")]
    VAufträgeBamfKurskonfigurieren = 419,
    [Description("Organisation->Aufträge->Stammblatt->AGH-Monatsabrechnung|AGH-Monatsabrechnung")]
    VAufträgeAGHAbrechnung = 420,
    /// <summary>
    /// Its Description gives 'Organisationsstruktur' as both the last path segment and the title.
    /// </summary>
    [Description("Organisation->Organisationsstruktur|Organisationsstruktur")]
    Screenshot = 421,
    [Description("Organisation->Aufträge->Ressourcen|Ressourcenreservierung")]
    VAuftragRessourcen = 422,
    [Description("Organisation->Ressourcen|Ressourcen")]
    VRessourcen = 423,
    [Description("Organisation->Aufträge->TN-Akquise|TN-Akquise")]
    VAkquise = 424,
    //-----Eigenorganisation
    [Description("Eigenorganisation->Termine|Termine")]
    EOTermine = 501,
    [Description("Eigenorganisation->Aufgaben|Aufgaben")]
    EOAufgaben = 502,
    //-----Bibliothek
    [Description("Dokumente->Dateiliste|Dateien")]
    LibDateiliste = 601,
    /// <summary>
    /// Both 6xx entries use the path root 'Dokumente', while the section comment above them reads
    /// Bibliothek.
    /// </summary>
    [Description("Dokumente->Übersicht|Dokumentenübersicht")]
    LibUebersicht = 602,
    //-----Finanzen
    [Description("Finanzen->Buchungsliste|Buchungsliste")]
    BBuchungsliste = 701,
    /// <summary>
    /// The 7xx block runs 701–720 in declaration order.
    /// </summary>
    [Description("Finanzen->GeldTransferliste|GeldTransferliste")]
    BTransferListe = 702,
    [Description("Finanzen->Leistungsfaktoren|Leistungsfaktoren")]
    BLeistungsfaktoren = 703,
    [Description("Finanzen->Leistungsfaktor|Leistungsfaktor")]
    BLeistungsfaktor = 704,
    [Description("Finanzen->Konten und Kostenstellen|Kontenplan")]
    BKonten = 705,
    /// <summary>
    /// 705 and 706 share the path 'Finanzen-&gt;Konten und Kostenstellen' and differ only in title.
    /// </summary>
    [Description("Finanzen->Konten und Kostenstellen|Kostenstellen")]
    BKostenstellen = 706,
    [Description("Finanzen->Buchungen|Buchungen")]
    BBuchungen = 707,
    [Description("Finanzen->Ertragsvorschau|Ertragsvorschau")]
    BErtragsvorschau = 708,
    [Description("Finanzen->Fakturierung|Rechnungsübersicht")]
    BRechnungsübersicht = 709,
    /// <summary>
    /// 709 and 710 share the path 'Finanzen-&gt;Fakturierung' and differ only in title.
    /// </summary>
    [Description("Finanzen->Fakturierung|Rechnung")]
    BRechnung = 710,
    [Description("Finanzen->Rechnungsausgang|Rechnungsausgang")]
    BRechnungsAusgang = 711,
    [Description("Finanzen->Buchungen|Buchungskonto")]
    BBuchungskonto = 712,
    /// <summary>
    /// 707, 712 and 713 all use the path 'Finanzen-&gt;Buchungen', with the titles Buchungen,
    /// Buchungskonto and Primanota.
    /// </summary>
    [Description("Finanzen->Buchungen|Primanota")]
    BPrimanota = 713,
    [Description("Finanzen->Offene Posten|Offene Posten")]
    BOffenePosten = 714,
    [Description("Finanzen->Rechnung->QL-Tn-Liste|QL-Tn-Liste")]
    BRechnungTnListe = 715,
    [Description("Finanzen->Kontomanager->Kontoauszug|Kontoauszug drucken")]
    BKontomanager = 716,
    [Description("Finanzen->Kontomanager->Kontoumsätze|Umsatzliste drucken")]
    BKontomanagerUmsatzliste = 717,
    [Description("Finanzen->Reisekosten|Reisekostenlisten")]
    BReisekostenlisten = 718,
    [Description("Finanzen->Reisekosten->Reisekostenlisten|Reisekostenliste")]
    BReisekostenliste = 719,
    /// <summary>
    /// 718–720 form a chain under 'Finanzen-&gt;Reisekosten', each one path segment deeper than the
    /// one before.
    /// </summary>
    [Description("Finanzen->Reisekosten->Reisekostenlisten->Reisekosten|Reisekosten")]
    BReisekosten = 720,
    //-----Kursverwaltung
    [Description("Daten und Listen->Anwesenheitsliste|Anwesenheitsliste")]
    DLAnwesenheitsliste = 801,
    /// <summary>
    /// The 8xx block runs 801–819 in order; the ABH section comments below sit inside it without
    /// breaking the sequence.
    /// </summary>
    [Description("Daten und Listen->Anwesenheiten|Anwesenheiten")]
    DLAnwesenheitslisteTn = 802,
    [Description("Daten und Listen->Teilnehmerliste|Teilnehmerliste")]
    DLTeilnehmerliste = 803,
    [Description("Daten und Listen->Ablaufpläne|Ablaufpläne")]
    DLLehrpläne = 804,
    [Description("Daten und Listen->Ablaufpläne->Ablaufplaninhalte|Ablaufplan")]
    DLLehrplaninhalt = 805,
    [Description("Daten und Listen->Praktikaliste|Praktikaliste")]
    DLPraktikaliste = 806,
    [Description("Daten und Listen->Gruppenverwaltung|Gruppenverwaltung")]
    DLGruppenverwaltung = 807,
    [Description("Daten und Listen->Statistische Auswertungen|Statistik")]
    DLstatistik = 808,
    [Description("Daten und Listen->Verlaufsbeobachtung BvB|Verlaufsbeobachtung BvB")]
    DLverlaufsbeobachtung = 809,

    //--- ABH
    [Description("Daten und Listen->Verlaufsbeobachtung abH|Verlaufsbeobachtung abH")]
    DLverlaufsbeobachtungabH = 810,

    //--- ABH Allgemein
    [Description("Daten und Listen->Verlaufsbeobachtung|Verlaufsbeobachtung")]
    DLverlaufsbeobachtungallgemein = 811,

    [Description("Daten und Listen->Teilnehmerzahlen|Teilnehmerzahlen")]
    DLTeilnehmerzahlen = 812,
    [Description("Daten und Listen->Kurse und Unterrichte|Kurse und Unterrichte")]
    DLKurseUnterrichte = 813,
    /// <summary>
    /// 813 and 814 share a path and differ only in title.
    /// </summary>
    [Description("Daten und Listen->Kurse und Unterrichte|Kursübersicht")]
    DLKurseUnterrichteÜbersicht = 814,
    /// <summary>
    /// The path names two lists joined by '/', but the title names only the first.
    /// </summary>
    [Description("Daten und Listen->Maßnahmeeinstiegsliste/Maßnahmeausstiegsliste|Maßnahmeeinstiegsliste")]
    DLMassnahmeEinAusstiegsliste = 815,
    [Description("Daten und Listen->Gruppenverwaltung->Bearbeiten|Gruppeneinstellungen")]
    DLGruppeneinstellungen = 816,
    [Description("Daten und Listen->Zeiterfassung|Zeiterfassung")]
    DLZeiterfassungÜbersicht = 817, // Zeiterfassung des Teilnehmers
    /// <summary>
    /// 817 and 818 share the path 'Daten und Listen-&gt;Zeiterfassung' and differ only in title.
    /// </summary>
    [Description("Daten und Listen->Zeiterfassung|Zeiterfassung Monatsauswertung")]
    DLZeiterfassungMonatsübersicht = 818,
    /// <summary>
    /// 819 reuses the path of 802, 'Daten und Listen-&gt;Anwesenheiten', with the title
    /// 'Fehlzeiten'.
    /// </summary>
    [Description("Daten und Listen->Anwesenheiten|Fehlzeiten")]
    DLFehlzeitenTn = 819, //Übersicht Fehlzeiten Teilnehmer
    //-----Startseite
    [Description("Startseite->Teilnehmerinfos|Informationen zum Teilnehmer")]
    Startseite = 902,
    /// <summary>
    /// The 9xx block holds just 902 and 903.
    /// </summary>
    [Description("Startseite->Mitarbeiterinfos|Informationen zum Mitarbeiter")]
    StartseiteMitarbeiter = 903,
    //-----Meldung
    [Description("Allgemein->Meldungsdruck|Nachricht von Priletra.life")]
    Meldung = 1000,
    //-----Allgemein
    [Description("Allgemein->Platzhalter|Platzhalterliste")]
    Platzhalterliste = 1001,
    [Description("Allgemein->Bestandsmanager|Löschprotokoll")]
    TnReceiptList = 1002,
    /// <summary>
    /// LuV's path starts with 'Qualifizierung' although 1100 lies outside the 2xx block, so from
    /// 1000 upward the area can't be read from the number.
    /// </summary>
    [Description("Qualifizierung->Ziele und Kompetenzen->Beurteilung|Beurteilung")]
    LuV = 1100,
    [Description("Teilnehmer->Kommunikation->Postfach|Nachricht")]
    MessageEmaw = 1200,
    [Description("Teilnehmer->Kommunikation->EMAW-Ablauf|EMAW-Ablauf")]
    EmawAblauf = 1201,
    [Description("Teilnehmer->BAMF InGe-Online|BAMF-Transaktionen")]
    TnBamfTransaktionen = 1301,
    /// <summary>
    /// The path part here is a single segment with no '-&gt;', so code that expects at least two
    /// levels gets only one.
    /// </summary>
    [Description("LBR-Datenübermittlung|LBR-Transaktionen")]
    LbrTransaktionen = 1302,
    [Description("Teilnehmer->Formulare->Formularvorlagen|FormularvorlagenIntern")]
    FormularvorlagenIntern = 1400,
    /// <summary>
    /// 1400 and 1401 share the path 'Teilnehmer-&gt;Formulare-&gt;Formularvorlagen'; their titles
    /// differ only by the suffix 'Intern'.
    /// </summary>
    [Description("Teilnehmer->Formulare->Formularvorlagen|Formularvorlagen")]
    Formularvorlagen = 1401,

    /**----Prüfung und Vertrag---*/
    [Description("Verträge->Vertragsverwaltung->Lizenzverträge|Vertrag")]
    VSVertrag = 2001,
    /// <summary>
    /// Contract entries run 2001–2004. Later groups start on round hundreds: 2100, 2200, 2300 and
    /// 2400.
    /// </summary>
    [Description("Verträge->Vertragsverwaltung->Aktivierungen|Aktivierungen")]
    VSAktivierungsnummern = 2002,
    [Description("Verträge->Support->Vorgänge|Vorgang")]
    VSVorgang = 2003,
    /// <summary>
    /// 2004 shares the path of 2001 and differs by title only.
    /// </summary>
    [Description("Verträge->Vertragsverwaltung->Lizenzverträge|Vertragsänderung")]
    VSVertragÄnderung = 2004,

    [Description("Verträge->EMAW-Server->Bestandsliste|Bestandsliste")]
    VSBestandsliste = 2100,

    /**----Vereinsmanagement---*/
    [Description("CLUB->Mitgliedschaften|Mitgliedschaften")]
    VereinMitgliedschaften = 2200,
    [Description("CLUB->Mitgliedsbeiträge|Mitgliedsbeiträge")]
    VereinMitgliedsbeiträge = 2201,
    [Description("CLUB->Funktionen|Funktionen")]
    VereinFunktionen = 2202,

    /**----VELNONIX---*/
    [Description("VELNONIX->Codes|Code-Etiketten")]
    VelnoNixCodeLabels = 2300,
    /// <summary>
    /// 2300 and 2301 share the path 'VELNONIX-&gt;Codes' and differ only in title.
    /// </summary>
    [Description("VELNONIX->Codes|VelnoNix-User")]
    VelnoNixUserList = 2301,

    /**----Individueller Bereich---*/
    [Description("Intern|Individueller Programmbereich")]
    CustomPageFormLayout = 2400,
    /// <summary>
    /// 2400 and 2401 carry identical Description text, so the text can't tell them apart; only the
    /// value or the member name can.
    /// </summary>
    [Description("Intern|Individueller Programmbereich")]
    CustomPageTableLayout = 2401
}
