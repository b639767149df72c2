/*
 * Carries a document payload with its ID and two size values, and defines PrintDocument, a
 * catalogue of printable views. Each PrintDocument member has a fixed number, grouped by area in
 * blocks of hundreds (101–121, 201–231, 301–305 and so on, up to 2400–2401). Each member also has
 * a Description string made of a '->'-joined path and a short label, separated by '|'. The enum
 * and the payload properties are independent: nothing in the class links a DokumentMeta instance
 * to a PrintDocument value.
 */
using System;

namespace Priletra.sdk.DataAccess.Models.Priletra.note.Models
{
    /// <summary>
    /// Groesse, GroesseCompressed and Daten are separate settable values; assigning Daten updates
    /// neither size, so whoever fills the object must keep them consistent with Daten.Length.
    /// </summary>
    public class DokumentMeta
    {
        /// <summary>
        /// Nullable, so null and 0 are distinct states.
        /// </summary>
        public int? ID { get; set; }
        /// <summary>
        /// Both sizes are nullable longs that start as null; long also holds values above int's
        /// limit of 2,147,483,647.
        /// </summary>
        public long? Groesse { get; set; }
        public long? GroesseCompressed { get; set; }
        /// <summary>
        /// Raw bytes, null until set; the property stores the array reference as given, so later
        /// changes to the caller's array show through it.
        /// </summary>
        public Byte[] Daten { get; set; }

        /// <summary>
        /// Not marked [Flags], so each value names exactly one document. The numbers are assigned
        /// explicitly, which keeps them stable when members are moved or inserted, and the
        /// declaration order does not follow them: 111 and 113 come before 102. No member is 0, so
        /// default(PrintDocument) has no name, Enum.IsDefined returns false for it and ToString()
        /// yields "0". The Description attribute is only metadata; reading it takes reflection on
        /// the member, because the numeric value carries no text.
        /// </summary>
        public enum PrintDocument
        {
            //Personen->Stammdaten
            [System.ComponentModel.Description("Teilnehmer->Stammdaten|Teilnehmerstammdaten")]
            TnStammdaten = 101,
            /// <summary>
            /// Employee counterpart of the Stammdaten print; in this block 115 to 117 are unused,
            /// and the block runs up to 121.
            /// </summary>
            [System.ComponentModel.Description("Mitarbeiter->Stammdaten|Mitarbeiterstammdaten")]
            TnStammdatenMitarbeiter = 111,
            /// <summary>
            /// 113 keeps this Ansprechpartner entry in the 100 block, although its path starts with
            /// 'Daten und Listen', the area of the 800 block.
            /// </summary>
            [System.ComponentModel.Description("Daten und Listen -> Kontakte -> Ansprechpartner|Ansprechpartnerdaten")]
            TnStammdatenAnsprechpartner = 113,
            [System.ComponentModel.Description("Teilnehmer->Weitere Informationen|Teilnehmer-Zusatzinfos")]
            TnWeitereInfos = 102,
            [System.ComponentModel.Description("Fall->Stammdaten|Fallstammdaten")]
            TnStammdatenFälle = 103,
            [System.ComponentModel.Description("Teilnehmer->Schule und Beruf|Schule und Beruf")]
            TnAusbildung = 104,
            [System.ComponentModel.Description("Teilnehmer->Zeugnisse|Zeugnisse")]
            TnZeugnisse = 105,
            [System.ComponentModel.Description("Teilnehmer->Maßnahmedaten|Maßnahmedaten")]
            TnMassnahmen = 106,
            /// <summary>
            /// Declared among participant entries but numbered 114, close to the other employee
            /// values 111 and 118.
            /// </summary>
            [System.ComponentModel.Description("Mitarbeiter->Arbeitsverhältnis|Arbeitsverhältnis")]
            Arbeitsverhaeltnis = 114,
            [System.ComponentModel.Description("Teilnehmer->Gruppenzuordnung|Gruppenzuordnung")]
            TnGruppenzuordnung = 107,
            [System.ComponentModel.Description("Teilnehmer->AU-Bescheinigungen|AU-Bescheinigungen")]
            TnAUB = 108,
            /// <summary>
            /// Has the same label, 'AU-Bescheinigungen', as 108; only the path before '|' tells the
            /// two apart.
            /// </summary>
            [System.ComponentModel.Description("Mitarbeiter->AU-Bescheinigungen|AU-Bescheinigungen")]
            TnAUBMitarbeiter = 118,
            [System.ComponentModel.Description("Teilnehmer->Jobnetzwerk|Jobnetzwerk")]
            TnJobnetzwerk = 109,
            /// <summary>
            /// The path 'Teilnehmerprofil/Teilnehmerprofil' contains a '/' inside one segment, so
            /// '/' does not act as a separator; only '-&gt;' and '|' split the text.
            /// </summary>
            [System.ComponentModel.Description("Teilnehmer->Teilnehmerprofil/Teilnehmerprofil|Teilnehmerprofil")]
            TnProfil = 110,
            [System.ComponentModel.Description("Teilnehmer->Einstufungstest/Kursanmeldung|Anmeldedaten für Integrationskurse")]
            TnBamfAnmeldedaten = 112,
            [System.ComponentModel.Description("Teilnehmer->Stammdatenübersicht|Stammdatenübersicht")]
            Teilnehmerübersicht = 119,
            /// <summary>
            /// 119 and 120 share the label 'Stammdatenübersicht' and differ only in their path.
            /// </summary>
            [System.ComponentModel.Description("Mitarbeiter->Stammdatenübersicht|Stammdatenübersicht")]
            Mitarbeiterübersicht = 120,
            /// <summary>
            /// 121 is the highest value in the 100 block; a new entry here needs a number that is
            /// still free, for example 115.
            /// </summary>
            [System.ComponentModel.Description("Teilnehmer->Ressourcenzuweisung|Ressourcenzuweisung")]
            TnRessourcenZuweisung = 121,

