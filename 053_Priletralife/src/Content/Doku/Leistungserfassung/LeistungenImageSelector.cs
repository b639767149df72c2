/*
 * Picks the tree-list row icon and a matching label text for service rows. Groups are told apart
 * from single services first. A negative group Id marks a recipient group sum; after that the Soll
 * flag or the LBR service type decides. Each icon is built once from a data template and an
 * optional brush key, then cached in its field.
 */
using System.Windows.Markup;
using System.Windows.Media;

using DevExpress.Xpf.Grid;

using Raldero.Components.MarkupExtensions;

namespace Priletra.life.Content.Doku.Leistungserfassung {
	public class LeistungenImageSelector : TreeListNodeImageSelector {
		/// <summary>
		/// One cache field per icon kind; each stays null until its first use.
		/// </summary>
		private ImageSource tnGruppeImage;
		private ImageSource sollGruppeImage;
		private ImageSource istGruppeImage;
		private ImageSource drvImage;
		private ImageSource sollLeistungImage;
		private ImageSource istLeistungImage;

		public override ImageSource Select(DevExpress.Xpf.Grid.TreeList.TreeListRowData rowData) {
			var item = rowData.Row;
			// Groups return inside this block, so a group never gets the DRV icon.
			if (item is ILeistungsgruppe gruppe) {
				if (gruppe.Id < 0) return tnGruppeImage ?? (tnGruppeImage = getImageSource("sum-small", "Theme.Foreground"));
				if (gruppe.IsSoll) return sollGruppeImage ?? (sollGruppeImage = getImageSource("sum-small", "QlMagenta"));
				return istGruppeImage ?? (istGruppeImage = getImageSource("sum-small", "QlAzure"));
			}
			if (item is LbrLeistungPersonViewModel drv && drv.Art == Raldero.Types.Enums.Leistungsart.LbrLeistung) return drvImage ?? (drvImage = getImageSource("drvlogo-small"));
			if (item is not LeistungBaseViewModel leistung) return null;
			if (leistung.IsSoll) return sollLeistungImage ?? (sollLeistungImage = getImageSource("draw-point-small", "QlMagenta"));
			return istLeistungImage ?? (istLeistungImage = getImageSource("draw-point-small", "QlAzure"));
		}

		public static string GetText(LeistungBaseViewModel Entity) {
			// The contingent test comes first, so it wins over the group and Soll rules; the type
			// tests are false for null, so the null check can come after them.
			if (Entity is AsaFlexLeistungAuftragKontingentViewModel) return "Kontingent der Maßnahme";
			if (Entity is ILeistungsgruppe gruppe) {
				if (gruppe.Id < 0) return "Gruppensumme Leistungsempfänger";
				if (gruppe.IsSoll) return "Soll-Leistungsgruppe";
				return "Ist-Leistungsgruppe";
			}
			if (Entity is LbrLeistungPersonViewModel && Entity.Art == Raldero.Types.Enums.Leistungsart.LbrLeistung) return "Reha-Leistung";
			if (Entity is null) return null;
			if (Entity.IsSoll) return "Soll-Leistung";
			return "Ist-Leistung";
		}

		private ImageSource getImageSource(string key, string brushKey = null) => (ImageSource) new TemplateToImageSourceExtension() { Template = (System.Windows.DataTemplate)App.FindDataTemplate(key), BrushKey = brushKey }.ProvideValue(null);
	}
}
