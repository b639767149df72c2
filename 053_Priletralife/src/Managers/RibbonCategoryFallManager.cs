/*
 * Builds the FALL ribbon category for participants. It consists of a pane for the selected person
 * plus three groups, and carries a presentation condition on the current person type being
 * Teilnehmer. BuildRibbonItems registers only the person pane, and only when GetCommand finds
 * nothing under that identifier yet. The groups look up their items by identifier through
 * GetCommands.
 */
namespace Priletra.life.Managers {

	public class RibbonCategoryFallManager : RibbonCategoryManagerBase {
		#region Konstruktor
		public RibbonCategoryFallManager(RibbonConfigurationManager MainManager) : base(MainManager) { }
		#endregion


		public override Raldero.Components.Ribbon.Customization.RibbonCategory CreateDefaultRibbonCategory() {
			// GetCommand returns whatever is registered when it is called, so the pane holds the
			// item added in BuildRibbonItems only if that method ran first.
			var personenPane = new Priletra.life.Ribbon.Customization.RibbonActualPersonGroup(
				IsDefault: true,
				RibbonItem: base.GetCommand(RibbonCommandIdentifier.ActualPersonPane)
				);

			// AllgemeineStammdatenSplit and WeitereInformationen are the identifiers
			// RibbonCategoryMaManager registers behind its own null guards.
			var allgemeinGroup = new Raldero.Components.Ribbon.Customization.RibbonGroup(
				Caption: "Allgemein",
				IsDefault: true,
				IconKey: "form-list-user",
				Commands: GetCommands(
					RibbonCommandIdentifier.AllgemeineStammdatenSplit,
					RibbonCommandIdentifier.WeitereInformationen)
				);

			var teilnahmeGroup = new Raldero.Components.Ribbon.Customization.RibbonGroup(
				Caption: "Teilnahmeverlauf",
				IsDefault: true,
				IconKey: "relations-list",
				Commands: GetCommands(
					RibbonCommandIdentifier.TeilnahmeverlaufSplit)
				);

			var schnittstellenGroup = new Raldero.Components.Ribbon.Customization.RibbonGroup(
				Caption: "Schnittstellen",
				IsDefault: true,
				IconKey: "internet-link",
				Commands: GetCommands(
					RibbonCommandIdentifier.EmawSplit,
					RibbonCommandIdentifier.BamfTransaktionSplit,
					RibbonCommandIdentifier.DrvTransaktionen,
					RibbonCommandIdentifier.Jobportal)
				);

			var result = new Raldero.Components.Ribbon.Customization.RibbonCategory(
				"FALL", 
				true,
				personenPane,
				allgemeinGroup, 
				teilnahmeGroup, 
				schnittstellenGroup);
			// The DevExpress criterion compares the ActualPersonType property with
			// PersonenFilterMode.Teilnehmer for equality, and the category carries it as its
			// presentation condition.
			result.SetPresentationCondition(new DevExpress.Data.Filtering.BinaryOperator(new DevExpress.Data.Filtering.OperandProperty("ActualPersonType"), new DevExpress.Data.Filtering.OperandValue(Raldero.Types.Enums.PersonenFilterMode.Teilnehmer), DevExpress.Data.Filtering.BinaryOperatorType.Equal));
			return result;
		}

		public override void BuildRibbonItems() {
			// The null guard keeps an existing entry for this identifier. RibbonCategoryMaManager
			// registers the same pane item under the same identifier.
			if (GetCommand(RibbonCommandIdentifier.ActualPersonPane) == null) AddCommand(RibbonCommandIdentifier.ActualPersonPane, new Raldero.Components.Ribbon.Customization.ActualPersonPaneItem(
				Caption: "Aktuelle Person",
				Description: "Zeigt die aktuell gewählte Person mit Profilbild, Namen und zugeordnetem Auftrag an.")
			);
		}
	}

}
