/*
 * Builds and follows in-app navigation links. CreateLink and its overloads write a link for a page
 * type, plus an optional person, registration or order and typed page parameters, into an instance
 * StringBuilder. NavigateLink parses incoming text into the static CurrentNavigation. It handles
 * regex-matched links (including a version-11 variant), web addresses, and the slash-segment
 * life.1 and life.2 forms. PageAddressMapping is the one table of page types and link names; the
 * static constructor derives both lookup directions from it. A parsed link waits in
 * CurrentNavigation while database and Mandant are checked, then NavigateArt selects the person,
 * registration or order and NavigatePage opens the page and clears CurrentNavigation.
 */
using BrowserPage = Priletra.life.Controls.Browser.Views.BrowserPage;
using AsaContingentPage = Priletra.life.Content.Auftrag.AsA.Kontingente.Views.AsaContingentPage;
using DevExpress.Xpf.Core;
using Microsoft.EntityFrameworkCore;
using seltania.controlsWPF;
using Priletra.life.Aw;
using Priletra.life.Configurator;
using Priletra.life.Content.Ablaufpläne;
using Priletra.life.Content.Allgemein;
using Priletra.life.Content.Auftrag.Akquise;
using Priletra.life.Content.Auftrag.AsAflex.Kontingent;
using Priletra.life.Content.Auftrag.InGe;
using Priletra.life.Content.Auftrag.Stammdaten;
using Priletra.life.Content.Bewerberprofil;
using Priletra.life.Content.Club;
using Priletra.life.Content.Club.Views;
using Priletra.life.Content.Doku.Bausteine;
using Priletra.life.Content.Doku.Berichte;
using Priletra.life.Content.Doku.Feinziele.Views;
using Priletra.life.Content.Doku.Leistungserfassung;
using Priletra.life.Content.Doku.Markierungen;
using Priletra.life.Content.Doku.Praktika.Views;
using Priletra.life.Content.Doku.Profiling.Models;
using Priletra.life.Content.Doku.Profiling.Views;
using Priletra.life.Content.Doku.Testergebnisse.Views;
using Priletra.life.Content.Doku.Unterrichte;
using Priletra.life.Content.Faktura;
using Priletra.life.Content.Finanzen;
using Priletra.life.Content.Finanzen.KontenKostenstellen;
using Priletra.life.Content.Finanzen.Rechnung.StandardTexte.Views;
using Priletra.life.Content.Gruppenzuordnung;
using Priletra.life.Content.Library.Templates;
using Priletra.life.Content.MedDat;
using Priletra.life.Content.Seltania.Verträge;
using Priletra.life.Content.Seltania.Vorgänge;
using Priletra.life.Content.Orga;
using Priletra.life.Content.Orga.Aufgaben;
using Priletra.life.Content.Orga.Formulare;
using Priletra.life.Content.Orga.Ressourcen;
using Priletra.life.Content.Orga.Ressourcen.Views;
using Priletra.life.Content.Overview;
using Priletra.life.Content.Personen;
using Priletra.life.Content.Personen.Au.Views;
using Priletra.life.Content.Personen.Medikation.Views;
using Priletra.life.Content.Personen.WeitereInfos.Views;
using Priletra.life.Content.Sicherheit.Benutzer.Views;
using Priletra.life.Content.SdKontakt;
using Priletra.life.Content.IxraLix;
using Priletra.life.Content.Stammdaten;
using Priletra.life.Content.Teilnahme.Views;
using Priletra.life.Content.Ziele;
using Priletra.life.Controls.ProfileEdit;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.emawUi;
using Priletra.life.Enumerations;
using Priletra.life.Fristen;
using Priletra.life.Formulare;
using Priletra.life.Identity;
using Priletra.life.Managers.Data;
using Priletra.life.Managers.Permissions;
using Priletra.life.Options;
using Priletra.life.Pages;
using Priletra.life.Pages.Finanzen.Reisekosten;
using Priletra.life.Spreadsheet;
using Priletra.life.Teams;
using Priletra.life.Ziele;
using Priletra.life.Zeiterfassung;
using Priletra.Navigator;
using PageManager = Priletra.Navigator.PageManager;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Windows;
using System.Text.RegularExpressions;
using System.Windows.Controls;

namespace Priletra.life.Navigation
{
	/// <summary>
	/// Instances hold the builder and query flag for one link at a time, plus a page when created
	/// through the BasePage constructor; parsing and navigating are static and share
	/// CurrentNavigation. CreateHostName clears the builder, so one instance can build several
	/// links in a row, but each CreateLink call overwrites the text of the previous one.
	/// </summary>
	public class NavigationProvider
	{
		/// <summary>
		/// Source of page type, title, tab, person and parameters for CreatePageLink. Only the
		/// BasePage constructor sets it; with the parameterless constructor it stays null and
		/// CreatePageLink throws ArgumentNullException.
		/// </summary>
		private readonly BasePage ReferencedPage;
		/// <summary>
		/// True once a "?" has been appended to Linkbuilder, so later query parameters get "&amp;"
		/// instead. CreateHostName resets it at the start of every link; CreateParameter and the
		/// null-parameter path in CreateLink both set it.
		/// </summary>
		private bool ContainsParameterInitiator;

		/// <summary>
		/// Pieces of the link syntax written by CreateHostName, CreateSubFolder and
		/// CreateParameter. Protocol is also the prefix that NavigateLink and GetTitleFromLink test
		/// for, after trimming and lower-casing, to tell regex-parsed links from web addresses and
		/// the life.1 and life.2 forms.
		/// </summary>
		private const char FolderSeparator = '/';
		private const string Protocol = "priletra://";
		private const string Domain = "priletra.life";
		private const string ParameterInitiator = "?";
		private const string ParameterSeparator = "&";

		/// <summary>
		/// Holds the link under construction. It is readonly but reused: CreateHostName empties it,
		/// and CreateSubFolder reads its last character, so a host must be written before any
		/// folder.
		/// </summary>
		private readonly StringBuilder Linkbuilder = new StringBuilder();
		/// <summary>
		/// Page type to its first alias in PageAddressMapping, the name written into new links.
		/// Filled by the static constructor; GetPageName, CreatePageLink and NavigateToEntry look
		/// names up here.
		/// </summary>
		public static Dictionary<Type, string> PageTypeNameMapping;
		/// <summary>
		/// Every alias of every page type back to its type, used by NavigateLink to resolve the
		/// Page group. The dictionary uses the default string comparer, so lookups are
		/// case-sensitive even though QLLinkRegEx itself matches case-insensitively.
		/// </summary>
		public static Dictionary<string, Type> PageNameTypeMapping;

		/// <summary>
		/// Read only by the life.1 and life.2 parsers: after ROT13 turns an enum segment into a
		/// type name, a name found here as key is replaced by its value before Type.GetType,
		/// remapping the nested EintraegePage+Eintragstypen to the top-level Eintragstypen.
		/// </summary>
		private static readonly Dictionary<string, string> CangedEnumTypes = new Dictionary<string, string>
		{
			{"Priletra.life.EintraegePage+Eintragstypen", "Priletra.life.Eintragstypen"}
		};

		/// <summary>
		/// Backing store of CurrentNavigation, the single pending navigation shared by
		/// NavigateLink, NavigateArt and NavigatePage; null means nothing is pending.
		/// </summary>
		private static CurrentNavigationSettings currentNavigation;

		/// <summary>
		/// Used by the static helpers that only need CreateLink; ReferencedPage stays null, so
		/// CreatePageLink cannot be used on such an instance.
		/// </summary>
		public NavigationProvider() { }

		/// <summary>
		/// Binds the provider to a page so CreatePageLink can read that page's current state.
		/// </summary>
		public NavigationProvider(BasePage Page) : this() { ReferencedPage = Page; }


		/// <summary>
		/// Pattern: priletra://...[<version 2.0+>/<db-nr not used in 1.0>]/<Page>[/<Page(optional)>]/<subfolder 1>[/<subfolder ...>][/<data instance(optional)>[?<query param 1>=<value 1>[&<query param ...>=<value ...>]]]
		/// </summary>
		private static readonly Regex QLLinkRegEx = new Regex(
			@"^priletra:\/\/(app\.priletra\.life|v(?<Version>[0-9\.]+)\.priletra\.de|(?<DatenbankNr>[0-9A-z-_]+)\.priletra\.life)(\/(?<Page>[a-z]{2}[^\/ ?]*)(\/(?<Tab>(?!(m[0-9]+|[pva][0-9]*)(\/|\?|$))[^\/ ?]+))?)?(\/b(?<Datenbank>[0-9A-z-_]+))?(\/m(?<Mandant>[0-9]+))?(\/(?<IDTyp>[pva])(?<ID>[0-9]*))?(\?(titel=(?<Titel>[^& ]+)|user=(?<Username>[^& ]+)|(?<Parameter>param[0-9]+([ielbt]=[^& ]+|_)))(&(titel=(?<Titel>[^& ]+)|user=(?<Username>[^& ]+)|(?<Parameter>param[0-9]+([ielbt]=[^& ]+|_))))*)?$",
			RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);

		/// <summary>
		/// Splits the paths of the life.1 and life.2 forms. Each match is a run containing neither
		/// "/" nor an apostrophe that is followed by "/", and group 1 holds the run. Text after the
		/// last slash is not matched, so "a/b/c" yields only "a" and "b"; a trailing slash is
		/// needed for the final segment to count.
		/// </summary>
		private static readonly Regex RegExSplit = new Regex("([^'/]*)/", RegexOptions.Compiled | RegexOptions.IgnoreCase);

