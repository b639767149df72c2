using Raldero.Components.Ribbon.Customization;
using Priletra.life.Ribbon.Customization;

namespace Priletra.life.Managers {

	/// <summary>
	/// Builds the "DOKUMENTE" tab. It holds a single online-libraries group that lists the
	/// available libraries next to commands for configuring, creating, finding and reviewing
	/// documents.
	/// </summary>
	public class RibbonCategoryDocumentManager : RibbonCategoryManagerBase {
		#region Konstruktor
		public RibbonCategoryDocumentManager(RibbonConfigurationManager MainManager) : base(MainManager) { }
		#endregion


		public override RibbonCategory CreateDefaultRibbonCategory() {
			// Dateitypen is requested here but not registered in this class. It appears only if
			// another manager has registered that identifier.
			RibbonOnlineLibrariesGroup onlineLibrariesGroup = new RibbonOnlineLibrariesGroup(
				persistable: true,
				items: base.GetCommands(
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
			// A gallery has no command or icon of its own. It only displays the online libraries
			// it is given.
			AddCommand(RibbonCommandIdentifier.OnlineBibliotheken, new RibbonGallery(
				label: "Online-Bibliotheken",
				description: "Zeigt die zur Verfügung stehenden Online-Bibliotheken an."
			));

			AddCommand(RibbonCommandIdentifier.OnlineBibliothekenConfig, new RibbonCommand(
				label: "Bibliotheken",
				icon: "folder-gear",
				title: "Bibliotheken konfigurieren",
				description: "Hier können Sie Bibliotheken hinzufügen, ändern und entfernen.",
				command: MainCommands.BibliothekenKonfigCommand
			));

			AddCommand(RibbonCommandIdentifier.DokumentErstellen, new RibbonCommand(
				label: "Dokument erstellen",
				icon: "document-text-gear",
				title: "Schriftgut-Assistent",
				description: "Legen Sie, mit Unterstützung des Assistenten, ein neues, vorlagenbasiertes Dokument oder Seriendokument an.",
				command: MainCommands.DocumentCreatorCommand
			));

			// Document search reuses BibliothekCommand with no parameter, while the person
			// documents on the staff tab pass a library type.
			AddCommand(RibbonCommandIdentifier.DokumentFinden, new RibbonCommand(
				label: "Dokument finden",
				icon: "tab-find",
				title: "Dokumentensuche",
				description: "Ermöglicht es, Dokumente in den Online-Bibliotheken zu finden.",
				command: MainCommands.BibliothekCommand)
			);

			AddCommand(RibbonCommandIdentifier.BibliothekÜbersicht, new RibbonCommand(
				label: "Übersicht",
				icon: "folder-info",
				title: "Übersicht über den Speicherplatz",
				description: "Gibt Ihnen eine Übersicht über die Bibliotheken, deren Dateien und Speicherplatzverbrauch.",
				command: MainCommands.BibliothekenUebersichtCommand
			));
			#endregion
		}
	}

}
