/*
 * Builds the MITARBEITER ribbon category for staff members. It has a person pane and four groups:
 * general data, school and career, personnel data, and interfaces. It carries a presentation
 * condition on the current person type being Mitarbeiter. BuildRibbonItems registers the items,
 * most of them only when GetCommand still returns null for the identifier, so an entry that is
 * already present, such as the person pane RibbonCategoryFallManager also adds, is kept instead of
 * being added again. CreateDefaultRibbonCategory reads the items back by identifier. Three of its
 * groups hold the results of ShallowCopy, while the pane and the general group take the registered
 * items directly.
 */
using Priletra.life.Ribbon.Customization;

namespace Priletra.life.Managers {

	public class RibbonCategoryMaManager : RibbonCategoryManagerBase {
		#region Konstruktor
		public RibbonCategoryMaManager(RibbonConfigurationManager MainManager) : base(MainManager) { }
		#endregion


		public override Raldero.Components.Ribbon.Customization.RibbonCategory CreateDefaultRibbonCategory() {
			var personenPane = new Priletra.life.Ribbon.Customization.RibbonActualPersonGroup(
				IsDefault: true,
				RibbonItem: base.GetCommand(RibbonCommandIdentifier.ActualPersonPane)
				);

			// Lists the same two identifiers as the FALL category's general group, plus
			// MedizinischeDatenSplit.
			var allgemeinGroup = new Raldero.Components.Ribbon.Customization.RibbonGroup(
				Caption: "Allgemein",
				IsDefault: true,
				IconKey: "form-list-user",
				Commands: GetCommands(
					RibbonCommandIdentifier.AllgemeineStammdatenSplit,
					RibbonCommandIdentifier.WeitereInformationen,
					RibbonCommandIdentifier.MedizinischeDatenSplit));

			var schuleGroup = new Raldero.Components.Ribbon.Customization.RibbonGroup(
				Caption: "Schule & Beruf",
				IsDefault: true,
				IconKey: "education-tools",
				Commands: GetCommands(
					RibbonCommandIdentifier.SchuleBeruf,
					RibbonCommandIdentifier.Zeugnisse)
					.Select(x => x.ShallowCopy())
					.ToArray()
					);

			// This is the only group built here without an IconKey. Its Anwesenheiten entry is
			// registered by RibbonCategoryDataAndListsManager, not by this class.
			var beschäftigungGroup = new Raldero.Components.Ribbon.Customization.RibbonGroup(
				Caption: "Personaldaten",
				IsDefault: true,
				Commands: GetCommands(
					RibbonCommandIdentifier.Arbeitsverhältnis,
					RibbonCommandIdentifier.RessourcenZuweisung,
					RibbonCommandIdentifier.Gruppenzuordnung,
					RibbonCommandIdentifier.AuBescheinigungen,
					RibbonCommandIdentifier.Anwesenheiten,
					RibbonCommandIdentifier.Berichtsheft)
					.Select(x => x.ShallowCopy())
					.ToArray()
					);

			// Uses the same four interface identifiers as the FALL category, but through
			// ShallowCopy, whereas FALL passes the items returned by GetCommands unchanged.
			var schnittstellenGroup = new Raldero.Components.Ribbon.Customization.RibbonGroup(
				Caption: "Schnittstellen",
				IsDefault: true,
				IconKey: "internet-link",
				Commands: GetCommands(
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
			// Compares ActualPersonType with PersonenFilterMode.Mitarbeiter, whereas the FALL
			// category compares it with Teilnehmer, so the two categories are tied to different
			// person types.
			result.SetPresentationCondition(new DevExpress.Data.Filtering.BinaryOperator(new DevExpress.Data.Filtering.OperandProperty("ActualPersonType"), new DevExpress.Data.Filtering.OperandValue(Raldero.Types.Enums.PersonenFilterMode.Mitarbeiter), DevExpress.Data.Filtering.BinaryOperatorType.Equal));
			return result;
		}

		/// <summary>
		/// Leaf commands are registered before AllgemeineStammdatenSplit because that split
		/// collects them with GetCommand while it is being built.
		/// </summary>
		public override void BuildRibbonItems() {

			if (GetCommand(RibbonCommandIdentifier.ActualPersonPane) == null) AddCommand(RibbonCommandIdentifier.ActualPersonPane, new Raldero.Components.Ribbon.Customization.ActualPersonPaneItem(
				Caption: "Aktuelle Person",
				Description: "Zeigt die aktuell gewählte Person mit Profilbild, Namen und zugeordnetem Auftrag an.")
			);



			// Unlike the other items here, it is added without first checking GetCommand.
			AddCommand(RibbonCommandIdentifier.Arbeitsverhältnis, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				Caption: "Arbeitsverhältnis",
				IconKey: "relations-list",
				SuperTipHeader: "Arbeitsverhältnis",
				SuperTipContent: "Enthält Informationen über den zeitlichen Ablauf des Arbeitsverhältnisses.",
				Command: MainCommands.ArbeitsverhaeltnisCommand)
			);


			#region allgemeinGroup
			if (GetCommand(RibbonCommandIdentifier.ActualPersonPane) == null) AddCommand(RibbonCommandIdentifier.ActualPersonPane, new Raldero.Components.Ribbon.Customization.ActualPersonPaneItem(
			Caption: "Aktuelle Person",
			Description: "Zeigt die aktuell gewählte Person mit Profilbild, Namen und zugeordnetem Auftrag an.")
			);

			// This entry and the three document entries after it must be registered before
			// AllgemeineStammdatenSplit, which fetches them for its drop-down.
			if (GetCommand(RibbonCommandIdentifier.AllgemeinePersonStammdaten) == null) AddCommand(RibbonCommandIdentifier.AllgemeinePersonStammdaten, new Raldero.Components.Ribbon.Customization.RibbonCommand(
					Caption: "Allgemeine Stammdaten",
					IconKey: "form-list-user",
					SuperTipHeader: "Stammdaten zur Person",
					SuperTipContent: "Enthält allgemeine Angaben zur Person, wie z.B. Name, Anschriften und weitere Merkmale.",
					Command: MainCommands.StammdatenCommand
					));

			// The online entry binds BibliothekCommand with InterneBibliotheksarten.TnVArchiv,
			// while the local entry below binds a different command, LocalBibliothekCommand, with
			// the parameter true.
			if (GetCommand(RibbonCommandIdentifier.TnOnlineDokumente) == null) AddCommand(RibbonCommandIdentifier.TnOnlineDokumente, new Raldero.Components.Ribbon.Customization.RibbonCommand(
					Caption: "Dokumente",
					IconKey: "library-db",
					SuperTipHeader: "Online-Dokumente",
					SuperTipContent: "Enthält Dokumente, die zur Person in der Online-Dokumentenverwaltung abgelegt wurden.",
					Command: MainCommands.BibliothekCommand,
					CommandParameter: Raldero.Types.Enums.InterneBibliotheksarten.TnVArchiv
					));

			if (GetCommand(RibbonCommandIdentifier.TnLokaleDokumente) == null) AddCommand(RibbonCommandIdentifier.TnLokaleDokumente, new Raldero.Components.Ribbon.Customization.RibbonCommand(
					Caption: "Lokale Dokumente",
					IconKey: "library-local",
					SuperTipHeader: "Lokale Dokumente",
					SuperTipContent: "Enthält Dokumente, die zur Person in der lokalen Dokumentenverwaltung abgelegt wurden.",
					Command: MainCommands.LocalBibliothekCommand,
					CommandParameter: true
					));

			if (GetCommand(RibbonCommandIdentifier.TnFormulare) == null) AddCommand(RibbonCommandIdentifier.TnFormulare, new Raldero.Components.Ribbon.Customization.RibbonCommand(
					Caption: "Formulare",
					IconKey: "form-design-filled",
					SuperTipHeader: "Formulare",
					SuperTipContent: "Enthält die zur Person erstellten Formulare.",
					Command: MainCommands.FormulareCommand));

			// The whole new expression, including the GetCommand calls for the drop-down, is
			// evaluated only when the guard passes. If a split already exists under this
			// identifier, that split stays and this call attaches none of the entries above.
			if (GetCommand(RibbonCommandIdentifier.AllgemeineStammdatenSplit) == null) AddCommand(RibbonCommandIdentifier.AllgemeineStammdatenSplit, new Raldero.Components.Ribbon.Customization.RibbonSplitCommand(
				Caption: "Allgemeine Stammdaten",
				IconKey: "form-list-user",
				SuperTipHeader: "Stammdaten zur Person",
				SuperTipContent: "Der obere Teil des Menüpunkts enthält allgemeine Stammdaten der Person. Der untere öffnet eine Auswahl an Optionen zu den Dokumenten des Teilnehmers.",
				Command: MainCommands.StammdatenCommand,
				Commands: new Raldero.Components.Ribbon.Customization.RibbonItemBase[]{
					GetCommand(RibbonCommandIdentifier.AllgemeinePersonStammdaten),
					GetCommand(RibbonCommandIdentifier.Stammdatenübersicht),
					GetCommand(RibbonCommandIdentifier.TnOnlineDokumente),
					GetCommand(RibbonCommandIdentifier.TnLokaleDokumente),
					GetCommand(RibbonCommandIdentifier.TnFormulare),
				}));

			if (GetCommand(RibbonCommandIdentifier.WeitereInformationen) == null) AddCommand(RibbonCommandIdentifier.WeitereInformationen, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				Caption: "Weitere Informationen",
				IconKey: "form-items-user1",
				SuperTipHeader: "Weitere Infos zur Person",
				SuperTipContent: "Enthält erweiterte Angaben zur Person wie z.B. Hintergründe, Krankenkasse, Unterbringung und teilnahmeabhängige Zusatzangaben.",
				Command: MainCommands.WeitereInfosCommand)
				);
			#endregion

			#region schuleGroup
			// This is the only item in this class with a SuperTipFooter. schuleGroup receives a
			// shallow copy of it rather than the registered item.
			if (GetCommand(RibbonCommandIdentifier.SchuleBeruf) == null) AddCommand(RibbonCommandIdentifier.SchuleBeruf, new Raldero.Components.Ribbon.Customization.RibbonCommand(
			Caption: "Schule und Beruf",
			IconKey: "education-tools",
			SuperTipHeader: "Schule und Beruf",
			SuperTipContent: "Enthält Angaben zur schulischen Vorbildung und dem schulischen / beruflichen Werdegang (auch den aktuellen Schulbesuch bzw. die aktuelle Ausbildung).",
			SuperTipFooter: "Wird je nach Maßnahmeart vielfältig verwendet.",
			Command: MainCommands.AusbildungCommand)
			);

			if (GetCommand(RibbonCommandIdentifier.Zeugnisse) == null) AddCommand(RibbonCommandIdentifier.Zeugnisse, new Raldero.Components.Ribbon.Customization.RibbonCommand(
				Caption: "Zeugnisse",
				IconKey: "diploma",
				SuperTipHeader: "Zeugnisse",
				SuperTipContent: "Erfassen Sie hier die relevanten (Schul)Zeugnisse und vergleichen Sie die Entwicklung und den Fortschritt.",
				Command: MainCommands.ZeugnisseCommand)
				);
			#endregion
		}
	}
}
