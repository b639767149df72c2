/*
 * Picks the render template for grid cells that host check-box editors. It returns the three-state
 * or two-state template from the editor settings and leaves every other cell to the base selector.
 */
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;

using System.Windows;

namespace Raldero.Components.GridControl;

public class CheckBoxGridTemplateSelector : RenderTemplateSelector
{
    public RenderTemplate ThreeStateTemplate { get; set; }

    public RenderTemplate TwoStateTemplate { get; set; }

    public override RenderTemplate SelectTemplate(
        FrameworkElement chrome,
        FrameworkRenderElementContext context,
        object content
        )
    {
        var inplaceBaseEdit = chrome as InplaceBaseEdit;
        var checkEdit = inplaceBaseEdit?.Settings as CheckEditSettings;
        // Only an in-place editor whose Settings is CheckEditSettings gets one of the two
        // properties. If that property was never assigned, null is returned as it is.
        return checkEdit != null
            ? checkEdit.IsThreeState ? this.ThreeStateTemplate : this.TwoStateTemplate
            : base.SelectTemplate(chrome, context, content);
    }
}
