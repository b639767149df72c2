/*
 * Page view model for a participant's lessons. It starts with one navigation entry for held
 * lessons and lets the user show or hide a second entry for planned lessons through an extra
 * action-menu item. Both entries share the border and corner settings, differ in glyph letter and
 * colour pair, and pass this page as their navigation parameter. View permissions come from the
 * permission manager, and page rights are scoped to the participant.
 */
using System.Windows;
using System.Windows.Media;
using Raldero.Components.ActionMenu;
using Raldero.Components.Commands;
using Raldero.Components.HamburgerMenu;
using Raldero.Components.HamburgerMenu.Models;
using Raldero.Components.Miscellaneous;
using Priletra.life.Managers.Permissions;
using Priletra.life.Resources;
using Raldero.Infrastructure.ActionMenu;

namespace Priletra.life.Content.Doku.Unterrichte;

public class TnUnterrichtePageViewModel : EntryBasePageViewModelBase
{
    public override string ObjectPrefix { get; } = "TnUnterrichtePage";
    
    private readonly Thickness DefaultBorderThickness = new Thickness(1d);
    private readonly CornerRadius DefaultCornerRadius = new CornerRadius(4d);

    /// <summary>
    /// Blue pair for held lessons, yellow pair for planned ones.
    /// </summary>
    private readonly Brush UnterrichtBackgroundBrush = App.GetBrush("QlBlueDark", true);
    private readonly Brush UnterrichtForegroundBrush = App.GetBrush("QlBlueLight", true);
    
    private readonly Brush PlanungBackgroundBrush = App.GetBrush("QlYellowDark", true);
    private readonly Brush PlanungForegroundBrush = App.GetBrush("QlYellowLight", true);
    
    /// <summary>
    /// Created on the first toggle and then reused, so Contains and Remove find the same instance.
    /// </summary>
    private NavigationItem GeplanteUnterrichteMenuItem;
    /// <summary>
    /// The toggle item always comes first. When the base returns null, it is the only item.
    /// </summary>
    public override ActionItemBase[] ActionMenuItems => base.ActionMenuItems?.Prepend(GetGeplanteUnterrichteActionMenuItem())
                                                         ?.ToArray() ??
                                                        [GetGeplanteUnterrichteActionMenuItem()];

    private ActionItem GetGeplanteUnterrichteActionMenuItem()
    {
        // A new item and command are created each time ActionMenuItems is read.
        return new ActionItem("Geplante Unterrichte ein-/ausblenden", ActionIcons.Home,
            new RelayCommand(_ => ToggleGeplanteUnterrichteVisibility()));
    }

    private void ToggleGeplanteUnterrichteVisibility()
    {
        if (GeplanteUnterrichteMenuItem == null)
        {
            GeplanteUnterrichteMenuItem = new NavigationItem("Geplante Unterrichte")
            {
                NavigationTarget = typeof(GeplanteUnterrichteView),
                Glyph = "P",
                IsAutoGlyph = true,
                AutoGlyphType = AutoIconGeometryType.Unterricht,
                GlyphBackground = PlanungBackgroundBrush,
                GlyphForeground = PlanungForegroundBrush,
                GlyphBorderThickness = DefaultBorderThickness,
                GlyphCornerRadius = DefaultCornerRadius,
                NavigationTargetParameter = this,
                ToolTipText = "Planung von Unterrichten."
            };
        }

        // Each call flips presence: a hidden entry is appended at the end, and a shown one is
        // removed.
        if (HamburgerMenuItems.Contains(GeplanteUnterrichteMenuItem))
        {
            HamburgerMenuItems.Remove(GeplanteUnterrichteMenuItem);
        }
        else
        {
            HamburgerMenuItems.Add(GeplanteUnterrichteMenuItem);
        }
        // Re-evaluated after either change so the view mode sees the updated list.
        EvaluateViewMode(HamburgerMenuItems);
    }

    public override Raldero.Types.Enums.PageRightZuständigkeitart Zuständigkeitsart { get; } = Raldero.Types.Enums.PageRightZuständigkeitart.Teilnehmer;
    
    public override Raldero.Infrastructure.Security.ViewPermission[] GetViewPermissions()
    {
        return PermissionManager.GetTnUnterrichteViewPermissions();
    }

    /// <summary>
    /// At first only the held-lessons entry is present; planned lessons appear after the toggle.
    /// </summary>
    public override IList<IHamburgerMenuItem> InitializeMenuItems()
    {
        return
        [
            new NavigationItem("Durchgeführte Unterrichte")
            {
                NavigationTarget = typeof(DurchgeführteUnterrichteView),
                Glyph = "U",
                IsAutoGlyph = true,
                AutoGlyphType = AutoIconGeometryType.Unterricht,
                GlyphBackground = UnterrichtBackgroundBrush,
                GlyphForeground = UnterrichtForegroundBrush,
                GlyphBorderThickness = DefaultBorderThickness,
                GlyphCornerRadius = DefaultCornerRadius,
                NavigationTargetParameter = this,
                ToolTipText = "Dokumentation durchgeführter Unterrichte."
            }
        ];
    }
}
