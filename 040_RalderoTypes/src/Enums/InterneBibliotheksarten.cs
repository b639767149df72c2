/*
 * Enumerates the internal libraries by fixed integer value, and many members also carry a
 * DataAnnotations Display name and description plus a PayAttribute whose string is a SQL
 * predicate. Each predicate tests one column, such as BezID, LinkArt, DokumentID or LinkID,
 * against a subquery. Every predicate given here filters through TechDatenGeloescht = 0 somewhere
 * in that subquery. No member sets EntityAbsicherung, so it stays at its "ID" default throughout.
 * Values 1, 10 and 20 are unused, and 39 to 98 are skipped. Values 100 to 188 form a run of
 * members with no attributes at all. Because every value is written out, reordering members does
 * not change any number.
 */
using System.ComponentModel.DataAnnotations;
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// fixe Bibliotheken, die im Rahmen des Backup-Prozesses etc. benötigt werden könnten
    /// </summary>
    public enum InterneBibliotheksarten
    {
        /// <summary>
        /// An argument-less Pay takes the constructor default "1=1", a SQL condition true for every
        /// row, so None carries a filter that excludes nothing. It has no Display attribute, so it
        /// has no display name or description here.
        /// </summary>
        [Pay]
        None = 0,
        /// <summary>
        /// Tn.Dateipfad
        /// </summary>
        [Display(Name = "P-Stammakten",
                Description = $"INTERNE Bibliothek: Enthält die Dokumente aus dem Programmbereich " +
                    $"PERSON->Stammdaten->Dokumente->Stammakte.")]
        [Pay($"BezID IN (SELECT PersonenBase.ID FROM QBASE.PersonenBase WHERE PersonenBase.TechDatenGeloescht = 0)")]
        Teilnehmer = 2,
        /// <summary>
        /// Tn.Dateipfad
        /// </summary>
        TeilnehmerStandardPfade = 3,
        /// <summary>
        /// Aus.Dateipfad
        /// </summary>
        [Pay($"BezID IN (SELECT Ausschreibungen.ID FROM QBASE.Ausschreibungen WHERE Ausschreibungen.TechDatenGeloescht = 0)")]
        Ausschreibungen = 4,
        /// <summary>
        /// Ang.Dateipfad
        /// </summary>
        [Pay($"BezID IN (SELECT Angebote.ID FROM QBASE.Angebote WHERE Angebote.TechDatenGeloescht = 0)")]
        Angebote = 5,
        /// <summary>
        /// Aust.Dateipfad
        /// </summary>
        [Pay($"BezID IN (SELECT Auftraege.ID FROM QBASE.Auftraege WHERE Auftraege.TechDatenGeloescht = 0)")]
        Aufträge = 6,
        /// <summary>
        /// Attr03 (ADateiPfad)
        /// </summary>
        [Display(Name = "Reportdefinitionen",
                Description = "INTERNE Bibliothek: Enthält die individuellen Auswertungsdefinitionen.")]
        [Pay]
        Auswertungsdefinitionen = 7,
        /// <summary>
        /// Attr03 (ADateiPfad)
        /// </summary>
        [Pay("BezID IN (SELECT Teams.ID FROM QBASE.Teams WHERE Teams.TechDatenGeloescht = 0)")]
        TeamBoard = 8,
        /// <summary>
        /// verbraucht!
        /// </summary>
        [Display(Name = "EMAW-Dateien",
                Description = "INTERNE Bibliothek: Enthält die EMAW-XML-Dateien.")]
        Emaw = 9,
        /// <summary>
        /// abglD.DokumentenPfad
        /// </summary>
        [Pay("BezID IN (SELECT PersonenBase.ID FROM QBASE.MandantenMitarbeiter JOIN QBASE.PersonenBase ON PersonenBase.ID = MandantenMitarbeiter.ID WHERE PersonenBase.TechDatenGeloescht = 0)")]
        MitarbeiterPostfach = 11,
        /// <summary>
        /// Teams.MemoPfad
        /// </summary>
        [Pay("BezID IN (SELECT Teams.ID FROM QBASE.Teams WHERE Teams.TechDatenGeloescht = 0)")]
        TeamPostfach = 12,
        /// <summary>
        /// LbD.Dateipfad
        /// </summary>
        [Display(Name = "AUB",
                Description = "INTERNE Bibliothek: Enthält die AU-Bescheinigungen (Dokumente) aus PERSON->AU-Bescheinigungen.")]
        [Pay(@"LinkArt IN (SELECT ID FROM QBASE.PersonenBase WHERE PersonenBase.TechDatenGeloescht = 0)")]
        AUBescheinigungen = 13,
        /// <summary>
        /// Ttln_Ber.Dateipfad
        /// </summary>
        [Display(Name = "Tn-Berichte",
                                Description = "INTERNE Bibliothek: Enthält die Berichte aus QUALIFIZIERUNG->Berichte.")]
        [Pay(@"DokumentID IN (SELECT [DokumentID] FROM [ZALLELIO].[Berichte] WHERE TechDatenGeloescht = 0 AND (TeilnahmeverlaufID IS NULL OR TeilnahmeverlaufID IN (SELECT Teilnahmeverlauf.ID FROM QBASE.Teilnahmeverlauf JOIN QBASE.PersonenBase ON PersonenBase.ID = Teilnahmeverlauf.TeilnehmerID WHERE Teilnahmeverlauf.TechDatenGeloescht = 0 AND PersonenBase.TechDatenGeloescht = 0 AND (Teilnahmeverlauf.AuftragID IS NULL OR Teilnahmeverlauf.AuftragID IN (SELECT ID FROM QBASE.Auftraege WHERE Auftraege.TechDatenGeloescht = 0)))))")]
        Berichte = 14,
        /// <summary>
        /// Webservicetransaktion.Dateipfad
        /// </summary>
        [Display(Name = "BAMF-Transaktionen",
                Description = "INTERNE Bibliothek: Enthält die Transaktionsprotokolle der BAMF-Schnittstelle.")]
        Bamf = 15,
        /// <summary>
        /// QReportCheck tool save file in temp subfolder
        /// </summary>
        [Pay]
        ReportingImages = 16,
        /// <summary>
        /// Ttln_Ver.Dateipfad
        /// </summary>
        [Display(Name = "Tn-Akten",
                                Description = "INTERNE Bibliothek: Enthält die Dokumente aus dem Programmbereich " +
                "PERSON->Stammdaten->Dokumente->Maßnahmeakte.")]
        [Pay(@"BezID IN (SELECT Teilnahmeverlauf.ID FROM QBASE.Teilnahmeverlauf JOIN QBASE.PersonenBase ON PersonenBase.ID = Teilnahmeverlauf.TeilnehmerID JOIN QBASE.Auftraege ON Auftraege.ID = Teilnahmeverlauf.AuftragID WHERE Teilnahmeverlauf.TechDatenGeloescht = 0 And Auftraege.TechDatenGeloescht = 0 And PersonenBase.TechDatenGeloescht = 0)")]
        Teilnehmerverlauf = 17,
        /// <summary>
        /// Formularvorlagen has Display text but no Pay attribute. Formulare below, by contrast,
        /// keeps a DokumentID only when its own row has TechDatenGeloescht 0 and its PersonID,
        /// TeilnahmeverlaufID and AuftragID are each either null or point at rows whose
        /// TechDatenGeloescht is 0. The Teilnahmeverlauf branch also requires the joined
        /// PersonenBase row to be 0 and its own AuftragID to be null or refer to an Auftraege row
        /// with the flag 0.
        /// </summary>
        [Display(Name = "Formularvorlagen",
                Description = "INTERNE Bibliothek: Enthält die Vorlagen der Formulare.")]
        Formularvorlagen = 18,
        /// <summary>
        /// Formulare.Dateipfad (alte Formulare)
        /// </summary>
        [Display(Name = "Formulare",
                Description = "INTERNE Bibliothek: Enthält die Definitionen der Formulare.")]
        [Pay(@"DokumentID IN (SELECT [DokumentID] FROM [ZALLELIO].[Formulare] WHERE TechDatenGeloescht = 0 AND (PersonID IS NULL OR PersonID IN (SELECT ID FROM QBASE.PersonenBase WHERE PersonenBase.TechDatenGeloescht = 0)) AND (TeilnahmeverlaufID IS NULL OR TeilnahmeverlaufID IN (SELECT Teilnahmeverlauf.ID FROM QBASE.Teilnahmeverlauf JOIN QBASE.PersonenBase ON PersonenBase.ID = Teilnahmeverlauf.TeilnehmerID WHERE Teilnahmeverlauf.TechDatenGeloescht = 0 AND PersonenBase.TechDatenGeloescht = 0 AND (Teilnahmeverlauf.AuftragID IS NULL OR Teilnahmeverlauf.AuftragID IN (SELECT ID FROM QBASE.Auftraege WHERE Auftraege.TechDatenGeloescht = 0)))) AND (AuftragID IS NULL OR AuftragID IN (SELECT ID FROM QBASE.Auftraege WHERE Auftraege.TechDatenGeloescht = 0)))")]
        Formulare = 19,
        /// <summary>
        /// Vertraege.Dokument
        /// </summary>
        [Pay]
        Verträge = 21,
        /// <summary>
        /// RgD.Dateipfad
        /// </summary>
        [Display(Name = "Rechnungen",
                Description = "INTERNE Bibliothek: Enthält die Protokolle zum KURSNET.")]
        [Pay(@"LinkID IN (SELECT ID FROM [QCASH].[Rechnungen] WHERE TechDatenGeloescht = 0)")]
        Rechnungen = 22,
        /// <summary>
        /// Like Emaw, Bamf and Diagramme, Exportdaten has Display but no Pay, so it carries no
        /// filter attribute at all. That differs from the "1=1" default that an argument-less Pay
        /// supplies.
        /// </summary>
        [Display(Name = "Exportierte Daten",
                Description = "INTERNE Bibliothek: Enthält die exportierten Dateien.")]
        Exportdaten = 23,
        /// <summary>
        /// Kontoauszüge is the reverse case: it has Pay with the "1=1" default but no Display, so
        /// it has a filter attribute yet no display text.
        /// </summary>
        [Pay]
        Kontoauszüge = 24,
        /// <summary>
        /// Diagramme.Dokument
        /// </summary>
        [Display(Name = "Diagramme",
                Description = "INTERNE Bibliothek: Enthält die Diagramme (aktuell nur Orgachart).")]
        Diagramme = 25,
        /// <summary>
        /// LDel.Dateipfad
        /// </summary>
        [Display(Name = "Löschprotokolle",
                Description = "INTERNE Bibliothek: Enthält die über den Bestandsmanager generierten Löschprotokolle.")]
        TnDeleteReceipts = 26,
        /// <summary>
        /// LBR.Dateipfad
        /// </summary>
        [Display(Name = "LBR-Protokolle",
                Description = "INTERNE Bibliothek: Enthält die Transaktionsdaten der LBR-Schnittstelle.")]
        LBRMessages = 27,
        /// <summary>
        /// QReport - RefDoc.Dokument
        /// </summary>
        [Display(Name = "Seriendokumente",
                Description = "INTERNE Bibliothek: Enthält die durch den SgA generierten Seriendokumente, " +
                                "wenn diese im Ergebnis gesplittet wurden.")]
        MultiReferenceDoc = 28,
        /// <summary>
        /// Attr03 (ADateiPfad)
        /// </summary>
        [Display(Name = "Profile für Abrechnungen",
                Description = "INTERNE Bibliothek: Enthält die Abrechnungsprofile der Ressourcen-Abrechnungen.")]
        AbrechnungsProfile = 29,
        /// <summary>
        /// From Tickets through TnAbrechnung, every member pairs a Display with an argument-less
        /// Pay and so gets the "1=1" default. The one exception is Kontakte, which supplies its own
        /// FirmenBase subquery.
        /// </summary>
        [Display(Name = "Tickets",
                                Description = "INTERNE Bibliothek: Enthält die Anlagen der Vorgänge.")]
        [Pay]
        Tickets = 30,
        [Display(Name = "Vorlagen",
                Description = "INTERNE Bibliothek: Enthält die durch den Vorlagenmanager erstellten Vorlagen.")]
        [Pay]
        Templates = 31,
        [Display(Name = "SK: Dateiliste",
                Description = "INTERNE Bibliothek: Enthält die Dateien, die im Seitenkonfigurator oder in eigenen Seiten über das Dateiliste-Element hochgeladen werden.")]
        [Pay]
        PageConfigFilesTool = 32,
        [Display(Name = "SK: Bilder",
                Description = "INTERNE Bibliothek: Enthält die Dateien, die im Seitenkonfigurator oder in eigenen Seiten über das Bild-Element hochgeladen werden.")]
        [Pay]
        PageConfigImageTool = 33,
        [Display(Name = "KURSNET Protokoll",
                Description = "INTERNE Bibliothek: Enthält die Protokolle zum KURSNET.")]
        [Pay]
        KursnetProtocols = 34,
        [Display(Name = "Benutzerdokumente",
                Description = "INTERNE Bibliothek: Enthält die Dokumente der Benutzer.")]
        [Pay]
        Benutzer = 35,
        [Display(Name = "Teamdokumente",
                Description = "INTERNE Bibliothek: Enthält die Dokumente der Teams.")]
        [Pay]
        Teams = 36,
        /// <summary>
        /// The $ prefix on a string with no interpolation holes has no effect, so this is a plain
        /// constant predicate. It keeps only BezID values found in FirmenBase with
        /// TechDatenGeloescht 0.
        /// </summary>
        [Display(Name = "Kontaktdokumente",
                Description = "INTERNE Bibliothek: Enthält die Dokumente der Kontakte.")]
        [Pay($"BezID IN (SELECT FirmenBase.ID FROM QBASE.FirmenBase WHERE FirmenBase.TechDatenGeloescht = 0)")]
        Kontakte = 37,
        [Display(Name = "Dokumente zur Tn-Abrechnung",
                Description = "INTERNE Bibliothek: Enthält die Dokumente aus Teilnahme->Abrechnung.")]
        [Pay]
        TnAbrechnung = 38,
        /// <summary>
        /// Values jump here from 38 to 99. StandardAuswertungsdefinitionen differs from
        /// Standardauswertungsdefinitionen (175) only in the case of one letter. C# treats them as
        /// two members with different values, but any name comparison that ignores case sees the
        /// same text.
        /// </summary>
        [Display(Name = "Standard Reportdefinitionen",
                                Description = "INTERNE Bibliothek: Enthält die Standardauswertungsdefinitionen.")]
        StandardAuswertungsdefinitionen = 99,
        /// <summary>
        /// From __BERICHTE the values run consecutively from 100 to 188: 89 members, none with
        /// attributes. So none of them has Display text or a Pay condition.
        /// </summary>
        __BERICHTE = 100,
        Abrechnungsdokument = 101,
        Aktenvorblätter = 102,
        Allgemeine = 103,
        AllgemeineKategorienBibliothek = 104,
        Anamnese = 105,
        AnlageAnamnese = 106,
        Assoziiert_Dokumente = 107,
        AstAbrechnung = 108,
        AUBescheinigung = 109,
        Auftragsbezogen = 110,
        AuftragsDokumente = 111,
        AuftragStamm = 112,
        AuftragStammakte = 113,
        Auswertung = 114,
        AutoDokument = 115,
        AutomatischeTablettenkasteDerAkteTeilnehmer = 116,
        AutomatischeTablettenkasteMerkmaleAktenteilnehmer = 117,
        AutoTablette = 118,
        /// <summary>
        /// BAMF_Transaktionsdaten, BamfTransaktionen and BamfTransaktionsprotokolle are separate
        /// members from Bamf (15). Only Bamf carries Display text.
        /// </summary>
        BAMF_Transaktionsdaten = 119,
        BAMFInGeOnlineTransaktion = 120,
        BamfTransaktionen = 121,
        BamfTransaktionsprotokolle = 122,
        Bankkonto = 123,
        BaseObject = 124,
        BerichteVorlagenreport = 125,
        ClientProtocolLib = 126,
        CustomPage = 127,
        Datei = 128,
        Datenexporte_EXPORTS_1 = 129,
        Datenmanager = 130,
        Dokumente = 131,
        DokVorlagenBib = 132,
        EigeneDateien = 133,
        EigeneSeiten = 134,
        /// <summary>
        /// EMAW (135) and Emaw (9) differ only in case, so they are distinct members with distinct
        /// values.
        /// </summary>
        EMAW = 135,
        emaw_EMAW_Nachrichten = 136,
        EMAW_EMPFANGEN = 137,
        EmawVerlauf = 138,
        FirmenSchulungsräume = 139,
        ICD10Lexikon = 140,
        ImportExportverzeichnis = 141,
        Intern = 142,
        Kostentraeger = 143,
        KursNetKatalog = 144,
        LBR = 145,
        LBR_Übermittlungsformulare = 146,
        LBRMessage = 147,
        Log = 148,
        Logos = 149,
        Löschprotokolle = 150,
        Maßnahme = 151,
        Maßnahmeakte = 152,
        MitarbeiterDateiSpeicher = 153,
        MitarbeiterPostfächer = 154,
        NichtKategorisiert = 155,
        /// <summary>
        /// NONE (156) is likewise a member separate from None (0). Only None carries the Pay
        /// attribute.
        /// </summary>
        NONE = 156,
        OeffentlicheBibliothek = 157,
        OrgaChart = 158,
        PersonenDokumente = 159,
        PersonenWichtig = 160,
        PersUser = 161,
        ProfileSystem = 162,
        Rechnungenverwaltung = 163,
        RechnungManager = 164,
        Salutation = 165,
        Sammlung_TnFormulare = 166,
        Seriendokumente = 167,
        ServerOnlyObject = 168,
        SozialversicherungDRV = 169,
        Stamm = 170,
        Stammakte = 171,
        Stammsatz_auftragKategorie = 172,
        Stammsatz_kontaktdatenbank = 173,
        Standard = 174,
        Standardauswertungsdefinitionen = 175,
        StandardDokumente = 176,
        TeamAblage = 177,
        TeilnehmerBibliothek = 178,
        TemplateProfiles = 179,
        TnAbrechnungen = 180,
        TnVArchiv = 181,
        Übersetzungen = 182,
        valOpenFiles = 183,
        valStandardDocuments = 184,
        VersandDokumenteTeilnehmer = 185,
        Vertragsklausel = 186,
        Vorlagen_Manager = 187,
        VorlagenProfile = 188
    }
}