		/// <summary>
		/// Single table of page types and link names. The first name of each row is what CreateLink
		/// writes; every name is accepted when parsing. ToDictionary throws on a repeated type,
		/// which would make the type initializer fail. Static field initializers run before the
		/// static constructor body, so this table is complete when the constructor derives the two
		/// lookups from it. Names are URL-encoded when written and URL-decoded before lookup in the
		/// current link form.
		/// </summary>
		public static Dictionary<Type, string[]> PageAddressMapping = new object[][]
		{
			new object[] { typeof(BasePageTestPage),												new [] {"Test", "BasePageTest"} }, //Test
			new object[] { typeof(emawProcessPage),													new [] {"EmawProzess", "Emaw_Verarbeiten"} }, //Emaw_Verarbeiten
			new object[] { typeof(MarkierteGesprächsnotizen),										new [] {"MarkierteNotizen", "Markierte_Gespraechsnotizen"} }, // Markierte Gesprächsnotizen
			new object[] { typeof(Content.Auftrag.InGe.BamfSprachtestMeldenPage),					new [] {"IngeDtzMelden", "BAMF_Sprachtest_Melden"} }, // Inge Sprachtest melden
			new object[] { typeof(Content.Auftrag.Agh.AGHMonatsabrechnungsPage),					new [] {"AghMonatsabrechnung", "AGH_Monatsabrechnung"} }, // AGH Monatsabrechnung
			new object[] { typeof(Content.Auftrag.Agh.AGHMonatsabrechnungBearbeitenPage),			new [] {"AghAbrechnungBearbeiten", "AGH_Abrechnung_bearbeiten"} }, // AGH Monatsabrechnung bearbeiten
			new object[] { typeof(AuftragFormularePage),											new [] {"AuftragFormulare", "Auftrags_Formulare"} }, // Auftragsformulare
			new object[] { typeof(BerichtsheftPage),												new [] {"Berichtsheft"} }, // Berichtsheft
			new object[] { typeof(HaushaltsplanungPage),											new [] {"Haushaltsplanung"} }, // Haushaltsplanung
			new object[] { typeof(BeiträgePage),													new [] {"Beitraege"} }, // Beitraege
			new object[] { typeof(BeitragsstrukturPage),											new [] {"Beitragsstruktur"} }, // Beitragsstruktur
			new object[] { typeof(BeitragsartStatistikPage),										new [] {"BeitragsartStatistik", "Beitragsart_Statistik"} }, // Beitragsart_Statistik
			new object[] { typeof(MemberRolePage),													new [] {"Funktionen", "Mitglieder_Funktionen"} }, // Funktionen
			new object[] { typeof(DosbPage),														new [] {"Dosb"} }, // Dosb
			new object[] { typeof(MitgliedschaftenPage),											new [] {"Mitgliedschaften"} }, // Mitgliedschaften
			new object[] { typeof(MitgliederPage),													new [] {"Mitglieder"} }, // Mitgliederliste
			new object[] { typeof(AltersStatistikPage),												new [] {"Altersstatistik"} }, // Altersstatistik
			new object[] { typeof(MitgliedschaftStatistikPage),										new [] {"Mitgliedschaftsstatistik"} }, // Mitgliedschaftsstatistik
			new object[] { typeof(UpdatesPage),														new [] {"Updates"} }, // Updates
			new object[] { typeof(ChangesOverviewPage),												new [] {"Aenderungsuebersicht"} }, // Aenderungsuebersicht
			new object[] { typeof(ZeiterfassungPage),												new [] {"Zeiterfassung"} }, // Zeiterfassung
			new object[] { typeof(FeiertagePage),													new [] {"Feiertage"} }, // Feiertage
			new object[] { typeof(SendelistePage),													new [] {"Sendeliste"} }, // Sendeliste
			new object[] { typeof(MaßnahmeEinstiegAusstiegPage),									new [] {"AuftragEinAussteig", "Massnahme_Einstieg_Ausstieg" } }, // Maßnahme Einstieg/Ausstieg
			new object[] { typeof(KurseUnterrichteÜbersichtPage),									new [] {"KurseUebersicht", "Kurse_Unterrichte_Uebersicht", } }, // KurseUnterrichte_Uebersicht
			new object[] { typeof(KurseUnterrichtePage),											new [] {"Kurse", "Kurse_Unterrichte" } }, // Kurse / Unterrichte
			new object[] { typeof(VerlaufsbeobachtungPage),											new [] {"Verlaufsbeobachtung" } }, // Verlaufsbeobachtung
			new object[] { typeof(LehrpläneInhaltePage),											new [] {"AblaufplaeneInhalte", "Lehrplaene_Inhalte" } }, // Ablaufpläne_Inhalte
			new object[] { typeof(LabelingSummaryPage),												new [] {"MarkierungeUebersicht", "Markierungsuebersicht" } }, // Markierungsübersicht
			new object[] { typeof(FormularVorlagenPage),											new [] {"Formularvorlagen"} }, // Formularvorlagen
			new object[] { typeof(MessengerPage),													new [] {"Postfach", "Mitarbeiterpostfach" } }, // Mitarbeiterpostfach
			new object[] { typeof(EmawMessagePage),													new [] {"EmawNachricht", "Emaw_Nachricht" } }, // Emaw_Nachricht
			new object[] { typeof(OnlineBankingPage),												new [] {"Onlinebanking"} }, // Onlinebanking
			new object[] { typeof(RechnungBerechneteTnPage),										new [] {"Rechnung_Berechnete_Personen"} }, // Rechnung_Berechnete_Personen
			new object[] { typeof(ReisekostenBearbeitenPage),										new [] {"Reisekosten"} }, // Reisekosten
			new object[] { typeof(ReisekostenTnPage),												new [] {"ResiekostenPerson", "Reisekosten_Person"} }, // Resiekosten_Person
			new object[] { typeof(ReisekostenListePage),											new [] {"Reisekostenliste"} }, // Reisekostenüberzicht
			new object[] { typeof(KontomanagerPage),												new [] {"Kontomanager"} }, // Kontomanager
			new object[] { typeof(GruppeBearbeitenPage),											new [] {"GruppeBearbeiten", "Gruppe"} }, // GruppeBearbeiten
			new object[] { typeof(GruppenzuordnungPage),											new [] {"Gruppenzuordnung"} }, // Gruppenzuordnung
			new object[] { typeof(ImportPage),														new [] {"Import"} }, // Import
			new object[] { typeof(WirtschaftszweigePage),											new [] {"Wirtschaftszweige"} }, // Wirtschaftszweige
			new object[] { typeof(DbOptionenPage),													new [] {"DbOptionen", "Datenbestandseinstellungen"} }, // DbOptionen
			new object[] { typeof(OrgaPage),														new [] {"Orga", "Organisation" } }, // Orga
			new object[] { typeof(DataManagerPage),													new [] {"BM", "Teilnehmer_Manager" } }, // Teilnehmer_Manager
			new object[] { typeof(ProfilingProfilesPage),											new [] {"ProfilingProfiles", "StSchwProfilBearbeiten", "Staerken_Schwaechenanalyseprofil" } }, // Staerken_Schwaechenanalyseprofil
			new object[] { typeof(ProfilingPage),													new [] {"StSchwAnalyse", "Staerken_Schwaechenanalyse" } }, // ProfilingPage
			new object[] { typeof(TnUnterrichtePage),												new [] {"Unterrichte" } }, // TnUnterrichtePage
			new object[] { typeof(FällePage),														new [] {"Faelle"} }, // Fälle
			new object[] { typeof(TextbausteinePage),												new [] {"Textbausteine"} }, // Textbausteine
			new object[] { typeof(SummenSaldenPage),												new [] {"SummenSalden", "Summen_Salden"} }, // SummenSalden
			new object[] { typeof(KostenstellenlistePage),											new [] {"Kostenstellen"} }, // Kostenstellen
			new object[] { typeof(RechnungStandardTextePage),										new [] {"ReStandardtexte", "Rechnung_Standardtexte"} }, // Rechnung_Standardtexte
			new object[] { typeof(RechnungBearbeitenPage),											new [] {"Rechnung" } }, // Rechnung
			new object[] { typeof(BrowserPage),														new [] {"BrowserPage", "Webseite" } }, // Browserplus
			new object[] { typeof(ChooseListGridPage),												new [] {"Auswahltabelle" } }, // Auswahltabelle
			new object[] { typeof(StartPage),														new [] {"Startseite" } }, // Startseite
			new object[] { typeof(EreignissePage),													new [] {"EmawEreignisse", "Emaf_Ereignisse" } }, // Emaf_Ereignisse
			new object[] { typeof(BestandsPage),													new [] {"Bestand" } }, // Bestand
			new object[] { typeof(MultiScriptDatenbankenPage),										new [] {"DbMs", "Datenbanken_Multiscript" } }, // DbMs
			new object[] { typeof(TRFRoutingPage),													new [] {"TrfRouting", "TRF_Routing" } }, // TRF_Routing
			new object[] { typeof(FormularVariablePage),											new [] {"FormVariablen", "Formular_Variablen" } }, // Formularvariablen
			new object[] { typeof(TeilnehmerFormularePage),											new [] {"PersonForm", "Teilnehmerformulare" } }, // Teilnehmerformulare
			new object[] { typeof(AktivierungenPage),												new [] {"Aktivierungen" } }, // Aktivierungen
			new object[] { typeof(DatenbankenPage),													new [] {"Datenbanken" } }, // Datenbankenliste
			new object[] { typeof(TelefonjournalPage),												new [] {"Telefonjournal" } }, // Telefonjournal
			new object[] { typeof(QMStatistikPage),													new [] {"QmStats", "QM_Statistiken" } }, // QM_Statistiken
			new object[] { typeof(VertragsartenPage),												new [] {"Vertragsarten" } }, // Vertragsarten
			new object[] { typeof(VertragBearbeitenPage),											new [] {"Vertrag" } }, // Vertrag
			new object[] { typeof(VerträgePage),													new [] {"Vertraege" } }, // Vertraege
			new object[] { typeof(VorgangKonfigPage),												new [] {"VorgangOptionen", "Vorgangs_Konfiguration"} }, // Vorgangs_Konfiguration
			new object[] { typeof(VorgangBearbeitenPage),											new [] {"VorgangBearbeiten", "Vorgang"} }, // Vorgang
			new object[] { typeof(VorgängePage),													new [] {"Vorgaenge"} }, // Vorgaenge
			new object[] { typeof(ZertifikatePage),													new [] {"Zertifikate"} }, // Zertikate
			new object[] { typeof(KompetenzenPage),													new [] {"DkzKompetenzen", "DKZ_Kompetenzen"} }, // DKZ_Kompetenzen
			new object[] { typeof(AnsprechpartnerPage),												new [] {"Ansprechpartner"} }, // Ansprechpartner
			new object[] { typeof(BerufsfelderPage),												new [] {"Berufsfelder" } }, // Berufsfelder
			new object[] { typeof(DBKompetenzenPage),												new [] {"Kompetenzen" } }, // Kompetenzen
			new object[] { typeof(PositionenPage),													new [] {"Positionen"} }, // Positionen
			new object[] { typeof(MandantOptionenPage),												new [] {"MandantOptionen", "Mandanteneinstellungen"} }, // MandantOptionen
			new object[] { typeof(emawPostfachPage),												new [] {"eMaw" } }, // eMaw
			new object[] { typeof(HandlungsbedarfOverviewPage),										new [] {"HandlungsbedarfUebersicht", "Handlungsbedarf_Uebersicht" } }, // HandlungsbedarfUebersicht
			new object[] { typeof(BerichtCreatePage),												new [] {"Berichtserstellung" } }, // Berichtserstellung
			new object[] { typeof(SchulabschlüssePage),												new [] {"Schulabschluesse" } }, // Schulabschluesse
			new object[] { typeof(AuftraegeBearbeitenBamfPage),										new [] {"IntkDaten", "BAMF_Auftragseinstellungen" } }, // BAMF_Auftragseinstellungen
			new object[] { typeof(KontenlistePage),													new [] {"Kontenliste"} }, // Kontenliste
			new object[] { typeof(BibliothekenOverviewPage),										new [] {"BibliothekUebersicht", "Bibliotheken_Uebersicht" } }, // Bibliotheken_Uebersicht
			new object[] { typeof(OposPage),														new [] {"Opos" } }, // Opos
			new object[] { typeof(FakturierungPage),												new [] {"Fakturierung"} }, // Fakturierung
			new object[] { typeof(BookingPage),														new [] {"Buchungen"} }, // Buchungen
			new object[] { typeof(KontenKostenstellenPage),											new [] {"Konten"} }, // Konten
			new object[] { typeof(TätigkeitenOverviewPage),											new [] {"Übersicht: Praktische Tätigkeiten"} }, // Übersicht: Praktische Tätigkeiten
			new object[] { typeof(SecurityPage),													new [] {"Sicherheit"} }, // Sicherheit
			new object[] { typeof(UsersPage),														new [] {"Benutzer"} }, // Benutzer
			new object[] { typeof(JobnetzwerkPage),													new [] {"Jobnetzwerk" } }, // Jobnetzwerk
			new object[] { typeof(BamfAnmeldedatenPage),											new [] {"IngeLogin", "BAMF_Anmeldedaten" } }, // Anmeldedaten
			new object[] { typeof(BewerberprofilPage),												new [] {"PersProfil", "Teilnehmerprofil", "Bewerberprofil" } }, // Bewerberprofil
			new object[] { typeof(StatistikPage),													new [] {"Statistik" } }, // Statistik
			new object[] { typeof(StatistikMapPage),												new [] {"MapStatistik" } }, // Kartendarstellung
			new object[] { typeof(TeilnehmerListen),												new [] {"PersListe", "Teilnehmerlisten" } }, // Teilnehmerlisten
			new object[] { typeof(TeilnehmerZahlenPage),											new [] {"TnZahlen", "Teilnehmerzahlen" } }, // Teilnehmerzahlen
			new object[] { typeof(TätigkeitenSystematikPage),										new [] {"Berufe"} }, // Berufe
			new object[] { typeof(SozialanalyseProfilBearbeitenPage),								new [] {"Sozialanalyseprofil" } }, // Sozialanalyseprofil
			new object[] { typeof(BausteinePage),													new [] {"Bausteine" } }, // Bausteine
			new object[] { typeof(BerichtePage),													new [] {"Berichte" } }, // Berichte
			new object[] { typeof(EintraegePage),													new [] {"Doku", "Dokumentation" } }, // Doku
			new object[] { typeof(TätigkeitenPage),													new [] {"PraktTaetigkeiten", "Praktische_Taetigkeiten" } }, // Praktische_Taetigkeiten
			new object[] { typeof(SozialanalysePage),												new [] {"Sozialanalysen" } }, // Sozialanalysen
			new object[] { typeof(TestergebnissePage),												new [] {"Testergebnisse" } }, // Testergebnisse
			new object[] { typeof(ErgebnissePage),													new [] {"Ergebnisse" } }, // Ergebnisse
			new object[] { typeof(ZieleKompetenzenPage),											new [] {"Zielvereinbarungen" } }, // Ziele
			new object[] { typeof(MedikationenPage),												new [] {"Medikation" } }, // Medikation
			new object[] { typeof(MedDatPage),														new [] {"Medizinischedaten" } }, // Medizinischedaten
			new object[] { typeof(InfoPage),														new [] {"Info" } }, // Info
			new object[] { typeof(AnwesenheitListPage),												new [] {"AwListe", "AnwesenheitList" } }, // Anwesenheitliste
			new object[] { typeof(TeilnehmerAnwesenheit),											new [] {"PersAw", "TeilnehmerAnwesenheit" } }, // TeilnehmerAnwesenheit
			new object[] { typeof(MerkmaleConfigPage),												new [] {"MerkmaleKonfig", "Weitere_Merkmale"} }, // Weitere Merkmale
			new object[] { typeof(AuBescheinigungenPage),											new [] {"AUB", "AU_Bescheinigungen" } }, // Bescheinigungen
			new object[] { typeof(TnGruppenzuordnungPage),											new [] {"TnGrpZ", "TeilnehmerGruppenzuordnung" } }, // TeilnehmerGruppenzuordnung
			new object[] { typeof(SchuleBerufPage),													new [] {"Ausbildung" } }, // Ausbildung
			new object[] { typeof(ZeugnisPage),														new [] {"Zeugnisse" } }, // Zeugnisse
			new object[] { typeof(ProduktePage),													new [] {"Produkte" } }, // Produkte
			new object[] { typeof(ChooseListPage),													new [] {"Auswahlliste" } }, // Auswahlliste
			new object[] { typeof(TeilnehmerPage),													new [] {"Teilnehmer"} }, // Teilnehmer
			new object[] { typeof(SdPersonPage),													new [] {"PersStammdaten", "Teilnehmer_Stammdaten"} }, // PersStammdaten
			new object[] { typeof(AuftraegeBearbeitenPage),											new [] {"Auftrag"} }, // Auftrag
			new object[] { typeof(AuftraegePage),													new [] {"Auftraege" } }, // Auftraege
			new object[] { typeof(BibliothekenKonfigurationPage),									new [] {"Bibliotheken_Konfiguration" } }, // Bibliotheken_Konfiguration
			new object[] { typeof(BibliothekPage),													new [] {"Bibliothek"} }, // Bibliothek
			new object[] { typeof(AufgabenPage),													new [] {"Aufgaben"} }, // Aufgaben
			new object[] { typeof(TeamKonfigPage),													new [] {"Teams"} }, // Teams
			new object[] { typeof(PostfachPage),													new [] {"EmawAdmin"} }, // emaw Übersicht
			new object[] { typeof(SchedulerPage),													new [] {"Termine", "Terminkalender" } }, // Terminkalender
			new object[] { typeof(OptionenPage),													new [] {"LokaleOptionen", "Einstellungen" } }, // lokaleOptionen
			new object[] { typeof(TeilnehmerWeitereInfosPage),										new [] {"PersStammdaten2", "Weitere_Informationen" } }, // PersStammdaten2
			new object[] { typeof(SdKontaktPage),													new [] {"KontaktBearbeiten", "Kontakt"} }, // KontaktStammdaten
			new object[] { typeof(KontaktePage),													new [] {"Kontakte" } }, // Kontakteliste
			new object[] { typeof(MitarbeiterPage),													new [] {"Mitarbeiter" } }, // Mitarbeiterliste
			new object[] { typeof(IxraLixPage),													new [] {"MdtStammdaten", "Mandantenstammdaten" } }, // MdtStammdaten
			new object[] { typeof(ResourcesPage),													new [] {"Ressourcen" } }, // Ressourcen
			new object[] { typeof(AkquisePage),														new [] {"TnAkquise", "Teilnehmer_Akquise" } }, // AkquiseBearbeiten
			new object[] { typeof(ResourceBookingPage),												new [] {"Ressourcenbuchungen" } }, // Ressourcenbuchungen
			new object[] { typeof(ResourceAssignmentOverviewPage),									new [] {"RessourcenzuweisungÜbersicht", "RessourcenzuweisungUebersicht" } }, // Ressourcenzuweisung
			new object[] { typeof(ConfiguratorPage),												new [] {"pageconfigurator" } }, // PageConfigurator
			new object[] { typeof(CustomPage),														new [] {"custompage"} }, // CustomPage
			new object[] { typeof(Content.Doku.Leistungserfassung.LeistungenPage),													new [] {"Leistungen"} }, // Leistungen
			new object[] { typeof(AuftraegeKursnetPage),											new [] {"Kursnet"}}, // Kursnet
			new object[] { typeof(LbrTransaktionenPage),											new [] {"LbrProtokoll", "LBR_Transaktionen" } }, // LbrTransaktionen
			new object[] { typeof(ReisenPage),														new [] {"Reisen"} }, // Reisen
			new object[] { typeof(ReisePage),														new [] {"ReiseBearbeiten", "Reise bearbeiten"}}, // ReiseBearbeiten
			new object[] { typeof(ServicePage),														new [] {"Service", "Serviceaufträge"}}, // Service
			new object[] { typeof(KursmeldungenPage),												new [] {"InGeKursmeldungen", "BAMF_Kursmeldungen" } }, // Kursmeldungen
			new object[] { typeof(BamfTransaktionenPage),											new [] {"InGeProtokoll", "BAMF_Transaktionsprotokolle" } }, // BAMF_Transaktionen
			new object[] { typeof(PredefinedDataPage),												new [] {"VoreinstListen" } }, // Vordefinierte Listen
			new object[] { typeof(TemplateManagerPage),												new [] {"TemplateManager" } }, // TemplateManager
			new object[] { typeof(LogviewerPage),													new [] {"Logbücher" } }, // Hinweise und Logdateien
			new object[] { typeof(KursnetPage),														new [] {"KURSNET-Schnittstelle" } }, // KURSNET
			new object[] { typeof(RibbonConfigurationPage),											new [] {"Menueband_Konfiguration" } }, // MenübandKonfiguration
			new object[] { typeof(AccountPage),														new [] {"Buchungskonto" } }, // Buchungskonto
			new object[] { typeof(SpreadsheetPage),													new [] {"calc", "Tabellenkalkulation" } }, // Tabellenkalkulation
			new object[] { typeof(AuftragDeuFövConfigPage),											new [] {"DeuFoeV_Sprachkursdaten" } }, // DeuFoeV_Sprachkursdaten
			new object[] { typeof(TokenOverviewPage),												new [] {"Platzhalter" } }, // Platzhalter
			new object[] { typeof(KundenStatistikPage),												new [] {"KundenStatistiken"} }, // KundenStatistiken
			new object[] { typeof(AsaContingentPage),												new [] {"AsA_Kontingentuebersicht"}}, // AsA Kontingentübersicht
			new object[] { typeof(AblaufplänePage),													new [] {"Ablaufplaene", "Lehrplaene"}}, // Ablaufpläne
			new object[] { typeof(ZielePage),														new [] {"Ablaufplanung_Ziele"}}, // Ablaufplanung Ziele
			new object[] { typeof(FeinzielePage),													new [] {"Feinziele"}}, // Feinziele
			new object[] { typeof(TnPage),															new [] {"Teilnahme", "TnvDaten", "Massnahmedaten" }}, // Teilnahme
			new object[] { typeof(SettlementItemsPage),												new [] {"AbrElemente" }}, // Abrechnungselemente
			new object[] { typeof(DokuHubPage),														new [] {"DokuHub"}}, // DokuHub
			new object[] { typeof(Content.Seltania.Vorgänge.VorgängePage),							new [] {"VorgaengeNEW"}}, // Vorgaenge NEW
			new object[] { typeof(Content.Seltania.Vorgänge.VorgangBearbeitenPage),					new [] {"VorgangBearbeitenNEW"}}, // Vorgang NEW
			new object[] { typeof(Content.Seltania.Verträge.VerträgePage),							new [] {"Verträge"}}, // Verträge
			new object[] { typeof(Content.Seltania.Verträge.VertragBearbeitenPage),					new [] {"VertragBearbeitenNew"}}, // Vertrag NEW
			new object[] { typeof(FristenPage),														new [] {"Fristen"}}, // Fristen
		}.ToDictionary(x => (Type) x[0], y => (string[]) y[1]);

