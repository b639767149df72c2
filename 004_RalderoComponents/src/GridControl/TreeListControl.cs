using DevExpress.Utils;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Core.Serialization;
using DevExpress.Xpf.Grid;

namespace Raldero.Components.GridControl
{
    /// <summary>
    /// Liste von gruppierten Zeilen, die einzeln einklappbar sind
    /// </summary>
    public class TreeListControl : DevExpress.Xpf.Grid.TreeListControl
    {
        public TreeListControl()
            : base()
        {
        }

        /// <summary>
        /// Only calls the base implementation and adds no behaviour of its own.
        /// </summary>
        protected override void ApplyNewView()
        {
            base.ApplyNewView();
        }
    }
}
