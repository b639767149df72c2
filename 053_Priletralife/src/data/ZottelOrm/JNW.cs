/*
 * Names two entries: Jobnetzwerk is 0 and the default, JobnetzwerkLog 1.
 */
namespace Priletra.life.data.ZottelOrm;

public enum JNW
{
    Jobnetzwerk,
    JobnetzwerkLog
}
