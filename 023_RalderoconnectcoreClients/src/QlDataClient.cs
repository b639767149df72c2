using System.CodeDom.Compiler;
using Microsoft.OData.Client;

namespace Raldero.connect.core.Clients;

/// <summary>
/// Provides access to a web service containing data.
/// </summary>
public partial class QlDataClient : DataServiceContext, IDisposable
{
    /// <summary>
    /// AccessRights
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AccessRights>? _AccessRights;
    
    /// <summary>
    /// AdressenBase
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AdressenBase>? _AdressenBase;
    
    /// <summary>
    /// AdressenTelefonIndex
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AdressenTelefonIndex>? _AdressenTelefonIndex;
    
    /// <summary>
    /// AghAbrechnungen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AghAbrechnungen>? _AghAbrechnungen;
    
    /// <summary>
    /// AghAbrechnungenEreignisse
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AghAbrechnungenEreignisse>? _AghAbrechnungenEreignisse;
    
    /// <summary>
    /// AghAbrechnungenTn
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AghAbrechnungenTn>? _AghAbrechnungenTn;
    
    /// <summary>
    /// AghBerichte
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AghBerichte>? _AghBerichte;
    
    /// <summary>
    /// Akquise
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Akquise>? _Akquise;
    
    /// <summary>
    /// Aktivierung
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Aktivierung>? _Aktivierung;
    
    /// <summary>
    /// Angebote
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Angebote>? _Angebote;
    
    /// <summary>
    /// AnwesenheitAUB
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AnwesenheitAUB>? _AnwesenheitAUB;
    
    /// <summary>
    /// Anwesenheitsschluessel
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Anwesenheitsschluessel>? _Anwesenheitsschluessel;
    
    /// <summary>
    /// AnwesenheitsschluesselMandanten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AnwesenheitsschluesselMandanten>? _AnwesenheitsschluesselMandanten;
    
    /// <summary>
    /// AnwesenheitsschluesselMassnahmen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AnwesenheitsschluesselMassnahmen>? _AnwesenheitsschluesselMassnahmen;
    
    /// <summary>
    /// AnwesenheitsschluesselSummen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AnwesenheitsschluesselSummen>? _AnwesenheitsschluesselSummen;
    
    /// <summary>
    /// AnwesenheitsschluesselVorlagen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AnwesenheitsschluesselVorlagen>? _AnwesenheitsschluesselVorlagen;
    
    /// <summary>
    /// AnwesenheitTn
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AnwesenheitTn>? _AnwesenheitTn;
    
    /// <summary>
    /// AnwesenheitTnTexte
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AnwesenheitTnTexte>? _AnwesenheitTnTexte;
    
    /// <summary>
    /// Arbeitszeiten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Arbeitszeiten>? _Arbeitszeiten;
    
    /// <summary>
    /// ArbeitszeitenTage
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ArbeitszeitenTage>? _ArbeitszeitenTage;
    
    /// <summary>
    /// AsaAbrechnungen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AsaAbrechnungen>? _AsaAbrechnungen;
    
    /// <summary>
    /// AsaAbrechnungenTn
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AsaAbrechnungenTn>? _AsaAbrechnungenTn;
    
    /// <summary>
    /// AspNetRoles
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AspNetRoles>? _AspNetRoles;
    
    /// <summary>
    /// AspNetUserClaims
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AspNetUserClaims>? _AspNetUserClaims;
    
    /// <summary>
    /// AspNetUserLogins
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AspNetUserLogins>? _AspNetUserLogins;
    
    /// <summary>
    /// AspNetUserRoles
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AspNetUserRoles>? _AspNetUserRoles;
    
    /// <summary>
    /// AspNetUsers
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AspNetUsers>? _AspNetUsers;
    
    /// <summary>
    /// Aufgaben
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Aufgaben>? _Aufgaben;
    
    /// <summary>
    /// Auftraege
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Auftraege>? _Auftraege;
    
    /// <summary>
    /// AuftraegeDebitoren
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AuftraegeDebitoren>? _AuftraegeDebitoren;
    
    /// <summary>
    /// AuftraegeDurchführungsorte
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AuftraegeDurchführungsorte>? _AuftraegeDurchführungsorte;
    
    /// <summary>
    /// AuftraegeEmawAwAutomatikLog
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AuftraegeEmawAwAutomatikLog>? _AuftraegeEmawAwAutomatikLog;
    
    /// <summary>
    /// AuftraegeEmawDaten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AuftraegeEmawDaten>? _AuftraegeEmawDaten;
    
    /// <summary>
    /// AuftraegeEmawNummern
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AuftraegeEmawNummern>? _AuftraegeEmawNummern;
    
    /// <summary>
    /// AuftraegeInGeDaten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AuftraegeInGeDaten>? _AuftraegeInGeDaten;
    
    /// <summary>
    /// AuftraegeInGeDatenUnterrichtszeiten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AuftraegeInGeDatenUnterrichtszeiten>? _AuftraegeInGeDatenUnterrichtszeiten;
    
    /// <summary>
    /// AuftraegeKonfig
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AuftraegeKonfig>? _AuftraegeKonfig;
    
    /// <summary>
    /// AuftraegeKursNet
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AuftraegeKursNet>? _AuftraegeKursNet;
    
    /// <summary>
    /// AuftraegeKursNetVeranstaltungen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AuftraegeKursNetVeranstaltungen>? _AuftraegeKursNetVeranstaltungen;
    
    /// <summary>
    /// AuftraegeLehrmittel
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AuftraegeLehrmittel>? _AuftraegeLehrmittel;
    
    /// <summary>
    /// AuftraegeStufen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AuftraegeStufen>? _AuftraegeStufen;
    
    /// <summary>
    /// AuftraegeTypen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AuftraegeTypen>? _AuftraegeTypen;
    
    /// <summary>
    /// AuftraegeTypenStandardstufen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AuftraegeTypenStandardstufen>? _AuftraegeTypenStandardstufen;
    
    /// <summary>
    /// AuftraegeUnterbrechungen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AuftraegeUnterbrechungen>? _AuftraegeUnterbrechungen;
    
    /// <summary>
    /// AuftraegeZustaendigkeiten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AuftraegeZustaendigkeiten>? _AuftraegeZustaendigkeiten;
    
    /// <summary>
    /// AufträgeKompetenzen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AufträgeKompetenzen>? _AufträgeKompetenzen;
    
