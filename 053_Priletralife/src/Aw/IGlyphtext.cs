/*
 * Supplies text as a sequence of WPF GlyphRunDrawing objects.
 */
using System.Windows;
using System.Windows.Media;

namespace Priletra.life.Aw;

public interface IGlyphtext
{
    IEnumerable<GlyphRunDrawing> getDrawing();
}
