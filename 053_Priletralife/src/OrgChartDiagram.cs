/*
 * Subclasses DiagramControl, but both overrides only forward to the base, so it behaves like the
 * stock control.
 */
using DevExpress.Xpf.Diagram;
using System.Windows;

namespace Priletra.life
{
    public class OrgChartDiagram : DiagramControl
    {
        protected override DiagramShape CreateShape()
        {
            return base.CreateShape();
        }

        protected override void OnItemInitializing(DiagramItemInitializingEventArgs e)
        {
            base.OnItemInitializing(e);
        }
    }
}
