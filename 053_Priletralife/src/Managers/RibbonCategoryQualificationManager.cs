/*
 * Defines the QUALIFIZIERUNG ribbon tab: the current-person group, competencies and analyses,
 * documentation, and results. BuildRibbonItems registers each command under a
 * RibbonCommandIdentifier through AddCommand. CreateDefaultRibbonCategory later fetches these by
 * identifier with GetCommand and GetCommands to fill four groups. The documentation split button
 * and the overviews sub-menu collect commands added earlier in the same helper. Those children are
 * reachable only through these containers, because the default groups do not list them directly.
 * Berichtsheft is added only when the note module is licensed.
 */
using Raldero.Components.Ribbon.Customization;
using Priletra.life.Ribbon;
using Priletra.life.Ribbon.Customization;

namespace Priletra.life.Managers;

public class RibbonCategoryQualificationManager : RibbonCategoryManagerBase
{
	public RibbonCategoryQualificationManager(RibbonConfigurationManager MainManager)
	  : base(MainManager)
	{
	}

	/// <summary>
	/// Builds the tab layout from identifiers. ActualPersonPane is not added by BuildRibbonItems
	/// here, unlike every other identifier this method requests.
	/// </summary>
	public override RibbonCategory CreateDefaultRibbonCategory()
	{
		// Unlike the other groups, this group type takes no title or icon. It receives one command
		// fetched with GetCommand rather than a list.
		RibbonActualPersonGroup groupActualPerson = new RibbonActualPersonGroup(
			true, GetCommand(RibbonCommandIdentifier.ActualPersonPane));

		var groupCompetencies = new RibbonGroup(
			"Kompetenzen und Analysen",
			true,
			"LuvIcon",
			GetCommands(
				RibbonCommandIdentifier.ZieleKompetenzen,
				RibbonCommandIdentifier.Sozialanalyse,
				RibbonCommandIdentifier.StärkenSchwächenAnalyse,
				RibbonCommandIdentifier.Testergebnisse
			)
		);

		// Only DokuSplit stands for the eight documentation-entry commands. The other six
		// identifiers are shown as direct buttons.
		var groupDocumentation = new RibbonGroup(
			"Dokumentation",
			true,
			"DokuIcon",
			GetCommands(
				RibbonCommandIdentifier.DokuSplit,
				RibbonCommandIdentifier.AblaufplanungZiele,
				RibbonCommandIdentifier.BausteineAbschnitte,
				RibbonCommandIdentifier.Feinziele,
				RibbonCommandIdentifier.PraktischeTätigkeiten,
				RibbonCommandIdentifier.TnUnterrichte,
				RibbonCommandIdentifier.TnLeistungen
			)
		);

		// QualifizierungÜbersichten is the sub-menu that holds MarkierteEinträge, Handlungsbedarfe
		// and Qualifizierungslogbuch. Berichtsheft is listed whether or not it was added.
		var groupResults = new RibbonGroup(
			"Ergebnisse",
			true,
			"KreisGreen",
			GetCommands(
				RibbonCommandIdentifier.Ergebnisse,
				RibbonCommandIdentifier.Berichte,
				RibbonCommandIdentifier.Berichtsheft,
				RibbonCommandIdentifier.QualifizierungÜbersichten
			)
		);


		// Group order on the tab follows this list: current person first, results last.
		return new RibbonCategory(
			"QUALIFIZIERUNG",
			true,
			[
				groupActualPerson,
				groupCompetencies,
				groupDocumentation,
				groupResults
			]
		);
	}

	/// <summary>
	/// No current-person helper is called, so ActualPersonPane is not created by this class.
	/// </summary>
	public override void BuildRibbonItems()
	{
		CreateGroupCompetenciesCommands();
		CreateGroupDocumentationCommands();
		CreateGroupResultsCommands();
	}

