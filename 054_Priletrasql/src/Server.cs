/*
 * Builds an SMO server from a wrapped connection and hands out databases by name in the library's
 * Database type.
 */
namespace Priletra.sql;

public class Server
{

    private Microsoft.SqlServer.Management.Smo.Server InternalServer;
    public Server(ServerConnection Connection)
    {
        InternalServer = new(Connection.InternalServerConnection);
    }
    public Database GetDatabase(string DbName)
    {
        Microsoft.SqlServer.Management.Smo.Database Db = InternalServer.Databases[DbName];
        return new(Db);
    }
}
