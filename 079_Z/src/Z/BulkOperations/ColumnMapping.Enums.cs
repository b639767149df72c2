using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using Core.ExpressionVisitors;
using Z.BulkOperations.Internal;
using Z.BulkOperations.Internal.Driver.Sql;

namespace Z.BulkOperations
{
    /// <summary>
    /// Delete is 0, so an unset AuditActionType reads as Delete. SoftDelete is kept apart from
    /// Delete so the two can be audited separately.
    /// </summary>
    public enum AuditActionType
    {
        Delete = 0,
        Insert = 1,
        Update = 2,
        SoftDelete = 3
    }

    /// <summary>
    /// Specifies the action to take for a given input column .
    /// </summary>
    public enum ColumnMappingDirectionType
    {
        /// <summary>
        /// No direction.
        /// </summary>
        None = 0,

        /// <summary>
        /// Send the input column value to the destination column.
        /// </summary>
        Input = 1,

        /// <summary>
        /// Output the destination column value.
        /// </summary>
        Output = 2,

        /// <summary>
        /// Send the input column value to the destination column and output the destination column value.
        /// </summary>
        InputOutput = 3,

        /// <summary>
        /// Check the input column value with a formula.
        /// </summary>
        Formula = 4,

        /// <summary>
        /// Check the input column value with a formula and output according to the result.
        /// </summary>
        FormulaOutput = 5,
    }

    /// <summary>
    /// Specifies how input column is to be interpreted.
    /// </summary>
    public enum ColumnMappingFormulaType
    {
        /// <summary>
        /// No formula.
        /// </summary>
        None = 0,

        /// <summary>
        /// Update if not null.
        /// </summary>
        UpdateIfNotNull = 1,
    }

    /// <summary>
    /// Representing the mode for the audit.
    /// </summary>
    public enum ColumnMappingAuditModeType
    {
        /// <summary>
        /// Inherit the column mapping type from options type. This is the default mode.
        /// </summary>
        Inherit,

        /// <summary>
        /// Only include matching columns.
        /// </summary>
        Include,

        /// <summary>
        /// All include match except for the specified columns.
        /// </summary>
        Exclude,
    }

    /// <summary>
    /// Representing the case sensitive type compare.
    /// </summary>
    public enum ColumnMappingCaseSensitiveType
    {
        /// <summary>
        /// Inherit the column mapping type from options type. This is the default mode.
        /// </summary>
        Inherit,

        /// <summary>
        /// Sensitive case for the source and destination name.
        /// </summary>
        Sensitive,

        /// <summary>
        /// Insensitive case for the source and destination name.
        /// </summary>
        Insensitive,

        /// <summary>
        /// Insensitive case only for the source name.
        /// </summary>
        SourceInsensitive,

        /// <summary>
        /// Insensitive case only for the destination column name.
        /// </summary>
        DestinationInsensitive,
    }
}
