/*
 * Declares a field's colour settings as five pairs. Each pair has a settable nullable brush and a
 * read-only Resolved counterpart. The settable brushes cover the editor's foreground, background
 * and border and the label's foreground and background. Each settable brush is edited with the
 * SelectColorTemplate editor. Its description asks for colours designed for the light theme.
 */
using System.ComponentModel;
using System.Windows.Media;
using Raldero.Types.TypeConverters;

namespace Priletra.life.Configurator.Tools;

public interface IColorable
{
        [PropertyEditor("SelectColorTemplate")]
        [Description("Legt die Schriftfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
        Brush? EditorForeground { get; set; }
        /// <summary>
        /// Browsable(false) keeps every Resolved property out of the property grid, so users see
        /// only the settable brushes.
        /// </summary>
        [Browsable(false)]
        Brush? EditorForegroundResolved { get; }
        [PropertyEditor("SelectColorTemplate")]
        [Description("Legt die Hintergrundfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
        Brush? EditorBackground { get; set; }
        [Browsable(false)]
        Brush? EditorBackgroundResolved { get; }
        [PropertyEditor("SelectColorTemplate")]
        [Description("Legt die Rahmenfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
        Brush? EditorBorderBrush { get; set; }
        [Browsable(false)]
        Brush? EditorBorderBrushResolved { get; }
        [PropertyEditor("SelectColorTemplate")]
        [Description("Legt die Schriftfarbe des Bezeichnungsfeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
        Brush? LabelForeground { get; set; }
        [Browsable(false)]
        Brush? LabelForegroundResolved { get; }
        [PropertyEditor("SelectColorTemplate")]
        [Description("Legt die Hintergrundfarbe des Bezeichnungsfeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
        Brush? LabelBackground { get; set; }
        [Browsable(false)]
        Brush? LabelBackgroundResolved { get; }
}
