using Priletra.life.Ribbon.Customization;

namespace Priletra.life.Managers {

	/// <summary>
	/// Builds the "MITARBEITER" tab for staff records. The tab is shown only while the selected
	/// person is a staff member.
	/// </summary>
	public class RibbonCategoryMaManager : RibbonCategoryManagerBase {
		#region Konstruktor
		public RibbonCategoryMaManager(RibbonConfigurationManager MainManager) : base(MainManager) { }
		#endregion


		public override Raldero.Components.Ribbon.Customization.RibbonCategory CreateDefaultRibbonCategory() {
			var personenPane = new Priletra.life.Ribbon.Customization.RibbonActualPersonGroup(
				persistable: true,
				command: base.GetCommand(RibbonCommandIdentifier.ActualPersonPane)
				);

			var allgemeinGroup = new Raldero.Components.Ribbon.Customization.RibbonGroup(
				label: "Allgemein",
				persistable: true,
				icon: "form-list-user",
				items: GetCommands(
					RibbonCommandIdentifier.AllgemeineStammdatenSplit,
					RibbonCommandIdentifier.WeitereInformationen,
					RibbonCommandIdentifier.MedizinischeDatenSplit));

			// The groups here use shallow copies of the shared commands. Group-level changes then
			// do not reach the instances used on other tabs, while data the copies share by
			// reference is still shared.
			var schuleGroup = new Raldero.Components.Ribbon.Customization.RibbonGroup(
				label: "Schule & Beruf",
				persistable: true,
				icon: "education-tools",
				items: GetCommands(
					RibbonCommandIdentifier.SchuleBeruf,
					RibbonCommandIdentifier.Zeugnisse)
					.Select(x => x.ShallowCopy())
					.ToArray()
					);

			// Anwesenheiten is the per-person attendance command registered by the data-and-lists
			// tab, so that tab's manager has to run first. Arbeitsverhältnis is registered here;
			// the other entries come from outside this class.
			var beschäftigungGroup = new Raldero.Components.Ribbon.Customization.RibbonGroup(
				label: "Personaldaten",
				persistable: true,
				items: GetCommands(
					RibbonCommandIdentifier.Arbeitsverhältnis,
					RibbonCommandIdentifier.RessourcenZuweisung,
					RibbonCommandIdentifier.Gruppenzuordnung,
					RibbonCommandIdentifier.AuBescheinigungen,
					RibbonCommandIdentifier.Anwesenheiten,
					RibbonCommandIdentifier.Berichtsheft)
					.Select(x => x.ShallowCopy())
					.ToArray()
					);

			var schnittstellenGroup = new Raldero.Components.Ribbon.Customization.RibbonGroup(
				label: "Schnittstellen",
				persistable: true,
				icon: "internet-link",
				items: GetCommands(
					RibbonCommandIdentifier.EmawSplit,
					RibbonCommandIdentifier.BamfTransaktionSplit,
					RibbonCommandIdentifier.DrvTransaktionen,
					RibbonCommandIdentifier.Jobportal)
					.Select(x => x.ShallowCopy())
					.ToArray()
				);

			var result = new Raldero.Components.Ribbon.Customization.RibbonCategory(
				"MITARBEITER", 
				true,
				personenPane,
				allgemeinGroup, 
				schuleGroup, 
				beschäftigungGroup, 
				schnittstellenGroup);
			// Shown only when ActualPersonType equals Mitarbeiter, which mirrors the condition on
			// the participant tab.
			result.SetPresentationCondition(new DevExpress.Data.Filtering.BinaryOperator(new DevExpress.Data.Filtering.OperandProperty("ActualPersonType"), new DevExpress.Data.Filtering.OperandValue(Raldero.Types.Enums.PersonType.Mitarbeiter), DevExpress.Data.Filtering.BinaryOperatorType.Equal));
			return result;
		}

		public override void BuildRibbonItems() {

			if (GetCommand(RibbonCommandIdentifier.ActualPersonPane) == null) AddCommand(RibbonCommandIdentifier.ActualPersonPane, new Raldero.Components.Ribbon.Customization.ActualPersonPaneItem(
				label: "Aktuelle Person",
				description: "Zeigt die aktuell gewählte Person mit Profilbild, Namen und zugeordnetem Auftrag an.")
			);



			// Arbeitsverhältnis is added without a null check, unlike the other entries here.
			// Registering it again depends on how AddCommand handles an identifier that already
			// exists.
			AddCommand(RibbonCommandIdentifier.Arbeitsverhältnis, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				label: "Arbeitsverhältnis",
				icon: "relations-list",
				title: "Arbeitsverhältnis",
				description: "Enthält Informationen über den zeitlichen Ablauf des Arbeitsverhältnisses.",
				command: MainCommands.ArbeitsverhaeltnisCommand)
			);


			#region allgemeinGroup
			if (GetCommand(RibbonCommandIdentifier.ActualPersonPane) == null) AddCommand(RibbonCommandIdentifier.ActualPersonPane, new Raldero.Components.Ribbon.Customization.ActualPersonPaneItem(
			label: "Aktuelle Person",
			description: "Zeigt die aktuell gewählte Person mit Profilbild, Namen und zugeordnetem Auftrag an.")
			);

