using System;
using System.Linq.Expressions;

namespace Z.BulkOperations
{
    /// <summary>A mapping between a source column and a destination column.</summary>
    public class ColumnMapping
    {
        /// <summary>
        /// Most of these fields back a public or internal property one to one; they are internal so
        /// other library code can read or set them without the property.
        /// </summary>
        internal bool CoalesceOnMergeUpdateFlag;
        internal bool CoalesceDestinationOnMergeUpdateFlag;
        internal bool IsOptionalFlag;
        internal ColumnMappingAuditModeType AuditModeValue;
        internal ColumnMappingCaseSensitiveType CaseSensitiveValue;
        internal bool IsConcurrencyFlag;
        private bool isReadOnly;
        internal string DestinationAliasValue;
        internal LambdaExpression DestinationLambda;
        internal string DestinationNameValue;
        private string formulaDelete;
        private string formulaMerge;
        internal string FormulaPrimaryKeyDeleteValue;
        internal string FormulaPrimaryKeyMergeValue;
        internal string FormulaPrimaryKeySynchronizeValue;
        internal string FormulaPrimaryKeyUpdateValue;
        internal ColumnMappingFormulaType FormulaTypeValue;
        internal string FormulaUpdateValue;
        internal bool IsIdentityFlag;
        internal string ignoreOnDelete;
        internal bool IgnoreOnInsertFlag;
        internal bool IgnoreOnUpdateFlag;
        internal bool IgnoreOnMergeInsertFlag;
        internal bool IgnoreOnMergeUpdateFlag;
        internal bool IgnoreOnSynchronizeInsertFlag;
        internal bool IgnoreOnSynchronizeUpdateFlag;
        internal bool IsPrimaryKeyFlag;
        internal LambdaExpression SourceLambda;
        internal string SourceNameValue;
        internal object SourceConstant;
        internal Func<object, object> SourceFactory;
        internal DefaultValueResolutionType DefaultResolutionValue;
        internal object DefaultConstant;
        internal string DefaultSqlValue;
        private bool isComputed;

        /// <summary>Gets or sets a value indicating whether the coalesce on merge update.</summary>
        /// <value>The true to coalesce on merge update, otherwise false.</value>
        public bool CoalesceOnMergeUpdate
        {
            get => CoalesceOnMergeUpdateFlag;
            set => CoalesceOnMergeUpdateFlag = value;
        }

        /// <summary>Gets or sets the value indicating if coalesce the destination value on merge update.</summary>
        /// <value>The true to coalesce the destination value on merge update, otherwise false.</value>
        public bool CoalesceDestinationOnMergeUpdate
        {
            get => CoalesceDestinationOnMergeUpdateFlag;
            set => CoalesceDestinationOnMergeUpdateFlag = value;
        }

        /// <summary>
        /// Gets or sets a value indicating if the column is optional. In that case, the column will not be mapped if
        /// it does not exist on source or destination.
        /// </summary>
        /// <value>The true if the column is optional, otherwise false.</value>
        public bool IsOptional
        {
            get => IsOptionalFlag;
            set => IsOptionalFlag = value;
        }

        /// <summary>Gets or sets the way to treat column for audit purpose.</summary>
        /// <value>The audit mode type.</value>
        public ColumnMappingAuditModeType AuditMode
        {
            get => AuditModeValue;
            set => AuditModeValue = value;
        }

        /// <summary>Gets or sets a value indicating if this column is treated case-sensitive.</summary>
        /// <value>true if case-sensitive, false if not.</value>
        public ColumnMappingCaseSensitiveType CaseSensitive
        {
            get => CaseSensitiveValue;
            set => CaseSensitiveValue = value;
        }

        /// <summary>
        /// Gets or sets the value indicating if this mapping is used as concurrency check in WHERE condition during update
        /// and delete operations to detect concurrency conflict.
        /// </summary>
        /// <value>true if concurrency column, false if not.</value>
        public bool IsConcurrencyColumn
        {
            get => IsConcurrencyFlag;
            set => IsConcurrencyFlag = value;
        }