	private void CreateGroupCompetenciesCommands()
	{
		// The only competency command left at its default ribbon style. The other three below
		// switch to SmallWithText.
		AddCommand(RibbonCommandIdentifier.ZieleKompetenzen,
			new RibbonCommand(
				"Ziele und Kompetenzen", "LuvIcon", "Zielvereinbarungen und Kompetenzen",
				"In diesem Programmbereich erstellen Sie die aktuelle Zielvereinbarung, erfassen die Aufgaben aller Beteiligten und beurteilen die Basiskompetenzen bzw. ermitteln den Förderbedarf. Weiterhin können Sie hier die Leistungs- und Verhaltensbeurteilungen erstellen und im Bereich Berichte ablegen.",
				"Auswirkung auf: LuV und Berichte",
				MainCommands.ZieleCommand
			)
		);

		// RibbonStyle is set by an object initializer after the constructor runs, so it replaces
		// whatever style the constructor leaves.
		AddCommand(RibbonCommandIdentifier.Sozialanalyse,
			new RibbonCommand(
				"Sozialanalyse", "KreisOrange", "Sozialanalyse/Interview",
				"Erfassen von Angaben zum sozialen Umfeld, Durchführung von Interviews, Bestandsaufnahmen insbesondere bei Beginn des Auftrags/der Maßnahme.",
				"Auswirkung auf: Qualifizierungs-und Förderpläne",
				MainCommands.SozialanalyseCommand
			)
			{
				RibbonStyle = DevExpress.Xpf.Bars.RibbonItemStyles.SmallWithText
			});

		// Uses the overload without the extra impact text, so only the description follows the
		// title.
		AddCommand(RibbonCommandIdentifier.StärkenSchwächenAnalyse,
			new RibbonCommand(
				"Stärken-/Schwächenanalyse", "KreisOrange", "Stärken- und Schwächenanalyse",
				"Durchführung von Stärken- und Schwächenanalysen zur Selbsteinschätzung durch die Person bzw. Einschätzung durch verschiedene Beteiligte.",
				MainCommands.ProfilingCommand
			)
			{
				RibbonStyle = DevExpress.Xpf.Bars.RibbonItemStyles.SmallWithText
			});


		AddCommand(RibbonCommandIdentifier.Testergebnisse,
			new RibbonCommand(
				"Testergebnisse", "KreisOrange", "Testergebnisse",
				"Erfassung verschiedener relevanter Testergebnisse, z.B. Ergebnisse der EA, Klausuren, relevante Zeugnisse.",
				"Auswirkung auf: Berichte",
				MainCommands.TestergebnisseCommand
			)
			{
				RibbonStyle = DevExpress.Xpf.Bars.RibbonItemStyles.SmallWithText
			});
	}

