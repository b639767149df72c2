using System;
using System.Linq.Expressions;

namespace Z.BulkOperations
{
    /// <summary>
    /// A basic column mapping used to configure how the mapping should function.
    /// </summary>
    /// <typeparam name="TEntity">The type of entity mapping.</typeparam>
    public class BasicColumnMapping<TEntity> : BasicColumnMappingSource
    {
        /// <summary>
        /// Every public property of this class reads and writes through this instance, so the
        /// wrapper itself holds no mapping state and Advanced and InternalAdvanced expose the very
        /// object these setters change.
        /// </summary>
        internal ColumnMapping<TEntity> columnMapping = new ColumnMapping<TEntity>();

        /// <summary>
        /// Initialize a new instance of the <see cref="BasicColumnMapping{TEntity}"/> class.
        /// </summary>
        public BasicColumnMapping()
        {
            // Nothing to initialize
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BasicColumnMapping{TEntity}"/> class. 
        /// </summary>
        /// <param name="columnName">The name of the column in the list being bulk loaded.</param>
        public BasicColumnMapping(string columnName)
        {
            // A single column name is used on both sides, so the list column and the table column
            // are expected to share that name.
            DestinationName = columnName;
            SourceName = columnName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BasicColumnMapping{TEntity}"/> class.
        /// </summary>
        /// <param name="columnName">The name of the column in the list being bulk loaded.</param>
        /// <param name="isPrimaryKey">True, when the column is a primary key.</param>
        public BasicColumnMapping(string columnName, bool isPrimaryKey)
        {
            // Both sides get the same name, and the key flag is set only after them; the flag
            // applies to the column regardless of which side it is later resolved from.
            DestinationName = columnName;
            SourceName = columnName;
            IsPrimaryKey = isPrimaryKey;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BasicColumnMapping{TEntity}" /> class.
        /// </summary>
        /// <param name="columnName">The name of the column in the list being bulk loaded.</param>
        /// <param name="direction">
        /// Type of data transfer allowed for the column (e.g.. Input, Output, InputOutput). This property was added to
        /// support Bulk Insert Identity as Output. The default is ColumnMappingDirectionType.Input.
        /// </param>
        public BasicColumnMapping(string columnName, ColumnMappingDirectionType direction)
        {
            // Name goes to both sides before the direction is stored; the direction is kept on the
            // inner mapping alongside the names.
            DestinationName = columnName;
            SourceName = columnName;
            Direction = direction;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BasicColumnMapping{TEntity}" /> class.
        /// </summary>
        /// <param name="columnName">The name of the column in the list being bulk loaded.</param>
        /// <param name="isPrimaryKey">True, when the column is a primary key.</param>
        /// <param name="direction">
        /// Type of data transfer allowed for the column (e.g.. Input, Output, InputOutput). This property was added to
        /// support Bulk Insert Identity as Output. The default is ColumnMappingDirectionType.Input.
        /// </param>
        public BasicColumnMapping(string columnName, bool isPrimaryKey, ColumnMappingDirectionType direction)
        {
            // Same name on both sides, then the key flag and direction, each written straight
            // through to the inner mapping.
            DestinationName = columnName;
            SourceName = columnName;
            IsPrimaryKey = isPrimaryKey;
            Direction = direction;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BasicColumnMapping{TEntity}"/> class.
        /// </summary>
        /// <param name="sourceName">The name of the column in the list.</param>
        /// <param name="destinationName">The name of the column in the table.</param>
        public BasicColumnMapping(string sourceName, string destinationName)
        {
            // Destination is assigned before source here, as in every constructor; each setter
            // writes a separate field of the inner mapping, so the order does not change the
            // result.
            DestinationName = destinationName;
            SourceName = sourceName;
        }

        /// <summary>
        /// Initialize an instance of the <see cref="BasicColumnMapping{TEntity}"/> class.
        /// </summary>
        /// <param name="sourceOrdinal">The index of the column in the list.</param>
        /// <param name="destinationOrdinal">The index of the column in the table. </param>
        public BasicColumnMapping(int sourceOrdinal, int destinationOrdinal)
        {
            // Only ordinals are set, so DestinationName and SourceName keep whatever defaults the
            // inner mapping starts with.
            DestinationOrdinal = destinationOrdinal;
            SourceOrdinal = sourceOrdinal;
        }

        /// <summary>
        /// Initialize an instance of the <see cref="BasicColumnMapping{TEntity}"/> class.
        /// </summary>
        /// <param name="sourceOrdinal">The index of the column in the list.</param>
        /// <param name="destinationName">The name of the column in the table.</param>
        public BasicColumnMapping(int sourceOrdinal, string destinationName)
        {
            // Mixes a position in the list with a name in the table; the ordinal and name setters
            // write different fields, so both are kept.
            DestinationName = destinationName;
            SourceOrdinal = sourceOrdinal;
        }

        /// <summary>
        /// Initialize an instance of the <see cref="BasicColumnMapping{TEntity}"/> class.
        /// </summary>
        /// <param name="sourceName">The name of the column in the list.</param>
        /// <param name="destinationOrdinal">The index of the column in the table.</param>
        public BasicColumnMapping(string sourceName, int destinationOrdinal)
        {
            // Mixes a name in the list with a position in the table; DestinationName is left
            // unset.
            DestinationOrdinal = destinationOrdinal;
            SourceName = sourceName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BasicColumnMapping{TEntity}" /> class.
        /// </summary>
        /// <param name="sourceName">The name of the column in the list.</param>
        /// <param name="destinationName">The name of the column in the table.</param>
        /// <param name="isPrimaryKey">True, when the column is a primary key.</param>
        public BasicColumnMapping(string sourceName, string destinationName, bool isPrimaryKey)
        {
            // Separate names allow a list column to feed a table column with another name, for
            // example source "Id" into destination "CustomerID", still marked as key.
            DestinationName = destinationName;
            SourceName = sourceName;
            IsPrimaryKey = isPrimaryKey;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BasicColumnMapping{TEntity}" /> class.
        /// </summary>
        /// <param name="sourceOrdinal">The index of the column in the list.</param>
        /// <param name="destinationOrdinal">The index of the column in the table.</param>
        /// <param name="isPrimaryKey">True, when the column is a primary key.</param>
        public BasicColumnMapping(int sourceOrdinal, int destinationOrdinal, bool isPrimaryKey)
        {
            // Ordinal form of the key mapping; names are left unset on both sides.
            DestinationOrdinal = destinationOrdinal;
            SourceOrdinal = sourceOrdinal;
            IsPrimaryKey = isPrimaryKey;
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="BasicColumnMapping{TEntity}" /> class.
        /// </summary>
        /// <param name="sourceName">The name of the column in the list.</param>
        /// <param name="destinationName">The name of the column in the table.</param>
        /// <param name="direction">
        /// Type of data transfer allowed for the column (e.g.. Input, Output, InputOutput). This property was added to
        /// support Bulk Insert Identity as Output. The default is ColumnMappingDirectionType.Input.
        /// </param>
        public BasicColumnMapping(string sourceName, string destinationName, ColumnMappingDirectionType direction)
        {
            // Names differ per side, and the direction says which way data may move for this pair.
            DestinationName = destinationName;
            SourceName = sourceName;
            Direction = direction;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BasicColumnMapping{TEntity}" /> class.
        /// </summary>
        /// <param name="sourceOrdinal">The index of the column in the list.</param>
        /// <param name="destinationOrdinal">The index of the column in the table.</param>
        /// <param name="direction">
        /// Type of data transfer allowed for the column (e.g.. Input, Output, InputOutput). This property was added to
        /// support Bulk Insert Identity as Output. The default is ColumnMappingDirectionType.Input.
        /// </param>
        public BasicColumnMapping(int sourceOrdinal, int destinationOrdinal, ColumnMappingDirectionType direction)
        {
            // Ordinals with a direction; with Output or InputOutput the value for this pair can
            // come back from the table into the list.
            DestinationOrdinal = destinationOrdinal;
            SourceOrdinal = sourceOrdinal;
            Direction = direction;
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="BasicColumnMapping{TEntity}" /> class.
        /// </summary>
        /// <param name="sourceName">The name of the column in the list.</param>
        /// <param name="destinationName">The name of the column in the table.</param>
        /// <param name="isPrimaryKey">True, when the column is a primary key.</param>
        /// <param name="direction">
        /// Type of data transfer allowed for the column (e.g.. Input, Output, InputOutput). This property was added to
        /// support Bulk Insert Identity as Output. The default is ColumnMappingDirectionType.Input.
        /// </param>
        public BasicColumnMapping(string sourceName, string destinationName, bool isPrimaryKey, ColumnMappingDirectionType direction)
        {
            // Fullest name-based form; every value is written straight to the inner mapping, with
            // nothing checked or combined here.
            DestinationName = destinationName;
            SourceName = sourceName;
            IsPrimaryKey = isPrimaryKey;
            Direction = direction;
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="BasicColumnMapping{TEntity}" /> class.
        /// </summary>
        /// <param name="sourceOrdinal">The index of the column in the list.</param>
        /// <param name="destinationOrdinal">The index of the column in the table.</param>
        /// <param name="isPrimaryKey">True, when the column is a primary key.</param>
        /// <param name="direction">
        /// Type of data transfer allowed for the column (e.g.. Input, Output, InputOutput). This property was added to
        /// support Bulk Insert Identity as Output. The default is ColumnMappingDirectionType.Input.
        /// </param>
        public BasicColumnMapping(int sourceOrdinal, int destinationOrdinal, bool isPrimaryKey, ColumnMappingDirectionType direction)
        {
            // Fullest ordinal-based form; no range check is made here, so an out-of-range ordinal
            // is accepted at this point.
            DestinationOrdinal = destinationOrdinal;
            SourceOrdinal = sourceOrdinal;
            IsPrimaryKey = isPrimaryKey;
            Direction = direction;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BasicColumnMapping{TEntity}"/> class.
        /// </summary>
        /// <param name="columnExpression">The column to be bulk loaded.</param>
        public BasicColumnMapping(Expression<Func<TEntity, object>> columnExpression)
        {
            // The same expression object is stored as both destination and source, so the member
            // it selects names the column on both sides.
            DestinationExpression = columnExpression;
            SourceExpression = columnExpression;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BasicColumnMapping{TEntity}"/> class.
        /// </summary>
        /// <param name="columnExpression">The column to be bulk loaded.</param>
        /// <param name="isPrimaryKey">True, when the column is a primary key.</param>
        public BasicColumnMapping(Expression<Func<TEntity, object>> columnExpression, bool isPrimaryKey)
        {
            // One expression on both sides, plus the key flag.
            DestinationExpression = columnExpression;
            SourceExpression = columnExpression;
            IsPrimaryKey = isPrimaryKey;
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="BasicColumnMapping{TEntity}" /> class.
        /// </summary>
        /// <param name="columnExpression">The column to be bulk loaded.</param>
        /// <param name="direction">
        /// Type of data transfer allowed for the column (e.g.. Input, Output, InputOutput). This property was added to
        /// support Bulk Insert Identity as Output. The default is ColumnMappingDirectionType.Input.
        /// </param>
        public BasicColumnMapping(Expression<Func<TEntity, object>> columnExpression, ColumnMappingDirectionType direction)
        {
            // One expression on both sides, plus the direction.
            DestinationExpression = columnExpression;
            SourceExpression = columnExpression;
            Direction = direction;
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="BasicColumnMapping{TEntity}" /> class.
        /// </summary>
        /// <param name="columnExpression">The column to be bulk loaded.</param>
        /// <param name="isPrimaryKey">True, when the column is a primary key.</param>
        /// <param name="direction">
        /// Type of data transfer allowed for the column (e.g.. Input, Output, InputOutput). This property was added to
        /// support Bulk Insert Identity as Output. The default is ColumnMappingDirectionType.Input.
        /// </param>
        public BasicColumnMapping(Expression<Func<TEntity, object>> columnExpression, bool isPrimaryKey, ColumnMappingDirectionType direction)
        {
            // One expression on both sides, with key flag and direction.
            DestinationExpression = columnExpression;
            SourceExpression = columnExpression;
            IsPrimaryKey = isPrimaryKey;
            Direction = direction;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BasicColumnMapping{TEntity}"/> class.
        /// </summary>
        /// <param name="sourceExpression">The source column expression mapped to a destination.</param>
        /// <param name="destinationOrdinal">The index of the column in the table.</param>
        public BasicColumnMapping(Expression<Func<TEntity, object>> sourceExpression, int destinationOrdinal)
        {
            // Source comes from the expression while the table side is chosen by position;
            // DestinationExpression stays unset.
            DestinationOrdinal = destinationOrdinal;
            SourceExpression = sourceExpression;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BasicColumnMapping{TEntity}"/> class.
        /// </summary>
        /// <param name="sourceExpression">The source column expression mapped to a destination.</param>
        /// <param name="destinationOrdinal">The index of the column in the table.</param>
        /// <param name="isPrimaryKey">True, when the column is a primary key.</param>
        public BasicColumnMapping(Expression<Func<TEntity, object>> sourceExpression, int destinationOrdinal, bool isPrimaryKey)
        {
            // Expression source with a positional destination, marked as key.
            DestinationOrdinal = destinationOrdinal;
            SourceExpression = sourceExpression;
            IsPrimaryKey = isPrimaryKey;
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="BasicColumnMapping{TEntity}" /> class.
        /// </summary>
        /// <param name="sourceExpression">The source column expression mapped to a destination.</param>
        /// <param name="destinationOrdinal">The index of the column in the table.</param>
        /// <param name="direction">
        /// Type of data transfer allowed for the column (e.g.. Input, Output, InputOutput). This property was added to
        /// support Bulk Insert Identity as Output. The default is ColumnMappingDirectionType.Input.
        /// </param>
        public BasicColumnMapping(Expression<Func<TEntity, object>> sourceExpression, int destinationOrdinal, ColumnMappingDirectionType direction)
        {
            // Expression source with a positional destination and a direction.
            DestinationOrdinal = destinationOrdinal;
            SourceExpression = sourceExpression;
            Direction = direction;
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="BasicColumnMapping{TEntity}" /> class.
        /// </summary>
        /// <param name="sourceExpression">The source column expression mapped to a destination.</param>
        /// <param name="destinationOrdinal">The index of the column in the table.</param>
        /// <param name="isPrimaryKey">True, when the column is a primary key.</param>
        /// <param name="direction">
        /// Type of data transfer allowed for the column (e.g.. Input, Output, InputOutput). This property was added to
        /// support Bulk Insert Identity as Output. The default is ColumnMappingDirectionType.Input.
        /// </param>
        public BasicColumnMapping(Expression<Func<TEntity, object>> sourceExpression, int destinationOrdinal,
            bool isPrimaryKey, ColumnMappingDirectionType direction)
        {
            // Expression source, positional destination, key flag and direction together.
            DestinationOrdinal = destinationOrdinal;
            SourceExpression = sourceExpression;
            IsPrimaryKey = isPrimaryKey;
            Direction = direction;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BasicColumnMapping{TEntity}"/> class.
        /// </summary>
        /// <param name="sourceExpression">The source column expression mapped to a destination.</param>
        /// <param name="destinationName">The name of the column in the table.</param>
        public BasicColumnMapping(Expression<Func<TEntity, object>> sourceExpression, string destinationName)
        {
            // Expression source mapped to a named table column, letting a property feed a column
            // whose name differs from it.
            DestinationName = destinationName;
            SourceExpression = sourceExpression;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BasicColumnMapping{TEntity}"/> class.
        /// </summary>
        /// <param name="sourceExpression">The source column expression mapped to a destination.</param>
        /// <param name="destinationName">The name of the column in the table.</param>
        /// <param name="isPrimaryKey">True, when the column is a primary key.</param>
        public BasicColumnMapping(Expression<Func<TEntity, object>> sourceExpression, string destinationName,
            bool isPrimaryKey)
        {
            // Expression source to a named column, marked as key.
            DestinationName = destinationName;
            SourceExpression = sourceExpression;
            IsPrimaryKey = isPrimaryKey;
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="BasicColumnMapping{TEntity}" /> class.
        /// </summary>
        /// <param name="sourceExpression">The source column expression mapped to a destination.</param>
        /// <param name="destinationName">The name of the column in the table.</param>
        /// <param name="direction">
        /// Type of data transfer allowed for the column (e.g.. Input, Output, InputOutput). This property was added to
        /// support Bulk Insert Identity as Output. The default is ColumnMappingDirectionType.Input.
        /// </param>
        public BasicColumnMapping(Expression<Func<TEntity, object>> sourceExpression, string destinationName, ColumnMappingDirectionType direction)
        {
            // Expression source to a named column with a direction.
            DestinationName = destinationName;
            SourceExpression = sourceExpression;
            Direction = direction;
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="BasicColumnMapping{TEntity}" /> class.
        /// </summary>
        /// <param name="sourceExpression">The source column expression mapped to a destination.</param>
        /// <param name="destinationName">The name of the column in the table.</param>
        /// <param name="isPrimaryKey">True, when the column is a primary key.</param>
        /// <param name="direction">
        /// Type of data transfer allowed for the column (e.g.. Input, Output, InputOutput). This property was added to
        /// support Bulk Insert Identity as Output. The default is ColumnMappingDirectionType.Input.
        /// </param>
        public BasicColumnMapping(Expression<Func<TEntity, object>> sourceExpression, string destinationName,
            bool isPrimaryKey, ColumnMappingDirectionType direction)
        {
            // Expression source to a named column with key flag and direction.
            DestinationName = destinationName;
            SourceExpression = sourceExpression;
            IsPrimaryKey = isPrimaryKey;
            Direction = direction;
        }

        /// <summary>
        /// Advanced mapping by providing more information according to mapping and the data type.
        /// </summary>
        /// <remarks>This property is not usually required, and should only be used when the mapping fails.</remarks>
        public ColumnMapping<TEntity> Advanced => columnMapping;

        /// <summary>
        /// Gets or sets the expression of the column in the table where the column will be mapped to.
        /// By default, it's the identical as 'source' when null.
        /// </summary>
        public Expression<Func<TEntity, object>> DestinationExpression
        {
            // The value lives on the inner mapping, so a change made through Advanced shows here
            // too.
            get => columnMapping.DestinationExpression;
            set => columnMapping.DestinationExpression = value;
        }

        /// <summary>
        /// Gets or sets the name of the column in the table where the column will be mapped to.
        /// By default, it's the identical as 'source' when null.
        /// </summary>
        public string DestinationName
        {
            // Stored on the inner mapping; the documented fallback to the source name when null is
            // not applied in this getter.
            get => columnMapping.DestinationNameValue;
            set => columnMapping.DestinationNameValue = value;
        }

        /// <summary>
        /// Gets or sets the ordinal or column number in the table where the column will be mapped to.
        /// By default, it's the identical as 'source' when > -1.
        /// </summary>
        public int DestinationOrdinal
        {
            // Stored on the inner mapping; the documented fallback when the value is above -1 is
            // not applied in this getter.
            get => columnMapping.DestinationOrdinalValue;
            set => columnMapping.DestinationOrdinalValue = value;
        }

        /// <summary>
        /// Gets or sets the direction from the Entity to the database or the other way around.
        /// </summary>
        public ColumnMappingDirectionType Direction
        {
            get => columnMapping.DirectionValue;
            set => columnMapping.DirectionValue = value;
        }

        /// <summary>
        /// Gets or sets whether the current mapped column is part of the primary key.
        /// All primary key columns are used to define how data should be inserted, updated, deleted, merged or synchronized.
        /// </summary>
        public bool IsPrimaryKey
        {
            // Every column with this flag set takes part in the key used to match rows.
            get => columnMapping.IsPrimaryKeyFlag;
            set => columnMapping.IsPrimaryKeyFlag = value;
        }

        /// <summary>
        /// Gets or sets the expression of the column in the list that will be mapped to a destination.
        /// </summary>
        public Expression<Func<TEntity, object>> SourceExpression
        {
            get => columnMapping.SourceExpression;
            set => columnMapping.SourceExpression = value;
        }

        /// <summary>
        /// Gets or sets the name of the column in the list that will be mapped to a destination.
        /// </summary>
        public string SourceName
        {
            get => columnMapping.SourceNameValue;
            set => columnMapping.SourceNameValue = value;
        }

        /// <summary>
        /// Gets or sets the ordinal or column number of the column in the list that will be mapped to a destination.
        /// </summary>
        public int SourceOrdinal
        {
            get => columnMapping.SourceOrdinalValue;
            set => columnMapping.SourceOrdinalValue = value;
        }

        /// <summary>
        /// Gets the underlying advanced column mapping as an object.
        /// </summary>
        public object InternalAdvanced => columnMapping;
    }
}
