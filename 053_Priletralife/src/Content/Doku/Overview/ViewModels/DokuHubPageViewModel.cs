/*
 * Builds the side menu of the documentation hub page as a list of NavigationItem entries, each
 * naming a view type to open and passing this view model along as the navigation parameter so the
 * opened view can reach the hub. Entries show up in the order they are added. Later entries draw
 * boxed letter glyphs coloured by the brush fields; earlier ones use plain letters or named icons.
 * The page is scoped by the ByLehrveranstaltung responsibility type, uses "DokuHubPage" as its
 * object prefix and declares no view permissions.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

using Raldero.Components.HamburgerMenu;
using Raldero.Infrastructure.Security;
using Raldero.Types.Enums;

using Priletra.life.Content.Doku.Feinziele.Views;
using Priletra.life.Content.Doku.Overview.Views;
using Priletra.life.Content.Doku.Praktika.Views;
using Priletra.life.Content.Doku.Testergebnisse.Views;
using Priletra.life.Content.Doku.Unterrichte;
using Priletra.life.Content.Ziele;


namespace Priletra.life.Content.Doku.Overview.ViewModels {
	public class DokuHubPageViewModel : EntryBasePageViewModelBase {

		/// <summary>
		/// Border thickness and corner radius shared by all rectangle auto-glyphs below, so the
		/// boxed icons look alike.
		/// </summary>
		readonly Thickness DefaultBorderThickness = new(1);
		readonly CornerRadius DefaultCornerRadius = new(4);

		/// <summary>
		/// Red pair styles only the Testergebnisse entry; the trailing ! only silences the nullable
		/// warning and does not check at runtime that the resource key exists.
		/// </summary>
		readonly Brush RedDarkBrush = App.GetBrush("QlRedDark")!;
		readonly Brush RedLightBrush = App.GetBrush("QlRedLight")!;

		/// <summary>
		/// Yellow pair is shared by the Feinziele, both Unterrichte entries and Praktische
		/// Tätigkeiten, grouping them visually apart from the red entry.
		/// </summary>
		readonly Brush YellowDarkBrush = App.GetBrush("QlYellowDark")!;
		readonly Brush YellowLightBrush = App.GetBrush("QlYellowLight")!;

		/// <summary>
		/// Creates a new list on every call, so callers get independent item instances; moving an
		/// Add call changes the menu order.
		/// </summary>
		public override IList<IHamburgerMenuItem> InitializeMenuItems() {
			List<IHamburgerMenuItem> items = [];

			// Übersicht
			items.Add(new NavigationItem("Log") {
				Glyph = "L", IsAutoGlyph = true,
				NavigationTarget = typeof(LogView),
				NavigationTargetParameter = this,
				Description = "Übersicht",
				ToolTipText = "Übersicht der Doku in chronologischer Reihenfolge"
			});

			items.Add(new NavigationItem("Hub") {
				Glyph = "H", IsAutoGlyph = true,
				NavigationTarget = typeof(HubView),
				NavigationTargetParameter = this,
				Description = "Ziel-Übersicht",
				ToolTipText = "Übersicht mit Zielzuordnung"
			});

			// Uses a named icon glyph instead of an auto letter, which is why IsAutoGlyph is left
			// unset here and in the next entry.
			items.Add(new NavigationItem("Ablaufplanung") {
				Glyph = "milestone",
				NavigationTarget = typeof(TnAblaufplanungView),
				NavigationTargetParameter = this,
				Description = "Planungsschritte und Ziele",
				ToolTipText = "Methodisch-didaktische Planungsschritte und Ziele"
			});

			items.Add(new NavigationItem("Qualifizierungsziel") {
				Glyph = "certificate-filled",
				NavigationTarget = typeof(QualifizierungszielView),
				NavigationTargetParameter = this,
				Description = "Maßnahmespezifische Zielvorgaben",
				ToolTipText = "Maßnahmespezifische Zielvorgaben (insb. BvB, abH, AsA)"
			});

			// From here on each entry sets the Rectangle auto-glyph type plus explicit background,
			// foreground, border and corner values; leaving any out would fall back to whatever
			// NavigationItem defaults to.
			items.Add(new NavigationItem("Testergebnisse") {
				Glyph = "TE", IsAutoGlyph = true, AutoGlyphType = Raldero.Components.Miscellaneous.AutoIconGeometryType.Rectangle,
				GlyphBackground = RedDarkBrush, GlyphForeground = RedLightBrush,
				GlyphBorderThickness = DefaultBorderThickness, GlyphCornerRadius = DefaultCornerRadius,
				NavigationTarget = typeof(TestergebnisseView),
				NavigationTargetParameter = this,
				Description = "Testergebnisse",
				ToolTipText = "Erfassung verschiedener relevanter Testergebnisse, z.B. Ergebnisse der EA, " +
					"Klausuren, relevante Zeugnisse."
			});

			items.Add(new NavigationItem("Feinziele") {
				Glyph = "FZ", IsAutoGlyph = true, AutoGlyphType = Raldero.Components.Miscellaneous.AutoIconGeometryType.Rectangle,
				GlyphBackground = YellowDarkBrush, GlyphForeground = YellowLightBrush,
				GlyphBorderThickness = DefaultBorderThickness, GlyphCornerRadius = DefaultCornerRadius,
				NavigationTarget = typeof(FeinzieleView),
				NavigationTargetParameter = this,
				Description = "Feinziele, Teilziele",
				ToolTipText = "Die Feinziele bzw. Teilziele, die zur Erreichung des Maßnahmeziels abgesteckt werden, sind hier zu erfassen."
			});

			// This entry and the next set only a tooltip and no Description.
			items.Add(new NavigationItem("Durchgeführte Unterrichte") {
				Glyph = "U", IsAutoGlyph = true, AutoGlyphType = Raldero.Components.Miscellaneous.AutoIconGeometryType.Rectangle,
				GlyphBackground = YellowDarkBrush, GlyphForeground = YellowLightBrush,
				GlyphBorderThickness = DefaultBorderThickness, GlyphCornerRadius = DefaultCornerRadius,
				NavigationTarget = typeof(DurchgeführteUnterrichteView),
				NavigationTargetParameter = this,
				ToolTipText = "Dokumentation durchgeführter Unterrichte."
			});

			items.Add(new NavigationItem("Geplante Unterrichte") {
				Glyph = "UP", IsAutoGlyph = true, AutoGlyphType = Raldero.Components.Miscellaneous.AutoIconGeometryType.Rectangle,
				GlyphBackground = YellowDarkBrush, GlyphForeground = YellowLightBrush,
				GlyphBorderThickness = DefaultBorderThickness, GlyphCornerRadius = DefaultCornerRadius,
				NavigationTarget = typeof(GeplanteUnterrichteView),
				NavigationTargetParameter = this,
				ToolTipText = "Unterrichtsplanung"
			});

			items.Add(new NavigationItem("Praktische Tätigkeiten") {
				Glyph = "PT", IsAutoGlyph = true, AutoGlyphType = Raldero.Components.Miscellaneous.AutoIconGeometryType.Rectangle,
				GlyphBackground = YellowDarkBrush, GlyphForeground = YellowLightBrush,
				GlyphBorderThickness = DefaultBorderThickness, GlyphCornerRadius = DefaultCornerRadius,
				NavigationTarget = typeof(TätigkeitenView),
				NavigationTargetParameter = this,
				Description = "Praktische Tätigkeiten",
				ToolTipText = "Dokumentation der Teilnahme an Praktika und weiterer praktischer Tätigkeiten."
			});

			return items;
		}

		/// <summary>
		/// Ties access rights for this page to the ByLehrveranstaltung responsibility type rather
		/// than another Zuständigkeitart.
		/// </summary>
		public override PageRightZuständigkeitart Zuständigkeitsart => PageRightZuständigkeitart.ByLehrveranstaltung;

		public override string ObjectPrefix => "DokuHubPage";

		/// <summary>
		/// Returns an empty array, so this page adds no view permissions of its own.
		/// </summary>
		public override ViewPermission[] GetViewPermissions() {
			return [];
		}
	}
}