    /// <summary>
    /// AufträgeLeistungen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AufträgeLeistungen>? _AufträgeLeistungen;
    
    /// <summary>
    /// AufträgeLeistungsfaktoren
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AufträgeLeistungsfaktoren>? _AufträgeLeistungsfaktoren;
    
    /// <summary>
    /// Auftragschecklisten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Auftragschecklisten>? _Auftragschecklisten;
    
    /// <summary>
    /// AuftragschecklistenTN
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AuftragschecklistenTN>? _AuftragschecklistenTN;
    
    /// <summary>
    /// Ausschreibungen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Ausschreibungen>? _Ausschreibungen;
    
    /// <summary>
    /// AusschreibungenVergabearten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AusschreibungenVergabearten>? _AusschreibungenVergabearten;
    
    /// <summary>
    /// Bankleitzahlen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Bankleitzahlen>? _Bankleitzahlen;
    
    /// <summary>
    /// Banktransaktionen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Banktransaktionen>? _Banktransaktionen;
    
    /// <summary>
    /// Bankverbindungen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Bankverbindungen>? _Bankverbindungen;
    
    /// <summary>
    /// BankverbindungenUmsätze
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<BankverbindungenUmsätze>? _BankverbindungenUmsätze;
    
    /// <summary>
    /// BausteineTn
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<BausteineTn>? _BausteineTn;
    
    /// <summary>
    /// BausteineTnAbschnitte
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<BausteineTnAbschnitte>? _BausteineTnAbschnitte;
    
    /// <summary>
    /// Bausteinfilter
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Bausteinfilter>? _Bausteinfilter;
    
    /// <summary>
    /// Beendigungsgruende
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Beendigungsgruende>? _Beendigungsgruende;
    
    /// <summary>
    /// Beiträge
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Beiträge>? _Beiträge;
    
    /// <summary>
    /// Berichte
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Berichte>? _Berichte;
    
    /// <summary>
    /// Berichtshefte
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Berichtshefte>? _Berichtshefte;
    
    /// <summary>
    /// BerichtshefteEinträge
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<BerichtshefteEinträge>? _BerichtshefteEinträge;
    
    /// <summary>
    /// BerichtshefteEinträgeTexte
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<BerichtshefteEinträgeTexte>? _BerichtshefteEinträgeTexte;
    
    /// <summary>
    /// Berichtsprofile
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Berichtsprofile>? _Berichtsprofile;
    
    /// <summary>
    /// Berufsdaten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Berufsdaten>? _Berufsdaten;
    
    /// <summary>
    /// BerufsdatenAusbildungen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<BerufsdatenAusbildungen>? _BerufsdatenAusbildungen;
    
    /// <summary>
    /// BerufsdatenPraktika
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<BerufsdatenPraktika>? _BerufsdatenPraktika;
    
    /// <summary>
    /// BerufsdatenQualifikationen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<BerufsdatenQualifikationen>? _BerufsdatenQualifikationen;
    
    /// <summary>
    /// BerufsdatenWerdegang
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<BerufsdatenWerdegang>? _BerufsdatenWerdegang;
    
    /// <summary>
    /// Berufsfelder
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Berufsfelder>? _Berufsfelder;
    
    /// <summary>
    /// Betriebe
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Betriebe>? _Betriebe;
    
    /// <summary>
    /// BetriebeAusbildungsberufe
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<BetriebeAusbildungsberufe>? _BetriebeAusbildungsberufe;
    
    /// <summary>
    /// BetriebeTätigkeiten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<BetriebeTätigkeiten>? _BetriebeTätigkeiten;
    
    /// <summary>
    /// Beurteilungen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Beurteilungen>? _Beurteilungen;
    
    /// <summary>
    /// Beziehungen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Beziehungen>? _Beziehungen;
    
    /// <summary>
    /// Beziehungsarten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Beziehungsarten>? _Beziehungsarten;
    
    /// <summary>
    /// Branchen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Branchen>? _Branchen;
    
    /// <summary>
    /// Buchungen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Buchungen>? _Buchungen;
    
    /// <summary>
    /// BuchungExportBuchungen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<BuchungExportBuchungen>? _BuchungExportBuchungen;
    
    /// <summary>
    /// BuchungExportPersonenkonten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<BuchungExportPersonenkonten>? _BuchungExportPersonenkonten;
    
    /// <summary>
    /// BuchungExportSachkonten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<BuchungExportSachkonten>? _BuchungExportSachkonten;
    
    /// <summary>
    /// BuchungExportStapel
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<BuchungExportStapel>? _BuchungExportStapel;
    
    /// <summary>
    /// Buchungslisten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Buchungslisten>? _Buchungslisten;
    
    /// <summary>
    /// BuchungslistenBuchungen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<BuchungslistenBuchungen>? _BuchungslistenBuchungen;
    
    /// <summary>
    /// BuchungslistenFestschreibungen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<BuchungslistenFestschreibungen>? _BuchungslistenFestschreibungen;
    
    /// <summary>
    /// BuchungslistenLeistungsarten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<BuchungslistenLeistungsarten>? _BuchungslistenLeistungsarten;
    
    /// <summary>
    /// Buchungsstapel
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Buchungsstapel>? _Buchungsstapel;
    
    /// <summary>
    /// Bundeslaender
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Bundeslaender>? _Bundeslaender;
    
    /// <summary>
    /// Certificates
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Certificates>? _Certificates;
    
    /// <summary>
    /// CertificatesHistory
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<CertificatesHistory>? _CertificatesHistory;
    
    /// <summary>
    /// Config
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Config>? _Config;
    
    /// <summary>
    /// ControllingStatus
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ControllingStatus>? _ControllingStatus;
    
    /// <summary>
    /// Countries
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Countries>? _Countries;
    
    /// <summary>
    /// CountryStates
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<CountryStates>? _CountryStates;
    
    /// <summary>
    /// DeBeVUsers
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<DeBeVUsers>? _DeBeVUsers;
    
    /// <summary>
    /// Dokumente
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Dokumente>? _Dokumente;
    
    /// <summary>
    /// DokumenteDaten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<DokumenteDaten>? _DokumenteDaten;
    
    /// <summary>
    /// DokumenteMeta
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<DokumenteMeta>? _DokumenteMeta;
    
    /// <summary>
    /// Dokumententypen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Dokumententypen>? _Dokumententypen;
    
