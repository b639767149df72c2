/*
 * Exposes one column of the configurator's own table as a component-model property of a row, so
 * that anything binding through property descriptors reads and writes the row's ToolValue for that
 * column. For each call, the column tool's UseDisplayText flag decides whether DisplayText or
 * DataBaseValue is used. A column without a tool always uses the database value. Reset and
 * serialization are switched off for these properties.
 */
using Priletra.life.Configurator.Editors;
using System;
using System.ComponentModel;

namespace Priletra.life.Configurator.Data
{
    public sealed class ColumnPropertyDescriptor : PropertyDescriptor
    {
        #region Konstruktoren

        public ColumnPropertyDescriptor(DataColumn column, Attribute[] attrs) : base(column.ColumnName, attrs)
        {
            this.Column = column;
        }

        public ColumnPropertyDescriptor(DataColumn column) : base(column.ColumnName, null)
        {
            this.Column = column;
        }

        #endregion

        #region Variablen und Felder

        public readonly DataColumn Column;

        #endregion

        #region Methoden und Überschreibungen

        public override bool CanResetValue(object component) => false;

        public override object GetValue(object component)
        {
            // A component that is not a DataRow, or a row whose value for this column is null,
            // reads as null.
            return Column.Tool?.UseDisplayText ?? false
                ? (component as DataRow)?[Column]?.DisplayText
                : (component as DataRow)?[Column]?.DataBaseValue;
        }

        public override void ResetValue(object component) { }

        public override void SetValue(object component, object value)
        {
            // Writes to anything other than a DataRow, or to a row whose value for the column is
            // null, are dropped without an error.
            if (Column.Tool?.UseDisplayText ?? false)
            {
                if (component is not DataRow dataRow) return;
                var ccc = dataRow[Column];
                if (ccc is null) return;
                ccc.DisplayText = value;
            }
            else
            {
                if (component is not DataRow dataRow) return;
                var ccc = dataRow[Column];
                if (ccc is null) return;
                ccc.DataBaseValue = value;
            }
        }

        public override bool ShouldSerializeValue(object component) => false;

        #endregion

        #region Eigenschaften

        public override Type ComponentType => typeof(DataRow);
        public override bool IsReadOnly => false;
        /// <summary>
        /// The property type falls back to object when the column has no tool.
        /// </summary>
        public override Type PropertyType => Column.Tool?.ValueType ?? typeof(object);

        #endregion
    }
}
