/*
 * Plain log record. Unlike the other models, stamp uses no timestamp converter.
 */
namespace Priletra.cleverReach.Model;

public class LogEntry
{
    public DateTime stamp { get; set; }
    public string? user { get; set; }
    public string? message { get; set; }
    public string? json_short { get; set; }
    public string? json { get; set; }
}
