/*
 * Adds drag-and-drop row reordering to a grid and writes the new order back into the bound objects
 * through reflection. Bindable PropertyPath settings name the item properties for row order, group
 * name and group order. DisplayMember and ValueTemplate control how each dragged value is shown in
 * the drag hint. Dragging is refused while a filter is active or the grid is sorted by anything
 * other than grouping. A drop first lets the base manager move the rows and then, for grouped
 * data, updates group membership. It then queues a dispatcher pass that renumbers every visible
 * row and raises SortOrderChanged.
 */
using DevExpress.Xpf.Grid;
using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;


namespace Raldero.Components.GridControl
{
    [System.Windows.Markup.ContentProperty("ValueTemplate")]
    public class GridDragDropSorting : GridDragDropManager
    {

        public delegate void SortOrderChangedEventHandler(object sender, EventArgs e);
        public event SortOrderChangedEventHandler? SortOrderChanged;
        /// <summary>
        /// Attached property set on the drag view info during OnDragOver, so the active
        /// ValueTemplate can be read from that object.
        /// </summary>
        public static readonly DependencyProperty GetValueTemplateProperty = DependencyProperty.RegisterAttached("GetValueTemplate", typeof(DataTemplate), typeof(GridDragDropSorting), new UIPropertyMetadata(null));

        /// <summary>
        /// The default comes from the StdTemplate getter, so that shared template is built when
        /// this property is registered.
        /// </summary>
        public static readonly DependencyProperty ValueTemplateProperty = DependencyProperty.Register("ValueTemplate", typeof(DataTemplate), typeof(GridDragDropSorting), new FrameworkPropertyMetadata(StdTemplate));
        static DataTemplate? _StdTemplate;
        /// <summary>
        /// Built lazily once and shared: a TextBlock whose Text binds to the whole data item, as
        /// the Binding has no path.
        /// </summary>
        private static DataTemplate StdTemplate
        {
            get
            {
                if (_StdTemplate is not null)
                {
                    return _StdTemplate;
                }

                _StdTemplate = new();

                FrameworkElementFactory fef = new(typeof(TextBlock));

                fef.SetBinding(TextBlock.TextProperty, new Binding());

                _StdTemplate.VisualTree = fef;

                return _StdTemplate;
            }
        }

        public GridDragDropSorting() : base()
        {
            ResourceDictionary? rd = new()
            {
                Source = new Uri("/Priletra.life.Components;component/GridControl/GridDragDropHintTemplate.xaml", UriKind.RelativeOrAbsolute)
            };
            // The drag hint template comes from the resource dictionary entry keyed
            // "HintTemplate"; a missing key or dictionary fails here, in the constructor.
            DragElementTemplate = (DataTemplate)rd ["HintTemplate"];
        }

        public static DataTemplate GetGetValueTemplate(DependencyObject obj)
        {
            return (DataTemplate)obj.GetValue(GetValueTemplateProperty);
        }

        /// <summary>
        /// Private setter, so only this manager writes the attached value.
        /// </summary>
        static void SetGetValueTemplate(DependencyObject obj, DataTemplate value)
        {
            obj.SetValue(GetValueTemplateProperty, value);
        }

        public DataTemplate ValueTemplate
        {
            get => (DataTemplate)GetValue(ValueTemplateProperty);
            set => SetValue(ValueTemplateProperty, value);
        }

        public static readonly DependencyProperty OrderPropertyProperty = DependencyProperty.Register("OrderProperty", typeof(PropertyPath), typeof(GridDragDropSorting), new FrameworkPropertyMetadata(null));
        public PropertyPath OrderProperty
        {
            get => (PropertyPath)GetValue(OrderPropertyProperty);
            set => SetValue(OrderPropertyProperty, value);
        }

        public static readonly DependencyProperty GroupNamePropertyProperty = DependencyProperty.Register("GroupNameProperty", typeof(PropertyPath), typeof(GridDragDropSorting), new FrameworkPropertyMetadata(null));
        public PropertyPath GroupNameProperty
        {
            get => (PropertyPath)GetValue(GroupNamePropertyProperty);
            set => SetValue(GroupNamePropertyProperty, value);
        }

        public static readonly DependencyProperty GroupOrderPropertyProperty = DependencyProperty.Register("GroupOrderProperty", typeof(PropertyPath), typeof(GridDragDropSorting), new FrameworkPropertyMetadata(null));
        public PropertyPath GroupOrderProperty
        {
            get => (PropertyPath)GetValue(GroupOrderPropertyProperty);
            set => SetValue(GroupOrderPropertyProperty, value);
        }