        internal bool IsReadOnly
        {
            get => isReadOnly;
            set => isReadOnly = value;
        }

        /// <summary>Gets or sets the alias used when the query use different alias for the table.</summary>
        /// <value>The alias.</value>
        public string DestinationAlias
        {
            get => DestinationAliasValue;
            set => DestinationAliasValue = value;
        }

        /// <summary>
        /// Gets or sets a lambda expression for destination column as alternative to the destination name/ordinal.
        /// </summary>
        /// <value>The lambda expression.</value>
        public Expression<Func<object, object>> DestinationExpression
        {
            // The cast assumes DestinationLambda always holds an Expression<Func<object, object>>
            // or null; if a lambda of another shape is stored directly in the field, this getter
            // throws InvalidCastException.
            get => (Expression<Func<object, object>>) DestinationLambda;
            set
            {
                // Lambda, name and ordinal are mutually exclusive ways to pick the destination
                // column: setting one clears the other two, so only the last one set is kept.
                DestinationLambda = value;
                // Setting this to null still clears the name and ordinal, which leaves no
                // destination selector at all.
                DestinationNameValue = null;
                DestinationOrdinalValue = -1;
            }
        }

        /// <summary>Gets or sets the name of the destination.</summary>
        /// <value>The name of the destination.</value>
        public string DestinationName
        {
            get => DestinationNameValue;
            set
            {
                DestinationLambda = null;
                DestinationOrdinalValue = -1;
                DestinationNameValue = value;
            }
        }

        /// <summary>
        /// -1 stands for "no ordinal"; it starts as -1 and is reset to -1 whenever a name or lambda
        /// is chosen.
        /// </summary>
        internal int DestinationOrdinalValue = -1;

        /// <summary>Gets or sets the destination ordinal.</summary>
        /// <value>The destination ordinal.</value>
        public int DestinationOrdinal
        {
            get => DestinationOrdinalValue;
            set
            {
                DestinationLambda = null;
                DestinationNameValue = null;
                DestinationOrdinalValue = value;
            }
        }

        /// <summary>
        /// New mappings default to Input unless a constructor or the caller sets another direction.
        /// </summary>
        internal ColumnMappingDirectionType DirectionValue = ColumnMappingDirectionType.Input;

        /// <summary>Gets or sets the direction of the column mapping.</summary>
        /// <value>The column mapping direction type.</value>
        public ColumnMappingDirectionType Direction
        {
            get => DirectionValue;
            set => DirectionValue = value;
        }

        internal string FormulaDelete
        {
            get => formulaDelete;
            set => formulaDelete = value;
        }

        internal string FormulaMerge
        {
            get => formulaMerge;
            set => formulaMerge = value;
        }

        /// <summary>The insert formula.</summary>
        internal string? FormulaInsertValue = null;

        /// <summary>Gets or sets the formula used for insert operation.</summary>
        /// <value>The Formula for insert.</value>
        public string FormulaInsert
        {
            get => FormulaInsertValue;
            set => FormulaInsertValue = value;
        }

        /// <summary>Gets or sets the formula type.</summary>
        /// <value>The column mapping formula type.</value>
        public ColumnMappingFormulaType FormulaType
        {
            get => FormulaTypeValue;
            set => FormulaTypeValue = value;
        }

        /// <summary>Gets or sets the formula used for update operation.</summary>
        /// <value>The Formula for update.</value>
        public string FormulaUpdate
        {
            get => FormulaUpdateValue;
            set => FormulaUpdateValue = value;
        }

        /// <summary>Gets or sets the formula used for Primary Key on delete operation.</summary>
        /// <value>The Formula Primary Key for delete.</value>
        public string FormulaPrimaryKeyDelete
        {
            get => FormulaPrimaryKeyDeleteValue;
            set => FormulaPrimaryKeyDeleteValue = value;
        }

        /// <summary>Gets or sets the formula used for Primary Key on merge operation.</summary>
        /// <value>The Formula primary key for merge.</value>
        public string FormulaPrimaryKeyMerge
        {
            get => FormulaPrimaryKeyMergeValue;
            set => FormulaPrimaryKeyMergeValue = value;
        }

