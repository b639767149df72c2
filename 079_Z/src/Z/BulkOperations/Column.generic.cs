/*
 * Builds a typed column mapping for a bulk operation, naming the source and destination columns by
 * name, by ordinal, or by a lambda over TEntity. Every constructor first calls the global hook
 * BulkOperationManager.ColumnMappingBuilder, if one is set, so it can preconfigure the new
 * instance. Only then does the constructor assign its own arguments, which therefore win over
 * anything the hook set on the same members. Name and ordinal overloads write through properties
 * inherited from ColumnMapping. Expression overloads go through the two new typed properties at
 * the end, which store the lambda in the base's untyped fields and reset that side's name and
 * ordinal fields.
 */
namespace Z.BulkOperations
{
    using System;
    using System.Linq.Expressions;


    /// <inheritdoc />
    public class ColumnMapping<TEntity> : ColumnMapping
    {
        /// <inheritdoc />
        public ColumnMapping()
        {
            // Only the hook runs here, so every other member keeps whatever the base initialisers
            // or the hook give it; with no hook registered the mapping stays at its defaults.
            if (BulkOperationManager.ColumnMappingBuilder != null) BulkOperationManager.ColumnMappingBuilder(this);
        }

        /// <inheritdoc />
        public ColumnMapping(string columnName)
        {
            // The hook must run before the assignments below; if it ran after them, it could
            // overwrite the caller's column names.
            if (BulkOperationManager.ColumnMappingBuilder != null) BulkOperationManager.ColumnMappingBuilder(this);
            // The same name is used on both sides, so new ColumnMapping<T>("Id") reads column Id
            // from the source and writes it to Id in the destination.
            DestinationName = columnName;
            SourceName = columnName;
        }

        /// <inheritdoc />
        public ColumnMapping(string columnName, bool isPrimaryKey)
        {
            // Like the single-name overload, but it also flags the column as a primary key through
            // the inherited IsPrimaryKey.
            if (BulkOperationManager.ColumnMappingBuilder != null) BulkOperationManager.ColumnMappingBuilder(this);
            DestinationName = columnName;
            SourceName = columnName;
            IsPrimaryKey = isPrimaryKey;
        }

        /// <inheritdoc />
        public ColumnMapping(string columnName, ColumnMappingDirectionType direction)
        {
            // Like the single-name overload, but it also sets the inherited Direction from the
            // given ColumnMappingDirectionType.
            if (BulkOperationManager.ColumnMappingBuilder != null) BulkOperationManager.ColumnMappingBuilder(this);
            DestinationName = columnName;
            SourceName = columnName;
            Direction = direction;
        }

        /// <inheritdoc />
        public ColumnMapping(string columnName, bool isPrimaryKey, ColumnMappingDirectionType direction)
        {
            // This overload combines one shared name with the key flag and the direction; the
            // other overloads set a subset of the same members in the same order.
            if (BulkOperationManager.ColumnMappingBuilder != null) BulkOperationManager.ColumnMappingBuilder(this);
            DestinationName = columnName;
            SourceName = columnName;
            IsPrimaryKey = isPrimaryKey;
            Direction = direction;
        }


        /// <inheritdoc />
        public ColumnMapping(string sourceName, string destinationName)
        {
            // Source and destination can differ here, for example ("CustomerName", "Name") reads
            // CustomerName and writes it to Name.
            if (BulkOperationManager.ColumnMappingBuilder != null) BulkOperationManager.ColumnMappingBuilder(this);
            DestinationName = destinationName;
            SourceName = sourceName;
        }

        /// <inheritdoc />
        public ColumnMapping(int sourceOrdinal, int destinationOrdinal)
        {
            // The mapping is by position on both sides, through the inherited ordinal properties
            // rather than through names.
            if (BulkOperationManager.ColumnMappingBuilder != null) BulkOperationManager.ColumnMappingBuilder(this);
            DestinationOrdinal = destinationOrdinal;
            SourceOrdinal = sourceOrdinal;
        }

        /// <inheritdoc />
        public ColumnMapping(int sourceOrdinal, string destinationName)
        {
            // This mixed overload locates the source by ordinal and the destination by name; the
            // overload below it does the reverse.
            if (BulkOperationManager.ColumnMappingBuilder != null) BulkOperationManager.ColumnMappingBuilder(this);
            DestinationName = destinationName;
            SourceOrdinal = sourceOrdinal;
        }

        /// <inheritdoc />
        public ColumnMapping(string sourceName, int destinationOrdinal)
        {
            if (BulkOperationManager.ColumnMappingBuilder != null) BulkOperationManager.ColumnMappingBuilder(this);
            DestinationOrdinal = destinationOrdinal;
            SourceName = sourceName;
        }

