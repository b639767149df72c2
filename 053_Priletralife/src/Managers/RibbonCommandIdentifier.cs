/*
 * Gives each member a fixed integer id, grouped in regions named after ribbon tabs (Registerkarte)
 * and groups (Gruppe). Values mix two schemes: AllgemeinePersonStammdaten through Sprachtestmelden
 * count implicitly from 0 to 118, AuftragFormulare through BibliothekÜbersicht are explicit, and
 * ClubFunktionen through Verträge count implicitly from 128 to 151. Every later member has an
 * explicit value up to 199, with CustomPage at 1000. C# accepts duplicate enum values without
 * error, so each implicit run must stay below the next explicit value.
 */
namespace Priletra.life.Managers;

/// <summary>
/// Eindeutige Ids für Ribbon-Commands
/// </summary>
public enum RibbonCommandIdentifier
{
    #region Registerkarte 'Routinedaten'

    #region Gruppe 'Allgemeine Stammdaten'
    /// <summary>
    /// Implicit numbering starts here at 0; each later member without a value is one higher than
    /// the member before it.
    /// </summary>
    AllgemeinePersonStammdaten,
    WeitereInformationen,
    Stammdatenübersicht,
    TnOnlineDokumente,
    TnLokaleDokumente,
    TnFormulare,
    AllgemeineStammdatenSplit,
    #endregion
    #region Gruppe 'Medizinische Daten'
    Notfallinfo,
    Personalbogen,
    Medikationsblatt,
    AuBescheinigungen, //Arbeitsunfähigkeitsbescheinigungen
    MedizinischeStammdaten,
    Medikation,
    MedizinischeDatenSplit,
    #endregion
    #region Gruppe 'Schul- & Berufsdaten'
    SchuleBeruf,
    Zeugnisse,
    #endregion
    #region Gruppe 'EMAW'
    EmawVerlaufTn,
    EmawVerlaufAuftrag,
    EmawVerlaufMandant,
    EmawArchiv,
    EmawMitteilung,
    EmawSplit,
    #endregion
    #region Gruppe 'BAMF-Schnittstellen'
    BamfTransaktionTn,
    BamfTransaktionAuftrag,
    BamfTransaktionMandant,
    BamfTransaktionSplit,
    BamfDeBeVRegistration,
    BamfDelegierteBenutzerveraltung,
    #endregion
    #region Gruppe 'DRV-Schnittstelle'
    DrvTransaktionen,
    #endregion
    #region Gruppe 'Jobportal'
    Jobportal,
    #endregion
    #endregion

    #region Registerkarte 'Teilnahmedaten'

    #region Gruppe 'Teilnehmerverlauf'
    Teilnahmeverlauf,
    #endregion
    #region Gruppe 'Teilnahmedaten'
    Gruppenzuordnung,
    RessourcenZuweisung,
    TeilnahmeverlaufSplit,
    #endregion
    #region Gruppe '§ 45/125 SGB III' (BAMF-Schnittstelle)
    BamfKursanmeldung,
    #endregion
    #region Gruppe 'Teilnehmerprofil'
    Teilnehmerprofil,
    /// <summary>
    /// ActualPersonPane is 36, so ZieleKompetenzen on the next tab continues at 37.
    /// </summary>
    ActualPersonPane,
    //End Teilnehmerprofil gruppe
    #endregion

    #endregion

    #region Registerkarte 'Förderung & Betreuung'

    #region Gruppe 'Ziele & Kompetenzen'
    ZieleKompetenzen,
    #endregion
    #region Gruppe 'Stärken & Potenziale'
    Sozialanalyse,
    StärkenSchwächenAnalyse,
    Testergebnisse,
    VerlaufsErfolgskontrolle,
    //End Stärken & Schwächen gruppe
    #endregion
    #region Gruppe 'Dokumentationen'
    SozialpädagogischeBetreuung,
    Ausbildungsdokumentation,
    Gesprächsdokumentation,
    AllgemeineNotizen,
    PsychologischeBetreuung,
    TherapeutischeBetreuung,
    DokuLog,
    DokuSplit,
    //End Dokumentationen gruppe
    #endregion
    #region Gruppe 'Ablauf & Inhalte'
    AblaufplanungZiele,
    BausteineAbschnitte,
    Feinziele,
    PraktischeTätigkeiten,
    TnUnterrichte,
    TnLeistungen,
    Ergebnisse,
    Berichte,
    Berichtsheft,
    MarkierteEinträge,
    Handlungsbedarfe,
    Qualifizierungslogbuch,
    QualifizierungÜbersichten,
    //End Ablauf & Inhalte gruppe
    #endregion
    #region Gruppe 'Anwesenheitserfassung'
    Anwesenheitsliste,
    AnwesenheitslisteAuftrag,
    Anwesenheiten,
    Zeiterfassung,
    Maßnahmeeinstieg,
    Maßnahmeausstieg,
    AnwesenheitSplit,
    CustomPersonenliste,
    //End Anwesenheitserfassung gruppe
    #endregion