        /// <summary>Gets or sets the formula used for Primary Key on synchronize operation.</summary>
        /// <value>The Formula Primary Key for synchronize.</value>
        public string FormulaPrimaryKeySynchronize
        {
            get => FormulaPrimaryKeySynchronizeValue;
            set => FormulaPrimaryKeySynchronizeValue = value;
        }

        /// <summary>Gets or sets the formula used for Primary Key on update operation.</summary>
        /// <value>The Formula Primary Key for update.</value>
        public string FormulaPrimaryKeyUpdate
        {
            get => FormulaPrimaryKeyUpdateValue;
            set => FormulaPrimaryKeyUpdateValue = value;
        }

        /// <summary>
        /// Gets or sets the value indicating if the column is an IDENTITY (auto-increment) column.
        /// </summary>
        /// <value>true if the column is an IDENTITY (auto-increment) column.</value>
        public bool IsIdentity
        {
            get => IsIdentityFlag;
            set => IsIdentityFlag = value;
        }

        internal string IgnoreOnDelete
        {
            get => ignoreOnDelete;
            set => ignoreOnDelete = value;
        }

        /// <summary>
        /// Gets or sets a value indicating if the column should be ignored during insert operation.
        /// </summary>
        /// <value>true if ignore on insert, false if not ignore on insert.</value>
        public bool IgnoreOnInsert
        {
            get => IgnoreOnInsertFlag;
            set => IgnoreOnInsertFlag = value;
        }

        /// <summary>Gets or sets a value indicating if the column should be ignored during update operation.</summary>
        /// <value>true if ignore on update, false if not ignore on update.</value>
        public bool IgnoreOnUpdate
        {
            get => IgnoreOnUpdateFlag;
            set => IgnoreOnUpdateFlag = value;
        }

        /// <summary>
        /// Gets or sets a value indicating if the column should be ignored during merge insert operation.
        /// </summary>
        /// <value>true if ignore on merge insert, false if not ignore on merge insert.</value>
        public bool IgnoreOnMergeInsert
        {
            get => IgnoreOnMergeInsertFlag;
            set => IgnoreOnMergeInsertFlag = value;
        }

        /// <summary>
        /// Gets or sets a value indicating if the column should be ignored during merge update operation.
        /// </summary>
        /// <value>true if ignore on merge update, false if not ignore on merge update.</value>
        public bool IgnoreOnMergeUpdate
        {
            get => IgnoreOnMergeUpdateFlag;
            set => IgnoreOnMergeUpdateFlag = value;
        }

        /// <summary>
        /// Gets or sets a value indicating if the column should be ignored during synchronize insert operation.
        /// </summary>
        /// <value>true if ignore on synchronize insert, false if not ignore on synchronize insert.</value>
        public bool IgnoreOnSynchronizeInsert
        {
            get => IgnoreOnSynchronizeInsertFlag;
            set => IgnoreOnSynchronizeInsertFlag = value;
        }

        /// <summary>
        /// Gets or sets a value indicating if the column should be ignored during synchronize update operation.
        /// </summary>
        /// <value>true if ignore on synchronize update, false if not ignore on synchronize update.</value>
        public bool IgnoreOnSynchronizeUpdate
        {
            get => IgnoreOnSynchronizeUpdateFlag;
            set => IgnoreOnSynchronizeUpdateFlag = value;
        }

        /// <summary>Gets or sets the value indicating if it is a primary key column.</summary>
        /// <value>true if is primary key column, false if not.</value>
        public bool IsPrimaryKey
        {
            get => IsPrimaryKeyFlag;
            set => IsPrimaryKeyFlag = value;
        }

        /// <summary>Gets or sets the name of the source.</summary>
        /// <value>The name of the source.</value>
        public string SourceName
        {
            get => SourceNameValue;
            set
            {
                SourceLambda = null;
                SourceOrdinalValue = -1;
                SourceNameValue = value;
            }
        }

        /// <summary>
        /// -1 means no source ordinal; name and lambda setters reset it to -1.
        /// </summary>
        internal int SourceOrdinalValue = -1;