    /// <summary>
    /// Dokumentkategorien
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Dokumentkategorien>? _Dokumentkategorien;
    
    /// <summary>
    /// DokumentPfade
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<DokumentPfade>? _DokumentPfade;
    
    /// <summary>
    /// EintraegeAusbildungsdoku
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<EintraegeAusbildungsdoku>? _EintraegeAusbildungsdoku;
    
    /// <summary>
    /// EintraegeBase
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<EintraegeBase>? _EintraegeBase;
    
    /// <summary>
    /// EintraegeGespraechsnotizen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<EintraegeGespraechsnotizen>? _EintraegeGespraechsnotizen;
    
    /// <summary>
    /// EintraegeNotizen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<EintraegeNotizen>? _EintraegeNotizen;
    
    /// <summary>
    /// EintraegeSozpaedBetreuung
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<EintraegeSozpaedBetreuung>? _EintraegeSozpaedBetreuung;
    
    /// <summary>
    /// EintraegeVerlaufsErfolgskontrolle
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<EintraegeVerlaufsErfolgskontrolle>? _EintraegeVerlaufsErfolgskontrolle;
    
    /// <summary>
    /// EinträgeGesprächsnotizenPartner
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<EinträgeGesprächsnotizenPartner>? _EinträgeGesprächsnotizenPartner;
    
    /// <summary>
    /// EinträgeThemen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<EinträgeThemen>? _EinträgeThemen;
    
    /// <summary>
    /// EntryBase
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<EntryBase>? _EntryBase;
    
    /// <summary>
    /// EntryBaseCategoryLinks
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<EntryBaseCategoryLinks>? _EntryBaseCategoryLinks;
    
    /// <summary>
    /// EntryCategories
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<EntryCategories>? _EntryCategories;
    
    /// <summary>
    /// EntryLinks
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<EntryLinks>? _EntryLinks;
    
    /// <summary>
    /// Ereignisse
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Ereignisse>? _Ereignisse;
    
    /// <summary>
    /// EreignisseAnlagen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<EreignisseAnlagen>? _EreignisseAnlagen;
    
    /// <summary>
    /// Errorcodes
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Errorcodes>? _Errorcodes;
    
    /// <summary>
    /// Export
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Export>? _Export;
    
    /// <summary>
    /// ExternalProviders
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ExternalProviders>? _ExternalProviders;
    
    /// <summary>
    /// Fachverbände
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Fachverbände>? _Fachverbände;
    
    /// <summary>
    /// Fahrkostenlisten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Fahrkostenlisten>? _Fahrkostenlisten;
    
    /// <summary>
    /// FahrkostenlistenTn
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<FahrkostenlistenTn>? _FahrkostenlistenTn;
    
    /// <summary>
    /// FahrkostenlistenTnFehlzeiten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<FahrkostenlistenTnFehlzeiten>? _FahrkostenlistenTnFehlzeiten;
    
    /// <summary>
    /// FahrkostenlistenTnPositionen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<FahrkostenlistenTnPositionen>? _FahrkostenlistenTnPositionen;
    
    /// <summary>
    /// Fälle
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Fälle>? _Fälle;
    
    /// <summary>
    /// Feiertage
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Feiertage>? _Feiertage;
    
    /// <summary>
    /// FeiertageBundesländer
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<FeiertageBundesländer>? _FeiertageBundesländer;
    
    /// <summary>
    /// Feinziele
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Feinziele>? _Feinziele;
    
    /// <summary>
    /// FeinzieleAufgaben
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<FeinzieleAufgaben>? _FeinzieleAufgaben;
    
    /// <summary>
    /// FilterCategoriesBase
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<FilterCategoriesBase>? _FilterCategoriesBase;
    
    /// <summary>
    /// Filterfelder
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Filterfelder>? _Filterfelder;
    
    /// <summary>
    /// FilterfelderAdressen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<FilterfelderAdressen>? _FilterfelderAdressen;
    
    /// <summary>
    /// FilterfelderAufträge
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<FilterfelderAufträge>? _FilterfelderAufträge;
    
    /// <summary>
    /// FilterfelderEintraege
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<FilterfelderEintraege>? _FilterfelderEintraege;
    
    /// <summary>
    /// FilterfelderGruppen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<FilterfelderGruppen>? _FilterfelderGruppen;
    
    /// <summary>
    /// FilterfelderKontakte
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<FilterfelderKontakte>? _FilterfelderKontakte;
    
    /// <summary>
    /// FilterfelderMitgliedschaften
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<FilterfelderMitgliedschaften>? _FilterfelderMitgliedschaften;
    
    /// <summary>
    /// FilterfelderRessourcenarten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<FilterfelderRessourcenarten>? _FilterfelderRessourcenarten;
    
    /// <summary>
    /// FilterfelderRessourcenEinträge
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<FilterfelderRessourcenEinträge>? _FilterfelderRessourcenEinträge;
    
    /// <summary>
    /// FilterfelderTn
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<FilterfelderTn>? _FilterfelderTn;
    
    /// <summary>
    /// FilterfelderUnterrichte
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<FilterfelderUnterrichte>? _FilterfelderUnterrichte;
    
    /// <summary>
    /// FilterfelderVerträge
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<FilterfelderVerträge>? _FilterfelderVerträge;
    
    /// <summary>
    /// FilterfelderVorgänge
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<FilterfelderVorgänge>? _FilterfelderVorgänge;
    
    /// <summary>
    /// FilterfelderVorgängeArbeitsschritte
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<FilterfelderVorgängeArbeitsschritte>? _FilterfelderVorgängeArbeitsschritte;
    
    /// <summary>
    /// FirmenAbteilungen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<FirmenAbteilungen>? _FirmenAbteilungen;
    
    /// <summary>
    /// FirmenAdressen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<FirmenAdressen>? _FirmenAdressen;
    
    /// <summary>
    /// FirmenBase
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<FirmenBase>? _FirmenBase;
    
    /// <summary>
    /// Formulare
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Formulare>? _Formulare;
    
    /// <summary>
    /// Formularvorlagen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Formularvorlagen>? _Formularvorlagen;
    
    /// <summary>
    /// Funktionen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Funktionen>? _Funktionen;
    
    /// <summary>
    /// GästeReg
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<GästeReg>? _GästeReg;
    
