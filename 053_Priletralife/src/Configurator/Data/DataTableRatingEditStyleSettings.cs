/*
 * Subclasses the rating edit style settings; its ApplyToEdit override just calls the base
 * implementation, adding no behavior.
 */
using DevExpress.Xpf.Editors;
using Raldero.Components.Editors;

namespace Priletra.life.Configurator.Data;

internal class DataTableRatingEditStyleSettings : RatingEditStyleSettings
{
    public override void ApplyToEdit(BaseEdit editor)
    {
        base.ApplyToEdit(editor);
    }
}