    #endregion

    #region Registerkarte 'Leistungen & Bescheide'

    #region Gruppe 'Leistungen'
    Leistungen,
    #endregion
    #region Gruppe 'Praktika'
    Praktikaliste,
    #endregion
    #region Gruppe 'Verlaufsbeobachtung'
    VerlaufsbeobachtungBvb,
    VerlaufsbeobachtungAbh,
    VerlaufsbeobachtungAllgemein,
    VerlaufsbeobachtungSub,
    #endregion
    #region Gruppe 'Statistiken'
    Maßnahmeerfolg,
    Teilnehmerzahlen,
    Vermittlungserfolg,
    Beendigungsbilanz,
    Verbleibsbilanz,
    Altersstruktur,
    Herkunftsstatistik,
    MandantStammdaten,
    MandantPersonal,
    Orgastruktur,
    //End Statistiken gruppe
    #endregion

    #endregion

    #region Registerkarte 'Daten & Listen'

    #region Gruppe 'Gruppenverwaltung'
    GruppenverwaltungTn,
    GruppenverwaltungFälle,
    GruppenverwaltungMa,
    GruppenverwaltungMgl,
    GruppenverwaltungSub,
    #endregion
    #region Gruppe 'Adressverwaltung'
    AdressverwaltungTn,
    AdressverwaltungFälle,
    AdressverwaltungMgl,
    AdressverwaltungKontakte,
    AdressverwaltungSplit,
    #endregion
    #region Gruppe 'Planung'
    Ressourcen,
    Ablaufpläne,
    KurseUnterrichte,
    Postfach,
    Termine,
    Aufgaben,
    Reisen,
    Teamboard,
    Kursnet,
    ActualOrderPane,
    #endregion
    #region Gruppe 'Aufträge'
    Aufträge,
    AuftragStammdaten,
    AuftragEinstellungen,
    AuftragMarketing,
    TeilnehmerlisteAuftrag,
    TnAkquise,
    QualifizierungslogbuchAuftrag,
    KursbuchAuftrag,
    DokumenteAuftrag,
    IntegrationskursdatenAuftrag,
    Kursmeldungen,
    /// <summary>
    /// Sprachtestmelden is 118, the last value of the first implicit run. Adding a member anywhere
    /// above it without a value would push it to 119, where it would collide with
    /// Monatsabrechnungen.
    /// </summary>
    Sprachtestmelden,
    /// <summary>
    /// Explicit values begin here and are not in listing order: this member and the Abrechnung
    /// group mix 178, 185, 179, 192, 193 and 183 with 119 and 120.
    /// </summary>
    AuftragFormulare = 178,
    //End Aufträge gruppe
    #endregion
    #region Gruppe 'Abrechnung'
    AsaKontingentübersicht = 185,
    DeuFövSprachkursdatenAuftrag = 179,
    AbrechnungBgsListe = 192,
    AbrechnungAvgsListe = 193,
    AuftragLeistungen = 183,
    /// <summary>
    /// Monatsabrechnungen = 119 follows directly after Sprachtestmelden (118) in numeric order,
    /// even though five members with higher values sit between them.
    /// </summary>
    Monatsabrechnungen = 119,
    Maßnahmeberichte = 120,
    LeistungenSplit = 194,
    AuftragLeistungenOverview = 184,
    #endregion
    #region Gruppe 'Dokumente'
    OnlineBibliotheken = 121,
    OnlineBibliothekenConfig = 122,
    Dateitypen = 123,
    DokumentErstellen = 124,
    /// <summary>
    /// DokumentFinden jumps from 124 to 126; BibliothekÜbersicht = 127 then sets the base for the
    /// implicit values that follow.
    /// </summary>
    DokumentFinden = 126,
    BibliothekÜbersicht = 127,
    #endregion
    #region Gruppe 'Mitgliederverwaltung'
    /// <summary>
    /// ClubFunktionen takes 128 implicitly from BibliothekÜbersicht = 127, so changing that value
    /// shifts this whole run.
    /// </summary>
    ClubFunktionen,
    Mitgliederliste,
    Mitgliedschaften,
    Mitgliedsbeiträge,
    Haushaltsplanung,
    SpartenGruppen,
    Mitgliederzahlen,
    Beitragsstruktur,
    Reisekosten,
    #endregion
    #region Gruppe 'Finanzen'
    KontenKostenstellen,
    Rechnungsschreibung,
    Buchungen,
    OffenePosten,
    Kontomanager,
    OnlineBanking,
    BuchungenSplit,
    BankingSplit,
    SummenSalden,
    Rechnungsausgangsbuch,
    DosbExport,
    Belegimport,
    DatevDatenaustausch,
    //End Finanzen gruppe
    #endregion
    #region Gruppe 'Personaldaten'
    Arbeitsverhältnis,
    /// <summary>
    /// Verträge is 151, the last value of the second implicit run. Any member added without a value
    /// between ClubFunktionen and here pushes it to 152, where it collides with Aktivierung.
    /// </summary>
    Verträge,
    /// <summary>
    /// The Velnonix and SsaAuswertung ids 186 to 191 sit apart from the sequence that starts at 152
    /// in the next group.
    /// </summary>
    VelnonixObjektklassen = 186,
    VelnonixCodes = 187,
    VelnonixUsers = 188,
    VelnonixProdukte = 189,
    VelnonixOrders = 190,
    SsaAuswertung = 191,
    #endregion
    #region Gruppe 'Hintergrunddienste'
    /// <summary>
    /// Aktivierung = 152 picks up right after Verträge (151), so the two numbering schemes meet
    /// here without a gap.
    /// </summary>
    Aktivierung = 152,
    Datenbanken = 153,
    Telefonjournal = 154,
    Update = 155,
    Nachrichtenverteilung = 156,
    Nachrichten = 157,
    /// <summary>
    /// FristenTn = 199 is the highest value below CustomPage, and members spread over several
    /// groups take every value from 178 to 199.
    /// </summary>
    Fristen = 196,
    FristenUser = 197,
    FristenProject = 198,
    FristenTn = 199,
    #endregion
    #region Gruppe 'Warenwirtschaftsdaten'
    Bestandsliste = 158,
    Vorgänge = 159,
    #endregion
    #region Gruppe 'System'
    QmKennzahlen = 160,
    HsDatenaustausch = 181,
    PriletraLifeOnline = 182,
    #endregion