		/// <summary>
		/// Projects PageAddressMapping to type → first alias. For example, DataManagerPage maps to
		/// "BM" rather than "Teilnehmer_Manager", so links for that page always carry "BM".
		/// </summary>
		public static Dictionary<Type, string> CreatePageAddressMapping()
		{
			return PageAddressMapping.ToDictionary(x => x.Key, y => y.Value.First());
		}

		/// <summary>
		/// Builds the reverse lookup over all aliases. Thanks to the ContainsKey check, a name
		/// listed for two types keeps whichever type is enumerated first instead of throwing. The
		/// method assigns the static field as well as returning it, and the static constructor
		/// assigns the returned dictionary again.
		/// </summary>
		public static Dictionary<string, Type> CreatePageTypeMapping()
		{
			PageNameTypeMapping = new Dictionary<string, Type>();

			foreach (var currKey in PageAddressMapping)
			{
				foreach (var currValue in currKey.Value)
				{
					if (!PageNameTypeMapping.ContainsKey(currValue))
					{
						PageNameTypeMapping.Add(currValue, currKey.Key);
					}
				}
			}
			return PageNameTypeMapping;
		}

		/// <summary>
		/// Runs once, before first use of the class and after all static field initializers, so
		/// both lookups exist before any link is created or parsed.
		/// </summary>
		static NavigationProvider()
		{
			PageTypeNameMapping = CreatePageAddressMapping();
			PageNameTypeMapping = CreatePageTypeMapping();
		}

		/// <summary>
		/// Returns the canonical link name for T. A page type missing from PageAddressMapping
		/// throws KeyNotFoundException instead of producing a link without a page segment.
		/// </summary>
		public static string GetPageName<T>() where T : BasePage
		{
			if (!PageTypeNameMapping.ContainsKey(typeof (T)))
			{
				throw new KeyNotFoundException($"The given PageType '{typeof (T)}' was not found in dictionary.");
			}
			return PageTypeNameMapping[typeof(T)];
		}

		/// <summary>
		/// Öffnet direkt die Personen-Seite zur angegebenen Person. Auftrags-ID und Gruppen-ID werden nicht übergeben.
		/// </summary>
		/// <param name="PersonID">ID der Person.</param>
		/// <param name="TeilnahmeID">ID der Teilnahme.</param>
		public static void OpenPerson(int? PersonID, int? TeilnahmeID)
		{ 
			// Builds a data link with no page segment and status FullTnData, giving host from
			// DbNummer, then m<ClientId>, then p<PersonID>. Example: PersonID 42 with client 3
			// ends in /m3/p42. TeilnahmeID is passed as TnvID, but that status writes only the
			// person ID. A null PersonID makes CreateLink return null, and NavigateLink then
			// throws ArgumentNullException.
			NavigationProvider NP = new NavigationProvider();
			// Passing false rather than null keeps NavigateLink from handing the link to the shell
			// and sets NewTab to false. With no page segment, NavigateLink stores only database,
			// Mandant and ID, so no page type is attached.
			NavigateLink(NP.CreateLink(null, null, true, BasePage.NeededTnTeilnahmestatus.FullTnData, PersonID, TeilnahmeID), false);
		}


		/// <summary>
		/// Describes the page's current state as a link: page name from the type map, selected tab,
		/// the page's needed person status, the person and that person's active registration in the
		/// page's group, its last parameters and a title. Returns null when the page type has no
		/// link name.
		/// </summary>
		public string CreatePageLink(bool IsDataLink)
		{
			if (ReferencedPage == null)
			{
				throw new ArgumentNullException("ReferencedPage", "Link creation without ReferencePage is not supported by this method.");
			}

			if (PageTypeNameMapping.ContainsKey(ReferencedPage.GetType()))
			{
				// A data link needs the database number for the host and an active Mandant;
				// without either, null is returned instead of a link missing those parts.
				if (IsDataLink && (String.IsNullOrWhiteSpace(MainModule.DbNummer) || MainModule.ActMandant == null))
				{
					return null;
				}
				ContentTab Tabs = ReferencedPage.InnerContentTab;
				BasePage.NeededTnTeilnahmestatus NeededStatus = ReferencedPage.ThreadSafeNeededTnStatus;
				AutoLoadPerson Person = ReferencedPage.TnData;

				int GroupID = ReferencedPage.GroupID;
				// The registration ID comes from the person's active registration in this page's
				// group. With no person, or none active, it stays null and CreateLink uses the
				// person ID for registration statuses.
				int? TnvID = Person?.ActiveRegistrationByGroup(GroupID)?.ID;
				int? ID = Person?.ID;
				string PageTitle = ReferencedPage.Title;
				object[] Params = ReferencedPage.LastParameter;
				string PageName = PageTypeNameMapping[ReferencedPage.GetType()];
				string TabName = null;
				// Only a ContentTabItem with a non-blank NavigationTabName becomes the tab
				// segment; any other selected tab gives a link to the page without a tab.
				if (Tabs?.SelectedItem != null && Tabs.SelectedItem is ContentTabItem && !String.IsNullOrWhiteSpace(Tabs.SelectedItem.NavigationTabName))
					TabName = Tabs.SelectedItem.NavigationTabName;

				// The title is added only when it differs from the page name, so a page still
				// showing its default name gets no titel parameter. Example: name "Berichte" with
				// title "Berichte" writes none; title "Berichte Kurs 1" writes
				// titel=Berichte+Kurs+1 after URL-encoding.
				return CreateLink(PageName, TabName, IsDataLink, NeededStatus, ID, TnvID, PageName != PageTitle ? PageTitle : null, Params);
			}

			return null;
		}

		/// <summary>
		/// Link without page or subpage segment, for cases where only the person, registration or
		/// order matters.
		/// </summary>
		public string CreateLink(bool IsDataLink, BasePage.NeededTnTeilnahmestatus NeededTnStatus, int? ID, int? TnvID, string Title = null, object[] Parameter = null)
		{
			return CreateLink(null, null, IsDataLink, NeededTnStatus, ID, TnvID, Title, Parameter);
		}

		/// <summary>
		/// Resolves the page name from T through GetPageName, which throws for an unmapped page
		/// before any link text is written.
		/// </summary>
		public string CreateLink<T>(string SubPageName, bool IsDataLink, BasePage.NeededTnTeilnahmestatus NeededTnStatus, int? ID, int? TnvID, string Title = null, object[] Parameter = null) where T : BasePage
		{
			return CreateLink(GetPageName<T>(), SubPageName, IsDataLink, NeededTnStatus, ID, TnvID, Title, Parameter);
		}

		/// <summary>
		/// Erzeugt einen Navigation-Link (Priletra.life-Navigationsprotokoll) auf die angegebenen Programmbereiche.
		/// </summary>
		/// <param name="PageName">Programmbereich (offizielle Bezeichnung, bspw. "Kontakte_Aendern")</param>
		/// <param name="SubPageName">Unterkategorie des Pragmmbereichs (bspw. "Kurs 1")</param>
		/// <param name="IsDataLink">Datenbankabhängiger Link mit Zuordnungen zu Mandant und Datenbestand, welcher die Datensätze im Parameter enthält.</param>
		/// <param name="NeededTnStatus">Verknüpfung zum datenabhängigen oder globalen Programmbereich.</param>
		/// <param name="ID">ID einer Person, die verknübft werden soll</param>
		/// <param name="TnvID">ID der Teilnahme, die verknübft werden soll</param>
		/// <param name="Title">Titel für den Navigationslink</param>
		/// <param name="Parameter">Programmbereich-Parameter im passenden Typ.</param>
		public string CreateLink(string PageName, string SubPageName, bool IsDataLink, BasePage.NeededTnTeilnahmestatus NeededTnStatus, int? ID, int? TnvID, string Title = null, object[] Parameter = null)
		{
			// Host first: a data link uses the current database number as subdomain, which
			// NavigateLink later reads as the DatenbankNr group, while any other link uses app.
			// CreateHostName also clears the builder and the query flag, so this call must precede
			// every segment and parameter.
			CreateHostName(IsDataLink ? MainModule.DbNummer : "app");

			// Page and subpage become the first two path segments, URL-encoded; QLLinkRegEx reads
			// them as Page and Tab. An empty subpage simply leaves out the tab segment.
			if (!String.IsNullOrEmpty(PageName)) CreateSubFolder(PageName);
			if (!String.IsNullOrEmpty(SubPageName)) CreateSubFolder(SubPageName);

			// Non-data links stop the path here: status, ID and TnvID are ignored and no Mandant
			// segment is written.
			if (IsDataLink)
			{
				// The Mandant segment always carries the current ClientId, not a value from the
				// caller.
				CreateSubFolder($"m{IdentityManager.ClientId}");
				// The needed status decides which single ID segment follows, read by the regex as
				// the letter p, v or a plus digits. Example: ActiveRegistrationsID with ID 42 and
				// TnvID 7 writes /v7; with only ID 42 it writes /p42.
				switch (NeededTnStatus)
				{
					case BasePage.NeededTnTeilnahmestatus.None:
						break;
					case BasePage.NeededTnTeilnahmestatus.None_WithFullActiveRegistrationsEvent:
					case BasePage.NeededTnTeilnahmestatus.ActiveRegistrationsID:
					case BasePage.NeededTnTeilnahmestatus.ActiveRegistrationsID_Aktiv:
					case BasePage.NeededTnTeilnahmestatus.ActiveRegistrationsID_AktivBeendet:
					case BasePage.NeededTnTeilnahmestatus.ActiveRegistrationsID_AktivWartet:
					case BasePage.NeededTnTeilnahmestatus.FullActiveRegistrations:
					case BasePage.NeededTnTeilnahmestatus.FullActiveRegistrations_Aktiv:
					case BasePage.NeededTnTeilnahmestatus.FullActiveRegistrations_AktivBeendet:
					case BasePage.NeededTnTeilnahmestatus.FullActiveRegistrations_AktivWartet:
						// Without either ID these statuses make the whole link null, except
						// None_WithFullActiveRegistrationsEvent, which then writes no ID segment.
						// The registration ID wins over the person ID when both are given.
						if (!ID.HasValue && !TnvID.HasValue && NeededTnStatus != BasePage.NeededTnTeilnahmestatus.None_WithFullActiveRegistrationsEvent) return null;
						if (TnvID.HasValue)
							CreateSubFolder($"v{TnvID.Value}");
						else if (ID.HasValue)
							CreateSubFolder($"p{ID.Value}");
						break;
					// Order statuses take the ID from the globally active order in
					// AuftragContainer; the ID and TnvID arguments play no part.
					case BasePage.NeededTnTeilnahmestatus.AuftragID:
					case BasePage.NeededTnTeilnahmestatus.ActiveAuftragID:
						CreateSubFolder($"a{AuftragContainer.AktivAuftragID}");
						break;
						// Person statuses require ID and write only p<ID>; a registration ID given
						// alongside is dropped.
						case BasePage.NeededTnTeilnahmestatus.OnlyTnID:
						case BasePage.NeededTnTeilnahmestatus.OnlyTnID_WithRegistrationEvents:
						case BasePage.NeededTnTeilnahmestatus.OnlyTn:
						case BasePage.NeededTnTeilnahmestatus.TnOrFullRegistration:
						case BasePage.NeededTnTeilnahmestatus.FullRegistrations:
						case BasePage.NeededTnTeilnahmestatus.FullTnData:
						case BasePage.NeededTnTeilnahmestatus.Full:
						if (!ID.HasValue) return null;
						CreateSubFolder($"p{ID.Value}");
						break;
					// Any status not listed makes the whole link null even though host and
					// segments were already written; Linkbuilder keeps that text until the next
					// CreateHostName.
					default:
						return null;
				}
			}

			// Written first in the query, so titel precedes all param<n> entries.
			if (!String.IsNullOrEmpty(Title))
				CreateParameter("titel", Title);

			// Each parameter becomes param<n> plus a one-letter type suffix, n counting from 1 in
			// array order including null entries, so positions survive the round trip. Example: {
			// 5, null, true } gives ?param1i=5&param2_&param3b=True.
			if (Parameter != null)
			{
				int i = 1;
				foreach (object currParameter in Parameter)
				{
					// A null parameter becomes "param<n>_". The initial "_" also serves as the
					// value before a type branch overwrites it.
					string Value = "_";
					string Name = $"param{i}";
					// Null entries skip CreateParameter and write only the encoded name with no
					// "=", which QLLinkRegEx accepts through its "_" alternative; the separator
					// choice mirrors CreateParameter.
					if (currParameter == null)
					{
						Linkbuilder.Append(ContainsParameterInitiator ? ParameterSeparator : ParameterInitiator);
						ContainsParameterInitiator = true;
						Linkbuilder.Append(HttpUtility.UrlEncode(Name + Value));
					}
					else
					{
						// Strings are IEnumerable of char, so they are excluded here and handled
						// as single text values.
						var IsEnumerable = currParameter is System.Collections.IEnumerable && !(currParameter is String);
						// For a collection the element type picks the suffix: the first generic
						// argument for generic collections such as List<int>, otherwise the array
						// element type, e.g. int for int[].
						var CurrentType = IsEnumerable ? ( currParameter.GetType().IsGenericType ? currParameter.GetType().GetGenericArguments()[0] : currParameter.GetType().GetElementType()) : currParameter.GetType();

						// Enums are written as "Type:Value" under suffix e. Collections join the
						// value names with ";", and an empty one is written as "[]", which
						// GetParamsFromParamStringV12 turns back into an empty typed list.
						if (CurrentType.IsEnum)
						{
							// Types in the Enumerations namespace are shortened to their remaining
							// name, and TryGetType puts that namespace back when reading. If any
							// dot remains, as for a sub-namespace or a type outside that
							// namespace, the full name is written instead.
							string EnumTypeName = CurrentType.FullName.Replace("Priletra.life.Enumerations.", "");
							if (IsEnumerable)
							{
								Value = String.Join(";", ((System.Collections.IEnumerable) currParameter).Cast<object>());
								if (String.IsNullOrEmpty(Value)) Value = "[]";
							}
							else
								Value = currParameter.ToString();
							CreateParameter(Name + "e", (EnumTypeName.Contains(".") ? CurrentType.FullName : EnumTypeName) + ":" + Value);
						}
						else if (typeof (long).IsAssignableFrom(CurrentType))
						{
							// Suffix l. IsAssignableFrom does not cover numeric widening, so int
							// values fail this test and reach the int branch below instead of
							// being written as long.
							if (IsEnumerable)
							{
								Value = String.Join(";", ((System.Collections.IEnumerable) currParameter).OfType<long>());
								if (String.IsNullOrEmpty(Value)) Value = "[]";
							}
							else
								Value = ((long) currParameter).ToString();
							CreateParameter(Name + "l", Value);
						}
						else if (typeof(data.EntityClasses.PageConfiguration).IsAssignableFrom(CurrentType))
						{
							// PageConfiguration and CustomPageRibbonViewModel are written by their
							// string ID under suffix t, the same as plain text, so reading the
							// link gives back the ID string, not the object. A null ID becomes
							// "\0", encoded as %00, which both parsers map back to null.
							if (IsEnumerable)
							{
								Value = String.Join(";", ((IEnumerable<data.EntityClasses.PageConfiguration>)currParameter).Select(x => x.ID ?? "\0"));
								if (String.IsNullOrEmpty(Value)) Value = "[]";
							}
							else
								Value = ((data.EntityClasses.PageConfiguration)currParameter).ID ?? "\0";
							CreateParameter(Name + "t", Value);
						}
						else if (typeof(CustomPageRibbonViewModel).IsAssignableFrom(CurrentType))
						{
							// Same encoding as the PageConfiguration branch, using the view
							// model's iD.
							if (IsEnumerable)
							{
								Value = String.Join(";", ((IEnumerable<CustomPageRibbonViewModel>)currParameter).Select(x => x.iD ?? "\0"));
								if (String.IsNullOrEmpty(Value)) Value = "[]";
							}
							else
								Value = ((CustomPageRibbonViewModel)currParameter).iD ?? "\0";
							CreateParameter(Name + "t", Value);
						}
						else if (typeof (int).IsAssignableFrom(CurrentType))
						{
							// Suffix i. Example: new[] { 3, 4 } is joined to "3;4" and written as
							// param<n>i=3%3b4 once CreateParameter encodes the separator.
							if (IsEnumerable)
							{
								Value = String.Join(";", ((System.Collections.IEnumerable) currParameter).OfType<int>());
								if (String.IsNullOrEmpty(Value)) Value = "[]";
							}
							else
								Value = ((int) currParameter).ToString();
							CreateParameter(Name + "i", Value);
						}
						else if (typeof (bool).IsAssignableFrom(CurrentType))
						{
							// Suffix b. Values come from bool.ToString, giving True or False; the
							// parsers compare them against "true" ignoring case.
							if (IsEnumerable)
							{
								Value = String.Join(";", ((System.Collections.IEnumerable) currParameter).OfType<bool>());
								if (String.IsNullOrEmpty(Value)) Value = "[]";
							}
							else
								Value = ((bool) currParameter).ToString();
							CreateParameter(Name + "b", Value);
						}
						else if (typeof (String).IsAssignableFrom(CurrentType))
						{
							// Suffix t. Null items of a string collection become "\0", and items
							// are joined with ";" like the other branches; the parser splits on
							// every ";".
							if (IsEnumerable)
							{
								Value = String.Join(";", ((IEnumerable<String>) currParameter).Select(x => x ?? "\0"));
								if (String.IsNullOrEmpty(Value)) Value = "[]";
							}
							else
								Value = currParameter.ToString() ?? "\0";
							CreateParameter(Name + "t", Value);
						}
						else
						{
							// Any other parameter type aborts with null for the whole link instead
							// of writing a partial parameter list.
							return null;
						}
					}

					i++;
				}
			}

			// Returns the builder's text; the builder keeps it until the next CreateHostName.
			return FinalizeLink();
		}


