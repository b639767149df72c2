/*
 * Models a simple table report: a source table path, lines of typed column definitions, an
 * optional group column with value transforms, sort descriptors and optional auto filters.
 * ExtractUsedIdentifiers walks every part and reports each identifier it references. The column
 * subclasses turn their settings into DOM output formatters, and footer definitions choose an
 * aggregate per column.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using System;
using evrilix.Reporting.AdhocDesign.Utils;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace evrilix.Reporting.AdhocDesign.ObjectModel
{
    /// <summary>
    /// The constructor creates DataLines and SortDescriptors empty. ExtractUsedIdentifiers iterates
    /// both without null checks, so they must not be set to null.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public class SimpleTable : IContainsUsedIdentifiers
    {
        public List<TableLine> DataLines { get; set; }

        public string? GroupColumn { get; set; }

        public List<ValueTransformingFormula>? GroupColumnTransforms { get; set; }

        public string SourceTablePath { get; set; }

        public List<DbSortDescriptor> SortDescriptors { get; set; }

        public List<AutoFilterDefinition>? AutoFilterDefinitions { get; set; }

        public SimpleTable()
        {
            DataLines = new List<TableLine>(0);
            SortDescriptors = new List<DbSortDescriptor>();
        }

        /// <summary>
        /// Applies each transform in list order, feeding each one the previous result. Example:
        /// with transforms A then B, the result is B(A(GroupColumn)). A null list and an empty list
        /// both return GroupColumn unchanged.
        /// </summary>
        public string? GetTransformedGroupColumn()
        {
            if (GroupColumnTransforms == null)
                return GroupColumn;

            var input = GroupColumn;
            foreach (var transform in GroupColumnTransforms)
                input = transform.TransformValue(input);
            return input;
        }

        /// <summary>
        /// Reports in this order: the parsed table path, the group column, every column of every
        /// line, the sort descriptors and then the auto filters when present.
        /// </summary>
        public void ExtractUsedIdentifiers(IUsedIdentifierList result)
        {
            var tablePath = TablePathElement.CreateFromSourceTablePath(this.SourceTablePath);
            tablePath.ExtractUsedIdentifiers(result);

            // Passes the raw GroupColumn, not the transformed value, and passes it even when it is
            // null.
            result.DefineUsedIdentifier(this.GroupColumn);

            foreach (var dataLine in this.DataLines)
            {
                foreach (var dataColumnDefinition in dataLine.ColumnDefinitions)
                {
                    dataColumnDefinition.ExtractUsedIdentifiers(result);
                }
            }

            foreach (var sortDescriptor in this.SortDescriptors)
            {
                sortDescriptor.ExtractUsedIdentifiers(result);
            }

            if (this.AutoFilterDefinitions != null)
            {
                foreach (var autoFilterdefinition in this.AutoFilterDefinitions)
                {
                    autoFilterdefinition.ExtractUsedIdentifiers(result);
                }
            }
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public class TableLine
    {
        public List<DataColumnDefinition> ColumnDefinitions { get; set; }

        public TableLine()
        {
            ColumnDefinitions = new List<DataColumnDefinition>();
        }
    }

    /// <summary>
    /// Shared settings for one table column; ColumnType is a plain string kept next to the concrete
    /// subclass.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public abstract class DataColumnDefinition : IContainsUsedIdentifiers
    {
        public string ColumnType { get; set; }

        public string TableName { get; set; }

        public string ColumnName { get; set; }

        public string HeaderColumnName { get; set; }

        public double Width { get; set; }

        public ParagraphAlignment Alignment { get; set; }

        public bool GroupFooterEnabled { get; set; }

        public FooterColumnDefinition GroupFooter { get; set; }

        public bool TableFooterEnabled { get; set; }

        public bool TableFooterOnlyOnLastPage { get; set; }

        public FooterColumnDefinition TableFooter { get; set; }

        /// <summary>
        /// Adds no formatter here; subclasses attach one to target.
        /// </summary>
        public virtual void ApplyOutputFormatter(Dom.PropertyOutputFormatterBase target, AggregateFunctions? aggregateType)
        {
        }

        public void ExtractUsedIdentifiers(IUsedIdentifierList result)
        {
            // Reports the table and column pair; the header name and footers are not reported.
            result.DefineUsedIdentifier(this.TableName, this.ColumnName);
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public class DataColumnDefinitionNumeric : DataColumnDefinition
    {
        /// <summary>
        /// EnumDataType lets DataAnnotations validation reject values that are not defined in
        /// NumericColumnFormats.
        /// </summary>
        [EnumDataType(typeof(NumericColumnFormats))]
        public NumericColumnFormats Formatting { get; set; }

        public int DecimalPlaces { get; set; }

        public string? CurrencySymbol { get; set; }

        /// <summary>
        /// No formatter is created for a Count aggregate or for any format other than Currency,
        /// Percentage or Numeric.
        /// </summary>
        public override void ApplyOutputFormatter(Dom.PropertyOutputFormatterBase target, AggregateFunctions? aggregateType)
        {
            base.ApplyOutputFormatter(target, aggregateType);

            if (aggregateType != AggregateFunctions.Count)
            {
                if (Formatting == NumericColumnFormats.Currency)
                {
                    // DecimalPlaces is passed as text, e.g. 2 becomes "2"; the new formatter is
                    // built against target and not kept here.
                    new Dom.PropertyOutputFormatterCurrency(target) { CountOfDecimals = this.DecimalPlaces.ToString(), CurrencySymbol = this.CurrencySymbol };
                }
                else if (Formatting == NumericColumnFormats.Percentage)
                {
                    new Dom.PropertyOutputFormatterPercentage(target) { CountOfDecimals = this.DecimalPlaces.ToString() };
                }
                else if (Formatting == NumericColumnFormats.Numeric)
                {
                    new Dom.PropertyOutputFormatterDouble(target) { CountOfDecimals = this.DecimalPlaces.ToString() };
                }
            }
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public class DataColumnDefinitionText : DataColumnDefinition
    {
    }

    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public class DataColumnDefinitionBoolean : DataColumnDefinition
    {
    }

    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public class DataColumnDefinitionDateTime : DataColumnDefinition
    {
        public string FormatIdentifier { get; set; }

        /// <summary>
        /// FormatIdentifier is split on '|'. The first part is compared with the integer value of a
        /// DateTimeFormatterType written as text. DateAndTime needs a date template and a time
        /// template (three parts); OnlyDate and OnlyTime need one template (two parts). Missing
        /// parts throw IndexOutOfRangeException, an unknown type throws NotImplementedException,
        /// and a null or empty identifier creates no formatter.
        /// </summary>
        public override void ApplyOutputFormatter(Dom.PropertyOutputFormatterBase target, AggregateFunctions? aggregateType)
        {
            if (string.IsNullOrEmpty(FormatIdentifier))
                return;

            string[] parts = FormatIdentifier.Split('|');
            string type = parts[0];

            if (type == ((int)DateTimeFormatterType.DateAndTime).ToString())
            {
                var f = new Dom.PropertyOutputFormatterDateTime(target);
                f.Date.FormatTemplate = parts[1];
                f.Date.FormatType = "0";
                f.Time.FormatTemplate = parts[2];
                f.Time.FormatType = "0";
            }
            else if (type == ((int)DateTimeFormatterType.OnlyDate).ToString())
            {
                var f = new Dom.PropertyOutputFormatterDate(target);
                f.FormatTemplate = parts[1];
                f.FormatType = "0";
            }
            else if (type == ((int)DateTimeFormatterType.OnlyTime).ToString())
            {
                var f = new Dom.PropertyOutputFormatterTime(target);
                f.FormatTemplate = parts[1];
                f.FormatType = "0";
            }
            else
                throw new NotImplementedException($"Unknown DateTimeFormatterType: {type}");
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public class DataColumnDefinitionImage : DataColumnDefinition
    {
    }

    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public class FooterColumnDefinition
    {
        /// <summary>
        /// EnumDataType lets DataAnnotations validation reject values that are not defined in
        /// AggregateFunctions.
        /// </summary>
        [EnumDataType(typeof(AggregateFunctions))]
        public AggregateFunctions Aggregate { get; set; }
    }
}
