/*
 * The drag source raises drag events; the drop target reports whether it is active.
 */
namespace Priletra.life.Pages.Qualifizierung.Berichte.Interfaces
{
    public interface IDragDropSource
    {
        void RaiseDraged(System.Windows.DragEventArgs e);
    }
    public interface IDragDropTarget
    {
        bool IsActiveDropTarget { get; }
    }
}