            //Personen->Maßnahmedaten
            [System.ComponentModel.Description("Qualifizierung->Berufsorientierung|Berufsorientierung")]
            TnBerufsorientierung = 201,
            /// <summary>
            /// The 200 block runs without gaps from 201 to 231, so the next free number is 232; the
            /// slash in 'Verlaufs-/Erfolgskontrolle' is part of the segment text.
            /// </summary>
            [System.ComponentModel.Description("Qualifizierung->Verlaufs-/Erfolgskontrolle|Verlaufs- und Erfolgskontrolle")]
            TnVerlaufsErfolgskontrolle = 202,
            [System.ComponentModel.Description("Qualifizierung->Ausbildungsdokumentation|Ausbildungsdokumentation")]
            TnAusbildungsdokumentation = 203,
            [System.ComponentModel.Description("Qualifizierung->Gesprächsnotizen|Gesprächsnotizen")]
            TnGesprächsnotizen = 204,
            [System.ComponentModel.Description("Qualifizierung->Notizen|Notizen")]
            TnNotizen = 205,
            [System.ComponentModel.Description("Qualifizierung->Psychologische Betreuung|Psychologische Betreuung")]
            TnPsychologischeBetreuung = 206,
            [System.ComponentModel.Description("Qualifizierung->Sozialpädagogische Betreuung|Sozialpädagogische Betreuung")]
            TnSozpädbetreuung = 207,
            [System.ComponentModel.Description("Qualifizierung->Therapeutische Betreuung|Therapeutische Betreuung")]
            TnTherapeutischeBetreuung = 208,
            [System.ComponentModel.Description("Qualifizierung->Ziele und Kompetenzen->Zielvereinbarung|Zielvereinbarung")]
            TnZielvereinbarung = 209,
            [System.ComponentModel.Description("Qualifizierung->Sozialanalyse|Sozialanalyse")]
            TnSozialanalyse = 210,
            /// <summary>
            /// 211 to 214 share the label 'Stärken- und Schwächenanalyse' and differ only in the
            /// last path segment: Formularwerte, Formulartexte, Gesamtwerte or Gesamttexte.
            /// </summary>
            [System.ComponentModel.Description("Qualifizierung->Stärken-/Schwächenanalyse->Formularwerte|Stärken- und Schwächenanalyse")]
            TnProfilingFormularWerte = 211,
            [System.ComponentModel.Description("Qualifizierung->Stärken-/Schwächenanalyse->Formulartexte|Stärken- und Schwächenanalyse")]
            TnProfilingFormulartexte = 212,
            [System.ComponentModel.Description("Qualifizierung->Stärken-/Schwächenanalyse->Gesamtwerte|Stärken- und Schwächenanalyse")]
            TnProfilingWerte = 213,
            [System.ComponentModel.Description("Qualifizierung->Stärken-/Schwächenanalyse->Gesamttexte|Stärken- und Schwächenanalyse")]
            TnProfilingTexte = 214,
            [System.ComponentModel.Description("Qualifizierung->Maßnahmeplanung|Maßnahmeplanung")]
            TnMaßnahmeplanung = 215,
            [System.ComponentModel.Description("Qualifizierung->Testergebnisse|Testergebnisse")]
            TnTestergebnisse = 216,
            [System.ComponentModel.Description("Qualifizierung->Praktika|Praktika")]
            TnPraktika = 217,
            [System.ComponentModel.Description("Qualifizierung->Geplante Unterrichte|Geplante Unterrichte")]
            TnGeplanteUnterrichte = 218,
            [System.ComponentModel.Description("Qualifizierung->Durchgeführte Unterrichte|Durchgeführte Unterrichte")]
            TnDurchgeführteUnterrichte = 219,
            /// <summary>
            /// The path ends in Ergebnisse while the label reads Maßnahmeergebnis; the label and
            /// the last segment need not match.
            /// </summary>
            [System.ComponentModel.Description("Qualifizierung->Ergebnisse|Maßnahmeergebnis")]
            TnErgebnisse = 220,
            /// <summary>
            /// Same path as TnPraktika (217); only the labels, 'Praktika' and 'Praktikum', differ.
            /// </summary>
            [System.ComponentModel.Description("Qualifizierung->Praktika|Praktikum")]
            TnPraktikum = 221,
            [System.ComponentModel.Description("Qualifizierung->Feinziele|Vereinbarung eines Feinziels")]
            TnFeinziele = 222,
            [System.ComponentModel.Description("Qualifizierung->Übersichten->Kategorienübersicht|Kategorienübersicht")]
            TnKategorienOverview = 223,
            [System.ComponentModel.Description("Qualifizierung->Übersichten->Handlungsbedarfübersicht|Handlungsbedarfübersicht")]
            TnHandlungsbedarfOverview = 224,
            [System.ComponentModel.Description("Qualifizierung->Bausteine und Abschnitte|Bausteinübersicht")]
            TnBausteine = 225,
            [System.ComponentModel.Description("Qualifizierung->Vita-Check|Vita-/Checkliste")]
            TnVitaCheck = 226,
            /// <summary>
            /// Bericht and BerichteUebersicht have no Tn prefix but sit in the 200 block like their
            /// neighbours.
            /// </summary>
            [System.ComponentModel.Description("Qualifizierung->Bericht|Bericht")]
            Bericht = 227,
            [System.ComponentModel.Description("Qualifizierung->Berichte|Berichtübersicht")]
            BerichteUebersicht = 228,
            [System.ComponentModel.Description("Qualifizierung->Berichtsheft|Berichtsheft")]
            TnBerichtsheft = 229,
            /// <summary>
            /// The paths of 230 and 231 read Doku-Logbuch and
            /// Übersichten-&gt;Qualifizierungslogbuch, while the member names say EinträgeÜbersicht
            /// and ÄnderungenÜbersicht.
            /// </summary>
            [System.ComponentModel.Description("Qualifizierung->Doku-Logbuch|Dokumentationslogbuch")]
            TnEinträgeÜbersicht = 230,
            [System.ComponentModel.Description("Qualifizierung->Übersichten->Qualifizierungslogbuch|Qualifizierungslogbuch")]
            TnÄnderungenÜbersicht = 231,

