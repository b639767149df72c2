/*
 * Lets an object render itself onto a WPF DrawingContext.
 */
using System.Windows.Media;

namespace Priletra.life.Aw;

public interface IDrawStage
{
    void Draw(DrawingContext drawingContext);
}