    /// <summary>
    /// Geldtransferlisten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Geldtransferlisten>? _Geldtransferlisten;
    
    /// <summary>
    /// GeldtransferlistenBuchungen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<GeldtransferlistenBuchungen>? _GeldtransferlistenBuchungen;
    
    /// <summary>
    /// GeldtransferlistenFelder
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<GeldtransferlistenFelder>? _GeldtransferlistenFelder;
    
    /// <summary>
    /// GeldtransferlistenProfile
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<GeldtransferlistenProfile>? _GeldtransferlistenProfile;
    
    /// <summary>
    /// GeldtransferlistenSpalteneinstellungen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<GeldtransferlistenSpalteneinstellungen>? _GeldtransferlistenSpalteneinstellungen;
    
    /// <summary>
    /// GeldtransferlistenWerte
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<GeldtransferlistenWerte>? _GeldtransferlistenWerte;
    
    /// <summary>
    /// Geräte
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Geräte>? _Geräte;
    
    /// <summary>
    /// Haushalt
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Haushalt>? _Haushalt;
    
    /// <summary>
    /// HaushaltPositionen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<HaushaltPositionen>? _HaushaltPositionen;
    
    /// <summary>
    /// Institutionen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Institutionen>? _Institutionen;
    
    /// <summary>
    /// InstitutionenAnsprechpartner
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<InstitutionenAnsprechpartner>? _InstitutionenAnsprechpartner;
    
    /// <summary>
    /// Institutionsarten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Institutionsarten>? _Institutionsarten;
    
    /// <summary>
    /// Jobnetzwerk
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Jobnetzwerk>? _Jobnetzwerk;
    
    /// <summary>
    /// JobnetzwerkLog
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<JobnetzwerkLog>? _JobnetzwerkLog;
    
    /// <summary>
    /// KbDokumente
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<KbDokumente>? _KbDokumente;
    
    /// <summary>
    /// KbDokumenteArtikel
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<KbDokumenteArtikel>? _KbDokumenteArtikel;
    
    /// <summary>
    /// KbDokumenteHistorie
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<KbDokumenteHistorie>? _KbDokumenteHistorie;
    
    /// <summary>
    /// KbDokumenteVorgänge
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<KbDokumenteVorgänge>? _KbDokumenteVorgänge;
    
    /// <summary>
    /// Kompetenzen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Kompetenzen>? _Kompetenzen;
    
    /// <summary>
    /// Kontakte
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Kontakte>? _Kontakte;
    
    /// <summary>
    /// KontakteAnsprechpartner
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<KontakteAnsprechpartner>? _KontakteAnsprechpartner;
    
    /// <summary>
    /// Kontaktefilter
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Kontaktefilter>? _Kontaktefilter;
    
    /// <summary>
    /// KontaktefilterReg
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<KontaktefilterReg>? _KontaktefilterReg;
    
    /// <summary>
    /// KontakteGesprächsnotizen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<KontakteGesprächsnotizen>? _KontakteGesprächsnotizen;
    
    /// <summary>
    /// Konten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Konten>? _Konten;
    
    /// <summary>
    /// KontenBWA
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<KontenBWA>? _KontenBWA;
    
    /// <summary>
    /// KontenBWAEintraege
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<KontenBWAEintraege>? _KontenBWAEintraege;
    
    /// <summary>
    /// Kontingente
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Kontingente>? _Kontingente;
    
    /// <summary>
    /// Kostenpauschalen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Kostenpauschalen>? _Kostenpauschalen;
    
    /// <summary>
    /// Kostenstellen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Kostenstellen>? _Kostenstellen;
    
    /// <summary>
    /// Krankenkassen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Krankenkassen>? _Krankenkassen;
    
    /// <summary>
    /// Laender
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Laender>? _Laender;
    
    /// <summary>
    /// Lehrmittel
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Lehrmittel>? _Lehrmittel;
    
    /// <summary>
    /// Lehrpläne
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Lehrpläne>? _Lehrpläne;
    
    /// <summary>
    /// LehrpläneAusbildungsbausteine
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<LehrpläneAusbildungsbausteine>? _LehrpläneAusbildungsbausteine;
    
    /// <summary>
    /// LehrpläneInhalte
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<LehrpläneInhalte>? _LehrpläneInhalte;
    
    /// <summary>
    /// LehrpläneQualifizierungsbausteine
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<LehrpläneQualifizierungsbausteine>? _LehrpläneQualifizierungsbausteine;
    
    /// <summary>
    /// Leistungen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Leistungen>? _Leistungen;
    
    /// <summary>
    /// Leistungsarten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Leistungsarten>? _Leistungsarten;
    
    /// <summary>
    /// LockEntry
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<LockEntry>? _LockEntry;
    
    /// <summary>
    /// Log
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Log>? _Log;
    
    /// <summary>
    /// LogChanges
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<LogChanges>? _LogChanges;
    
    /// <summary>
    /// LostFoundObjects
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<LostFoundObjects>? _LostFoundObjects;
    
    /// <summary>
    /// MandantAccess
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<MandantAccess>? _MandantAccess;
    
    /// <summary>
    /// Mandanten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Mandanten>? _Mandanten;
    
    /// <summary>
    /// MandantenBgRegistration
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<MandantenBgRegistration>? _MandantenBgRegistration;
    
    /// <summary>
    /// Massnahmeergebnisse
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Massnahmeergebnisse>? _Massnahmeergebnisse;
    
    /// <summary>
    /// MaßnahmeergebnisseWeitereEntwicklung
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<MaßnahmeergebnisseWeitereEntwicklung>? _MaßnahmeergebnisseWeitereEntwicklung;
    
    /// <summary>
    /// Massnahmeplanung
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Massnahmeplanung>? _Massnahmeplanung;
    
    /// <summary>
    /// MassnahmeplanungTn
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<MassnahmeplanungTn>? _MassnahmeplanungTn;
    
    /// <summary>
    /// MassnahmeplanungTnSchritte
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<MassnahmeplanungTnSchritte>? _MassnahmeplanungTnSchritte;
    
    /// <summary>
    /// Massnahmeziele
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Massnahmeziele>? _Massnahmeziele;
    
    /// <summary>
    /// MedDat
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<MedDat>? _MedDat;
    
    /// <summary>
    /// MedDatDiagnosen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<MedDatDiagnosen>? _MedDatDiagnosen;
    