        /// <summary>Gets or sets the source ordinal.</summary>
        /// <value>The source ordinal.</value>
        public int SourceOrdinal
        {
            get => SourceOrdinalValue;
            set
            {
                SourceLambda = null;
                SourceNameValue = null;
                SourceOrdinalValue = value;
            }
        }

        /// <summary>
        /// Gets or sets a lambda expression for source column as alternative to the source name/ordinal.
        /// </summary>
        /// <value>The lambda expression.</value>
        public Expression<Func<object, object>> SourceExpression
        {
            // The getter casts the stored lambda and throws if SourceLambda was assigned an
            // expression of another delegate type.
            get => (Expression<Func<object, object>>) SourceLambda;
            set
            {
                // Setting the lambda clears the name and ordinal, even when the value is null.
                SourceLambda = value;
                SourceNameValue = null;
                SourceOrdinalValue = -1;
            }
        }

        /// <summary>Gets or sets the source value used when write to the server.</summary>
        /// <value>The source value.</value>
        public object? SourceValue
        {
            get => SourceConstant;
            set => SourceConstant = value;
        }

        /// <summary>
        /// Gets or sets the lambda expression used to resolve the value when write to the server.
        /// </summary>
        /// <value>The lambda expression.</value>
        public Func<object, object>? SourceValueFactory
        {
            get => SourceFactory;
            set => SourceFactory = value;
        }

        /// <summary>Gets or sets the type of the default value for generation.</summary>
        /// <value>The default value for generation.</value>
        public DefaultValueResolutionType DefaultValueResolution
        {
            get => DefaultResolutionValue;
            set => DefaultResolutionValue = value;
        }

        /// <summary>Gets or sets the default value for generation.</summary>
        /// <value>The default value for generation.</value>
        public object? DefaultValue
        {
            get => DefaultConstant;
            set => DefaultConstant = value;
        }

        /// <summary>Gets or sets the SQL default value for generation.</summary>
        /// <value>The default value for generation.</value>
        public string? DefaultValueSql
        {
            get => DefaultSqlValue;
            set => DefaultSqlValue = value;
        }

        /// <summary>Initializes a new instance of the ColumnMapping class.</summary>
        public ColumnMapping()
        {
            if (BulkOperationManager.ColumnMappingBuilder != null)
            {
                BulkOperationManager.ColumnMappingBuilder(this);
            }
        }

        /// <summary>Initializes a new instance of the ColumnMapping class.</summary>
        /// <param name="columnName">Name of the column for both source and destination.</param>
        public ColumnMapping(string columnName)
        {
            if (BulkOperationManager.ColumnMappingBuilder != null)
            {
                BulkOperationManager.ColumnMappingBuilder(this);
            }

            // The name setters also reset the ordinals and lambdas, so a builder that set an
            // ordinal or expression for this mapping loses it here.
            DestinationName = columnName;
            SourceName = columnName;
        }

        /// <summary>Initializes a new instance of the ColumnMapping class.</summary>
        /// <param name="columnName">        Name of the column for both source and destination.</param>
        /// <param name="isPrimaryKey">   True if is primary key.</param>
        public ColumnMapping(string columnName, bool isPrimaryKey)
        {
            if (BulkOperationManager.ColumnMappingBuilder != null)
            {
                BulkOperationManager.ColumnMappingBuilder(this);
            }

            // Name assignments go through the setters, so the source and destination ordinals and
            // lambdas are left cleared; the tuple assignment sets its members from left to right.
            DestinationName = columnName;
            (SourceName, IsPrimaryKey) = (columnName, isPrimaryKey);
        }

        /// <summary>Initializes a new instance of the ColumnMapping class.</summary>
        /// <param name="columnName">        Name of the column for both source and destination.</param>
        /// <param name="direction">The column mapping direction type.</param>
        public ColumnMapping(string columnName, ColumnMappingDirectionType direction)
        {
            if (BulkOperationManager.ColumnMappingBuilder != null)
            {
                BulkOperationManager.ColumnMappingBuilder(this);
            }

            // The direction given here replaces the default Input and any direction set by the
            // builder hook.
            DestinationName = columnName;
            (SourceName, Direction) = (columnName, direction);
        }

