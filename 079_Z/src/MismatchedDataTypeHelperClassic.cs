/*
 * Rewrites a user formula for the staging step. Each reference to the given column through
 * StagingTable is replaced by stagingTableName, whether written bare, bracketed or double-quoted,
 * and in either the given case or all lowercase. DestinationTable prefixes are removed, which
 * leaves their columns unqualified. Any StagingTable or DestinationTable text still present,
 * checked case-insensitively, makes the method throw. DefaultExecutionContext adds nothing to
 * TempTableStrategyExecutor.
 */
using System;
using Z.BulkOperations;

internal class DefaultExecutionContext : TempTableStrategyExecutor
{
}

internal class StagingFormulaResolver
{
    internal static string ResolveFormula(string formula, string columnName, string stagingTableName)
    {
        string newFormula = formula;

        // Most patterns strip double quotes from columnName, so a column passed as "Price" in
        // quotes still matches StagingTable.Price.
        newFormula = newFormula.Replace("StagingTable." + columnName.Replace("\"", ""), stagingTableName);
        newFormula = newFormula.Replace("[StagingTable\u00AD]." + columnName.Replace("\"", ""), stagingTableName);
        newFormula = newFormula.Replace("[StagingTable].[" + columnName.Replace("\"", "") + "]", stagingTableName);
        newFormula = newFormula.Replace("StagingTable.[" + columnName.Replace("\"", "") + "]", stagingTableName);
        newFormula = newFormula.Replace("stagingtable." + columnName.Replace("\"", "").ToLowerInvariant(), stagingTableName);
        newFormula = newFormula.Replace("[stagingtable\u00AD]." + columnName.Replace("\"", "").ToLowerInvariant(), stagingTableName);
        newFormula = newFormula.Replace("[stagingtable].[" + columnName.Replace("\"", "").ToLowerInvariant() + "]", stagingTableName);
        newFormula = newFormula.Replace("stagingtable.[" + columnName.Replace("\"", "").ToLowerInvariant() + "]", stagingTableName);
        newFormula = newFormula.Replace("\"StagingTable\u00AD\"." + columnName.Replace("\"", ""), stagingTableName);
        // These patterns keep columnName as given, quotes included, so they catch references
        // written with the quoted name.
        newFormula = newFormula.Replace("\"StagingTable\"." + columnName, stagingTableName);
        newFormula = newFormula.Replace("StagingTable." + columnName, stagingTableName);
        newFormula = newFormula.Replace("\"stagingtable\u00AD\"." + columnName.Replace("\"", "").ToLowerInvariant(), stagingTableName);
        newFormula = newFormula.Replace("\"stagingtable\"." + columnName.ToLowerInvariant(), stagingTableName);
        newFormula = newFormula.Replace("stagingtable." + columnName.ToLowerInvariant(), stagingTableName);
        newFormula = newFormula.Replace("[DestinationTable].", "");
        newFormula = newFormula.Replace("\"DestinationTable\".", "");
        newFormula = newFormula.Replace("DestinationTable.", "");
        newFormula = newFormula.Replace("[destinationtable].", "");
        newFormula = newFormula.Replace("\"destinationtable\".", "");
        newFormula = newFormula.Replace("destinationtable.", "");

        // Example with column Price: StagingTable.Qty is left in place and throws here, and so
        // does Stagingtable.Price, because its mixed case matches no pattern.
        if (newFormula.ToLowerInvariant().Contains("stagingtable") || newFormula.ToLowerInvariant().Contains("destinationtable"))
            throw new Exception("The current formula is invalid. Make sure to use the name `StagingTable` and `DestinationTable` (case sensitive)." + ExceptionMessage.PleaseReportTheIssue3());

        return newFormula;
    }
}