    /// <summary>
    /// MedDatImpfungen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<MedDatImpfungen>? _MedDatImpfungen;
    
    /// <summary>
    /// MedDatMedikation
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<MedDatMedikation>? _MedDatMedikation;
    
    /// <summary>
    /// MedDatPBetreuung
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<MedDatPBetreuung>? _MedDatPBetreuung;
    
    /// <summary>
    /// MedDatTBetreuung
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<MedDatTBetreuung>? _MedDatTBetreuung;
    
    /// <summary>
    /// MedDatUntersuchungen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<MedDatUntersuchungen>? _MedDatUntersuchungen;
    
    /// <summary>
    /// MedDatZuständigkeiten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<MedDatZuständigkeiten>? _MedDatZuständigkeiten;
    
    /// <summary>
    /// Meilensteine
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Meilensteine>? _Meilensteine;
    
    /// <summary>
    /// Messages
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Messages>? _Messages;
    
    /// <summary>
    /// Mieter
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Mieter>? _Mieter;
    
    /// <summary>
    /// Mietobjekte
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Mietobjekte>? _Mietobjekte;
    
    /// <summary>
    /// MietobjekteAufgaben
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<MietobjekteAufgaben>? _MietobjekteAufgaben;
    
    /// <summary>
    /// MietobjekteAufwendungen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<MietobjekteAufwendungen>? _MietobjekteAufwendungen;
    
    /// <summary>
    /// MietobjekteSperrzeiten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<MietobjekteSperrzeiten>? _MietobjekteSperrzeiten;
    
    /// <summary>
    /// Mitarbeiter
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Mitarbeiter>? _Mitarbeiter;
    
    /// <summary>
    /// Mitglieder
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Mitglieder>? _Mitglieder;
    
    /// <summary>
    /// MitgliederFunktionen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<MitgliederFunktionen>? _MitgliederFunktionen;
    
    /// <summary>
    /// Mitgliedsbeiträge
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Mitgliedsbeiträge>? _Mitgliedsbeiträge;
    
    /// <summary>
    /// Mitgliedschaften
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Mitgliedschaften>? _Mitgliedschaften;
    
    /// <summary>
    /// MitgliedschaftenHistorie
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<MitgliedschaftenHistorie>? _MitgliedschaftenHistorie;
    
    /// <summary>
    /// ObjectClasses
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ObjectClasses>? _ObjectClasses;
    
    /// <summary>
    /// Objects
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Objects>? _Objects;
    
    /// <summary>
    /// ObjectStateChanges
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ObjectStateChanges>? _ObjectStateChanges;
    
    /// <summary>
    /// PageConfiguration
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<PageConfiguration>? _PageConfiguration;
    
    /// <summary>
    /// PersonenAdressen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<PersonenAdressen>? _PersonenAdressen;
    
    /// <summary>
    /// PersonenBase
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<PersonenBase>? _PersonenBase;
    
    /// <summary>
    /// PersonenFirmenadressenReg
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<PersonenFirmenadressenReg>? _PersonenFirmenadressenReg;
    
    /// <summary>
    /// PersonenInfos
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<PersonenInfos>? _PersonenInfos;
    
    /// <summary>
    /// PersonenInfosKinder
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<PersonenInfosKinder>? _PersonenInfosKinder;
    
    /// <summary>
    /// Positionen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Positionen>? _Positionen;
    
    /// <summary>
    /// Postleitzahlen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Postleitzahlen>? _Postleitzahlen;
    
    /// <summary>
    /// Praktika
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Praktika>? _Praktika;
    
    /// <summary>
    /// ProducerObjectclassesReg
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ProducerObjectclassesReg>? _ProducerObjectclassesReg;
    
    /// <summary>
    /// Producers
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Producers>? _Producers;
    
    /// <summary>
    /// Productcategories
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Productcategories>? _Productcategories;
    
    /// <summary>
    /// Products
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Products>? _Products;
    
    /// <summary>
    /// Produktbilder
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Produktbilder>? _Produktbilder;
    
    /// <summary>
    /// Produkte
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Produkte>? _Produkte;
    
    /// <summary>
    /// Produktgruppen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Produktgruppen>? _Produktgruppen;
    
    /// <summary>
    /// ProfilingTn
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ProfilingTn>? _ProfilingTn;
    
    /// <summary>
    /// ProfilingTnErgebnisse1
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ProfilingTnErgebnisse1>? _ProfilingTnErgebnisse1;
    
    /// <summary>
    /// ProfilingTnErgebnisse2
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ProfilingTnErgebnisse2>? _ProfilingTnErgebnisse2;
    
    /// <summary>
    /// ProfilingTnFormulare
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ProfilingTnFormulare>? _ProfilingTnFormulare;
    
    /// <summary>
    /// ProfilingTnWerte
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ProfilingTnWerte>? _ProfilingTnWerte;
    
    /// <summary>
    /// ProfilingVorlagen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ProfilingVorlagen>? _ProfilingVorlagen;
    
    /// <summary>
    /// ProfilingVorlagenFormulare
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ProfilingVorlagenFormulare>? _ProfilingVorlagenFormulare;
    
    /// <summary>
    /// ProfilingVorlagenFormulareIndikatoren
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ProfilingVorlagenFormulareIndikatoren>? _ProfilingVorlagenFormulareIndikatoren;
    
    /// <summary>
    /// ProfilingVorlagenIndikatoren
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ProfilingVorlagenIndikatoren>? _ProfilingVorlagenIndikatoren;
    
    /// <summary>
    /// ProfilingVorlagenKompetenzen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ProfilingVorlagenKompetenzen>? _ProfilingVorlagenKompetenzen;
    
    /// <summary>
    /// ProfilingVorlagenPunkte
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ProfilingVorlagenPunkte>? _ProfilingVorlagenPunkte;
    
    /// <summary>
    /// Pruefungsergebnisse
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Pruefungsergebnisse>? _Pruefungsergebnisse;
    
    /// <summary>
    /// PriletraAktivierungsnummern
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<PriletraAktivierungsnummern>? _PriletraAktivierungsnummern;
    
    /// <summary>
    /// PriletraAktivierungsnummernDbReg
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<PriletraAktivierungsnummernDbReg>? _PriletraAktivierungsnummernDbReg;
    
    /// <summary>
    /// PriletraInstallations
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<PriletraInstallations>? _PriletraInstallations;
    