		private string FinalizeLink()
		{
			string result = Linkbuilder.ToString();

			// Each finished link is written to the debug log before being returned.
			Log.Debug($"Link created: {result}");
			
			return result;
		}

		/// <summary>
		/// Appends one path segment, URL-encoded so spaces become "+" and a "/" inside a name
		/// becomes %2f. The separator is skipped when the text already ends with "/"; neither the
		/// host nor an encoded segment does, so each segment gets exactly one slash. Linkbuilder
		/// must not be empty, since its last character is read.
		/// </summary>
		private void CreateSubFolder(string FolderName)
		{
			if (Linkbuilder[Linkbuilder.Length - 1] != '/') Linkbuilder.Append(FolderSeparator);
			Linkbuilder.Append(HttpUtility.UrlEncode(FolderName));
		}

		/// <summary>
		/// Appends name=value to the query, opening it with "?" the first time and using "&amp;"
		/// afterwards. Both parts are URL-encoded, so the ":" in enum values becomes %3a and is
		/// decoded again before parsing in the current form.
		/// </summary>
		private void CreateParameter(string ParameterName, String Value)
		{
			if (!ContainsParameterInitiator)
			{
				Linkbuilder.Append(ParameterInitiator);
				ContainsParameterInitiator = true;
			}
			else
				Linkbuilder.Append(ParameterSeparator);

			Linkbuilder.Append(HttpUtility.UrlEncode(ParameterName));
			Linkbuilder.Append('=');
			Linkbuilder.Append(HttpUtility.UrlEncode(Value));
		}

		/// <summary>
		/// Starts a new link: resets the query flag, empties the builder and writes protocol,
		/// subdomain and domain. Every CreateLink call begins here.
		/// </summary>
		private void CreateHostName(String SubDomain = "app")
		{
			if (Linkbuilder == null) throw new ArgumentNullException("Linkbuilder");

			ContainsParameterInitiator = false;
			Linkbuilder.Clear();
			Linkbuilder.Append($"{Protocol}{SubDomain}.{Domain}");
		}

		/// <summary>
		/// The navigation waiting to be carried out. NavigateLink sets it; a database or Mandant
		/// switch started there leaves it set; NavigateArt and NavigatePage set it to null when
		/// they finish or drop it.
		/// </summary>
		public static CurrentNavigationSettings CurrentNavigation
		{
			get { return currentNavigation; }
			set { currentNavigation = value; }
		}

		/// <summary>
		/// Resolves an enum type name read from a link, ignoring case. A name without a dot is
		/// looked up in the Enumerations namespace of the executing assembly. If that throws, the
		/// short name is tried in a second namespace of the types assembly, and a dotted name with
		/// that assembly name appended. A failure there propagates to the caller.
		/// </summary>
		private static Type TryGetType(string EnumName)
		{
			try
			{
				return
					Type.GetType(
						(EnumName.Contains(".") ? EnumName : "Priletra.life.Enumerations." + EnumName), true, true);
			}
			catch (Exception)
			{
				return
					Type.GetType(
						(EnumName.Contains(".") ? EnumName : "Ql.Types.Enums." + EnumName) + ", Priletra.life.Types", true,
						true);
			}
		}

		/// <summary>
		/// Second stage of following a link; NavigateLink calls it once database and Mandant
		/// already match. It rechecks both against the live connection, selects the person,
		/// registration or order the link names, then hands over to NavigatePage. Paths that first
		/// have to open a person end without NavigatePage and leave CurrentNavigation set.
		/// Exceptions inside the switch are wrapped with a message naming the link.
		/// </summary>
		internal static void NavigateArt()
		{
			// Group 1 of RoutingViewModel.dbname, applied to the decrypted connection string, is
			// compared with the link's DB below.
			Match match = RoutingViewModel.dbname.Match(MainModule.DbConnectionString.ToUnsecure());

			// A MandantID of 0 is treated as the current client.
			if (CurrentNavigation?.MandantID == 0)
				CurrentNavigation.MandantID = IdentityManager.ClientId;

			// Abort conditions: life.1 links carry DB, compared with the connection's database
			// name ignoring case; other links carry DbNo, compared exactly with DbNummer. Either
			// way the Mandant must also equal the current ClientId, or the navigation is dropped
			// without a message.
			if (match.Groups.Count < 2
				|| (CurrentNavigation.DB != null && (!String.Equals(CurrentNavigation.DB, match.Groups[1].Value, StringComparison.OrdinalIgnoreCase) || CurrentNavigation.MandantID != IdentityManager.ClientId))
				|| (!String.IsNullOrWhiteSpace(CurrentNavigation.DbNo) && (CurrentNavigation.DbNo != MainModule.DbNummer || CurrentNavigation.MandantID != IdentityManager.ClientId)))
			{
				// Link doesn't match current database. Skip navigation.
				CurrentNavigation = null;
				MainModule.GetMainWindow().ViewModel.ClearBusy();
				return;
			}

			// The busy text shows the link title, or the raw link when there is none; the abort
			// paths below clear it again.
			MainModule.GetMainWindow().ViewModel.SetBusy("Navigation: " + (String.IsNullOrWhiteSpace(CurrentNavigation.Title)
				? CurrentNavigation.Link
				: CurrentNavigation.Title));

			try
			{
				// Art selects how the link's ID is read: TN, MG, FL and MA as person IDs opened
				// with the matching filter mode, MN as a registration ID, AU as an order ID, NO as
				// no ID, and IDTyp defers to IdTyp from the regex-parsed forms.
				switch (CurrentNavigation.Art)
				{
					case IDArt.TN:
						// If this person is already active the page opens at once. Otherwise the
						// filter mode is set to Teilnehmer, the rights guard must allow opening,
						// and the person is opened and selected; this path ends without
						// NavigatePage.
						if (MainModule.TeilnehmerOperations.HasActive && MainModule.TeilnehmerOperations.GetActive().ID == CurrentNavigation.ID)
						{
							NavigatePage();
						}
						else
						{
							TeilnehmerFilter.TnFilterListe.CurrentPersonType = PersonenFilterMode.Teilnehmer;
							if (((RightsGuard)MainWindow.PageManager.RightManager).AllowOpenTn(CurrentNavigation.ID))
							{
								MainModule.TeilnehmerOperations.Open(CurrentNavigation.ID);
								MainModule.GetMainWindow().TnFilter.SelectActTeilnehmer();
							}
							else
							{
								// Refused: busy is cleared, and a DevExpress splash screen that is
								// showing is hidden for the message box and shown again
								// afterwards. CurrentNavigation stays as it is.
								MainModule.GetMainWindow().ViewModel.ClearBusy();
								var IsAreaActive = DXSplashScreen.IsActive;
								if (IsAreaActive) MainModule.DeactivateSplashScreen();
								Msg.Show(Priletra.life.Resources.Strings.TopNavigation, Priletra.life.Resources.Strings.TopNavigationAbbruch, "Die Navigation kann nicht durchgeführt werden.<br />Sie verfügen nicht über die Berechtigung, den betroffenen Tn zu öffnen.<br />Wenden Sie sich ggfs. an Ihren Administrator.");
								if (IsAreaActive) MainModule.ReactivateSplashScreen();
							}
						}
						break;

					// Same flow as TN, with filter mode Mitglied.
					case IDArt.MG:
						if (MainModule.TeilnehmerOperations.HasActive && MainModule.TeilnehmerOperations.GetActive().ID == CurrentNavigation.ID)
						{
							NavigatePage();
						}
						else
						{
							TeilnehmerFilter.TnFilterListe.CurrentPersonType = PersonenFilterMode.Mitglied;
							if (((RightsGuard)MainWindow.PageManager.RightManager).AllowOpenTn(CurrentNavigation.ID))
							{
								MainModule.TeilnehmerOperations.Open(CurrentNavigation.ID);
								MainModule.GetMainWindow().TnFilter.SelectActTeilnehmer();
							}
							else
							{
								MainModule.GetMainWindow().ViewModel.ClearBusy();
								var IsAreaActive = DXSplashScreen.IsActive;
								if (IsAreaActive) MainModule.DeactivateSplashScreen();
								Msg.Show(Priletra.life.Resources.Strings.TopNavigation, Priletra.life.Resources.Strings.TopNavigationAbbruch, "Die Navigation kann nicht durchgeführt werden.<br />Sie verfügen nicht über die Berechtigung, das betroffene Mitglied zu öffnen.<br />Wenden Sie sich ggfs. an Ihren Administrator.");
								if (IsAreaActive) MainModule.ReactivateSplashScreen();
							}
						}
						break;

					// Same flow as TN, with filter mode Fall.
					case IDArt.FL:
						if (MainModule.TeilnehmerOperations.HasActive && MainModule.TeilnehmerOperations.GetActive().ID == CurrentNavigation.ID)
						{
							NavigatePage();
						}
						else
						{
							TeilnehmerFilter.TnFilterListe.CurrentPersonType = PersonenFilterMode.Fall;
							if (((RightsGuard)MainWindow.PageManager.RightManager).AllowOpenTn(CurrentNavigation.ID))
							{
								MainModule.TeilnehmerOperations.Open(CurrentNavigation.ID);
								MainModule.GetMainWindow().TnFilter.SelectActTeilnehmer();
							}
							else
							{
								MainModule.GetMainWindow().ViewModel.ClearBusy();
								var IsAreaActive = DXSplashScreen.IsActive;
								if (IsAreaActive) MainModule.DeactivateSplashScreen();
								Msg.Show(Priletra.life.Resources.Strings.TopNavigation, Priletra.life.Resources.Strings.TopNavigationAbbruch, "Die Navigation kann nicht durchgeführt werden.<br />Sie verfügen nicht über die Berechtigung, den betroffenen Fall zu öffnen.<br />Wenden Sie sich ggfs. an Ihren Administrator.");
								if (IsAreaActive) MainModule.ReactivateSplashScreen();
							}
						}
						break;
					// Here the ID is a registration (Teilnahmeverlauf) ID. If the active
					// registration already has it, the page opens directly; otherwise the owning
					// person is looked up.
					case IDArt.MN:
						if (MainModule.TeilnehmerOperations.HasActive &&
						    MainModule.TeilnehmerOperations.HasActiveRegistration &&
						    MainModule.TeilnehmerOperations.GetActiveRegistration().ID == CurrentNavigation.ID)
						{
							NavigatePage();
						}
						else
						{
							int? personid;
							// A short-lived context reads only the person ID of that registration;
							// FirstOrDefault yields null when no registration has the ID.
							using (QlDataContext context = ConnectionManager.NewDataContext())
							{
								personid = context.Teilnahmeverlauf.OfType<Teilnahmeverlauf>().Where(a => a.ID == CurrentNavigation.ID)
									.Select(a => a.TeilnehmerID).FirstOrDefault();
							}

							// Unknown registration: the navigation is dropped without a message.
							if (personid == null)
							{
								// Link data was not found. Skip navigation.
								CurrentNavigation = null;
								MainModule.GetMainWindow().ViewModel.ClearBusy();
								return;
							}

							// If another person, or none, is active, the owner is opened first and
							// the page is not opened on this path. If the owner is already active,
							// the registration is switched to instead.
							if (!MainModule.TeilnehmerOperations.HasActive ||
							    MainModule.TeilnehmerOperations.GetActive().ID != personid)
							{
								if (((RightsGuard) MainWindow.PageManager.RightManager).AllowOpenTn(personid.Value))
								{
									MainModule.TeilnehmerOperations.Open(personid.Value);
									MainModule.GetMainWindow().TnFilter.SelectActTeilnehmer();
								}
								else
								{
									MainModule.GetMainWindow().ViewModel.ClearBusy();
									var IsAreaActive = DXSplashScreen.IsActive;
									if (IsAreaActive) MainModule.DeactivateSplashScreen();
									Msg.Show(Priletra.life.Resources.Strings.TopNavigation, Priletra.life.Resources.Strings.TopNavigationAbbruch, "Die Navigation kann nicht durchgeführt werden.<br />Sie verfügen nicht über die Berechtigung, den betroffenen Tn zu öffnen.<br />Wenden Sie sich ggfs. an Ihren Administrator.");
									if (IsAreaActive) MainModule.ReactivateSplashScreen();
								}
							}
							else
							{
								Teilnahmeverlauf registration = MainModule.TeilnehmerOperations.GetActive().Registrierungen.Where(t => t.ID == CurrentNavigation.ID).FirstOrDefault();

								// The registration is activated only when a group is active and
								// the person has it. The page opens in both cases, so without an
								// active group it opens under the current registration.
								if (MainModule.ActiveGroupId != null && registration != null)
								{
									MainModule.TeilnehmerOperations.ActivateRegistration(
										MainModule.ActiveGroupId.Value,
										MainModule.TeilnehmerOperations.GetActive(),
										registration);

									NavigatePage();
								}
								else
									NavigatePage();
							}
						}
						break;

					// Same flow as TN with filter mode Mitarbeiter, except that the mode is set
					// only after the rights check passes.
					case IDArt.MA:
						if (MainModule.TeilnehmerOperations.HasActive && MainModule.TeilnehmerOperations.GetActive().ID == CurrentNavigation.ID)
						{
							NavigatePage();
						}
						else
						{
							if (((RightsGuard)MainWindow.PageManager.RightManager).AllowOpenTn(CurrentNavigation.ID))
							{
								TeilnehmerFilter.TnFilterListe.CurrentPersonType = PersonenFilterMode.Mitarbeiter;
								MainModule.TeilnehmerOperations.Open(CurrentNavigation.ID);
								MainModule.GetMainWindow().TnFilter.SelectActTeilnehmer();
							}
							else
							{
								MainModule.GetMainWindow().ViewModel.ClearBusy();
								var IsAreaActive = DXSplashScreen.IsActive;
								if (IsAreaActive) MainModule.DeactivateSplashScreen();
								Msg.Show(Priletra.life.Resources.Strings.TopNavigation, Priletra.life.Resources.Strings.TopNavigationAbbruch, "Die Navigation kann nicht durchgeführt werden.<br />Sie verfügen nicht über die Berechtigung, den betroffenen Mitarbeiter zu öffnen.<br />Wenden Sie sich ggfs. an Ihren Administrator.");
								if (IsAreaActive) MainModule.ReactivateSplashScreen();
							}
						}
						break;

					// A different order is loaded asynchronously and NavigatePage runs as its
					// callback; the already active order goes straight to the page.
					case IDArt.AU:
						if (AuftragContainer.AktivAuftragID != CurrentNavigation.ID)
						{
							if (CurrentNavigation != null && CurrentNavigation.MandantID == 0)
								CurrentNavigation.MandantID = IdentityManager.ClientId;

							AuftragContainer.LoadAuftragThenAction(CurrentNavigation.ID, () => NavigatePage());
						}
						else
						{
							NavigatePage();
						}
						break;

					// No ID: only the page is opened.
					case IDArt.NO:
						NavigatePage();
						break;
				// Regex-parsed links: IdTyp holds the value cast from the IDTyp letter in
				// NavigateLink.
				case IDArt.IDTyp:
					switch (CurrentNavigation.IdTyp)
					{
						case IDTypen.KeineID:
							NavigatePage();
							break;

						// Handled like the person kinds above, except the filter mode is set only
						// when Open returns true. It is derived from the person in the order
						// Teilnehmer, Mitarbeiter, Mitglied, Fall, else Unbekannt. The selection
						// is refreshed even when Open does not return true.
						case IDTypen.PersonenID:
							if (MainModule.TeilnehmerOperations.HasActive && MainModule.TeilnehmerOperations.GetActive().ID == CurrentNavigation.ID)
							{
								NavigatePage();
							}
							else
							{
								if (((RightsGuard)MainWindow.PageManager.RightManager).AllowOpenTn(CurrentNavigation.ID))
								{
									if (MainModule.TeilnehmerOperations.Open(CurrentNavigation.ID) == true)
									{
										TeilnehmerFilter.TnFilterListe.CurrentPersonType = MainModule.TeilnehmerOperations.GetActive().IsTeilnehmer
											? PersonenFilterMode.Teilnehmer
											: MainModule.TeilnehmerOperations.GetActive().IsMitarbeiter
												? PersonenFilterMode.Mitarbeiter
												: MainModule.TeilnehmerOperations.GetActive().IsMitglied
													? PersonenFilterMode.Mitglied
													: MainModule.TeilnehmerOperations.GetActive().IsFall
														? PersonenFilterMode.Fall
														: PersonenFilterMode.Unbekannt;
									}

									MainModule.GetMainWindow().TnFilter.SelectActTeilnehmer();
								}
								else
								{
									MainModule.GetMainWindow().ViewModel.ClearBusy();
									var IsAreaActive = DXSplashScreen.IsActive;
									if (IsAreaActive) MainModule.DeactivateSplashScreen();
									Msg.Show(Priletra.life.Resources.Strings.TopNavigation, Priletra.life.Resources.Strings.TopNavigationAbbruch, "Die Navigation kann nicht durchgeführt werden.<br />Sie verfügen nicht über die Berechtigung, den betroffenen Tn zu öffnen.<br />Wenden Sie sich ggfs. an Ihren Administrator.");
									if (IsAreaActive) MainModule.ReactivateSplashScreen();
								}
							}
							break;

						// Same registration handling as MN.
						case IDTypen.VerlaufsID:
							if (MainModule.TeilnehmerOperations.HasActive &&
							    MainModule.TeilnehmerOperations.HasActiveRegistration &&
							    MainModule.TeilnehmerOperations.GetActiveRegistration().ID == CurrentNavigation.ID)
							{
								NavigatePage();
							}
							else
							{
								int? personid;
								using (QlDataContext context = ConnectionManager.NewDataContext())
								{
									personid = context.Teilnahmeverlauf.OfType<Teilnahmeverlauf>()
										.Where(a => a.ID == CurrentNavigation.ID).Select(a => a.TeilnehmerID)
										.FirstOrDefault();
								}

								if (personid == null)
								{
									// Link data was not found. Skip navigation.
									CurrentNavigation = null;
									MainModule.GetMainWindow().ViewModel.ClearBusy();
									return;
								}

								if (!MainModule.TeilnehmerOperations.HasActive ||
								    MainModule.TeilnehmerOperations.GetActive().ID != personid)
								{
									if (((RightsGuard) MainWindow.PageManager.RightManager).AllowOpenTn(personid.Value))
									{
										MainModule.TeilnehmerOperations.Open(personid.Value);
										MainModule.GetMainWindow().TnFilter.SelectActTeilnehmer();
									}
									else
									{
										MainModule.GetMainWindow().ViewModel.ClearBusy();
										var IsAreaActive = DXSplashScreen.IsActive;
										if (IsAreaActive) MainModule.DeactivateSplashScreen();
										Msg.Show(Priletra.life.Resources.Strings.TopNavigation, Priletra.life.Resources.Strings.TopNavigationAbbruch, "Die Navigation kann nicht durchgeführt werden.<br />Sie verfügen nicht über die Berechtigung, den betroffenen Tn zu öffnen.<br />Wenden Sie sich ggfs. an Ihren Administrator.");
										if (IsAreaActive) MainModule.ReactivateSplashScreen();
									}
								}
								else
								{
									var registration =
										MainModule.TeilnehmerOperations.GetActive()
											.Registrierungen.Where(t => t.ID == CurrentNavigation.ID)
											.FirstOrDefault();

									if (MainModule.ActiveGroupId != null && registration != null)
									{
										MainModule.TeilnehmerOperations.ActivateRegistration(
											MainModule.ActiveGroupId.Value,
											MainModule.TeilnehmerOperations.GetActive(),
											registration);

										NavigatePage();
									}
									else
										NavigatePage();
								}
							}
							break;

						// Same order handling as AU.
						case IDTypen.AuftragsID:
							if (AuftragContainer.AktivAuftragID != CurrentNavigation.ID)
							{
								if (CurrentNavigation != null && CurrentNavigation.MandantID == 0)
									CurrentNavigation.MandantID = IdentityManager.ClientId;

								AuftragContainer.LoadAuftragThenAction(CurrentNavigation.ID, () => NavigatePage());
							}
							else
							{
								NavigatePage();
							}
							break;
						// Any other IdTyp, like any other Art below, throws; the catch clears busy
						// and wraps the exception.
						default:
							throw new ArgumentOutOfRangeException();
					}
					break;
				default:
					throw new ArgumentOutOfRangeException();
				}
			}
			catch (Exception ex)
			{
				// Clears busy before rethrowing with the link title or text; CurrentNavigation is
				// not reset here.
				MainModule.GetMainWindow().ViewModel.ClearBusy();
				throw new Exception("Fehler bei der Navigation zu " + (String.IsNullOrWhiteSpace(CurrentNavigation.Title)
					? CurrentNavigation.Link
					: CurrentNavigation.Title), ex);
			}
		}
		
