// ReSharper disable once CheckNamespace

namespace Z.BulkOperations
{
    /// <summary>Map columns from the source to the destination.</summary>
    public class BasicColumnMapping
    {
        /// <summary>
        /// All state of this mapping lives in this object. Every public property reads and writes
        /// it, so Advanced always shows the same values as those properties.
        /// </summary>
        internal ColumnMapping advancedMapping = new ColumnMapping();

        /// <summary>Initializes a new instance of the <see cref="BasicColumnMapping" /> class.</summary>
        public BasicColumnMapping()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="BasicColumnMapping" /> class.</summary>
        /// <param name="columnName">Provide source and destination column names.</param>
        public BasicColumnMapping(string columnName)
        {
            // A single name is used for both ends. For example, "Id" maps source column Id to
            // destination column Id.
            this.DestinationName = columnName;
            this.SourceName = columnName;
        }

        /// <summary>Initializes a new instance of the <see cref="BasicColumnMapping" /> class.</summary>
        /// <param name="columnName">Provide source and destination column names.</param>
        /// <param name="isPrimaryKey">Indicate if the column is a primary key or not.</param>
        public BasicColumnMapping(string columnName, bool isPrimaryKey)
        {
            // Source and destination share the name here, and the key flag is stored alongside
            // them.
            this.DestinationName = columnName;
            this.SourceName = columnName;
            this.IsPrimaryKey = isPrimaryKey;
        }

        /// <summary>Initializes a new instance of the <see cref="BasicColumnMapping" /> class.</summary>
        /// <param name="columnName">Provide source and destination column names.</param>
        /// <param name="direction">Indicate the direction of the data if ColumnMappingDirectionType is supported.</param>
        public BasicColumnMapping(string columnName, ColumnMappingDirectionType direction)
        {
            // Source and destination share the name here. The direction is stored as given and is
            // not checked at this point.
            this.DestinationName = columnName;
            this.SourceName = columnName;
            this.Direction = direction;
        }

        /// <summary>Initializes a new instance of the <see cref="BasicColumnMapping" /> class.</summary>
        /// <param name="columnName">Provide source and destination column names.</param>
        /// <param name="isPrimaryKey">Indicate if the column is a primary key or not.</param>
        /// <param name="direction">Indicate the direction of the data if ColumnMappingDirectionType is supported.</param>
        public BasicColumnMapping(string columnName, bool isPrimaryKey, ColumnMappingDirectionType direction)
        {
            // Source and destination share the name here, and the key flag and direction are
            // stored without checks.
            this.DestinationName = columnName;
            this.SourceName = columnName;
            this.IsPrimaryKey = isPrimaryKey;
            this.Direction = direction;
        }

        /// <summary>Initializes a new instance of the <see cref="BasicColumnMapping" /> class.</summary>
        /// <param name="sourceName">The source column name.</param>
        /// <param name="destinationName">The destination column name.</param>
        public BasicColumnMapping(string sourceName, string destinationName)
        {
            // The two names are stored as given. Neither is checked for null or empty here.
            this.DestinationName = destinationName;
            this.SourceName = sourceName;
        }

        /// <summary>Initializes a new instance of the <see cref="BasicColumnMapping" /> class.</summary>
        /// <param name="sourceOrdinal">The source column ordinal position.</param>
        /// <param name="destinationOrdinal">The destination column ordinal position.</param>
        public BasicColumnMapping(int sourceOrdinal, int destinationOrdinal)
        {
            // Only ordinals are set here, so both names keep whatever the column mapping held
            // before. For example, (0, 2) maps the first source column to the third destination
            // column.
            this.DestinationOrdinal = destinationOrdinal;
            this.SourceOrdinal = sourceOrdinal;
        }

        /// <summary>Initializes a new instance of the <see cref="BasicColumnMapping" /> class.</summary>
        /// <param name="sourceOrdinal">The source column ordinal position.</param>
        /// <param name="destinationName">The destination column name.</param>
        public BasicColumnMapping(int sourceOrdinal, string destinationName)
        {
            // A source position is paired with a destination name. The source name and destination
            // ordinal are left untouched.
            this.DestinationName = destinationName;
            this.SourceOrdinal = sourceOrdinal;
        }

        /// <summary>Initializes a new instance of the <see cref="BasicColumnMapping" /> class.</summary>
        /// <param name="sourceName">The source column name.</param>
        /// <param name="destinationOrdinal">The destination column ordinal position.</param>
        public BasicColumnMapping(string sourceName, int destinationOrdinal)
        {
            // A source name is paired with a destination position. The destination name and source
            // ordinal are left untouched.
            this.DestinationOrdinal = destinationOrdinal;
            this.SourceName = sourceName;
        }

        /// <summary>Initializes a new instance of the <see cref="BasicColumnMapping" /> class.</summary>
        /// <param name="sourceName">The source column name.</param>
        /// <param name="destinationName">The destination column name.</param>
        /// <param name="isPrimaryKey">Indicate if the column is a primary key or not.</param>
        public BasicColumnMapping(string sourceName, string destinationName, bool isPrimaryKey)
        {
            // The names and key flag are stored as given, with no check for null or empty names.
            this.DestinationName = destinationName;
            this.SourceName = sourceName;
            this.IsPrimaryKey = isPrimaryKey;
        }