			// Each entry is added only if no other manager registered it first, so whichever
			// registration comes first decides the label and description.
			if (GetCommand(RibbonCommandIdentifier.AllgemeinePersonStammdaten) == null) AddCommand(RibbonCommandIdentifier.AllgemeinePersonStammdaten, new Raldero.Components.Ribbon.Customization.RibbonCommand(
					label: "Allgemeine Stammdaten",
					icon: "form-list-user",
					title: "Stammdaten zur Person",
					description: "Enthält allgemeine Angaben zur Person, wie z.B. Name, Anschriften und weitere Merkmale.",
					command: MainCommands.StammdatenCommand
					));

			if (GetCommand(RibbonCommandIdentifier.TnOnlineDokumente) == null) AddCommand(RibbonCommandIdentifier.TnOnlineDokumente, new Raldero.Components.Ribbon.Customization.RibbonCommand(
					label: "Dokumente",
					icon: "library-db",
					title: "Online-Dokumente",
					description: "Enthält Dokumente, die zur Person in der Online-Dokumentenverwaltung abgelegt wurden.",
					command: MainCommands.BibliothekCommand,
					param: Raldero.Types.Enums.InterneBibliotheksarten.TnVArchiv
					));

			// The true parameter is passed on unchanged to LocalBibliothekCommand.
			if (GetCommand(RibbonCommandIdentifier.TnLokaleDokumente) == null) AddCommand(RibbonCommandIdentifier.TnLokaleDokumente, new Raldero.Components.Ribbon.Customization.RibbonCommand(
					label: "Lokale Dokumente",
					icon: "library-local",
					title: "Lokale Dokumente",
					description: "Enthält Dokumente, die zur Person in der lokalen Dokumentenverwaltung abgelegt wurden.",
					command: MainCommands.LocalBibliothekCommand,
					param: true
					));

			if (GetCommand(RibbonCommandIdentifier.TnFormulare) == null) AddCommand(RibbonCommandIdentifier.TnFormulare, new Raldero.Components.Ribbon.Customization.RibbonCommand(
					label: "Formulare",
					icon: "form-design-filled",
					title: "Formulare",
					description: "Enthält die zur Person erstellten Formulare.",
					command: MainCommands.FormulareCommand));

			// The sub-entries above have to exist before this split is built. Stammdatenübersicht
			// is not registered here, so it depends on another manager.
			if (GetCommand(RibbonCommandIdentifier.AllgemeineStammdatenSplit) == null) AddCommand(RibbonCommandIdentifier.AllgemeineStammdatenSplit, new Raldero.Components.Ribbon.Customization.RibbonSplitCommand(
				label: "Allgemeine Stammdaten",
				icon: "form-list-user",
				title: "Stammdaten zur Person",
				description: "Der obere Teil des Menüpunkts enthält allgemeine Stammdaten der Person. Der untere öffnet eine Auswahl an Optionen zu den Dokumenten des Teilnehmers.",
				command: MainCommands.StammdatenCommand,
				items: new Raldero.Components.Ribbon.Customization.RibbonItemBase[]{
					GetCommand(RibbonCommandIdentifier.AllgemeinePersonStammdaten),
					GetCommand(RibbonCommandIdentifier.Stammdatenübersicht),
					GetCommand(RibbonCommandIdentifier.TnOnlineDokumente),
					GetCommand(RibbonCommandIdentifier.TnLokaleDokumente),
					GetCommand(RibbonCommandIdentifier.TnFormulare),
				}));

			if (GetCommand(RibbonCommandIdentifier.WeitereInformationen) == null) AddCommand(RibbonCommandIdentifier.WeitereInformationen, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				label: "Weitere Informationen",
				icon: "form-items-user1",
				title: "Weitere Infos zur Person",
				description: "Enthält erweiterte Angaben zur Person wie z.B. Hintergründe, Krankenkasse, Unterbringung und teilnahmeabhängige Zusatzangaben.",
				command: MainCommands.WeitereInfosCommand)
				);
			#endregion

			#region schuleGroup
			if (GetCommand(RibbonCommandIdentifier.SchuleBeruf) == null) AddCommand(RibbonCommandIdentifier.SchuleBeruf, new Raldero.Components.Ribbon.Customization.RibbonCommand(
			label: "Schule und Beruf",
			icon: "education-tools",
			title: "Schule und Beruf",
			description: "Enthält Angaben zur schulischen Vorbildung und dem schulischen / beruflichen Werdegang (auch den aktuellen Schulbesuch bzw. die aktuelle Ausbildung).",
			attention: "Wird je nach Maßnahmeart vielfältig verwendet.",
			command: MainCommands.AusbildungCommand)
			);

			if (GetCommand(RibbonCommandIdentifier.Zeugnisse) == null) AddCommand(RibbonCommandIdentifier.Zeugnisse, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				label: "Zeugnisse",
				icon: "diploma",
				title: "Zeugnisse",
				description: "Erfassen Sie hier die relevanten (Schul)Zeugnisse und vergleichen Sie die Entwicklung und den Fortschritt.",
				command: MainCommands.ZeugnisseCommand)
				);
			#endregion
		}
	}
}