    /// <summary>
    /// PriletraRechnungenTn
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<PriletraRechnungenTn>? _PriletraRechnungenTn;
    
    /// <summary>
    /// PriletraSupportReports
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<PriletraSupportReports>? _PriletraSupportReports;
    
    /// <summary>
    /// PriletraTnStatistik
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<PriletraTnStatistik>? _PriletraTnStatistik;
    
    /// <summary>
    /// PriletraVerträgeBedingungen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<PriletraVerträgeBedingungen>? _PriletraVerträgeBedingungen;
    
    /// <summary>
    /// PriletraVerträgeDatenbanken
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<PriletraVerträgeDatenbanken>? _PriletraVerträgeDatenbanken;
    
    /// <summary>
    /// Rechnungen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Rechnungen>? _Rechnungen;
    
    /// <summary>
    /// RechnungenZahlungen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<RechnungenZahlungen>? _RechnungenZahlungen;
    
    /// <summary>
    /// RechnungenZahlungsbedingungen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<RechnungenZahlungsbedingungen>? _RechnungenZahlungsbedingungen;
    
    /// <summary>
    /// Rechnungskonfig
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Rechnungskonfig>? _Rechnungskonfig;
    
    /// <summary>
    /// Rechnungspositionen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Rechnungspositionen>? _Rechnungspositionen;
    
    /// <summary>
    /// RechnungsvorlageGruppen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<RechnungsvorlageGruppen>? _RechnungsvorlageGruppen;
    
    /// <summary>
    /// Referenznummerarten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Referenznummerarten>? _Referenznummerarten;
    
    /// <summary>
    /// Referenznummern
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Referenznummern>? _Referenznummern;
    
    /// <summary>
    /// RegisteredCodes
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<RegisteredCodes>? _RegisteredCodes;
    
    /// <summary>
    /// Reisen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Reisen>? _Reisen;
    
    /// <summary>
    /// Reisende
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Reisende>? _Reisende;
    
    /// <summary>
    /// Reiseziele
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Reiseziele>? _Reiseziele;
    
    /// <summary>
    /// Resources
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Resources>? _Resources;
    
    /// <summary>
    /// ResourcesActivities
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ResourcesActivities>? _ResourcesActivities;
    
    /// <summary>
    /// ResourcesCalendar
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ResourcesCalendar>? _ResourcesCalendar;
    
    /// <summary>
    /// Ressourcen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Ressourcen>? _Ressourcen;
    
    /// <summary>
    /// Ressourcenarten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Ressourcenarten>? _Ressourcenarten;
    
    /// <summary>
    /// RessourcenVerfügbarkeiten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<RessourcenVerfügbarkeiten>? _RessourcenVerfügbarkeiten;
    
    /// <summary>
    /// RessourcenZuweisung
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<RessourcenZuweisung>? _RessourcenZuweisung;
    
    /// <summary>
    /// RibbonConfiguration
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<RibbonConfiguration>? _RibbonConfiguration;
    
    /// <summary>
    /// Saisonzeiten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Saisonzeiten>? _Saisonzeiten;
    
    /// <summary>
    /// SchedulerAppointmentParticipants
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<SchedulerAppointmentParticipants>? _SchedulerAppointmentParticipants;
    
    /// <summary>
    /// SchedulerAppointments
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<SchedulerAppointments>? _SchedulerAppointments;
    
    /// <summary>
    /// SchedulerResources
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<SchedulerResources>? _SchedulerResources;
    
    /// <summary>
    /// Schulabschluesse
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Schulabschluesse>? _Schulabschluesse;
    
    /// <summary>
    /// Schuldaten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Schuldaten>? _Schuldaten;
    
    /// <summary>
    /// SchuldatenAkademisch
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<SchuldatenAkademisch>? _SchuldatenAkademisch;
    
    /// <summary>
    /// SchuldatenAllgemein
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<SchuldatenAllgemein>? _SchuldatenAllgemein;
    
    /// <summary>
    /// SchuldatenBase
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<SchuldatenBase>? _SchuldatenBase;
    
    /// <summary>
    /// SchuldatenBeruflich
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<SchuldatenBeruflich>? _SchuldatenBeruflich;
    
    /// <summary>
    /// Sendeaufträge
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Sendeaufträge>? _Sendeaufträge;
    
    /// <summary>
    /// SendeaufträgePositionen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<SendeaufträgePositionen>? _SendeaufträgePositionen;
    
    /// <summary>
    /// ServerLog
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ServerLog>? _ServerLog;
    
    /// <summary>
    /// Sessions
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Sessions>? _Sessions;
    
    /// <summary>
    /// ShopCartContent
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ShopCartContent>? _ShopCartContent;
    
    /// <summary>
    /// ShopCarts
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ShopCarts>? _ShopCarts;
    
    /// <summary>
    /// ShopOrderPositions
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ShopOrderPositions>? _ShopOrderPositions;
    
    /// <summary>
    /// ShopOrders
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ShopOrders>? _ShopOrders;
    
    /// <summary>
    /// Sozialanalyseprofile
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Sozialanalyseprofile>? _Sozialanalyseprofile;
    
    /// <summary>
    /// SozialanalyseprofileBereiche
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<SozialanalyseprofileBereiche>? _SozialanalyseprofileBereiche;
    
    /// <summary>
    /// SozialanalyseprofileIndikatoren
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<SozialanalyseprofileIndikatoren>? _SozialanalyseprofileIndikatoren;
    
    /// <summary>
    /// SozialanalyseTnProfile
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<SozialanalyseTnProfile>? _SozialanalyseTnProfile;
    
    /// <summary>
    /// SozialanalyseTnProfileAntworten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<SozialanalyseTnProfileAntworten>? _SozialanalyseTnProfileAntworten;
    
    /// <summary>
    /// Sportarten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Sportarten>? _Sportarten;
    
    /// <summary>
    /// Sprachen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Sprachen>? _Sprachen;
    
    /// <summary>
    /// Sprachkenntnisse
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Sprachkenntnisse>? _Sprachkenntnisse;
    
    /// <summary>
    /// Staatsangehörigkeiten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Staatsangehörigkeiten>? _Staatsangehörigkeiten;
    
    /// <summary>
    /// Standardkontenrahmen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Standardkontenrahmen>? _Standardkontenrahmen;
    
    /// <summary>
    /// StandardkontenrahmenBWA
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<StandardkontenrahmenBWA>? _StandardkontenrahmenBWA;
    