        public static readonly DependencyProperty DisplayMemberProperty = DependencyProperty.Register("DisplayMember", typeof(PropertyPath), typeof(GridDragDropSorting), new FrameworkPropertyMetadata(null, DisplayMemberChanged));
        public PropertyPath DisplayMember
        {
            get => (PropertyPath)GetValue(DisplayMemberProperty);
            set => SetValue(DisplayMemberProperty, value);
        }

        static void DisplayMemberChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((GridDragDropSorting)d).DisplayMemberChanged((PropertyPath?)e.NewValue);
        }

        DataTemplate? _LastTemplate;
        void DisplayMemberChanged(PropertyPath? path)
        {
            // A template set by the user is kept, and only the empty, standard or last generated
            // template is replaced. For example, DisplayMember "Name" yields a TextBlock bound to
            // Name, and a null path goes back to StdTemplate.
            if (ValueTemplate == null || ValueTemplate == StdTemplate || ValueTemplate == _LastTemplate)
            {
                if (path == null)
                {
                    _LastTemplate = StdTemplate;
                }
                else
                {
                    _LastTemplate = new();
                    FrameworkElementFactory fef = new(typeof(TextBlock));
                    fef.SetBinding(TextBlock.TextProperty, new Binding()
                    {
                        Path = path
                    });
                    _LastTemplate.VisualTree = fef;
                }
                ValueTemplate = _LastTemplate;
            }
        }

        protected override bool CanStartDrag(MouseButtonEventArgs e)
        {
            if (AssociatedObject is DevExpress.Xpf.Grid.GridControl grid)
            {
                // Passes when no sort is defined, or when every sort entry is a grouping and
                // GroupOrderProperty is set. The && binds tighter than ||, so an unsorted grid may
                // drag without GroupOrderProperty.
                if (!grid.SortInfo.Any() || grid.SortInfo.All(x => x.IsGrouped) && GroupOrderProperty != null)
                {
                    // Any active filter criteria block dragging, because only part of the rows is
                    // visible to reorder.
                    if (!Equals(grid.FilterCriteria, null))
                    {
                        return false;
                    }
                    return base.CanStartDrag(e);
                }
            }
            return false;
        }

        public override void OnDragOver(DragDropManagerBase sourceManager, UIElement source, System.Windows.Point pt)
        {
            // The template is refreshed on every drag-over, so a changed ValueTemplate shows up
            // during the drag.
            SetGetValueTemplate(sourceManager.ViewInfo, ValueTemplate);
            base.OnDragOver(sourceManager, source, pt);
        }

