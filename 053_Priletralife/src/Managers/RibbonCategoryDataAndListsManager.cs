/*
 * Builds the DATEN & LISTEN ribbon category. BuildRibbonItems registers the reports and statistics
 * commands under RibbonCommandIdentifier values, and CreateDefaultRibbonCategory looks those
 * identifiers up again through GetCommands to fill two default groups. Order matters here: each
 * split button collects its drop-down items with GetCommand at the moment it is built, so the
 * plain commands it contains are added before it. Several entries bind the same MainCommands
 * command and differ only in the CommandParameter they pass, so at the command level that
 * parameter is all that tells them apart.
 */
namespace Priletra.life.Managers {

	public class RibbonCategoryDataAndListsManager : RibbonCategoryManagerBase {
		#region Konstruktor
		public RibbonCategoryDataAndListsManager(RibbonConfigurationManager MainManager) : base(MainManager) { }
		#endregion


		/// <summary>
		/// Only the two split buttons and a few standalone commands go into the groups directly.
		/// Anwesenheitsliste, Anwesenheiten, Zeiterfassung, the entry and exit lists, Leistungen
		/// and the two voucher lists reach the ribbon only as drop-down items inside
		/// AnwesenheitSplit and LeistungenSplit.
		/// </summary>
		public override Raldero.Components.Ribbon.Customization.RibbonCategory CreateDefaultRibbonCategory() {
			var reportsGroup = new Raldero.Components.Ribbon.Customization.RibbonGroup(
				Caption: "Listen & Auswertungen",
				IsDefault: true,
				IconKey: "table-cell-user-group",
				Commands: GetCommands(
					RibbonCommandIdentifier.AnwesenheitSplit,
					RibbonCommandIdentifier.CustomPersonenliste,
					RibbonCommandIdentifier.LeistungenSplit,
					RibbonCommandIdentifier.Praktikaliste)
				);

			var statisticsGroup = new Raldero.Components.Ribbon.Customization.RibbonGroup(
				Caption: "Statistiken",
				IsDefault: true,
				IconKey: "charts-pie-color",
				Commands: GetCommands(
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
		/// Reports come before statistics, but neither helper depends on the other, because both
		/// split buttons draw only on commands from the reports helper.
		/// </summary>
		public override void BuildRibbonItems() {
			CreateGroupReportsCommands();
			CreateGroupStatisticsCommands();
		}


		#region Hilfsmethoden
		/// <summary>
		/// Every command that a split button below fetches with GetCommand is registered higher up
		/// in this method. If a split were moved above its items, GetCommand would look up
		/// identifiers that have not been added yet.
		/// </summary>
		private void CreateGroupReportsCommands() {
			#region Ribbon-Commands
			// Binds AnwesenheitCommand without a parameter, which is the same binding as the top
			// half of AnwesenheitSplit.
			AddCommand(RibbonCommandIdentifier.Anwesenheitsliste, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				Caption: "Anwesenheitsliste",
				IconKey: "table-cell-user-group",
				SuperTipHeader: "Anwesenheitsliste",
				SuperTipContent: "Erfassen von Anwesenheiten für Personengruppen gemäß dem Personenfilter.",
				SuperTipFooter: "EMAW-relevant und Auswirkung auf Abrechnungen",
				Command: MainCommands.AnwesenheitCommand)
			);

			// Has the same caption and command as Anwesenheitsliste. Only the "AUFTRAG" parameter
			// and the green icon set it apart, and the tooltip limits it to persons booked into
			// the active order. It is not one of the split's drop-down items.
			AddCommand(RibbonCommandIdentifier.AnwesenheitslisteAuftrag, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				Caption: "Anwesenheitsliste",
				IconKey: "table-cell-user-group-green",
				SuperTipHeader: "Anwesenheitsliste",
				SuperTipContent: "Erfassen von Anwesenheiten für in den aktiven Auftrag eingebuchte Personen.",
				SuperTipFooter: "EMAW-relevant und Auswirkung auf Abrechnungen",
				Command: MainCommands.AnwesenheitCommand,
				CommandParameter: "AUFTRAG")
			);

			// Uses AnwesenheitTnCommand, not AnwesenheitCommand, because it targets the currently
			// selected person rather than a filtered group.
			AddCommand(RibbonCommandIdentifier.Anwesenheiten, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				Caption: "Anwesenheiten",
				IconKey: "table-cell-user",
				SuperTipHeader: "Anwesenheiten",
				SuperTipContent: "Erfassen von Anwesenheiten für die aktuell gewählte Person.",
				SuperTipFooter: "EMAW-relevant und Auswirkung auf Abrechnungen",
				Command: MainCommands.AnwesenheitTnCommand)
			);

			AddCommand(RibbonCommandIdentifier.Zeiterfassung, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				Caption: "Zeiterfassung",
				IconKey: "report-open-time",
				SuperTipHeader: "Zeiterfassung",
				SuperTipContent: "Erfassen von Arbeitszeiten und Führen von Arbeitszeitkonten.",
				SuperTipFooter: "Auswirkung auf Abrechnungen",
				Command: MainCommands.ZeiterfassungCommand)
			);