        /// <summary>Initializes a new instance of the <see cref="BasicColumnMapping" /> class.</summary>
        /// <param name="sourceOrdinal">The source column ordinal position.</param>
        /// <param name="destinationOrdinal">The destination column ordinal position.</param>
        /// <param name="isPrimaryKey">Indicate if the column is a primary key or not.</param>
        public BasicColumnMapping(int sourceOrdinal, int destinationOrdinal, bool isPrimaryKey)
        {
            // Only ordinals and the key flag are set here; both names are left untouched.
            this.DestinationOrdinal = destinationOrdinal;
            this.SourceOrdinal = sourceOrdinal;
            this.IsPrimaryKey = isPrimaryKey;
        }

        /// <summary>Initializes a new instance of the <see cref="BasicColumnMapping" /> class.</summary>
        /// <param name="sourceName">The source column name.</param>
        /// <param name="destinationName">The destination column name.</param>
        /// <param name="direction">Indicate the direction of the data if ColumnMappingDirectionType is supported.</param>
        public BasicColumnMapping(string sourceName, string destinationName, ColumnMappingDirectionType direction)
        {
            // The names and direction are stored as given, with no check for null or empty names.
            this.DestinationName = destinationName;
            this.SourceName = sourceName;
            this.Direction = direction;
        }

        /// <summary>Initializes a new instance of the <see cref="BasicColumnMapping" /> class.</summary>
        /// <param name="sourceOrdinal">The source column ordinal position.</param>
        /// <param name="destinationOrdinal">The destination column ordinal position.</param>
        /// <param name="direction">Indicate the direction of the data if ColumnMappingDirectionType is supported.</param>
        public BasicColumnMapping(int sourceOrdinal, int destinationOrdinal, ColumnMappingDirectionType direction)
        {
            // Only ordinals and the direction are set here; both names are left untouched.
            this.DestinationOrdinal = destinationOrdinal;
            this.SourceOrdinal = sourceOrdinal;
            this.Direction = direction;
        }

        /// <summary>Initializes a new instance of the <see cref="BasicColumnMapping" /> class.</summary>
        /// <param name="sourceName">The source column name.</param>
        /// <param name="destinationName">The destination column name.</param>
        /// <param name="isPrimaryKey">Indicate if the column is a primary key or not.</param>
        /// <param name="direction">Indicate the direction of the data if ColumnMappingDirectionType is supported.</param>
        public BasicColumnMapping(string sourceName, string destinationName, bool isPrimaryKey, ColumnMappingDirectionType direction)
        {
            // All four values are stored directly on the column mapping, with no checks.
            this.DestinationName = destinationName;
            this.SourceName = sourceName;
            this.IsPrimaryKey = isPrimaryKey;
            this.Direction = direction;
        }

        /// <summary>Initializes a new instance of the <see cref="BasicColumnMapping" /> class.</summary>
        /// <param name="sourceOrdinal">The source column ordinal position.</param>
        /// <param name="destinationOrdinal">The destination column ordinal position.</param>
        /// <param name="isPrimaryKey">Indicate if the column is a primary key or not.</param>
        /// <param name="direction">Indicate the direction of the data if ColumnMappingDirectionType is supported.</param>
        public BasicColumnMapping(int sourceOrdinal, int destinationOrdinal, bool isPrimaryKey, ColumnMappingDirectionType direction)
        {
            // All four values are stored directly on the column mapping; both names are left
            // untouched.
            this.DestinationOrdinal = destinationOrdinal;
            this.SourceOrdinal = sourceOrdinal;
            this.IsPrimaryKey = isPrimaryKey;
            this.Direction = direction;
        }

        /// <summary>The advanced options for this column mapping item.</summary>
        public ColumnMapping Advanced => this.advancedMapping;

        /// <summary>The destination column name where the data will be imported.</summary>
        public string DestinationName
        {
            get
            {
                return this.advancedMapping.DestinationNameValue;
            }
            set
            {
                // The value is written straight through to the column mapping, so any change is
                // visible through Advanced right away.
                this.advancedMapping.DestinationNameValue = value;
            }
        }

        /// <summary>The destination column ordinal position where the data will be imported.</summary>
        public int DestinationOrdinal
        {
            get
            {
                return this.advancedMapping.DestinationOrdinalValue;
            }
            set
            {
                // The value is stored without a range check, so negative values pass through
                // unchanged.
                this.advancedMapping.DestinationOrdinalValue = value;
            }
        }

        /// <summary>Indicate the direction of the column values.</summary>
        public ColumnMappingDirectionType Direction
        {
            get
            {
                return this.advancedMapping.DirectionValue;
            }
            set
            {
                // The value is written straight through to the column mapping, so the change is
                // visible through Advanced right away.
                this.advancedMapping.DirectionValue = value;
            }
        }

        /// <summary>Indicate if the column name is a primary key or not.</summary>
        public bool IsPrimaryKey
        {
            get
            {
                return this.advancedMapping.IsPrimaryKeyFlag;
            }
            set
            {
                // The value is written straight through to the column mapping, so the change is
                // visible through Advanced right away.
                this.advancedMapping.IsPrimaryKeyFlag = value;
            }
        }

        /// <summary>The source column name of the data to be imported.</summary>
        public string SourceName
        {
            get
            {
                return this.advancedMapping.SourceNameValue;
            }
            set
            {
                // The value is written straight through to the column mapping, and null is not
                // rejected here.
                this.advancedMapping.SourceNameValue = value;
            }
        }

        /// <summary>The source column ordinal position of the data to be imported.</summary>
        public int SourceOrdinal
        {
            get
            {
                return this.advancedMapping.SourceOrdinalValue;
            }
            set
            {
                // The value is stored without a range check, so negative values pass through
                // unchanged.
                this.advancedMapping.SourceOrdinalValue = value;
            }
        }
    }
}
