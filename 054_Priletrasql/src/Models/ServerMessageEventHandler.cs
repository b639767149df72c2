/*
 * Empty type with only a parameterless constructor.
 */
namespace Priletra.sql.Models;

public class ServerMessageEventHandler
{
    public ServerMessageEventHandler()
    {
    }
}
