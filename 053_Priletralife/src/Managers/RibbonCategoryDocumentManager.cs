/*
 * Builds the DOKUMENTE ribbon category, which has a single online-libraries group.
 * BuildRibbonItems registers a gallery and four commands under their identifiers.
 * CreateDefaultRibbonCategory fetches them back by identifier through GetCommands to fill that
 * group.
 */
using Raldero.Components.Ribbon.Customization;
using Priletra.life.Ribbon.Customization;

namespace Priletra.life.Managers {

	public class RibbonCategoryDocumentManager : RibbonCategoryManagerBase {
		#region Konstruktor
		public RibbonCategoryDocumentManager(RibbonConfigurationManager MainManager) : base(MainManager) { }
		#endregion


		public override RibbonCategory CreateDefaultRibbonCategory() {
			// The group is a RibbonOnlineLibrariesGroup rather than a plain RibbonGroup and takes
			// no caption or icon here. It receives the gallery and the commands together as its
			// items.
			RibbonOnlineLibrariesGroup onlineLibrariesGroup = new RibbonOnlineLibrariesGroup(
				IsDefault: true,
				RibbonItems: base.GetCommands(
					RibbonCommandIdentifier.OnlineBibliotheken,
					RibbonCommandIdentifier.OnlineBibliothekenConfig,
					RibbonCommandIdentifier.DokumentErstellen,
					RibbonCommandIdentifier.DokumentFinden,
					RibbonCommandIdentifier.Dateitypen,
					RibbonCommandIdentifier.BibliothekÜbersicht)
				);

			var result = new RibbonCategory(
				"DOKUMENTE", 
				true, 
				onlineLibrariesGroup);
			return result;
		}

		public override void BuildRibbonItems() {
			#region RibbonCommands
			// The gallery starts with an empty item collection and no item template. This manager
			// adds no entries to it.
			AddCommand(RibbonCommandIdentifier.OnlineBibliotheken, new RibbonGallery(
				Caption: "Online-Bibliotheken",
				Description: "Zeigt die zur Verfügung stehenden Online-Bibliotheken an.",
				Items: [],
				ItemTemplateKey: null
			));

			AddCommand(RibbonCommandIdentifier.OnlineBibliothekenConfig, new RibbonCommand(
				Caption: "Bibliotheken",
				IconKey: "folder-gear",
				SuperTipHeader: "Bibliotheken konfigurieren",
				SuperTipContent: "Hier können Sie Bibliotheken hinzufügen, ändern und entfernen.",
				Command: MainCommands.BibliothekenKonfigCommand
			));

			AddCommand(RibbonCommandIdentifier.DokumentErstellen, new RibbonCommand(
				Caption: "Dokument erstellen",
				IconKey: "document-text-gear",
				SuperTipHeader: "Schriftgut-Assistent",
				SuperTipContent: "Legen Sie, mit Unterstützung des Assistenten, ein neues, vorlagenbasiertes Dokument oder Seriendokument an.",
				Command: MainCommands.DocumentCreatorCommand
			));

			// Binds BibliothekCommand without a parameter. RibbonCategoryMaManager binds the same
			// command with InterneBibliotheksarten.TnVArchiv for its per-person document entry.
			AddCommand(RibbonCommandIdentifier.DokumentFinden, new RibbonCommand(
				Caption: "Dokument finden",
				IconKey: "tab-find",
				SuperTipHeader: "Dokumentensuche",
				SuperTipContent: "Ermöglicht es, Dokumente in den Online-Bibliotheken zu finden.",
				Command: MainCommands.BibliothekCommand)
			);

			AddCommand(RibbonCommandIdentifier.BibliothekÜbersicht, new RibbonCommand(
				Caption: "Übersicht",
				IconKey: "folder-info",
				SuperTipHeader: "Übersicht über den Speicherplatz",
				SuperTipContent: "Gibt Ihnen eine Übersicht über die Bibliotheken, deren Dateien und Speicherplatzverbrauch.",
				Command: MainCommands.BibliothekenUebersichtCommand
			));
			#endregion
		}
	}

}
