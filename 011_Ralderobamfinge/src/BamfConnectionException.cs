/*
 * Exception for server-communication errors, keeping the underlying failure as inner exception.
 */
namespace Raldero.bamf.inge;

public class BamfConnectionException(string message, Exception innerException) : Exception(message, innerException)
{
}
