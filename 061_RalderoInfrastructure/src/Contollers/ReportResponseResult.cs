/*
 * Outcome of a report send: Success with the id text returned by the server in Response, or a
 * failure carrying Exception. The exception-only constructor leaves Response null.
 */
using System;

namespace Raldero.Infrastructure.Contollers;

public class ReportResponseResult
{
    public ReportResponseResult(bool Success, string Response, Exception Exception = null)
    {
        this.Success = Success;
        this.Response = Response;
        this.Exception = Exception;
    }

    public ReportResponseResult(Exception Exception)
    {
        Success = false;
        this.Exception = Exception;
    }

    public bool Success { get; set; }
    public string Response { get; set; }
    public Exception Exception { get; set; }
}
