/*
 * Extends the DevExpress grid table view with several behaviours. It filters which properties the
 * layout serializer may save, depending on the owning grid's AllowSaveSummarySettings. It reloads
 * the grid's settings after a data source refresh and blocks summary context menus unless total
 * summary menus are enabled. It copies the focused group row value to the grid and swallows double
 * clicks on one row handle. It also rewrites auto-filter criteria for date-range columns so they
 * compare the range's Start and End. The constructor subscribes the handlers, and the finalizer
 * removes the serializer and menu handlers.
 */
using Raldero.Components.Extensions;
using DevExpress.Utils;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Core.Serialization;
using System;
using System.Linq;
using System.Windows;
using System.Linq.Expressions;

namespace Raldero.Components.GridControl
{
    public class TableView : DevExpress.Xpf.Grid.TableView
    {
        public TableView() : this(null, null, null) { }
        ~TableView()
        {
            RemoveHandler(DXSerializer.AllowPropertyEvent, new AllowPropertyEventHandler(AllowProperty));
            ShowGridMenu -= new GridMenuEventHandler(ThisShowGridMenu);
        }

        /// <summary>
        /// Every constructor overload, including the parameterless one, passes through here, so
        /// each view gets all four subscriptions.
        /// </summary>
        public TableView(MasterNodeContainer masterRootNode, MasterRowsContainer masterRootDataItem, DataControlDetailDescriptor detailDescriptor)
            : base(masterRootNode, masterRootDataItem, detailDescriptor)
        {
            AddHandler(DXSerializer.AllowPropertyEvent, new AllowPropertyEventHandler(AllowProperty));
            RowDoubleClick += OnRowDoubleClick;
            ShowGridMenu += new GridMenuEventHandler(ThisShowGridMenu);
            DataSourceRefresh += ThisDataSourceRefresh;
        }

        private void ThisDataSourceRefresh(object sender, DataSourceRefreshEventArgs e)
        {
            (Grid as GridControl)?.ReloadSettings();
        }

        private static readonly DependencyProperty[] SaveInSettingsNotAllowedProperties = Array.Empty<DependencyProperty>();

        private static readonly string[] AllowSaveSummarySettingsPropertyNames = Array.Empty<string>();

        private void AllowProperty(object sender, AllowPropertyEventArgs e)
        {
            // Defaults to true when the owning grid is not the Raldero GridControl type.
            var allow = (Grid as GridControl)?.AllowSaveSummarySettings ?? true;
            // Plain properties are checked by name against the summary list. Dependency properties
            // are checked against the blocked list. While both arrays are empty, every property is
            // allowed.
            e.Allow = e.DependencyProperty == null ? allow || !AllowSaveSummarySettingsPropertyNames.Contains(e.Property.Name) : !SaveInSettingsNotAllowedProperties.Contains(e.DependencyProperty);
        }

        void OnRowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            // Double clicks on this single row handle are marked handled. Rows with any other
            // handle are left to the normal processing.
            if (e.HitInfo.RowHandle == -2147483645)
                e.Handled = true;
        }

        protected override void OnFocusedRowHandleChangedCore(int oldRowHandle)
        {
            var parent = Grid as GridControl;
            // Only for grouped views, and before base processing, so the grid's
            // SelectedGroupRowValue already matches the new focused row.
            if (parent != null && GroupedColumns.Any())
                parent.SelectedGroupRowValue = Grid.GetGroupRowValue(FocusedRowHandle);
            base.OnFocusedRowHandleChangedCore(oldRowHandle);
        }

        void ThisShowGridMenu(object sender, GridMenuEventArgs e)
        {
            // Summary menus are suppressed only when IsTotalSummaryMenuEnabled is false.
            if (IsTotalSummaryMenuEnabled)
                return;
            if (e.MenuType == GridMenuType.TotalSummary ||
                e.MenuType == GridMenuType.FixedTotalSummary ||
                e.MenuType == GridMenuType.GroupSummary
                )
                e.Handled = true;
        }
        
        protected override CriteriaOperator CreateAutoFilterCriteria(string fieldName, AutoFilterCondition condition, object value, ClauseType clauseType)
        {
            GridColumn gridColumn = Grid.Columns[fieldName];
            // Applies to the period type, to IDateRangeEditValue, and to any type that implements
            // an interface of that name.
            if (gridColumn.FieldType == typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType)
                || gridColumn.FieldType == typeof(Raldero.Types.IDateRangeEditValue)
                || gridColumn.FieldType.GetInterface("IDateRangeEditValue") != null)
            {
                // With value 15 and a range from 10 to 20: Greater checks 10 > 15, which is false;
                // Less checks 20 < 15, which is false; Contains and BeginsWith give true because
                // 15 lies between the bounds; EndsWith gives false. Clause types not listed here
                // fall through to the base.
                switch (clauseType)
                {
                    case ClauseType.Greater:
                        return new BinaryOperator(new OperandProperty(fieldName + ".Start"), new OperandValue(value), BinaryOperatorType.Greater);
                    case ClauseType.GreaterOrEqual:
                        return new BinaryOperator(new OperandProperty(fieldName + ".Start"), new OperandValue(value), BinaryOperatorType.GreaterOrEqual);
                    case ClauseType.Less:
                        return new BinaryOperator(new OperandProperty(fieldName + ".End"), new OperandValue(value), BinaryOperatorType.Less);
                    case ClauseType.LessOrEqual:
                        return new BinaryOperator(new OperandProperty(fieldName + ".End"), new OperandValue(value), BinaryOperatorType.LessOrEqual);
                    case ClauseType.Contains:
                    case ClauseType.BeginsWith:
                        return new BetweenOperator(new OperandValue(value), new OperandProperty(fieldName + ".Start"), new OperandProperty(fieldName + ".End"));
                    case ClauseType.EndsWith:
                        return new NotOperator(new BetweenOperator(new OperandValue(value), new OperandProperty(fieldName + ".Start"), new OperandProperty(fieldName + ".End")));
                }
            }
            return base.CreateAutoFilterCriteria(fieldName, condition, value, clauseType);
        }
    }
}