            //Personen->Gesundheit
            [System.ComponentModel.Description("Teilnehmer->Notfallinfo|Notfallinformationen")]
            TnNotfallinfo = 301,
            [System.ComponentModel.Description("Teilnehmer->Personalbogen|Personalbogen")]
            TnPersonalbogen = 302,
            [System.ComponentModel.Description("Teilnehmer->Medikationsblatt|Medikationsblatt")]
            TnMedikationsblatt = 303,
            [System.ComponentModel.Description("Teilnehmer->Medizinische Stammdaten|Medizinische Stammdaten")]
            TnMediStammdaten = 304,
            /// <summary>
            /// The label 'Medikationsblatt' is also used by 303; only the paths, 'Medikation' and
            /// 'Medikationsblatt', separate the two.
            /// </summary>
            [System.ComponentModel.Description("Teilnehmer->Medikation|Medikationsblatt")]
            TnMedikation = 305,

            //Organisation
            [System.ComponentModel.Description("Organisation->Stammdaten (Mandant)|Mandantenstammdaten")]
            VStammdaten = 401,
            /// <summary>
            /// The 400 block pairs list and detail views: from 402 to 417, Liste entries take even
            /// numbers and Stammblatt entries the odd number right after.
            /// </summary>
            [System.ComponentModel.Description("Organisation->Mitarbeiter->Liste|Personalliste")]
            VPersonalliste = 402,
            [System.ComponentModel.Description("Organisation->Mitarbeiter->Stammblatt|Personalstammblatt")]
            VPersonalstammblatt = 403,
            [System.ComponentModel.Description("Organisation->Debitoren->Liste|Debitorenliste")]
            VDebitorenliste = 404,
            [System.ComponentModel.Description("Organisation->Debitoren->Stammblatt|Debitorenstammblatt")]
            VDebitorenstammblatt = 405,
            [System.ComponentModel.Description("Organisation->Teilnehmer->Liste|Teilnehmerliste")]
            VTeilnehmerListe = 406,
            [System.ComponentModel.Description("Organisation->Teilnehmer->Stammblatt|Teilnehmerstammblatt")]
            VTeilnehmerStammblatt = 407,
            /// <summary>
            /// 408 and 409 are labelled Kontaktliste and Kontaktstammdaten under an Adressen path.
            /// </summary>
            [System.ComponentModel.Description("Organisation->Adressen->Liste|Kontaktliste")]
            VAdressenListe = 408,
            [System.ComponentModel.Description("Organisation->Adressen->Stammblatt|Kontaktstammdaten")]
            VAdressenStammblatt = 409,
            [System.ComponentModel.Description("Organisation->Ausschreibungen->Liste|Ausschreibungen")]
            VAusschreibungenListe = 410,
            [System.ComponentModel.Description("Organisation->Ausschreibungen->Stammblatt|Ausschreibung")]
            VAusschreibungenStammblatt = 411,
            [System.ComponentModel.Description("Organisation->Angebote->Liste|Angebote")]
            VAngeboteListe = 412,
            [System.ComponentModel.Description("Organisation->Angebote->Stammblatt|Angebot")]
            VAngeboteStammblatt = 413,
            [System.ComponentModel.Description("Organisation->Aufträge->Liste|Aufträge/Maßnahmen")]
            VAufträgeListe = 414,
            [System.ComponentModel.Description("Organisation->Aufträge->Stammblatt|Auftrag/Maßnahme")]
            VAufträgeStammblatt = 415,
            [System.ComponentModel.Description("Organisation->Produkte->Liste|Produkte")]
            VProdukteListe = 416,
            [System.ComponentModel.Description("Organisation->Produkte->Stammblatt|Produkt")]
            VProdukteStammblatt = 417,
            /// <summary>
            /// 418 to 420 each add one more segment below the Aufträge-&gt;Stammblatt path.
            /// </summary>
            [System.ComponentModel.Description("Organisation->Aufträge->Stammblatt->Kursbeginn melden|Kursbeginnmeldung")]
            VAufträgeBamfKursbeginn = 418,
            [System.ComponentModel.Description("Organisation->Aufträge->Stammblatt->Kurs konfigurieren|Integrationskurskonfiguration")]
            VAufträgeBamfKurskonfigurieren = 419,
            [System.ComponentModel.Description("Organisation->Aufträge->Stammblatt->AGH-Monatsabrechnung|AGH-Monatsabrechnung")]
            VAufträgeAGHAbrechnung = 420,
            /// <summary>
            /// The member name and the Description differ in wording here, so code that looks
            /// entries up by name must use Screenshot for the Organisationsstruktur view (421).
            /// </summary>
            [System.ComponentModel.Description("Organisation->Organisationsstruktur|Organisationsstruktur")]
            Screenshot = 421,
            /// <summary>
            /// 422 puts Ressourcen below Aufträge, while 423 has Ressourcen directly below
            /// Organisation.
            /// </summary>
            [System.ComponentModel.Description("Organisation->Aufträge->Ressourcen|Ressourcenreservierung")]
            VAuftragRessourcen = 422,
            [System.ComponentModel.Description("Organisation->Ressourcen|Ressourcen")]
            VRessourcen = 423,
            [System.ComponentModel.Description("Organisation->Aufträge->TN-Akquise|TN-Akquise")]
            VAkquise = 424,

