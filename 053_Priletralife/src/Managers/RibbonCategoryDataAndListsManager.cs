namespace Priletra.life.Managers {

	/// <summary>
	/// Builds the "DATEN &amp; LISTEN" tab: a reports group and a statistics group. Commands are
	/// registered by identifier in BuildRibbonItems and looked up by the same identifiers when the
	/// groups are assembled.
	/// </summary>
	public class RibbonCategoryDataAndListsManager : RibbonCategoryManagerBase {
		#region Konstruktor
		public RibbonCategoryDataAndListsManager(RibbonConfigurationManager MainManager) : base(MainManager) { }
		#endregion


		/// <summary>
		/// Assembles the tab from commands already registered under their identifiers, so
		/// BuildRibbonItems has to run before this method or the lookups find nothing to place.
		/// </summary>
		public override Raldero.Components.Ribbon.Customization.RibbonCategory CreateDefaultRibbonCategory() {
			// Only the split menus and top-level buttons go into the group. Plain entries such as
			// Anwesenheitsliste or Leistungen appear only inside their split menus.
			var reportsGroup = new Raldero.Components.Ribbon.Customization.RibbonGroup(
				label: "Listen & Auswertungen",
				persistable: true,
				icon: "table-cell-user-group",
				items: GetCommands(
					RibbonCommandIdentifier.AnwesenheitSplit,
					RibbonCommandIdentifier.CustomPersonenliste,
					RibbonCommandIdentifier.LeistungenSplit,
					RibbonCommandIdentifier.Praktikaliste)
				);

			var statisticsGroup = new Raldero.Components.Ribbon.Customization.RibbonGroup(
				label: "Statistiken",
				persistable: true,
				icon: "charts-pie-color",
				items: GetCommands(
					RibbonCommandIdentifier.SsaAuswertung,
					RibbonCommandIdentifier.Maßnahmeerfolg,
					RibbonCommandIdentifier.Teilnehmerzahlen,
					RibbonCommandIdentifier.Vermittlungserfolg,
					RibbonCommandIdentifier.Beendigungsbilanz,
					RibbonCommandIdentifier.Verbleibsbilanz,
					RibbonCommandIdentifier.Altersstruktur,
					RibbonCommandIdentifier.Herkunftsstatistik)
				);

			var result = new Raldero.Components.Ribbon.Customization.RibbonCategory(
				"DATEN & LISTEN",
				true,
				reportsGroup,
				statisticsGroup
				);
			return result;
		}

		/// <summary>
		/// Reports are registered before statistics. The order matters only within each method,
		/// where a split command reads its sub-entries through GetCommand.
		/// </summary>
		public override void BuildRibbonItems() {
			CreateGroupReportsCommands();
			CreateGroupStatisticsCommands();
		}


		#region Hilfsmethoden
		private void CreateGroupReportsCommands() {
			#region Ribbon-Commands
			// The group version and the AUFTRAG version both run AnwesenheitCommand; only the
			// parameter differs. Without a parameter the command uses the person filter, and with
			// "AUFTRAG" it uses the persons booked into the active assignment.
			AddCommand(RibbonCommandIdentifier.Anwesenheitsliste, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				label: "Anwesenheitsliste",
				icon: "table-cell-user-group",
				title: "Anwesenheitsliste",
				description: "Erfassen von Anwesenheiten für Personengruppen gemäß dem Personenfilter.",
				attention: "EMAW-relevant und Auswirkung auf Abrechnungen",
				command: MainCommands.AnwesenheitCommand)
			);

			AddCommand(RibbonCommandIdentifier.AnwesenheitslisteAuftrag, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				label: "Anwesenheitsliste",
				icon: "table-cell-user-group-green",
				title: "Anwesenheitsliste",
				description: "Erfassen von Anwesenheiten für in den aktiven Auftrag eingebuchte Personen.",
				attention: "EMAW-relevant und Auswirkung auf Abrechnungen",
				command: MainCommands.AnwesenheitCommand,
				param: "AUFTRAG")
			);

			AddCommand(RibbonCommandIdentifier.Anwesenheiten, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				label: "Anwesenheiten",
				icon: "table-cell-user",
				title: "Anwesenheiten",
				description: "Erfassen von Anwesenheiten für die aktuell gewählte Person.",
				attention: "EMAW-relevant und Auswirkung auf Abrechnungen",
				command: MainCommands.AnwesenheitTnCommand)
			);

			AddCommand(RibbonCommandIdentifier.Zeiterfassung, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				label: "Zeiterfassung",
				icon: "report-open-time",
				title: "Zeiterfassung",
				description: "Erfassen von Arbeitszeiten und Führen von Arbeitszeitkonten.",
				attention: "Auswirkung auf Abrechnungen",
				command: MainCommands.ZeiterfassungCommand)
			);

			AddCommand(RibbonCommandIdentifier.Maßnahmeeinstieg, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				label: "Maßnahmeeinstieg",
				icon: "contract-media-play",
				title: "Maßnahmeeinstieg",
				description: "Liste der Maßnahmeeinstiege im gewählten Zeitraum.",
				command: MainCommands.MaßnahmeeinstiegslisteCommand)
			);

			AddCommand(RibbonCommandIdentifier.Maßnahmeausstieg, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				label: "Maßnahmeausstieg",
				icon: "contract-media-stop",
				title: "Maßnahmeausstieg",
				description: "Liste der Maßnahmeausstiege im gewählten Zeitraum.",
				command: MainCommands.MaßnahmeausstiegslisteCommand)
			);

			// The sub-entries have to be registered above this line, because GetCommand reads them
			// while the array is built. If one is moved below, the menu gets whatever GetCommand
			// returns for an identifier that is not registered yet. The separator splits the
			// attendance and time entries from the entry and exit lists.
			AddCommand(RibbonCommandIdentifier.AnwesenheitSplit, new Raldero.Components.Ribbon.Customization.RibbonSplitCommand(
				label: "Anwesenheit",
				icon: "table-cell-user-group",
				title: "Anwesenheiten/Fehlzeiten",
				description: "Dieses Menü enthält alle Programmbereiche bzgl. Anwesenheiten, Fehlzeiten, Zeiterfassung, Maßnahmeein- und ausstieg. Die obere Schaltfläche öffnet die Anwesenheiten für Personengruppen gemäß dem Personenfilter.",
				command: MainCommands.AnwesenheitCommand,
				items: new Raldero.Components.Ribbon.Customization.RibbonItemBase[] {
					GetCommand(RibbonCommandIdentifier.Anwesenheitsliste),
					GetCommand(RibbonCommandIdentifier.Anwesenheiten),
					GetCommand(RibbonCommandIdentifier.Zeiterfassung),
					new Raldero.Components.Ribbon.Customization.RibbonSeperator(),
					GetCommand(RibbonCommandIdentifier.Maßnahmeeinstieg),
					GetCommand(RibbonCommandIdentifier.Maßnahmeausstieg)
				}));

			AddCommand(RibbonCommandIdentifier.CustomPersonenliste, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				label: "Tn-Listen",
				icon: "list-user-group",
				title: "Tn-Listen",
				description: "Erstellen von beliebigen Personenlisten (Tn, Mitarbeiter etc).",
				command: MainCommands.TeilnehmerListeCommand)
			);

			AddCommand(RibbonCommandIdentifier.Leistungen, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				label: "Leistungen",
				icon: "sheet-calculate",
				title: "Leistungsdokumentation",
				description: $"Führt die zu den einzelnen Personen erfassten Leistungen zusammen und ermöglicht diverse Berechnungen.{Environment.NewLine}Ermöglicht auch die Leistungserfassung.",
				command: MainCommands.FilterleistungenCommand)
			);

			// The voucher and education-voucher lists share AbrechnungListeCommand. The
			// TnAbrechnungModus parameter (AVG or BGS) picks which vouchers are listed.
			AddCommand(RibbonCommandIdentifier.AbrechnungAvgsListe, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				label: "AV-Gutscheine",
				icon: "check",
				title: "Gutscheinübersicht",
				description: $"Biete eine Übersicht über die unter TEILNEHMER→Teilnahme→Abrechnung erfassten Aktivierungs- und Vermittlungsgutscheine.",
				command: MainCommands.AbrechnungListeCommand,
				param: Raldero.Types.Enums.TnAbrechnungModus.AVG)
			);

			AddCommand(RibbonCommandIdentifier.AbrechnungBgsListe, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				label: "Bildungsgutscheine",
				icon: "check",
				title: "Gutscheinübersicht",
				description: $"Biete eine Übersicht über die unter TEILNEHMER→Teilnahme→Abrechnung erfassten Bildungsgutscheine.",
				command: MainCommands.AbrechnungListeCommand,
				param: Raldero.Types.Enums.TnAbrechnungModus.BGS)
			);

			// The top button of the split runs the same command as the Leistungen entry inside it,
			// so clicking the button and picking the first entry open the same view.
			AddCommand(RibbonCommandIdentifier.LeistungenSplit, new Raldero.Components.Ribbon.Customization.RibbonSplitCommand(
				label: "Leistungen",
				icon: "sheet-calculate",
				title: "Leistungsdokumentation",
				description: $"Führt die zu den einzelnen Personen erfassten Leistungen zusammen und ermöglicht diverse Berechnungen.{Environment.NewLine}Ermöglicht auch die Leistungserfassung.",
				command: MainCommands.FilterleistungenCommand,
				items: new Raldero.Components.Ribbon.Customization.RibbonItemBase[]{
					GetCommand(RibbonCommandIdentifier.Leistungen),
					GetCommand(RibbonCommandIdentifier.AbrechnungAvgsListe),
					GetCommand(RibbonCommandIdentifier.AbrechnungBgsListe),
				}));

			AddCommand(RibbonCommandIdentifier.Praktikaliste, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				label: "Praktikaliste",
				icon: "people-worker-text-box",
				title: "Praktikaliste",
				description: "Liste aus den Einträgen des Programmbereichs \"Praktische Tätigkeiten\"",
				command: MainCommands.PraktikaListeCommand)
			);
			#endregion
		}

		private void CreateGroupStatisticsCommands() {
			#region Ribbon-Commands
			// Maßnahmeerfolg and Verbleibsbilanz both use VerbleibsbilanzCommand. The string
			// parameter picks the evaluation, so it has to match what that command expects.
			AddCommand(RibbonCommandIdentifier.Maßnahmeerfolg, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				label: "Maßnahmeerfolg",
				icon: "report-print",
				title: "Maßnahmeerfolg",
				description: "Statistik zum Maßnahmeerfolg. Es werden die Daten des Programmbereichs \"Ergebnisse\" analysiert.",
				command: MainCommands.VerbleibsbilanzCommand,
				param: "Maßnahmeerfolg")
			);

			AddCommand(RibbonCommandIdentifier.Teilnehmerzahlen, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				label: "Teilnehmerzahlen",
				icon: "report-customer",
				title: "Tn-Zahlen",
				description: "Statistik zu den Teilnehmerzahlen. Es werden die Daten des Programmbereichs \"Maßnahmedaten\" analysiert.",
				command: MainCommands.TeilnehmerZahlenCommand)
			);

			AddCommand(RibbonCommandIdentifier.Vermittlungserfolg, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				label: "Vermittlungserfolg",
				icon: "charts-pie-color",
				title: "Vermittlungserfolg",
				description: "Statistik zum Vermittlungserfolg. Es werden die Daten des Programmbereichs \"Ergebnisse\" analysiert.",
				command: MainCommands.VermittlungserfolgCommand)
			);

			AddCommand(RibbonCommandIdentifier.Beendigungsbilanz, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				label: "Beendigungsbilanz",
				icon: "charts-pie-color",
				title: "Beendigungsbilanz",
				description: "Statistik zur Beendigungsart. Es werden die Daten des Programmbereichs \"Ergebnisse\" analysiert.",
				command: MainCommands.BeendigungsbilanzCommand)
			);

			AddCommand(RibbonCommandIdentifier.Verbleibsbilanz, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				label: "Verbleibsbilanz",
				icon: "charts-pie-color",
				title: "Verbleibsbilanz",
				description: "Statistik zum Verbleib. Es werden die Daten des Programmbereichs &quot;Ergebnisse&quot; analysiert.",
				command: MainCommands.VerbleibsbilanzCommand,
				param: "Verbleibsbilanz")
			);

			// The "ALTERFACT" parameter picks the age evaluation inside VereinStatistikCommand.
			// Herkunftsstatistik instead runs StatistikCommand with its own key.
			AddCommand(RibbonCommandIdentifier.Altersstruktur, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				label: "Altersstruktur",
				icon: "charts-color",
				title: "Altersstruktur",
				description: "Statistik zur Altersstruktur der Tn. Es werden die Daten des Programmbereichs \"Stammdaten\" analysiert.",
				command: MainCommands.VereinStatistikCommand,
				param: "ALTERFACT")
			);

			AddCommand(RibbonCommandIdentifier.Herkunftsstatistik, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				label: "Herkunftsstatistik",
				icon: "globe-user-group-filled",
				title: "Herkunftsstatistik",
				description: "Eine Statistik, die die Herkunft der Personen visualisiert. Es werden die Staatsangehörigkeiten des Programmbereichs \"Stammdaten\" analysiert.",
				command: MainCommands.StatistikCommand,
				param: "Herkunftsstatistik")
			);
			#endregion
		}
		#endregion
	}

}
