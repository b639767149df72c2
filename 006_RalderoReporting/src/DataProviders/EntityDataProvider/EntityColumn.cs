/*
 * Adds no behaviour to its base column apart from a readable string form, which shows the column
 * name.
 */
using System.Runtime.Versioning;
using evrilix.Reporting;
using evrilix.Reporting.DataProviders;

namespace Raldero.Reporting.DataProviders.EntityDataProvider;

[SupportedOSPlatform("windows")]
internal class EntityColumn(EntityTable Table, string ColumnName, Type DataType, string OriginalName) : BaseColumn(Table, ColumnName, DataType, OriginalName)
{
    public override string ToString()
    {
        // Falls back to the base text when ColumnName is null.
        return ColumnName ?? base.ToString();
    }
}