            //Eigenorganisation
            [System.ComponentModel.Description("Eigenorganisation->Termine|Termine")]
            EOTermine = 501,
            [System.ComponentModel.Description("Eigenorganisation->Aufgaben|Aufgaben")]
            EOAufgaben = 502,

            //Dokumente
            [System.ComponentModel.Description("Dokumente->Dateiliste|Dateien")]
            LibDateiliste = 601,
            [System.ComponentModel.Description("Dokumente->Übersicht|Dokumentenübersicht")]
            LibUebersicht = 602,

            //Finanzen
            [System.ComponentModel.Description("Finanzen->Buchungsliste|Buchungsliste")]
            BBuchungsliste = 701,
            [System.ComponentModel.Description("Finanzen->GeldTransferliste|GeldTransferliste")]
            BTransferListe = 702,
            [System.ComponentModel.Description("Finanzen->Leistungsfaktoren|Leistungsfaktoren")]
            BLeistungsfaktoren = 703,
            [System.ComponentModel.Description("Finanzen->Leistungsfaktor|Leistungsfaktor")]
            BLeistungsfaktor = 704,
            /// <summary>
            /// 705 and 706 share one path and differ only in their label, as do 709 and 710 under
            /// Fakturierung and 707, 712 and 713 under Buchungen.
            /// </summary>
            [System.ComponentModel.Description("Finanzen->Konten und Kostenstellen|Kontenplan")]
            BKonten = 705,
            [System.ComponentModel.Description("Finanzen->Konten und Kostenstellen|Kostenstellen")]
            BKostenstellen = 706,
            [System.ComponentModel.Description("Finanzen->Buchungen|Buchungen")]
            BBuchungen = 707,
            [System.ComponentModel.Description("Finanzen->Ertragsvorschau|Ertragsvorschau")]
            BErtragsvorschau = 708,
            [System.ComponentModel.Description("Finanzen->Fakturierung|Rechnungsübersicht")]
            BRechnungsübersicht = 709,
            [System.ComponentModel.Description("Finanzen->Fakturierung|Rechnung")]
            BRechnung = 710,
            /// <summary>
            /// 711 has its own Rechnungsausgang path, apart from the Fakturierung entries 709 and
            /// 710.
            /// </summary>
            [System.ComponentModel.Description("Finanzen->Rechnungsausgang|Rechnungsausgang")]
            BRechnungsAusgang = 711,
            [System.ComponentModel.Description("Finanzen->Buchungen|Buchungskonto")]
            BBuchungskonto = 712,
            [System.ComponentModel.Description("Finanzen->Buchungen|Primanota")]
            BPrimanota = 713,
            [System.ComponentModel.Description("Finanzen->Offene Posten|Offene Posten")]
            BOffenePosten = 714,
            [System.ComponentModel.Description("Finanzen->Rechnung->QL-Tn-Liste|QL-Tn-Liste")]
            BRechnungTnListe = 715,
            /// <summary>
            /// 716 and 717 share the Kontomanager segment and differ in the last one.
            /// </summary>
            [System.ComponentModel.Description("Finanzen->Kontomanager->Kontoauszug|Kontoauszug drucken")]
            BKontomanager = 716,
            [System.ComponentModel.Description("Finanzen->Kontomanager->Kontoumsätze|Umsatzliste drucken")]
            BKontomanagerUmsatzliste = 717,
            [System.ComponentModel.Description("Finanzen->Reisekosten|Reisekostenlisten")]
            BReisekostenlisten = 718,
            /// <summary>
            /// 718 to 720 each nest one level deeper: Reisekosten, then Reisekostenlisten, then
            /// Reisekosten again.
            /// </summary>
            [System.ComponentModel.Description("Finanzen->Reisekosten->Reisekostenlisten|Reisekostenliste")]
            BReisekostenliste = 719,
            [System.ComponentModel.Description("Finanzen->Reisekosten->Reisekostenlisten->Reisekosten|Reisekosten")]
            BReisekosten = 720,