        /// <inheritdoc />
        public ColumnMapping(string sourceName, string destinationName, bool isPrimaryKey)
        {
            if (BulkOperationManager.ColumnMappingBuilder != null) BulkOperationManager.ColumnMappingBuilder(this);
            DestinationName = destinationName;
            SourceName = sourceName;
            IsPrimaryKey = isPrimaryKey;
        }

        /// <inheritdoc />
        public ColumnMapping(int sourceOrdinal, int destinationOrdinal, bool isPrimaryKey)
        {
            // This is the ordinal counterpart of the name-plus-key overload above it, and the two
            // overloads after it follow the same pattern.
            if (BulkOperationManager.ColumnMappingBuilder != null) BulkOperationManager.ColumnMappingBuilder(this);
            DestinationOrdinal = destinationOrdinal;
            SourceOrdinal = sourceOrdinal;
            IsPrimaryKey = isPrimaryKey;
        }

        /// <inheritdoc />
        public ColumnMapping(string sourceName, string destinationName, ColumnMappingDirectionType direction)
        {
            if (BulkOperationManager.ColumnMappingBuilder != null) BulkOperationManager.ColumnMappingBuilder(this);
            DestinationName = destinationName;
            SourceName = sourceName;
            Direction = direction;
        }

        /// <inheritdoc />
        public ColumnMapping(int sourceOrdinal, int destinationOrdinal, ColumnMappingDirectionType direction)
        {
            if (BulkOperationManager.ColumnMappingBuilder != null) BulkOperationManager.ColumnMappingBuilder(this);
            DestinationOrdinal = destinationOrdinal;
            SourceOrdinal = sourceOrdinal;
            Direction = direction;
        }

        /// <inheritdoc />
        public ColumnMapping(string sourceName, string destinationName, bool isPrimaryKey, ColumnMappingDirectionType direction)
        {
            // It is the fullest name-based overload, setting both names, the key flag and the
            // direction.
            if (BulkOperationManager.ColumnMappingBuilder != null) BulkOperationManager.ColumnMappingBuilder(this);
            DestinationName = destinationName;
            SourceName = sourceName;
            IsPrimaryKey = isPrimaryKey;
            Direction = direction;
        }

        /// <inheritdoc />
        public ColumnMapping(int sourceOrdinal, int destinationOrdinal, bool isPrimaryKey, ColumnMappingDirectionType direction)
        {
            if (BulkOperationManager.ColumnMappingBuilder != null) BulkOperationManager.ColumnMappingBuilder(this);
            DestinationOrdinal = destinationOrdinal;
            SourceOrdinal = sourceOrdinal;
            IsPrimaryKey = isPrimaryKey;
            Direction = direction;
        }


        /// <inheritdoc />
        public ColumnMapping(Expression<Func<TEntity, object>> columnExpression)
        {
            // Expression overloads follow the same order: the hook runs first, then the typed
            // expression setters, which reset the hook's name and ordinal values for that side.
            if (BulkOperationManager.ColumnMappingBuilder != null) BulkOperationManager.ColumnMappingBuilder(this);
            // One lambda serves both sides, and each setter resets only its own side's name and
            // ordinal fields.
            DestinationExpression = columnExpression;
            SourceExpression = columnExpression;
        }

        /// <inheritdoc />
        public ColumnMapping(Expression<Func<TEntity, object>> columnExpression, bool isPrimaryKey)
        {
            if (BulkOperationManager.ColumnMappingBuilder != null) BulkOperationManager.ColumnMappingBuilder(this);
            DestinationExpression = columnExpression;
            SourceExpression = columnExpression;
            IsPrimaryKey = isPrimaryKey;
        }

        /// <inheritdoc />
        public ColumnMapping(Expression<Func<TEntity, object>> columnExpression, ColumnMappingDirectionType direction)
        {
            if (BulkOperationManager.ColumnMappingBuilder != null) BulkOperationManager.ColumnMappingBuilder(this);
            DestinationExpression = columnExpression;
            SourceExpression = columnExpression;
            Direction = direction;
        }

        /// <inheritdoc />
        public ColumnMapping(Expression<Func<TEntity, object>> columnExpression, bool isPrimaryKey, ColumnMappingDirectionType direction)
        {
            if (BulkOperationManager.ColumnMappingBuilder != null) BulkOperationManager.ColumnMappingBuilder(this);
            DestinationExpression = columnExpression;
            SourceExpression = columnExpression;
            IsPrimaryKey = isPrimaryKey;
            Direction = direction;
        }


        /// <inheritdoc />
        public ColumnMapping(Expression<Func<TEntity, object>> sourceExpression, int destinationOrdinal)
        {
            // The source is read through the lambda while the destination is located by position;
            // only the source side's name and ordinal fields are reset by the setter below.
            if (BulkOperationManager.ColumnMappingBuilder != null) BulkOperationManager.ColumnMappingBuilder(this);
            DestinationOrdinal = destinationOrdinal;
            SourceExpression = sourceExpression;
        }

