/*
 * Enumerates the printable documents of the program's pages as fixed integer codes. Most members
 * carry a DescriptionAttribute whose text is a menu path, with arrows between the levels, then a
 * pipe, then the document title. Values are grouped by program area in blocks of one hundred, so
 * the hundreds part of a code places it: 101 to 127 hold the Teilnehmer, Mitarbeiter and Person
 * pages, 201 to 233 Qualifizierung and 701 to 720 Finanzen. The members from 2402 onward have no
 * description. The zero member is what an unset variable of this type holds.
 */
using Raldero.Types.Attributes;
using System;
using System.ComponentModel;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// A plain enum without [Flags], so each value is one code and not a set of bits. Combining
    /// codes gives a different document: 101 | 102 evaluates to 103, which is TnStammdatenFälle,
    /// not a pair of documents. Declaration order carries no meaning, which is why PersonMerkmale =
    /// 125 can come before TnStammdatenAnsprechpartner = 113. Any int can be cast to this type. For
    /// example, (PrintDocument)231 is a legal value, but Enum.IsDefined returns false for it
    /// because 231 is skipped between TnEinträgeÜbersicht = 230 and TnLeistungen = 232.
    /// </summary>
    public enum PrintDocument
    {
        /// <summary>
        /// Teilnehmer→Stammdaten|Teilnehmerstammdaten
        /// </summary>
        [Description("Teilnehmer→Stammdaten|Teilnehmerstammdaten")]
        TnStammdaten = 101,
        /// <summary>
        /// Mitarbeiter→Stammdaten|Mitarbeiterstammdaten
        /// </summary>
        [Description("Mitarbeiter→Stammdaten|Mitarbeiterstammdaten")]
        TnStammdatenMitarbeiter = 111,
        /// <summary>
        /// Person→Stammdaten→Merkmale|Merkmale
        /// </summary>
        [Description("Person→Stammdaten→Merkmale|Merkmale")]
        PersonMerkmale = 125,
        /// <summary>
        /// Daten und Listen → Kontakte → Ansprechpartner|Ansprechpartnerdaten
        /// </summary>
        [Description("Daten und Listen → Kontakte → Ansprechpartner|Ansprechpartnerdaten")]
        TnStammdatenAnsprechpartner = 113,
        /// <summary>
        /// Teilnehmer→Weitere Informationen|Teilnehmer-Zusatzinfos
        /// </summary>
        [Description("Teilnehmer→Weitere Informationen|Teilnehmer-Zusatzinfos")]
        TnWeitereInfos = 102,
        /// <summary>
        /// Fall→Stammdaten|Fallstammdaten
        /// </summary>
        [Description("Fall→Stammdaten|Fallstammdaten")]
        TnStammdatenFälle = 103,
        /// <summary>
        /// Teilnehmer→Schule und Beruf|Schule und Beruf
        /// </summary>
        [Description("Teilnehmer→Schule und Beruf|Schule und Beruf")]
        TnAusbildung = 104,
        /// <summary>
        /// Teilnehmer→Zeugnisse|Zeugnisse
        /// </summary>
        [Description("Teilnehmer→Zeugnisse|Zeugnisse")]
        TnZeugnisse = 105,
        /// <summary>
        /// Teilnehmer→Teilnahmeverlauf|Teilnahmeverlauf
        /// </summary>
        [Description("Teilnehmer→Teilnahmeverlauf|Teilnahmeverlauf")]
        [Obsolete]
        TnMassnahmen = 106,
        /// <summary>
        /// Teilnehmer→Teilnahme|Teilnahme
        /// </summary>
        [Description("Teilnehmer→Teilnahme|Teilnahme")]
        Teilnahme = 122,
        /// <summary>
        /// Teilnehmer→Teilnahme→Übersicht|Teilnahmeverlauf
        /// </summary>
        [Description("Teilnehmer→Teilnahme→Übersicht|Teilnahmeverlauf")]
        Teilnahmen = 123,
        /// <summary>
        /// Teilnehmer→Teilnahme→Urlaub|Teilnahme
        /// </summary>
        [Description("Teilnehmer→Teilnahme→Urlaub|Teilnahme")]
        Urlaub = 124,
        /// <summary>
        /// Teilnehmer→Teilnahme→Merkmale|Merkmale
        /// </summary>
        [Description("Teilnehmer→Teilnahme→Merkmale|Merkmale")]
        TnMerkmale = 126,
        /// <summary>
        /// Teilnehmer→Teilnahme→Zuständigkeiten|Zuständigkeiten
        /// </summary>
        [Description("Teilnehmer→Teilnahme→Zuständigkeiten|Zuständigkeiten")]
        TnZuständigkeiten = 127,
        /// <summary>
        /// Mitarbeiter→Arbeitsverhältnis|Arbeitsverhältnis
        /// </summary>
        [Description("Mitarbeiter→Arbeitsverhältnis|Arbeitsverhältnis")]
        Arbeitsverhaeltnis = 114,
        /// <summary>
        /// Teilnehmer→Gruppenzuordnung|Gruppenzuordnung
        /// </summary>
        [Description("Teilnehmer→Gruppenzuordnung|Gruppenzuordnung")]
        TnGruppenzuordnung = 107,
        /// <summary>
        /// Teilnehmer→AU-Bescheinigungen|AU-Bescheinigungen
        /// </summary>
        [Description("Teilnehmer→AU-Bescheinigungen|AU-Bescheinigungen")]
        TnAUB = 108,
        /// <summary>
        /// Mitarbeiter→AU-Bescheinigungen|AU-Bescheinigungen
        /// </summary>
        [Description("Mitarbeiter→AU-Bescheinigungen|AU-Bescheinigungen")]
        TnAUBMitarbeiter = 118,
        /// <summary>
        /// Teilnehmer→Jobportal|Jobportal
        /// </summary>
        [Description("Teilnehmer→Jobportal|Jobportal")]
        TnJobnetzwerk = 109,
        /// <summary>
        /// Teilnehmer→Bewerberprofil|Bewerberprofil
        /// </summary>
        [Description("Teilnehmer→Bewerberprofil|Bewerberprofil")]
        TnProfil = 110,
        /// <summary>
        /// Teilnehmer→Einstufungstest/Kursanmeldung|Anmeldedaten für Integrationskurse
        /// </summary>
        [Description("Teilnehmer→Einstufungstest/Kursanmeldung|Anmeldedaten für Integrationskurse")]
        TnBamfAnmeldedaten = 112,
        /// <summary>
        /// Teilnehmer→Stammdatenübersicht|Stammdatenübersicht
        /// </summary>
        [Description("Teilnehmer→Stammdatenübersicht|Stammdatenübersicht")]
        Teilnehmerübersicht = 119,
        /// <summary>
        /// Mitarbeiter→Stammdatenübersicht|Stammdatenübersicht
        /// </summary>
        [Description("Mitarbeiter→Stammdatenübersicht|Stammdatenübersicht")]
        Mitarbeiterübersicht = 120,
        /// <summary>
        /// Teilnehmer→Ressourcenzuweisung|Ressourcenzuweisung
        /// </summary>
        [Description("Teilnehmer→Ressourcenzuweisung|Ressourcenzuweisung")]
        TnRessourcenZuweisung = 121,

        // QUALIFIZIERUNG

        /// <summary>
        /// Qualifizierung→Berufsorientierung|Berufsorientierung
        /// </summary>
        [Description("Qualifizierung→Berufsorientierung|Berufsorientierung")]
        TnBerufsorientierung = 201,
        /// <summary>
        /// Qualifizierung→Verlaufs-/Erfolgskontrolle|Verlaufs- und Erfolgskontrolle
        /// </summary>
        [Description("Qualifizierung→Verlaufs-/Erfolgskontrolle|Verlaufs- und Erfolgskontrolle")]
        TnVerlaufsErfolgskontrolle = 202,
        /// <summary>
        /// Qualifizierung→Ausbildungsdokumentation|Ausbildungsdokumentation
        /// </summary>
        [Description("Qualifizierung→Ausbildungsdokumentation|Ausbildungsdokumentation")]
        TnAusbildungsdokumentation = 203,
        /// <summary>
        /// Qualifizierung→Gesprächsnotizen|Gesprächsnotizen
        /// </summary>
        [Description("Qualifizierung→Gesprächsnotizen|Gesprächsnotizen")]
        TnGesprächsnotizen = 204,
        /// <summary>
        /// Qualifizierung→Notizen|Notizen
        /// </summary>
        [Description("Qualifizierung→Notizen|Notizen")]
        TnNotizen = 205,
        /// <summary>
        /// Qualifizierung→Psychologische Betreuung|Psychologische Betreuung
        /// </summary>
        [Description("Qualifizierung→Psychologische Betreuung|Psychologische Betreuung")]
        TnPsychologischeBetreuung = 206,
        /// <summary>
        /// Qualifizierung→Sozialpädagogische Betreuung|Sozialpädagogische Betreuung
        /// </summary>
        [Description("Qualifizierung→Sozialpädagogische Betreuung|Sozialpädagogische Betreuung")]
        TnSozpädbetreuung = 207,
        /// <summary>
        /// Qualifizierung→Therapeutische Betreuung|Therapeutische Betreuung
        /// </summary>
        [Description("Qualifizierung→Therapeutische Betreuung|Therapeutische Betreuung")]
        TnTherapeutischeBetreuung = 208,
        /// <summary>
        /// Qualifizierung→Ziele und Kompetenzen→Zielvereinbarung|Zielvereinbarung
        /// </summary>
        [Description("Qualifizierung→Ziele und Kompetenzen→Zielvereinbarung|Zielvereinbarung")]
        TnZielvereinbarung = 209,
        /// <summary>
        /// Qualifizierung→Sozialanalyse|Sozialanalyse
        /// </summary>
        [Description("Qualifizierung→Sozialanalyse|Sozialanalyse")]
        TnSozialanalyse = 210,
        /// <summary>
        /// Qualifizierung→Stärken-/Schwächenanalyse→Formularwerte|Stärken- und Schwächenanalyse
        /// </summary>
        [Description("Qualifizierung→Stärken-/Schwächenanalyse→Formularwerte|Stärken- und Schwächenanalyse")]
        TnProfilingFormularWerte = 211,
        /// <summary>
        /// Qualifizierung→Stärken-/Schwächenanalyse→Formulartexte|Stärken- und Schwächenanalyse
        /// </summary>
        [Description("Qualifizierung→Stärken-/Schwächenanalyse→Formulartexte|Stärken- und Schwächenanalyse")]
        TnProfilingFormulartexte = 212,
        /// <summary>
        /// Qualifizierung→Stärken-/Schwächenanalyse→Durchschnitt|Stärken- und Schwächenanalyse
        /// </summary>
        [Description("Qualifizierung→Stärken-/Schwächenanalyse→Durchschnitt|Stärken- und Schwächenanalyse")]
        TnProfilingWerte = 213,
        /// <summary>
        /// Qualifizierung→Stärken-/Schwächenanalyse→Gesamttexte|Stärken- und Schwächenanalyse
        /// </summary>
        [Description("Qualifizierung→Stärken-/Schwächenanalyse→Gesamttexte|Stärken- und Schwächenanalyse")]
        TnProfilingTexte = 214,
        /// <summary>
        /// Qualifizierung→Ablaufplanung / Ziele|Ablaufplanung / Ziele
        /// </summary>
        [Description("Qualifizierung→Ablaufplanung / Ziele|Ablaufplanung / Ziele")]
        TnMaßnahmeplanung = 215,
        /// <summary>
        /// Qualifizierung→Testergebnisse|Testergebnisse
        /// </summary>
        [Description("Qualifizierung→Testergebnisse|Testergebnisse")]
        TnTestergebnisse = 216,
        /// <summary>
        /// Qualifizierung→Praktische Tätigkeiten|Praktische Tätigkeiten
        /// </summary>
        [Description("Qualifizierung→Praktische Tätigkeiten|Praktische Tätigkeiten")]
        TnPraktika = 217,
        /// <summary>
        /// Qualifizierung→Geplante Unterrichte|Geplante Unterrichte
        /// </summary>
        [Description("Qualifizierung→Geplante Unterrichte|Geplante Unterrichte")]
        TnGeplanteUnterrichte = 218,
        /// <summary>
        /// Qualifizierung→Durchgeführte Unterrichte|Durchgeführte Unterrichte
        /// </summary>
        [Description("Qualifizierung→Durchgeführte Unterrichte|Durchgeführte Unterrichte")]
        TnDurchgeführteUnterrichte = 219,
        /// <summary>
        /// Qualifizierung→Ergebnisse|Maßnahmeergebnis
        /// </summary>
        [Description("Qualifizierung→Ergebnisse|Maßnahmeergebnis")]
        TnErgebnisse = 220,
        /// <summary>
        /// Qualifizierung→Praktische Tätigkeiten|Praktische Tätigkeit
        /// </summary>
        [Description("Qualifizierung→Praktische Tätigkeiten|Praktische Tätigkeit")]
        TnPraktikum = 221,
        /// <summary>
        /// Qualifizierung→Feinziele|Vereinbarung eines Feinziels
        /// </summary>
        [Description("Qualifizierung→Feinziele|Vereinbarung eines Feinziels")]
        TnFeinziele = 222,
        /// <summary>
        /// Qualifizierung→Übersichten→Kategorienübersicht|Kategorienübersicht
        /// </summary>
        [Description("Qualifizierung→Übersichten→Kategorienübersicht|Kategorienübersicht")]
        TnKategorienOverview = 223,
        /// <summary>
        /// Qualifizierung→Übersichten→Handlungsbedarfe|Handlungsbedarfe
        /// </summary>
        [Description("Qualifizierung→Übersichten→Handlungsbedarfe|Handlungsbedarfe")]
        TnHandlungsbedarfOverview = 224,
        /// <summary>
        /// Qualifizierung→Bausteine und Abschnitte|Bausteinübersicht
        /// </summary>
        [Description("Qualifizierung→Bausteine und Abschnitte|Bausteinübersicht")]
        TnBausteine = 225,
        /// <summary>
        /// Qualifizierung→Vita-Check|Vita-/Checkliste
        /// </summary>
        [Description("Qualifizierung→Vita-Check|Vita-/Checkliste")]
        TnVitaCheck = 226,
        /// <summary>
        /// Qualifizierung→Bericht|Bericht
        /// </summary>
        [Description("Qualifizierung→Bericht|Bericht")]
        Bericht = 227,
        /// <summary>
        /// Qualifizierung→Berichte|Berichtübersicht
        /// </summary>
        [Description("Qualifizierung→Berichte|Berichtübersicht")]
        BerichteUebersicht = 228,
        /// <summary>
        /// Qualifizierung→Berichtsheft|Berichtsheft
        /// </summary>
        [Description("Qualifizierung→Berichtsheft|Berichtsheft")]
        TnBerichtsheft = 229,
        /// <summary>
        /// Qualifizierung→Doku-Logbuch|Dokumentationslogbuch
        /// </summary>
        [Description("Qualifizierung→Doku-Logbuch|Dokumentationslogbuch")]
        TnEinträgeÜbersicht = 230,
        /// <summary>
        /// Qualifizierung→Leistungen|Leistungen
        /// </summary>
        [Description("Qualifizierung→Leistungen|Leistungen")]
        TnLeistungen = 232,
        /// <summary>
        /// Qualifizierung→Übersichten→Qualifizierungslogbuch|Qualifizierungslogbuch
        /// </summary>
        [Description("Qualifizierung→Übersichten→Qualifizierungslogbuch|Qualifizierungslogbuch")]
        Qualifizierungslogbuch = 233,

        // GESUNDHEIT

        /// <summary>
        /// Teilnehmer→Notfallinfo|Notfallinformationen
        /// </summary>
        [Description("Teilnehmer→Notfallinfo|Notfallinformationen")]
        TnNotfallinfo = 301,
        /// <summary>
        /// Teilnehmer→Personalbogen|Personalbogen
        /// </summary>
        [Description("Teilnehmer→Personalbogen|Personalbogen")]
        TnPersonalbogen = 302,
        /// <summary>
        /// Teilnehmer→Medikationsblatt|Medikationsblatt
        /// </summary>
        [Description("Teilnehmer→Medikationsblatt|Medikationsblatt")]
        TnMedikationsblatt = 303,
        /// <summary>
        /// Teilnehmer→Medizinische Stammdaten|Medizinische Stammdaten
        /// </summary>
        [Description("Teilnehmer→Medizinische Stammdaten|Medizinische Stammdaten")]
        TnMediStammdaten = 304,
        /// <summary>
        /// Teilnehmer→Medikation|Medikationsblatt
        /// </summary>
        [Description("Teilnehmer→Medikation|Medikationsblatt")]
        TnMedikation = 305,
        /// <summary>
        /// Qualifizierung→Ergebnisse|Maßnahmeergebnis
        /// </summary>
        [Description("Qualifizierung→Ergebnisse|Maßnahmeergebnis")]
        Ergebnisse = 306,
        /// <summary>
        /// Qualifizierung→Berichte|Berichtsgenerator
        /// </summary>
        [Description("Qualifizierung→Berichte|Berichtsgenerator")]
        ReportGenerator = 307,
        /// <summary>
        /// Qualifizierung→Leistungen|AsA flex - Leistungen
        /// </summary>
        [Description("Qualifizierung→Leistungen|AsA flex - Leistungen")]
        TnLeistungenAsa = 308,
        /// <summary>
        /// Qualifizierung→Leistungen|Leistungen
        /// </summary>        
        [Description("Qualifizierung→Leistungen|Leistungen")]
        TnLeistungenV2 = 309,

        // ORGANISATION

        /// <summary>
        /// Organisation→Stammdaten (Mandant)|Mandantenstammdaten
        /// </summary>
        [Description("Organisation→Stammdaten (Mandant)|Mandantenstammdaten")]
        VStammdaten = 401,
        /// <summary>
        /// Organisation→Mitarbeiter→Liste|Personalliste
        /// </summary>
        [Description("Organisation→Mitarbeiter→Liste|Personalliste")]
        VPersonalliste = 402,
        /// <summary>
        /// Organisation→Mitarbeiter→Stammblatt|Personalstammblatt
        /// </summary>
        [Description("Organisation→Mitarbeiter→Stammblatt|Personalstammblatt")]
        VPersonalstammblatt = 403,
        /// <summary>
        /// Organisation→Debitoren→Liste|Debitorenliste
        /// </summary>
        [Description("Organisation→Debitoren→Liste|Debitorenliste")]
        VDebitorenliste = 404,
        /// <summary>
        /// Organisation→Debitoren→Stammblatt|Debitorenstammblatt
        /// </summary>
        [Description("Organisation→Debitoren→Stammblatt|Debitorenstammblatt")]
        VDebitorenstammblatt = 405,
        /// <summary>
        /// Organisation→Teilnehmer→Liste|Teilnehmerliste
        /// </summary>
        [Description("Organisation→Teilnehmer→Liste|Teilnehmerliste")]
        VTeilnehmerListe = 406,
        /// <summary>
        /// Organisation→Teilnehmer→Stammblatt|Teilnehmerstammblatt
        /// </summary>
        [Description("Organisation→Teilnehmer→Stammblatt|Teilnehmerstammblatt")]
        VTeilnehmerStammblatt = 407,
        /// <summary>
        /// Organisation→Adressen→Liste|Kontaktliste
        /// </summary>
        [Description("Organisation→Adressen→Liste|Kontaktliste")]
        VAdressenListe = 408,
        /// <summary>
        /// Organisation→Adressen→Stammblatt|Kontaktstammdaten
        /// </summary>
        [Description("Organisation→Adressen→Stammblatt|Kontaktstammdaten")]
        VAdressenStammblatt = 409,
        /// <summary>
        /// Organisation→Ausschreibungen→Liste|Ausschreibungen
        /// </summary>
        [Description("Organisation→Ausschreibungen→Liste|Ausschreibungen")]
        VAusschreibungenListe = 410,
        /// <summary>
        /// Organisation→Ausschreibungen→Stammblatt|Ausschreibung
        /// </summary>
        [Description("Organisation→Ausschreibungen→Stammblatt|Ausschreibung")]
        VAusschreibungenStammblatt = 411,
        /// <summary>
        /// Organisation→Angebote→Liste|Angebote
        /// </summary>
        [Description("Organisation→Angebote→Liste|Angebote")]
        VAngeboteListe = 412,
        /// <summary>
        /// Organisation→Angebote→Stammblatt|Angebot
        /// </summary>
        [Description("Organisation→Angebote→Stammblatt|Angebot")]
        VAngeboteStammblatt = 413,
        /// <summary>
        /// Organisation→Aufträge→Liste|Aufträge/Maßnahmen
        /// </summary>
        [Description("Organisation→Aufträge→Liste|Aufträge/Maßnahmen")]
        VAufträgeListe = 414,
        /// <summary>
        /// Organisation→Aufträge→Stammblatt|Auftrag/Maßnahme
        /// </summary>
        [Description("Organisation→Aufträge→Stammblatt|Auftrag/Maßnahme")]
        VAufträgeStammblatt = 415,
        /// <summary>
        /// Organisation→Produkte→Liste|Produkte
        /// </summary>
        [Description("Organisation→Produkte→Liste|Produkte")]
        VProdukteListe = 416,
        /// <summary>
        /// Organisation→Produkte→Stammblatt|Produkt
        /// </summary>
        [Description("Organisation→Produkte→Stammblatt|Produkt")]
        VProdukteStammblatt = 417,
        /// <summary>
        /// Organisation→Aufträge→Stammblatt→Kursbeginn melden|Kursbeginnmeldung
        /// </summary>
        [Description("Organisation→Aufträge→Stammblatt→Kursbeginn melden|Kursbeginnmeldung")]
        VAufträgeBamfKursbeginn = 418,
        /// <summary>
        /// Auftrag→Integrationskurskonfiguration|Integrationskurskonfiguration
        /// </summary>
        [Description("Auftrag→Integrationskurskonfiguration|Integrationskurskonfiguration")]
        VAufträgeBamfKurskonfigurieren = 419,
        /// <summary>
        /// Auftrag→AGH-Monatsabrechnung|AGH-Monatsabrechnung
        /// </summary>
        [Description("Auftrag→AGH-Monatsabrechnung|AGH-Monatsabrechnung")]
        VAufträgeAGHAbrechnung = 420,
        /// <summary>
        /// Organisation→Organisationsstruktur|Organisationsstruktur
        /// </summary>
        [Description("Organisation→Organisationsstruktur|Organisationsstruktur")]
        Screenshot = 421,
        /// <summary>
        /// Organisation→Aufträge→Stammdaten→Ressourcen|Ressourcenreservierung
        /// </summary>
        [Description("Organisation→Aufträge→Stammdaten→Ressourcen|Ressourcenreservierung")]
        VAuftragRessourcen = 422,
        /// <summary>
        /// Organisation→Ressourcen|Ressourcen
        /// </summary>
        [Description("Organisation→Ressourcen|Ressourcen")]
        VRessourcen = 423,
        /// <summary>
        /// Auftrag→TN-Akquise|TN-Akquise
        /// </summary>
        [Description("Auftrag→TN-Akquise|TN-Akquise")]
        VAkquise = 424,
        /// <summary>
        /// Auftrag→Kursmeldungen→Kursmeldungen|BAMF-Kursmeldungen
        /// </summary>
        [Description("Auftrag→Kursmeldungen→Kursmeldungen|BAMF-Kursmeldungen")]
        VKursmeldungen = 425,
        /// <summary>
        /// Auftrag→Qualifizierungslogbuch|Qualifizierungslogbuch
        /// </summary>
        [Description("Auftrag→Qualifizierungslogbuch|Qualifizierungslogbuch")]
        QualifizierungslogbuchAuftrag = 426,
        /// <summary>
        /// Auftrag→Sprachkursdaten|Sprachkursdaten
        /// </summary>
        [Description("Auftrag→Sprachkursdaten|Sprachkursdaten")]
        VAufträgeDeuFövSprachkursdaten = 427,
        /// <summary>
        /// Organisation→Adressen→Markierte Gesprächsnotizen|Markierte Gesprächsnotizen
        /// </summary>
        [Description("Organisation→Adressen→Markierte Gesprächsnotizen|Markierte Gesprächsnotizen")]
        MarkierteGesprächsnotizen = 428,
        /// <summary>
        /// Auftrag→Leistungen|Leistungen
        /// </summary>
        [Description("Auftrag→Leistungen|Leistungen")]
        VAuftragLeistungen = 429,
        /// <summary>
        /// Auftrag→Stammdaten→Merkmale|Merkmale
        /// </summary>
        [Description("Auftrag→Stammdaten→Merkmale|Merkmale")]
        AuftragMerkmale = 430,
        /// <summary>
        /// Organisation→Adressen→Stammblatt→Merkmale|Merkmale
        /// </summary>
        [Description("Organisation→Adressen→Stammblatt→Merkmale|Merkmale")]
        KontaktMerkmale = 431,
        /// <summary>
        /// Auftrag→Stammdaten→Zuständigkeiten|Zuständigkeiten
        /// </summary>
        [Description("Auftrag→Stammdaten→Zuständigkeiten|Zuständigkeiten")]
        AuftragZuständigkeiten = 432,

        // EIGENORGANISATION

        /// <summary>
        /// Eigenorganisation→Termine|Termine
        /// </summary>
        [Description("Eigenorganisation→Termine|Termine")]
        EOTermine = 501,
        /// <summary>
        /// Organisation→Aufgaben|Aufgaben
        /// </summary>
        [Description("Organisation→Aufgaben|Aufgaben")]
        EOAufgaben = 502,
        /// <summary>
        /// Eigenorganisation→Reise|Reise
        /// </summary>
        [Description("Eigenorganisation→Reise|Reise")]
        EOReise = 503,

        // DOKUMENTE

        /// <summary>
        /// Dokumente→Dateiliste|Dateien
        /// </summary>
        [Description("Dokumente→Dateiliste|Dateien")]
        LibDateiliste = 601,
        /// <summary>
        /// Dokumente→Übersicht|Dokumentenübersicht
        /// </summary>
        [Description("Dokumente→Übersicht|Dokumentenübersicht")]
        LibUebersicht = 602,

        // FINANZEN

        /// <summary>
        /// Finanzen→Buchungsliste|Buchungsliste
        /// </summary>
        [Description("Finanzen→Buchungsliste|Buchungsliste")]
        BBuchungsliste = 701,
        /// <summary>
        /// Finanzen→GeldTransferliste|GeldTransferliste
        /// </summary>
        [Description("Finanzen→GeldTransferliste|GeldTransferliste")]
        BTransferListe = 702,
        /// <summary>
        /// Finanzen→Leistungsfaktoren|Leistungsfaktoren
        /// </summary>
        [Description("Finanzen→Leistungsfaktoren|Leistungsfaktoren")]
        BLeistungsfaktoren = 703,
        /// <summary>
        /// Finanzen→Leistungsfaktor|Leistungsfaktor
        /// </summary>
        [Description("Finanzen→Leistungsfaktor|Leistungsfaktor")]
        BLeistungsfaktor = 704,
        /// <summary>
        /// Finanzen→Konten und Kostenstellen|Kontenplan
        /// </summary>
        [Description("Finanzen→Konten und Kostenstellen|Kontenplan")]
        BKonten = 705,
        /// <summary>
        /// Finanzen→Konten und Kostenstellen|Kostenstellen
        /// </summary>
        [Description("Finanzen→Konten und Kostenstellen|Kostenstellen")]
        BKostenstellen = 706,
        /// <summary>
        /// Finanzen→Buchungen|Buchungen
        /// </summary>
        [Description("Finanzen→Buchungen|Buchungen")]
        BBuchungen = 707,
        /// <summary>
        /// Finanzen→Ertragsvorschau|Ertragsvorschau
        /// </summary>
        [Description("Finanzen→Ertragsvorschau|Ertragsvorschau")]
        BErtragsvorschau = 708,
        /// <summary>
        /// Finanzen→Fakturierung|Rechnungsübersicht
        /// </summary>
        [Description("Finanzen→Fakturierung|Rechnungsübersicht")]
        BRechnungsübersicht = 709,
        /// <summary>
        /// Finanzen→Fakturierung|Rechnung
        /// </summary>
        [Description("Finanzen→Fakturierung|Rechnung")]
        BRechnung = 710,
        /// <summary>
        /// Finanzen→Rechnungsausgang|Rechnungsausgang
        /// </summary>
        [Description("Finanzen→Rechnungsausgang|Rechnungsausgang")]
        BRechnungsAusgang = 711,
        /// <summary>
        /// Finanzen→Buchungen|Buchungskonto
        /// </summary>
        [Description("Finanzen→Buchungen|Buchungskonto")]
        BBuchungskonto = 712,
        /// <summary>
        /// Finanzen→Buchungen|Primanota
        /// </summary>
        [Description("Finanzen→Buchungen|Primanota")]
        BPrimanota = 713,
        /// <summary>
        /// Finanzen→Offene Posten|Offene Posten
        /// </summary>
        [Description("Finanzen→Offene Posten|Offene Posten")]
        BOffenePosten = 714,
        /// <summary>
        /// Finanzen→Rechnung→QL-Tn-Liste|QL-Tn-Liste
        /// </summary>
        [Description("Finanzen→Rechnung→QL-Tn-Liste|QL-Tn-Liste")]
        BRechnungTnListe = 715,
        /// <summary>
        /// Finanzen→Kontomanager→Kontoauszug|Kontoauszug drucken
        /// </summary>
        [Description("Finanzen→Kontomanager→Kontoauszug|Kontoauszug drucken")]
        BKontomanager = 716,
        /// <summary>
        /// Finanzen→Kontomanager→Kontoumsätze|Umsatzliste drucken
        /// </summary>
        [Description("Finanzen→Kontomanager→Kontoumsätze|Umsatzliste drucken")]
        BKontomanagerUmsatzliste = 717,
        /// <summary>
        /// Finanzen→Reisekosten|Reisekostenlisten
        /// </summary>
        [Description("Finanzen→Reisekosten|Reisekostenlisten")]
        BReisekostenlisten = 718,
        /// <summary>
        /// Finanzen→Reisekosten→Reisekostenlisten|Reisekostenliste
        /// </summary>
        [Description("Finanzen→Reisekosten→Reisekostenlisten|Reisekostenliste")]
        BReisekostenliste = 719,
        /// <summary>
        /// Finanzen→Reisekosten→Reisekostenlisten→Reisekosten|Reisekosten
        /// </summary>
        [Description("Finanzen→Reisekosten→Reisekostenlisten→Reisekosten|Reisekosten")]
        BReisekosten = 720,

        // DATEN UND LISTEN

        /// <summary>
        /// Daten und Listen→Anwesenheitsliste|Anwesenheitsliste
        /// </summary>
        [Description("Daten und Listen→Anwesenheitsliste|Anwesenheitsliste")]
        DLAnwesenheitsliste = 801,
        /// <summary>
        /// Daten und Listen→Anwesenheiten|Anwesenheiten
        /// </summary>
        [Description("Daten und Listen→Anwesenheiten|Anwesenheiten")]
        DLAnwesenheitslisteTn = 802,
        /// <summary>
        /// Daten und Listen→Teilnehmerliste|Teilnehmerliste
        /// </summary>
        [Description("Daten und Listen→Teilnehmerliste|Teilnehmerliste")]
        DLTeilnehmerliste = 803,
        /// <summary>
        /// Daten und Listen→Ablaufpläne|Ablaufpläne
        /// </summary>
        [Description("Daten und Listen→Ablaufpläne|Ablaufpläne")]
        DLLehrpläne = 804,
        /// <summary>
        /// Daten und Listen→Ablaufpläne→Ablaufplaninhalte|Ablaufplan
        /// </summary>
        [Description("Daten und Listen→Ablaufpläne→Ablaufplaninhalte|Ablaufplan")]
        DLLehrplaninhalt = 805,
        /// <summary>
        /// Daten und Listen→Praktikaliste|Praktikaliste
        /// </summary>
        [Description("Daten und Listen→Praktikaliste|Praktikaliste")]
        DLPraktikaliste = 806,
        /// <summary>
        /// Daten und Listen→Gruppenverwaltung|Gruppenverwaltung
        /// </summary>
        [Description("Daten und Listen→Gruppenverwaltung|Gruppenverwaltung")]
        DLGruppenverwaltung = 807,
        /// <summary>
        /// Daten und Listen→Statistische Auswertungen|Statistik
        /// </summary>
        [Description("Daten und Listen→Statistische Auswertungen|Statistik")]
        DLstatistik = 808,
        /// <summary>
        /// Daten und Listen→Verlaufsbeobachtung BvB|Verlaufsbeobachtung BvB
        /// </summary>
        [Description("Daten und Listen→Verlaufsbeobachtung BvB|Verlaufsbeobachtung BvB")]
        DLverlaufsbeobachtung = 809,
        /// <summary>
        /// Daten und Listen→Verlaufsbeobachtung abH|Verlaufsbeobachtung abH
        /// </summary>
        [Description("Daten und Listen→Verlaufsbeobachtung abH|Verlaufsbeobachtung abH")]
        DLverlaufsbeobachtungabH = 810,
        /// <summary>
        /// Daten und Listen→Verlaufsbeobachtung|Verlaufsbeobachtung
        /// </summary>
        [Description("Daten und Listen→Verlaufsbeobachtung|Verlaufsbeobachtung")]
        DLverlaufsbeobachtungallgemein = 811,
        /// <summary>
        /// Daten und Listen→Teilnehmerzahlen|Teilnehmerzahlen
        /// </summary>
        [Description("Daten und Listen→Teilnehmerzahlen|Teilnehmerzahlen")]
        DLTeilnehmerzahlen = 812,
        /// <summary>
        /// Daten und Listen→Kurse und Unterrichte|Kurse und Unterrichte
        /// </summary>
        [Description("Daten und Listen→Kurse und Unterrichte|Kurse und Unterrichte")]
        DLKurseUnterrichte = 813,
        /// <summary>
        /// Daten und Listen→Kurse und Unterrichte|Kursübersicht
        /// </summary>
        [Description("Daten und Listen→Kurse und Unterrichte|Kursübersicht")]
        DLKurseUnterrichteÜbersicht = 814,
        /// <summary>
        /// Daten und Listen→Maßnahmeeinstiegsliste/Maßnahmeausstiegsliste|Maßnahmeeinstiegsliste
        /// </summary>
        [Description("Daten und Listen→Maßnahmeeinstiegsliste/Maßnahmeausstiegsliste|Maßnahmeeinstiegsliste")]
        DLMassnahmeEinAusstiegsliste = 815,
        /// <summary>
        /// Daten und Listen→Gruppenverwaltung→Bearbeiten|Gruppeneinstellungen
        /// </summary>
        [Description("Daten und Listen→Gruppenverwaltung→Bearbeiten|Gruppeneinstellungen")]
        DLGruppeneinstellungen = 816,
        /// <summary>
        /// Daten und Listen→Zeiterfassung|Zeiterfassung
        /// </summary>
        [Description("Daten und Listen→Zeiterfassung|Zeiterfassung")]
        DLZeiterfassungÜbersicht = 817,
        /// <summary>
        /// Daten und Listen→Zeiterfassung|Zeiterfassung Monatsauswertung
        /// </summary>
        [Description("Daten und Listen→Zeiterfassung|Zeiterfassung Monatsauswertung")]
        DLZeiterfassungMonatsübersicht = 818,
        /// <summary>
        /// Daten und Listen→Anwesenheiten|Fehlzeiten
        /// </summary>
        [Description("Daten und Listen→Anwesenheiten|Fehlzeiten")]
        DLFehlzeitenTn = 819,

        /// <summary>
        /// Startseite→Personen-Info|Informationen zur Person
        /// </summary>
        [Description("Startseite→Personen-Info|Informationen zur Person")]
        Startseite = 902,
        /// <summary>
        /// Startseite→Mitarbeiterinfos|Informationen zum Mitarbeiter
        /// </summary>
        [Description("Startseite→Mitarbeiterinfos|Informationen zum Mitarbeiter")]
        StartseiteMitarbeiter = 903,

        // ALLGEMEIN

        /// <summary>
        /// Allgemein→Meldungsdruck|Nachricht von Priletra.life
        /// </summary>
        [Description("Allgemein→Meldungsdruck|Nachricht von Priletra.life")]
        Meldung = 1000,
        /// <summary>
        /// Allgemein→Platzhalter|Platzhalterliste
        /// </summary>
        [Description("Allgemein→Platzhalter|Platzhalterliste")]
        Platzhalterliste = 1001,
        /// <summary>
        /// Allgemein→Bestandsmanager|Löschprotokoll
        /// </summary>
        [Description("Allgemein→Bestandsmanager|Löschprotokoll")]
        TnReceiptList = 1002,
        /// <summary>
        /// Daten und Listen→Leistungen|Leistungen
        /// </summary>
        [Description("Daten und Listen→Leistungen|Leistungen")]
        LeistungenAllgemein = 1003,
        /// <summary>
        /// Daten und Listen→AV-Gutscheine|Gutscheine
        /// </summary>
        [Description("Daten und Listen→AV-Gutscheine|Gutscheine")]
        GutscheineAvgs = 1004,
        /// <summary>
        /// Daten und Listen→Bildungsgutscheine|Gutscheine
        /// </summary>
        [Description("Daten und Listen→Bildungsgutscheine|Gutscheine")]
        GutscheineBgs = 1005,

        /// <summary>
        /// Qualifizierung→Ziele und Kompetenzen→Beurteilung|Beurteilung
        /// </summary>
        [Description("Qualifizierung→Ziele und Kompetenzen→Beurteilung|Beurteilung")]
        LuV = 1100,

        // EMAW

        /// <summary>
        /// Teilnehmer→Kommunikation→Postfach|Nachricht
        /// </summary>
        [Description("Teilnehmer→Kommunikation→Postfach|Nachricht")]
        MessageEmaw = 1200,
        /// <summary>
        /// Teilnehmer→Kommunikation→EMAW-Verlauf|EMAW-Verlauf
        /// </summary>
        [Description("Teilnehmer→Kommunikation→EMAW-Verlauf|EMAW-Verlauf")]
        EmawAblauf = 1201,
        /// <summary>
        /// Teilnehmer→Kommunikation→EMAW-Verlauf|EMAW-Nachrichtenansicht
        /// </summary>
        [Description("Teilnehmer→Kommunikation→EMAW-Verlauf|EMAW-Nachrichtenansicht")]
        EmawNachrichtBrowser = 1202,
        /// <summary>
        /// Finanzen→Fakturierung→Vorgang|XRechnung
        /// </summary>
        [Description("Finanzen→Fakturierung→Vorgang|XRechnung")]
        XRechnungBrowser = 1203,
        /// <summary>
        /// Finanzen→Fakturierung→Vorgang|XRechnung
        /// </summary>
        [Description("Finanzen→Fakturierung→Vorgang|XRechnung")]
        XRechnungValidationBrowser = 1204,

        // BAMF

        /// <summary>
        /// Teilnehmer→BAMF InGe-Online|BAMF-Transaktionen
        /// </summary>
        [Description("Teilnehmer→BAMF InGe-Online|BAMF-Transaktionen")]
        TnBamfTransaktionen = 1301,
        /// <summary>
        /// LBR-Datenübermittlung|LBR-Transaktionen
        /// </summary>
        [Description("LBR-Datenübermittlung|LBR-Transaktionen")]
        LbrTransaktionen = 1302,
        /// <summary>
        /// BAMF InGe-Online|BAMF-Transaktion
        /// </summary>
        [Description("BAMF InGe-Online|BAMF-Transaktion")]
        BamfErgebnisTransaktionBrowser = 1303,
        
        // FORMULARE

        /// <summary>
        /// Teilnehmer→Formulare→Formularvorlagen|FormularvorlagenIntern
        /// </summary>
        [Description("Teilnehmer→Formulare→Formularvorlagen|FormularvorlagenIntern")]
        FormularvorlagenIntern = 1400,
        /// <summary>
        /// Teilnehmer→Formulare→Formularvorlagen|Formularvorlagen
        /// </summary>
        [Description("Teilnehmer→Formulare→Formularvorlagen|Formularvorlagen")]
        Formularvorlagen = 1401,

        // VERTRÄGE
        /// <summary>
        /// Verträge→Vertragsverwaltung→Lizenzverträge|Vertrag
        /// </summary>
        [Description("Verträge→Vertragsverwaltung→Lizenzverträge|Vertrag")]
        VSVertrag = 2001,
        /// <summary>
        /// Verträge→Vertragsverwaltung→Aktivierungen|Aktivierungen
        /// </summary>
        [Description("Verträge→Vertragsverwaltung→Aktivierungen|Aktivierungen")]
        VSAktivierungsnummern = 2002,
        /// <summary>
        /// Verträge→Support→Vorgänge|Vorgang
        /// </summary>
        [Description("Verträge→Support→Vorgänge|Vorgang")]
        VSVorgang = 2003,
        /// <summary>
        /// Verträge→Vertragsverwaltung→Lizenzverträge|Vertragsänderung
        /// </summary>
        [Description("Verträge→Vertragsverwaltung→Lizenzverträge|Vertragsänderung")]
        VSVertragÄnderung = 2004,
        // VERTRÄGE => EMAW
        /// <summary>
        /// Verträge→EMAW-Server→Bestandsliste|Bestandsliste
        /// </summary>
        [Description("Verträge→EMAW-Server→Bestandsliste|Bestandsliste")]
        VSBestandsliste = 2100,

        // VEREIN
        /// <summary>
        /// CLUB→Mitgliedschaften|Mitgliedschaften
        /// </summary>
        [Description("CLUB→Mitgliedschaften|Mitgliedschaften")]
        VereinMitgliedschaften = 2200,
        /// <summary>
        /// CLUB→Mitgliedsbeiträge|Mitgliedsbeiträge
        /// </summary>
        [Description("CLUB→Mitgliedsbeiträge|Mitgliedsbeiträge")]
        VereinMitgliedsbeiträge = 2201,
        /// <summary>
        /// CLUB→Funktionen|Funktionen
        /// </summary>
        [Description("CLUB→Funktionen|Funktionen")]
        VereinFunktionen = 2202,
        /// <summary>
        /// VELNONIX→Codes|Code-Etiketten
        /// </summary>
        [Description("VELNONIX→Codes|Code-Etiketten")]
        VelnoNixCodeLabels = 2300,
        /// <summary>
        /// VELNONIX→Codes|VelnoNix-User
        /// </summary>
        [Description("VELNONIX→Codes|VelnoNix-User")]
        VelnoNixUserList = 2301,


        // INDIVIDUELLE LAYOUTBEREICHE
        /// <summary>
        /// Intern|Individueller Programmbereich
        /// </summary>
        [Description("Intern|Individueller Programmbereich")]
        CustomPageFormLayout = 2400,
        /// <summary>
        /// Intern|Individueller Programmbereich
        /// </summary>
        [Description("Intern|Individueller Programmbereich")]
        CustomPageTableLayout = 2401,
        /// <summary>
        /// From here through ZieleKompetenzen_Antrag = 2507 the members have neither a
        /// DescriptionAttribute nor an XML comment, so reflecting for DescriptionAttribute on them
        /// finds none. The block is sorted by name, with values rising by one, and it continues
        /// directly from CustomPageTableLayout = 2401. A new name that sorts into the middle must
        /// still take the next free number. Renumbering to keep the sort order would change the
        /// integer of every member after it. AdressenListe = 2402 and VAdressenListe = 408 are
        /// separate members, and their similar names share nothing at run time.
        /// </summary>
        AdressenListe = 2402,
        /// <summary>
        /// AgH = 2403 and AghAbrechnung = 2404 differ in letter case from VAufträgeAGHAbrechnung =
        /// 420, and all three have different values. A switch case on one of them therefore never
        /// matches the others.
        /// </summary>
        AgH = 2403,
        AghAbrechnung = 2404,
        /// <summary>
        /// Aktivierungsdaten = 2405 is a member of its own, with a value different from
        /// VSAktivierungsnummern = 2002 in the Verträge block.
        /// </summary>
        Aktivierungsdaten = 2405,
        /// <summary>
        /// Anwesenheit = 2406 sits apart from DLAnwesenheitsliste = 801 and DLAnwesenheitslisteTn =
        /// 802. Code that lists every attendance document has to name all three.
        /// </summary>
        Anwesenheit = 2406,
        /// <summary>
        /// These four codes, 2407 to 2410, share the AU stem with TnAUB = 108 and TnAUBMitarbeiter
        /// = 118, which makes six distinct members. Matching names by prefix, such as
        /// StartsWith("AU"), would also hit Aktivierungsdaten, Anwesenheit and the Auftraeg…
        /// members.
        /// </summary>
        AU_Bescheinigung_Kt = 2407,
        AU_Bescheinigung_MA = 2408,
        /// <summary>
        /// AUBescheinigung and AU_Bescheinigung_MA differ only by the underscore and suffix.
        /// Enum.Parse needs the exact spelling, so "AU_Bescheinigung" with nothing after it parses
        /// to no member.
        /// </summary>
        AUBescheinigung = 2409,
        AUBescheinigung_Mitarbeiter = 2410,
        /// <summary>
        /// These names spell the umlaut as "ae" (Auftraege), while VAufträgeListe = 414 and its
        /// siblings use "ä". A name-based lookup must use the exact characters of each member.
        /// </summary>
        AuftraegeAnFirmaUeberSuche = 2411,
        AuftraegeMitReferenznummern = 2412,
        /// <summary>
        /// Auftrag = 2413 and AuftragsBuchung = 2414 are separate from VAufträgeStammblatt = 415
        /// and BBuchungen = 707. Having a related-sounding name gives a member no link to another
        /// one.
        /// </summary>
        Auftrag = 2413,
        AuftragsBuchung = 2414,
        /// <summary>
        /// Auswertungsdefinition = 2415 and Auswertungsdefinition_QS = 2416 are two values. The
        /// suffixed name is not a variant of the first, so switching on 2415 alone leaves 2416
        /// unhandled.
        /// </summary>
        Auswertungsdefinition = 2415,
        Auswertungsdefinition_QS = 2416,
        /// <summary>
        /// BAMF_Anmeldung = 2417 is distinct from TnBamfAnmeldedaten = 112 and from the BAMF block
        /// at 1301 to 1303. It also differs from them in letter case and uses an underscore.
        /// </summary>
        BAMF_Anmeldung = 2417,
        /// <summary>
        /// Banktransaktionsliste = 2418 stands apart from BKontomanagerUmsatzliste = 717, whose
        /// description path ends in Kontoumsätze.
        /// </summary>
        Banktransaktionsliste = 2418,
        BatchEdit = 2419,
        Bausteinplanung = 2420,
        /// <summary>
        /// The identifier contains "ä". C# accepts Unicode letters in names, and ToString returns
        /// them unchanged, so text built from this name carries the umlaut.
        /// </summary>
        Believereinschätzung = 2421,
        /// <summary>
        /// Berichtsheft = 2422 and TnBerichtsheft = 229 are two members with different values. Only
        /// TnBerichtsheft has the path "Qualifizierung→Berichtsheft" in its description.
        /// </summary>
        Berichtsheft = 2422,
        /// <summary>
        /// Bibliothek_Uebersicht = 2423 is a separate code from LibUebersicht = 602, whose
        /// description title is Dokumentenübersicht.
        /// </summary>
        Bibliothek_Uebersicht = 2423,
        /// <summary>
        /// The name mixes "Ü" with an ASCII prefix. Sorting by ordinal and sorting by culture can
        /// place it differently from the surrounding names.
        /// </summary>
        DbÜbersicht = 2424,
        /// <summary>
        /// The nine Doku… members take the consecutive values 2425 to 2433. Testing the range value
        /// &gt;= 2425 &amp;&amp; value &lt;= 2433 only covers them while nothing is inserted
        /// between DokuAusbildung and DokuSonstiges.
        /// </summary>
        DokuAusbildung = 2425,
        DokuErfolgskontrolle = 2426,
        DokuGespräche = 2427,
        /// <summary>
        /// DokuMedizinischeAmm = 2428 and DokuMedizinischeTN = 2429 differ only in their suffix.
        /// Note the suffix case, "Amm" versus "TN", when matching by name.
        /// </summary>
        DokuMedizinischeAmm = 2428,
        DokuMedizinischeTN = 2429,
        DokuNotizen = 2430,
        DokuRuecksprache = 2431,
        DokuRueckstandsanzeige = 2432,
        DokuSonstiges = 2433,
        /// <summary>
        /// Druck_Gruppen = 2434 is a code of its own, unrelated in value to DLGruppenverwaltung =
        /// 807 or Gruppenverwaltung = 2439.
        /// </summary>
        Druck_Gruppen = 2434,
        Einzeltermin = 2435,
        /// <summary>
        /// EmawKommunikationsliste = 2436 is outside the EMAW block at 1200 to 1204, so a check on
        /// that hundred does not include it.
        /// </summary>
        EmawKommunikationsliste = 2436,
        /// <summary>
        /// Entity_Berichte = 2437 is distinct from Bericht = 227, BerichteUebersicht = 228 and
        /// ReportGenerator = 307.
        /// </summary>
        Entity_Berichte = 2437,
        Firma = 2438,
        /// <summary>
        /// Gruppenverwaltung = 2439 duplicates the name ending of DLGruppenverwaltung = 807 but not
        /// its value. The two members compare unequal.
        /// </summary>
        Gruppenverwaltung = 2439,
        /// <summary>
        /// HandlungsbedarfList = 2440 is separate from TnHandlungsbedarfOverview = 224, which
        /// carries the description "Qualifizierung→Übersichten→Handlungsbedarfe|Handlungsbedarfe".
        /// </summary>
        HandlungsbedarfList = 2440,
        /// <summary>
        /// Inhouse = 2441 and InhouseKopf = 2442 are adjacent values with no shared bits that mean
        /// anything, since the enum has no [Flags].
        /// </summary>
        Inhouse = 2441,
        InhouseKopf = 2442,
        /// <summary>
        /// InvoiceList = 2443 is an English name beside the German BRechnungsübersicht = 709,
        /// Rechnung = 2473 and Rechnungen = 2474. All four are different values.
        /// </summary>
        InvoiceList = 2443,
        /// <summary>
        /// KontakteMarkierungNotizen = 2444 differs from MarkierteGesprächsnotizen = 428 and from
        /// Markierung = 2456.
        /// </summary>
        KontakteMarkierungNotizen = 2444,
        Kontaktinformation = 2445,
        KontaktUeber = 2446,
        /// <summary>
        /// KontenUebersicht = 2447 and KostenstellenUebersicht = 2449 are separate from BKonten =
        /// 705 and BKostenstellen = 706. Those two share the path "Finanzen→Konten und
        /// Kostenstellen" and differ only in their titles.
        /// </summary>
        KontenUebersicht = 2447,
        /// <summary>
        /// Kontoauszug = 2448 is distinct from BKontomanager = 716, whose title is "Kontoauszug
        /// drucken".
        /// </summary>
        Kontoauszug = 2448,
        KostenstellenUebersicht = 2449,
        /// <summary>
        /// Lehrmittel = 2450 and LehrplanAbschnitte = 2451 have no counterpart among the DL…
        /// members. DLLehrpläne = 804 and DLLehrplaninhalt = 805 are other codes.
        /// </summary>
        Lehrmittel = 2450,
        LehrplanAbschnitte = 2451,
        /// <summary>
        /// LeistungListe = 2452 joins several members with Leistung in the name: TnLeistungen 232,
        /// TnLeistungenAsa 308, TnLeistungenV2 309, VAuftragLeistungen 429, LeistungenAllgemein
        /// 1003, DdOpLeistungKonto 2508 and LeistungenMaUnterpunkt 2510. Each has its own value.
        /// </summary>
        LeistungListe = 2452,
        /// <summary>
        /// The long name with an inner underscore is returned whole by ToString. Splitting names at
        /// '_' would cut it into two parts.
        /// </summary>
        ListLabelKursplaner_KursplanerIndividuell = 2453,
        /// <summary>
        /// Loeschprotokoll = 2454 is a different member from TnReceiptList = 1002, even though the
        /// title in TnReceiptList's description is Löschprotokoll.
        /// </summary>
        Loeschprotokoll = 2454,
        /// <summary>
        /// MA_Aufgaben = 2455 and TN_Aufgaben = 2494 sit far apart in the sorted block. Both are
        /// separate from EOAufgaben = 502.
        /// </summary>
        MA_Aufgaben = 2455,
        Markierung = 2456,
        /// <summary>
        /// Medikation = 2457 is one of four medication codes, together with TnMedikationsblatt =
        /// 303, TnMedikation = 305 and TnMedikationen = 2495. TnMedikationsblatt and TnMedikation
        /// share the title Medikationsblatt but have different paths.
        /// </summary>
        Medikation = 2457,
        /// <summary>
        /// Member = 2458 and Mitglied = 2462 are two members with two values, next to
        /// VereinMitgliedschaften = 2200 and Mitgliedschaftsausweise = 2463.
        /// </summary>
        Member = 2458,
        MethodenÜbersichtProOrganisation = 2459,
        /// <summary>
        /// The digit inside the name is part of the identifier. Parsing "MHD1Ressource" works, but
        /// a value built from a variable number does not resolve to it.
        /// </summary>
        MHD1Ressource = 2460,
        /// <summary>
        /// MitarbeiterButtonVita = 2461 and PersonButtonVita = 2468 share a suffix but are not
        /// paired by value. The gap between them is 7.
        /// </summary>
        MitarbeiterButtonVita = 2461,
        Mitglied = 2462,
        Mitgliedschaftsausweise = 2463,
        /// <summary>
        /// Notfallinformationen01 = 2464 is distinct from TnNotfallinfo = 301, whose description
        /// title is Notfallinformationen. The trailing "01" belongs to the name.
        /// </summary>
        Notfallinformationen01 = 2464,
        /// <summary>
        /// OrgChartDocument = 2465 is separate from Screenshot = 421, whose description is
        /// "Organisation→Organisationsstruktur|Organisationsstruktur".
        /// </summary>
        OrgChartDocument = 2465,
        Person = 2466,
        /// <summary>
        /// Personalliste = 2467 and VPersonalliste = 402 are different values. Only the second has
        /// the description "Organisation→Mitarbeiter→Liste|Personalliste".
        /// </summary>
        Personalliste = 2467,
        PersonButtonVita = 2468,
        /// <summary>
        /// Postfach_Nachricht = 2469 is distinct from MessageEmaw = 1200, whose description path is
        /// "Teilnehmer→Kommunikation→Postfach".
        /// </summary>
        Postfach_Nachricht = 2469,
        Priletra_Klassifizierung = 2470,
        /// <summary>
        /// PU103_Teilnehmerliste = 2471 is one of six members ending in Teilnehmerliste or
        /// TeilnehmerListe: 406, 803, 2471, 2485, 2486 and 2487. Each must be handled on its own.
        /// </summary>
        PU103_Teilnehmerliste = 2471,
        Qualifizierung_eValidierung_Auswertung = 2472,
        /// <summary>
        /// Rechnung = 2473 and Rechnungen = 2474 differ by one letter and one value. Both are
        /// distinct from BRechnung = 710 and BRechnungsAusgang = 711.
        /// </summary>
        Rechnung = 2473,
        Rechnungen = 2474,
        /// <summary>
        /// The name spells out "ae" and runs to 41 characters. Exact spelling is needed for
        /// Enum.Parse to resolve it.
        /// </summary>
        RechnungsPositionsNachtraeglichErweiterung = 2475,
        /// <summary>
        /// Referent = 2476 and Referentenrechnung = 2477 are consecutive but independent codes.
        /// </summary>
        Referent = 2476,
        Referentenrechnung = 2477,
        /// <summary>
        /// Reisekosten = 2478 differs from BReisekosten = 720, BReisekostenliste = 719 and
        /// BReisekostenlisten = 718. The three B… members form a path chain in their descriptions.
        /// </summary>
        Reisekosten = 2478,
        Reiseplan = 2479,
        /// <summary>
        /// Sozialanalyse = 2480 is not TnSozialanalyse = 210, which has the description
        /// "Qualifizierung→Sozialanalyse|Sozialanalyse".
        /// </summary>
        Sozialanalyse = 2480,
        /// <summary>
        /// Sprachkursdaten = 2481 is distinct from VAufträgeDeuFövSprachkursdaten = 427, whose
        /// title is also Sprachkursdaten.
        /// </summary>
        Sprachkursdaten = 2481,
        Stammdaten03 = 2482,
        /// <summary>
        /// Sublist = 2483 and Tabelle = 2484 are general names. Nothing in the enum ties either one
        /// to a specific page.
        /// </summary>
        Sublist = 2483,
        Tabelle = 2484,
        /// <summary>
        /// Teilnehmerliste = 2485 and TeilnehmerListe = 2486 differ only in the case of one letter.
        /// C# treats them as two members with two values, but Enum.Parse with ignoreCase set to
        /// true cannot tell them apart.
        /// </summary>
        Teilnehmerliste = 2485,
        TeilnehmerListe = 2486,
        Teilnehmerprotokolle = 2487,
        /// <summary>
        /// The four Teilnehmer…analyse members take 2488 to 2491, beside the four TnProfiling…
        /// members at 211 to 214. The names here put "Schwächen" before "Stärken", while the 211 to
        /// 214 descriptions use "Stärken- und Schwächenanalyse".
        /// </summary>
        TeilnehmerSchwächenStärkenanalyseDurchschnitt = 2488,
        TeilnehmerSchwächenStärkenanalyseFormulardetails = 2489,
        TeilnehmerSchwächenStärkenanalyseNotizen = 2490,
        TeilnehmerSchwächenStärkenanalyseNotizenInsgesamt = 2491,
        /// <summary>
        /// Testergebnis = 2492 and Testergebnisse = 2493 are singular and plural forms with
        /// separate values. Both differ from TnTestergebnisse = 216.
        /// </summary>
        Testergebnis = 2492,
        Testergebnisse = 2493,
        TN_Aufgaben = 2494,
        TnMedikationen = 2495,
        /// <summary>
        /// TnUnterrichtsdurchführungen = 2496 and TnUnterrichtsplanungen = 2497 are separate from
        /// TnDurchgeführteUnterrichte = 219 and TnGeplanteUnterrichte = 218, and from UnterrichteTn
        /// = 2502.
        /// </summary>
        TnUnterrichtsdurchführungen = 2496,
        TnUnterrichtsplanungen = 2497,
        /// <summary>
        /// TNV_Jobnetzwerk = 2498 is distinct from TnJobnetzwerk = 109. The names differ in letter
        /// case and by the "V_" part.
        /// </summary>
        TNV_Jobnetzwerk = 2498,
        TokenOverview = 2499,
        /// <summary>
        /// These two names begin with "Ü" and come last among the sorted names apart from the Z…
        /// entries. They mix "ae" (Eintraege) with "ß" (Maßnahme), so name matching must copy both
        /// spellings.
        /// </summary>
        Übersicht_Eintraege_Maßnahme = 2500,
        Übersicht_Eintraege_TeilnehmerMulti = 2501,
        UnterrichteTn = 2502,
        /// <summary>
        /// Vorgang = 2503 is separate from VSVorgang = 2003, whose description path is
        /// "Verträge→Support→Vorgänge".
        /// </summary>
        Vorgang = 2503,
        Vortrag = 2504,
        /// <summary>
        /// Zeiterfassung_Monatsauswertung = 2505 and Zeiterfassung_Personenansicht = 2506 differ
        /// from DLZeiterfassungÜbersicht = 817 and DLZeiterfassungMonatsübersicht = 818. Both of
        /// those have the path "Daten und Listen→Zeiterfassung".
        /// </summary>
        Zeiterfassung_Monatsauswertung = 2505,
        Zeiterfassung_Personenansicht = 2506,
        /// <summary>
        /// This is the last name in the sorted run. Members after it are added in the order they
        /// arrive, each with the next number, and no longer by name.
        /// </summary>
        ZieleKompetenzen_Antrag = 2507,
        // the Leistungen and Praktika pages' documents (053's Leistungserfassung and Praktika view models)
        DdOpLeistungKonto = 2508,
        /// <summary>
        /// DocLbrPerson = 2509 is separate from LbrTransaktionen = 1302 in the BAMF block.
        /// </summary>
        DocLbrPerson = 2509,
        LeistungenMaUnterpunkt = 2510,
        /// <summary>
        /// PraktikaÜbersicht = 2511 is distinct from DLPraktikaliste = 806, TnPraktika = 217 and
        /// TnPraktikum = 221. The last two share the path "Qualifizierung→Praktische Tätigkeiten".
        /// </summary>
        PraktikaÜbersicht = 2511,
        /// <summary>
        /// At 2512 this is the highest value in the enum, so the next member takes 2513 unless it
        /// belongs to one of the lower blocks of one hundred.
        /// </summary>
        Auswertungsediteur_Export = 2512,
        // No document (the fallback of pages without a printable view), the enum's default.
        None = 0
    }

}