            //Daten und Listen
            [System.ComponentModel.Description("Daten und Listen->Anwesenheitsliste|Anwesenheitsliste")]
            DLAnwesenheitsliste = 801,
            [System.ComponentModel.Description("Daten und Listen->Anwesenheiten|Anwesenheiten")]
            DLAnwesenheitslisteTn = 802,
            [System.ComponentModel.Description("Daten und Listen->Teilnehmerliste|Teilnehmerliste")]
            DLTeilnehmerliste = 803,
            /// <summary>
            /// The member names say Lehrpläne and Lehrplaninhalt while the paths say Ablaufpläne;
            /// the Description carries only the path text.
            /// </summary>
            [System.ComponentModel.Description("Daten und Listen->Ablaufpläne|Ablaufpläne")]
            DLLehrpläne = 804,
            [System.ComponentModel.Description("Daten und Listen->Ablaufpläne->Ablaufplaninhalte|Ablaufplan")]
            DLLehrplaninhalt = 805,
            [System.ComponentModel.Description("Daten und Listen->Praktikaliste|Praktikaliste")]
            DLPraktikaliste = 806,
            [System.ComponentModel.Description("Daten und Listen->Gruppenverwaltung|Gruppenverwaltung")]
            DLGruppenverwaltung = 807,
            [System.ComponentModel.Description("Daten und Listen->Statistische Auswertungen|Statistik")]
            DLstatistik = 808,
            /// <summary>
            /// 809 to 811 share the Verlaufsbeobachtung stem; 811 has it with no suffix.
            /// </summary>
            [System.ComponentModel.Description("Daten und Listen->Verlaufsbeobachtung BvB|Verlaufsbeobachtung BvB")]
            DLverlaufsbeobachtung = 809,
            [System.ComponentModel.Description("Daten und Listen->Verlaufsbeobachtung abH|Verlaufsbeobachtung abH")]
            DLverlaufsbeobachtungabH = 810,
            [System.ComponentModel.Description("Daten und Listen->Verlaufsbeobachtung|Verlaufsbeobachtung")]
            DLverlaufsbeobachtungallgemein = 811,
            [System.ComponentModel.Description("Daten und Listen->Teilnehmerzahlen|Teilnehmerzahlen")]
            DLTeilnehmerzahlen = 812,
            [System.ComponentModel.Description("Daten und Listen->Kurse und Unterrichte|Kurse und Unterrichte")]
            DLKurseUnterrichte = 813,
            /// <summary>
            /// 813 and 814 share a path, as do 817 and 818 under Zeiterfassung and 802 and 819
            /// under Anwesenheiten; only the label distinguishes each pair.
            /// </summary>
            [System.ComponentModel.Description("Daten und Listen->Kurse und Unterrichte|Kursübersicht")]
            DLKurseUnterrichteÜbersicht = 814,
            /// <summary>
            /// The slash in this path joins two list names inside one segment.
            /// </summary>
            [System.ComponentModel.Description("Daten und Listen->Maßnahmeeinstiegsliste/Maßnahmeausstiegsliste|Maßnahmeeinstiegsliste")]
            DLMassnahmeEinAusstiegsliste = 815,
            [System.ComponentModel.Description("Daten und Listen->Gruppenverwaltung->Bearbeiten|Gruppeneinstellungen")]
            DLGruppeneinstellungen = 816,
            [System.ComponentModel.Description("Daten und Listen->Zeiterfassung|Zeiterfassung")]
            DLZeiterfassungÜbersicht = 817,
            [System.ComponentModel.Description("Daten und Listen->Zeiterfassung|Zeiterfassung Monatsauswertung")]
            DLZeiterfassungMonatsübersicht = 818,
            [System.ComponentModel.Description("Daten und Listen->Anwesenheiten|Fehlzeiten")]
            DLFehlzeitenTn = 819,

