/*
 * Wraps an SMO database. ExecuteWithResults runs a command, rethrows SMO operation failures as
 * this library's FailedOperationException, and lets other exceptions pass unchanged.
 */
using System;
using System.Data;

namespace Priletra.sql;

public class Database
{
    private Microsoft.SqlServer.Management.Smo.Database InternalDb;
    public Database(Microsoft.SqlServer.Management.Smo.Database Db)
    {
        InternalDb = Db;
    }
    public Database() { }
    public DataSet ExecuteWithResults(string Command)
    {
        try
        {
            return InternalDb.ExecuteWithResults(Command);
        }
        catch (Microsoft.SqlServer.Management.Smo.FailedOperationException ex)
        {
            throw new FailedOperationException(ex);
        }
        catch (Exception)
        {
            // A bare throw keeps the original stack trace.
            throw;
        }
    }
}