	private void CreateGroupDocumentationCommands()
	{
		// This and the next seven commands are not listed in any default group. They are added
		// here only so the DokuSplit below can fetch them by identifier.
		AddCommand(RibbonCommandIdentifier.VerlaufsErfolgskontrolle,
			new RibbonCommand(
				"Verlaufs- und Erfolgskontrolle", "DokuVeIcon", "Verlaufs- und Erfolgskontrolle",
				"In diesem Programmbereich dokumentieren Sie den Maßnahmeverlauf, der Erfolge und der Misserfolge.",
				"Auswirkung auf: LuV und Berichte" + System.Environment.NewLine +
				"Verwendung in allen Maßnahmetypen",
				MainCommands.EintraegeVerlaufCommand
			)
		);

		AddCommand(RibbonCommandIdentifier.SozialpädagogischeBetreuung,
			new RibbonCommand(
				"Sozialpädagogische Betreuung", "DokuSbIcon", "Sozialpädagogische Betreuung",
				"In diesem Programmbereich dokumentieren Sie die allgemeine sozialpädagogische Betreuung.",
				"Auswirkung auf: LuV und Berichte" + System.Environment.NewLine +
				"Verwendung in allen Maßnahmetypen",
				MainCommands.EintraegeSozpaedCommand
			)
		);

		AddCommand(RibbonCommandIdentifier.Ausbildungsdokumentation,
			new RibbonCommand(
				"Ausbildung", "DokuAuIcon", "Ausbildungsdokumentation",
				"In diesem Programmbereich dokumentieren Sie die Ausbildungsinhalte und Geschehnisse während der Ausbildung.",
				"Auswirkung auf Berichte" + System.Environment.NewLine +
				"Verwendung insbesondere bei BaE und AuW.",
				MainCommands.EintraegeAusbildungCommand
			)
		);

		AddCommand(RibbonCommandIdentifier.Gesprächsdokumentation,
			new RibbonCommand(
				"Gespräche", "DokuGeIcon", "Gesprächsdokumentation",
				"In diesem Programmbereich dokumentieren Sie Gespräche, welche die Person betreffen.",
				"Auswirkung auf Berichte" + System.Environment.NewLine +
				"Verwendung in allen Maßnahmetypen",
				MainCommands.EintraegeGespraecheCommand
			)
		);

		AddCommand(RibbonCommandIdentifier.AllgemeineNotizen,
			new RibbonCommand(
				"Allgemeine Notizen", "DokuAnIcon", "Allgemeine Notizen",
				"In diesem Programmbereich dokumentieren Sie allgemeine Notizen und Anmerkungen, die nicht dokumentationspflichtig sind.",
				"Auswirkung auf Berichte" + System.Environment.NewLine +
				"Verwendung in allen Maßnahmetypen",
				MainCommands.EintraegeNotizenCommand
			)
		);

		// The two care areas below form their own section in the split menu, between the two
		// separators.
		AddCommand(RibbonCommandIdentifier.PsychologischeBetreuung,
			new RibbonCommand(
				"Psychologische Betreuung", "DokuPsIcon", "Psychologische Betreuung",
				"Der Programmbereich stellt einen Dokumentationsbereich für Beteiligte im psychologischen Dienst dar.",
				"Insbesondere für Reha-Maßnahmen",
				MainCommands.PsychologischeBetreuungCommand
			)
		);

		AddCommand(RibbonCommandIdentifier.TherapeutischeBetreuung,
			new RibbonCommand(
				"Therapeutische Betreuung", "DokuThIcon", "Therapeutische Betreuung",
				"Der Programmbereich stellt einen Dokumentationsbereich für Beteiligte im therapeutischen Dienst dar.",
				"Insbesondere für Reha-Maßnahmen",
				MainCommands.TherapeutischeBetreuungCommand
			)
		);

		// Added last among the entries because it forms the final section of the split menu, after
		// the second separator.
		AddCommand(RibbonCommandIdentifier.DokuLog,
			new RibbonCommand(
				"Doku-Logbuch", "DokuLogIcon", "Doku-Logbuch",
				"Dieser Programmbereich gibt eine Übersicht und erlaubt die Bearbeitung aller obigen Dokumentationseinträge.",
				"Verwendung in allen Maßnahmetypen",
				MainCommands.EintraegeÜbersichtCommand
			)
		);

		// Its children are written inline as a collection expression, not through GetCommands.
		// This lets two RibbonSeperator instances split the list into sections of five, two and
		// one commands. The main button runs MainCommands.EintraegeCommand.
		AddCommand(RibbonCommandIdentifier.DokuSplit, new RibbonSplitCommand(
				"Dokumentation", "DokuIcon",
				"Dokumentation",
				"Dieses Menü enthält alle Programmbereiche, die die allgemeine Dokumentation betreffen. Die obere Schaltfläche öffnet das Doku-Logbuch, die untere bietet Zugriff auf differenzierte Bereiche.",
				"Verwendung in allen Maßnahmetypen",
				MainCommands.EintraegeCommand,
				[
					GetCommand(RibbonCommandIdentifier.VerlaufsErfolgskontrolle), 
					GetCommand(RibbonCommandIdentifier.SozialpädagogischeBetreuung), 
					GetCommand (RibbonCommandIdentifier.Ausbildungsdokumentation), 
					GetCommand (RibbonCommandIdentifier.Gesprächsdokumentation), 
					GetCommand (RibbonCommandIdentifier.AllgemeineNotizen), 
					new RibbonSeperator(),
					GetCommand (RibbonCommandIdentifier.PsychologischeBetreuung),
					GetCommand (RibbonCommandIdentifier.TherapeutischeBetreuung),
					new RibbonSeperator(),
					GetCommand (RibbonCommandIdentifier.DokuLog)
				]
			)
		);

		// The six commands from here on are the direct buttons of the Dokumentation group and all
		// use the small-with-text style with the KreisYellow icon.
		AddCommand(RibbonCommandIdentifier.AblaufplanungZiele,
			new RibbonCommand(
				"Ablaufplanung / Ziele", "KreisYellow", "Ablaufplanung / Ziele",
				"Erfassen Sie hier das Ziel und die erforderlichen Schritte zur Zielerreichung.",
				"Auswirkungen auf Berichte",
				MainCommands.PlanungCommand
			)
			{
				RibbonStyle = DevExpress.Xpf.Bars.RibbonItemStyles.SmallWithText
			});

		AddCommand(RibbonCommandIdentifier.BausteineAbschnitte,
			new RibbonCommand(
				"Bausteine und Abschnitte", "KreisYellow", "Ausbildungs-/Qualifizierungsbausteine",
				"Geben Sie hier an, an welchen (je nach Maßnahmetyp) Ausbildungs- oder Qualifizierungsbausteinen der Tn teilnimmt bzw. dokumentieren Sie den Verlauf der einzelnen Abschnitte.",
				"Auswirkungen auf Berichte",
				MainCommands.BausteineCommand
			)
			{
				RibbonStyle = DevExpress.Xpf.Bars.RibbonItemStyles.SmallWithText
			});

		AddCommand(RibbonCommandIdentifier.Feinziele,
			new RibbonCommand(
				"Feinziele", "KreisYellow", "Feinziele, Teilziele",
				"Die Feinziele (Teilziele, ehemals Zielvereinbarungen), die zur Erreichung des Maßnahmeziels abgesteckt werden, sind hier zu erfassen.",
				"Auswirkungen auf Berichte",
				MainCommands.FeinzieleCommand
			)
			{
				RibbonStyle = DevExpress.Xpf.Bars.RibbonItemStyles.SmallWithText
			});

		AddCommand(RibbonCommandIdentifier.PraktischeTätigkeiten,
			new RibbonCommand(
				"Praktische Tätigkeiten", "KreisYellow", "Praktische Tätigkeiten (Praktika, Arbeitseinsätze)",
				"Dokumentation der Teilnahme an Praktika und weiterer praktischer Tätigkeiten.",
				"Auswirkungen auf Berichte",
				MainCommands.PraktikaCommand
			)
			{
				RibbonStyle = DevExpress.Xpf.Bars.RibbonItemStyles.SmallWithText
			});

		AddCommand(RibbonCommandIdentifier.TnUnterrichte,
			new RibbonCommand(
				"Unterrichte", "KreisYellow", "Unterrichte",
				"Dokumentation von geplanten und durchgeführten, individuellen und Gruppen-Unterrichten.",
				"Auswirkungen auf Berichte",
				MainCommands.UnterrichtCommand
			)
			{
				RibbonStyle = DevExpress.Xpf.Bars.RibbonItemStyles.SmallWithText
			});

		// The description is joined from two sentences with System.Environment.NewLine, so it
		// shows on two lines.
		AddCommand(RibbonCommandIdentifier.TnLeistungen,
			new RibbonCommand(
				"Leistungen", "KreisYellow",
				"Leistungserfassung",
				"Ermöglicht die Erfassung und Auswertung von Soll- und Ist-Leistungen für einen Teilnehmer."
				+ System.Environment.NewLine + "Es werden auch die Erfassung von Reha-Leistungen in der beruflichen Rehabilitation und die Datenübermittlung an die DRV unterstützt.",
				"Auswirkungen auf Berichte",
				MainCommands.MassnahmeleistungenCommand
			)
			{
				RibbonStyle = DevExpress.Xpf.Bars.RibbonItemStyles.SmallWithText
			});
	}