        /// <summary>Initializes a new instance of the ColumnMapping class.</summary>
        /// <param name="columnName">     Name of the column.</param>
        /// <param name="isPrimaryKey">   True if is primary key.</param>
        /// <param name="direction">The column mapping direction type.</param>
        public ColumnMapping(string columnName, bool isPrimaryKey, ColumnMappingDirectionType direction)
        {
            if (BulkOperationManager.ColumnMappingBuilder != null)
            {
                BulkOperationManager.ColumnMappingBuilder(this);
            }

            // Assigning the destination first and the source second cannot interfere, because each
            // setter clears only its own side.
            DestinationName = columnName;
            (SourceName, IsPrimaryKey, Direction) = (columnName, isPrimaryKey, direction);
        }

        /// <summary>Initializes a new instance of the ColumnMapping class.</summary>
        /// <param name="sourceName">     Name of the source column.</param>
        /// <param name="destinationName">Name of the destination column.</param>
        public ColumnMapping(string sourceName, string destinationName)
        {
            if (BulkOperationManager.ColumnMappingBuilder != null)
            {
                BulkOperationManager.ColumnMappingBuilder(this);
            }

            // Source and destination are set separately, so the two names may differ.
            DestinationName = destinationName;
            SourceName = sourceName;
        }

        /// <summary>Initializes a new instance of the ColumnMapping class.</summary>
        /// <param name="sourceOrdinal">Source ordinal.</param>
        /// <param name="destinationOrdinal">  Destination ordinal.</param>
        public ColumnMapping(int sourceOrdinal, int destinationOrdinal)
        {
            if (BulkOperationManager.ColumnMappingBuilder != null)
            {
                BulkOperationManager.ColumnMappingBuilder(this);
            }

            // Ordinal setters clear the names and lambdas on their side, so a name set by the
            // builder hook does not survive.
            DestinationOrdinal = destinationOrdinal;
            SourceOrdinal = sourceOrdinal;
        }

        /// <summary>Initializes a new instance of the ColumnMapping class.</summary>
        /// <param name="sourceOrdinal">Source ordinal.</param>
        /// <param name="destinationName">     Name of the destination column.</param>
        public ColumnMapping(int sourceOrdinal, string destinationName)
        {
            if (BulkOperationManager.ColumnMappingBuilder != null)
            {
                BulkOperationManager.ColumnMappingBuilder(this);
            }

            // A mixed mapping: the destination is picked by name and the source by ordinal; each
            // side keeps its own selector.
            DestinationName = destinationName;
            SourceOrdinal = sourceOrdinal;
        }

        /// <summary>Initializes a new instance of the ColumnMapping class.</summary>
        /// <param name="sourceName">     Name of the source column.</param>
        /// <param name="destinationOrdinal">  Destination ordinal.</param>
        public ColumnMapping(string sourceName, int destinationOrdinal)
        {
            if (BulkOperationManager.ColumnMappingBuilder != null)
            {
                BulkOperationManager.ColumnMappingBuilder(this);
            }

            // The destination is picked by ordinal and the source by name; setting one side does
            // not clear the other.
            DestinationOrdinal = destinationOrdinal;
            SourceName = sourceName;
        }

        /// <summary>Initializes a new instance of the ColumnMapping class.</summary>
        /// <param name="sourceName">     Name of the source column.</param>
        /// <param name="destinationName">     Name of the destination column.</param>
        /// <param name="isPrimaryKey"> True if is primary key.</param>
        public ColumnMapping(string sourceName, string destinationName, bool isPrimaryKey)
        {
            if (BulkOperationManager.ColumnMappingBuilder != null)
            {
                BulkOperationManager.ColumnMappingBuilder(this);
            }

            // Besides the names, IsPrimaryKey is overwritten, so a key flag set by the builder
            // hook is replaced by the argument, even when that argument is false.
            DestinationName = destinationName;
            (SourceName, IsPrimaryKey) = (sourceName, isPrimaryKey);
        }