		/// <summary>
		/// Navigiert zu einem Seitentypen.
		/// </summary>
		/// <typeparam name="TPage">Page zu welcher Navigiert werden soll.</typeparam>
		/// <param name="PageTitle">Seitentitel</param>
		/// <param name="OpenInNewTab">Wenn kein offener Dialog erzwungen wird, hier einstellen ob eine neue Seite oder ein neuer Reiter aufgemacht werden soll.</param>
		/// <param name="Params"><typeparamref name="TPage"/>-spezifischeParameter.</param>
		/// <returns>Die geöffnete Seite.</returns>
		public static TPage NavigateToPage<TPage>(string PageTitle, PageManager.NewTabOption OpenInNewTab = PageManager.NewTabOption.NotSelect, params object[] Params) where TPage : BasePageCore
		{
			// Opens the page through PageManager and casts with as, so the result is null when the
			// opened page is not a TPage.
			return MainWindow.PageManager.OpenPage(typeof(TPage), Params, PageTitle, OpenInNewTab) as TPage;
		}

		/// <summary>
		/// Navigiert zu einem Seitentypen.
		/// </summary>
		/// <param name="PageType">Freigegebener Typ einer <see cref="BasePage"/>.</param>
		/// <param name="PageTitle">Seitentitel</param>
		/// <param name="OpenInNewTab">Wenn kein offener Dialog erzwungen wird, hier einstellen ob eine neue Seite oder ein neuer Reiter aufgemacht werden soll.</param>
		/// <param name="Params"><paramref name="PageType"/>-spezifischeParameter.</param>
		public static bool NavigateToPage(Type PageType, string PageTitle, PageManager.NewTabOption OpenInNewTab = PageManager.NewTabOption.NotSelect, params object[] Params)
		{
			// Dialog requests pass OpenPageAsDialogDelegate so Dialog shows the page modally;
			// every other option opens it in the frame. The return value is false on every path.
			if (OpenInNewTab == PageManager.NewTabOption.Dialog)
			{
				MainWindow.PageManager.OpenPage(PageType, Params, PageTitle, PageManager.NewTabOption.Dialog, null, null, OpenPageAsDialogDelegate);
			}
			else
			{
				MainWindow.PageManager.OpenPage(PageType, Params, PageTitle, OpenInNewTab);
			}
			return false; 
		}

		/// <summary>
		/// Shows the page in a select dialog; when the dialog returns true, pages of that type are
		/// flagged to reload.
		/// </summary>
		private static void OpenPageAsDialogDelegate(Type PageType, string PageTitle, object[] Params)
		{
			if (Dialog.ShowSelectDialog(PageType, PageTitle, false, Params))
				BasePage.MustReload(PageType);
		}

		/// <summary>
		/// Last stage: opens CurrentNavigation.PageType and then clears CurrentNavigation, whether
		/// the page was opened or refused. With nothing pending, or no page type, it only clears
		/// busy and the pending navigation.
		/// </summary>
		public static void NavigatePage()
		{
			if (CurrentNavigation?.PageType != null)
			{
				// Title order: the link's own title, else the result of a public static method on
				// the page type named gettitel, gettitle, title or titel in any letter case, else
				// "Link". A found method that returns null leaves the title null.
				string Title = "Link";
				if (!String.IsNullOrWhiteSpace(CurrentNavigation.Title))
					Title = CurrentNavigation.Title;
				else
				{
					MethodInfo meth = CurrentNavigation.PageType.GetMethods(BindingFlags.Static | BindingFlags.Public)
						.Where(m => new[] { "gettitel", "gettitle", "title", "titel" }.Contains(m.Name.ToLower())).FirstOrDefault();
					if (meth != null)
					{
						// A method that takes parameters gets the parsed parameter array as its
						// single argument.
						if (meth.GetParameters().Any())
							Title = meth.Invoke(null, new object[] {CurrentNavigation.Params})?.ToString();
						else
							Title = meth.Invoke(null, null)?.ToString();
					}
				}

				// The right manager sees page type, parameters and title. NewTab selects the
				// Forced tab option; otherwise NotSelect is passed.
				if (MainWindow.PageManager.RightManager.AllowViewPage(CurrentNavigation.PageType, CurrentNavigation.Params, Title))
				{
					NavigateToPage(CurrentNavigation.PageType, Title,
						CurrentNavigation.NewTab ? PageManager.NewTabOption.Forced : PageManager.NewTabOption.NotSelect,
						CurrentNavigation.Params);
				}
				else
				{
					MainModule.GetMainWindow().ViewModel.ClearBusy();
					var IsAreaActive = DXSplashScreen.IsActive;
					if (IsAreaActive) MainModule.DeactivateSplashScreen();
					Msg.Show(Priletra.life.Resources.Strings.TopNavigation, Priletra.life.Resources.Strings.TopNavigationAbbruch, @"Die Navigation wurde abgebrochen, da Sie nicht über aussreichende Berechtigungen verfügen um den Programmbereich zu öffnen.");
					if (IsAreaActive) MainModule.ReactivateSplashScreen();
				}
				CurrentNavigation = null;
			}
			else
			{
				MainModule.GetMainWindow().ViewModel.ClearBusy();
				CurrentNavigation = null;
			}
		}

		/// <summary>
		/// Rotates ASCII letters 13 places within their own case and leaves every other character
		/// unchanged, so applying it twice restores the input. Example: 'a' (97) becomes 110, 'n';
		/// 'n' (110) lies outside a–m and becomes 97; 'A' (65) becomes 'N'. The life.1 and life.2
		/// parsers pass type-name segments through it before Type.GetType.
		/// </summary>
		private static string ROT13(string Input)
		{
			StringBuilder builder = new StringBuilder();

			foreach (char letter in Input.ToCharArray())
			{
				int Code = letter;

				// The first test takes a–m, so the second only ever sees n–z; upper case uses the
				// same split.
				if (Code >= 97 && Code <= 109) //a-m
				{
					Code = Code + 13;
				}
				else if (Code >= 97 && Code <= 122) //n-z
				{
					Code = Code - 13;
				}

				else if (Code >= 65 && Code <= 77) //A-M
				{
					Code = Code + 13;
				}
				else if (Code >= 65 && Code <= 90) //N-Z
				{
					Code = Code - 13;
				}

				builder.Append((char)Code);
			}

			return builder.ToString();
		}

