/*
 * Turns a simple-table adhoc project into a DOM project. ConvertToLlProjectInternal asks the
 * design provider for a table design and sets up a ProjectRendererState. That state's
 * CurrentX/CurrentY/MaximumX/MaximumY serve as a layout cursor and free-area bounds for the rest
 * of the conversion. CreateHeadersAndFooters places the date and page-number texts, shrinks the
 * free area around them, places the title and records it in RenderedItems. A report container then
 * fills the remaining area and is linked to that title. CreateTable builds the nested table chain
 * with header, data, group and footer lines, and the auto-filter expression goes on the returned
 * table last.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using evrilix.Reporting.AdhocDesign.Designs;
using evrilix.Reporting.AdhocDesign.ObjectModel;
using evrilix.Reporting.AdhocDesign.Properties;
using evrilix.Reporting.AdhocDesign.Utils;
using evrilix.Reporting.DataProviders;
using evrilix.Reporting.Dom;

namespace evrilix.Reporting.AdhocDesign.Converter
{
    /// <summary>
    /// Keeps the render state and design in fields for one conversion call at a time; the private
    /// helpers read them instead of receiving them as arguments.
    /// </summary>
    internal class SimpleTableConverter : ProjectConverterBase
    {
        public SimpleTableConverter(ProjectConverterContext context) : base(context)
        {
        }

        /// <summary>
        /// Requires a SimpleTableProject and throws ArgumentException for any other project type;
        /// the DOM project is filled in place, and the result only gains the report-parameter flag.
        /// </summary>
        protected override void ConvertToLlProjectInternal(AdhocProject p, ProjectBase llProj, AdhocConverterResult result)
        {
            var project = p as SimpleTableProject;
            if (project is null)
            {
                throw new ArgumentException("Project is not of Type SimpleTableProject");
            }

            // A fresh state per conversion, so cursor moves and rendered items from an earlier
            // call never carry over.
            this._state = new ProjectRendererState();
            try
            {
                Utils.SetGeneralProjectLayoutProperties(llProj, project.Layout);

                // The paper extent of the first region sizes both the design and the empty-project
                // placeholder.
                var paperExtents = llProj.Regions[0].Paper.Extent.Get();

                // The design must exist before CreateHeadersAndFooters and CreateTable, because
                // both call into _design for default positions, title rectangle and font styles.
                this._design = Context.DesignProvider.CreateDesignInstance<ITableDesign>(project.ProjectTypeCode, project.Layout.DesignScheme, paperExtents);
                // Runs before any positioning so the design can prepare the state that all later
                // position arithmetic reads.
                this._design.InitializeRenderState(this._state);

                // Without a source table path nothing else is built: no headers, title, table or
                // filter, only the empty-project rendering, and the project is saved before
                // returning.
                if (project.TableDefinition == null || string.IsNullOrEmpty(project.TableDefinition.SourceTablePath))
                {
                    this.Utils.RenderEmptyProject(llProj.Objects, paperExtents);
                    llProj.Save();
                    return;
                }

                // Must run before the container is linked, because it stores the title under
                // RenderedItems[DocumentTitle], which the LinkTo call reads.
                CreateHeadersAndFooters(project, this._state, Context, llProj);

                var reportContainer = new ObjectReportContainer(llProj.Objects);
                // The remaining free area after headers, footers and title have moved the cursor
                // and bounds; e.g. MaximumY 280000 and CurrentY 40000 give a container height of
                // 240000.
                var maxTableWidth = this._state.MaximumX - this._state.CurrentX;
                var maxTableHeight = this._state.MaximumY - this._state.CurrentY;
                reportContainer.Position.Set(this._state.CurrentX, this._state.CurrentY, maxTableWidth, maxTableHeight);
                this._state.CurrentY += maxTableHeight; //Move on the cursor to avoid complete overlapping with the StandardObjects
                // Ties the container's vertical placement to the title object; the link and
                // size-adaption kinds are passed as raw enum values.
                reportContainer.LinkTo(this._state.RenderedItems[RenderItems.DocumentTitle], (LlDomVerticalLinkType)32, (LlDomVerticalSizeAdaptionType)8192);

                //Data
                var t = CreateTable(project.TableDefinition, reportContainer, maxTableWidth,
                                    project.Layout as TableProjectLayout, reportContainer.GetParentComponent());
                    // Stays empty when report parameters are switched off or there are no
                    // auto-filter definitions, which leads to the "True" filter below.
                    var filterBase = string.Empty;
                    if (Context.OutputOptions.CreateReportParameters)
                    {
                        // Each auto-filter definition becomes a report parameter whose returned
                        // expression is and-joined; two filters A and B give "A .and. B".
                        foreach (var l in project.TableDefinition.AutoFilterDefinitions)
                        {
                            if (!string.IsNullOrEmpty(filterBase))
                            {
                                filterBase += " .and. ";
                            }

                            filterBase += Utils.CreateReportParameter(l, llProj.ReportParameters);
                            result.HasCreatedReportParameters = true;
                        }
                    }

                // An empty expression becomes "True" so the table shows every row.
                t.Filter = string.IsNullOrEmpty(filterBase) ? "True" : filterBase;
            }
            finally
            {
                // Runs even when conversion throws, so rendered DOM objects are not kept alive
                // through the field after the call.
                this._state.RenderedItems.Clear();
                this._state = null;
            }
        }

        /// <summary>
        /// Lays out header and footer objects, then shrinks the free area by the tallest header and
        /// the tallest footer, and finally places the title below the header area. The title must
        /// come after the cursor moves, because the design computes its rectangle from the shifted
        /// state.
        /// </summary>
        private void CreateHeadersAndFooters(SimpleTableProject project, ProjectRendererState state, ProjectConverterContext context, ProjectBase llProj)
        {
            var pLayout = project.Layout as TableProjectLayout;
            var maxHeaderHeight = 0;
            var maxFooterHeight = 0;

            //Date
            var datePos = pLayout.PageDatePosition == PageObjectPosition.Default ? this._design.GetDefaultPageDatePosition() : pLayout.PageDatePosition;
            // Default is resolved through the design; None means the object is not created at all,
            // so PositionPageObject never sees None or Default.
            var pageNrPos = pLayout.PageNumberPosition == PageObjectPosition.Default ? this._design.GetDefaultPageNumberPosition() : pLayout.PageNumberPosition;
            if (datePos != PageObjectPosition.None)
            {
                var date = this.Utils.CreateText(llProj.Objects, "\"date\"");
                // Fallback used when PageDateFormat matches none of the cases below; it equals the
                // DE date-only format.
                var dateFormat = "%02d.%02m.%y";
                switch (pLayout.PageDateFormat)
                {
                    case PageDateFormatTypes.Format_DE_date_time_second:
                        dateFormat = "%02d.%02m.%y, %02H:%02i:%02s";
                        break;
                    case PageDateFormatTypes.Format_DE_date:
                        dateFormat = "%02d.%02m.%y";
                        break;
                    case PageDateFormatTypes.Format_DE_date_time:
                        dateFormat = "%02d.%02m.%y, %02H:%02i";
                        break;
                    case PageDateFormatTypes.Format_EN_date_time_second:
                        dateFormat = "%02m/%02d/%y, %02h:%02i:%02s %PM";
                        break;
                    case PageDateFormatTypes.Format_EN_date:
                        dateFormat = "%02m/%02d/%y";
                        break;
                    case PageDateFormatTypes.Format_EN_date_time:
                        dateFormat = "%02m/%02d/%y, %02h:%02i %PM";
                        break;
                }

                //this is a template string for date formatting, but the user can not edit that, just a Set of pre-defineted values
                date.Paragraphs[0].Contents = "Date$(Now(),\"" + dateFormat + "\")";
                // Heights are counted per object and combined with Math.Max, since every slot has
                // the same height. A date at TopLeft and a page number at TopRight share one row,
                // so maxHeaderHeight is 10000, not 20000.
                var headerHeight = 0;
                var footerHeight = 0;
                this.PositionPageObject(date, state, datePos, ref headerHeight, ref footerHeight);
                maxHeaderHeight = Math.Max(maxHeaderHeight, headerHeight);
                maxFooterHeight = Math.Max(maxFooterHeight, footerHeight);
            }

            if (pageNrPos != PageObjectPosition.None)
            {
                var nr = this.Utils.CreateText(llProj.Objects, "\"pagenr\"");
                // The total-pages part is a function call or a constant field, depending on the
                // output options.
                nr.Paragraphs[0].Contents = this.GetFormulaForPageNumber(pLayout.PageNumberFormat, context.OutputOptions.UseConstValueForTotalPages);
                var headerHeight = 0;
                var footerHeight = 0;
                this.PositionPageObject(nr, state, pageNrPos, ref headerHeight, ref footerHeight);
                maxHeaderHeight = Math.Max(maxHeaderHeight, headerHeight);
                maxFooterHeight = Math.Max(maxFooterHeight, footerHeight);
            }

            this._state.CurrentY += maxHeaderHeight; //Move cursor after data header
            this._state.MaximumY -= maxFooterHeight; //Footer on bottom of free space of page (even if empty)

            //Title
            var title = this.Utils.CreateText(llProj.Objects, this.Utils.TextToFormula(project.Title), true);
            // Queried after CurrentY has been moved past the header row, so the title sits beneath
            // the date and page number.
            var titlePos = _design.GetTitlePosition(state);
            title.Position.Set(titlePos);
            this._state.CurrentY += titlePos.Height; //Table shoud start below the title
            _design.ApplyFontStyle(StyleTypes.Title, title.Paragraphs[0].Font);

            // Read back by the conversion method to link the report container to the title.
            state.RenderedItems[RenderItems.DocumentTitle] = title;
        }

        /// <summary>
        /// Picks a resource template with {0} for the page and {1} for the total, and returns it as
        /// one quoted string expression. The placeholders close and reopen the string literal to
        /// concatenate function calls. For a template "{0}/{1}" the result is "" + Page$() + "/" +
        /// TotalPages$() + "".
        /// </summary>
        private string GetFormulaForPageNumber(PageNumberFormatTypes format, bool useConstantValueForTotalPages)
        {
            string template;
            switch (format)
            {
                case PageNumberFormatTypes.Default:
                case PageNumberFormatTypes.Format_X_Slash_N:
                    template = Resources.General_PageNumberFormat_1_Slash_X;
                    break;
                case PageNumberFormatTypes.Format_X:
                    template = Resources.General_PageNumberFormat_N;
                    break;
                case PageNumberFormatTypes.Format_Page_X:
                    template = Resources.General_PageNumberFormat_Page1;
                    break;
                case PageNumberFormatTypes.Format_Page_X_Of_N:
                    template = Resources.General_PageNumberFormat_Page1_Of_X;
                    break;
                default:
                    // Any enum value without a case throws rather than producing an empty page
                    // number.
                    throw new NotImplementedException("Cannot create formula for unknown page number type: " + format);
            }

            var totalPages = "\" + TotalPages$() + \"";
            if (useConstantValueForTotalPages)
            {
                // Inserted inside the string literal as plain text, replacing the TotalPages$()
                // call.
                totalPages = "[TotalPages]";
            }

            var page = "\" + Page$() + \"";
            return $"\"{string.Format(template, page, totalPages)}\"";
        }

        /// <summary>
        /// Splits the free width into three equal columns by integer division: a width of 180000
        /// gives x = 60000, and right slots start at CurrentX + 120000. Top slots sit at CurrentY
        /// and bottom slots end at MaximumY. The slot height is added to the matching ref counter,
        /// and unknown positions throw.
        /// </summary>
        private void PositionPageObject(ObjectText textObj, ProjectRendererState state, PageObjectPosition position, ref int headerHeight, ref int footerHeight)
        {
            var x = (state.MaximumX - state.CurrentX) / 3;
            var metricHeight = 10000;
            ParagraphAlignment alignment;
            switch (position)
            {
                case PageObjectPosition.TopLeft:
                    textObj.Position.Set(state.CurrentX, state.CurrentY, x, metricHeight);
                    alignment = ParagraphAlignment.Left;
                    headerHeight += metricHeight;
                    break;
                case PageObjectPosition.TopCenter:
                    textObj.Position.Set(state.CurrentX + x, state.CurrentY, x, metricHeight);
                    alignment = ParagraphAlignment.Center;
                    headerHeight += metricHeight;
                    break;
                case PageObjectPosition.TopRight:
                    textObj.Position.Set(state.CurrentX + (2 * x), state.CurrentY, x, metricHeight);
                    alignment = ParagraphAlignment.Right;
                    headerHeight += metricHeight;
                    break;
                case PageObjectPosition.BottomLeft:
                    textObj.Position.Set(state.CurrentX, state.MaximumY - metricHeight, x, metricHeight);
                    alignment = ParagraphAlignment.Left;
                    footerHeight += metricHeight;
                    break;
                case PageObjectPosition.BottomCenter:
                    textObj.Position.Set(state.CurrentX + x, state.MaximumY - metricHeight, x, metricHeight);
                    alignment = ParagraphAlignment.Center;
                    footerHeight += metricHeight;
                    break;
                case PageObjectPosition.BottomRight:
                    textObj.Position.Set(state.CurrentX + (2 * x), state.MaximumY - metricHeight, x, metricHeight);
                    alignment = ParagraphAlignment.Right;
                    footerHeight += metricHeight;
                    break;
                default:
                    throw new NotImplementedException("Unknown PageObjectPosition: " + position);
            }

            // Only the first paragraph is aligned; CreateText objects are used here with a single
            // paragraph.
            textObj.Paragraphs[0].Alignment = this.Utils.GetLlAlignment(alignment);
            textObj.Paragraphs[0].Adjusted = this.Utils.IsAdjustedAlignment(alignment);
        }

        /// <summary>
        /// Builds the chain of nested SubItemTables from the top-level table down to the target
        /// table, and returns the innermost one. When there are data columns, it also fills sort
        /// order, header, data, group and footer lines.
        /// </summary>
        private SubItemTable CreateTable(SimpleTable table, ObjectReportContainer reportContainer, int maxTableWidth,
                                         TableProjectLayout layout, ListLabel ll)
        {
            var tableId = TablePathElement.CreateFromSourceTablePath(table.SourceTablePath).DbTable;
            var cItem = reportContainer.SubItems;
            SubItemTable mainTable = null;

            // Ordered top-level first and ending with tableId; each entry is nested in the
            // previous table's SubItems, so mainTable ends as the target table.
            var tableIdList = GetTableHierarchy(tableId, ll.DataSource);
            foreach (var t in tableIdList)
            {
                var currentTable = new SubItemTable(cItem) { TableId = t };
                mainTable = currentTable;
                if (t == tableId)
                {
                    // Only the target table gets this top distance; parent tables in the chain
                    // keep their defaults.
                    mainTable.DistanceTop = "1000";
                }

                cItem = mainTable.SubItems;
            }

            // With no data lines or no columns in the first line, the bare table chain is returned
            // without sort order or lines.
            if (table.DataLines.Count == 0 || table.DataLines[0].ColumnDefinitions.Count == 0)
            {
                return mainTable;
            }

            //mainTable shouldnt be null here, so ignore compiler warning CS8604
            if (mainTable == null)
                return null;

            if (table.SortDescriptors != null && table.SortDescriptors.Count > 0)
            {
                // Descriptors are tab-joined inside single quotes; descriptors A and B give
                // 'A<tab>B'.
                mainTable.SortOrderId = $"'{string.Join("\t", table.SortDescriptors.Select(d => d.InternalDescriptor))}'";
            }

            // One header line collects a header field for every column of every data line, so two
            // data lines add both sets of headers to the same line.
            var headerLine = new TableLineHeader(mainTable.Lines.Header);
            double totalWidth = 0;
            bool hasGroupFooter = false;
            bool hasTableFooter = false;

            foreach (var line in table.DataLines)
            {
                // Each adhoc data line becomes its own data line holding one field per column
                // definition.
                var dataLine = new TableLineData(mainTable.Lines.Data);

                foreach (var colDefinition in line.ColumnDefinitions)
                {
                    // Column widths are percentages of the container width; 25 with a max width of
                    // 200000 yields 50000, assuming PercentToAbs scales linearly.
                    var width = this.Utils.PercentToAbs(colDefinition.Width, maxTableWidth);
                    var header = ListLabelDomExtensions.WithDefaults(new TableFieldText(headerLine.Fields));
                    _design.ApplyFontStyle(StyleTypes.TableHeader, header.Font);
                    header.Contents = this.Utils.TextToFormula(colDefinition.HeaderColumnName);
                    header.Width = width;
                    header.AlignmentHorizontal.Alignment = this.Utils.GetLlAlignment(colDefinition.Alignment);

                    var ref_ = colDefinition.TableName + "." + colDefinition.ColumnName;
                    // Boolean columns become checkboxes and image columns become drawings; only
                    // text fields get justification and an output formatter.
                    if (colDefinition is DataColumnDefinitionBoolean)
                    {
                        var b = new TableFieldCheckbox(dataLine.Fields) { Definition = { Contents = ref_ } }; //TableFieldBase object will be added to fields automatically by constructor
                        b.Width = width;
                        this.ApplyTableFieldDefaults(b);
                    }
                    else if (colDefinition is DataColumnDefinitionImage)
                    {
                       var i = ListLabelDomExtensions.WithDefaults(new TableFieldDrawing(dataLine.Fields));
                       i.Contents = ref_;
                       i.Width = width;
                       i.DrawingAlignment = Utils.GetLlDrawingAlignment(colDefinition.Alignment);
                    }
                    else
                    {
                        var t = ListLabelDomExtensions.WithDefaults(new TableFieldText(dataLine.Fields));
                        t.Contents = ref_;
                        t.Width = width;
                        t.AlignmentHorizontal.Alignment = this.Utils.GetLlAlignment(colDefinition.Alignment);
                        t.Adjusted = this.Utils.IsAdjustedAlignment(colDefinition.Alignment);
                        colDefinition.ApplyOutputFormatter(t.OutputFormatter, null);
                        this.ApplyTableFieldDefaults(t);
                    }

                    // Sums the raw percentages of the first data line so the group header spans the
                    // combined width of its columns.
                    if (line == table.DataLines[0])
                    {
                        totalWidth += colDefinition.Width;
                    }

                    // These flags are set when any column of any data line has a footer, but the
                    // footer lines below are built from the first data line's columns only.
                    if (colDefinition.GroupFooterEnabled && colDefinition.GroupFooter != null)
                    {
                        hasGroupFooter = true;
                    }

                    if (colDefinition.TableFooterEnabled && colDefinition.TableFooter != null)
                    {
                        hasTableFooter = true;
                    }
                }

                if (layout.UseZebraPattern)
                {
                    // Set once per data line with the same value, so any non-empty line list
                    // enables zebra rows.
                    mainTable.LineOptions.Data.ZebraPattern.Style = "1";
                }
            }

            // The group header is one field spanning the summed first-line percentages; columns of
            // 30 and 40 give 70 percent of maxTableWidth.
            if (!string.IsNullOrEmpty(table.GroupColumn))
            {
                var transformedGroupColumn = table.GetTransformedGroupColumn();
                var groupHeaderLine = new TableLineGroupHeader(mainTable.Lines.GroupHeader) {GroupBy = transformedGroupColumn};
                var t = ListLabelDomExtensions.WithDefaults(new TableFieldText(groupHeaderLine.Fields));
                t.Contents = transformedGroupColumn;
                t.Width = this.Utils.PercentToAbs(totalWidth, maxTableWidth);
                _design.ApplyFontStyle(StyleTypes.TableHeader, t.Font);
                this.ApplyTableFieldDefaults(t);
            }

            if (hasGroupFooter)
            {
                // Group footers use two lines, captions above values, and both group by the same
                // transformed column so they break together.
                var captionsLine = new TableLineGroupFooter(mainTable.Lines.GroupFooter) {GroupBy = table.GetTransformedGroupColumn()};
                var valuesLine = new TableLineGroupFooter(mainTable.Lines.GroupFooter) { GroupBy = captionsLine.GroupBy };
                this.CreateFooterLine(captionsLine, valuesLine, table.DataLines[0].ColumnDefinitions, maxTableWidth, true);
            }

            if (hasTableFooter)
            {
                var captionsLine = new TableLineFooter(mainTable.Lines.Footer);
                var valuesLine = new TableLineFooter(mainTable.Lines.Footer);
                this.CreateFooterLine(captionsLine, valuesLine, table.DataLines[0].ColumnDefinitions, maxTableWidth, false);
            }

            return mainTable;
        }

        private void ApplyTableFieldDefaults(TableFieldBase field)
        {
            // Removes the default frame and the top border line from a field.
            field.Frame.Default = "False";
            field.Frame.Top.Line.Visible = "False";
        }

        /// <summary>
        /// Returns the table path from the top-level table down to tableId. The path is a single
        /// entry when there is no data source, no IDataProvider, a provider supporting any base
        /// table, no relations, or when tableId is itself a base table.
        /// </summary>
        private static List<string> GetTableHierarchy(string tableId, object dataSource)
        {
            var result = new List<string>();

            // DataSource wasn't passed to PDF/HTML Mappings
            if (dataSource == null)
            {
                // we don't have the Datasource, so we can asume that it's a single table, in this case we don't need to handle Subitems
                result.Add(tableId);
                return result;
            }

            if (!(dataSource is IDataProvider dp)
                || dp.SupportsAnyBaseTable
                || dp.Relations == null)
            {
                result.Add(tableId);
                return result; //Single table report
            }

            //Hierarchical report. Searching for the toplevel table because the Header subitem requires it
            ReadOnlyCollection<string> tables;
            if (dataSource is ISupplyBaseTables st)
            {
                tables = st.GetBaseTableList();
            }
            else
            {
                // Without ISupplyBaseTables, only the provider's first table counts as a base
                // table.
                tables = new List<string> { dp.Tables[0].TableName }.AsReadOnly();
            }
            if (tables.Contains(tableId))
            {
                result.Add(tableId);
                return result;
            }

            // Walks child-to-parent relations. For relations Customers→Orders and Orders→Items
            // with tableId Items, the walk collects Orders and then Customers, reverses them and
            // appends Items, giving [Customers, Orders, Items].
            ITableRelation r = dp.Relations.FirstOrDefault(x => x.ChildTableName == tableId);
            while (r != null)
            {
                //There are at last two tables (top level and child), the loop wont be skipped
                var parent = r.ParentTableName;
                // Relations whose parent is already listed are skipped, which keeps the walk
                // finite when relations form a cycle.
                r = dp.Relations.FirstOrDefault(x => x.ChildTableName == parent && !result.Contains(x.ParentTableName));
                result.Add(parent);
            }

            result.Reverse();
            result.Add(tableId);
            return result;
        }

        /// <summary>
        /// Adds a caption field and a value field per column at the column's width, so footer cells
        /// line up with data columns. Columns without an enabled footer still get empty cells.
        /// </summary>
        private void CreateFooterLine(TableLineBase captionsLine, TableLineBase valuesLine, IEnumerable<DataColumnDefinition> columns, int maxTableWidth, bool isGroupFooter)
        {
            foreach (var lDef in columns)
            {
                var captionField = ListLabelDomExtensions.WithDefaults(new TableFieldText(captionsLine.Fields));
                var valueField = ListLabelDomExtensions.WithDefaults(new TableFieldText(valuesLine.Fields));
                valueField.Width = captionField.Width = this.Utils.PercentToAbs(lDef.Width, maxTableWidth);
                _design.ApplyFontStyle(isGroupFooter ? StyleTypes.TableGroupFooter : StyleTypes.TableFooter, valueField.Font);
                _design.ApplyFontStyle(isGroupFooter ? StyleTypes.TableGroupFooter : StyleTypes.TableFooter, captionField.Font);
                valueField.AlignmentHorizontal.Alignment = this.Utils.GetLlAlignment(lDef.Alignment);

                // Captures this iteration's caption and value fields, so each call fills the cells
                // of the current column.
                void CreateLabelAndValueCells(DataColumnDefinition sourceColumn, FooterColumnDefinition footerDefinition)
                {
                    var fieldName = sourceColumn.TableName + "." + sourceColumn.ColumnName;
                    captionField.Contents = this.Utils.TextToFormula(AdhocDesignerLocalization.GetAggregateFunctionName(footerDefinition.Aggregate) + ":");

                    // Only table footers honour the last-page option. Sum over Orders.Total
                    // becomes if(LastFooterThisTable(), Sum(Orders.Total,False), Null()), and the
                    // caption is wrapped the same way.
                    if (sourceColumn.TableFooterOnlyOnLastPage && !isGroupFooter)
                    {
                        fieldName += ",False";
                        captionField.Contents = "if(LastFooterThisTable(), " + captionField.Contents + ", Null())";
                        valueField.Contents = "if(LastFooterThisTable(), " + CreateLlAggregateFunction(footerDefinition.Aggregate, fieldName) + ", Null())";
                    }
                    else
                    {
                        valueField.Contents = CreateLlAggregateFunction(footerDefinition.Aggregate, fieldName);
                    }
                    sourceColumn.ApplyOutputFormatter(valueField.OutputFormatter, footerDefinition.Aggregate);
                }

                if (isGroupFooter && lDef.GroupFooterEnabled && lDef.GroupFooter != null)
                {
                    CreateLabelAndValueCells(lDef, lDef.GroupFooter);
                }
                if (!isGroupFooter && lDef.TableFooterEnabled && lDef.TableFooter != null)
                {
                    CreateLabelAndValueCells(lDef, lDef.TableFooter);
                }

                // Removes frames and spacing between the caption and value lines so that each pair
                // reads as one block.
                captionsLine.ReservedSpace.Bottom = "0";
                captionField.Frame.Default = "False";
                captionField.Frame.Bottom.Line.Visible = "False";
                captionField.Frame.Bottom.Space = "0";
                valueField.Frame.Default = "False";
                valueField.Frame.Top.Space = "0";
                this.ApplyTableFieldDefaults(captionField);
                this.ApplyTableFieldDefaults(valueField);
            }
        }

        /// <summary>
        /// Uses the enum member name as the function name: Avg on Orders.Total gives
        /// "Avg(Orders.Total)".
        /// </summary>
        private string CreateLlAggregateFunction(AggregateFunctions function, string fieldName)
        {
            return function.ToString() + "(" + fieldName + ")";
        }

        /// <summary>
        /// Set only during ConvertToLlProjectInternal and null again after it returns or throws.
        /// </summary>
        private ProjectRendererState _state;
        /// <summary>
        /// Replaced on each conversion; unlike _state it is not cleared afterwards.
        /// </summary>
        private ITableDesign _design;
    }
}