        /// <summary>Initializes a new instance of the ColumnMapping class.</summary>
        /// <param name="sourceOrdinal">      Source ordinal.</param>
        /// <param name="destinationOrdinal">       Destination ordinal.</param>
        /// <param name="isPrimaryKey">   True if is primary key.</param>
        public ColumnMapping(int sourceOrdinal, int destinationOrdinal, bool isPrimaryKey)
        {
            if (BulkOperationManager.ColumnMappingBuilder != null)
            {
                BulkOperationManager.ColumnMappingBuilder(this);
            }

            // Both sides use ordinals; IsPrimaryKey is set last from the argument and replaces any
            // hook value.
            DestinationOrdinal = destinationOrdinal;
            (SourceOrdinal, IsPrimaryKey) = (sourceOrdinal, isPrimaryKey);
        }

        /// <summary>Initializes a new instance of the ColumnMapping class.</summary>
        /// <param name="sourceName">     Name of the source column.</param>
        /// <param name="destinationName">     Name of the destination column.</param>
        /// <param name="direction">The column mapping direction type.</param>
        public ColumnMapping(string sourceName, string destinationName, ColumnMappingDirectionType direction)
        {
            // The direction argument replaces both the Input default and any direction the builder
            // hook set.
            if (BulkOperationManager.ColumnMappingBuilder != null)
            {
                BulkOperationManager.ColumnMappingBuilder(this);
            }

            DestinationName = destinationName;
            (SourceName, Direction) = (sourceName, direction);
        }

        /// <summary>Initializes a new instance of the ColumnMapping class.</summary>
        /// <param name="sourceOrdinal">      Source ordinal.</param>
        /// <param name="destinationOrdinal">       Destination ordinal.</param>
        /// <param name="direction">The column mapping direction type.</param>
        public ColumnMapping(int sourceOrdinal, int destinationOrdinal, ColumnMappingDirectionType direction)
        {
            // Both sides use ordinals and the direction comes from the argument, after the hook
            // has run.
            if (BulkOperationManager.ColumnMappingBuilder != null)
            {
                BulkOperationManager.ColumnMappingBuilder(this);
            }

            DestinationOrdinal = destinationOrdinal;
            (SourceOrdinal, Direction) = (sourceOrdinal, direction);
        }

        /// <summary>Initializes a new instance of the ColumnMapping class.</summary>
        /// <param name="sourceName">     Name of the source column.</param>
        /// <param name="destinationName">     Name of the destination column.</param>
        /// <param name="isPrimaryKey">   True if is primary key.</param>
        /// <param name="direction">The column mapping direction type.</param>
        public ColumnMapping(string sourceName, string destinationName, bool isPrimaryKey, ColumnMappingDirectionType direction)
        {
            // All four values come from the arguments after the hook, so none of the hook's
            // settings for these properties survives.
            if (BulkOperationManager.ColumnMappingBuilder != null)
            {
                BulkOperationManager.ColumnMappingBuilder(this);
            }

            DestinationName = destinationName;
            (SourceName, IsPrimaryKey, Direction) = (sourceName, isPrimaryKey, direction);
        }

        /// <summary>Initializes a new instance of the ColumnMapping class.</summary>
        /// <param name="sourceOrdinal">      Source ordinal.</param>
        /// <param name="destinationOrdinal">       Destination ordinal.</param>
        /// <param name="isPrimaryKey">   True if is primary key.</param>
        /// <param name="direction">The column mapping direction type.</param>
        public ColumnMapping(int sourceOrdinal, int destinationOrdinal, bool isPrimaryKey, ColumnMappingDirectionType direction)
        {
            // Ordinals on both sides plus the key and direction flags are all set after the hook
            // and replace its values.
            if (BulkOperationManager.ColumnMappingBuilder != null)
            {
                BulkOperationManager.ColumnMappingBuilder(this);
            }

            DestinationOrdinal = destinationOrdinal;
            (SourceOrdinal, IsPrimaryKey, Direction) = (sourceOrdinal, isPrimaryKey, direction);
        }

        internal bool IsComputed
        {
            get => isComputed;
            set => isComputed = value;
        }
    }
}