        /// <inheritdoc />
        public ColumnMapping(Expression<Func<TEntity, object>> sourceExpression, int destinationOrdinal, bool isPrimaryKey)
        {
            if (BulkOperationManager.ColumnMappingBuilder != null) BulkOperationManager.ColumnMappingBuilder(this);
            DestinationOrdinal = destinationOrdinal;
            SourceExpression = sourceExpression;
            IsPrimaryKey = isPrimaryKey;
        }

        /// <inheritdoc />
        public ColumnMapping(Expression<Func<TEntity, object>> sourceExpression, int destinationOrdinal, ColumnMappingDirectionType direction)
        {
            if (BulkOperationManager.ColumnMappingBuilder != null) BulkOperationManager.ColumnMappingBuilder(this);
            DestinationOrdinal = destinationOrdinal;
            SourceExpression = sourceExpression;
            Direction = direction;
        }

        /// <inheritdoc />
        public ColumnMapping(Expression<Func<TEntity, object>> sourceExpression, int destinationOrdinal, bool isPrimaryKey, ColumnMappingDirectionType direction)
        {
            // This is the fullest expression-plus-ordinal overload; the expression-plus-name group
            // below mirrors it with DestinationName in place of DestinationOrdinal.
            if (BulkOperationManager.ColumnMappingBuilder != null) BulkOperationManager.ColumnMappingBuilder(this);
            DestinationOrdinal = destinationOrdinal;
            SourceExpression = sourceExpression;
            IsPrimaryKey = isPrimaryKey;
            Direction = direction;
        }


        /// <inheritdoc />
        public ColumnMapping(Expression<Func<TEntity, object>> sourceExpression, string destinationName)
        {
            // The destination is chosen by name while the source is read through the lambda; the
            // destination side is not touched by any expression setter here.
            if (BulkOperationManager.ColumnMappingBuilder != null) BulkOperationManager.ColumnMappingBuilder(this);
            DestinationName = destinationName;
            SourceExpression = sourceExpression;
        }

        /// <inheritdoc />
        public ColumnMapping(Expression<Func<TEntity, object>> sourceExpression, string destinationName, bool isPrimaryKey)
        {
            if (BulkOperationManager.ColumnMappingBuilder != null) BulkOperationManager.ColumnMappingBuilder(this);
            DestinationName = destinationName;
            SourceExpression = sourceExpression;
            IsPrimaryKey = isPrimaryKey;
        }

        /// <inheritdoc />
        public ColumnMapping(Expression<Func<TEntity, object>> sourceExpression, string destinationName, ColumnMappingDirectionType direction)
        {
            if (BulkOperationManager.ColumnMappingBuilder != null) BulkOperationManager.ColumnMappingBuilder(this);
            DestinationName = destinationName;
            SourceExpression = sourceExpression;
            Direction = direction;
        }

        /// <inheritdoc />
        public ColumnMapping(Expression<Func<TEntity, object>> sourceExpression, string destinationName, bool isPrimaryKey, ColumnMappingDirectionType direction)
        {
            // It is the fullest expression-plus-name overload, setting the key flag and the
            // direction after the destination name and source lambda.
            if (BulkOperationManager.ColumnMappingBuilder != null) BulkOperationManager.ColumnMappingBuilder(this);
            DestinationName = destinationName;
            SourceExpression = sourceExpression;
            IsPrimaryKey = isPrimaryKey;
            Direction = direction;
        }

        /// <inheritdoc />
        public new Expression<Func<TEntity, object>> SourceExpression
        {
            // This member hides the base member with new, so code holding the object as a plain
            // ColumnMapping uses the base member instead of this one. The value is cast through
            // object to the typed expression; a null SourceLambda comes back as null, and a stored
            // value of any other type throws InvalidCastException.
            get { return (Expression<Func<TEntity, object>>)(object)SourceLambda; }
            set
            {
                // The lambda is kept in the base's untyped field, which is why the getter has to
                // cast it back.
                SourceLambda = value;
                // Setting an expression clears the source name and sets the ordinal field to -1,
                // so a lambda assigned after a name or ordinal replaces them as the source.
                SourceNameValue = null;
                SourceOrdinalValue = -1;
            }
        }

        /// <inheritdoc />
        public new Expression<Func<TEntity, object>> DestinationExpression
        {
            // This mirrors SourceExpression for the destination side, with the same hiding and the
            // same cast behaviour on null or on a value of another type.
            get { return (Expression<Func<TEntity, object>>)(object)DestinationLambda; }
            set
            {
                // This stores the lambda, and the next two lines reset the destination name to
                // null and the ordinal field to -1.
                DestinationLambda = value;
                DestinationNameValue = null;
                // This reset affects only the destination side; the source name, ordinal and
                // lambda keep whatever values they already had.
                DestinationOrdinalValue = -1;
            }
        }

    }
}
