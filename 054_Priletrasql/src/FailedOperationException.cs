/*
 * Exposes an SMO operation failure through the library's own exception type, reading its message
 * and inner exception from the wrapped instance.
 */
using System;

namespace Priletra.sql;

public class FailedOperationException : System.Exception
{
    private Microsoft.SqlServer.Management.Smo.FailedOperationException InternalException;
    public FailedOperationException(Microsoft.SqlServer.Management.Smo.FailedOperationException ex)
    {
        InternalException = ex;
    }
    public override string Message => InternalException.Message;
    public Exception InnerException => InternalException.InnerException;
}
