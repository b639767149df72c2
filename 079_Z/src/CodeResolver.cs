/// <summary>
/// Adds nothing; every behavior comes unchanged from DefaultBulkOperationExecutor.
/// </summary>
internal class CodeResolver : DefaultBulkOperationExecutor
{
}