    /// <summary>
    /// StandardkontenrahmenBWAEintraege
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<StandardkontenrahmenBWAEintraege>? _StandardkontenrahmenBWAEintraege;
    
    /// <summary>
    /// StandardkontenrahmenFunktionen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<StandardkontenrahmenFunktionen>? _StandardkontenrahmenFunktionen;
    
    /// <summary>
    /// StandardkontenrahmenKonten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<StandardkontenrahmenKonten>? _StandardkontenrahmenKonten;
    
    /// <summary>
    /// Steuerarten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Steuerarten>? _Steuerarten;
    
    /// <summary>
    /// Straßen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Straßen>? _Straßen;
    
    /// <summary>
    /// SummenSaldenKonfig
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<SummenSaldenKonfig>? _SummenSaldenKonfig;
    
    /// <summary>
    /// Teams
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Teams>? _Teams;
    
    /// <summary>
    /// TeamZuordnung
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<TeamZuordnung>? _TeamZuordnung;
    
    /// <summary>
    /// Teilnahmeverlauf
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Teilnahmeverlauf>? _Teilnahmeverlauf;
    
    /// <summary>
    /// TeilnahmeverlaufsStufen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<TeilnahmeverlaufsStufen>? _TeilnahmeverlaufsStufen;
    
    /// <summary>
    /// Teilnehmer
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Teilnehmer>? _Teilnehmer;
    
    /// <summary>
    /// TeilnehmerEmawDaten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<TeilnehmerEmawDaten>? _TeilnehmerEmawDaten;
    
    /// <summary>
    /// Teilnehmerfilter
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Teilnehmerfilter>? _Teilnehmerfilter;
    
    /// <summary>
    /// TeilnehmerfilterReg
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<TeilnehmerfilterReg>? _TeilnehmerfilterReg;
    
    /// <summary>
    /// TeilnehmerFilterzuordnung
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<TeilnehmerFilterzuordnung>? _TeilnehmerFilterzuordnung;
    
    /// <summary>
    /// TeilnehmerfilterZuständigkeiten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<TeilnehmerfilterZuständigkeiten>? _TeilnehmerfilterZuständigkeiten;
    
    /// <summary>
    /// TeilnehmerFotos
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<TeilnehmerFotos>? _TeilnehmerFotos;
    
    /// <summary>
    /// TeilnehmerInfos
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<TeilnehmerInfos>? _TeilnehmerInfos;
    
    /// <summary>
    /// TeilnehmerMaßnahmedaten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<TeilnehmerMaßnahmedaten>? _TeilnehmerMaßnahmedaten;
    
    /// <summary>
    /// Teilnehmerprofil
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Teilnehmerprofil>? _Teilnehmerprofil;
    
    /// <summary>
    /// TeilnehmerprofilBerufsorte
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<TeilnehmerprofilBerufsorte>? _TeilnehmerprofilBerufsorte;
    
    /// <summary>
    /// TeilnehmerprofilBerufswuensche
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<TeilnehmerprofilBerufswuensche>? _TeilnehmerprofilBerufswuensche;
    
    /// <summary>
    /// TeilnehmerprofilEigenschaften
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<TeilnehmerprofilEigenschaften>? _TeilnehmerprofilEigenschaften;
    
    /// <summary>
    /// TeilnehmerprofilKenntnisse
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<TeilnehmerprofilKenntnisse>? _TeilnehmerprofilKenntnisse;
    
    /// <summary>
    /// TeilnehmerZustaendigkeiten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<TeilnehmerZustaendigkeiten>? _TeilnehmerZustaendigkeiten;
    
    /// <summary>
    /// Telefonjournal
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Telefonjournal>? _Telefonjournal;
    
    /// <summary>
    /// Termine
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Termine>? _Termine;
    
    /// <summary>
    /// Testergebnisse
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Testergebnisse>? _Testergebnisse;
    
    /// <summary>
    /// Textbausteine
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Textbausteine>? _Textbausteine;
    
    /// <summary>
    /// Textbausteinfilter
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Textbausteinfilter>? _Textbausteinfilter;
    
    /// <summary>
    /// TextbausteinfilterReg
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<TextbausteinfilterReg>? _TextbausteinfilterReg;
    
    /// <summary>
    /// TnListenProfile
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<TnListenProfile>? _TnListenProfile;
    
    /// <summary>
    /// Transaktionen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Transaktionen>? _Transaktionen;
    
    /// <summary>
    /// TransaktionenMeldungen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<TransaktionenMeldungen>? _TransaktionenMeldungen;
    
    /// <summary>
    /// UnregisteredUsers
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<UnregisteredUsers>? _UnregisteredUsers;
    
    /// <summary>
    /// Unterrichte
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Unterrichte>? _Unterrichte;
    
    /// <summary>
    /// UnterrichteFehlzeiten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<UnterrichteFehlzeiten>? _UnterrichteFehlzeiten;
    
    /// <summary>
    /// UnterrichteInhalte
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<UnterrichteInhalte>? _UnterrichteInhalte;
    
    /// <summary>
    /// UnterrichteKategorien
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<UnterrichteKategorien>? _UnterrichteKategorien;
    
    /// <summary>
    /// UnterrichteKlassenbuch
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<UnterrichteKlassenbuch>? _UnterrichteKlassenbuch;
    
    /// <summary>
    /// UnterrichteKlassenbuchAnwesenheiten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<UnterrichteKlassenbuchAnwesenheiten>? _UnterrichteKlassenbuchAnwesenheiten;
    
    /// <summary>
    /// UnterrichteTnReg
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<UnterrichteTnReg>? _UnterrichteTnReg;
    
    /// <summary>
    /// Unterrichtsdurchführung
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Unterrichtsdurchführung>? _Unterrichtsdurchführung;
    
    /// <summary>
    /// Unterrichtsplanung
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Unterrichtsplanung>? _Unterrichtsplanung;
    
    /// <summary>
    /// Urlaub
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Urlaub>? _Urlaub;
    
    /// <summary>
    /// User
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<User>? _User;
    
    /// <summary>
    /// UserCodes
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<UserCodes>? _UserCodes;
    
    /// <summary>
    /// UserCodesStateChanges
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<UserCodesStateChanges>? _UserCodesStateChanges;
    
