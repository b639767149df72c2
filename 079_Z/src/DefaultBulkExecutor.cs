/*
 * Declares an empty subclass that uses SqliteBulkCommandBuilder's behavior unchanged.
 */
using Z.BulkOperations;

internal class DefaultBulkExecutor : SqliteBulkCommandBuilder
{
}