            //Startseite
            [System.ComponentModel.Description("Startseite->Teilnehmerinfos|Informationen zum Teilnehmer")]
            Startseite = 902,
            /// <summary>
            /// No member uses 901; the Startseite block holds only 902 and 903.
            /// </summary>
            [System.ComponentModel.Description("Startseite->Mitarbeiterinfos|Informationen zum Mitarbeiter")]
            StartseiteMitarbeiter = 903,

            // Allgemein
            [System.ComponentModel.Description("Allgemein->Meldungsdruck|Nachricht von Priletra.life")]
            Meldung = 1000,
            /// <summary>
            /// From 1000 on, each area takes its own hundred (1000, 1100, 1200, 1300, 1400), and a
            /// second run of areas starts at 2000 and goes up to 2400.
            /// </summary>
            [System.ComponentModel.Description("Allgemein->Platzhalter|Platzhalterliste")]
            Platzhalterliste = 1001,
            [System.ComponentModel.Description("Allgemein->Bestandsmanager|Löschprotokoll")]
            TnReceiptList = 1002,

            // Lehrerverlautsuebersicht
            [System.ComponentModel.Description("Qualifizierung->Ziele und Kompetenzen->Beurteilung|Beurteilung")]
            LuV = 1100,

            // Nachrichten
            [System.ComponentModel.Description("Teilnehmer->Kommunikation->Postfach|Nachricht")]
            MessageEmaw = 1200,
            /// <summary>
            /// Both entries of the 1200 block sit under Teilnehmer-&gt;Kommunikation.
            /// </summary>
            [System.ComponentModel.Description("Teilnehmer->Kommunikation->EMAW-Ablauf|EMAW-Ablauf")]
            EmawAblauf = 1201,