	private void CreateGroupResultsCommands()
	{
		// The impact text names both reports and the EMAW exit message as affected by this area.
		AddCommand(RibbonCommandIdentifier.Ergebnisse,
			new RibbonCommand("Ergebnisse", "KreisGreen", "Ergebnisse",
			"Enthält Angaben zum Maßnahmeerfolg, Vermittlungsergebnis und Prüfungsergebnissen in der Ausbildung.",
			"Auswirkungen auf Berichte und EMAW-Austrittsmeldung",
			MainCommands.MassnahmeergebnisseCommand)
		);

		AddCommand(RibbonCommandIdentifier.Berichte,
			new RibbonCommand("Berichte", "KreisGreen", "Berichte",
			"Anzeige und Erstellen von Berichten, wie z.B. Qualifizierungs- oder Förderplänen, mit Hilfe des Berichtsgenerators.",
			"Beurteilungen und andere Berichte",
			MainCommands.BerichteCommand)
		);

		// Only with the note licence is a command added under Berichtsheft. groupResults requests
		// that identifier in every case.
		if (Licensing.IsLicensed(Licensing.Modules.note))
			AddCommand(RibbonCommandIdentifier.Berichtsheft,
				new RibbonCommand("Berichtsheft", "KreisGreen", "Priletra.note",
				"Stellt Mittel zur Verfügung, die in Priletra.note erfassten Berichtshefte zu prüfen.",
				MainCommands.BerichtsheftCommand));

		// This entry and the next two are not listed directly in groupResults. They are added here
		// so QualifizierungÜbersichten can fetch them.
		AddCommand(RibbonCommandIdentifier.MarkierteEinträge,
			new RibbonCommand("Markierte Einträge", "categories", "Übersicht: Markierte Einträge",
			"Gibt eine Übersicht über alle markierten Einträge.",
			MainCommands.KategorieOverviewCommand)
		);

		AddCommand(RibbonCommandIdentifier.Handlungsbedarfe,
			new RibbonCommand("Handlungsbedarfe", "flag", "Übersicht: Handlungsbedarfe",
			"Gibt eine Übersicht über alle Handlungsbedarfe.",
			MainCommands.HandlungsbedarfOverviewCommand)
		);

		AddCommand(RibbonCommandIdentifier.Qualifizierungslogbuch,
			new RibbonCommand("Qualifizierungslogbuch", "report-edit-filled", "Qualifizierungslogbuch",
			"Gibt eine Übersicht über alle neuen und geänderten Einträge in den Programmbereichen der Qualifizierung.",
			MainCommands.ChangesOverviewCommand)
		);

		// Added after its three children, because GetCommands resolves their identifiers while
		// this sub-menu is being built.
		AddCommand(RibbonCommandIdentifier.QualifizierungÜbersichten,
			new RibbonSubCommand(
				"Übersichten", "KreisGreen", "Übersichten",
				"Dieses Menü enthält alle Programmbereiche, die eine Übersicht über bestimmte Bereiche der Qualifizierung zeigen.",
				GetCommands(
					RibbonCommandIdentifier.MarkierteEinträge,
					RibbonCommandIdentifier.Handlungsbedarfe,
					RibbonCommandIdentifier.Qualifizierungslogbuch
				)
			)
		);
	}
}
