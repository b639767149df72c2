/*
 * Builds rows for an entity table. Each new row gets a copy of the schema's columns, with the same
 * names, types and key flags. Primary and foreign key values can be seeded on creation.
 */
using evrilix.Reporting.DataProviders;

namespace Raldero.Reporting.DataProviders.EntityDataProvider {
    [System.Runtime.Versioning.SupportedOSPlatform("windows")]
    class EntityTable : BaseTable<EntityRow, EntityColumn> {
        public EntityTable(IDataProvider provider, string name, string originalName)
                        : base(provider, name, originalName) {
        }

        override public EntityRow CreateRow() {
            return new EntityRow(this);
        }

        /// <summary>
        /// Neue Zeile bauen mit optional gesetztem Primärschlüssel.
        /// Um direkt die Beziehung zu den Kind-Tabellein aufrechtzuerhalten, kann optional der Fremdschlüsselwert ebenfalls gesetzt sich.
        /// </summary>
        public override EntityRow NewRow(Guid? PrimaryKey = null, Guid? ForeignKeyValue = null) {
            EntityRow row = CreateRow();
            // One column is added per available schema column, in schema order.
            foreach (EntityColumn column in this.SchemaRow.AvailableColumns) {
                EntityColumn rowColumn = row.AddEntityColumn(column.ColumnName, column.DataType, column.OriginalName);
                // A null argument leaves the column's value as the row produced it.
                if (column.IsForeignKey && ForeignKeyValue != null) {
                    rowColumn.Value = ForeignKeyValue;
                }
                // This is checked after the foreign key, so a column flagged as both keys ends
                // with the primary key value when both are given.
                if (column.IsPrimaryKey && PrimaryKey != null) {
                    rowColumn.Value = PrimaryKey;
                }
                // The key flags are copied whether or not a value was seeded.
                rowColumn.IsForeignKey = column.IsForeignKey;
                rowColumn.IsPrimaryKey = column.IsPrimaryKey;
            }
            return row;
        }
    }
}