    /// <summary>
    /// UserMessageReg
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<UserMessageReg>? _UserMessageReg;
    
    /// <summary>
    /// Verbleibsgruende
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Verbleibsgruende>? _Verbleibsgruende;
    
    /// <summary>
    /// Vereinsdaten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Vereinsdaten>? _Vereinsdaten;
    
    /// <summary>
    /// VereinsdatenSportarten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<VereinsdatenSportarten>? _VereinsdatenSportarten;
    
    /// <summary>
    /// Verfahrenszweige
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Verfahrenszweige>? _Verfahrenszweige;
    
    /// <summary>
    /// Verträge
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Verträge>? _Verträge;
    
    /// <summary>
    /// VerträgeBedingungen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<VerträgeBedingungen>? _VerträgeBedingungen;
    
    /// <summary>
    /// VerträgePersonen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<VerträgePersonen>? _VerträgePersonen;
    
    /// <summary>
    /// VerträgeStandorte
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<VerträgeStandorte>? _VerträgeStandorte;
    
    /// <summary>
    /// VerträgeZuständigkeiten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<VerträgeZuständigkeiten>? _VerträgeZuständigkeiten;
    
    /// <summary>
    /// Vertragsarten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Vertragsarten>? _Vertragsarten;
    
    /// <summary>
    /// VitaCheckTn
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<VitaCheckTn>? _VitaCheckTn;
    
    /// <summary>
    /// VitaCheckTnAktionen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<VitaCheckTnAktionen>? _VitaCheckTnAktionen;
    
    /// <summary>
    /// VitaCheckTnKategorien
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<VitaCheckTnKategorien>? _VitaCheckTnKategorien;
    
    /// <summary>
    /// VitaCheckVorlagen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<VitaCheckVorlagen>? _VitaCheckVorlagen;
    
    /// <summary>
    /// VitaCheckVorlagenAktionen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<VitaCheckVorlagenAktionen>? _VitaCheckVorlagenAktionen;
    
    /// <summary>
    /// VitaCheckVorlagenKategorien
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<VitaCheckVorlagenKategorien>? _VitaCheckVorlagenKategorien;
    
    /// <summary>
    /// VitaCheckVorlagenStatus
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<VitaCheckVorlagenStatus>? _VitaCheckVorlagenStatus;
    
    /// <summary>
    /// Vorgänge
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Vorgänge>? _Vorgänge;
    
    /// <summary>
    /// VorgängeArbeitsschritte
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<VorgängeArbeitsschritte>? _VorgängeArbeitsschritte;
    
    /// <summary>
    /// VorgängeArbeitsschritteStatus
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<VorgängeArbeitsschritteStatus>? _VorgängeArbeitsschritteStatus;
    
    /// <summary>
    /// VorgängeKontaktarten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<VorgängeKontaktarten>? _VorgängeKontaktarten;
    
    /// <summary>
    /// VorgängeOutlookConversations
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<VorgängeOutlookConversations>? _VorgängeOutlookConversations;
    
    /// <summary>
    /// VorgängeStatus
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<VorgängeStatus>? _VorgängeStatus;
    
    /// <summary>
    /// VorgängeStatuswechselGründe
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<VorgängeStatuswechselGründe>? _VorgängeStatuswechselGründe;
    
    /// <summary>
    /// VorgängeWiedervorlage
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<VorgängeWiedervorlage>? _VorgängeWiedervorlage;
    
    /// <summary>
    /// Vorgangsfilter
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Vorgangsfilter>? _Vorgangsfilter;
    
    /// <summary>
    /// VorgangsfilterReg
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<VorgangsfilterReg>? _VorgangsfilterReg;
    
    /// <summary>
    /// Wirtschaftsjahre
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Wirtschaftsjahre>? _Wirtschaftsjahre;
    
    /// <summary>
    /// Zeiterfassungsarten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Zeiterfassungsarten>? _Zeiterfassungsarten;
    
    /// <summary>
    /// Zeiterfassungskonten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Zeiterfassungskonten>? _Zeiterfassungskonten;
    
    /// <summary>
    /// ZeiterfassungskontoBuchungen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ZeiterfassungskontoBuchungen>? _ZeiterfassungskontoBuchungen;
    
    /// <summary>
    /// Zeugnisse
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Zeugnisse>? _Zeugnisse;
    
    /// <summary>
    /// ZeugnisseEintraege
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ZeugnisseEintraege>? _ZeugnisseEintraege;
    
    /// <summary>
    /// ZeugnisseFaecher
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ZeugnisseFaecher>? _ZeugnisseFaecher;
    
    /// <summary>
    /// ZeugnisseVorlagen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ZeugnisseVorlagen>? _ZeugnisseVorlagen;
    
    /// <summary>
    /// ZeugnisseVorlagenEintraege
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ZeugnisseVorlagenEintraege>? _ZeugnisseVorlagenEintraege;
    
    /// <summary>
    /// Zielvereinbarungen
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Zielvereinbarungen>? _Zielvereinbarungen;
    
    /// <summary>
    /// ZielvereinbarungenAufgaben
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ZielvereinbarungenAufgaben>? _ZielvereinbarungenAufgaben;
    
    /// <summary>
    /// ZielvereinbarungenFoerderbedarf
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ZielvereinbarungenFoerderbedarf>? _ZielvereinbarungenFoerderbedarf;
    
    /// <summary>
    /// ZielvereinbarungenInhalte
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ZielvereinbarungenInhalte>? _ZielvereinbarungenInhalte;
    
    /// <summary>
    /// ZuschlagNichtErhaltenGruende
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ZuschlagNichtErhaltenGruende>? _ZuschlagNichtErhaltenGruende;
    
    /// <summary>
    /// Zustaendigkeiten
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Zustaendigkeiten>? _Zustaendigkeiten;
    
    /// <summary>
    /// ZustaendigkeitenBase
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ZustaendigkeitenBase>? _ZustaendigkeitenBase;

    /// <summary>
    /// GetLeistungenByGroupIdResult
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<GetLeistungenByGroupIdResultTypedViewRow>? _GetLeistungenByGroupIdResult;

    /// <summary>
    /// API authentication header for PriletraDataAPI
    /// </summary>
    private readonly string ApiAuth;

    /// <summary>
    /// Anwendungskennung für PriletraDataAPI
    /// </summary>
    private readonly string SourceIdent;

    private NLog.Logger _Logger;
}
