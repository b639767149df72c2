/// <summary>
/// Subclasses OracleBulkProvider and assigns a new BulkCommandBuilder to Support.
/// </summary>
internal class MySqlCommandSet : OracleBulkProvider
{
    public MySqlCommandSet()
    {
        Support = new BulkCommandBuilder();
    }
}
