// Stand-in for DevExpress.Xpf, not served here: the members that 066 (BelveNor.EmawSim) uses in its event wizard.
// Plain and compile-only: properties keep the value set; the grid draws nothing, so refreshing a row does nothing.
using System.Collections.Generic;
using System.Windows;

namespace DevExpress.Xpf.Editors
{
    public enum EditorPlacement { None, EditBox, Popup }

    public partial class BaseEdit
    {
        public bool IsNullTextVisible { get; set; }
    }
}

namespace DevExpress.Xpf.Controls
{
    public partial class WizardPage
    {
        public bool ShowBack { get; set; } = true;
    }
}

namespace DevExpress.Xpf.Grid
{
    public partial class RowEditFinishedEventArgs : System.Windows.RoutedEventArgs
    {
        public int RowHandle { get; set; }
    }

    public partial class DataViewBase
    {
        public int TopRowIndex { get; set; }
    }

    public partial class GridColumnDataEventArgs
    {
        public bool IsSetData { get; set; }
    }

    public partial class GridControl
    {
        public int GetRowVisibleIndexByHandle(int rowHandle) { return rowHandle; }
        public void RefreshRow(int rowHandle) { }
    }
}

namespace DevExpress.Xpf.Core.Native
{
    public static partial class LayoutHelper
    {
        /// <summary>The visual children of element, depth first; with includeSelf the element comes first.</summary>
        public static IEnumerable<DependencyObject> VisualChildren(this DependencyObject element, bool includeSelf)
        {
            if (includeSelf) yield return element;
            for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(element); i++)
                foreach (var child in VisualChildren(System.Windows.Media.VisualTreeHelper.GetChild(element, i), true))
                    yield return child;
        }
    }
}