    #endregion

    #region Registerkarte 'Systemverwaltung'

    #region Gruppe 'Optionen'
    LocalSettings = 161,
    CheckUpdate = 162,
    #endregion
    #region Gruppe 'Hilfe'
    HelpExtern = 163,
    SupportRemoteMaintenance = 164,
    #endregion
    #region Gruppe 'Datenbanken'
    ChangeDatabase = 165,
    #endregion
    #region Gruppe 'Buchungsbelege'
    BuchungenPrimanota = 166,
    #endregion
    #region Gruppe 'Datenbestand'
    Print = 167,
    Save = 168,
    Logoff = 169,
    #endregion
    #region Gruppe 'Mandant'
    ChangeMandant = 170,
    ReloadActualPerson = 171,
    #endregion
    #region Gruppe 'Start'
    StartPage = 172,
    #endregion
    #region Gruppe 'Ansicht'
    AccountPersonal = 173,
    AccountProject = 174,
    AccountCash = 175,
    DokumenteUser = 176,
    DokumenteTeams = 177,
    #endregion

    #endregion

    /// <summary>
    /// KundenStatistik = 180 stands outside every region, between the Systemverwaltung tab and the
    /// VelnoNix region.
    /// </summary>
    KundenStatistik = 180,
    #region Registerkarte 'VelnoNix'

    /// <summary>
    /// ActualFiscalYearPane = 195 fills the value between LeistungenSplit (194) and Fristen (196).
    /// </summary>
    ActualFiscalYearPane = 195,
    #endregion

    // Eine Identifier auf dem eine Rehauptseite statisch geladen werden kann.
    CustomPage = 1000
}