			AddCommand(RibbonCommandIdentifier.Maßnahmeeinstieg, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				Caption: "Maßnahmeeinstieg",
				IconKey: "contract-media-play",
				SuperTipHeader: "Maßnahmeeinstieg",
				SuperTipContent: "Liste der Maßnahmeeinstiege im gewählten Zeitraum.",
				Command: MainCommands.MaßnahmeeinstiegslisteCommand)
			);

			AddCommand(RibbonCommandIdentifier.Maßnahmeausstieg, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				Caption: "Maßnahmeausstieg",
				IconKey: "contract-media-stop",
				SuperTipHeader: "Maßnahmeausstieg",
				SuperTipContent: "Liste der Maßnahmeausstiege im gewählten Zeitraum.",
				Command: MainCommands.MaßnahmeausstiegslisteCommand)
			);

			// The items array is filled from commands registered above. The separator divides
			// attendance and time tracking from the two entry and exit lists. Clicking the upper
			// half runs the same unparameterised AnwesenheitCommand as the Anwesenheitsliste item.
			AddCommand(RibbonCommandIdentifier.AnwesenheitSplit, new Raldero.Components.Ribbon.Customization.RibbonSplitCommand(
				Caption: "Anwesenheit",
				IconKey: "table-cell-user-group",
				SuperTipHeader: "Anwesenheiten/Fehlzeiten",
				SuperTipContent: "Dieses Menü enthält alle Programmbereiche bzgl. Anwesenheiten, Fehlzeiten, Zeiterfassung, Maßnahmeein- und ausstieg. Die obere Schaltfläche öffnet die Anwesenheiten für Personengruppen gemäß dem Personenfilter.",
				Command: MainCommands.AnwesenheitCommand,
				Commands: new Raldero.Components.Ribbon.Customization.RibbonItemBase[] {
					GetCommand(RibbonCommandIdentifier.Anwesenheitsliste),
					GetCommand(RibbonCommandIdentifier.Anwesenheiten),
					GetCommand(RibbonCommandIdentifier.Zeiterfassung),
					new Raldero.Components.Ribbon.Customization.RibbonSeperator(),
					GetCommand(RibbonCommandIdentifier.Maßnahmeeinstieg),
					GetCommand(RibbonCommandIdentifier.Maßnahmeausstieg)
				}));

			AddCommand(RibbonCommandIdentifier.CustomPersonenliste, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				Caption: "Tn-Listen",
				IconKey: "list-user-group",
				SuperTipHeader: "Tn-Listen",
				SuperTipContent: "Erstellen von beliebigen Personenlisten (Tn, Mitarbeiter etc).",
				Command: MainCommands.TeilnehmerListeCommand)
			);

			// Shares its caption, icon, tooltip text and command with the top half of
			// LeistungenSplit, so clicking that half and choosing this first drop-down item do the
			// same thing.
			AddCommand(RibbonCommandIdentifier.Leistungen, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				Caption: "Leistungen",
				IconKey: "sheet-calculate",
				SuperTipHeader: "Leistungsdokumentation",
				SuperTipContent: $"Führt die zu den einzelnen Personen erfassten Leistungen zusammen und ermöglicht diverse Berechnungen.{Environment.NewLine}Ermöglicht auch die Leistungserfassung.",
				Command: MainCommands.FilterleistungenCommand)
			);

			// AbrechnungAvgsListe and AbrechnungBgsListe both bind AbrechnungListeCommand. The
			// TnAbrechnungModus value (AVG here, BGS in the next entry) is the only difference in
			// what is executed.
			AddCommand(RibbonCommandIdentifier.AbrechnungAvgsListe, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				Caption: "AV-Gutscheine",
				IconKey: "check",
				SuperTipHeader: "Gutscheinübersicht",
				SuperTipContent: $"Biete eine Übersicht über die unter TEILNEHMER→Teilnahme→Abrechnung erfassten Aktivierungs- und Vermittlungsgutscheine.",
				Command: MainCommands.AbrechnungListeCommand,
				CommandParameter: Raldero.Types.Enums.TnAbrechnungModus.AVG)
			);

			AddCommand(RibbonCommandIdentifier.AbrechnungBgsListe, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				Caption: "Bildungsgutscheine",
				IconKey: "check",
				SuperTipHeader: "Gutscheinübersicht",
				SuperTipContent: $"Biete eine Übersicht über die unter TEILNEHMER→Teilnahme→Abrechnung erfassten Bildungsgutscheine.",
				Command: MainCommands.AbrechnungListeCommand,
				CommandParameter: Raldero.Types.Enums.TnAbrechnungModus.BGS)
			);

			// Must follow the three entries it fetches with GetCommand. The trailing comma in the
			// array initialiser adds no element, so the drop-down holds three items.
			AddCommand(RibbonCommandIdentifier.LeistungenSplit, new Raldero.Components.Ribbon.Customization.RibbonSplitCommand(
				Caption: "Leistungen",
				IconKey: "sheet-calculate",
				SuperTipHeader: "Leistungsdokumentation",
				SuperTipContent: $"Führt die zu den einzelnen Personen erfassten Leistungen zusammen und ermöglicht diverse Berechnungen.{Environment.NewLine}Ermöglicht auch die Leistungserfassung.",
				Command: MainCommands.FilterleistungenCommand,
				Commands: new Raldero.Components.Ribbon.Customization.RibbonItemBase[]{
					GetCommand(RibbonCommandIdentifier.Leistungen),
					GetCommand(RibbonCommandIdentifier.AbrechnungAvgsListe),
					GetCommand(RibbonCommandIdentifier.AbrechnungBgsListe),
				}));

			AddCommand(RibbonCommandIdentifier.Praktikaliste, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				Caption: "Praktikaliste",
				IconKey: "people-worker-text-box",
				SuperTipHeader: "Praktikaliste",
				SuperTipContent: "Liste aus den Einträgen des Programmbereichs \"Praktische Tätigkeiten\"",
				Command: MainCommands.PraktikaListeCommand)
			);
			#endregion
		}

		/// <summary>
		/// None of these statistics commands is referenced by a split button, so they can be
		/// registered in any order relative to each other.
		/// </summary>
		private void CreateGroupStatisticsCommands() {
			#region Ribbon-Commands
			// Maßnahmeerfolg and Verbleibsbilanz both run VerbleibsbilanzCommand. The parameter
			// strings "Maßnahmeerfolg" and "Verbleibsbilanz" are what distinguish the two
			// statistics.
			AddCommand(RibbonCommandIdentifier.Maßnahmeerfolg, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				Caption: "Maßnahmeerfolg",
				IconKey: "report-print",
				SuperTipHeader: "Maßnahmeerfolg",
				SuperTipContent: "Statistik zum Maßnahmeerfolg. Es werden die Daten des Programmbereichs \"Ergebnisse\" analysiert.",
				Command: MainCommands.VerbleibsbilanzCommand,
				CommandParameter: "Maßnahmeerfolg")
			);

			AddCommand(RibbonCommandIdentifier.Teilnehmerzahlen, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				Caption: "Teilnehmerzahlen",
				IconKey: "report-customer",
				SuperTipHeader: "Tn-Zahlen",
				SuperTipContent: "Statistik zu den Teilnehmerzahlen. Es werden die Daten des Programmbereichs \"Maßnahmedaten\" analysiert.",
				Command: MainCommands.TeilnehmerZahlenCommand)
			);

			AddCommand(RibbonCommandIdentifier.Vermittlungserfolg, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				Caption: "Vermittlungserfolg",
				IconKey: "charts-pie-color",
				SuperTipHeader: "Vermittlungserfolg",
				SuperTipContent: "Statistik zum Vermittlungserfolg. Es werden die Daten des Programmbereichs \"Ergebnisse\" analysiert.",
				Command: MainCommands.VermittlungserfolgCommand)
			);

			AddCommand(RibbonCommandIdentifier.Beendigungsbilanz, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				Caption: "Beendigungsbilanz",
				IconKey: "charts-pie-color",
				SuperTipHeader: "Beendigungsbilanz",
				SuperTipContent: "Statistik zur Beendigungsart. Es werden die Daten des Programmbereichs \"Ergebnisse\" analysiert.",
				Command: MainCommands.BeendigungsbilanzCommand)
			);

			AddCommand(RibbonCommandIdentifier.Verbleibsbilanz, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				Caption: "Verbleibsbilanz",
				IconKey: "charts-pie-color",
				SuperTipHeader: "Verbleibsbilanz",
				SuperTipContent: "Statistik zum Verbleib. Es werden die Daten des Programmbereichs &quot;Ergebnisse&quot; analysiert.",
				Command: MainCommands.VerbleibsbilanzCommand,
				CommandParameter: "Verbleibsbilanz")
			);

			// Runs VereinStatistikCommand with the parameter "ALTERFACT". This is a different
			// command from the StatistikCommand that Herkunftsstatistik uses with its own
			// parameter string.
			AddCommand(RibbonCommandIdentifier.Altersstruktur, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				Caption: "Altersstruktur",
				IconKey: "charts-color",
				SuperTipHeader: "Altersstruktur",
				SuperTipContent: "Statistik zur Altersstruktur der Tn. Es werden die Daten des Programmbereichs \"Stammdaten\" analysiert.",
				Command: MainCommands.VereinStatistikCommand,
				CommandParameter: "ALTERFACT")
			);

			AddCommand(RibbonCommandIdentifier.Herkunftsstatistik, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				Caption: "Herkunftsstatistik",
				IconKey: "globe-user-group-filled",
				SuperTipHeader: "Herkunftsstatistik",
				SuperTipContent: "Eine Statistik, die die Herkunft der Personen visualisiert. Es werden die Staatsangehörigkeiten des Programmbereichs \"Stammdaten\" analysiert.",
				Command: MainCommands.StatistikCommand,
				CommandParameter: "Herkunftsstatistik")
			);
			#endregion
		}
		#endregion
	}

}