		/// <summary>
		/// Replacement für MainWindow.GetTitleFromLink(string Link);
		/// </summary>
		public static string GetTitleFromLink(string Uri)
		{
			// Prefix tests use a trimmed, lower-cased copy, so they ignore case and surrounding
			// spaces; the regex and returned values use the original text. This local shadows the
			// Protocol constant, which is why the constant is qualified with the class name.
			string Protocol = Uri.Trim().ToLower();
			if (!String.IsNullOrWhiteSpace(Uri))
			{
				// Links with a life. host skip the regex and reach the else-if branch below.
				if (Protocol.StartsWith(NavigationProvider.Protocol) && !Protocol.StartsWith("priletra://life."))
				{
					// Anything after the first U+001F is an attached caption and is cut off before
					// matching; it is returned as a fallback title below.
					Match match =
						QLLinkRegEx.Match(Uri.Split('\u001F')[0].Trim());

					if (match.Success && match.Groups["Titel"].Success)
					{
						string Title = match.Groups["Titel"].Value;
						if (!String.IsNullOrWhiteSpace(Title))
							return HttpUtility.UrlDecode(Title);

						if (Uri.Contains('\u001F'))
						{
							return Uri.Split('\u001F')[1];
						}

						if (match.Groups["Page"].Success)
						{
							return match.Groups["Page"].Value;
						}
					}
					else
					{
						// Without a titel parameter, the caption after U+001F comes before the
						// Page name, which is returned as matched, without URL-decoding.
						if (Uri.Contains('\u001F'))
						{
							return Uri.Split('\u001F')[1];
						}

						if (match.Success && match.Groups["Page"].Success)
						{
							return match.Groups["Page"].Value;
						}
					}


				}
				else if (!Protocol.StartsWith("http://") && !Protocol.StartsWith("https://") && !Protocol.StartsWith("www."))
				{
					string tagsTitle = Uri;
					if (tagsTitle.Contains('\u001F'))
					{
						return tagsTitle.Split('\u001F')[1];
					}
					if (tagsTitle.Contains("?"))
					{
						// Only the part between the first and second "?" is returned.
						return tagsTitle.Split('?')[1].Replace("%20", " ");
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Loads the entry in its own context, disposed before navigating, then builds and follows
		/// a link. A kind that LoadNavigationEntryAsync does not map yields null, and
		/// NavigateToEntry then does nothing; a missing row throws from SingleAsync.
		/// </summary>
		private static async Task NavigateToEntryAsync(int Id, HandlungsbedarfArten EntryTypeEnum)
		{
			CommonEntityBase Entry;
			using (QlDataContext db = ConnectionManager.NewDataContext())
			{
				Entry = await LoadNavigationEntryAsync(db, Id, EntryTypeEnum);
			}
			NavigateToEntry(Entry);
		}

		/// <summary>
		/// Turns a loaded entry into a data link and follows it in a new tab. Doku entries link to
		/// EintraegePage through their registration, with Eintragstypen.None and the entry ID as
		/// parameters. Contacts link to SdKontaktPage with the contact ID only. Any other entry
		/// type shows a message and stops. Null input returns without effect.
		/// </summary>
		internal static void NavigateToEntry(CommonEntityBase Entry)
        {
			if (Entry == null)
				return;

            NavigationProvider NP = new NavigationProvider();
			string Uri;

			if (Entry is EintraegeBase EintraegeEntry)
			{
				// The int cast makes CreateLink write the ID under suffix i. With status
				// ActiveRegistrationsID and only a registration ID the path ends in
				// v<registration>, and the query is param1e=<enum type>:None&param2i=<id> before
				// encoding.
				Uri = NP.CreateLink(
					PageTypeNameMapping[typeof(EintraegePage)],
					null,
					true,
					BasePage.NeededTnTeilnahmestatus.ActiveRegistrationsID,
					null,
					EintraegeEntry.TeilnahmeverlaufID,
					null,
					new object[] { Eintragstypen.None, (int)EintraegeEntry.ID });
			}
			else if (Entry is Kontakte KontakteEntry)
			{
				// Status None writes no ID segment, so the contact is identified only through the
				// parameter.
				Uri = NP.CreateLink(
					PageTypeNameMapping[typeof(SdKontaktPage)],
					null,
					true,
					BasePage.NeededTnTeilnahmestatus.None,
					null,
					null,
					null,
					new object[] { KontakteEntry.ID });
			}
			else
			{
				Msg.Show(
					"Doku-Log",
					"Navigation nicht möglich",
					"Zu diesem Eintrag kann nicht automatisiert navigiert werden. Diese Funktion wird in einem späteren Softwareupdate nachgeliefert.<br /><br />Navigieren Sie zum betroffenen Programmbereich, um diesen Handlungsbedarf zu ändern.");

				return;
			}

			// True opens the page in a new tab and keeps NavigateLink from handing the link to the
			// shell.
			NavigateLink(Uri, true);
		}


		/// <summary>
		/// Maps each listed HandlungsbedarfArten value to its entity type and loads that single row
		/// by ID; values not listed return null. Ausbildungsdoku, Gespräch, Notiz, SozpädBetreuung,
		/// Verlaufs_Erfolgskontrolle and both MedDat cases read the EintraegeBase set, the others
		/// EntryBase. NavigateToEntry links only EintraegeBase results and Kontakte.
		/// </summary>
		internal static async Task<CommonEntityBase> LoadNavigationEntryAsync(QlDataContext db, long Id, HandlungsbedarfArten EntryTypeEnum)
		{
			switch (EntryTypeEnum)
			{
				case HandlungsbedarfArten.Aufgabe:
					return await LoadEntryBaseSingleAsync<Aufgaben>(db, Id);
				case HandlungsbedarfArten.Gesprächsnotiz:
					return await LoadEntryBaseSingleAsync<KontakteGesprächsnotizen>(db, Id);
				case HandlungsbedarfArten.AU_Bescheinigung:
					return await LoadEntryBaseSingleAsync<AnwesenheitAUB>(db, Id);
				case HandlungsbedarfArten.Profiling_Profil:
					return await LoadEntryBaseSingleAsync<ProfilingTn>(db, Id);
				case HandlungsbedarfArten.Profiling_Formular:
					return await LoadEntryBaseSingleAsync<ProfilingTnFormulare>(db, Id);
				case HandlungsbedarfArten.Profiling_Grenzwertraum:
					return await LoadEntryBaseSingleAsync<ProfilingTnErgebnisse1>(db, Id);
				case HandlungsbedarfArten.Profiling_Proposition:
					return await LoadEntryBaseSingleAsync<ProfilingTnErgebnisse2>(db, Id);
				case HandlungsbedarfArten.Profiling_Wert:
					return await LoadEntryBaseSingleAsync<ProfilingTnWerte>(db, Id);
				case HandlungsbedarfArten.Sozialanalyse_Profil:
					return await LoadEntryBaseSingleAsync<SozialanalyseTnProfile>(db, Id);
				case HandlungsbedarfArten.Sozialanalyse_Wert:
					return await LoadEntryBaseSingleAsync<SozialanalyseTnProfileAntworten>(db, Id);
				case HandlungsbedarfArten.Testergebnis:
					return await LoadEntryBaseSingleAsync<Testergebnisse>(db, Id);
				case HandlungsbedarfArten.Handlungsmaßnahme:
					return await LoadEntryBaseSingleAsync<MassnahmeplanungTn>(db, Id);
				case HandlungsbedarfArten.Handlungsmaßnahmeschritt:
					return await LoadEntryBaseSingleAsync<MassnahmeplanungTnSchritte>(db, Id);
				case HandlungsbedarfArten.Feinziel:
					return await LoadEntryBaseSingleAsync<Feinziele>(db, Id);
				case HandlungsbedarfArten.Zeugnis:
					return await LoadEntryBaseSingleAsync<Zeugnisse>(db, Id);
				case HandlungsbedarfArten.Zeugniseintrag:
					return await LoadEntryBaseSingleAsync<ZeugnisseEintraege>(db, Id);
				case HandlungsbedarfArten.Praktikum:
					return await LoadEntryBaseSingleAsync<Praktika>(db, Id);
				case HandlungsbedarfArten.Prüfergebnis:
					return await LoadEntryBaseSingleAsync<Pruefungsergebnisse>(db, Id);
				case HandlungsbedarfArten.Unterrichtsdurchführung:
					return await LoadEntryBaseSingleAsync<Unterrichtsdurchführung>(db, Id);
				case HandlungsbedarfArten.Unterrichtsplanung:
					return await LoadEntryBaseSingleAsync<Unterrichtsplanung>(db, Id);
				case HandlungsbedarfArten.Ausbildungsdoku:
					return await LoadEintraegeBaseSingleAsync<EintraegeAusbildungsdoku>(db, Id);
				case HandlungsbedarfArten.Gespräch:
					return await LoadEintraegeBaseSingleAsync<EintraegeGespraechsnotizen>(db, Id);
				case HandlungsbedarfArten.Notiz:
					return await LoadEintraegeBaseSingleAsync<EintraegeNotizen>(db, Id);
				case HandlungsbedarfArten.SozpädBetreuung:
					return await LoadEintraegeBaseSingleAsync<EintraegeSozpaedBetreuung>(db, Id);
				case HandlungsbedarfArten.Verlaufs_Erfolgskontrolle:
					return await LoadEintraegeBaseSingleAsync<EintraegeVerlaufsErfolgskontrolle>(db, Id);
				case HandlungsbedarfArten.MedDat_P:
					return await LoadEintraegeBaseSingleAsync<MedDatPBetreuung>(db, Id);
				case HandlungsbedarfArten.MedDat_T:
					return await LoadEintraegeBaseSingleAsync<MedDatTBetreuung>(db, Id);
				default:
					return null;
			}
		}

		/// <summary>
		/// SingleAsync throws when no row, or more than one, of type T has this ID; it does not
		/// return null. The same holds for the EintraegeBase variant below.
		/// </summary>
		private static Task<T> LoadEntryBaseSingleAsync<T>(QlDataContext db, long Id) where T : EntryBase
		{
			return db.EntryBase.OfType<T>().SingleAsync(x => x.ID == Id);
		}

		private static Task<T> LoadEintraegeBaseSingleAsync<T>(QlDataContext db, long Id) where T : EintraegeBase
		{
			return db.EintraegeBase.OfType<T>().SingleAsync(x => x.ID == Id);
		}

		/// <summary>
		/// Entry point for following any link. Regex-parsed links (Protocol prefix, not life.)
		/// become CurrentNavigation and are carried out through a Mandant or database switch, or
		/// through NavigateArt. Web addresses open in BrowserPage. life.1 and life.2 paths are
		/// split into slash segments and parsed by position. Parse failures show a message box with
		/// the splash screen hidden meanwhile.
		/// </summary>
		public static void NavigateLink(String Uri, bool? newTab = null)
		{
			if (String.IsNullOrEmpty(Uri)) throw new ArgumentNullException("Uri");

			// With newTab null the link is also handed to the system's default handler through the
			// shell; processing then continues below with NewTab false.
			if (!newTab.HasValue)
			{
				//Chrome, or whatever:
				var psi = new ProcessStartInfo(Uri) { UseShellExecute = true };
				Process.Start(psi); //Open link with default explorer
			}

			// A link arriving while another navigation is pending and the main window is a
			// MainWindow is ignored, and the pending one keeps CurrentNavigation.
			if (CurrentNavigation == null || !(Application.Current.MainWindow is MainWindow))
			{
				if (!String.IsNullOrWhiteSpace(Uri))
				{
					if (Uri.Trim().ToLower().StartsWith(NavigationProvider.Protocol) && !Uri.Trim().ToLower().StartsWith("priletra://life."))
					{
						// The caption after U+001F is dropped, and the main window is brought
						// forward before parsing.
						Uri = Uri.Split('\u001F')[0].Trim();
						App.MainWindow?.EnsureVisibleAndActivated();
						// QLLinkRegEx groups: host app, v<Version> or <DatenbankNr>; then Page,
						// which starts with two letters, and Tab; then /b<Datenbank>, /m<Mandant>,
						// /<IDTyp p, v or a><ID>; then titel, user and param<n> entries in any
						// order. A Tab shaped like m3, p, v7 or a12 is refused, so such a segment
						// is read as Mandant or ID. Example: <host>/Teilnehmer/m3/p42?param1i=7
						// gives Page Teilnehmer, Mandant 3, IDTyp p, ID 42 and one Parameter
						// capture.
						Match match =
							QLLinkRegEx.Match(Uri);

						if (match.Success)
						{
							// A "v<Version>.priletra.de" host marks a version-specific link. Only
							// version "11" is understood. Any other version number is rejected as
							// incompatible.
							if (match.Groups["Version"].Success)
							{
								// Version-11 links keep Page and parameter values undecoded here;
								// GetParamsFromParamStringV11 decodes per type. The database comes
								// from /b<Datenbank> or else the current number; the Mandant comes
								// from /m<n>, else the active Mandant, else 0, which NavigateArt
								// replaces with ClientId.
								if (match.Groups["Version"].Value == "11")
								{
									string linkdatabase = match.Groups["Datenbank"].Value;
									string Datenbank = String.IsNullOrWhiteSpace(linkdatabase) ? MainModule.DbNummer : linkdatabase;
									string mandantgroup = match.Groups["Mandant"].Value;
									int Mandant = !String.IsNullOrWhiteSpace(mandantgroup) ? Int32.Parse(mandantgroup) : MainModule.ActMandant?.ID ?? 0;
									string PageGroup = match.Groups["Page"].Value;
									string Tab = match.Groups["Tab"].Value;
									string linkidtyp = match.Groups["IDTyp"].Value;
									// The character code of the IDTyp letter is cast to IDTypen,
									// or 0 when the segment is absent; NavigateArt switches on the
									// result.
									IDTypen IDTyp = (IDTypen)(!String.IsNullOrWhiteSpace(linkidtyp) ? linkidtyp.First() : 0);
									string linkid = match.Groups["ID"].Value;
									int ID = String.IsNullOrWhiteSpace(linkid) ? 0 : Int32.Parse(linkid);
									string titel = match.Groups["Titel"].Value;
									string Title = HttpUtility.UrlDecode(String.IsNullOrWhiteSpace(titel)
										? PageGroup
										: titel);
									// Every Parameter capture is kept, one per query entry, before
									// sorting below.
									string[] Params = match.Groups["Parameter"].Captures.OfType<Capture>().Select(c => c.Value).ToArray();
									string linkuser = match.Groups["Username"].Value;
									string Username = String.IsNullOrWhiteSpace(linkuser) ? null : HttpUtility.UrlDecode(linkuser);
									Type Page;
									if (PageNameTypeMapping.TryGetValue(PageGroup, out Page))
									{
										// Parameters are split at the first "=", with any later
										// "=" rejoined into the value, then ordered by name as
										// strings and converted by type suffix. So param1 to
										// param9 are passed in numeric order whatever their order
										// in the query.
										CurrentNavigation = new CurrentNavigationSettings
										{
											Link = Uri,
											Title = Title,
											NewTab = newTab.GetValueOrDefault(false),
											Tab = Tab,
											DbNo = Datenbank.Trim().ToUpper(),
											MandantID = Mandant,
											Username = Username,
											Art = IDArt.IDTyp,
											IdTyp = IDTyp,
											ID = ID,
											PageType = Page,
											Params = Params.Select(x => x.Split(new[] { '=' }))
												.Select(x => new { Name = x[0], Value = String.Join("=", x.Skip(1)) })
												.OrderBy(x => x.Name).Select(x => GetParamsFromParamStringV11(x.Name, x.Value))
												.ToArray()
										};
									}
									else
									{
										// A page name missing from PageNameTypeMapping, like any
										// version other than 11, is reported as incompatible and
										// leaves CurrentNavigation unchanged.
										var IsAreaActive = DXSplashScreen.IsActive;
										if (IsAreaActive) MainModule.DeactivateSplashScreen();
										Msg.Show(Priletra.life.Resources.Strings.TopNavigation, Priletra.life.Resources.Strings.TopNavigationAbbruch, $"Die Navigation wurde abgebrochen, da der Link<br /><b>{Uri}</b><br/>nicht kompatibel zu dieser Version von Priletra.life ist.");
										if (IsAreaActive) MainModule.ReactivateSplashScreen();
									}
								}
								else
								{
									var IsAreaActive = DXSplashScreen.IsActive;
									if (IsAreaActive) MainModule.DeactivateSplashScreen();
									Msg.Show(Priletra.life.Resources.Strings.TopNavigation, Priletra.life.Resources.Strings.TopNavigationAbbruch, $"Die Navigation wurde abgebrochen, da der Link<br /><b>{Uri}</b><br/>nicht kompatibel zu dieser Version von Priletra.life ist.");
									if (IsAreaActive) MainModule.ReactivateSplashScreen();
								}
							}
							else
							{
								// A host-subdomain database ("<nr>.priletra.life") takes
								// precedence over a "/b<db>" segment. Either one takes precedence
								// over the current database.
								string linkdatabase = match.Groups["Datenbank"].Value;
								// Example: host app leaves DatenbankNr unmatched, so a /bX7
								// segment gives database X7, and without /b the current DbNummer
								// is used.
								string linkdb = match.Groups["DatenbankNr"].Value;
								string db = !String.IsNullOrWhiteSpace(linkdb)
									? linkdb
									: !String.IsNullOrWhiteSpace(linkdatabase)
										? linkdatabase
										: MainModule.DbNummer;
								string mandantgroup = match.Groups["Mandant"].Value;
								int mandant = !String.IsNullOrWhiteSpace(mandantgroup)
									? Int32.Parse(mandantgroup)
									: MainModule.ActMandant?.ID ?? 0;
								// Page is URL-decoded before the lookup, since CreateSubFolder
								// encoded it; the lookup itself is case-sensitive.
								string PageGroup = HttpUtility.UrlDecode(match.Groups["Page"].Value);
								string Tab = match.Groups["Tab"].Value;
								string linkidtyp = match.Groups["IDTyp"].Value;
								IDTypen IDTyp = (IDTypen) (!String.IsNullOrWhiteSpace(linkidtyp) ? linkidtyp.First() : 0);
								string linkid = match.Groups["ID"].Value;
								int ID = String.IsNullOrWhiteSpace(linkid) ? 0 : Int32.Parse(linkid);
								string titel = match.Groups["Titel"].Value;
								string Title = HttpUtility.UrlDecode(String.IsNullOrWhiteSpace(titel)
									? PageGroup
									: titel);
								string[] Params = match.Groups["Parameter"].Captures.OfType<Capture>().Select(c => c.Value).ToArray(); ;
								string linkuser = match.Groups["Username"].Value;
								string Username = String.IsNullOrWhiteSpace(linkuser) ? null : HttpUtility.UrlDecode(linkuser);
								Type Page;
								if (PageNameTypeMapping.TryGetValue(PageGroup, out Page))
								{
									// Values are URL-decoded before conversion, which restores the
									// "\0" marker and ";" separators written by CreateLink for
									// GetParamsFromParamStringV12.
									CurrentNavigation = new CurrentNavigationSettings
									{
										Link = Uri,
										Title = Title,
										NewTab = newTab.GetValueOrDefault(false),
										Tab = Tab,
										DbNo = db?.Trim().ToUpper(),
										MandantID = mandant,
										Username = Username,
										Art = IDArt.IDTyp,
										IdTyp = IDTyp,
										ID = ID,
										PageType = Page,
										Params = Params.Select(x => x.Split(new[] { '=' }))
											.Select(x => new {Name = x[0], Value = HttpUtility.UrlDecode(String.Join("=", x.Skip(1)))})
											.OrderBy(x => x.Name).Select(x => GetParamsFromParamStringV12(x.Name, x.Value))
											.ToArray()
									};
								}
								else if (String.IsNullOrWhiteSpace(PageGroup))
								{
									// A link without a page, such as one from OpenPerson, stores
									// only database, Mandant, user and ID. NavigatePage will find
									// no page type and only clear the navigation.
									CurrentNavigation = new CurrentNavigationSettings
									{
										Link = Uri,
										DbNo = db.Trim().ToUpper(),
										MandantID = mandant,
										Username = Username,
										Art = IDArt.IDTyp,
										IdTyp = IDTyp,
										ID = ID
									};
								}
								else
								{
									var IsAreaActive = DXSplashScreen.IsActive;
									if (IsAreaActive) MainModule.DeactivateSplashScreen();
									Msg.Show(Priletra.life.Resources.Strings.TopNavigation, Priletra.life.Resources.Strings.TopNavigationAbbruch, $"Die Navigation wurde abgebrochen, da der Link<br /><b>{Uri}</b><br/>nicht kompatibel zu dieser Version von Priletra.life ist.");
									if (IsAreaActive) MainModule.ReactivateSplashScreen();
								}
							}

							// Second step for both regex forms. A link for the open database
							// either runs NavigateArt directly or first switches Mandant; a link
							// for another database runs DbWechselnCommand and leaves the
							// navigation pending.
							if (CurrentNavigation != null)
							{
								Match match2 =
									RoutingViewModel.dbname.Match(MainModule.DbConnectionString == null ? string.Empty : MainModule.DbConnectionString.ToUnsecure());
								// DbNo was upper-cased above and is compared exactly with DbNummer
								// here.
								if (!String.IsNullOrWhiteSpace(MainModule.DbNummer) &&
								    CurrentNavigation.DbNo == MainModule.DbNummer)
								{
									// With no active Mandant nothing is started and
									// CurrentNavigation stays set.
									if (MainModule.ActMandant != null)
									{
										if (CurrentNavigation.MandantID != IdentityManager.ClientId)
										{
											// When GetHasUnsavedFiles returns true the navigation
											// is dropped without a message; otherwise OpenMandant
											// switches client and the navigation stays pending.
											if (MainWindow.GetHasUnsavedFiles("Mandant wechseln"))
												CurrentNavigation = null;
											else
											{
												MainModule.GetMainWindow().ViewModel.SetBusy("Navigation: " + (String.IsNullOrWhiteSpace(CurrentNavigation.Title)
													? CurrentNavigation.Link
													: CurrentNavigation.Title));
												MainModule.GetMainWindow().OpenMandant(CurrentNavigation.MandantID);
											}
										}
										else
										{
											NavigateArt();
										}
									}
								}
								else
								{
									MainCommands.DbWechselnCommand.Execute(null);
								}
							}
						}
						else
						{
							var IsAreaActive = DXSplashScreen.IsActive;
							if (IsAreaActive) MainModule.DeactivateSplashScreen();
							Msg.Show(Priletra.life.Resources.Strings.TopNavigation, Priletra.life.Resources.Strings.TopNavigationAbbruch, $"Die Navigation wurde abgebrochen, da der Link<br /><b>{Uri}</b><br/>ungültig ist.");
							if (IsAreaActive) MainModule.ReactivateSplashScreen();
						}
					}
					else if (Uri.Trim().ToLower().StartsWith("http://") || Uri.Trim().ToLower().StartsWith("https://"))
					{
						// Web addresses open in BrowserPage. A new tab is forced when one was
						// asked for or when canClose(true) on the current page returns false.
						MainWindow.PageManager.OpenPage(typeof(BrowserPage), new object[] { new Uri(Uri) }, "Browser",
							newTab.GetValueOrDefault(false) || !MainWindow.PageManager.CurrentFrame.CurrentPage.canClose(true)
								? PageManager.NewTabOption.Forced
								: PageManager.NewTabOption.NotSelect);
					}
					else if (Uri.Trim().ToLower().StartsWith("www."))
					{
						MainWindow.PageManager.OpenPage(typeof(BrowserPage), new object[] { new Uri("http://" + Uri) }, "Browser",
							newTab.GetValueOrDefault(false) || !MainWindow.PageManager.CurrentFrame.CurrentPage.canClose(true)
								? PageManager.NewTabOption.Forced
								: PageManager.NewTabOption.NotSelect);
					}
					else
					{
						// life. links: the caption after U+001F, or else the text after the first
						// "?", becomes the title, and tagsTitle is cut to the bare path.
						String LinkTitle = null;
						String tagsTitle = Uri;
						if (tagsTitle.Contains('\u001F'))
						{
							LinkTitle = tagsTitle.Split('\u001F')[1];
							tagsTitle = tagsTitle.Split('\u001F')[0].Split('?')[0];
						}
						else if (tagsTitle.Contains("?"))
						{
							LinkTitle = tagsTitle.Split('?')[1].Replace("%20", " ");
							tagsTitle = tagsTitle.Split('?')[0];
						}

						if (tagsTitle.Trim().ToLower().StartsWith("priletra://life.1/"))
						{
							// After the first 16 characters, the slash-terminated segments are
							// read by position: [0] is stored as DB and [1] parsed as MandantID.
							// [2] is either a license module number or the ID kind. After the kind
							// come the ID (unless the kind is NO), the ROT13 page type name, and
							// parameter tokens. Fewer than four segments is reported as
							// incomplete.
							MatchCollection matches = RegExSplit.Matches(tagsTitle.Substring(16));
							if (matches.Count < 4)
							{
								var IsAreaActive = DXSplashScreen.IsActive;
								if (IsAreaActive) MainModule.DeactivateSplashScreen();
								Msg.Show(Priletra.life.Resources.Strings.TopNavigation, Priletra.life.Resources.Strings.TopNavigationAbbruch, $"Die Navigation wurde abgebrochen, da der Link<br /><b>{Uri}</b><br/>unvollständig ist.");
								if (IsAreaActive) MainModule.ReactivateSplashScreen();
							}
							else
							{
								var match =
									RoutingViewModel.dbname.Match(MainModule.DbConnectionString == null ? string.Empty : MainModule.DbConnectionString.ToUnsecure());
								try
								{
									// i is the index of the first parameter token; each branch
									// below leaves it just after the page segment.
									int i = 5;
									int liztid;
									CurrentNavigation = new CurrentNavigationSettings
									{
										Link = tagsTitle,
										Title = LinkTitle,
										NewTab = newTab.GetValueOrDefault(false),
										DB = matches[0].Groups[1].Value.Trim().ToLower(),
										MandantID = Int32.Parse(matches[1].Groups[1].Value)
									};

									// A numeric third segment is a license module; the license is
									// checked only when the link's DB equals the connected
									// database's name.
									if (Int32.TryParse(matches[2].Groups[1].Value, out liztid))
									{
										if (match.Groups.Count > 1 && match.Groups[1].Value != null &&
											CurrentNavigation.DB.ToLower() == match.Groups[1].Value.ToLower() &&
											!Licensing.IsLicensed((Licensing.Modules)liztid))
										{
											var IsAreaActive = DXSplashScreen.IsActive;
											if (IsAreaActive) MainModule.DeactivateSplashScreen();
											Msg.Show(Priletra.life.Resources.Strings.TopNavigation, Priletra.life.Resources.Strings.TopNavigationAbbruch,
												$"Die Navigation wurde abgebrochen, da sie nicht über die benötigte Lizenz für diesen Programmbereich verfügen.");
											if (IsAreaActive) MainModule.ReactivateSplashScreen();
											CurrentNavigation = null;
											return;
										}

										// The ID kind is parsed from the upper-cased segment into
										// IDArt; an unknown kind aborts with a message.
										if (!Enum.TryParse(matches[3].Groups[1].Value.ToUpper(), out CurrentNavigation.Art))
										{
											var IsAreaActive = DXSplashScreen.IsActive;
											if (IsAreaActive) MainModule.DeactivateSplashScreen();
											Msg.Show(Priletra.life.Resources.Strings.TopNavigation, Priletra.life.Resources.Strings.TopNavigationAbbruch,
												$"Die Navigation wurde abgebrochen, da die ID-Art des Links<br /><b>{Uri}</b><br/>ungültig ist.");
											if (IsAreaActive) MainModule.ReactivateSplashScreen();
											CurrentNavigation = null;
											return;
										}

										if (CurrentNavigation.Art != IDArt.NO)
										{
											CurrentNavigation.ID = Int32.Parse(matches[4].Groups[1].Value);
											// Type.GetType with throwOnError false returns null
											// for an unknown name, which reaches NavigatePage as a
											// missing page type, not as an error.
											CurrentNavigation.PageType =
												Type.GetType("Priletra.life." + ROT13(matches[5].Groups[1].Value), false, true);
											i = 6;
										}
										else
										{
											CurrentNavigation.PageType =
												Type.GetType("Priletra.life." + ROT13(matches[4].Groups[1].Value), false, true);
										}
									}
									else
									{
										if (!Enum.TryParse(matches[2].Groups[1].Value.ToUpper(), out CurrentNavigation.Art))
										{
											var IsAreaActive = DXSplashScreen.IsActive;
											if (IsAreaActive) MainModule.DeactivateSplashScreen();
											Msg.Show(Priletra.life.Resources.Strings.TopNavigation, Priletra.life.Resources.Strings.TopNavigationAbbruch,
												$"Die Navigation wurde abgebrochen, da die ID-Art des Links<br /><b>{Uri}</b><br/>ungültig ist.");
											if (IsAreaActive) MainModule.ReactivateSplashScreen();
											CurrentNavigation = null;
											return;
										}

										if (CurrentNavigation.Art != IDArt.NO)
										{
											CurrentNavigation.ID = Int32.Parse(matches[3].Groups[1].Value);
											CurrentNavigation.PageType =
												Type.GetType("Priletra.life." + ROT13(matches[4].Groups[1].Value), false, true);
										}
										else
										{
											CurrentNavigation.PageType =
												Type.GetType("Priletra.life." + ROT13(matches[3].Groups[1].Value), false, true);
											i = 4;
										}
									}

									List<Object> objs = new List<object>();
									// Tokens by first letter: empty or "_" is null; I<n> is an int
									// and IE<a;b> an int list; L and LE do the same for long; B
									// plus T or another letter is a bool, and BE<chars> a bool
									// list with T as true; E<x><type>=<value> is an enum, a list
									// when x is E. A token with any other first letter adds
									// nothing, so later tokens move up one position.
									for (int j = i; j <= matches.Count - 1; j++)
									{
										string match1 = matches[j].Groups[1].Value;
										// Any text after U+001F or "?" inside a token is ignored.
										if (match1.Contains('\u001F'))
										{
											match1 = match1.Split('\u001F')[0];
										}
										if (match1.Contains("?"))
										{
											match1 = match1.Split('?')[0];
										}
										if (!match1.Any() || match1.StartsWith("_"))
										{
											objs.Add(null);
										}
										else if (match1.StartsWith("I"))
										{
											if (match1[1] == 'E')
											{
												List<int> objs2 = new List<int>();
												foreach (string s in match1.Substring(2).Split(';'))
												{
													objs2.Add(Int32.Parse(s));
												}
												objs.Add(objs2);
											}
											else
											{
												objs.Add(Int32.Parse(match1.Substring(1)));
											}
										}
										else if (match1.StartsWith("E"))
										{
											int gleich = match1.IndexOf('=');
											// The type name between the second character and "="
											// goes through ROT13 and, if listed in
											// CangedEnumTypes, is replaced. Type.GetType then
											// throws for an unknown name, and the catch turns that
											// into an invalid-link message.
											String typ = ROT13(match1.Substring(2, gleich - 2));
											if (CangedEnumTypes.ContainsKey(typ))
											{
												typ = CangedEnumTypes[typ];
											}
											Type enumType = Type.GetType(typ, true,
												true);

											if (match1[1] == 'E')
											{
												AnnonymList anL = AnnonymList.CreateAnnonymList(enumType);
												foreach (string s in match1.Substring(gleich + 1).Split(';'))
												{
													anL.Add(s);
												}
												objs.Add(anL.GetEnumerable());
											}
											else
											{
												objs.Add(Enum.Parse(enumType, match1.Substring(gleich + 1)));
											}
										}
										else if (match1.StartsWith("L"))
										{
											if (match1[1] == 'E')
											{
												List<long> objs2 = new List<long>();
												foreach (string s in match1.Substring(2).Split(';'))
												{
													objs2.Add(Int64.Parse(s));
												}
												objs.Add(objs2);
											}
											else
											{
												objs.Add(Int64.Parse(match1.Substring(1)));
											}
										}
										else if (match1.StartsWith("B"))
										{
											if (match1[1] == 'E')
											{
												List<bool> objs2 = new List<bool>();
												foreach (char c in match1.Substring(2))
												{
													objs2.Add(c == 'T');
												}
												objs.Add(objs2);
											}
											else
											{
												objs.Add(match1[1] == 'T');
											}
										}
									}

									CurrentNavigation.Params = objs.ToArray();
								}
								catch (Exception ex)
								{
									var IsAreaActive = DXSplashScreen.IsActive;
									if (IsAreaActive) MainModule.DeactivateSplashScreen();
									Msg.Show(Priletra.life.Resources.Strings.TopNavigation, Priletra.life.Resources.Strings.TopNavigationAbbruch, $"Die Navigation wurde abgebrochen, da der Link \"{Uri}\" ungültig ist.", exception: ex);
									if (IsAreaActive) MainModule.ReactivateSplashScreen();
									CurrentNavigation = null;
									return;
								}

								// Same database and Mandant handling as for the regex forms, but
								// DB is compared with the connection's database name ignoring
								// case.
								if (match.Groups.Count > 1 && match.Groups[1].Value != null &&
									CurrentNavigation.DB.ToLower() == match.Groups[1].Value.ToLower())
								{
									if (MainModule.ActMandant != null)
									{
										if (CurrentNavigation.MandantID != IdentityManager.ClientId)
										{
											if (MainWindow.GetHasUnsavedFiles("Mandant wechseln"))
												CurrentNavigation = null;
											else
											{
												MainModule.GetMainWindow().ViewModel.SetBusy("Navigation: " + (String.IsNullOrWhiteSpace(CurrentNavigation.Title)
													? CurrentNavigation.Link
													: CurrentNavigation.Title));
												MainModule.GetMainWindow().OpenMandant(CurrentNavigation.MandantID);
											}
										}
										else
										{
											NavigateArt();
										}
									}
								}
								else
								{
									MainCommands.DbWechselnCommand.Execute(null);
								}
							}
						}
						else if (tagsTitle.Trim().ToLower().StartsWith("priletra://life.2/"))
						{
							// life.2 paths carry no database, Mandant or ID. The segment at index
							// 0 is tried as a license module number and skipped when numeric; then
							// come the ID kind, the ROT13 page type and tokens. The link acts on
							// whatever person, registration or order is active now.
							MatchCollection matches = RegExSplit.Matches(tagsTitle.Substring(16));
							if (matches.Count < 2)
							{
								var IsAreaActive = DXSplashScreen.IsActive;
								if (IsAreaActive) MainModule.DeactivateSplashScreen();
								Msg.Show(Priletra.life.Resources.Strings.TopNavigation, Priletra.life.Resources.Strings.TopNavigationAbbruch, "Die Navigation wurde abgebrochen, da der Link unvollständig ist.");
								if (IsAreaActive) MainModule.ReactivateSplashScreen();
							}
							else
							{
								try
								{
									int i = 0;
									CurrentNavigation = new CurrentNavigationSettings
									{
										Link = tagsTitle,
										Title = LinkTitle,
										NewTab = newTab.GetValueOrDefault(false)
									};
									int liztid;
									if (Int32.TryParse(matches[i].Groups[1].Value, out liztid))
									{
										//Matches Lizenz
										if (!Licensing.IsLicensed((Licensing.Modules)liztid))
										{
											var IsAreaActive = DXSplashScreen.IsActive;
											if (IsAreaActive) MainModule.DeactivateSplashScreen();
											Msg.Show(Priletra.life.Resources.Strings.TopNavigation, Priletra.life.Resources.Strings.TopNavigationAbbruch,
												"Die Navigation wurde abgebrochen, da sie nicht über die benötigte Lizenz für diesen Programmbereich verfügen.");
											if (IsAreaActive) MainModule.ReactivateSplashScreen();
											CurrentNavigation = null;
											return;
										}

										i++;
									}

									if (!Enum.TryParse(matches[i].Groups[1].Value.ToUpper(), out CurrentNavigation.Art))
									{
										var IsAreaActive = DXSplashScreen.IsActive;
										if (IsAreaActive) MainModule.DeactivateSplashScreen();
										Msg.Show(Priletra.life.Resources.Strings.TopNavigation, Priletra.life.Resources.Strings.TopNavigationAbbruch, "Die Navigation wurde abgebrochen, da die ID-Art des Links ungültig ist.");
										if (IsAreaActive) MainModule.ReactivateSplashScreen();
										CurrentNavigation = null;
										return;
									}
									List<Object> objs;
									switch (CurrentNavigation.Art)
									{
										// Each kind requires the matching context to be active
										// already and otherwise aborts with a message naming what
										// to select first; NO passes without a check.
										case IDArt.AU:
											if (AuftragContainer.AktivAuftragID <= 0)
											{
												var IsAreaActive = DXSplashScreen.IsActive;
												if (IsAreaActive) MainModule.DeactivateSplashScreen();
												Msg.Show(Priletra.life.Resources.Strings.TopNavigation, Priletra.life.Resources.Strings.TopNavigationAbbruch,
													"Die Navigation wurde abgebrochen, da der Link einen aktiven Auftrag benötigt. Wählen sie zuerst einen Auftrag aus.");
												if (IsAreaActive) MainModule.ReactivateSplashScreen();
												CurrentNavigation = null;
												return;
											}
											break;
										case IDArt.MA:
											if (
												!(MainModule.TeilnehmerOperations.HasActive &&
												  MainModule.TeilnehmerOperations.GetActive().IsMitarbeiter))
											{
												var IsAreaActive = DXSplashScreen.IsActive;
												if (IsAreaActive) MainModule.DeactivateSplashScreen();
												Msg.Show(Priletra.life.Resources.Strings.TopNavigation, Priletra.life.Resources.Strings.TopNavigationAbbruch,
													"Die Navigation wurde abgebrochen, da der Link einen aktiven Mitarbeiter benötigt. Wählen sie zuerst einen Mitarbeiter aus.");
												if (IsAreaActive) MainModule.ReactivateSplashScreen();
												CurrentNavigation = null;
												return;
											}
											break;
										case IDArt.MN:
											if (
												!(MainModule.TeilnehmerOperations.HasActive &&
												  MainModule.TeilnehmerOperations.HasActiveRegistration &&
												  MainModule.TeilnehmerOperations.GetActive().IsTeilnehmer))
											{
												var IsAreaActive = DXSplashScreen.IsActive;
												if (IsAreaActive) MainModule.DeactivateSplashScreen();
												Msg.Show(Priletra.life.Resources.Strings.TopNavigation, Priletra.life.Resources.Strings.TopNavigationAbbruch,
													"Die Navigation wurde abgebrochen, da der Link einen aktiven Teilnehmer mit Auftrag benötigt. Wählen sie zuerst einen Teilnehmer mit Auftrag aus.");
												if (IsAreaActive) MainModule.ReactivateSplashScreen();
												CurrentNavigation = null;
												return;
											}
											break;
										case IDArt.TN:
											if (
												!(MainModule.TeilnehmerOperations.HasActive &&
												  MainModule.TeilnehmerOperations.GetActive().IsTeilnehmer))
											{
												var IsAreaActive = DXSplashScreen.IsActive;
												if (IsAreaActive) MainModule.DeactivateSplashScreen();
												Msg.Show(Priletra.life.Resources.Strings.TopNavigation, Priletra.life.Resources.Strings.TopNavigationAbbruch,
													"Die Navigation wurde abgebrochen, da der Link einen ausgewählten Teilnehmer benötigt. Wählen sie zuerst einen Teilnehmer aus.");
												if (IsAreaActive) MainModule.ReactivateSplashScreen();
												CurrentNavigation = null;
												return;
											}
											break;
										case IDArt.MG:
											if (
												!(MainModule.TeilnehmerOperations.HasActive &&
												  MainModule.TeilnehmerOperations.GetActive().IsMitglied))
											{
												var IsAreaActive = DXSplashScreen.IsActive;
												if (IsAreaActive) MainModule.DeactivateSplashScreen();
												Msg.Show(Priletra.life.Resources.Strings.TopNavigation, Priletra.life.Resources.Strings.TopNavigationAbbruch,
													"Die Navigation wurde abgebrochen, da der Link einen ausgewähltes Mitglied benötigt. Wählen sie zuerst einen Mitglied aus.");
												if (IsAreaActive) MainModule.ReactivateSplashScreen();
												CurrentNavigation = null;
												return;
											}
											break;
										case IDArt.FL:
											if (
												!(MainModule.TeilnehmerOperations.HasActive &&
												  MainModule.TeilnehmerOperations.GetActive().IsFall))
											{
												var IsAreaActive = DXSplashScreen.IsActive;
												if (IsAreaActive) MainModule.DeactivateSplashScreen();
												Msg.Show(Priletra.life.Resources.Strings.TopNavigation, Priletra.life.Resources.Strings.TopNavigationAbbruch,
													"Die Navigation wurde abgebrochen, da der Link einen ausgewählten Fall benötigt. Wählen sie zuerst einen Fall aus.");
												if (IsAreaActive) MainModule.ReactivateSplashScreen();
												CurrentNavigation = null;
												return;
											}
											break;
										case IDArt.IDTyp:
											switch (CurrentNavigation.IdTyp)
											{
												case IDTypen.PersonenID:
													if (!MainModule.TeilnehmerOperations.HasActive)
													{
														var IsAreaActive = DXSplashScreen.IsActive;
														if (IsAreaActive) MainModule.DeactivateSplashScreen();
														Msg.Show(Priletra.life.Resources.Strings.TopNavigation, Priletra.life.Resources.Strings.TopNavigationAbbruch,
															"Die Navigation wurde abgebrochen, da der Link eine ausgewählte Person/Fall benötigt. Wählen sie zuerst eine Person/Fall aus.");
														if (IsAreaActive) MainModule.ReactivateSplashScreen();
														CurrentNavigation = null;
														return;
													}
													break;
												case IDTypen.VerlaufsID:
													if (!(MainModule.TeilnehmerOperations.HasActive && MainModule.TeilnehmerOperations.HasActiveRegistration))
													{
														var IsAreaActive = DXSplashScreen.IsActive;
														if (IsAreaActive) MainModule.DeactivateSplashScreen();
														Msg.Show(Priletra.life.Resources.Strings.TopNavigation, Priletra.life.Resources.Strings.TopNavigationAbbruch,
															"Die Navigation wurde abgebrochen, da der Link eine aktive Person/Fall mit Auftrag benötigt. Wählen sie zuerst eine Person/Fall mit Auftrag aus.");
														if (IsAreaActive) MainModule.ReactivateSplashScreen();
														CurrentNavigation = null;
														return;
													}
													break;
												case IDTypen.AuftragsID:
													if (AuftragContainer.AktivAuftragID <= 0)
													{
														var IsAreaActive = DXSplashScreen.IsActive;
														if (IsAreaActive) MainModule.DeactivateSplashScreen();
														Msg.Show(Priletra.life.Resources.Strings.TopNavigation, Priletra.life.Resources.Strings.TopNavigationAbbruch,
															"Die Navigation wurde abgebrochen, da der Link einen aktiven Auftrag benötigt. Wählen sie zuerst einen Auftrag aus.");
														if (IsAreaActive) MainModule.ReactivateSplashScreen();
														CurrentNavigation = null;
														return;
													}
													break;
											}
											break;
									}
									// The page type sits right after the kind, with parameter
									// tokens after it. Only null, E and B tokens are read in this
									// form; tokens with any other first letter add nothing.
									CurrentNavigation.PageType = Type.GetType("Priletra.life." + ROT13(matches[i + 1].Groups[1].Value), false, true);
									objs = new List<object>();
									for (int j = i + 2; j <= matches.Count - 1; j++)
									{
										string match1 = matches[j].Groups[1].Value;
										if (match1.Contains('\u001F'))
										{
											match1 = match1.Split('\u001F')[0];
										}
										if (match1.Contains("?"))
										{
											match1 = match1.Split('?')[0];
										}
										if (!match1.Any() || match1.StartsWith("_")) objs.Add(null);
										else if (match1.StartsWith("E"))
										{
											int gleich = match1.IndexOf('=');
											String typ = ROT13(match1.Substring(2, gleich - 2));
											if (CangedEnumTypes.ContainsKey(typ))
											{
												typ = CangedEnumTypes[typ];
											}
											Type enumType = Type.GetType(typ, true,
												true);

											if (match1[1] == 'E')
											{
												AnnonymList anL = AnnonymList.CreateAnnonymList(enumType);
												foreach (string s in match1.Substring(gleich + 1).Split(';'))
												{
													anL.Add(s);
												}
												objs.Add(anL.GetEnumerable());
											}
											else
											{
												objs.Add(Enum.Parse(enumType, match1.Substring(gleich + 1)));
											}
										}
										else if (match1.StartsWith("B"))
										{
											if (match1[1] == 'E')
											{
												List<bool> objs2 = new List<bool>();
												foreach (char c in match1.Substring(2))
												{
													objs2.Add(c == 'T');
												}
												objs.Add(objs2);
											}
											else
											{
												objs.Add(match1[1] == 'T');
											}
										}
									}
									CurrentNavigation.Params = objs.ToArray();
								}
								catch (Exception ex)
								{
									var IsAreaActive = DXSplashScreen.IsActive;
									if (IsAreaActive) MainModule.DeactivateSplashScreen();
									Msg.Show(Priletra.life.Resources.Strings.TopNavigation, Priletra.life.Resources.Strings.TopNavigationAbbruch, $"Die Navigation wurde abgebrochen, da der Link \"{Uri}\" ungültig ist.", exception: ex);
									if (IsAreaActive) MainModule.ReactivateSplashScreen();
									CurrentNavigation = null;
									return;
								}
								// No database or Mandant switch happens in this form: the page
								// opens at once when the main window is a MainWindow, and
								// otherwise CurrentNavigation stays set.
								if (Application.Current.MainWindow is MainWindow) NavigatePage();
							}
						}
						else if (tagsTitle.Trim().ToLower().StartsWith("priletra://life."))
						{
							// Any other life. version is reported as incompatible; text fitting no
							// form is reported as not a valid link.
							var IsAreaActive = DXSplashScreen.IsActive;
							if (IsAreaActive) MainModule.DeactivateSplashScreen();
							Msg.Show(Priletra.life.Resources.Strings.TopNavigation, Priletra.life.Resources.Strings.TopNavigationAbbruch, "Die Navigation wurde abgebrochen, da der Link nicht kompatibel zu dieser Version von Priletra.life ist.");
							if (IsAreaActive) MainModule.ReactivateSplashScreen();
						}
						else
						{
							var IsAreaActive = DXSplashScreen.IsActive;
							if (IsAreaActive) MainModule.DeactivateSplashScreen();
							Msg.Show(Priletra.life.Resources.Strings.TopNavigation, Priletra.life.Resources.Strings.TopNavigationAbbruch, $"Die Navigation wurde abgebrochen, da der Link \"{Uri}\" kein gültiger Priletra.life-Link ist.");
							if (IsAreaActive) MainModule.ReactivateSplashScreen();
						}
					}
				}
			}
		}

		/// <summary>
		/// Converts one current-form parameter by the last character of its name: _ null, i int, l
		/// long, b bool, e enum, t text; any other suffix returns the raw string. For i, l and b,
		/// "[]" or a value starting with the List`1 type name, which List&lt;T&gt;.ToString()
		/// prints, gives an empty List&lt;T&gt;. A value containing ";" gives an array, anything
		/// else a scalar. Example: "3;4" with i gives int[] {3, 4}, but a one-element list written
		/// as "3" comes back as the int 3.
		/// </summary>
		private static object GetParamsFromParamStringV12(string Name, string Value)
		{
			char end = Name.Last();
			switch (end)
			{
				case '_': return null;
				case 'i':
					if (Value == "[]" || Value.StartsWith("System.Collections.Generic.List`1"))
					{
						return new List<Int32>();
					}
					if (Value.Contains(";"))
					{
						return Value.Split(';').Select(y => Int32.Parse(y)).ToArray();
					}
					return Int32.Parse(Value);
				case 'l':
					if (Value == "[]" || Value.StartsWith("System.Collections.Generic.List`1"))
					{
						return new List<Int64>();
					}
					if (Value.Contains(";"))
					{
						return Value.Split(';').Select(Int64.Parse).ToArray();
					}
					return Int64.Parse(Value);
				// Any item other than "true", in any letter case, reads as false.
				case 'b':
					if (Value == "[]" || Value.StartsWith("System.Collections.Generic.List`1"))
					{
						return new List<Boolean>();
					}
					if (Value.Contains(";"))
					{
						return Value.Split(';').Select(y => y.ToLower() == "true").ToArray();
					}
					return Value.ToLower() == "true";
				// The value has the form "Type:Value": the type goes through TryGetType, each
				// value through Enum.Parse, which is case-sensitive here. Lists are built through
				// AnnonymList, so the result is an enumerable typed to that enum.
				case 'e':
					var EnumCouple = Value.Split(':');
					var EnumType = EnumCouple[0];
					var EnumValue = EnumCouple[1];
					Type enumType = TryGetType(EnumType);

					if (EnumValue == "[]" || EnumValue.StartsWith("System.Collections.Generic.List`1"))
					{
						return AnnonymList.CreateAnnonymList(enumType).GetEnumerable();
					}
					if (EnumValue.Contains(";"))
					{
						var anL = AnnonymList.CreateAnnonymList(enumType);
						foreach (String item in EnumValue.Split(';'))
						{
							anL.Add(Enum.Parse(enumType, item.Trim()));
						}
						return anL.GetEnumerable();
					}
					return Enum.Parse(enumType, EnumValue.Trim());
				// The "\0" marker, restored by URL-decoding in NavigateLink, stands for null, both
				// alone and as a list item.
				case 't':
					if (Value == "[]" || Value.StartsWith("System.Collections.Generic.List`1"))
					{
						return new List<String>();
					}
					if (Value.Contains(";"))
					{
						return Value.Split(';').Select(y => y == "\0" ? null : y).ToArray();
					}
					return Value == "\0" ? null : Value;
				default:
					return Value;
			}
		}

		/// <summary>
		/// Converts one version-11 parameter. Values arrive undecoded, so enum parts and text items
		/// are URL-decoded here, and the null marker is compared in its encoded form %00. There is
		/// no "[]" or List`1 handling: a value containing ";" is an array or enum list, anything
		/// else a scalar.
		/// </summary>
		private static object GetParamsFromParamStringV11(string Name, string Value)
		{
			char end = Name.Last();
			switch (end)
			{
				case '_': return null;
				case 'i':
					if (Value.Contains(";"))
					{
						return Value.Split(';').Select(y => Int32.Parse(y)).ToArray();
					}
					return Int32.Parse(Value);
				case 'l':
					if (Value.Contains(";"))
					{
						return Value.Split(';').Select(y => Int64.Parse(y)).ToArray();
					}
					return Int64.Parse(Value);
				case 'b':
					if (Value.Contains(";"))
					{
						return Value.Split(';').Select(y => y.ToLower() == "true").ToArray();
					}
					return Value.ToLower() == "true";
				case 'e':
					var EnumCouple = Value.Split(':');
					// Type name and value are split at ":" first and then URL-decoded separately.
					var EnumType = HttpUtility.UrlDecode(EnumCouple[0]);
					var EnumValue = HttpUtility.UrlDecode(EnumCouple[1]);
					Type enumType = TryGetType(EnumType);

					if (EnumValue.Contains(";"))
					{
						var anL = AnnonymList.CreateAnnonymList(enumType);
						foreach (object item in EnumValue.Split(';'))
						{
							anL.Add(Enum.Parse(enumType, item.ToString().Trim()));
						}
						return anL.GetEnumerable();
					}
					return Enum.Parse(enumType, EnumValue.Trim());
				case 't':
					if (Value.Contains(";"))
					{
						return Value.Split(';').Select(y => y == "%00" ? null : HttpUtility.UrlDecode(y)).ToArray();
					}
					return Value == "%00" ? null : HttpUtility.UrlDecode(Value);
				default:
					return Value;
			}
		}
	}
}
