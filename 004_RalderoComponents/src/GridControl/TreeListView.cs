using DevExpress.Utils;
using DevExpress.Xpf.Grid.TreeList;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Core.Serialization;
using System;
using System.Linq;
using System.Windows;

namespace Raldero.Components.GridControl
{
    /// <summary>
    /// Extends the DevExpress tree list view in three ways. It provides a "RowNumber" unbound
    /// column, keeps the NodeSummary property out of saved layouts, and blocks summary context
    /// menus unless total summary menus are enabled. The constructor subscribes these handlers, and
    /// the finalizer removes the serializer and menu handlers.
    /// </summary>
    public class TreeListView : DevExpress.Xpf.Grid.TreeListView
    {

        public TreeListView()
            : base()
        {
            AddHandler(DXSerializer.AllowPropertyEvent, new AllowPropertyEventHandler(AllowProperty));
            ShowGridMenu += new GridMenuEventHandler(ThisShowGridMenu);
            CustomUnboundColumnData += ThisCustomUnboundColumnData;

        }

        private void ThisCustomUnboundColumnData(object sender, TreeListUnboundColumnDataEventArgs e)
        {
            if (e.IsGetData && e.Column.FieldName == "RowNumber")
            {
                // The visible index starts at zero, so the first visible node shows 1. The numbers
                // shift when nodes are expanded, collapsed or filtered.
                e.Value = e.Node.VisibleIndex + 1;
            }
        }

        ~TreeListView()
        {
            // The handlers are removed only when this runs on the object's dispatcher thread. On
            // any other thread the method returns without touching them.
            if (!CheckAccess())
                return;
            RemoveHandler(DXSerializer.AllowPropertyEvent, new AllowPropertyEventHandler(AllowProperty));
            ShowGridMenu -= new GridMenuEventHandler(ThisShowGridMenu);
        }


        private static readonly DependencyProperty[] SaveInSettingsNotAllowedProperties = Array.Empty<DependencyProperty>();

        private static readonly string[] SaveInSettingsNotAllowedPropertyNames = new[] { "NodeSummary" };

        private void AllowProperty(object sender, AllowPropertyEventArgs e)
        {
            // Plain properties named "NodeSummary" are excluded. Dependency properties are checked
            // against a list that is currently empty, so all of them are allowed.
            e.Allow = e.DependencyProperty == null ? !SaveInSettingsNotAllowedPropertyNames.Contains(e.Property.Name) : !SaveInSettingsNotAllowedProperties.Contains(e.DependencyProperty);
        }

        void ThisShowGridMenu(object sender, GridMenuEventArgs e)
        {
            // The total, fixed total and group summary menus are suppressed only when
            // IsTotalSummaryMenuEnabled is false.
            if (IsTotalSummaryMenuEnabled)
                return;
            if (e.MenuType == GridMenuType.TotalSummary ||
                e.MenuType == GridMenuType.FixedTotalSummary ||
                e.MenuType == GridMenuType.GroupSummary
                )
                e.Handled = true;
        }
    }
}
