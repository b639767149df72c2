using Microsoft.OData.Client;

namespace Raldero.connect.core.Clients;

/// <summary>
/// The answer of QlDataClient.SaveChangesAsync: the batch response and the errors of its operations.
/// </summary>
public class QlDataResponse
{
    public QlDataResponse(DataServiceResponse Response)
    {
        this.Response = Response;
        Exceptions = Response.Where(x => x.Error != null).Select(x => x.Error).ToArray();
    }

    public DataServiceResponse Response { get; }

    /// <summary>
    /// The errors of the failed operations; empty when every operation succeeded.
    /// </summary>
    public Exception[] Exceptions { get; }

    public bool IsSuccess => Exceptions.Length == 0;
}
