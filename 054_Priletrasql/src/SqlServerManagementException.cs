/*
 * Exception type with only a parameterless constructor and no extra members.
 */
namespace Priletra.sql;

public class SqlServerManagementException : System.Exception
{
    public SqlServerManagementException()
    {

    }
}