            //InGE
            [System.ComponentModel.Description("Teilnehmer->BAMF InGe-Online|BAMF-Transaktionen")]
            TnBamfTransaktionen = 1301,

            //Formulare
            [System.ComponentModel.Description("Teilnehmer->Formulare->Formularvorlagen|FormularvorlagenIntern")]
            FormularvorlagenIntern = 1400,
            /// <summary>
            /// 1400 and 1401 share the path to Formularvorlagen; only the labels,
            /// FormularvorlagenIntern and Formularvorlagen, separate them.
            /// </summary>
            [System.ComponentModel.Description("Teilnehmer->Formulare->Formularvorlagen|Formularvorlagen")]
            Formularvorlagen = 1401,
           
           //Verträge
            [System.ComponentModel.Description("Verträge->Vertragsverwaltung->Lizenzverträge|Vertrag")]
            VSVertrag = 2001,
            /// <summary>
            /// 2001 to 2004 all start with Verträge; only 2003 lies under Support.
            /// </summary>
            [System.ComponentModel.Description("Verträge->Vertragsverwaltung->Aktivierungen|Aktivierungen")]
            VSAktivierungsnummern = 2002,
            [System.ComponentModel.Description("Verträge->Support->Vorgänge|Vorgang")]
            VSVorgang = 2003,
            /// <summary>
            /// 2004 reuses the Lizenzverträge path of 2001 with the label Vertragsänderung.
            /// </summary>
            [System.ComponentModel.Description("Verträge->Vertragsverwaltung->Lizenzverträge|Vertragsänderung")]
            VSVertragÄnderung = 2004,
            
            //EMAW-Server
            [System.ComponentModel.Description("Verträge->EMAW-Server->Bestandsliste|Bestandsliste")]
            VSBestandsliste = 2100,

            //CLUB
            [System.ComponentModel.Description("CLUB->Mitgliedschaften|Mitgliedschaften")]
            VereinMitgliedschaften = 2200,
            [System.ComponentModel.Description("CLUB->Mitgliedsbeiträge|Mitgliedsbeiträge")]
            VereinMitgliedsbeiträge = 2201,
            /// <summary>
            /// In each of 2200 to 2202 the path's last segment and the label are the same word.
            /// </summary>
            [System.ComponentModel.Description("CLUB->Funktionen|Funktionen")]
            VereinFunktionen = 2202,

            //VelnoNix
            [System.ComponentModel.Description("VELNONIX->Codes|Code-Etiketten")]
            VelnoNixCodeLabels = 2300,
            /// <summary>
            /// 2300 and 2301 share the Codes path.
            /// </summary>
            [System.ComponentModel.Description("VELNONIX->Codes|VelnoNix-User")]
            VelnoNixUserList = 2301,

            //Frei
            [System.ComponentModel.Description("Intern|Individueller Programmbereich")]
            CustomPageFormLayout = 2400,
            /// <summary>
            /// The Description is identical to that of 2400, so the text alone cannot tell
            /// CustomPageFormLayout from CustomPageTableLayout; only the numeric value or the
            /// member name can.
            /// </summary>
            [System.ComponentModel.Description("Intern|Individueller Programmbereich")]
            CustomPageTableLayout = 2401
        }
    }
}