        protected override void OnDrop(DragDropManagerBase sourceManager, UIElement source, System.Windows.Point pt)
        {
            DevExpress.Xpf.Grid.GridControl grid = (DevExpress.Xpf.Grid.GridControl)source;

            // Stays 0 unless both group properties are configured and the dragged object's group
            // order can be read.
            int oldGroupOrderIndex = 0;
            bool isGroup = false;


            var obj = sourceManager.ViewInfo.FirstDraggingObject;
            var type = obj.GetType();

            // Properties are resolved on the runtime type of the first dragged object, and every
            // dragged row is assumed to share that type.
            PropertyInfo orderProperty = type.GetProperty(OrderProperty.Path)!;
            object[]? orderPropertyParameter = OrderProperty?.PathParameters.ToArray();
            PropertyInfo? groupPropertyInfo = null;
            PropertyInfo? groupOrderPropertyInfo = null;
            object[]? groupNamePropertyParameter = GroupNameProperty?.PathParameters.ToArray();
            object[]? groupOrderPropertyParameter = GroupOrderProperty?.PathParameters.ToArray();

            if (GroupOrderProperty != null && GroupNameProperty != null)
            {
                groupPropertyInfo = type.GetProperty(GroupNameProperty.Path)!;
                groupOrderPropertyInfo = type.GetProperty(GroupOrderProperty.Path)!;

                if (groupOrderPropertyInfo != null)
                {
                    oldGroupOrderIndex = (int)groupOrderPropertyInfo.GetValue(obj, groupOrderPropertyParameter)!;
                }
                // Marks a whole-group drag when the child counts of the selected group rows add up
                // to the number of dragged rows.
                isGroup = grid.GetSelectedRowHandles().Where(x => grid.IsGroupRowHandle(x)).DefaultIfEmpty(0).Sum(x => grid.GetChildRowCount(x)) == sourceManager.DraggingRows.Count;
            }
            else
            {
                if (sourceManager.DraggingRows.Count > 1 && sourceManager.DraggingRows.Contains(sourceManager.ViewInfo.DropTargetRow))
                {
                    // In ungrouped mode, a multi-row drag that includes its own drop target row
                    // leaves that row out of the move.
                    sourceManager.DraggingRows.Remove(sourceManager.ViewInfo.DropTargetRow);
                }
            }
            base.OnDrop(sourceManager, source, pt);

            if (isGroup)
            {
                // The target group's order value is moved one step past it in the direction of
                // travel. For example, moving group 2 onto group 4 gives 5, so it sorts after 4
                // and before 6 in the even 2, 4, 6 numbering set by the deferred pass below.
                int newGroupOrderIndex = sourceManager.ViewInfo.GroupInfo == null ? 0 : Convert.ToInt32(sourceManager.ViewInfo.GroupInfo[0].Value);
                if (oldGroupOrderIndex < newGroupOrderIndex)
                {
                    newGroupOrderIndex += 1;
                }
                else
                {
                    newGroupOrderIndex -= 1;
                }

                // Rows of the moved group are renumbered 1, 2, 3 in DraggingRows order.
                int startOrder = 1;
                foreach (var row in sourceManager.DraggingRows)
                {
                    groupOrderPropertyInfo?.SetValue(row, newGroupOrderIndex, groupOrderPropertyParameter);
                    orderProperty?.SetValue(row, startOrder, orderPropertyParameter);
                    startOrder++;
                }

                grid.RefreshData();
            }
            else if (groupOrderPropertyInfo != null && groupPropertyInfo != null)
            {
                // Read after base.OnDrop, which may already have changed the dragged object's
                // group order.
                int newGroupOrderIndex = Convert.ToInt32(groupOrderPropertyInfo.GetValue(obj, groupOrderPropertyParameter)); 
                if (oldGroupOrderIndex == newGroupOrderIndex && sourceManager.ViewInfo.DropTargetRow != null)
                {
                    // If the group order did not change, the rows join the drop target row's group
                    // instead.
                    newGroupOrderIndex = Convert.ToInt32(groupOrderPropertyInfo.GetValue(sourceManager.ViewInfo.DropTargetRow, groupOrderPropertyParameter));
                }

                // The group name is copied from a visible row that is not being dragged and has
                // the new group order; with no such row it is null.
                var groupName = grid.VisibleItems.OfType<object>().Except(sourceManager.ViewInfo.DraggingRows.OfType<object>()).Where(x => (int)groupOrderPropertyInfo.GetValue(x, groupOrderPropertyParameter) == newGroupOrderIndex).Select(x => groupPropertyInfo.GetValue(x, groupNamePropertyParameter)).FirstOrDefault();

                foreach (var row in sourceManager.DraggingRows)
                {
                    groupPropertyInfo.SetValue(row, groupName, groupNamePropertyParameter);
                    groupOrderPropertyInfo.SetValue(row, newGroupOrderIndex, groupOrderPropertyParameter);
                }
                grid.RefreshData();
            }

            // Queued on the dispatcher, so it runs after the current drop and the grid refreshes
            // above have been handled.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                int startindex = 0;
                int startOrder = 0;
                string? oldValue = null;
                for (int i = 0; i <= grid.VisibleRowCount - 1; i++)
                {
                    var rowHandle = grid.GetRowHandleByVisibleIndex(i);
                    // Group rows are skipped only when no group name property was resolved; other
                    // handles whose GetRow is null are skipped below.
                    var isGroup = grid.IsGroupRowHandle(rowHandle) && groupPropertyInfo == null;
                    if (isGroup || orderProperty == null)
                    {
                        continue;
                    }

                    var row = grid.GetRow(rowHandle);
                    if (row != null)
                    {
                        if (groupOrderPropertyInfo != null)
                        {
                            string groupName = groupPropertyInfo?.GetValue(row, groupNamePropertyParameter)?.ToString() ?? string.Empty;
                            // Each new group name starts the next even group index and restarts
                            // the row order. For example, rows A, A, B get group orders 2, 2, 4
                            // and orders 1, 2, 1.
                            if (oldValue == null || oldValue != groupName)
                            {
                                oldValue = groupName;
                                startindex += 2;
                                startOrder = 0;
                            }

                            groupOrderPropertyInfo.SetValue(row, startindex, groupOrderPropertyParameter);
                        }
                        // Without group properties, the order simply counts 1..n across all
                        // visible rows.
                        startOrder += 1;
                        orderProperty.SetValue(row, startOrder, orderPropertyParameter);
                    }
                }
                // Raised only after the deferred renumbering, so handlers see the final order
                // values.
                SortOrderChanged?.Invoke(this, EventArgs.Empty);
            }));
        }
    }
}
